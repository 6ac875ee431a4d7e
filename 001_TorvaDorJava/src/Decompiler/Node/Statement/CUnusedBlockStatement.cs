/*
 * Represents a block that emits its body only when bytecode output is enabled, followed by two
 * empty WriteLine calls; otherwise it writes nothing.
 */
namespace TorvaDor.Java.Decompiler.Node.Statement
{
	using System.Collections;
	using CJavaWriter = TorvaDor.Java.IO.CJavaWriter;
	public class CUnusedBlockStatement : CBlockStatement
	{
		public CUnusedBlockStatement(ArrayList block) : base(block)
		{
		}
		public CUnusedBlockStatement() : base()
		{
		}

		public override void emit(CJavaWriter jw)
		{
			if (CJavaDecompilerOption.outByteInfoOf((int)CJavaDecompilerOption.BitOut.BIT_BYTECODE) != 0)
			{
				emitBody(jw);
				jw.WriteLine("");
				jw.WriteLine("");
			}
		}

		public override int getIdentifier()
		{
			return (int)eID.eUnused;
		}
	}
}
