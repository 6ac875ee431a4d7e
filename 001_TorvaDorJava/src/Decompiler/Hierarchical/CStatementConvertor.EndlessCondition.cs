/*
 * Supplies the condition statement for endless loops: a condition expression with one constant
 * operand, typed by BASIC_TYPE_BOOLEAN and valued with the true symbol added to _symbol_tbl.
 */
using TorvaDor.Java.Decompiler.Node.Expression;
using TorvaDor.Java.Decompiler.Node.Statement;
using TorvaDor.Java.Decompiler.Type;

namespace TorvaDor.Java.Decompiler.Hierarchical
{
	public sealed partial class CStatementConvertor
	{
		private const int BASIC_TYPE_BOOLEAN = 1;

		/// <summary>
		/// 無限ループの条件文 (true) を作ります．
		/// </summary>
		/// <returns>定数 true だけの条件文です．</returns>
		private CConditionStatement _makeGetEndlessCondition()
		{
			CConstantOperator cons = new CConstantOperator(_symbol_tbl, new CBasicType(BASIC_TYPE_BOOLEAN), _symbol_tbl.Add(CJavaSymbol.IDS_ValueTrue));
			return new CConditionStatement(new CConditionExpression(cons, null));
		}
	}
}
