using System;
using System.Collections;
using System.Runtime.InteropServices;
using TorvaDor.Java.IO;
using TorvaDor.Java.Decompiler.Node;
using TorvaDor.Java.Decompiler.Node.Expression;

using TorvaDor.IO;

namespace TorvaDor.Java.Decompiler.Node.Statement
{
	public class CWhileStatement : CConditionStatement, IBlockStatement
	{
		private CBlockStatement _block;
		private IStatement	_parent;
		/**
		 * Constructer
		 */
		public CWhileStatement(CConditionStatement parent) : base(parent)
		{
		}
		/**
		 * Constructer
		 */
		public CWhileStatement() : base() {}
		/**
		 * Clone this Class
		 * @return cloned object
		 */
		public override Object Clone()
		{
			// The body is cloned through the Block setter; _parent is not copied.
			CWhileStatement new_statement = new CWhileStatement();
			new_statement.set(this);
			CBlockStatement	block = _block;
			if (block != null) {
				new_statement.Block = (CBlockStatement)(block.Clone());
			}
			return new_statement;
		}
		public override void emit(CJavaWriter jw)
		{
			if (CJavaDecompilerOption.outByteInfoOf((int)CJavaDecompilerOption.BitOut.BIT_BYTECODE) == 0) {
				_emit(jw);
			}
			else {
				_emitJavaAndCode(jw);
			}
		}
		public override Int32 getIdentifier() {
			return (int)eID.eWhile;
		}
		public override void setExpression(ArrayList expr_list, Int32 added_expr_id) {
			// Passes the call to the condition first, then to the body block if one exists.
			_expression.setExpression(expr_list, added_expr_id);

			CBlockStatement	block = _block;
			if (block != null) {
				block.setExpression(expr_list, added_expr_id);
			}

		}
		[return: MarshalAs(UnmanagedType.U1)]
		public override Boolean contain(CExpression expr) {
			Boolean true_object = true;
			if (_expression.contain(expr)==true_object) {
				return true;
			}
			CBlockStatement	block = _block;
			if (block != null) {
				return block.contain(expr);
			}
			return false;
		}
		public override void update(CExpression expr, CExpression update_expr) {
			Boolean true_object = true;
			// When the whole condition equals expr, it is replaced by a clone of update_expr. The
			// cast throws InvalidCastException unless that clone is a CConditionExpression.
			// Otherwise the update recurses into the condition.
			if (_expression.equal(expr)==true_object) {
				_expression = (CConditionExpression)update_expr.Clone();
			}
			else {
				_expression.update(expr, update_expr);
			}

			CBlockStatement	block = _block;
			if (block != null) {
				block.update(expr, update_expr);
			}
		}
		public override void sort_code() {
			base.sort_code();
			CBlockStatement	block = _block;
			if (block != null) {
				block.sort_code();
			}
		}
		public override void setStatement(ArrayList stmt_list, Int32 collect_stmt_id)
		{
			Boolean true_object = true;
			// A matching loop is added and its body is not searched. So when collecting eWhile,
			// only the outer loop of two nested while loops is returned.
			if (this.isIdentifierOf(collect_stmt_id) == true_object) {
				stmt_list.Add(this);
			}
			else {
				CBlockStatement	block = _block;
				if (block != null) {
					block.setStatement(stmt_list, collect_stmt_id);
				}
			}
		}
		[return: MarshalAs(UnmanagedType.U1)]
		public virtual Boolean contains(Int32 stmt_id) {
			Boolean true_object = true;
			if (this.isIdentifierOf(stmt_id) == true_object) {
				return true;
			}
			CBlockStatement	block = _block;
			// When a block exists, its answer is final.
			if (block != null) {
				return block.contains(stmt_id);
			}
			return false;
		}
		[return: MarshalAs(UnmanagedType.U1)]
		public override Boolean lastStatementIs(Int32 bit_kind) {
			return false;
		}
		public virtual IStatement Parent {
			get { return _parent; }
			set { _parent = value; }
		}
		public virtual ArrayList Body {
			// Replaces the statements of an existing block; with no block, a new one is built from
			// the list.
			set {
				CBlockStatement is_null = _block;
				if (is_null != null) {
					is_null.Body = value;
				}
				else {
					_block = new CBlockStatement(value);
				}
			}
			get {
				CBlockStatement	block = _block;
				// Returns null when there is no block.
				return (block==null)?null:block.Body;
			}
		}
		public virtual CBlockStatement Block {
			get { return _block; }
			set { _block = value; }
		}

		void _emit(CJavaWriter jw) {
			jw.TabbedWrite(CJavaSymbol.IDS_While);
			jw.Write("(");
			_expression.emit(jw);
			jw.Write(")");

			CBlockStatement	block = _block;
			if (block != null) {
				// Disabled statements are not counted. With no live statement the loop is written
				// as "while(cond);", with one it has no braces, and with more it is braced.
				switch (block.CountWithoutDisable) {
				case 0:
					jw.WriteLine(";");
					break;
				case 1:
					jw.WriteLine("");
					_block.WriteBrace = false;
					_block.emit(jw);
					break;
				default:
					jw.WriteLine("");
					_block.WriteBrace = true;
					_block.emit(jw);
					break;
				}
			}
			else {
				// A missing block is written like an empty one.
				jw.WriteLine(";");
			}
		}
		/// <summary>
		/// Follows the same layout as _emit, with writeCode output after the header line in every
		/// case.
		/// </summary>
		void _emitJavaAndCode(CJavaWriter jw) {
			jw.TabbedWrite(CJavaSymbol.IDS_While);
			jw.Write("(");
			_expression.emit(jw);
			jw.Write(")");

			CBlockStatement	block = _block;
			if (block != null) {
				switch (block.CountWithoutDisable) {
				case 0:
					jw.WriteLine(";");
					writeCode(jw);
					break;
				case 1:
					jw.WriteLine("");
					writeCode(jw);
					_block.WriteBrace = false;
					_block.emit(jw);
					break;
				default:
					jw.WriteLine("");
					writeCode(jw);
					_block.WriteBrace = true;
					_block.emit(jw);
					break;
				}
			}
			else {
				jw.WriteLine(";");
				writeCode(jw);
			}
		}
	}

	public class CDoWhileStatement : CConditionStatement, IBlockStatement
	{
		private CBlockStatement _block;
		private IStatement	_parent;
		/**
		 * Constructer
		 */
		public CDoWhileStatement(CConditionStatement parent) : base(parent)
		{
		}
		/**
		 * Constructer
		 */
		public CDoWhileStatement() : base() {}
		/**
		 * Clone this Class
		 * @return cloned object
		 */
		public override Object Clone()
		{
			CDoWhileStatement new_statement = new CDoWhileStatement();
			new_statement.set(this);
			CBlockStatement	block = _block;
			if (block !=  null) {
				// Uses "as" for the cast, so a block clone that is not a CBlockStatement leaves
				// the copy without a body.
				new_statement._block = block.Clone() as CBlockStatement;
			}
			return new_statement;
		}
		public override void emit(CJavaWriter jw)
		{
			// The Java text is written only when the node is not disabled, and is either not
			// read-only or BIT_SYNTHETIC is on. writeCode runs in every case.
			if ( ((_bit_status&IBID_DisableDecompile) == 0) && (((_bit_status&IBID_ReadOnly) == 0) || (CJavaDecompilerOption.outByteInfoOf((int)CJavaDecompilerOption.BitOut.BIT_SYNTHETIC) != 0)) ) {
				jw.WriteTab();
				jw.WriteLine(CJavaSymbol.IDS_Do);
				// A single-statement body goes without braces and the while line needs its own
				// indent; a braced body, also the empty one that stands for a missing body, leaves
				// the writer mid-line for the while to follow the closing brace.
				CBlockStatement	block = (_block != null)? _block: new CBlockStatement();
				if (block.CountWithoutDisable != 1) {
					block.WriteBrace = true;
					block.emitBody(jw);
				}
				else {
					block.WriteBrace = false;
					block.emit(jw);
					jw.WriteTab();
				}
				jw.Write(CJavaSymbol.IDS_While);
				jw.Write("(");
				CExpression	expr = _expression;
				// A null condition still produces "while();".
				if (expr != null) {
					expr.emit(jw);
				}
				jw.Write(")");
				jw.WriteLine(";");
			}
			writeCode(jw);
		}
		public override Int32 getIdentifier() {
			return (int)eID.eDoWhile;
		}
		public override void setExpression(ArrayList expr_list, Int32 added_expr_id) {
			_expression.setExpression(expr_list, added_expr_id);

			CBlockStatement	block = _block;
			if (block != null) {
				block.setExpression(expr_list, added_expr_id);
			}
		}
		[return: MarshalAs(UnmanagedType.U1)]
		public override Boolean contain(CExpression expr) {
			Boolean true_object = true;
			if (_expression.contain(expr)==true_object) {
				return true;
			}
			CBlockStatement	block = _block;
			if (block != null) {
				return block.contain(expr);
			}
			return false;
		}
		public override void update(CExpression expr, CExpression update_expr) {
			// The base class updates the condition, and the body block is updated after it.
			base.update(expr, update_expr);
			CBlockStatement	block = _block;
			if (block != null) {
				block.update(expr, update_expr);
			}
		}
		public override void sort_code() {
			base.sort_code();
			CBlockStatement	block = _block;
			if (block != null) {
				block.sort_code();
			}
		}
		public override void setStatement(ArrayList stmt_list, Int32 collect_stmt_id)
		{
			// Unlike CWhileStatement, this loop never adds itself even when collect_stmt_id
			// matches; only its body is searched.
			CBlockStatement	block = _block;
			if (block != null) {
				block.setStatement(stmt_list, collect_stmt_id);
			}
		}
		[return: MarshalAs(UnmanagedType.U1)]
		public virtual Boolean contains(Int32 stmt_id) {
			Boolean true_object = true;
			if (this.isIdentifierOf(stmt_id) == true_object) {
				return true;
			}
			CBlockStatement	block = _block;
			if (block != null) {
				return block.contains(stmt_id);
			}
			return false;
		}
		[return: MarshalAs(UnmanagedType.U1)]
		public override Boolean lastStatementIs(Int32 bit_kind) {
			// Always false, so a do-while never counts as ending with any statement kind.
			return false;
		}
		public virtual IStatement Parent {
			get { return _parent; }
			set { _parent = value; }
		}
		public virtual ArrayList Body {
			// Replaces the statements of an existing block; with no block, a new one is built from
			// the list.
			set {
				CBlockStatement is_null = _block;
				if (is_null != null) {
					is_null.Body = value;
				}
				else {
					_block = new CBlockStatement(value);
				}
			}
			get {
				CBlockStatement	block = _block;
				return (block==null)?null:block.Body;
			}
		}
		public virtual CBlockStatement Block {
			get { return _block; }
			set { _block = value; }
		}
	}
}
