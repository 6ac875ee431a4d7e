/*
 * Reads and prints the Exceptions attribute: a big-endian u2 count followed by that many u2
 * constant-pool indexes, each wrapped in a CJavaHandlerInfo. readBytes must read the count before
 * the entries, because the entry loop runs on the stored count. emit writes one line per counted
 * entry.
 */
using System;
using System.IO;
using System.Collections;
using System.Text;

using TorvaDor;
using TorvaDor.IO;
using TorvaDor.Java;
using TorvaDor.Java.IO;
using TorvaDor.Java.DisAssembler;
using TorvaDor.Java.DisAssembler.ClassFile;

namespace TorvaDor.Java.DisAssembler.ClassFile.Attribute
{
	public class CJavaExceptionAttribute : CJavaAttribute
	{
		public int _number_of_exceptions;
		public System.Collections.ArrayList _exception_index_table;

		public CJavaExceptionAttribute() : base()
		{
			this._number_of_exceptions = 0;
			this._exception_index_table = new System.Collections.ArrayList();
		}

		public override System.Object Clone()
		{
			CJavaExceptionAttribute attr = new CJavaExceptionAttribute();
			attr.set(this);
			return attr;
		}

		/// <summary>
		/// Copies the base attribute fields, then appends a clone of each source entry to this
		/// table in source order. Clone calls this on a new, empty instance, so the result is a
		/// full copy of the list.
		/// </summary>
		public override void set(CJavaAttribute attr)
		{
			base.set(attr);
			
			System.Collections.IEnumerator indexenum;
			int index;

			CJavaExceptionAttribute eattr = attr as CJavaExceptionAttribute;
			
			if(eattr != null)
			{
				this._number_of_exceptions = eattr._number_of_exceptions;
				
				index = 0;
				indexenum = eattr._exception_index_table.GetEnumerator();
				if(indexenum.MoveNext())
				{
					do 
					{
						_exception_index_table.Insert(index, (( indexenum.Current as System.ICloneable).Clone()) );
  						index = index + 1;
					} while(indexenum.MoveNext());
				}
			}
		}

		public override void readBytes(BinaryReader br)
		{
			this.readNumberOfExceptions(br);
			this.readBytesExceptions(br);
		}

		/// <summary>
		/// Writes the header with the stored count, then one line per index up to that count. An
		/// entry that is not a CJavaHandlerInfo is written as a placeholder line. jw.Tab is lowered
		/// by one after writing, so the indent after this call is one level below what it was
		/// before.
		/// </summary>
		public override void emit(CJasminWriter jw)
		{
			System.Text.StringBuilder builder = new System.Text.StringBuilder();
			int pos;
			string tab = jw.getTab();

			builder.AppendFormat("{0}exceptions {1}", tab, this._number_of_exceptions);
			builder.Append(jw.NewLine);
			pos = 0;			
			while(pos < this._number_of_exceptions)
			{
				try
				{
					CJavaHandlerInfo info = (CJavaHandlerInfo)this._exception_index_table[pos];
					builder.AppendFormat("{0} #{1}", tab, info._handler);
				}
				catch(System.InvalidCastException)
				{
					builder.Append("*Unknown Exception");
				}
				builder.Append(jw.NewLine);
				pos++;
			}

			jw.Write(builder.ToString());
			jw.Tab = jw.Tab - 1;
		}

		public override int getIdentifier()
		{
			return (int)CJavaAttribute.Kinds.eExceptions;
		}

		/// <summary>
		/// BinaryReader.ReadBytes returns fewer bytes at the end of the stream, so indexing the
		/// short array throws IndexOutOfRangeException, which is converted here into a read
		/// exception. The bytes 0x01 0x02 give a count of 258.
		/// </summary>
		public virtual int readNumberOfExceptions(BinaryReader br)
		{
			int count;
			byte[] compbytes;
			try
			{
                compbytes = br.ReadBytes(2);

				count = compbytes[0]<<8 | compbytes[1];
				this._number_of_exceptions = count;
			}
			catch(System.IndexOutOfRangeException)
			{
				throw new CJavaClassFileReadException(2037);
			}
			return count;
		}

		/// <summary>
		/// Depends on _number_of_exceptions having been read first. On a short read, the exception
		/// reports how many entries had already been read.
		/// </summary>
		public virtual void readBytesExceptions(BinaryReader br)
		{
			int pos = 0;
			try
			{
				while(pos < this._number_of_exceptions)
				{
                    byte[] compbytes = br.ReadBytes(2);

					int exceptionindex = compbytes[0]<<8 | compbytes[1];

					this._exception_index_table.Add(new CJavaHandlerInfo(exceptionindex));
					pos++;
				}
			}
			catch(System.IndexOutOfRangeException)
			{
				throw new CJavaClassFileReadException(2038, string.Format(" index = {0}", pos));
			}
		}

		public int getNumberOfExceptions()
		{
			return this._number_of_exceptions;
		}


		public System.Collections.ArrayList getExceptionIndexTable()
		{

			return this._exception_index_table;
		}

		public CJavaHandlerInfo getExceptionIndexTableAt(int index)
		{
			return (CJavaHandlerInfo)this._exception_index_table[index];
		}

		/// <summary>
		/// Keeps the given list itself rather than a copy, and sets the count from its size. A null
		/// list becomes ArgumentNullException.
		/// </summary>
		public void setExceptionIndexTable(System.Collections.ArrayList handlers)
		{
			try 
			{
				this._number_of_exceptions = handlers.Count;
				this._exception_index_table = handlers;
			} 
			catch(System.NullReferenceException)
			{
				throw new System.ArgumentNullException();
			}
		}
	}
}
