/*
 * Describes the targets of a switch instruction: CSwitchDefaultInfo holds the default offset and a
 * label key, CSwitchCaseInfo adds the match key, and CSwitchInfo gathers one default and a list of
 * cases. Offsets are relative to the switch instruction's pc, which callers add when printing. The
 * length field, not the list size, drives Clone and dbgPrint, and add does not change it, so
 * callers must set it to the case count.
 */
using System;
using System.Collections;

namespace TorvaDor.Java.DisAssembler.ClassFile
{
	/// <summary>
	/// CSwitchInfo の概要の説明です。
	/// </summary>
	public class CSwitchDefaultInfo:IComparable,ICloneable
	{
		public int pc_offset;
		public object label_key;

		public CSwitchDefaultInfo(CSwitchDefaultInfo org)
		{
			try{
				label_key=org.label_key;
				pc_offset=org.pc_offset;
			}catch(System.NullReferenceException){
				throw(new ArgumentNullException());
			}
		}
		public CSwitchDefaultInfo()
		{
		}
		public virtual object Clone()
		{
			CSwitchDefaultInfo newobj=new CSwitchDefaultInfo();
			newobj.label_key=this.label_key;
			newobj.pc_offset=this.pc_offset;
			return (newobj);
		}

		/// <summary>
		/// Compares by pc_offset, so the default Array.Sort in sort_FromOffset orders entries by
		/// ascending offset; obj must be a CSwitchDefaultInfo.
		/// </summary>
		public virtual int CompareTo(object obj)
		{
			int newpc=(obj as CSwitchDefaultInfo).pc_offset;
			int itspc=this.pc_offset;
			return ((newpc>itspc)?(-1):((newpc==itspc)?(0):(+1)));
		}
	}
	public class CSwitchCaseInfo : CSwitchDefaultInfo
	{
		public int key;
		public CSwitchCaseInfo(CSwitchCaseInfo org) : base(org)
		{
			try{
				key=org.key;
			}catch(System.NullReferenceException){
				throw(new ArgumentNullException());
			}
		}
		public CSwitchCaseInfo()
		{
		}
		public override object Clone()
		{
			return (new CSwitchCaseInfo(this));
		}
	}	

	public class CSwitchInfo:ICloneable
	{
		public int length;
		public ArrayList case_info;
		public CSwitchDefaultInfo default_info;

		public CSwitchInfo()
		{
			length=0;
			case_info=new ArrayList();
			default_info=null;
		}
		public virtual object Clone()
		{
			int i;
			CSwitchInfo newobj=new CSwitchInfo();
			newobj.length=length;
			// default_info must be set, and case_info must hold at least length entries, each
			// cloned as a CSwitchCaseInfo.
			newobj.default_info=(CSwitchDefaultInfo)this.default_info.Clone();
			i=0;
			if(0<length){
				ArrayList tbl=newobj.case_info;
				do{
					CSwitchCaseInfo item=(CSwitchCaseInfo)((ICloneable)case_info[i]).Clone();
					tbl.Add(item);
					i++;
				}while(i < length);
			}
			return (newobj);
		}

		public void add(CSwitchCaseInfo case_info)
		{
			this.case_info.Add(case_info);
		}
		public object DefaultLabelKey
		{
			get
			{
				CSwitchDefaultInfo info=this.default_info;
				if(info==null){
					return (null);
				}
				return (info.label_key);
			}
		}
		public int DefaultOffset
		{
			// Unlike DefaultLabelKey, this does not check for a missing default, so it throws when
			// default_info is null.
			get{ return (this.default_info.pc_offset); }
		}
		public object get_CaseLabelKey(int index)
		{
			return (((CSwitchDefaultInfo)case_info[index]).label_key);
		}
		public int get_CaseKey(int index)
		{
			return (((CSwitchCaseInfo)case_info[index]).key);
		}
		[System.Runtime.CompilerServices.IndexerName("CaseOffset")]
		public int this[int index]
		{
			get{ return (((CSwitchDefaultInfo)case_info[index]).pc_offset); }
		}

		public void sort_FromOffset()
		{
			// Sorting runs on a copy; the sorted entries are copied into a CSwitchCaseInfo array,
			// so every entry must be a case, and then wrapped in a new list that replaces
			// case_info.
			object[] tbl=this.case_info.ToArray();
			Array.Sort(tbl);
			Array obj=Array.CreateInstance(typeof(CSwitchCaseInfo),tbl.Length);
			Array.Copy(tbl,0,obj,0,tbl.Length);
			this.case_info=new ArrayList(obj);
		}
		private class KeyComparer : IComparer
		{
			public int Compare(object x, object y)
			{
				// Keys compare in ascending order: keys 5, -1, 3 sort to -1, 3, 5.
				int a=((CSwitchCaseInfo)x).key;
				int b=((CSwitchCaseInfo)y).key;
				return ((a<b)?(-1):((a==b)?(0):(+1)));
			}
		}
		/// <summary>
		/// The sort uses a comparer on key, so entries end up ordered by
		/// key.
		/// </summary>
		public void sort_FromKey()
		{
			object[] tbl=this.case_info.ToArray();
			Array.Sort(tbl,new KeyComparer());
			Array obj=Array.CreateInstance(typeof(CSwitchCaseInfo),tbl.Length);
			Array.Copy(tbl,0,obj,0,tbl.Length);
			this.case_info=new ArrayList(obj);
		}
		public void dbgPrint()
		{
			Console.WriteLine("length {0}",length);
			Console.WriteLine("\tdefault: Label{0}",this.default_info.pc_offset);
			int i=0;
			if(0<this.length){
				do{
					int offset=((CSwitchDefaultInfo)case_info[i]).pc_offset;
					int key=((CSwitchCaseInfo)case_info[i]).key;
					Console.WriteLine("\tkey {0,3} offset {1}",key,offset);
					i++;
				}while(i < this.length);
			}
		}

	}
}
