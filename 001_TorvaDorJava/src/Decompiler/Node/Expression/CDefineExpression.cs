namespace TorvaDor.Java.Decompiler.Node.Expression
{
	/// <summary>
	/// Expression ids returned by getIdentifier; the same values as CExpression.eID.
	/// </summary>
	public enum CDefineExpression
	{
		IDS_AnonymousClassExpression	= CExpression.eID.eAnonymousClass,
		IDS_RetExpression				= CExpression.eID.eRet,
		IDS_TriminalExpression			= CExpression.eID.eTriminal,
	}
}
