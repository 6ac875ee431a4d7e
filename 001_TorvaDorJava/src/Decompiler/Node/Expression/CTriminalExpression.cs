/*
 * Models a conditional (?:) expression on top of a condition expression. The base class holds the
 * test, the label keys and the negation flag, and this class adds the then and else values. Before
 * emitting, the code checks whether both values are boolean constants: c ? true : false prints as
 * just the condition, and c ? false : true prints the condition reversed. equal accepts a match
 * either directly or after swapping the branches and reversing the test. update, contain and
 * setExpression each walk the base condition and both branches.
 */
using System;
using System.Collections;
using TorvaDor;
using TorvaDor.IO;
using TorvaDor.Java;
using TorvaDor.Java.Collections;
using TorvaDor.Java.Decompiler;
using TorvaDor.Java.Decompiler.Type;
using TorvaDor.Java.IO;
using TorvaDor.Java.Decompiler.ClassFile;
using TorvaDor.Java.Decompiler.ClassFile.Constant;
using TorvaDor.Java.Decompiler.ClassFile.Attribute;


namespace TorvaDor.Java.Decompiler.Node.Expression
{
	public class CTriminalExpression : CConditionExpression
	{
		#region Field
		protected CExpression _then_expression = null;
		protected CExpression _else_expression = null;
		#endregion

		#region Constructor
		public CTriminalExpression(CConditionExpression parent, CExpression then_expression, CExpression else_expression)
			:base(parent)
		{
			_then_expression = then_expression;
			_else_expression = else_expression;
		}
		public CTriminalExpression(CConditionExpression parent)
			:base(parent)
		{
			_then_expression = null;
			_else_expression = null;
		}
		public CTriminalExpression()
		{
			_then_expression = null;
			_else_expression = null;
		}
		#endregion

		#region Method
		/// <summary>
		/// Returns 1 when the then and else constants are 1 and 0, returns 2 when they are 0 and 1,
		/// and returns 0 in all other cases. The other cases include equal constants, either branch
		/// not being a constant, and non-boolean types. Values go through Convert.ToInt32, so a
		/// true constant counts as 1. For example, then = 1 and else = 0 gives 1, and emit then
		/// prints only the condition.
		/// </summary>
		protected short _checkNotEmitValue()
		{
			bool t = true;

			CConstantOperator then_const_operator = _then_expression as CConstantOperator;
			if (null != then_const_operator)
			{
				CConstantOperator else_const_operator = _else_expression as CConstantOperator;
				if (null != else_const_operator)
				{
					CBasicType then_basic_type = then_const_operator.getType() as CBasicType;
					if (null != then_basic_type && then_basic_type.getExtendTypeKind() == CBasicType.ID_boolean)
					{
						CBasicType else_basic_type = else_const_operator.getType() as CBasicType;
						if (null != else_basic_type && else_basic_type.getExtendTypeKind() == CBasicType.ID_boolean)
						{
							int then_value = Convert.ToInt32(then_const_operator.Value);
							int else_value = Convert.ToInt32(else_const_operator.Value);
							switch (then_value)
							{
								case 0:
									switch (else_value)
									{
										case 0:
											return 0;
										case 1:
											return 2;
									}
									break;
								case 1:
									switch (else_value)
									{
										case 0:
											return 1;
										case 1:
											return 0;
									}
									break;
							}
						}
					}
				}
			}
			return 0;
		}
		#endregion

		#region Override CExpression
		public override Object Clone()
		{
			CTriminalExpression triminal_expression = new CTriminalExpression();
			triminal_expression.set(this);

			return triminal_expression;
		}

		public override int getIdentifier()
		{
			return (int)CDefineExpression.IDS_TriminalExpression;
		}

		/// <summary>
		/// Case 0 prints the full (cond ? then : else). Case 1 prints only (cond). Case 2 prints
		/// the condition between two calls to the base reverse, and leaves the branch values in
		/// place because the base version is used.
		/// </summary>
		public override void emit(CJavaWriter jw)
		{
			short not_emit_value = _checkNotEmitValue();

			switch (not_emit_value)
			{
				case 0: 
					jw.Write("(");
					emit(jw, false);
					jw.Write(" ? ");
					ThenExpression.emit(jw);
					jw.Write(" : ");
					ElseExpression.emit(jw);
					jw.Write(")");
					break;
				case 1:
					jw.Write("(");
					emit(jw, false);
					jw.Write(")");
					break;
				case 2:
					jw.Write("(");
					base.reverse();
					emit(jw, false);
					base.reverse();
					jw.Write(")");
					break;
			}
		}

		/// <summary>
		/// If the then branches differ, a cloned copy of expr is reversed and compared again, so c
		/// ? a : b can match the form !c ? b : a. The caller's expr is not modified.
		/// </summary>
		public override bool equal(CExpression expr)
		{
			bool t = true;

			CTriminalExpression triminal_expression = expr as CTriminalExpression;
			if (null == triminal_expression)
			{
				return false;
 			}

			if (false == base.equal(expr))
			{
				return false;
			}


			if (_then_expression.equal(triminal_expression.ThenExpression) != t)
			{
				CTriminalExpression temp_triminal_expression = expr.Clone() as CTriminalExpression;
				temp_triminal_expression.reverse();

				if (base.equal(temp_triminal_expression) == t && _then_expression.equal(temp_triminal_expression.ThenExpression) == t && _else_expression.equal(temp_triminal_expression.ElseExpression) == t)
				{
					return true;
				}
				return false;
			}

			return _else_expression.equal(triminal_expression.ElseExpression);
		}

		/// <summary>
		/// The type comes from the then branch alone; the type of the else branch is never
		/// consulted.
		/// </summary>
		public override CType getType()
		{
			return _then_expression.getType();
		}

		/// <summary>
		/// The base update runs only when the condition does not equal expr as a whole. Each branch
		/// is then replaced by a clone of update_expr if it equals expr, or is updated recursively
		/// otherwise.
		/// </summary>
		public override void update(CExpression expr, CExpression update_expr)
		{
			bool t = true;

			if (base.equal(expr) != t)
			{
				base.update(expr, update_expr);
			}

			if (null != _then_expression)
			{
				if (_then_expression.equal(expr) == t)
				{
					_then_expression = (CExpression)update_expr.Clone();
				}
				else
				{
					_then_expression.update(expr, update_expr);
				}
			}
			if (null != _else_expression)
			{
				if (_else_expression.equal(expr) == t)
				{
					_else_expression = (CExpression)update_expr.Clone();
				}
				else
				{
					_else_expression.update(expr, update_expr);
				}
			}
		}

		/// <summary>
		/// Checks the whole expression first, then the condition, then the then branch, and finally
		/// returns whatever the else branch reports.
		/// </summary>
		public override bool contain(CExpression expr)
		{
			bool t = true;

			if (equal(expr) == t)
			{
				return true;
			}
			if (base.contain(expr) == t)
			{
				return true;
			}

			if (_then_expression != null && _then_expression.contain(expr) == t)
			{
				return true;
			}
			if (null != _else_expression)
			{
				return _else_expression.contain(expr);
			}

			return false;
		}

		/// <summary>
		/// A node with the requested identifier is added alone, without descending into it.
		/// Otherwise the condition, then branch and else branch are searched in that order, so
		/// their results are appended in that order.
		/// </summary>
		public override void setExpression(ArrayList expr_list, int added_expr_id)
		{
			if (isIdentifierOf(added_expr_id))
			{
				expr_list.Add(this);
			}
			else
			{
				base.setExpression(expr_list, added_expr_id);

				_then_expression.setExpression(expr_list, added_expr_id);
				_else_expression.setExpression(expr_list, added_expr_id);
			}
		}

		/// <summary>
		/// Deep-clones each branch; a null branch in the source leaves this object's branch
		/// unchanged.
		/// </summary>
		public override void set(CExpression expr)
		{
			CTriminalExpression triminal_expression = (CTriminalExpression)expr;

			base.set((CExpression)triminal_expression);
			if (triminal_expression.ThenExpression != null)
			{
				_then_expression = triminal_expression._then_expression.Clone() as CExpression;
			}
			if (triminal_expression.ElseExpression != null)
			{
				_else_expression = triminal_expression._else_expression.Clone() as CExpression;
			}
		}
		#endregion

		#region Method
		/// <summary>
		/// Swaps the label keys, flips _not_flag and swaps the branch values together, which turns
		/// c ? a : b into the !c ? b : a form that equal compares against.
		/// </summary>
		public virtual void reverse()
		{
			Object obj = _then_label_key;
			_then_label_key = _else_label_key;
			_else_label_key = obj;

			_not_flag = (_not_flag == false) ? true : false;

			CExpression expr = ThenExpression;
			ThenExpression = ElseExpression;
			ElseExpression = expr;
		}
		#endregion

		#region Property
		public virtual CExpression ThenExpression
		{
			get { return _then_expression; }
			set { _then_expression = value; }
		}
		public virtual CExpression ElseExpression
		{
			get { return _else_expression; }
			set { _else_expression = value; }
		}
		#endregion
	}
}
