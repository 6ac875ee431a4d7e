using System.Collections;
using Stmt = TorvaDor.Java.Decompiler.Node.Statement;
using Expr = TorvaDor.Java.Decompiler.Node.Expression;
using ClassFile = TorvaDor.Java.Decompiler.ClassFile;

namespace TorvaDor.Java.Decompiler.Semantic.Analysis
{
	public sealed partial class CSyntheticAnalysis
	{
		/// <summary>
		/// A static call: its arguments are analysed. A call of a synthetic accessor (such as
		/// access$000) whose body is one statement, "return expr" or an expression statement
		/// followed by "return;", is replaced by that expression with the actual arguments put in
		/// for the formal ones (id 2), and the accessor stays hidden. Any other synthetic target
		/// keeps the call and is marked as used (bit 1), so it is written.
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
				Expr.CExpression _inline = _inlineAccessor(minfo, _static_call.ActualArguments);
				if (_inline != null)
				{
					rewrite.id = 2;
					rewrite.rewrite_expr = _inline;
					return (rewrite);
				}
				minfo.Reference._status = (minfo.Reference._status | 1);
			}
			return (rewrite);
		}

		/// <summary>
		/// The expression of an accessor body made of one "return expr", or of one expression
		/// statement and "return;", cloned and with the actual arguments in place of the formal
		/// ones; null for any other body.
		/// </summary>
		private Expr.CExpression _inlineAccessor(ClassFile.CJadaMethodInfo minfo, ArrayList actual_args)
		{
			Stmt.CBlockStatement body = minfo.BlockStatement as Stmt.CBlockStatement;
			ArrayList formal_infos = minfo.Arguments;
			if (body == null || body.Body == null || formal_infos == null || formal_infos.Count != actual_args.Count)
			{
				return null;
			}
			Stmt.CStatement _single = null;
			foreach (Stmt.CStatement _stmt in body.Body)
			{
				if (_stmt.isStatusOf(Stmt.CStatement.DELETE) || (_stmt is Stmt.CReturnStatement && _stmt.Expression == null && _single != null))
				{
					continue;
				}
				if (_single != null || _stmt.Expression == null
					|| !(_stmt is Stmt.CReturnStatement || _stmt is Stmt.CCallStatement || _stmt is Stmt.CAssignStatement))
				{
					return null;
				}
				_single = _stmt;
			}
			if (_single == null)
			{
				return null;
			}
			Stmt.CStatement _copy = _single.Clone() as Stmt.CStatement;
			ArrayList formal_args = new ArrayList();
			foreach (ClassFile.Attribute.CJadaLocalVariableInfo _info in formal_infos)
			{
				formal_args.Add(new Expr.CVariableOperator(_info));
			}
			_changeFormalIntoActualArgument(_copy, formal_args, actual_args);
			return _copy.Expression;
		}
	}
}
