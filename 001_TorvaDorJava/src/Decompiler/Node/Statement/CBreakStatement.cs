/*
 * Represents a Java break statement, reusing the label fields of CGotoStatement, and renders as
 * "break" or "break <label>" with a semicolon.
 */
namespace TorvaDor.Java.Decompiler.Node.Statement
{
	using CJavaWriter = TorvaDor.Java.IO.CJavaWriter;
	public class CBreakStatement : CGotoStatement
	{
		public CBreakStatement(CGotoStatement parent) : base(parent)
		{
		}
		public CBreakStatement() : base()
		{
		}

		public override object Clone()
		{
			CBreakStatement clone = new CBreakStatement();
			clone.set(this);
			return clone;
		}

		public override int getIdentifier()
		{
			return (int)eID.eBreak;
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
			int bit_st = _bit_status;
			if ((bit_st & IBID_DisableDecompile) == 0)
			{
				if ((bit_st & IBID_ReadOnly) != 0)
				{
					if (CJavaDecompilerOption.outByteInfoOf((int)CJavaDecompilerOption.BitOut.BIT_SYNTHETIC) != 0)
					{
						if (getLabeling())
						{
							return CJavaSymbol.IDS_Break + " " + getLabelTable().getLabelName(getLabelKey());
						}
						return CJavaSymbol.IDS_Break;
					}
				}
				else
				{
					if (getLabeling())
					{
						return CJavaSymbol.IDS_Break + " " + getLabelTable().getLabelName(getLabelKey());
					}
					return CJavaSymbol.IDS_Break;
				}
			}
			return "";
		}
	}
}
