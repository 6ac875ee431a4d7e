namespace TorvaDor.Java.Decompiler.Node
{
public class CBlockIdentifier {
    public enum ID {
	/// <summary>
	/// Single-bit flags so a block can carry several kinds at once; BasicBlock is 1, matching
	/// isBlockIdentifierOf.
	/// </summary>
	GotoBlock	      = 1 << 11,
	SynchronizedBlock = 1 << 10,
	ExceptionBlock    = 1 << 9,
	ForBlock	      = 1 << 8,
	DoWhileBlock      = 1 << 7,
	WhileBlock	      = 1 << 6,
	EndlessLoopBlock  = 1 << 5,
	LoopBlock	      = 1 << 4,
	IfThenElseBlock   = 1 << 3,
	SwitchBlock       = 1 << 2,
	AnonymousBlock    = 1 << 1,
	BasicBlock	      = 1,
	DefaultBlock      = 0
    }

}
}
