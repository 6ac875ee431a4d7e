/*
 * Represents a Java instanceof test. It holds the tested expression, a key for the checked class
 * that the symbol table resolves, and the array dimension of that class. emit writes the operand,
 * the instanceof keyword, the class name and the array suffix, subject to the node's bit kind.
 * Clone goes through set, which clones the operand but shares the symbol table and type key.
 */
using System;
using System.Collections;
using TorvaDor.Control.Flow.Data;
using TorvaDor.IO;
using TorvaDor.Java;
using TorvaDor.Java.Collections;
using TorvaDor.Java.Decompiler;
using TorvaDor.Java.Decompiler.Type;
using TorvaDor.Java.IO;

namespace TorvaDor.Java.Decompiler.Node.Expression
{
	public class CInstanceOfExpression : CExpression
	{
		protected ISymboltable _symbol_tbl;

		/// <summary>
		/// Compared with Equals in equal, and turned into a class name only at emit time.
		/// </summary>
		protected System.Object _instance_type_key;
		/// <summary>検査する型の配列の次元 ("instanceof int[]")</summary>
		public int InstancePointer;

		protected CExpression _variable;
		protected CType _type;

		public CInstanceOfExpression(ISymboltable symbol_tbl,System.Object instance_type_key,CExpression expr)
		{
			_symbol_tbl			= symbol_tbl;
			_instance_type_key		= instance_type_key;

			_variable			= expr;
			_type = new CBasicType(1);
		}

		/// <param name="parent">$BMW;Z5-=R<o(B(+,-$B$J$I(B)</param>
		public CInstanceOfExpression(CExpression parent) : base(parent)
		{
			this._symbol_tbl	= null;

			_instance_type_key = null;
			_variable			= null;
			_type = new CBasicType(1);
		}

		public CInstanceOfExpression()
		{
			this._symbol_tbl	= null;

			_instance_type_key		= null;
			_variable			= null;
			_type = new CBasicType(1);
		}

		public virtual ISymboltable SymbolTable 
		{
			get			{ return _symbol_tbl; }
			set		{ _symbol_tbl = value; }
		}

		public virtual Object InstanceTypeKey
		{
			get			{ return _instance_type_key; }
			set		{ _instance_type_key = value; }
		}

		public virtual CExpression Variable
		{
			get			{ return _variable; }
			set		{ _variable = value; }
		}

		public override Object Clone() 
		{
			CInstanceOfExpression expr = new CInstanceOfExpression();
			expr.set(this);

			return expr;
		}

		public override System.Int32 getIdentifier() 
		{
			return (int)eID.eInstanceof;
		}

		public override bool equal(CExpression expr)
		{
			CInstanceOfExpression instance = expr as CInstanceOfExpression;
			
			if(null == instance) return false;
			if(!instance._instance_type_key.Equals(InstanceTypeKey)) return false;
			return instance._variable.equal(Variable)? true : false;
		}

		public override CType getType()
		{
			// Returns a clone, so callers can change the result type without altering this node.
			return (CType)_type.Clone();
		}

		public override void update(CExpression expr,CExpression update_expr)
		{
			bool bul = true;

			// If the operand equals expr, it is replaced by a clone of update_expr; otherwise the
			// replacement is passed down into the operand.
			if(bul == _variable.equal(expr)) 
				_variable = (CExpression)update_expr.Clone();
			else
				_variable.update(expr,update_expr);
		}

		public override bool contain(CExpression expr)
		{
			bool bul = true;
			// Only the direct operand is compared; deeper sub-expressions are not searched.
			return bul == _variable.equal(expr);
		}

		public override void setExpression(ArrayList expr_list,System.Int32 added_expr_id)
		{
			// A matching node is added without searching its operand.
			if(isIdentifierOf(added_expr_id))
			{
				expr_list.Add(this);
			}
			else
			{
				_variable.setExpression(expr_list,added_expr_id);
			}
		}

		public override void emit(CJavaWriter jw)
		{
			int bit = _bit_kind;
			// Output happens only when no bit besides BIT_KIND_NOT is set. If BIT_KIND_NOT is set,
			// it also needs the BIT_SYNTHETIC option; otherwise the method returns without writing
			// anything.
			if(0 == (bit&~BIT_KIND_NOT))
			{
				if(BIT_KIND_NOT == (bit&BIT_KIND_NOT))
				{
					byte emit_boolean_kind = (byte)(0 == CJavaDecompilerOption.outByteInfoOf((int)CJavaDecompilerOption.BitOut.BIT_SYNTHETIC) ? 0 : 1);
					if(1 != emit_boolean_kind)
					{
						return;
					}
				}

				_variable.emit(jw);
				jw.Write(" " + CJavaSymbol.IDS_Instanceof + " " + _symbol_tbl.getClassName(InstanceTypeKey,(System.Int32)CJavaDecompilerOption.OutClassName) + CType.getArrayString(InstancePointer));
			}
		}

		public override void set(CExpression expr)
		{
			CInstanceOfExpression instance = (CInstanceOfExpression)expr;

			_acceptable  = instance._acceptable;
			_bit_kind	= instance._bit_kind;
			_symbol_tbl		= instance._symbol_tbl;
			
			_instance_type_key	= instance._instance_type_key;
			InstancePointer	= instance.InstancePointer;
			// The operand is cloned without a check, so the source must have one.
			_variable = instance._variable.Clone() as CExpression;
		}
	}
}
