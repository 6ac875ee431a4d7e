/*
 * Represents a "new Class(args)" expression and is the base for the other call nodes. It pairs a
 * CJadaInvokeReference with the list of actual argument expressions. Most read-only properties
 * forward to that reference, and equal compares only the reference. update, contain and
 * setExpression walk the arguments as children. Clone builds a blank instance and copies through
 * set, which deep-clones the reference and the arguments. emit writes an optional outer-instance
 * qualifier, the class name, any type arguments from the signature and the displayable arguments.
 */
using System.Collections;
using TorvaDor;
using TorvaDor.Java.Decompiler.ClassFile;
using TorvaDor.Java.Decompiler.Type;
using TorvaDor.Java.Collections;
using TorvaDor.Java.IO;

namespace TorvaDor.Java.Decompiler.Node.Expression
{
	public class CCtorCallExpression: CExpression
	{
		/// <summary>
		/// The resolved call target; ClassType, NameKey, ReturnType and the other read-only
		/// properties read straight from it, so it must be non-null before they are used.
		/// </summary>
		protected CJadaInvokeReference _invoke_ref;
		/// <summary>
		/// Argument expressions in call order; entries whose isDisplay() is false stay in the list
		/// but are not written by _emitArgument.
		/// </summary>
		protected ArrayList _actual_arguments;
		
		public virtual ISymboltable SymbolTable
		{
			get
			{
				return _invoke_ref.Symboltable;
			}
		}
		public virtual System.Object UniqueKey
		{
			get
			{
				return _invoke_ref.UniqueKey;
			}
		}
		public virtual CType ClassType
		{
			get
			{
				return _invoke_ref.ClassType;
			}
		}
		public virtual System.Object NameKey
		{
			get
			{
				return _invoke_ref.Name;
			}
		}
		public virtual ArrayList ArgumentType
		{
			get
			{
				return _invoke_ref.Arguments;
			}
		}
		public virtual CType ReturnType
		{
			get
			{
				return _invoke_ref.Type;
			}
		}
		public  virtual CJadaInvokeReference Reference
		{
			set
			{
				_invoke_ref = value;
			}
			get
			{
				return _invoke_ref;
			}
		}
		public  virtual ArrayList ActualArguments
		{
			set
			{
				_actual_arguments = value;
			}
			get
			{
				return _actual_arguments;
			}
		}
		public virtual int ActualArgumentCount
		{
			get
			{
				// Counts only arguments whose _bit_kind equals BIT_KIND_NONE, so the result can be
				// smaller than ActualArguments.Count.
				int count = 0;
				IEnumerator e = ActualArguments.GetEnumerator();
				while (e.MoveNext())
				{
					CExpression expr = (CExpression) e.Current;
					if (expr._bit_kind == BIT_KIND_NONE)
					{
						count++;
					}
				}
				return count;
			}
		}

		public CCtorCallExpression(CJadaInvokeReference invoke_ref):base()
		{
			_invoke_ref = invoke_ref;
			_actual_arguments = new ArrayList();
		}
		/// <summary>
		/// Shares the parent's reference and argument list objects rather than copying them, so
		/// later changes to the list show in both nodes.
		/// </summary>
		public CCtorCallExpression(CCtorCallExpression parent):base(parent)
		{
			_invoke_ref = parent._invoke_ref;
			_actual_arguments = parent.ActualArguments;
		}
		/// <summary>
		/// Takes no call data from parent; only the base constructor receives it, and the reference
		/// and arguments start empty.
		/// </summary>
		public CCtorCallExpression(CExpression parent):base(parent)
		{
			_invoke_ref = new CJadaInvokeReference();
			_actual_arguments = new ArrayList();
		}
		public CCtorCallExpression():base()
		{
			_invoke_ref = new CJadaInvokeReference();
			_actual_arguments = new ArrayList();
		}
		
		public  override System.Object Clone()
		{
			CCtorCallExpression obj = new CCtorCallExpression();
			obj.set(this);
			return obj;
		}

		public override int getIdentifier()
		{
			return EXPR_CONSTRUCTOR_CALL;
		}
		
		public override bool equal(CExpression expr)
		{
			CCtorCallExpression ccall_expr = (CCtorCallExpression) (expr as CCtorCallExpression);
			if (ccall_expr == null)
				return false;
			
			// Arguments are not compared, so two calls to the same target with different arguments
			// count as equal. Any subclass instance is also accepted as the other operand.
			return (_invoke_ref.equal(ccall_expr.Reference)?true:false);
		}
		
		public override CType getType()
		{
			// Returns a clone, so callers may change it without touching the reference's class
			// type.
			return (CType)ClassType.Clone();
		}
		
		public override void  update(CExpression expr, CExpression update_expr)
		{
			ArrayList actual_args = this.ActualArguments;
			for (int i = 0; i < actual_args.Count; i++)
			{
				CExpression expr2 = (CExpression) actual_args[i];
				if (expr2.equal(expr) == true)
				{
					// A matching argument is replaced by a clone of update_expr and not searched
					// further; the other arguments are updated recursively.
					actual_args[i] = update_expr.Clone();
				}
				else
				{
					expr2.update(expr, update_expr);
				}
			}
		}
		
		public override bool contain(CExpression expr)
		{
			if (this.equal(expr) == true)
				return true;

			IEnumerator e = ActualArguments.GetEnumerator();
			while (e.MoveNext())
			{
				CExpression expr2 = (CExpression) e.Current;
				if (expr2.contain(expr) == true)
					return true;
			}
			return false;
		}
		
		public override void  setExpression(ArrayList expr_list, int added_expr_id)
		{
			// Unlike CNewArrayExpression, a match here does not end the walk: the arguments are
			// still visited, so nested matches are collected too.
			if (this.isIdentifierOf(added_expr_id))
				expr_list.Add(this);
			IEnumerator e = ActualArguments.GetEnumerator();
			while (e.MoveNext())
			{
				var expr = (CExpression) e.Current;
				expr.setExpression(expr_list, added_expr_id);
			}
		}
		
		public override void  emit(CJavaWriter jw)
		{
			int out_class_name_option = CJavaDecompilerOption.OutClassName;
			// A member class made on another instance ("j.new Inner()"): the hidden first argument is that instance.
			CVariableOperator outer = (ActualArguments != null && ActualArguments.Count > 0) ? ActualArguments[0] as CVariableOperator : null;
			string raw_name = _invoke_ref.toStringOfClass(5);
			// The qualifier is written only when the first argument is a hidden object variable
			// other than "this", and the raw class name starts with that variable's class name
			// plus "$" followed by a non-digit. For example, "Outer$Inner" made on "j" gives
			// "j.new ...", while a name whose part after the last '$' begins with a digit gets no
			// qualifier.
			if (outer != null && !outer.isDisplay() && outer.getType() != null && outer.getType().isKindOf(CType.ObjectType) && outer.getLocalInfo().toStringOfName() != CJavaSymbol.IDS_This
				&& raw_name.StartsWith(_invoke_ref.Symboltable.getClassName(outer.getType().getRealType(), 5) + "$") && !System.Char.IsDigit(raw_name[raw_name.LastIndexOf('$') + 1]))
				jw.Write(outer.getLocalInfo().toStringOfName() + ".");
			jw.Write("new " + _invoke_ref.toStringOfClass(out_class_name_option));
			ITypeSignature sign = _invoke_ref.getClassTypeSignature();
			// The signature is the assigned variable's ("List<Integer>"); only its type arguments follow the class.
			if (sign is CIJadaTypeSignature)
				jw.Write(((CIJadaTypeSignature) sign).toStringOfSignature(_invoke_ref.Symboltable));
			else if (sign != null)
				jw.Write(sign.toString(_invoke_ref.Symboltable));
			jw.Write("(");
			_emitArgument(jw);
			jw.Write(")");
		}
		
		public override void  set(CExpression expr)
		{
			CCtorCallExpression obj = (CCtorCallExpression) expr;
			// Copies the flags directly instead of calling a base set.
			_acceptable = obj._acceptable;
			_bit_kind = obj._bit_kind;
			CJadaInvokeReference invoke_ref = obj._invoke_ref;
			
			// When the source has no reference, this node keeps its own reference and arguments
			// unchanged.
			if (invoke_ref != null)
			{
				_invoke_ref = (CJadaInvokeReference) invoke_ref.Clone();
				_actual_arguments = obj._cloneArguments();
			}
		}
		
		/// <summary>
		/// Stores the type signature that emit later writes after the class name.
		/// </summary>
		public virtual void  setSignature(ITypeSignature sign)
		{
			_invoke_ref.setClassTypeSignature(sign);
			return ;
		}
		
		protected virtual ArrayList _cloneArguments()
		{
			// Returns null when there is no argument list; otherwise it returns a new list holding
			// a clone of each argument.
			if (ActualArguments != null)
			{
				var arguments = new ArrayList();
				IEnumerator e = ActualArguments.GetEnumerator();
				while (e.MoveNext())
				{
					var arg_expr = (CExpression) e.Current;
					arguments.Add(arg_expr.Clone());
				}
				return arguments;
			}
			return null;
		}
		
		protected virtual void  _emitArgument(CJavaWriter jw)
		{
			try
			{
				// A comma with no space is written before the second and each later displayed
				// argument only, so hidden arguments leave no empty slots.
				if (ActualArguments.Count > 0)
				{
					CExpression expr;
					IEnumerator e = ActualArguments.GetEnumerator();
					bool flag = false;
					while (e.MoveNext())
					{
						expr = (CExpression) e.Current;
						if (expr != null && expr.isDisplay() == true)
						{
							if (flag == true)
							{
								jw.Write(",");
							}
							else
							{
								flag = true;
							}
							expr.emit(jw);
						}
					}
				}
			}
			catch (System.NullReferenceException se)
			{
				// A NullReferenceException, for example from a null argument list, is logged, and
				// the output already written remains in place.
				CMethodDebugger.WriteLine(se);
			}
		}

		public string toClassString(int out_put_kind)
		{
			return _invoke_ref.toStringOfClass(out_put_kind);
		}
		
		public string toNameString(int output_kind)
		{
			return _invoke_ref.toStringOfName(output_kind);
		}
		
		public string toDescriptorString()
		{
			return _invoke_ref.toStringOfDescriptor();
		}
	}
}
