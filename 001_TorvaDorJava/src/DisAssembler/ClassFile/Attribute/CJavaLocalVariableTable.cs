/*
 * Holds a LocalVariableTable attribute: a count read from the class file and a list of
 * CJavaLocalVariableInfo entries, each read by its own readBytes. The count must be read before
 * the entries, because the entry loop runs that many times. emit turns each entry into a '.var'
 * line whose name and descriptor are looked up in the attribute's constant pool. The setter and
 * add keep the count in step with the list, while set_LocalVariableInfo replaces an entry in place
 * and leaves the count unchanged.
 */
using System;
using System.IO;
using System.Collections;
using System.Text;
using TorvaDor.IO;

namespace TorvaDor.Java.DisAssembler.ClassFile.Attribute
{
	/// <summary>
	/// CJavaLocalVariableTable の概要の説明です。
	/// </summary>
	public class CJavaLocalVariableTable : CJavaAttribute
	{
		protected int _local_variable_table_length;
		protected ArrayList _local_variable_table;


		public CJavaLocalVariableTable()
		{
			_local_variable_table_length=0;
			_local_variable_table=new ArrayList();
		}

		public override object Clone()
		{
			CJavaLocalVariableTable newobj=new CJavaLocalVariableTable();
			newobj.set(this);
			return newobj;
		}
		public override void set(CJavaAttribute attr)
		{
			base.set (attr);
			CJavaLocalVariableTable attrlocal=attr as CJavaLocalVariableTable;
			if(attrlocal!=null){
				_local_variable_table_length=attrlocal._local_variable_table_length;
				int i=0;
				// Entries are cloned rather than shared; inserting at increasing positions appends
				// them in source order when this list starts empty, as it does from Clone.
				foreach(ICloneable c in attrlocal._local_variable_table){
					_local_variable_table.Insert(i,c.Clone());
					i++;
				}
			}
		}
		public override void emit(TorvaDor.Java.IO.CJasminWriter jw)
		{
			StringBuilder strbuf=new StringBuilder();
			string tabstr=jw.getTab();
			// The header line carries the stored count; entries follow one per line, and items
			// that are not CJavaLocalVariableInfo are skipped.
			strbuf.AppendFormat("{0}; variable table {1}",tabstr,_local_variable_table_length);
			strbuf.Append(jw.NewLine);
			IEnumerator ienum=_local_variable_table.GetEnumerator();
			while(ienum.MoveNext())
			{
				CJavaLocalVariableInfo item=ienum.Current as CJavaLocalVariableInfo;
				if(item!=null){
					//# Table_index is (name_index  ,signature_index) [start_pc+length]
					//thisCC is ldt  [0 25]
					strbuf.AppendFormat("{0}.var ",tabstr);
					strbuf.Append(item.tbl_index);
					strbuf.Append(" is ");
					strbuf.Append(_constantpool.toUtf8(item.name_index));
					strbuf.Append(" ");
					strbuf.Append(_constantpool.toUtf8(item.descriptor_index));
					strbuf.Append(" from ");
					strbuf.Append(item.start_pc);
					strbuf.Append(" to ");
					// The end is start_pc plus length: an entry starting at 4 with length 21
					// prints 'from 4 to 25'.
					strbuf.Append(item.length+item.start_pc);
					strbuf.Append(" ");
					//dbg
					if(((CJavaDisAssemblerOption.BitBehavior & (int)CJavaDisAssemblerOption.BitKinds.eBehaviorIndex))!=0){
						strbuf.AppendFormat(" ; {0}",item.tbl_index);
						strbuf.AppendFormat(", name=#{0}",item.name_index);
						strbuf.AppendFormat(", start_pc={0}",item.start_pc);
						strbuf.AppendFormat(", length={0}",item.length);
					}
					//dbg
					strbuf.Append(jw.NewLine);
				}
			}
			// The header and each entry already end in NewLine, so WriteLine leaves a blank line
			// after the table, even when it is empty.
			jw.WriteLine(strbuf.ToString());
		}
		public override void readBytes(BinaryReader br)
		{
			readLocalVairableTableLength(br);
			readLocalVariableTable(br);
		}

		public override int getIdentifier() { return ((int)CJavaAttribute.Kinds.eLocalVariableTable);}


		public virtual int LocalVariableTableLength
		{
			get{return (_local_variable_table_length); }
		}
		public virtual ArrayList LocalVariableTable
		{
			get{return (_local_variable_table); }
			set{
				if(value==null){ throw(new ArgumentNullException()); }
				// Assigning a list resets the count to its size; the list itself is kept, not
				// copied.
				_local_variable_table_length=value.Count;
				_local_variable_table=value;
			}
		}
		[System.Runtime.CompilerServices.IndexerName("LocalVariable")]
		public virtual CJavaLocalVariableInfo this[int index] { get { return ((CJavaLocalVariableInfo)_local_variable_table[index]); } }
		public virtual void set_LocalVariableInfo(int index,CJavaLocalVariableInfo local_info) { _local_variable_table[index]=local_info;	}

		public virtual int readLocalVairableTableLength(BinaryReader br)
		{
			int ans;
			try{
				byte[] local_variable_length=br.ReadBytes(2);
				// A short read leaves fewer than two bytes, and the resulting
				// IndexOutOfRangeException becomes error 2049.
				ans=(local_variable_length[0]<<8)|local_variable_length[1];
				this._local_variable_table_length=ans;
			}catch(System.IndexOutOfRangeException){
				throw(new CJavaClassFileReadException(2049));
			}
			return (ans);
		}
		public virtual void readLocalVariableTable(BinaryReader br)
		{
			int i=0;
			try{
				while(i<_local_variable_table_length)
				{
					CJavaLocalVariableInfo localinfo=new CJavaLocalVariableInfo();
					localinfo.readBytes(br);
					_local_variable_table.Add(localinfo);
					i++;
				}
			}catch(System.IndexOutOfRangeException){
				// An IndexOutOfRangeException from any entry read is reported as error 2050 along
				// with the index reached.
				throw(new CJavaClassFileReadException(2050,string.Format(" index = {0}",i)));
			}
		}
		public void add(CJavaLocalVariableInfo info)
		{
			if(info==null){ throw(new ArgumentNullException()); }
			_local_variable_table.Add(info);
			// The count is incremented so it keeps matching the list size.
			_local_variable_table_length=_local_variable_table_length+1;
		}
	}
}
