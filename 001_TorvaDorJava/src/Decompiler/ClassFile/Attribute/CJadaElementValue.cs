/*
 * Reads one tagged element value of an annotation and writes it back as Java source.
 * readBytesElementValue uses the tag to choose the kind it reads (nested annotation, constant,
 * array, class info or enum constant) and stores it in _value. emit formats constants itself
 * through _toStringOfLiteral and hands every other kind to that value's own emit.
 */
using System;
using System.IO;

using TorvaDor.Java.Decompiler.Node.Statement;
using TorvaDor.Java.Decompiler.Type;
using TorvaDor.Java.DisAssembler.ClassFile;
using TorvaDor.Java.DisAssembler.ClassFile.Attribute;
using TorvaDor.Java.Collections;
using TorvaDor.Java.IO;

namespace TorvaDor.Java.Decompiler.ClassFile.Attribute
{
	public class CJadaElementValue : CJavaElementValue
	{
		/// <summary>
		/// A null _value writes nothing, for example when an unknown tag was read.
		/// </summary>
		public virtual void emit(CJavaWriter jw, ISymboltable r_isymbol_tbl)
		{
			IJavaElementValue value = this._value;
			CJadaEVConstValue const_value = value as CJadaEVConstValue;
			if (const_value != null)
			{
				// 定数は tag に合わせて Java のリテラルにします（文字列は引用符付き、boolean は true/false）。
				try
				{
					jw.Write(_toStringOfLiteral(this._tag, r_isymbol_tbl.getValue(const_value._const_value_key).ToString()));
				}
				catch (NullReferenceException e)
				{
					CJadaDebugger.WriteLine(e);
				}
			}
			else if (value != null)
			{
				((IJadaElementValue) value).emit(jw, r_isymbol_tbl);
			}
		}

		/// <summary>
		/// Turns a constant's text into a literal for its tag. Tracing it: tag 'C' with text "65"
		/// gives 'A', 'J' with "5" gives 5L, and 'F' with "1.5" gives 1.5f; any tag not listed
		/// returns the text unchanged.
		/// </summary>
		private static string _toStringOfLiteral(sbyte tag, string text)
		{
			switch ((char)tag)
			{
				case 's':
					return CJavaElementValue.quote(text);
				case 'Z':
					return (text.CompareTo("0") == 0) ? CJavaSymbol.IDS_ValueFalse : CJavaSymbol.IDS_ValueTrue;
				case 'C':
					string c = CJavaElementValue.quote(Convert.ToString((char)Convert.ToInt32(text)));
					// The outer quote characters added by quote are cut off, and the escapes are
					// then switched to char-literal rules: a single quote gets a backslash and an
					// escaped double quote loses its backslash.
					c = c.Substring(1, c.Length - 2);
					if (c == "'") c = "\\'";
					else if (c == "\\\"") c = "\"";
					return "'" + c + "'";
				case 'J':
					return text + "L";
				case 'F':
					return text + "f";
			}
			return text;
		}
		public virtual void emit(CJavaWriter jw)
		{
		}

		public void readBytes(CJadaConstantPool constantpool, BinaryReader br)
		{
			this.readBytesTag(br);
			this.readBytesElementValue(constantpool, br);
		}

		public IJavaElementValue readBytesElementValue(CJadaConstantPool constantpool, BinaryReader br)
		{
			IJavaElementValue ivalue;
			// The tag is offset by 64 before matching. An unmatched tag returns null without
			// reading more bytes and leaves _value as it was.
			switch (this._tag - 64)
			{
				case 0:
					{
						CJadaEVAnnotation evvalue = new CJadaEVAnnotation();
						evvalue.readBytes(constantpool, br);
						ivalue = evvalue;
						break;
					}
				case 2:
				case 3:
				case 4:
				case 6:
				case 9:
				case 10:
				case 19:
				case 26:
				case 51:
					{
						CJadaEVConstValue evvalue = new CJadaEVConstValue();
						evvalue.readBytes(constantpool, br);
						ivalue = evvalue;
						break;
					}
				case 27:
					{
						CJadaEVArrayValue evvalue = new CJadaEVArrayValue();
						evvalue.readBytes(constantpool, br);
						ivalue = evvalue;
						break;
					}
				case 35:
					{
						CJadaEVClassInfo evvalue = new CJadaEVClassInfo();
						evvalue.readBytes(constantpool, br);
						ivalue = evvalue;
						break;
					}
				case 37:
					{
						CJadaEVEnumConstValue evvalue = new CJadaEVEnumConstValue();
						evvalue.readBytes(constantpool, br);
						ivalue = evvalue;
						break;
					}
				default:
					{
						return null;
					}
			}
			this._value = ivalue;
			return ivalue;
		}
	}
}
