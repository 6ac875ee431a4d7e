/*
 * Statement that prints the throw keyword followed by its expression, ending with a semicolon. The
 * expression may be null; in that case only the keyword is printed, setExpression and update do
 * nothing, and contain returns false. Output is suppressed by the same status-bit and
 * synthetic-output test used by the statement types above.
 */
using System;
using System.Collections;
using TorvaDor;
using TorvaDor.IO;
using TorvaDor.Java;
using TorvaDor.Java.Collections;
using TorvaDor.Java.Decompiler;
using TorvaDor.Java.Decompiler.Type;
using TorvaDor.Java.Decompiler.Node.Expression;
using TorvaDor.Java.IO;


namespace TorvaDor.Java.Decompiler.Node.Statement
{
	public class CThrowStatement : CStatement
	{
		#region Constructor
		public CThrowStatement(CExpression expression)
			:base(expression)
		{
		}
		public CThrowStatement(CStatement parent)
			:base(parent)
		{
		}
		public CThrowStatement()
		{
		}
		#endregion

		#region Override CStatement
		public override Object Clone()
		{
			CThrowStatement throw_statement = new CThrowStatement();
			throw_statement.set(this);

			return throw_statement;
		}

		public override int getIdentifier()
		{
			return (int)CDefineStatement.IDS_ThrowStatement;
		}

		public override void setExpression(ArrayList expr_list, int added_expr_id)
		{
			if (null != _expression)
			{
				_expression.setExpression(expr_list, added_expr_id);
			}
		}

		/// <summary>
		/// With no expression this returns false; the statement itself is not compared with expr.
		/// </summary>
		public override bool contain(CExpression expr)
		{
			if (null != _expression)
			{
				return _expression.contain(expr);
			}
			return false;
		}

		/// <summary>
		/// A thrown expression that equals expr is replaced by a clone of update_expr, with no type
		/// check; otherwise the update recurses into it.
		/// </summary>
		public override void update(CExpression expr, CExpression update_expr)
		{
			bool t = true;

			if (null != _expression)
			{
				if (_expression.equal(expr) == t)
				{
					_expression = (CExpression)update_expr.Clone();
				}
				else
				{
					_expression.update(expr, update_expr);
				}
			}
		}

		/// <summary>
		/// The base writeCode is called after the line, whether or not any text was printed.
		/// </summary>
		public override void emit(CJavaWriter jw)
		{
			string str_stmt = toString(jw.Tab);
			if (str_stmt.Length > 0)
			{
				jw.TabbedWriteLine(str_stmt + ";");
			}

			base.writeCode(jw);
		}

		/// <summary>
		/// Writes the keyword, then a space and the expression only when one is present. The
		/// status-bit test returns an empty string for hidden statements, and emit then skips the
		/// line.
		/// </summary>
		public override string toString(int tab)
		{
			if (((_bit_status & IBID_DisableDecompile) == 0) &&
				((_bit_status & IBID_ReadOnly) == 0 || (CJavaDecompilerOption.outByteInfoOf((int)CJavaDecompilerOption.BitOut.BIT_SYNTHETIC) != 0)))
			{
				CJavaStringWriter string_jw = new CJavaStringWriter();
				string_jw.Tab = tab;
				string_jw.Write(CJavaSymbol.IDS_Throw);
				if (_expression != null)
				{
					string_jw.Write(" ");
					_expression.emit(string_jw);
				}
				return string_jw.toString();
			}
			return "";
		}
		#endregion
	}
}
