/*
 * Represents a goto-style jump that names its target through a label table and a key. It is the
 * base of the break and continue nodes, which reuse the labeling flag and the label accessors. The
 * copy constructor, set and Clone all share the same label table reference rather than copying the
 * table. toString builds the text, and emit writes it with a trailing semicolon followed by any
 * bytecode listing from writeCode.
 */
namespace TorvaDor.Java.Decompiler.Node.Statement
{
	using CLabeltable = TorvaDor.Java.Collections.CLabeltable;
	using CJavaWriter = TorvaDor.Java.IO.CJavaWriter;
	public class CGotoStatement : CStatement
	{
		private bool _labeling;
		private CLabeltable _label_tbl;
		private object _label_key;

		public CGotoStatement(CGotoStatement org) : base(org)
		{
			_labeling = org._labeling;
			_label_tbl = org._label_tbl;
			_label_key = org._label_key;
		}

		public CGotoStatement(CStatement parent) : base(parent)
		{
			_labeling = false;
			_label_tbl = null;
			_label_key = null;
		}

		/// <summary>
		/// Leaves _labeling at its default of false.
		/// </summary>
		public CGotoStatement(CLabeltable label_tbl, object label_key) : base()
		{
			_label_tbl = label_tbl;
			_label_key = label_key;
		}
		public CGotoStatement() : base()
		{
			_label_tbl = null;
			_label_key = null;
		}

		public override object Clone()
		{
			CGotoStatement clone = new CGotoStatement();
			clone.set(this);
			return clone;
		}

		public override int getIdentifier()
		{
			return (int)eID.eGoto;
		}

		public override void set(CStatement stmt)
		{
			CGotoStatement src_stmt = stmt as CGotoStatement;
			base.set(src_stmt);
			_labeling = src_stmt._labeling;
			_label_tbl = src_stmt._label_tbl;
			_label_key = src_stmt._label_key;
		}

		public override void emit(CJavaWriter jw)
		{
			string str = toString(jw.Tab);
			if (str.Length > 0)
			{
				jw.TabbedWriteLine(str + ";");
			}
			base.writeCode(jw);
		}


		public override string toString(int tab)
		{
			// Outside the disabled and hidden read-only cases, the text is "goto", the label name
			// and the key as a comment, e.g. key 12 named L3 gives "goto L3 // 12".
			int bit_st = _bit_status;
			if ((bit_st & IBID_DisableDecompile) == 0)
			{
				if ((bit_st & IBID_ReadOnly) != 0)
				{
					if (CJavaDecompilerOption.outByteInfoOf((int)CJavaDecompilerOption.BitOut.BIT_SYNTHETIC) != 0)
					{
						return CJavaSymbol.IDS_Goto + " " + _label_tbl.getLabelName(_label_key) + " // " + System.Convert.ToString(_label_key);
					}
				}
				else
				{
					return CJavaSymbol.IDS_Goto + " " + _label_tbl.getLabelName(_label_key) + " // " + System.Convert.ToString(_label_key);
				}
			}
			return "";
		}

		[return : System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
		public bool getLabeling()
		{
			return _labeling;
		}

		public CLabeltable getLabelTable()
		{
			return _label_tbl;
		}
		public object getLabelKey()
		{
			return _label_key;
		}

		/*
			set functions
		*/
		public void setLabeling([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool able)
		{
			_labeling = able;
		}

		public void setLabelTable(CLabeltable label_tbl)
		{
			_label_tbl = label_tbl;
		}
		public void setLabelKey(object label_key)
		{
			// A null key is rejected here, although the constructors can still leave the key null.
			if (label_key == null)
			{
				throw new System.ArgumentNullException();
			}
			_label_key = label_key;
		}

	}
}
