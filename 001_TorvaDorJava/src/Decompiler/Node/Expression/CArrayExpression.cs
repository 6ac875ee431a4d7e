/*
 * Models an indexed access on an array-valued expression, such as "a[i][j]", or its ".length" when
 * the length flag is set. It reuses the index list, type and flag inherited from
 * CNewArrayExpression. The receiver lives in _variable and is handled as one more child: update,
 * contain and setExpression look at it first and then defer to the base for the indexes. getType
 * derives the result from the receiver's type by removing one array dimension per index. Clone
 * copies through set, so the receiver and the indexes are cloned.
 */
using TorvaDor.Java.IO;
using System.Collections;
using TorvaDor;
using TorvaDor.Java.Decompiler.Type;

namespace TorvaDor.Java.Decompiler.Node.Expression
{
	public class CArrayExpression:CNewArrayExpression
	{
		/// <summary>
		/// The array being indexed; the parameterless and copy constructors start it as an empty
		/// CExpression, not null.
		/// </summary>
		protected CExpression _variable;

		public virtual CExpression Variable
		{
			set
			{
				_variable = value;
			}
			get
			{
				return _variable;
			}
		}
		public CArrayExpression(CExpression variable, CExpression index, CType type):base()
		{
			_variable = variable;
			// A null index leaves the list empty, so emit writes the receiver alone, followed by
			// ".length" when the flag is set.
			if (index != null)
				_index_list.Add(index);
			_type = type;
		}

		public CArrayExpression(CNewArrayExpression parent):base(parent)
		{
			_variable = new CExpression();
		}
		public CArrayExpression():base()
		{
			_variable = new CExpression();
		}
		
		public override System.Object Clone()
		{
			CArrayExpression obj = new CArrayExpression();
			obj.set(this);
			return obj;
		}
		
		public override int getIdentifier()
		{
			return EXPR_ARRAY;
		}
		
		public override void  emit(CJavaWriter jw)
		{
			if (_length_flag == true)
			{
				// Receivers that are a suffix increment or decrement, a constructor call or a cast
				// are parenthesised so that ".length" applies to the whole receiver and not just
				// its last part.
				if (_variable.isIdentifierOf(EXPR_SUFFIX_INCREMENT) == false && _variable.isIdentifierOf(EXPR_CONSTRUCTOR_CALL) == false && _variable.isIdentifierOf(EXPR_SUFFIX_DECREMENT) == false && _variable.isIdentifierOf(EXPR_CAST_VARIABLE) == false)
				{
					_variable.emit(jw);
					if (_index_list != null)
						_emitIndexList(jw);
				}
				else
				{
					jw.Write("(");
					_variable.emit(jw);
					if (_index_list != null)
						_emitIndexList(jw);
					jw.Write(")");
				}
				jw.Write(".length");
			}
			else
			{
				_variable.emit(jw);
				if (_index_list != null)
					_emitIndexList(jw);
			}
			return ;
		}

		public override bool equal(CExpression expr)
		{
			if (expr != null)
			{
				CArrayExpression new_expr = (CArrayExpression) (expr as CArrayExpression);
				if (new_expr != null)
				{
					if (!getType().equal(expr.getType()))
						return false;
					
					if (this._length_flag != new_expr.LengthFlag)
						return false;
					
					if (!_variable.equal(new_expr.Variable))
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
			}
			
			return false;
		}
		
		public override CType getType()
		{
			// The length form reports CBasicType(16) whatever the receiver's type is.
			if (_length_flag == true)
				return new CBasicType(16);
			
			// _type is used only when there is no receiver. Example: a receiver type with Pointer
			// 2 and one index gives a clone with Pointer 1, and the receiver's own type is left
			// unchanged.
			CType rval = (CType) ((_variable == null)?_type:_variable.getType()).Clone();
			rval.Pointer = (rval.Pointer - _index_list.Count);
			return rval;
		}
		
		public override void  setExpression(ArrayList expr_list, int added_expr_id)
		{
			// If this node's identifier matches, the base adds it and returns, but the receiver is
			// still visited here in either case.
			base.setExpression(expr_list, added_expr_id);
			_variable.setExpression(expr_list, added_expr_id);
		}
		
		public override void  update(CExpression expr, CExpression update_expr)
		{
			if (_variable != null)
			{
				if (_variable.equal(expr) == true)
					_variable = (CExpression) update_expr.Clone();
				else
					_variable.update(expr, update_expr);
			}
			base.update(expr, update_expr);
			return ;
		}

		public override bool contain(CExpression expr)
		{
			// Only a direct match of the receiver counts, and the receiver's children are not
			// searched; base.contain then checks this node and each index.
			if (_variable.equal(expr) == true)
				return true;
			return base.contain(expr);
		}

		public override void  set(CExpression expr)
		{
			var obj = (CArrayExpression) expr;
			base.set(obj);
			var e = obj._variable;
			if (e != null)
				_variable = (CExpression) e.Clone();
		}
		
		/// <summary>
		/// Unlike the base version, this writes only the bracketed indexes and never adds trailing
		/// "[]" for dimensions left in the type.
		/// </summary>
		protected override void  _emitIndexList(CJavaWriter jw)
		{
			IEnumerator e = _index_list.GetEnumerator();
			while (e.MoveNext())
			{
				jw.Write("[");
				var expr = (CExpression) e.Current;
				expr.emit(jw);
				jw.Write("]");
			}
			return ;
		}
		
		public void  AddIndex(CExpression index)
		{
			_index_list.Add(index);
			// Keeps the declared dimension count at least equal to the number of indexes; for
			// example, Pointer 1 with a second index added becomes 2.
			if (_index_list.Count > _type.Pointer)
				_type.Pointer = _index_list.Count;
			return ;
		}
	}
}
