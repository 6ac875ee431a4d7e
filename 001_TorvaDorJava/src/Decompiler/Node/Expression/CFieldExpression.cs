using System;
using System.Collections;
using TorvaDor.Control.Flow.Data;
using TorvaDor.IO;
using TorvaDor.Java;
using TorvaDor.Java.Collections;
using TorvaDor.Java.Decompiler.ClassFile;
using TorvaDor.Java.Decompiler.Type;
using TorvaDor.Java.IO;

namespace TorvaDor.Java.Decompiler.Node.Expression
{
	public class CFieldExpression : CExpression
	{	
		/// <summary>
		/// Selects the qualifier that emit writes: the object expression, super, this, or a bare
		/// name.
		/// </summary>
		public enum eAccessKind
		{
			eSuper   = 1,
			eThis    = 2,
			eDefault = 0,
			eName    = 3	// 修飾なしの名前だけ (static {} で代入する static final)
		}

		protected CExpression			_variable;

		protected CJadaReference _field_ref;

		/// <summary>
		/// Holds an eAccessKind value as an int; from outside it can only be written, through
		/// AccessKind.
		/// </summary>
		protected System.Int32	_access_kind;

		public CFieldExpression(CExpression variable,CJadaReference field_ref)
		{
			_field_ref		= field_ref;
			_variable			= null;
			_access_kind	= (System.Int32)eAccessKind.eDefault;

			Reference		= field_ref;
			_variable			= variable;
		}

		public CFieldExpression(CJadaReference @ref)
		{
			_access_kind	= (System.Int32)eAccessKind.eDefault;
			_variable			= null;
			_field_ref		= @ref;
		}
		/// <summary>
		/// Shares org's object expression and reference instead of cloning them, unlike set.
		/// </summary>
		public CFieldExpression(CFieldExpression org) : base(org)
		{ 
			_variable			= null;
			_field_ref		= null;
			_access_kind	= (System.Int32)eAccessKind.eDefault;

			if(org != null)
			{
				if(org.Variable != null) _variable = org.Variable;
				if(org.Reference != null) _field_ref = org.Reference;
				_access_kind = org._access_kind;
			}
		}
		public CFieldExpression(CExpression parent) : base(parent)
		{ 
			_variable			= null;
			_field_ref		= null;
			_access_kind	= (System.Int32)eAccessKind.eDefault;
		}

		public CFieldExpression()
		{ 
			_variable			= null;
			// The empty node starts with its own reference object rather than null, unlike the
			// other constructors.
			_field_ref		= new CJadaReference();
			_access_kind	= (System.Int32)eAccessKind.eDefault;
		}

		public System.Int32 AccessKind
		{
			set				{ _access_kind		= value; }
		}

		public override System.Object Clone() 
		{
			CFieldExpression expr = new CFieldExpression();
			expr.set(this);

			return expr;
		}

		public override System.Int32 getIdentifier() 
		{
			return (int)eID.eField;
		}

		public override bool equal(CExpression expr)
		{
			CFieldExpression field = expr as CFieldExpression;
			
			if(field == null) return false;

			// A node with no object expression never compares equal here; the static subclasses
			// override this check.
			if(_variable != null && (_variable.equal(field.Variable)) && (_field_ref.equal(field.Reference)))
			{
				return true;
			}

			return false;
		}

		public virtual System.Object UniqueKey
		{
			get { return _field_ref.UniqueKey; }
		}

		public virtual ISymboltable SymbolTable
		{
			get { return _field_ref.Symboltable; }
		}

		public virtual CType ClassType
		{
			get { return _field_ref.ClassType; }
		}

		public virtual System.Object NameKey
		{
			get { return _field_ref.Name; }
		}

		public override CType getType()
		{
			return _field_ref.Type;
		}

		public virtual CJadaReference Reference 
		{
			set		{_field_ref = value;}
			get	{return _field_ref;	}
		}

		public virtual CExpression Variable
		{
			set		{_variable = value;}
			get		{return _variable; }
		}

		public override void update(CExpression expr,CExpression update_expr)
		{
			bool bul = true;
			CExpression variable = _variable;

			if(null != variable)
			{
				// If the object expression equals expr, it is replaced by a clone of update_expr;
				// otherwise the replacement is passed down into it.
				if(bul == variable.equal(expr)) 
					_variable = (CExpression)update_expr.Clone();
				else
					_variable.update(expr,update_expr);
			}
		}

		public override bool contain(CExpression expr)
		{
			bool bul = true;
			CExpression variable = _variable;

			if(null != variable && bul == variable.equal(expr))
			{
				return true;
			}

			return false;
		}

		public override void setExpression(ArrayList expr_list,System.Int32	added_expr_id)
		{
			// A matching node is added, and its object expression is then not searched.
			if(isIdentifierOf(added_expr_id))
			{
				expr_list.Add(this);
			}
			else
			{
				CExpression variable = _variable;
				if(null != variable) variable.setExpression(expr_list,added_expr_id);
			}
		}

		public System.String toClassString(System.Int32 output_kind)
		{
			return _field_ref.toStringOfClass(output_kind);
		}

		public System.String toNameString(System.Int32 output_kind)
		{
			return _field_ref.toStringOfName(output_kind);
		}

		public System.String toDescriptorString()
		{
			return _field_ref.toStringOfDescriptor();
		}

		public override void emit(CJavaWriter jw)
		{
			CJadaReference reference;
			bool qualified = false;
			// Qualification needs an object expression whose bit kind holds no bit besides
			// BIT_KIND_NOT. If BIT_KIND_NOT is set, it also needs the BIT_SYNTHETIC output option;
			// otherwise the bare name is written.
			if(null != _variable)
			{
				int bit = _variable._bit_kind;

				// $BCM$O(BBoolean$B$N$_(B.
				if(0 == (bit&~BIT_KIND_NOT))
				{
					qualified = true;
					if(BIT_KIND_NOT == (bit&BIT_KIND_NOT))
					{
						byte emit_boolean_kind = (byte)(0 == CJavaDecompilerOption.outByteInfoOf((int)CJavaDecompilerOption.BitOut.BIT_SYNTHETIC) ? 0 : 1);
						if(1 != emit_boolean_kind)
						{
							qualified = false;
						}
					}
				}
			}

			reference = _field_ref;
			if(qualified)
			{
				// A resolved local entry, when present, supplies the name and takes the place of
				// any qualifier.
				if(null != reference._reference)
				{
					jw.Write(((ILocalInfo)reference._reference).toStringOfName());
				}
				else
				{
					// Only eDefault, eSuper and eThis write output here; any other kind writes
					// nothing on this path.
					switch(_access_kind)
					{
						case (System.Int32)eAccessKind.eDefault:
							this._variable.emit(jw);
							jw.Write( "." + _field_ref.toStringOfName((System.Int32)CJavaDecompilerOption.OutFieldName));
							break;
						case (System.Int32)eAccessKind.eSuper:
							jw.Write(CJavaSymbol.IDS_Super + "." + _field_ref.toStringOfName((System.Int32)CJavaDecompilerOption.OutFieldName));
							break;
						case (System.Int32)eAccessKind.eThis:
							jw.Write(CJavaSymbol.IDS_This + "." + _field_ref.toStringOfName((System.Int32)CJavaDecompilerOption.OutFieldName));
							break;
					}
				}
				return;
			}

			if(null != reference._reference)
			{
				jw.Write(((ILocalInfo)reference._reference).toStringOfName());
			}
			else
			{
				jw.Write(_field_ref.toStringOfName((System.Int32)CJavaDecompilerOption.OutFieldName));
			}
		}

		public override void set(CExpression expr)
		{
			CFieldExpression field = (CFieldExpression)expr;
			if(field != null)
			{
				_acceptable  = field._acceptable;
				_bit_kind	= field._bit_kind;
				_access_kind	 = field._access_kind;
				// The reference is cloned without a check, so the source must carry one; the
				// object expression is cloned only when present.
				_field_ref = (CJadaReference)field._field_ref.Clone();

				CExpression variable = field._variable;
				if(null != variable) Variable = variable.Clone() as CExpression;
			}
		}
	}

	/// <summary>
	/// A static field printed with its class name, super or this as the qualifier and no object
	/// expression; equality compares only the reference.
	/// </summary>
	public class CStaticFieldExpression : CFieldExpression
	{
		public CStaticFieldExpression(ISymboltable symbol_tbl,CJadaReference field_ref)
		{
			_field_ref = field_ref;
			// Stores the symbol table on the caller's reference object, which this node then
			// shares.
			field_ref.Symboltable = symbol_tbl;
		}

		/// <param name="parent">$BMW;Z5-=R<o(B(+,-$B$J$I(B)</param>
		public CStaticFieldExpression(CFieldExpression parent) : base(parent)
		{
		}

		public CStaticFieldExpression()
		{
		}

		public override System.Object Clone() 
		{
			CStaticFieldExpression expr = new CStaticFieldExpression();
			expr.set(this);

			return expr;
		}

		public override System.Int32 getIdentifier() 
		{
			return (int)eID.eStaticField;
		}

		public  override void emit(CJavaWriter jw)
		{
			switch(_access_kind)
			{
				case (System.Int32)eAccessKind.eDefault:
					jw.Write(_field_ref.toStringOfClass((System.Int32)CJavaDecompilerOption.OutClassName) + "."); 
					break;
				case (System.Int32)eAccessKind.eSuper:
					jw.Write(CJavaSymbol.IDS_Super + ".");
					break;
				case (System.Int32)eAccessKind.eThis:
					jw.Write(CJavaSymbol.IDS_This + ".");
					break;
			}

			CJadaReference reference = _field_ref;
			if(null != reference._reference)
			{
				jw.Write(((ILocalInfo)reference._reference).toStringOfName());
			}
			else
			{
				jw.Write(_field_ref.toStringOfName((System.Int32)CJavaDecompilerOption.OutFieldName));
			}
		}

		public override bool equal(CExpression expr)
		{
			CStaticFieldExpression field = expr as CStaticFieldExpression;

			if(field == null) return false;

			try
			{
				// A NullReferenceException during the comparison counts as unequal.
				if (_field_ref.equal(field.Reference)) 
				{
					return true;
				}
			}
			catch(NullReferenceException)
			{
			}
			return false;
		}
	}

	/// <summary>
	/// A field read through a class-type qualifier: emit writes the class name with an array suffix
	/// taken from the class type's Pointer, then the field name.
	/// </summary>
	public class CStaticClassFieldExpression : CFieldExpression
	{
		public CStaticClassFieldExpression(ISymboltable symbol_tbl,CJadaReference field_ref)
		{
			_field_ref = field_ref;
			field_ref.Symboltable = symbol_tbl;
		}

		/// <param name="parent">$BMW;Z5-=R<o(B(+,-$B$J$I(B)</param>
		public CStaticClassFieldExpression(CFieldExpression parent) : base(parent){}

		public CStaticClassFieldExpression (){}

		public override System.Object Clone() 
		{
			CStaticClassFieldExpression expr = new CStaticClassFieldExpression();
			expr.set(this);

			return expr;
		}

		public override System.Int32 getIdentifier() 
		{
			return (int)eID.eStaticClassFiled;
		}

		public  override void emit(CJavaWriter jw)
		{
			CType class_type = _field_ref.ClassType;
			// Output kind 1 is passed directly here, rather than the OutClassName option used
			// elsewhere.
			System.String tmp = _field_ref.Symboltable.getClassName(class_type.getRealType(),1);
			// $B$b$7G[Ns$N$H$-$O(BG[]$B$r$D$1$k(B
			tmp += CType.getArrayString(class_type.Pointer);

			jw.Write(tmp+ "." + _field_ref.toStringOfName((System.Int32)CJavaDecompilerOption.OutFieldName));
		}
	}
}
