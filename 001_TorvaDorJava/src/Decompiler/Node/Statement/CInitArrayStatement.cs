/*
 * Wraps one array-initializer expression as a statement, printed as that expression's text plus a
 * semicolon. Only CInitArrayExpression values are accepted, both by the Expression setter and by
 * update's cast of the replacement. Searching, containment and replacement all forward to the
 * wrapped expression, which must be non-null because none of these methods check for null.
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
	public class CInitArrayStatement : CStatement
	{
		#region Constructor
		public CInitArrayStatement(CInitArrayExpression init_array_expr) 
			:base(init_array_expr)
		{
		}
		public CInitArrayStatement(CStatement parent)
			:base(parent)
		{
		}
		public CInitArrayStatement()
		{
		}
		#endregion

		#region Override CStatement
		public override Object Clone()
		{
			CInitArrayStatement init_array_statement = new CInitArrayStatement();
			init_array_statement.set(this);

			return init_array_statement;
		}

		public override int getIdentifier()
		{
			return (int)CDefineStatement.IDS_InitArrayStatement;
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
		/// If the wrapped expression equals expr, it is swapped for a clone of update_expr, which
		/// must be a CInitArrayExpression or the cast throws. Otherwise the update recurses into
		/// the wrapped expression.
		/// </summary>
		public override void update(CExpression expr, CExpression update_expr)
		{
			bool t = true;
			if (_expression.equal(expr) == t)
			{
				_expression = (CInitArrayExpression)update_expr.Clone();
			}
			else
			{
				_expression.update(expr, update_expr);
			}
		}

		/// <summary>
		/// An empty string from toString means no line is printed; the base writeCode is still
		/// called.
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
				if (!(value is CInitArrayExpression))
				{
					throw new ArgumentException();
				}
				_expression = value;
			}
		}
		#endregion
	}
}
