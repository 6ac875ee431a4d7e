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
	public class CCallStatement : CStatement
	{
		#region Constructor
		public CCallStatement(CCtorCallExpression call_expression) 
			:base(call_expression)
		{
		}
		public CCallStatement(CStatement parent)
			:base(parent)
		{
		}
		public CCallStatement()
		{
		}
		#endregion

		#region Override CStatement
		public override Object Clone()
		{
			CCallStatement call_statement = new CCallStatement();
			call_statement.set(this);

			return call_statement;
		}

		public override int getIdentifier()
		{
			return (int)CDefineStatement.IDS_CallStatement;
		}

		public override void setExpression(ArrayList expr_list, int added_expr_id)
		{
			_expression.setExpression(expr_list, added_expr_id);
		}

		public override bool contain(CExpression expr)
		{
			return _expression.contain(expr);
		}

		/// <summary>
		/// A wrapped call that equals expr is replaced by a clone of update_expr, which must be a
		/// CCtorCallExpression or the cast throws. Otherwise the update recurses into the call.
		/// </summary>
		public override void update(CExpression expr, CExpression update_expr)
		{
			bool t = true;
			if (_expression.equal(expr) == t)
			{
				_expression = (CCtorCallExpression)update_expr.Clone();
			}
			else
			{
				_expression.update(expr, update_expr);
			}
		}

		/// <summary>
		/// The base writeCode runs after the line whether or not any text was printed.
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
		/// The text is built in a separate string writer at the given tab, so emit can check
		/// whether it is empty before writing it.
		/// </summary>
		public override string toString(int tab)
		{
			if (((_bit_status & IBID_DisableDecompile) == 0) &&
				((_bit_status & IBID_ReadOnly) == 0 || (CJavaDecompilerOption.outByteInfoOf((int)CJavaDecompilerOption.BitOut.BIT_SYNTHETIC) != 0)))
			{
				CJavaStringWriter string_jw = new CJavaStringWriter();
				string_jw.Tab = tab;
				_expression.emit(string_jw);
				return string_jw.toString();
			}
			return "";
		}
		#endregion

		#region Property
		public override CExpression Expression
		{
			set
			{
				if (!(value is CCtorCallExpression))
				{
					throw new ArgumentException();
				}
				_expression = value;
			}
		}
		#endregion
	}
}
