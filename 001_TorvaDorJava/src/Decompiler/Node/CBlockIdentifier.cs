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

	// Flags used by CBlockCreator. Those tested on a block with isBlockIdentifierOf are ID values;
	// those tested on a basic block with isIdentifierOf, or passed to the *Without filters, are
	// CBasicBlockIdentifier.BitKinds bits. eOfPost and eOfWhile are tested both ways, and their
	// bits mean the matching thing in both sets.
	public const int eOfSingle       = (int)ID.BasicBlock;
	public const int eOfQuasiPre     = (int)ID.WhileBlock;		// while with a condition header
	public const int eOfWhile        = (int)ID.EndlessLoopBlock;	// bb: more than one statement
	public const int eOfPost         = (int)ID.DoWhileBlock;		// bb: ends with goto
	public const int eOfExceptEntry  = (int)ID.ExceptionBlock;
	public const int eOfSync         = (int)ID.SynchronizedBlock;

	public const int eOfPre          = (int)CBasicBlockIdentifier.BitKinds.eIf;
	public const int eOfIfThenElse   = (int)CBasicBlockIdentifier.BitKinds.eIf;
	public const int eOfSwitch       = (int)CBasicBlockIdentifier.BitKinds.eSwitch;
	public const int eOfReturn       = (int)CBasicBlockIdentifier.BitKinds.eReturn;
	public const int eOfDispatch     = (int)CBasicBlockIdentifier.BitKinds.eHandler;
	public const int eOfCatchEntry   = (int)(CBasicBlockIdentifier.BitKinds.eLoopHeader | CBasicBlockIdentifier.BitKinds.eHandler);
	public const int eOfDispatchEntry = (int)(CBasicBlockIdentifier.BitKinds.eDummyTop | CBasicBlockIdentifier.BitKinds.eDummyLast);
	public const int eOfMonitor      = (int)CBasicBlockIdentifier.BitKinds.eSynchronizedStart;
	public const int eOfSynchronized = (int)CBasicBlockIdentifier.BitKinds.eSynchronizedStart;
	public const int eOfFinally      = (int)CBasicBlockIdentifier.BitKinds.eReachedJsr;
	public const int eOfNotContained = (int)(CBasicBlockIdentifier.BitKinds.eIf | CBasicBlockIdentifier.BitKinds.eSwitch);
	public const int eOfContinue     = (int)CBasicBlockIdentifier.BitKinds.eOthorRoute;
	public const int eOfBreak        = (int)CBasicBlockIdentifier.BitKinds.eOthorRoute;
	public const int eAllFlags       = eOfPre | eOfPost | eOfWhile | eOfSwitch | eOfReturn | eOfDispatch | eOfCatchEntry
		| eOfDispatchEntry | eOfMonitor | eOfSynchronized | eOfFinally | eOfNotContained | eOfContinue | eOfBreak;

}
}
