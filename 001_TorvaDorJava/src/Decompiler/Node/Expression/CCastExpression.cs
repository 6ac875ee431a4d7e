using TorvaDor.IO;
using TorvaDor.Java;
using TorvaDor.Java.Collections;
using TorvaDor.Java.Decompiler;
using TorvaDor.Java.Decompiler.Type;
using TorvaDor.Java.IO;

namespace TorvaDor.Java.Decompiler.Node.Expression
{
	using System;
	using System.Collections;

	public class CCastExpression : CExpression
	{
		/// <summary>
		/// Turns the cast type's key into a printable class name in emit; set copies this reference
		/// without cloning it.
		/// </summary>
		protected ISymboltable _symbol_tbl;
		protected CType _cast_type;
		protected CExpression _variable;

		/// <param name="symbol_tbl">$BDj?t%F!<%V%k(B.
		/// $BDj?t%F!<%V%k$ODj?t$^$?$O%*%V%8%'%/%H$N4IM}$,=PMh$k$h$&$K$9$k!#(J</param>
		/// <param name="type">$B%-%c%9%H$9$k7?(B.</param>
		/// <param name="cast_target">$B%-%c%9%H$5$l$k@a(B.</param>
		public CCastExpression(ISymboltable symbol_tbl, CType type, CExpression cast_target) 
		{
			this._symbol_tbl = symbol_tbl;
			this._cast_type = type;
			_variable		= cast_target;
		}

		/// <param name="parent">$BMW;Z5-=R<o(B(+,-$B$J$I(B)</param>
		public CCastExpression(CExpression parent) : base(parent)
		{
			this._symbol_tbl	= null;
			this._cast_type		= null;
			_variable		= null;
		}

		public CCastExpression()
		{
			this._symbol_tbl	= null;
			this._cast_type 	= null;
			_variable		= null;
		}


		public override System.Object Clone() 
		{
			CCastExpression expr = new CCastExpression();
			expr.set(this);

			return expr;
		}

		public override System.Int32 getIdentifier() 
		{
			return (int)eID.eCast;
		}

		public override bool equal(CExpression expr)
		{
			CCastExpression cast = expr as CCastExpression;
			
			if(null == cast) return false;
			if(!cast._cast_type.equal(CastType)) return false;
			return cast._variable.equal(Variable) ? true : false;
		}

		public override CType getType()
		{
			// Returns a clone, so callers can change the type without altering this node.
			return _cast_type.Clone() as CType;
		}

		/// <summary>
		/// If the operand itself equals expr, it is replaced by a clone of update_expr; otherwise
		/// the replacement is passed down into the operand's own subtree.
		/// </summary>
		public override void update(CExpression expr,CExpression update_expr)
		{
			bool bul = true;

			if(bul == _variable.equal(expr)) 
				_variable = (CExpression)update_expr.Clone();
			else
				_variable.update(expr,update_expr);
		}

		public override bool contain(CExpression expr)
		{
			// Only the direct operand is compared; deeper sub-expressions are not searched.
			return _variable.equal(expr);
		}

		public override void setExpression(ArrayList expr_list,System.Int32 added_expr_id)
		{
			bool bul = true;

			if(bul == isIdentifierOf(added_expr_id))
			{
				expr_list.Add(this);
			}
			// Unlike the instanceof and field nodes, the operand is searched even when this node
			// was itself added.
			_variable.setExpression(expr_list,added_expr_id);
		}

		public override void emit(CJavaWriter jw)
		{
			System.String str;
			CType type = _cast_type;

			// $B%-%c%9%H$9$k7?(B.
			str = (System.String)_symbol_tbl.getClassName(type.getRealType(),CJavaDecompilerOption.OutClassName);
			// $B$b$7G[Ns$N>l9g$K$O(BG [] $B$r4^$a$k(B
			str += CType.getArrayString(type.Pointer);
			// A type-variable signature replaces the whole string, array suffix included, with the
			// signature's own text.
			if(type.getSignature() is ClassFile.CJadaTypeVariableSignature)
				str = type.getSignature().toString(_symbol_tbl);
			jw.Write("("+str+")");
			
			// The operand is always parenthesized, whatever its kind, so its precedence is never
			// checked here.
			jw.Write("(");
			_variable.emit(jw);
			jw.Write(")");

		}

		public override void set(CExpression expr)
		{
			CCastExpression tmp = (CCastExpression)expr;

			_acceptable		= tmp._acceptable;
			_bit_kind				= tmp._bit_kind;
			_symbol_tbl		= tmp._symbol_tbl;

			CType cast_type = tmp._cast_type;
			// Null members of the source are skipped, which leaves this node's own values in
			// place.
			if(null != cast_type) _cast_type = (CType)cast_type.Clone();
			if(tmp.Variable != null) _variable	= tmp._variable.Clone() as CExpression;
		}

		public virtual ISymboltable SymbolTable
		{
			get		{return _symbol_tbl;}
			set		{_symbol_tbl = value;}
		}

		public virtual CType CastType
		{
			get		{return _cast_type;		}
			set		{_cast_type = value;	}
		}

		public virtual CExpression Variable
		{
			get		{return _variable;}
			set		{_variable = value;}
		}
	}
}
