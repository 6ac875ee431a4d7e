using Expr = TorvaDor.Java.Decompiler.Node.Expression;
using ClassFile = TorvaDor.Java.Decompiler.ClassFile;

namespace TorvaDor.Java.Decompiler.Semantic.Analysis
{
	public sealed partial class CSyntheticAnalysis
	{
		/// <summary>
		/// A static call keeps its place; only its arguments are analysed. A synthetic target
		/// (an accessor such as access$000, or class$) is marked hidden, as the synthetic static
		/// fields are.
		/// </summary>
		private StatementAnalyzeResultT _analyzeStaticCallExpression(Expr.CExpression expr)
		{
			StatementAnalyzeResultT rewrite;
			rewrite.id = 0;
			rewrite.rewrite_expr = null;
			rewrite.rewrite_stmt = null;

			Expr.CStaticCallExpression _static_call = (expr as Expr.CStaticCallExpression);
			_analyzeCallArguments(_static_call.ActualArguments);

			ClassFile.CJadaMethodInfo minfo = _library.getValue(_static_call.UniqueKey) as ClassFile.CJadaMethodInfo;
			if ((minfo != null) && (minfo.isSynthetic() != false))
			{
				minfo.Reference._status = (minfo.Reference._status | 1);
			}
			return (rewrite);
		}
	}
}
