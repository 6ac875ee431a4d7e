/*
 * Statement that prints return, with or without a value. The value may be null for a bare return,
 * so every delegating method checks for null first and toString then writes only the keyword. No
 * type check is applied to the value here, and update can put any CExpression clone in its place.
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
	public class CReturnStatement : CStatement
	{
		#region Constructor
		public CReturnStatement(CExpression expression)
			:base(expression)
		{
		}
		public CReturnStatement(CStatement parent)
			:base(parent)
		{
		}
		public CReturnStatement()
		{
		}
		#endregion

		#region Override CStatement
		public override Object Clone()
		{
			CReturnStatement return_statement = new CReturnStatement();
			return_statement.set(this);

			return return_statement;
		}

		public override int getIdentifier()
		{
			return (int)CDefineStatement.IDS_ReturnStatement;
		}

		public override void setExpression(ArrayList expr_list, int added_expr_id)
		{
			if (null != _expression)
			{
				_expression.setExpression(expr_list, added_expr_id);
			}
		}

		public override bool contain(CExpression expr)
		{
			if (null != _expression)
			{
				return _expression.contain(expr);
			}
			return false;
		}

		/// <summary>
		/// With no value, nothing happens. A value that equals expr is replaced by a clone of
		/// update_expr; otherwise the update recurses into the value.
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

		public override void emit(CJavaWriter jw)
		{
			// The base writeCode runs after the line even when the statement is hidden.
			string str_stmt = toString(jw.Tab);
			if (str_stmt.Length > 0)
			{
				jw.TabbedWriteLine(str_stmt + ";");
			}

			base.writeCode(jw);
		}

		/// <summary>
		/// Builds, for example, the keyword followed by a space and "x", or only the keyword when
		/// there is no value; emit adds the semicolon. Statements hidden by the status bits produce
		/// the empty string.
		/// </summary>
		public override string toString(int tab)
		{
			if (((_bit_status & IBID_DisableDecompile) == 0) &&
				((_bit_status & IBID_ReadOnly) == 0 || (CJavaDecompilerOption.outByteInfoOf((int)CJavaDecompilerOption.BitOut.BIT_SYNTHETIC) != 0)))
			{
				CJavaStringWriter string_jw = new CJavaStringWriter();
				string_jw.Tab = tab;
				string_jw.Write(CJavaSymbol.IDS_Return);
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
