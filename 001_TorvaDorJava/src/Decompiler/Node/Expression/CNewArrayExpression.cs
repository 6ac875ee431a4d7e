/*
 * Represents an array creation such as "new int[n][]" and is also the base of CArrayExpression. It
 * holds the symbol table used to name the element type, the array type whose Pointer is its
 * dimension count, the list of dimension expressions, and a flag that turns the output into
 * "(...).length". equal, update and contain work over the index list. Clone copies through set
 * into a blank instance. emit writes the bracketed sizes first and then one "[]" for each
 * remaining dimension of the type.
 */
using System.Collections;
using TorvaDor;
using TorvaDor.Java.Collections;
using TorvaDor.Java.Decompiler.Type;
using TorvaDor.Java.IO;

namespace TorvaDor.Java.Decompiler.Node.Expression
{
	public class CNewArrayExpression: CExpression
	{
		protected ISymboltable _symbol_tbl;
		/// <summary>
		/// Pointer holds the number of array dimensions; _emitIndexList uses it to pad the
		/// dimensions that have no size.
		/// </summary>
		protected CType _type;
		protected ArrayList _index_list;
		protected bool _length_flag;

		public virtual ISymboltable SymbolTable
		{
			set
			{
				_symbol_tbl = value;
			}
			get
			{
				return _symbol_tbl;
			}
		}
		public virtual ArrayList IndexList
		{
			set
			{
				_index_list = value;
			}
			get
			{
				return _index_list;
			}
		}
		public virtual bool LengthFlag
		{
			set
			{
				_length_flag = value;
			}
			get
			{
				return _length_flag;
			}
		}
		public CNewArrayExpression(ISymboltable symbol_tbl)
		{
			_symbol_tbl = symbol_tbl;
			_type = new CType();
			_index_list = new ArrayList();
			_length_flag = false;
		}
		/// <summary>
		/// The index list object is shared with org, not copied. The type comes from the virtual
		/// org.getType(), so a CArrayExpression source supplies its derived type and not its stored
		/// _type.
		/// </summary>
		public CNewArrayExpression(CNewArrayExpression org):base(org)
		{
			_symbol_tbl = null;
			_type = null;
			_index_list = null;
			_length_flag = false;
			
			if (org != null)
			{
				_symbol_tbl = org.SymbolTable;
				_type = (CType) org.getType();
				_index_list = org.IndexList;
				_length_flag = org.LengthFlag;
			}
		}
		public CNewArrayExpression(CExpression parent, CType type):base(parent)
		{
			_symbol_tbl = null;
			_type = type;
			_index_list = new ArrayList();
			_length_flag = false;
		}
		public CNewArrayExpression(ISymboltable symbol_tbl, CType type)
		{
			_symbol_tbl = symbol_tbl;
			_type = type;
			_index_list = new ArrayList();
			_length_flag = false;
		}
		public CNewArrayExpression()
		{
			_symbol_tbl = null;
			_type = new CType();
			_index_list = new ArrayList();
			_length_flag = false;
		}
		
		public  override System.Object Clone()
		{
			CNewArrayExpression obj = new CNewArrayExpression();
			obj.set(this);
			return obj;
		}
		
		public override int getIdentifier()
		{
			return EXPR_NEW_ARRAY;
		}
		
		public override bool equal(CExpression expr)
		{
			CNewArrayExpression new_expr = (CNewArrayExpression) (expr as CNewArrayExpression);
			if (new_expr == null)
				return false;
			
			// The other side goes through the virtual getType, so a CArrayExpression argument is
			// compared by its derived type.
			if (!this._type.equal(expr.getType()))
				return false;
			
			if (this._length_flag != new_expr.LengthFlag)
				return false;
			
			ArrayList index_list = new_expr.IndexList;
			if (index_list.Count != this._index_list.Count)
				return false;
			for (int i = 0; i < index_list.Count; i++)
			{
				CExpression expr1 = (CExpression) _index_list[i];
				CExpression expr2 = (CExpression) index_list[i];
				if (!expr1.equal(expr2))
					return false;
			}
			return true;
		}
		
		public override CType getType()
		{
			return (CType)_type.Clone();
		}
		
		public override void  setExpression(ArrayList expr_list, int added_expr_id)
		{
			// A matching node is collected without visiting its indexes, so matches nested inside
			// a size expression are not reported.
			if (this.isIdentifierOf(added_expr_id) == true)
			{
				expr_list.Add(this);
				return ;
			}
			
			for (int i = 0; i < _index_list.Count; i++)
			{
				CExpression expr = (CExpression) _index_list[i];
				expr.setExpression(expr_list, added_expr_id);
			}
		}
		
		public override void  update(CExpression expr, CExpression update_expr)
		{
			for (int i = 0; i < _index_list.Count; i++)
			{
				CExpression obj = (CExpression) _index_list[i];
				if (obj.equal(expr) == true)
				{
					_index_list[i] = update_expr.Clone();
				}
				else
				{
					obj.update(expr, update_expr);
				}
			}
		}
		
		public override bool contain(CExpression expr)
		{
			if (this.equal(expr) == true)
			{
				return true;
			}
			// Indexes are only compared directly and not searched recursively, so an expression
			// nested inside a size is not found.
			for (int i = 0; i < _index_list.Count; i++)
			{
				if (((CExpression) _index_list[i]).equal(expr) == true)
				{
					return true;
				}
			}
			return false;
		}
		
		public override void  emit(CJavaWriter jw)
		{
			if (_length_flag == true)
			{
				// With the length flag, the whole creation is parenthesised, as in "(new
				// int[5]).length".
				jw.Write("(" + CJavaSymbol.IDS_New + " " +
				         ((ISymboltable) _symbol_tbl).getClassName(_type.getRealType(), CJavaDecompilerOption.OutClassName));
				_emitIndexList(jw);
				jw.Write(").length");
			}
			else
			{
				jw.Write(CJavaSymbol.IDS_New + " " +
				         ((ISymboltable) _symbol_tbl).getClassName(_type.getRealType(), CJavaDecompilerOption.OutClassName));
				_emitIndexList(jw);
			}
		}

		public override void  set(CExpression expr)
		{
			var obj = (CNewArrayExpression) expr;
			_acceptable = obj._acceptable;
			_bit_kind = obj._bit_kind;
			_length_flag = obj.LengthFlag;
			// The type is cloned, but the symbol table is shared with the source.
			_type = (CType) obj._type.Clone();
			_symbol_tbl = obj._symbol_tbl;
			// Clones are appended to the current list, so set expects the empty list that Clone's
			// fresh instance provides; on a filled node, the old indexes would remain ahead of the
			// copied ones.
			for (var e = obj._index_list.GetEnumerator();
			     e.MoveNext();)
			{
				var expr2 = (CExpression) e.Current;
				_index_list.Add(expr2.Clone());
			}
		}
		
		protected virtual void  _emitIndexList(CJavaWriter jw)
		{
			int i;
			for (i = 0; i < _index_list.Count; i++)
			{
				jw.Write("[");
				CExpression expr = (CExpression) _index_list[i];
				expr.emit(jw);
				jw.Write("]");
			}
			
			// Example: Pointer 3 with one size n writes "[n][][]"; when Pointer is not above the
			// index count, no extra brackets are written.
			for (; i < _type.Pointer; i++)
			{
				jw.Write("[]");
			}
			
			return ;
		}
	}
}
