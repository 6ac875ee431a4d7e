/*
 * Wraps a variable operator that is used as a return address, and gives it a fixed type. Every
 * constructor sets that type to a new CSystemRetType. Clone builds an empty instance and copies
 * the flags and a cloned address through set. update and contain only look at that single
 * variable.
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


namespace TorvaDor.Java.Decompiler.Node.Expression
{
	public class CRetExpression : CExpression
	{
		#region Field
		protected CVariableOperator _ret_addr = null;
		protected CType _type = null;
		#endregion

		#region Constructor
		public CRetExpression(CVariableOperator lv_operator)
		{
			_ret_addr = lv_operator;
			_type = new CSystemRetType();
		}
		/// <summary>
		/// Shares org's return address instead of cloning it, unlike set, which clones it.
		/// </summary>
		public CRetExpression(CRetExpression org)
			:base(org)
		{
			_ret_addr = null;
			_type = new CSystemRetType();
			_ret_addr = org.RetAddress;
		}
		public CRetExpression(CExpression parent)
			:base(parent)
		{
			_ret_addr = null;
			_type = new CSystemRetType();
		}
		public CRetExpression()
		{
			_ret_addr = null;
			_type = new CSystemRetType();
		}
		#endregion

		#region Override CExpression
		public override Object Clone()
		{
			CRetExpression temp = new CRetExpression();
			temp.set(this);

			return temp;
		}


		public override int getIdentifier()
		{
			return (int)CDefineExpression.IDS_RetExpression;
		}

		public override bool equal(CExpression expr)
		{
			CRetExpression ret_expr = expr as CRetExpression;
			if (null == ret_expr)
			{
				return false;
			}

			// Equality compares only the return addresses, and calls equal on this object's
			// address.
			return (_ret_addr.equal(ret_expr.RetAddress)) ? true : false;
		}

		public override CType getType()
		{
			// Returns a clone so callers cannot change the stored type.
			return (CType)_type.Clone();
		}

		/// <summary>
		/// When the address itself equals expr, it is replaced by a clone of update_expr cast with
		/// as, which gives null if the replacement is not a CVariableOperator. Otherwise the
		/// replacement is pushed down into the address.
		/// </summary>
		public override void update(CExpression expr, CExpression update_expr)
		{
			bool t = true;

			if (null != _ret_addr)
			{
				if (_ret_addr.equal(expr) == t)
				{
					_ret_addr = update_expr.Clone() as CVariableOperator;
				}
				else
				{
					_ret_addr.update(expr, update_expr);
				}
			}
		}

		/// <summary>
		/// The address is tested with equal only, with no recursive contain call.
		/// </summary>
		public override bool contain(CExpression expr)
		{
			bool t = true;

			if (equal(expr) == t)
			{
				return true;
			}
			if (null != _ret_addr)
			{
				return _ret_addr.equal(expr);
			}
			return false;
		}

		public override void setExpression(ArrayList expr_list, int added_expr_id)
		{
			bool t = true;
			if (isIdentifierOf(added_expr_id) == t)
			{
				expr_list.Add(this);
			}
		}

		/// <summary>
		/// Copies _acceptable and _bit_kind and clones the address; _type stays as it was
		/// constructed. A null source address leaves this object's address unchanged.
		/// </summary>
		public override void set(CExpression expr)
		{
			CRetExpression ret_expr = (CRetExpression)expr;

			_acceptable = ret_expr._acceptable;
			_bit_kind = ret_expr._bit_kind;

			if (null != ret_expr._ret_addr)
			{
				_ret_addr = (CVariableOperator)ret_expr._ret_addr.Clone();
			}
		}
		#endregion

		#region Property
		public virtual CVariableOperator RetAddress
		{
			get { return _ret_addr; }
			set { _ret_addr = value; }
		}
		#endregion
	}
}
