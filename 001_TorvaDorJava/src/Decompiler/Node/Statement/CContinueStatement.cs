/*
 * Represents a Java continue statement, reusing CGotoStatement's label fields, and renders as
 * "continue" or "continue <label>" plus a semicolon.
 */
namespace TorvaDor.Java.Decompiler.Node.Statement
{
	using CJavaWriter = TorvaDor.Java.IO.CJavaWriter;
	public class CContinueStatement : CGotoStatement
	{
		public CContinueStatement(CGotoStatement parent) : base(parent)
		{
		}
		public CContinueStatement() : base()
		{
		}

		public override object Clone()
		{
			CContinueStatement clone = new CContinueStatement();
			clone.set(this);
			return clone;
		}

		public override int getIdentifier()
		{
			return (int)eID.eContinue;
		}

		public override void emit(CJavaWriter jw)
		{
			string str = toString(jw.Tab);
			if (str.Length > 0)
			{
				jw.TabbedWriteLine(str + ";");
			}
			// writeCode runs even when the text is empty, so a hidden node can still list its
			// bytecodes.
			base.writeCode(jw);
		}

		public override string toString(int tab)
		{
			bool label = true;
			int bit_st = _bit_status;
			if ((bit_st & IBID_DisableDecompile) == 0)
			{
				if ((bit_st & IBID_ReadOnly) != 0)
				{
					if (CJavaDecompilerOption.outByteInfoOf((int)CJavaDecompilerOption.BitOut.BIT_SYNTHETIC) != 0)
					{
						if (getLabeling() == label)
						{
							return CJavaSymbol.IDS_Continue + " " + getLabelTable().getLabelName(getLabelKey());
						}
						return CJavaSymbol.IDS_Continue;
					}
				}
				else
				{
					if (getLabeling() == label)
					{
						return CJavaSymbol.IDS_Continue + " " + getLabelTable().getLabelName(getLabelKey());
					}
					return CJavaSymbol.IDS_Continue;
				}
			}
			return "";
		}
	}
}
