namespace TorvaDor.Java.Decompiler.Node.Expression
{
	/// <summary>
	/// Operators of a condition that joins two conditions. They index CJavaSymbol.ID_LOGIC_OPERATORS,
	/// where index + 4 is the negated operator ("&amp;&amp;" is 3, "||" is 7). A condition is true
	/// when its branch is taken (to ThenLabelKey), while the names say how the source condition,
	/// the one that falls through, is joined: COND_AND joins the branch conditions with "||" and
	/// prints as "&amp;&amp;" once the condition is reversed.
	/// </summary>
	public sealed class CLogicalOperator
	{
		public const int COND_AND = 7;
		public const int COND_OR = 3;
	}
}
