namespace TorvaDor.Java.Decompiler.Node.Expression
{
	/// <summary>
	/// Operators of a condition that joins two conditions. They index CJavaSymbol.ID_LOGIC_OPERATORS,
	/// where index + 4 is the negated operator: "&amp;&amp;" is 3 and "||" is 7 (see
	/// CConditionExpression._checkParentheses).
	/// </summary>
	public sealed class CLogicalOperator
	{
		public const int COND_AND = 3;
		public const int COND_OR = 7;
	}
}
