/*
 * Models a Java try statement as one try part, an ordered list of catch parts and an optional
 * finally part. Each tree operation is passed to those parts in source order: try, then the
 * catches, then finally. Emitting, expression replacement, sorting and statement collection visit
 * every part, while the search methods stop at the first part that matches. A new instance starts
 * with an empty try, no catches and an empty finally, so the finally part takes part in output
 * unless it is set to null or flagged as deleted.
 */
using TorvaDor.Java.IO;
using TorvaDor.Control.Flow;
using TorvaDor.Java.Decompiler.Node.Expression;
using System.Collections;
namespace TorvaDor.Java.Decompiler.Node.Statement
{
	public class CExceptionStatement : CStatement, IBlockStatement
	{
		public CExceptionStatement()
		{
			_try_stmt = new CTryStatement();
			_catch_stmts = new ArrayList();
			_finally_stmt = new CFinallyStatement();
		}
		/// <summary>
		/// Makes a deep copy: try, each catch and the finally are cloned, so edits to the clone
		/// leave this tree untouched. The clone's Parent is left unset.
		/// </summary>
		public override object Clone() {
			CExceptionStatement clone = new CExceptionStatement();
			clone.set(this);
			clone._try_stmt = (CTryStatement)_try_stmt.Clone();
			if(null != _finally_stmt) {
				clone._finally_stmt = (CFinallyStatement)_finally_stmt.Clone();
			}
			IEnumerator e = _catch_stmts.GetEnumerator();
			ArrayList c_list = new ArrayList();
			// The do-while body runs only after a successful first MoveNext, so an empty catch
			// list gives an empty copy.
			if(e.MoveNext()) do {
				c_list.Add(((CCatchStatement)e.Current).Clone());
			} while(e.MoveNext());
			clone._catch_stmts = c_list;
			return clone;
		}
		public override void emit(CJavaWriter jw)
		{
			_try_stmt.emit(jw);
			for(int i = 0; i < _catch_stmts.Count; ++i) {
				((CCatchStatement)_catch_stmts[i]).emit(jw);
			}
			if(null != _finally_stmt) {
				_finally_stmt.emit(jw);
			}
		}
		public override int getIdentifier() {
			return (int)eID.eException;
		}
		public override void setExpression(ArrayList expr_list, int added_expr_id)
		{
			_try_stmt.setExpression(expr_list, added_expr_id);
			IEnumerator e = _catch_stmts.GetEnumerator();
			if(e.MoveNext()) do {
				((CCatchStatement)e.Current).setExpression(expr_list, added_expr_id);
			} while(e.MoveNext());
			if(null != _finally_stmt) {
				_finally_stmt.setExpression(expr_list, added_expr_id);
			}
		}
		public override bool contain(CExpression expr) {
			
			// The first part that contains expr ends the search.
			if(_try_stmt.contain(expr) == true) {
				return true;
			}
			IEnumerator e = _catch_stmts.GetEnumerator();
			if(e.MoveNext()) do {
				if(((CCatchStatement)e.Current).contain(expr) == true) {
					return true;
				}
			} while(e.MoveNext());
			if(null != _finally_stmt) {
				if(_finally_stmt.contain(expr) == true) {
					return true;
				}
			}
			return false;
		}
		public override void update(CExpression expr, CExpression update_expr)
		{
			_try_stmt.update(expr, update_expr);
			for(int i = 0; i < _catch_stmts.Count; ++i) {
				((CCatchStatement)_catch_stmts[i]).update(expr, update_expr);
			}
			if(null != _finally_stmt) {
				_finally_stmt.update(expr, update_expr);
			}
		}
		public override void sort_code()
		{
			if(null != _try_stmt) {
				_try_stmt.sort_code();
			}
			if(null != _catch_stmts) {
				IEnumerator e = _catch_stmts.GetEnumerator();
				if(e.MoveNext()) do {
					((CCatchStatement)e.Current).sort_code();
				} while(e.MoveNext());
			}
			if(null != _finally_stmt) {
				_finally_stmt.sort_code();
			}
		}
		public override void setStatement(ArrayList stmt_list, int collect_stmt_id)
		{
			// A part whose identifier matches is added itself and not searched further, so matches
			// nested inside it are not gathered; any other part is searched recursively. For
			// example, collecting catch statements adds each direct catch once, without the
			// catches inside its body.
			if(true == _try_stmt.isIdentifierOf(collect_stmt_id)) {
				stmt_list.Add(_try_stmt);
			} else {
				_try_stmt.setStatement(stmt_list, collect_stmt_id);
			}
			IEnumerator e = _catch_stmts.GetEnumerator();
			if(e.MoveNext()) do {
				CCatchStatement c_stmt = (CCatchStatement)e.Current;
				if(true == c_stmt.isIdentifierOf(collect_stmt_id)) {
					stmt_list.Add(c_stmt);
				} else {
					c_stmt.setStatement(stmt_list, collect_stmt_id);
				}
			} while(e.MoveNext());
			if(null != _finally_stmt) {
				if(true == _finally_stmt.isIdentifierOf(collect_stmt_id)) {
					stmt_list.Add(_finally_stmt);
				} else {
					_finally_stmt.setStatement(stmt_list, collect_stmt_id);
				}
			}
		}
		/// <summary>
		/// True when this statement or any of its parts has the given identifier. Parts are checked
		/// in try, catch, finally order, and the first hit ends the search.
		/// </summary>
		public virtual bool contains(int stmt_id)
		{
			if(true == this.isIdentifierOf(stmt_id)) {
				return true;
			}
			if(null != _try_stmt) {
				if(true == _try_stmt.contains(stmt_id)) {
					return true;
				}
			}
			IEnumerator e = _catch_stmts.GetEnumerator();
			if(e.MoveNext()) do {
				if(true == ((CCatchStatement)e.Current).contains(stmt_id)) {
					return true;
				}
			} while(e.MoveNext());
			if(null != _finally_stmt) {
				if(true == _finally_stmt.contains(stmt_id)) {
					return true;
				}
			}
			return false;
		}
		/// <summary>
		/// True when any one of the parts ends with a statement of the given kind, not only when
		/// all of them do.
		/// </summary>
		public override bool lastStatementIs(int bit_kind)
		{
			if(null != _try_stmt) {
				if(true == _try_stmt.lastStatementIs(bit_kind)) {
					return true;
				}
			}
			IEnumerator e = _catch_stmts.GetEnumerator();
			if(e.MoveNext()) do {
				if(true == ((CCatchStatement)e.Current).lastStatementIs(bit_kind)) {
					return true;
				}
			} while(e.MoveNext());
			if(null != _finally_stmt) {
				if(true == _finally_stmt.lastStatementIs(bit_kind)) {
					return true;
				}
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
			get {
				return null;
			}
			set {}
		}
		public void setTryStatement(CTryStatement try_stmt)
		{
			_try_stmt = try_stmt;
		}
		public void setCatchStatement(ArrayList catch_stmts)
		{
			_catch_stmts = catch_stmts;
		}
		public void setFinallyStatement(CFinallyStatement finally_stmt)
		{
			_finally_stmt = finally_stmt;
		}
		public CTryStatement getTryStatement()
		{
			return _try_stmt;
		}
		public ArrayList getCatchStatement()
		{
			return _catch_stmts;
		}
		public CFinallyStatement getFinallyStatement()
		{
			return _finally_stmt;
		}
		private CTryStatement		_try_stmt;
		private ArrayList			_catch_stmts;
		private CFinallyStatement	_finally_stmt;
		private IStatement			_parent;
	}
}
