/*
 * Represents the finally part of a try statement: a block of statements plus an optional list of
 * default handlers, which are catch statements kept with the finally. The DELETE status bit and
 * each handler's finally-catch flag decide what is emitted, so a deleted finally can still print
 * its handlers or a non-empty body. Expression and statement operations are passed to the block
 * and then to every handler.
 */
using TorvaDor.Java.IO;
using TorvaDor.Control.Flow;
using TorvaDor.Java.Decompiler.Node.Expression;
using System;
using System.Collections;
namespace TorvaDor.Java.Decompiler.Node.Statement
{
	public class CFinallyStatement : CStatement, IBlockStatement
	{
		public CFinallyStatement(CBlockStatement block)
		{
			_block = block;
			// There is no handler list until setHandlerList supplies one, and the methods that
			// walk the list check for null.
			_default_handler_list = null;
		}
		public CFinallyStatement(CStatement parent) : base(parent)
		{
			_block = new CBlockStatement();
			_default_handler_list = null;
		}
		public CFinallyStatement()
		{
			_block = new CBlockStatement();
			_default_handler_list = null;
		}
		public override object Clone() {
			CFinallyStatement clone = new CFinallyStatement();
			clone.set(this);
			if(null != _block) {
				clone._block = (CBlockStatement)_block.Clone();
			}
			if(null != _default_handler_list) {
				IEnumerator e = _default_handler_list.GetEnumerator();
				ArrayList c_list = new ArrayList();
				if(e.MoveNext()) do {
					// Handlers are copied through ICloneable, so each element must implement it.
					c_list.Add(((ICloneable)e.Current).Clone());
				} while(e.MoveNext());
				clone._default_handler_list = c_list;
			}
			return clone;
		}
		public override void emit(CJavaWriter jw)
		{
			if(null != _default_handler_list) {
				for(int i = 0; i < _default_handler_list.Count; ++i) {
					// Handlers flagged as finally-catches are printed before the IDS_Finally line.
					CCatchStatement c_catch = (CCatchStatement)_default_handler_list[i];
					if(c_catch.isFinallyCatch() == true) {
						c_catch.emit(jw);
					}
				}
			}
			// A finally marked DELETE prints no header line.
			if( ( DELETE & _bit_status ) == 0 ) {
				jw.TabbedWriteLine(CJavaSymbol.IDS_Finally);
			}
			if(null != _default_handler_list) {
				for(int i = 0; i < _default_handler_list.Count; ++i) {
					CCatchStatement c_catch = (CCatchStatement)_default_handler_list[i];
					if(c_catch.isFinallyCatch() == false) {
						if(0 != CJavaDecompilerOption.outByteInfoOf((int)CJavaDecompilerOption.BitOut.BIT_BYTECODE)) {
							jw.WriteLine("/*");
							c_catch.emit(jw);
							jw.WriteLine("");
							jw.WriteLine("*/");
						}
					}
				}
			}
			// The block is printed when it holds any statements that are not disabled, even for a
			// deleted finally; a deleted finally with no such statements prints nothing more. For
			// example, DELETE set with one enabled statement gives the body without a header,
			// while DELETE clear with an empty block gives the header and the empty block.
			if(_block.CountWithoutDisable > 0) {
				_block.emit(jw);
			}
			else {
				if(( DELETE & _bit_status ) == 0) {
					_block.emit(jw);
				}
			}
		}
		public override int getIdentifier() {
			return (int)eID.eFinally;
		}
		public override void setExpression(ArrayList expr_list, int added_expr_id)
		{
			if(null != _block) {
				_block.setExpression(expr_list, added_expr_id);
			}
			if(null != _default_handler_list) {
				for(int i = 0; i < _default_handler_list.Count; ++i) {
					((CCatchStatement)_default_handler_list[i]).setExpression(expr_list, added_expr_id);
				}
			}
		}
		public override bool contain(CExpression expr) {
			if(null != _block) {
				return _block.contain(expr);
			}
			if(null != _default_handler_list) {
				for(int i = 0; i < _default_handler_list.Count; ++i) {
					bool b = ((CCatchStatement)_default_handler_list[i]).contain(expr);
					if(b == true) {
						return true;
					}
				}
			}
			return false;
		}
		public override void update(CExpression expr, CExpression update_expr)
		{
			if(null != _block) {
				_block.update(expr, update_expr);
			}
			if(null != _default_handler_list) {
				for(int i = 0; i < _default_handler_list.Count; ++i) {
					((CCatchStatement)_default_handler_list[i]).update(expr, update_expr);
				}
			}
		}
		public override void sort_code()
		{
			if(null != _block) {
				_block.sort_code();
			}
			if(null != _default_handler_list) {
				for(int i = 0; i < _default_handler_list.Count; ++i) {
					((CCatchStatement)_default_handler_list[i]).sort_code();
				}
			}
		}
		public override void setStatement(ArrayList stmt_list, int collect_stmt_id)
		{
			if(null != _block) {
				_block.setStatement(stmt_list, collect_stmt_id);
			}
			if(null != _default_handler_list) {
				for(int i = 0; i < _default_handler_list.Count; ++i) {
					((CCatchStatement)_default_handler_list[i]).setStatement(stmt_list, collect_stmt_id);
				}
			}
		}
		public virtual bool contains(int stmt_id)
		{
			if(this.isIdentifierOf(stmt_id) == true) {
				return true;
			}
			if(null != _block) {
				return _block.contains(stmt_id);
			}
			return false;
		}
		public override bool lastStatementIs(int bit_kind)
		{
			if(null != _block) {
				return _block.lastStatementIs(bit_kind);
			}
			return false;
		}
		public virtual IStatement Parent
		{
			get {
				return _parent;
			}
			set {
				_parent = value;
			}
		}
		public virtual ArrayList Body
		{
			// Replaces the body of the existing block, or wraps the list in a new block if there
			// is none.
			set {
				if(null != _block) {
					_block.Body = value;
				} else {
					_block = new CBlockStatement(value);
				}
			}
			get {
				if(null != _block) {
					return _block.Body;
				}
				return null;
			}
		}
		public ArrayList getDefaultHandlerList()
		{
			return _default_handler_list;
		}
		/// <summary>
		/// Stores the given list itself, so later changes to that list show up here.
		/// </summary>
		public void setHandlerList(ArrayList default_handler_list)
		{
			_default_handler_list = default_handler_list;
		}
		public virtual CBlockStatement Block
		{
			get {
				return _block;
			}
			set {
				_block = value;
			}
		}
		private CBlockStatement	_block;
		private IStatement		_parent;
		private ArrayList		_default_handler_list;
	}
}
