/*
 * Statement form of an assignment. It always wraps a CAssignExpression, which every constructor
 * creates, so the left and right helpers can reach the parts without checking the wrapper for
 * null. It prints as one indented line ending in a semicolon. That line is left out when the
 * status bits hide the statement or when either side reports that it is not displayed. contain and
 * setExpression delegate to the wrapped assignment, and update either replaces it whole or pushes
 * the change into it.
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
	public class CAssignStatement : CStatement
	{
		#region Constructor
		/// <summary>
		/// Both operands are stored as given, without cloning.
		/// </summary>
		public CAssignStatement(CExpression l_expression, CExpression r_expression)
		{
			CAssignExpression expression = new CAssignExpression();
			expression.LeftExpression = l_expression;
			expression.RightExpression = r_expression;

			_expression = expression;
		}
		public CAssignStatement(CStatement parent)
			:base(parent)
		{
			_expression = new CAssignExpression();
		}
		public CAssignStatement()
		{
			_expression = new CAssignExpression();
		}
		#endregion

		#region Override CStatement
		public override Object Clone()
		{
			CAssignStatement assign_statement = new CAssignStatement();
			assign_statement.set(this);

			return assign_statement;
		}

		public override int getIdentifier()
		{
			return (int)CDefineStatement.IDS_AssignStatement;
		}

		/// <summary>
		/// The base writeCode runs even when the statement text is empty.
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

		public override void setExpression(ArrayList expr_list, int added_expr_id)
		{
			_expression.setExpression(expr_list, added_expr_id);
		}

		public override bool contain(CExpression expr)
		{
			return _expression.contain(expr);
		}
		
		public override void update(CExpression expr, CExpression update_expr)
		{
			bool t = true;
			if (_expression.equal(expr) == t)
			{
				// A replacement that is not a CAssignExpression makes this cast throw, which
				// matches the rule in the Expression setter.
				_expression = (CAssignExpression)update_expr.Clone();
			}
			else
			{
				_expression.update(expr, update_expr);
			}
		}
		#endregion

		#region Property
		public override CExpression Expression
		{
			set
			{
				if (!(value is CAssignExpression))
				{
					throw new ArgumentException();
				}
				_expression = value;
			}
		}
		#endregion

		#region Method
		/// <summary>
		/// Besides the status-bit checks, both sides must return true from isDisplay; if either
		/// side is hidden, the statement becomes the empty string and emit prints no line. The tab
		/// value is passed to the string writer so that nested output indents from the statement's
		/// level.
		/// </summary>
		public override string toString(int tab)
		{
			if (((_bit_status & IBID_DisableDecompile) == 0) && 
				((_bit_status & IBID_ReadOnly) == 0 || (CJavaDecompilerOption.outByteInfoOf((int)CJavaDecompilerOption.BitOut.BIT_SYNTHETIC) != 0)))
			{
				CAssignExpression assign_expression = _expression as CAssignExpression;
				if (assign_expression.LeftExpression.isDisplay() && assign_expression.RightExpression.isDisplay())
				{
					CJavaStringWriter string_jw = new CJavaStringWriter();
					string_jw.Tab = tab;
					_expression.emit(string_jw);
					return string_jw.toString();
				}
			}
			return "";
		}

		public CExpression getLeftExpression()
		{
			return (_expression as CAssignExpression).LeftExpression;
		}

		public CExpression getRightExpression()
		{
			return (_expression as CAssignExpression).RightExpression;
		}

		/// <summary>
		/// The kind is narrowed to short before it is stored, so an int outside the short range
		/// wraps around.
		/// </summary>
		public void setPrePostIncrKind(int kind)
		{
			(_expression as CAssignExpression).PrePostIncrement = (short)kind;
		}

		public void setLeftExpression(CExpression expr)
		{
			(_expression as CAssignExpression).LeftExpression = expr;
		}

		public void setRightExpression(CExpression expr)
		{
			(_expression as CAssignExpression).RightExpression = expr;
		}
		#endregion
	}
}
