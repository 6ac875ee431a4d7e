/*
 * Defines the call-node variants built on CCtorCallExpression: static calls, instance calls with a
 * receiver, "super(...)" and "this(...)" constructor calls, and "super.m(...)" and "this.m(...)"
 * method calls. Each keeps the inherited reference, argument list and child walking. They differ
 * in their identifier, in how equal checks the other node's kind, in which type getType reports,
 * and in how emit prefixes the name. Only CCallExpression adds state: a receiver expression that
 * set clones and that update and setExpression also visit.
 */
using TorvaDor;
using TorvaDor.Java.Collections;
using TorvaDor.Java.Decompiler.ClassFile;
using TorvaDor.Java.Decompiler.Type;
using TorvaDor.Java.IO;
using System.Collections;

namespace TorvaDor.Java.Decompiler.Node.Expression
{
	public class CStaticCallExpression : CCtorCallExpression
	{
		public CStaticCallExpression(CCtorCallExpression parent):base(parent)
		{
		}
		public CStaticCallExpression():base()
		{
		}
		
		public  override System.Object Clone()
		{
			CStaticCallExpression obj = new CStaticCallExpression();
			obj.set(this);
			return obj;
		}

		public override int getIdentifier()
		{
			return EXPR_STATIC_CALL;
		}

		public override bool equal(CExpression expr)
		{
			// The other node must be a CStaticCallExpression; after that only the invoke
			// references are compared, not the arguments.
			if (!((object) expr is CStaticCallExpression))
				return false;
			
			CCtorCallExpression ccall_expr = (CCtorCallExpression) (expr as CCtorCallExpression);
			return (ccall_expr == null || !_invoke_ref.equal(ccall_expr.Reference) ? false : true);
		}
		
		public override CType getType()
		{
			// Returns the method's type object from the reference itself, not a clone as the base
			// getType does, so callers share it.
			return (CType) (_invoke_ref.Type);
		}
		
		public override void  emit(CJavaWriter jw)
		{
			int out_class_name_option = CJavaDecompilerOption.OutClassName;
			// Writes "Class.method(args)" using the configured class-name and method-name output
			// options.
			jw.Write(_invoke_ref.toStringOfClass(out_class_name_option));
			
			int out_method_name_option = CJavaDecompilerOption.OutMethodName;
			jw.Write("." + _invoke_ref.toStringOfName(out_method_name_option));
			jw.Write("(");
			_emitArgument(jw);
			jw.Write(")");
		}
	}

	public class CCallExpression : CCtorCallExpression
	{
		/// <summary>
		/// Receiver of the call; it is null when the node is built by a constructor that takes only
		/// a parent or nothing, and emit then writes the bare method name.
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
		public CCallExpression(CCtorCallExpression parent, CExpression variable):base(parent)
		{
			_variable = variable;
		}
		public CCallExpression(CCtorCallExpression parent):base(parent)
		{
		}
		public CCallExpression():base()
		{
		}
		
		public  override System.Object Clone()
		{
			var obj = new CCallExpression();
			obj.set(this);
			return obj;
		}

		public override int getIdentifier()
		{
			return EXPR_CALL;
		}
		
		public override bool equal(CExpression expr)
		{
			var call_expr = (CCallExpression) (expr as CCallExpression);
			if (call_expr == null)
			{
				return false;
			}
			
			var cctor_call_expr = (CCtorCallExpression) (expr as CCtorCallExpression);
			
			// Equal only when both the reference and the receiver match; two omitted receivers
			// match each other.
			return cctor_call_expr != null && _invoke_ref.equal(cctor_call_expr.Reference) ? (_variable == null ? call_expr.Variable == null : _variable.equal(call_expr.Variable)) : false;
		}
		
		public override CType getType()
		{
			return (CType) (_invoke_ref.Type);
		}
		
		public override void  update(CExpression expr, CExpression update_expr)
		{
			// A receiver equal to expr is replaced by a clone of update_expr; otherwise it is
			// updated recursively, and the base then updates the arguments.
			if (_variable != null)
			{
				if (_variable.equal(expr) == true)
					_variable = (CExpression) update_expr.Clone();
				else
					_variable.update(expr, update_expr);
			}
			
			base.update(expr, update_expr);
		}
		
		/// <summary>
		/// Skips _variable when it is null; the parent-only constructors leave it null.
		/// </summary>
		public override void  setExpression(ArrayList expr_list, int added_expr_id)
		{
			base.setExpression(expr_list, added_expr_id);
			if (_variable != null)
				_variable.setExpression(expr_list, added_expr_id);
		}
		
		public override void  emit(CJavaWriter jw)
		{
			bool qualified = false;
			
			if (_variable != null)
			{
				int bit_kind = _variable._bit_kind;
				// The receiver is written only when its _bit_kind has no bit other than
				// BIT_KIND_NOT. If BIT_KIND_NOT is set, it is still written unless the
				// BYTE_INFO_NOT output option is OUTPUT_KIND_FORMAL.
				if ((bit_kind & ~(BIT_KIND_NOT)) == 0)
				{
					if ((bit_kind & BIT_KIND_NOT) == 0 ||
					    CJavaDecompilerOption.outByteInfoOf(CJavaDecompilerOption.BYTE_INFO_NOT) != OUTPUT_KIND_FORMAL)
					{
						qualified = true;
						
						// Suffix increment or decrement, constructor-call and cast receivers are
						// parenthesised so that ".method" applies to the whole receiver, as in
						// "(new Foo()).bar()".
						if (_variable.isIdentifierOf(EXPR_SUFFIX_INCREMENT) == false && _variable.isIdentifierOf(EXPR_CONSTRUCTOR_CALL) == false && _variable.isIdentifierOf(EXPR_SUFFIX_DECREMENT) == false && _variable.isIdentifierOf(EXPR_CAST_VARIABLE) == false)
						{
							_variable.emit(jw);
						}
						else
						{
							jw.Write("(");
							_variable.emit(jw);
							jw.Write(")");
						}
						
						int out_method_name_option = CJavaDecompilerOption.OutMethodName;
						jw.Write("." + _invoke_ref.toStringOfName(out_method_name_option));
					}
				}
			}
			
			// Without a written receiver, the call appears unqualified as "method(args)".
			if (!qualified)
			{
				int out_method_name_option2 = CJavaDecompilerOption.OutMethodName;
				jw.Write(_invoke_ref.toStringOfName(out_method_name_option2));
			}
			
			jw.Write("(");
			_emitArgument(jw);
			jw.Write(")");
			return ;
		}
		
		public override void  set(CExpression expr)
		{
			var obj = (CCallExpression) expr;
			// base.set deep-clones the reference and the arguments; a null source receiver leaves
			// this node's receiver as it was.
			base.set(obj);
			var e = obj._variable;
			if (e != null)
				_variable = (CExpression) e.Clone();
		}
	}
	
	/// <summary>
	/// A superclass constructor call; getType is inherited, so it reports a clone of the class
	/// type.
	/// </summary>
	public class CSuperCtorCallExpression : CCtorCallExpression
	{
		public CSuperCtorCallExpression(CCtorCallExpression parent):base(parent)
		{
		}
		public CSuperCtorCallExpression():base()
		{
		}

		public  override System.Object Clone()
		{
			var obj = new CSuperCtorCallExpression();
			obj.set(this);
			return obj;
		}

		public override int getIdentifier()
		{
			return EXPR_SUPER_CONSTRUCTOR_CALL;
		}
		
		public override bool equal(CExpression expr)
		{
			// The other node must be of this call kind or a subclass of it; arguments are not
			// compared.
			if (!((object) expr is CSuperCtorCallExpression))
				return false;
			
			CCtorCallExpression ccall_expr = (CCtorCallExpression) (expr as CCtorCallExpression);
			return (ccall_expr == null || !_invoke_ref.equal(ccall_expr.Reference) ? false : true);
		}
		public override void  emit(CJavaWriter jw)
		{
			// Writes the IDS_Super symbol and the argument list with no method name.
			jw.Write(CJavaSymbol.IDS_Super);
			jw.Write("(");
			_emitArgument(jw);
			jw.Write(")");
			return ;
		}
	}
	
	public class CThisCtorCallExpression : CCtorCallExpression
	{
		public CThisCtorCallExpression(CCtorCallExpression parent):base(parent)
		{
		}
		public CThisCtorCallExpression():base()
		{
		}

		public  override System.Object Clone()
		{
			CThisCtorCallExpression obj = new CThisCtorCallExpression();
			obj.set(this);
			return obj;
		}

		public override int getIdentifier()
		{
			return EXPR_THIS_CONSTRUCTOR_CALL;
		}
		
		public override bool equal(CExpression expr)
		{
			// The other node must be of this call kind or a subclass of it; arguments are not
			// compared.
			if (!((object) expr is CThisCtorCallExpression))
				return false;
			
			CCtorCallExpression ccall_expr = (CCtorCallExpression) (expr as CCtorCallExpression);
			return ccall_expr == null || !_invoke_ref.equal(ccall_expr.Reference) ? false : true;
		}
		public override void  emit(CJavaWriter jw)
		{
			// Writes the IDS_This symbol and the argument list with no method name, for the
			// this(...) constructor form.
			jw.Write(System.Convert.ToString(CJavaSymbol.IDS_This));
			jw.Write("(");
			_emitArgument(jw);
			jw.Write(")");
			return ;
		}
	}

	public class CSuperCallExpression : CCtorCallExpression
	{
		public CSuperCallExpression(CCtorCallExpression parent):base(parent)
		{
		}
		public CSuperCallExpression():base()
		{
		}

		public  override System.Object Clone()
		{
			var obj = new CSuperCallExpression();
			obj.set(this);
			return obj;
		}

		public override int getIdentifier()
		{
			return EXPR_SUPER_CALL;
		}
		
		public override CType getType()
		{
			// Like the static and instance calls, reports the invoked method's type and not the
			// class type.
			return (CType) (_invoke_ref.Type);
		}

		public override bool equal(CExpression expr)
		{
			if (!((object) expr is CSuperCallExpression))
				return false;
			
			CCtorCallExpression ccall_expr = (CCtorCallExpression) (expr as CCtorCallExpression);
			return ccall_expr == null || !_invoke_ref.equal(ccall_expr.Reference) ? false : true;
		}
		public override void  emit(CJavaWriter jw)
		{
			// Produces "super.method(args)"; unlike CCallExpression, no receiver expression or
			// bit-kind check is involved.
			jw.Write(CJavaSymbol.IDS_Super);
			int out_method_name_option = CJavaDecompilerOption.OutMethodName;
			jw.Write("." + _invoke_ref.toStringOfName(out_method_name_option));
			jw.Write("(");
			_emitArgument(jw);
			jw.Write(")");
			return ;
		}
	}
	
	public class CThisCallExpression : CCtorCallExpression
	{
		public CThisCallExpression(CCtorCallExpression parent):base(parent)
		{
		}
		public CThisCallExpression():base()
		{
		}

		public  override System.Object Clone()
		{
			CThisCallExpression obj = new CThisCallExpression();
			obj.set(this);
			return obj;
		}

		public override int getIdentifier()
		{
			return EXPR_THIS_CALL;
		}
		
		public override CType getType()
		{
			// Reports the invoked method's type, shared with the reference rather than cloned.
			return (CType) (_invoke_ref.Type);
		}
		public override bool equal(CExpression expr)
		{
			if (!((object) expr is CThisCallExpression))
				return false;
			
			CCtorCallExpression ccall_expr = (CCtorCallExpression) (expr as CCtorCallExpression);
			return (ccall_expr == null || !_invoke_ref.equal(ccall_expr.Reference) ? false : true);
		}
		public override void  emit(CJavaWriter jw)
		{
			// Produces "this.method(args)" with the IDS_This symbol always as the qualifier.
			jw.Write(System.Convert.ToString(CJavaSymbol.IDS_This));
			int out_method_name_option = CJavaDecompilerOption.OutMethodName;
			jw.Write("." + _invoke_ref.toStringOfName(out_method_name_option));
			jw.Write("(");
			_emitArgument(jw);
			jw.Write(")");
			return ;
		}
	}
}
