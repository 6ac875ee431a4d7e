/*
 * Reads one annotation from a class file (its type, then its name and value pairs) through the
 * constant pool, and writes it back as Java source such as @Name(a = 1, b = "x"). The read methods
 * fill the inherited type index, the pair count and two lists of names and values that line up by
 * position. As each index is read it is resolved to a type or key, and emit later looks those up
 * in the symbol table, letting each value write itself.
 */
using System;
using System.Collections;
using System.IO;

using TorvaDor.Java.Decompiler.Type;
using TorvaDor.Java.DisAssembler.ClassFile.Attribute;
using TorvaDor.Java.Collections;
using TorvaDor.Java.IO;

namespace TorvaDor.Java.Decompiler.ClassFile.Attribute
{
	public class CJadaAnnotation : CJavaAnnotation
	{
		private const int ONLY_CLASS_NAME = 1;

		public CType _type_index_type;

		public CJadaAnnotation()
		{
		}

		/// <summary>
		/// Writes the annotation at the writer's current position, so the read methods must already
		/// have run. A NullReferenceException in the header or in one pair is logged and only that
		/// part is skipped.
		/// </summary>
		public virtual void emit(CJavaWriter jw, ISymboltable r_isymbol_tbl)
		{
			bool bool_do = true;
			try
			{
				if (!jw.NO_TAB)
				{
					jw.WriteTab();
				}
				jw.Write("@");
				jw.Write(r_isymbol_tbl.getClassName(this._type_index_type.getRealType(), CJavaDecompilerOption.OutClassName));
			}
			catch (NullReferenceException anpe)
			{
				CJadaDebugger.WriteLine(anpe);
			}
			// An annotation without pairs is written as a marker and ends the line, unless it is
			// written inline (NO_TAB set) inside another value.
			if (this._num_element_value_pairs <= 0)
			{
				if (!jw.NO_TAB)
				{
					jw.WriteLine("");
				}
			}
			else
			{
				jw.Write("(");
				bool bool_first;
				{
					int int_index;
					// Pair values are forced inline so nested annotations and arrays stay on this
					// line; the caller's NO_TAB is saved here and restored after the loop.
					bool bool_no_tab = jw.NO_TAB;
					jw.NO_TAB = true;
					bool_first = false;
					for (int_index = 0; int_index < this._num_element_value_pairs; int_index++)
					{
						CJadaElementValue pair = (CJadaElementValue) this._element_value_pairs[int_index];
						// This cast works because readBytesElementNameIndex replaces each raw
						// index with a CJadaIndexAndKeyPairs.
						CJadaIndexAndKeyPairs element_name_index = (CJadaIndexAndKeyPairs) this._element_name_indexs[int_index];
						try
						{
							if (!bool_first)
							{
								bool_first = true;
							}
							else
							{
								jw.Write(", ");
							}
							jw.Write(r_isymbol_tbl.getValue(element_name_index._key) + " = ");
							pair.emit(jw, r_isymbol_tbl);
						}
						catch (NullReferenceException anpe)
						{
							CJadaDebugger.WriteLine(anpe);
						}
					}
					jw.NO_TAB = bool_no_tab;
					// Only a top-level annotation, where the caller's NO_TAB was false, ends its
					// line after the closing parenthesis.
					if (bool_no_tab == bool_do)
					{
						jw.Write(")");
					}
					else
					{
						jw.WriteLine(")");
					}
				}
			}
		}
		public virtual void emit(CJavaWriter jw) { }

		/// <summary>
		/// Reads in the attribute's order: type index, then its resolved type, then the pair count;
		/// pairs are read only when that count is positive.
		/// </summary>
		public void readBytes(CJadaConstantPool constantpool, BinaryReader br)
		{
			this.readBytesTypeIndex(br);
			this._type_index_type = constantpool.getValueType(this._type_index);
			this.readBytesNumElementValuePairs(br);
			if (this._num_element_value_pairs > 0)
			{
				this.readBytesElementValuePairs(constantpool, br);
			}
		}

		public CType readBytesTypeIndex(CJadaConstantPool constantpool, BinaryReader br)
		{
			this.readBytesTypeIndex(br);
			CType type = constantpool.getValueType(this._type_index);
			this._type_index_type = type;
			return type;
		}

		public void readBytesElementNameIndex(CJadaConstantPool constantpool, BinaryReader br)
		{
			// The base reader appends the raw name index; the last entry is then replaced with an
			// index-and-key pair so emit can resolve the name.
			this.readBytesElementNameIndex(br);
			int last = this._element_name_indexs.Count - 1;
			int index = Convert.ToInt32(this._element_name_indexs[last]);
			CJadaIndexAndKeyPairs element_key_pair = new CJadaIndexAndKeyPairs();
			element_key_pair._index = index;
			element_key_pair._key = constantpool.getValueKey(index);
			this._element_name_indexs[last] = element_key_pair;
		}

		/// <summary>
		/// Each pair is read as name index, tag, then value, which keeps the name and value lists
		/// parallel; with a count of 0 nothing is read and the list comes back as it was.
		/// </summary>
		public ArrayList readBytesElementValuePairs(CJadaConstantPool constantpool, BinaryReader br)
		{
			int int_count = 0;
			if (0 < this._num_element_value_pairs)
			{
				do
				{
					CJadaElementValue value_pair = new CJadaElementValue();
					this.readBytesElementNameIndex(constantpool, br);
					value_pair.readBytesTag(br);
					value_pair.readBytesElementValue(constantpool, br);
					this._element_value_pairs.Add(value_pair);
					++int_count;
				}
				while (int_count < this._num_element_value_pairs);
			}
			return this._element_value_pairs;
		}
	}
}
