/*
 * Holds one exception-table entry of a code attribute: the protected range, the handler position
 * and the catch-type constant-pool index. readBytes fills it from eight bytes, Clone copies the
 * four values, and emit prints them as one indented row.
 */
using System;
using System.IO;
using TorvaDor.IO;
using TorvaDor.Java.IO;

namespace TorvaDor.Java.DisAssembler.ClassFile.Attribute
{
	/// <summary>
	/// CJavaCodeException の概要の説明です。
	/// ExceptionTable
	/// </summary>
	public class CJavaCodeException : ICloneable 
	{
		public int start_pc,end_pc,handler_pc,catch_index;

		public CJavaCodeException(CJavaCodeException org)
		{
			start_pc=0;
			end_pc=0;
			handler_pc=0;
			catch_index=0;
			try{
				start_pc=org.start_pc;
				end_pc=org.end_pc;
				handler_pc=org.handler_pc;
				catch_index=org.catch_index;
			}catch(System.NullReferenceException){
				throw(new ArgumentNullException());
			}
		}
		public CJavaCodeException()
		{
			start_pc=0;
			end_pc=0;
			handler_pc=0;
			catch_index=0;
		}
		public virtual object Clone()
		{
			return (new CJavaCodeException(this));
		}
		/// <summary>
		/// Each value is padded to five columns and the catch index gets a '#' prefix; the row ends
		/// with a space and no newline, so the caller finishes the line.
		/// </summary>
		public virtual void emit(CJasminWriter jw)
		{
			System.Text.StringBuilder str=new System.Text.StringBuilder();
			str.Append(jw.getTab());
			str.Append(jw.TopString);
			str.Append(System.Convert.ToString(this.start_pc).PadRight(5));
			str.Append(" ");
			str.Append(System.Convert.ToString(this.end_pc).PadRight(5));
			str.Append(" ");
			str.Append(System.Convert.ToString(this.handler_pc).PadRight(5));
			str.Append(" ");
			str.AppendFormat("#{0}",System.Convert.ToString(this.catch_index).PadRight(5));
			str.Append(" ");
			jw.Write(str.ToString());
		}
		public void readBytes(BinaryReader br)
		{
			// Four big-endian u2 fields are read in class-file order: start_pc, end_pc,
			// handler_pc, catch_type index. A short read is reported as error 2046.
			byte[] codetable=br.ReadBytes(8);
			if(codetable.Length<8){ throw(new CJavaClassFileReadException(2046)); }
			// Bytes 0x00 0x10 give start_pc 16.
			start_pc=((codetable[0]<<8)|codetable[1]);
			end_pc=((codetable[2]<<8)|codetable[3]);
			handler_pc=((codetable[4]<<8)|codetable[5]);
			catch_index=((codetable[6]<<8)|codetable[7]);
		}
	}
}
