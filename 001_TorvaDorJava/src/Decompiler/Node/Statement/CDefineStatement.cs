namespace TorvaDor.Java.Decompiler.Node.Statement
{
	/// <summary>
	/// Statement ids returned by getIdentifier; the same values as CStatement.eID.
	/// </summary>
	public enum CDefineStatement
	{
		IDS_ArrayStatement		= CStatement.eID.eArray,
		IDS_AssignStatement		= CStatement.eID.eAssign,
		IDS_CallStatement		= CStatement.eID.eCall,
		IDS_InitArrayStatement	= CStatement.eID.eInitArray,
		IDS_ReturnStatement		= CStatement.eID.eReturn,
		IDS_ThrowStatement		= CStatement.eID.eThrow,
	}
}
