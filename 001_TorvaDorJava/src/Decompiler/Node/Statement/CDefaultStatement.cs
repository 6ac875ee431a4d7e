/*
 * Represents the default arm of a switch and is the base of CCaseStatement. It owns a block of
 * statements and forwards expression collection, matching, updating, sorting and statement
 * searches to that block. When a block comes in through the first constructor or the Block setter,
 * its WriteBrace flag is set by whether it contains a declaration statement. emit indents the
 * block one extra level only when that flag is true. Members check for a null block before using
 * it.
 */
namespace TorvaDor.Java.Decompiler.Node.Statement
{
	using System.Collections;
	using CExpression = TorvaDor.Java.Decompiler.Node.Expression.CExpression;
	using CJavaWriter = TorvaDor.Java.IO.CJavaWriter;
	public class CDefaultStatement : CStatement, IBlockStatement
	{
		protected CBlockStatement _block;
		protected IStatement _parent;

		//
		// constructor & destructor
		//
		public CDefaultStatement(CBlockStatement block)
		{
			bool truth = true;

			_block = block;

			if (block != null)
			{
				if (block.contains((int)eID.eDeclare) == truth)
				{
					block.WriteBrace = true;
				}
				else
				{
					block.WriteBrace = false;
				}
			}
		}

		/// <summary>
		/// This constructor leaves _block null, so every member checks for null
		/// first.
		/// </summary>
		public CDefaultStatement(CStatement parent) : base(parent)
		{
		}
		public CDefaultStatement() : base()
		{
			// Starting with an empty block matters for Clone: set replaces this block only when
			// the source has one.
			_block = new CBlockStatement();
		}

		//
		// public functions
		//
		public override object Clone()
		{
			CDefaultStatement clone = new CDefaultStatement();
			clone.set(this);
			return clone;
		}

		public override int getIdentifier()
		{
			return (int)eID.eSwitchDefault;
		}

		public override void set(CStatement stmt)
		{
			// The argument must be a CDefaultStatement or a subclass, or the cast throws; the copy
			// gets its own clone of the source block.
			CDefaultStatement src_stmt = (CDefaultStatement)(object)stmt;
			base.set(src_stmt);

			CBlockStatement src_block = src_stmt._block;
			if (src_block != null)
			{
				_block = src_block.Clone() as CBlockStatement;
			}
		}

		public override void emit(CJavaWriter jw)
		{
			bool truth = true;

			jw.WriteTab();
			jw.WriteLine(CJavaSymbol.IDS_Default + ": ");
			if (_block != null)
			{
				int tmp = jw.Tab;
				if (_block.WriteBrace == truth)
				{
					jw.Tab++;
				}

				_block.emit(jw);

				jw.Tab = tmp;
			}
		}

		public override void setExpression(ArrayList expr_list, int added_expr_id)
		{
			if (_block != null)
			{
				_block.setExpression(expr_list, added_expr_id);
			}
		}

		[return : System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
		public override bool contain(CExpression expr)
		{
			if (_block != null)
			{
				bool found = false;

				found = _block.contain(expr);

				return found;
			}
			return false;
		}
		public override void update(CExpression expr, CExpression update_expr)
		{
			if (_block != null)
			{
				_block.update(expr, update_expr);
			}
		}

		/// <summary>
		/// Does nothing when _block is null; CCaseStatement overrides this with a null check.
		/// </summary>
		public override void sort_code()
		{
			if (_block != null)
			{
				_block.sort_code();
			}
		}

		public override void setStatement(ArrayList stmt_list, int collect_stmt_id)
		{
			if (_block != null)
			{
				_block.setStatement(stmt_list, collect_stmt_id);
			}
		}

		[return : System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
		public virtual bool contains(int stmt_id)
		{
			bool conds = true;

			bool found = false;

			// Returns true when this node itself matches stmt_id, before searching the block.
			if (isIdentifierOf(stmt_id) == conds)
			{
				return true;
			}
			if (_block != null)
			{
				found = _block.contains(stmt_id);

				return found;
			}
			return false;
		}

		[return : System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
		public override bool lastStatementIs(int bit_kind)
		{
			// Mirrors the block's answer; with no block the result is false.
			if (_block != null)
			{
				bool cond = false;

				cond = _block.lastStatementIs(bit_kind);

				return cond;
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
				// A block created here from the list does not get its WriteBrace flag computed,
				// unlike blocks passed to the constructor or to Block.
				if (_block != null)
				{
					_block.Body = value;
				}
				else
				{
					_block = new CBlockStatement(value);
				}
			}
			get
			{
				return _block != null ? _block.Body : null;
			}
		}

		public virtual CBlockStatement Block
		{
			set
			{
				bool truth = true;

				if (value != null)
				{
					if (value.contains((int)eID.eDeclare) == truth)
					{
						value.WriteBrace = true;
					}
					else
					{
						value.WriteBrace = false;
					}
				}
				_block = value;
			}
			get
			{
				return _block;
			}
		}
	}
}
