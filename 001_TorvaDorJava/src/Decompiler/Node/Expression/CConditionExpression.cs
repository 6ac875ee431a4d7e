/*
 * Models a boolean condition as a binary node whose operands are joined by a logic operator, with
 * a not flag and then/else label keys linking it to branch targets. emit(jw, not_flag) XORs an
 * outer not flag with the node's own flag. It then either prints a short comparison against a
 * boolean constant, or writes the left operand, the operator and the right operand, passing the
 * combined flag into nested conditions. The combined flag picks the printed operator by moving its
 * index 4 places, modulo 8. reverse swaps the label keys and flips the not flag, and equal uses it
 * to accept a condition that matches a reversed copy.
 */
using System;
using System.Collections;
using TorvaDor.IO;
using TorvaDor.Java;
using TorvaDor.Java.Collections;
using TorvaDor.Java.Decompiler;
using TorvaDor.Java.Decompiler.Type;
using TorvaDor.Java.IO;
namespace TorvaDor.Java.Decompiler.Node.Expression
{
	/// <summary>
	/// $B>r7o<0$rI=$o$9(B.
	/// </summary>
	public class CConditionExpression : CBinaryOperator
	{
		/// <summary>
		/// Inverts the printed condition; it is XORed with any outer not flag at emit time.
		/// </summary>
		protected bool					_not_flag;

		protected CLabeltable _label_tbl;
		protected System.Object				_then_label_key;
		protected System.Object				_else_label_key;

		protected CType				_type;

		public CConditionExpression(CLabeltable label_tbl,System.Int32 logic_operator,
			CExpression l_expression,CExpression r_expression,object then_label_key,object else_label_key) 
		{
			_not_flag = false;

			_label_tbl             = label_tbl;
			_then_label_key  = then_label_key;
			_else_label_key = else_label_key;
			_type = new CBasicType(1);

			_operator	= logic_operator;

			_l_expression	= l_expression;
			_r_expression	= r_expression;
		}

		public CConditionExpression(CExpression l_expression,CExpression r_expression)
		{
			_not_flag = false;

			_label_tbl             = null;
			_then_label_key  = null;
			_else_label_key = null;
			_type = new CBasicType(1);

			_l_expression	= l_expression;
			_r_expression	= r_expression;
		}

		/// <summary>
		/// Takes the label table, label keys and not flag from org by reference; the result type is
		/// always a fresh object.
		/// </summary>
		public CConditionExpression(CConditionExpression org) : base(org)
		{
			_not_flag = false;

			_label_tbl	= null;

			_type = new CBasicType(1);

			_then_label_key  = null;
			_else_label_key = null;

			_label_tbl		= org.LabelTable;
			_not_flag		= org.NotFlag;
			_then_label_key	= org.ThenLabelKey;
			_else_label_key	= org.ElseLabelKey;
		}

		public CConditionExpression(CBinaryOperator parent) : base(parent)
		{
			_not_flag = false;

			_label_tbl             = null;
			_then_label_key  = null;
			_else_label_key = null;
			_type = new CBasicType(1);
		}

		public CConditionExpression()
		{
			_not_flag = false;

			_label_tbl             = null;
			_then_label_key  = null;
			_else_label_key = null;
			_type			= new CBasicType(1);
		}

		/// <summary>
		/// Decides whether a nested condition needs parentheses. The child prints operator index 7
		/// when its effective not flag (its own flag XOR not) is set with operator 3, or clear with
		/// operator 7. This node prints index 3 when not is set with operator 7, or clear with
		/// operator 3. Parentheses are written only for that pairing, for example a parent with
		/// operator 3 and no not, and a child with operator 7 and no not flag.
		/// </summary>
		private bool _checkParentheses(CExpression child_expr,bool not)
		{
			System.Int32		id;

			if(null != (child_expr as CConditionExpression))
			{
				bool bul = ((CConditionExpression)child_expr).NotFlag ^ not;
				id = ((CConditionExpression)child_expr).Operator; 
				if((bul && 3 == id) || (!bul && 7 == id))
				{
					if(not)
					{
						if(7 == _operator)
						{
							return true;
						}
					}
					else
					{
						if(3 == _operator)
						{
							return true;
						}
					}
				}
			}

			return false;
		}

		/// <summary>
		/// Shortens a comparison of expr with a boolean constant. With operator 0 or 4, id is 0 or
		/// 4. Constant 1 prints expr alone when id is 0, constant 0 prints it alone when id is 4,
		/// and every other pairing prints a leading '!'. Example: operator 0 with no not flags and
		/// constant 1 gives id 0 and prints plain expr. Returning false makes the caller print the
		/// full condition.
		/// </summary>
		private bool _emitNotCondition(CJavaWriter jw,bool not_flag,CConstantOperator const_ope,CExpression expr)
		{
			bool bul = true;
			if(null != const_ope && null != expr)
			{
				bool bul2 = _not_flag ^ not_flag;
				CType type = const_ope.getType();
				// Only basic types whose real type is the boolean key qualify; other constants
				// fall back to the normal output.
				if (bul ==  type.isKindOf(CType.BasicType) && type.getRealType().Equals(CSymboltable.KeyTypeBoolean))
				{
					int cons;
					try
					{
						// A value that does not convert to an int ends the shortcut, not the emit.
						cons = Convert.ToInt32(const_ope.Value);
					}
					catch(OverflowException)
					{
						return false;
					} 
					catch (FormatException) 
					{
						return false;
					}
					int id = ((bul2 == bul ? 1 : 0) * 4 + _operator) % 8;

					if(1 == cons)
					{
						if(0 == id )
						{
							_emit(jw,expr);
							return true;
						}
						jw.Write("!");
						_emit(jw,expr);
						return true;
					}
					else if(0 == cons)
					{
						if(4 == id )
						{
							_emit(jw,expr);
							return true;
						}

						jw.Write("!");
						_emit(jw,expr);
						return true;
					}
				}
			}

			return false;
		}

		private bool _emitNotCondition(CJavaWriter jw,bool not_flag)
		{
			bool bul = true;
			CExpression left = _l_expression;
			CExpression right;
			if(null != left)
			{
				right = _r_expression;
				if(null != right)
				{
					switch(_operator)
					{
						case 0:
						case 4:
							// The constant may sit on either side, so the left operand is tried as
							// the constant first, then the right.
							if(bul == _emitNotCondition(jw,not_flag,left as CConstantOperator,right))
							{
								return true;
							}
							return _emitNotCondition(jw,not_flag,_r_expression as CConstantOperator,_l_expression);
					}
				}
			}

			return false;
		}

		/// <summary>
		/// Wraps expressions identified as eBinary, eAssign, eTriminal or eInstanceof in
		/// parentheses, so a preceding '!' applies to the whole operand.
		/// </summary>
		public  void  _emit(CJavaWriter jw,CExpression expr)
		{
			if (!expr.isIdentifierOf((int)eID.eBinary)
				&& !expr.isIdentifierOf((int)eID.eAssign)
				&& !expr.isIdentifierOf((int)eID.eTriminal)
				&& !expr.isIdentifierOf((int)eID.eInstanceof)) 
			{
				expr.emit(jw);
			}
			else
			{
				jw.Write("(");
				expr.emit(jw);
				jw.Write(")");
			}
		}

		/// <summary>
		/// Nested conditions receive the combined not flag and choose their own operator;
		/// assignments and binary expressions are always parenthesized inside a condition.
		/// </summary>
		private void _emit(CJavaWriter jw,bool not_flag, CExpression expr)
		{
			try
			{
				if(expr.isIdentifierOf((int)eID.eCondition))
				{
					if(_checkParentheses(expr,not_flag))
					{
						jw.Write("(");
						(expr as CConditionExpression).emit(jw,not_flag);
						jw.Write(")");
					}
					else
					{
						(expr as CConditionExpression).emit(jw,not_flag);
					}
				}
				else if(expr.isIdentifierOf((int)eID.eAssign)
					||expr.isIdentifierOf((int)eID.eBinary))
				{
					jw.Write("(");
					expr.emit(jw);
					jw.Write(")");
				}
				else
				{
					expr.emit(jw);
				}
			}
			catch(NullReferenceException ex)
			{
				// The exception is logged through CMethodDebugger and swallowed, so any text
				// already written stays in the output.
				CMethodDebugger.WriteLine(ex);
			}
		}

		public override object Clone() 
		{
			CConditionExpression expr = new CConditionExpression();
			expr.set(this);

			return expr;
		}

		public override System.Int32 getIdentifier() 
		{
			return (int)eID.eCondition;
		}

		public virtual CLabeltable LabelTable 
		{
			get			{ return _label_tbl;		}
			set		{ _label_tbl = value;		}
		}

		public virtual bool NotFlag
		{
			get			{ return _not_flag;			}
			set		{ _not_flag = value;		}
		}

		public virtual object ThenLabelKey
		{
			get			{ return _then_label_key;	}
			set		{ _then_label_key = value;	}
		}

		public virtual object ElseLabelKey
		{
			get			{ return _else_label_key;	}
			set		{ _else_label_key = value;	}
		}

		public void emit(CJavaWriter jw, bool not_flag)
		{
			bool bul = true;

			// When the boolean-constant shortcut has already written the condition, nothing more
			// is printed.
			if(bul != _emitNotCondition(jw,not_flag))
			{
				bool not = _not_flag ^ not_flag;

				try
				{
					CExpression left = _l_expression;
					// When one operand is missing, the other is written alone with no operator.
					if(null == left)
					{
						CExpression right = _r_expression;
						if(null != right) right.emit(jw);
					}
					else if(_r_expression == null)
					{
						left.emit(jw);
					}
					else
					{
						_emit(jw,not,left);

						// An operator of -1 leaves the two operands side by side with nothing
						// between them.
						if(-1 != Operator)
						{
							// Example: operator 2 with the combined not flag set prints
							// ID_LOGIC_OPERATORS[6]; operator 6 with the flag set wraps around to
							// index 2.
							int id = ((not==bul?1:0) * 4 + _operator) % 8;
							jw.Write(" " + CJavaSymbol.ID_LOGIC_OPERATORS[id] + " ");
						}
						_emit(jw,not,_r_expression);
					}
				}
				catch(NullReferenceException ex)
				{
					CMethodDebugger.WriteLine(ex);
				}
			}
		}

		public override void emit(CJavaWriter jw)
		{
			emit(jw, false);
		}

		public override bool equal(CExpression expr)
		{
			CConditionExpression cond = expr as CConditionExpression;
			
			if(null == cond) return false;

			// When the operands differ, a reversed clone is tried. It matches only when its
			// operands and both label keys match.
			if(!base.equal(expr))
			{
				cond = cond.Clone() as CConditionExpression;
				cond.reverse();
				// The label keys are compared with object.Equals, so absent keys compare as equal.
				if(!base.equal(cond)
					||!object.Equals(_else_label_key, cond.ElseLabelKey)
					||!object.Equals(_then_label_key, cond.ThenLabelKey))
				{
					return false;
				}
			}
			else if(!object.Equals(_else_label_key, cond.ElseLabelKey)
				||!object.Equals(_then_label_key, cond.ThenLabelKey))
			{
				return false;
			}

			return true;
		}

		public override CType getType()
		{
			// Returns a fresh clone on each call, so callers may change it freely.
			return (CBasicType)_type.Clone();
		}

		public override void update(CExpression expr,CExpression update_expr)
		{
			base.update(expr,update_expr);
		}

		public override bool contain(CExpression expr)
		{
			return base.contain(expr);
		}

		public override void setExpression(ArrayList expr_list, int added_expr_id)
		{
			base.setExpression(expr_list, added_expr_id);
		}

		/// <summary>
		/// The label table and label keys are shared with the source, not cloned; the rest of the
		/// state is copied by the base class set.
		/// </summary>
		public override void set(CExpression expr)
		{
			CConditionExpression cond = (CConditionExpression)expr;

			base.set(cond);
			_label_tbl	= cond._label_tbl;
			_not_flag		= cond._not_flag;

			_then_label_key	= cond._then_label_key;
			_else_label_key = cond._else_label_key;
		}

		/// <summary>
		/// Collects the variables that one operand refers to: an assignment's left side, a variable
		/// or field itself, or, recursively, those of a nested condition; other kinds add nothing.
		/// </summary>
		protected ArrayList _getConditionVariables(CExpression expr)
		{
			ArrayList list  = new ArrayList();

			switch(expr.getIdentifier())
			{
				case (int)eID.eAssign:
					list.Add(((CAssignExpression)expr).LeftExpression);
					break;
				case (int)eID.eCondition:
					ArrayList tmp = ((CConditionExpression)expr).getConditionVariables();
					list.InsertRange( list.Count,tmp );
					break;
				case (int)eID.eVariable:
					list.Add(expr);
					break;
				case (int)eID.eField:
					list.Add(expr);
					break;
				default:break;
			}

			return list;
		}

		/// <summary>
		/// The left operand's variables come before the right operand's.
		/// </summary>
		public ArrayList getConditionVariables()
		{
			ArrayList list = new ArrayList();
			// $B:8JU$rJV$7$F(B
			ArrayList list_l = _getConditionVariables(LeftExpression);
			list.InsertRange(list.Count,list_l);
			// $B1&JU$rJV$7$F(B
			ArrayList list_r = _getConditionVariables(RightExpression);
			list.InsertRange(list.Count,list_r );
			
			return list;
		}
		
		/// <summary>
		/// Calling this twice restores the original labels and flag.
		/// </summary>
		public void reverse()
		{
			object l = _then_label_key;
			_then_label_key = _else_label_key;
			_else_label_key = l;

			bool bul;
			bul = _not_flag == false ? true:false;

			_not_flag = bul;
		}
	}
}
