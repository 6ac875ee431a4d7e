/*
 * Reads and prints the LineNumberTable attribute: a u2 length followed by that many four-byte
 * entries, each a big-endian start_pc and a line number. The length must be read before the
 * entries. emit prints everything as "; " comment lines, with the line number written before the
 * pc.
 */
using System;
using System.IO;
using System.Collections;

using TorvaDor;
using TorvaDor.IO;
using TorvaDor.Java;
using TorvaDor.Java.IO;
using TorvaDor.Java.Collections;

using TorvaDor.Java.DisAssembler;
using TorvaDor.Java.DisAssembler.ClassFile;


namespace TorvaDor.Java.DisAssembler.ClassFile.Attribute
{
	/// <summary>
	/// One table entry. readBytes takes four bytes: the first two form start_pc and the last two
	/// form number.
	/// </summary>
	public class CJavaLineNumberInfo : System.ICloneable
	{
		public int start_pc;
		public int number;

		public CJavaLineNumberInfo()
		{
		}

		public virtual System.Object Clone()
		{
			CJavaLineNumberInfo attr = new CJavaLineNumberInfo();

			attr.number = this.number;
			attr.start_pc = this.start_pc;
			return attr;
		}

		public virtual void emit(CJasminWriter jw)
		{
			// Writes the line number first and the pc second, matching the "<number><pc>" header
			// that the table emits.
			jw.Write("{0} {1}", number, start_pc);
		}

		public void readBytes(BinaryReader br)
		{
            byte[] compbytes = br.ReadBytes(4);

			start_pc = compbytes[0]<<8 | compbytes[1];
			number = compbytes[2]<<8 | compbytes[3];
		}
	}

	public class CJavaLineNumberTable : CJavaAttribute
	{
		protected int _line_number_table_length;
		protected System.Collections.ArrayList _line_number_table;

		public CJavaLineNumberTable()
		{
			this._line_number_table_length = 0;
			this._line_number_table = new System.Collections.ArrayList();
		}

		public override System.Object Clone()
		{
			CJavaLineNumberTable attr = new CJavaLineNumberTable();
			attr.set(this);
			return attr;
		}

		/// <summary>
		/// Copies the base fields, then appends a clone of each source entry. The length is copied
		/// as stored, not recounted from the list.
		/// </summary>
		public override void set(CJavaAttribute attr)
		{
			base.set(attr);

			System.Collections.IEnumerator listenum;
			int index;

			CJavaLineNumberTable lattr = attr as CJavaLineNumberTable;
			
			if(lattr != null){
				this._line_number_table_length = lattr._line_number_table_length;
				
				index = 0;
				listenum = lattr._line_number_table.GetEnumerator();
				if(listenum.MoveNext()){
					do {
						_line_number_table.Insert(index, (( listenum.Current as System.ICloneable).Clone()) );
						index = index + 1;
					} while(listenum.MoveNext());
				}
			}
		}

		public override void readBytes(BinaryReader br)
		{
			this.readLineNumberTableLength(br);
			this.readLineNumberTable(br);
		}

		/// <summary>
		/// The loop follows the stored length rather than the list size. Entries that are not
		/// CJavaLineNumberInfo are skipped silently, but they still advance the position.
		/// </summary>
		public override void emit(CJasminWriter jw)
		{
			jw.TabbedWriteLine(string.Format("; linenumber table {0}", _line_number_table_length));
			jw.TabbedWriteLine("; output:<number><pc>");
			int pos = 0;
			while(pos < this._line_number_table_length)
			{
				try
				{
					CJavaLineNumberInfo lineinfo = (CJavaLineNumberInfo)this._line_number_table[pos];
					jw.TabbedWrite("; ");
					lineinfo.emit(jw);
					jw.WriteLine("");
				} 
				catch(System.InvalidCastException)
				{
				}
				pos++;
			}
		}

		public override int getIdentifier()
		{
			return (int)CJavaAttribute.Kinds.eLineNumberTable;
		}

		public virtual int LineNumberTableLength
		{
			get
			{
				return this._line_number_table_length;
			}
		}

		public virtual System.Collections.ArrayList LineNumberTable
		{
			get
			{
				return this._line_number_table;
			}
			// Rejects null, then keeps the given list as-is and sets the length from its Count, so
			// the two values stay in step.
			set
			{
				if(value == null)
				{
					throw new System.ArgumentNullException();
				}
				this._line_number_table_length = value.Count;
				this._line_number_table = value;
			}
		}
		

		[System.Runtime.CompilerServices.IndexerName("LineNumber")]
		public virtual CJavaLineNumberInfo this[int index]
		{
			get
			{
				return (CJavaLineNumberInfo)this._line_number_table[index];
			}
		}

		public virtual void readLineNumberTableLength(BinaryReader br)
		{
			try
			{
                byte[] compbytes = br.ReadBytes(2);

				// A short read leaves the array too small, which throws IndexOutOfRangeException
				// and is reported as a read exception.
				_line_number_table_length = compbytes[0]<<8 | compbytes[1];
			}
			catch(System.IndexOutOfRangeException)
			{
				throw new CJavaClassFileReadException(2047);
			}
		}

		public virtual void readLineNumberTable(BinaryReader br)
		{
			int pos = 0;

			try
			{
				while(pos < this._line_number_table_length)
				{
					CJavaLineNumberInfo info = new CJavaLineNumberInfo();
					info.readBytes(br);
					_line_number_table.Add(info);
					pos++;
				}
			}
			catch(System.IndexOutOfRangeException)
			{
				throw new CJavaClassFileReadException(2048, string.Format(" index = {0}", pos));
			}
		}
	}
}
