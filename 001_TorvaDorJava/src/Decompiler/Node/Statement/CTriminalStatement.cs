/*
 * Wraps a CTriminalExpression as a statement, and the Expression setter rejects any other
 * expression type. Matching, collection and updates delegate to that expression, and toString
 * renders it to a string unless the status bits hide it.
 */
namespace TorvaDor.Java.Decompiler.Node.Statement
{
	using System.Collections;
	using CExpression = TorvaDor.Java.Decompiler.Node.Expression.CExpression;
	using CTriminalExpression = TorvaDor.Java.Decompiler.Node.Expression.CTriminalExpression;
	using CJavaWriter = TorvaDor.Java.IO.CJavaWriter;
	using CJavaStringWriter = TorvaDor.Java.IO.CJavaStringWriter;
	public class CTriminalStatement : CStatement
	{
		public CTriminalStatement(CStatement parent) : base(parent)
		{
		}
		public CTriminalStatement() : base()
		{
		}

		public override object Clone()
		{
			CTriminalStatement clone = new CTriminalStatement();
			clone.set(this);
			return clone;
		}

		public override int getIdentifier()
		{
			return (int)eID.eTriminal;
		}

		public override void setExpression(ArrayList expr_list, int added_expr_id)
		{
			_expression.setExpression(expr_list, added_expr_id);
		}

		[return : System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
		public override bool contain(CExpression expr)
		{
			return _expression.contain(expr);
		}
		public override void update(CExpression expr, CExpression update_expr)
		{
			bool truth = true;

			if (_expression.equal(expr) == truth)
			{
				// A full match replaces the expression with a clone of update_expr, which must be
				// a CTriminalExpression or the cast throws. Otherwise the update is passed down.
				_expression = (CTriminalExpression)update_expr.Clone();
			}
			else
			{
				_expression.update(expr, update_expr);
			}
		}

		public override void emit(CJavaWriter jw)
		{
			string str = toString(jw.Tab);
			if (str.Length > 0)
			{
				// Uses TabbedWrite rather than the TabbedWriteLine that the other statement nodes
				// here use.
				jw.TabbedWrite(str + ";");
			}
			base.writeCode(jw);
		}

		public override string toString(int tab)
		{
			int bit_st = _bit_status;
			if ((bit_st & IBID_DisableDecompile) == 0)
			{
				if ((bit_st & IBID_ReadOnly) != 0)
				{
					if (CJavaDecompilerOption.outByteInfoOf((int)CJavaDecompilerOption.BitOut.BIT_SYNTHETIC) != 0)
					{
						CJavaStringWriter sw = new CJavaStringWriter();
						sw.Tab = tab;
						_expression.emit(sw);
						return sw.toString();
					}
				}
				else
				{
					CJavaStringWriter sw = new CJavaStringWriter();
					sw.Tab = tab;
					_expression.emit(sw);
					return sw.toString();
				}
			}
			return "";
		}

		public override CExpression Expression
		{
			set
			{
				if (value as CTriminalExpression == null)
				{
					throw new System.ArgumentException();
				}
				_expression = value;
			}
		}
	}
}
