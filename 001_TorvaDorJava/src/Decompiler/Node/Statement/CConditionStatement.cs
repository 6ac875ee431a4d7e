/*
 * Wraps a condition expression as a statement node and accepts only CConditionExpression values as
 * its expression. toString uses the status bits and the synthetic-output option to decide whether
 * any text appears. emit then adds a semicolon and always calls writeCode, which lists the
 * attached bytecodes when bytecode output is enabled. Expression queries, updates, variable lookup
 * and reversal all delegate to the wrapped expression.
 */
namespace TorvaDor.Java.Decompiler.Node.Statement
{
	using System.Collections;
	using CConditionExpression = TorvaDor.Java.Decompiler.Node.Expression.CConditionExpression;
	using CExpression = TorvaDor.Java.Decompiler.Node.Expression.CExpression;
	using CTabbedWriter = TorvaDor.IO.CTabbedWriter;
	using CJavaWriter = TorvaDor.Java.IO.CJavaWriter;
	using CJavaStringWriter = TorvaDor.Java.IO.CJavaStringWriter;
	using IOpecodeEmitter = TorvaDor.IO.IOpecodeEmitter;

	public class CConditionStatement : CStatement
	{
		// public functions
		public CConditionStatement(CConditionExpression condition_expr) : base((CExpression)condition_expr)
		{
		}
		public CConditionStatement(CConditionStatement org) : base((CStatement)org)
		{
			if (org != null)
			{
				_expression = org.Expression;
			}
		}

		public CConditionStatement(CStatement parent) : base(parent)
		{
		}
		public CConditionStatement()
		{
		}

		public override object Clone()
		{
			CConditionStatement clone = new CConditionStatement();
			clone.set(this);
			return clone;
		}

		public override int getIdentifier()
		{
			return (int)eID.eCondition;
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
			// When the whole expression matches, it is replaced by a clone of update_expr, which
			// must be a CConditionExpression or the cast throws. Otherwise the replacement is
			// pushed down into the expression.
			if (_expression.equal(expr))
			{
				_expression = (CConditionExpression)update_expr.Clone();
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
				jw.TabbedWriteLine(str + ";");
			}
			writeCode(jw);
		}

		public override CExpression Expression
		{
			set
			{
				if (value as CConditionExpression == null)
				{
					throw new System.ArgumentException();
				}
				_expression = value;
			}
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

		public ArrayList getConditionVariables()
		{
			return (_expression as CConditionExpression).getConditionVariables();
		}

		public void reverse()
		{
			(_expression as CConditionExpression).reverse();
		}

		public override void writeCode(CTabbedWriter jw)
		{
			bool truth = true;

			if (_codes != null && CJavaDecompilerOption.outByteInfoOf((int)CJavaDecompilerOption.BitOut.BIT_BYTECODE) != 0)
			{
				// Each opcode line gets the prefix "//!" when NotFlag is set and "// " otherwise.
				// The prefix is cleared afterwards so it does not carry over to later writes.
				if (((CConditionExpression)_expression).NotFlag == truth)
				{
					jw.TopString = "//!";
				}
				else
				{
					jw.TopString = "// ";
				}
				int s = _codes.Count;
				for (int idx = 0; idx < s; idx++)
				{
					((IOpecodeEmitter)_codes[idx]).emit(jw);
					jw.WriteLine("");
				}

				if (s > 0)
				{
					jw.WriteLine("");
				}

				jw.TopString = "";
			}
		}
	}
}
