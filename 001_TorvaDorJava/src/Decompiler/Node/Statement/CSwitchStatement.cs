/*
 * Represents a switch statement: a selector expression, a label table and a list of arms handled
 * as CDefaultStatement or CCaseStatement. Most operations visit the selector first and then each
 * arm in list order, so expression collection, matching, updating, sorting and statement searches
 * reach into every arm. emit writes the header, then the bytecode listing, then the arms inside
 * braces, or a bare semicolon when there are no arms. Body flattens the bodies of all arms into
 * one list.
 */
namespace TorvaDor.Java.Decompiler.Node.Statement
{
	using System.Collections;
	using CLabeltable = TorvaDor.Java.Collections.CLabeltable;
	using CExpression = TorvaDor.Java.Decompiler.Node.Expression.CExpression;
	using CJavaWriter = TorvaDor.Java.IO.CJavaWriter;
	public class CSwitchStatement : CStatement, IBlockStatement
	{
		//
		// member variable declare
		//
		private CLabeltable _label_tbl;
		/// <summary>
		/// Holds the arms in order. setCaseList stores the caller's list itself, so later changes
		/// to that list show up here.
		/// </summary>
		private ArrayList _case_list;
		private IStatement _parent;

		//
		// constructor & destructor
		//
		public CSwitchStatement(CLabeltable label_tbl, CExpression condition) : base(condition)
		{
			_label_tbl = label_tbl;
		}
		public CSwitchStatement(CStatement parent) : base(parent)
		{
			_label_tbl = null;
		}
		public CSwitchStatement() : base()
		{
			_label_tbl = null;
		}

		//
		// public functions
		//
		public override object Clone()
		{
			CSwitchStatement clone = new CSwitchStatement();
			clone.set(this);
			// The label table is shared by reference, while each arm is cloned so the copy's arms
			// are independent.
			clone._label_tbl = _label_tbl;
			if (_case_list != null)
			{
				IEnumerator it = _case_list.GetEnumerator();
				ArrayList case_list = new ArrayList();
				if (it.MoveNext())
				{
					do
					{
						case_list.Add(((CStatement)it.Current).Clone());
					} while (it.MoveNext());
				}
				clone._case_list = case_list;
			}
			return clone;

		}

		public override void emit(CJavaWriter jw)
		{
			jw.WriteTab();
			jw.Write(CJavaSymbol.IDS_Switch);
			jw.Write("(");
			_expression.emit(jw);
			jw.Write(")");
			// A switch with arms is written as header, bytecodes, "{", arms, "}". One without arms
			// is written as "switch(x);" followed by its bytecodes.
			if (_case_list != null && _case_list.Count != 0)
			{
				jw.WriteLine("");
				base.writeCode(jw);
				jw.WriteTab();
				jw.WriteLine("{");
				IEnumerator it = _case_list.GetEnumerator();
				if (it.MoveNext())
				{
					do
					{
						((CStatement)it.Current).emit(jw);
					} while (it.MoveNext());
				}
				jw.WriteTab();
				jw.WriteLine("}");
			}
			else
			{
				jw.WriteLine(";");
				base.writeCode(jw);
			}
		}

		public override int getIdentifier()
		{
			return (int)eID.eSwitch;
		}

		public override void setExpression(ArrayList expr_list, int added_expr_id)
		{
			_expression.setExpression(expr_list, added_expr_id);
			if (_case_list != null)
			{
				for (int i = 0; i < _case_list.Count; i++)
				{
					(_case_list[i] as CStatement).setExpression(expr_list, added_expr_id);
				}
			}
		}

		[return : System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
		public override bool contain(CExpression expr)
		{
			// A match in the switch expression itself or inside any case returns true.
			if (_expression.contain(expr))
			{
				return true;
			}
			if (_case_list != null)
			{
				for (int i = 0; i < _case_list.Count; i++)
				{
					if (((CStatement)_case_list[i]).contain(expr))
					{
						return true;
					}
				}
			}
			return false;
		}
		public override void update(CExpression expr, CExpression update_expr)
		{
			bool truth = true;

			if (_expression.equal(expr) == truth)
			{
				_expression = (CExpression)update_expr.Clone();
			}
			else
			{
				_expression.update(expr, update_expr);
			}
			// The arms are always updated, even when the selector itself was just replaced.
			if (_case_list != null)
			{
				for (int i = 0; i < _case_list.Count; i++)
				{
					((CStatement)_case_list[i]).update(expr, update_expr);
				}
			}
		}

		public override void sort_code()
		{
			base.sort_code();
			if (_case_list != null)
			{
				// Every arm must be a CDefaultStatement or a subclass, or the cast throws.
				for (int i = 0; i < _case_list.Count; i++)
				{
					((CDefaultStatement)_case_list[i]).sort_code();
				}
			}
		}

		public override CExpression Expression
		{
			set
			{
				_expression = value;
			}
		}

		public override void setStatement(ArrayList stmt_list, int collect_stmt_id)
		{
			bool truth = true;

			if (_case_list != null)
			{
				for (int i = 0; i < _case_list.Count; i++)
				{
					CDefaultStatement def_stmt = (CDefaultStatement)_case_list[i];
					// A matching arm is collected whole and not searched further; a non-matching
					// arm is searched for nested matches.
					if (def_stmt.isIdentifierOf(collect_stmt_id) == truth)
					{
						stmt_list.Add(def_stmt);
					}
					else
					{
						def_stmt.setStatement(stmt_list, collect_stmt_id);
					}
				}
			}
		}

		[return : System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
		public virtual bool contains(int stmt_id)
		{
			bool truth = true;

			if (isIdentifierOf(stmt_id) == truth)
			{
				return true;
			}
			if (_case_list != null)
			{
				var it = _case_list.GetEnumerator();
				if (it.MoveNext())
				{
					while (true)
					{
						CDefaultStatement def_stmt = (CDefaultStatement)it.Current;
						// Stops at the first arm that contains stmt_id and returns true; an empty
						// or null arm list gives false.
						if (def_stmt.contains(stmt_id) != truth)
						{
							if (it.MoveNext())
							{
								continue;
							}
							return false;
						}
						else
						{
							break;
						}
					}
					return true;
				}
			}
			return false;
		}

		[return : System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
		public override bool lastStatementIs(int bit_kind)
		{
			if (_case_list != null)
			{
				var it = _case_list.GetEnumerator();
				if (it.MoveNext())
				{
					while (true)
					{
						CDefaultStatement def_stmt = (CDefaultStatement)it.Current;
						// True only when the last statement of every arm is of bit_kind, e.g. arms
						// answering true then false give false. An empty list gives true and a
						// null list gives false.
						if (def_stmt.lastStatementIs(bit_kind))
						{
							if (it.MoveNext())
							{
								continue;
							}
							else
							{
								return true;
							}
						}
						else
						{
							break;
						}
					}
					return false;
				}
				return true;
			}
			return false;
		}

		public virtual IStatement Parent
		{
			get
			{
				return _parent;
			}
			set
			{
				_parent = value;
			}
		}

		public virtual ArrayList Body
		{
			set
			{
			}
			get
			{
				if (_case_list != null)
				{
					var it = _case_list.GetEnumerator();
					ArrayList statements = new ArrayList();
					if (it.MoveNext())
					{
						do
						{
							// Arms with no body are skipped; the other bodies are appended in arm
							// order.
							ArrayList case_body = ((CDefaultStatement)it.Current).Body;
							if (case_body != null)
							{
								statements.InsertRange(statements.Count, case_body);
							}
						} while (it.MoveNext());
					}
					return statements;
				}
				return null;
			}
		}

		public CLabeltable getLabelTable()
		{
			return _label_tbl;
		}
		public ArrayList getCaseList()
		{
			return _case_list;
		}

		/*
			set functions
		*/
		public void setLabelTable(CLabeltable label_tbl)
		{
			_label_tbl = label_tbl;
		}
		public void setCaseList(ArrayList case_list)
		{
			_case_list = case_list;
		}
	}
}
