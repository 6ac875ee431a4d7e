namespace TorvaDor.Java.Decompiler.Node.Expression
{
	/// <summary>
	/// Expression ids under the names the operator classes use; the values are CExpression.eID.
	/// </summary>
	public sealed class CExpressionIdentifier
	{
		public const int AssignExpression		= (int)CExpression.eID.eAssign;
		public const int BinaryOperator			= (int)CExpression.eID.eBinary;
		public const int BinaryStringOperator	= (int)CExpression.eID.eBinaryString;
		public const int ConstantOperator		= (int)CExpression.eID.eConstantValue;
		public const int InitArrayExpression	= (int)CExpression.eID.eInitArray;
	}
}
