/*
 * Models a Java synchronized statement made of the lock expression stored through the base class,
 * an optional body block, and public catch and finally parts that follow it. Operations visit the
 * expression, then the block, then each catch, then the finally, and skip parts that are null. The
 * search methods contains and lastStatementIs look only at this statement and its block, while
 * contain also looks at the catches and the finally.
 */
using TorvaDor.Control.Flow;
using TorvaDor.Java.IO;
using TorvaDor.Java.Decompiler.Node.Expression;
using System.Collections;
namespace TorvaDor.Java.Decompiler.Node.Statement
{
	public class CSynchronizedStatement : CStatement, IBlockStatement
	{
		public CSynchronizedStatement(CExpression synchronized_expr) : base(synchronized_expr)
		{
			_block = null;
		}
		public CSynchronizedStatement(CStatement parent) : base(parent)
		{
			_block = null;
		}
		/// <summary>
		/// There is no body block until Body or Block sets one, and each method that uses it checks
		/// for null.
		/// </summary>
		public CSynchronizedStatement()
		{
			_block = null;
		}
		public override object Clone() {
			CSynchronizedStatement clone = new CSynchronizedStatement();
			clone.set(this);
			if(null != _block) {
				clone._block = _block.Clone() as CBlockStatement;
			}
			if(null != _catch_stmts) {
				IEnumerator e = _catch_stmts.GetEnumerator();
				ArrayList c_list = new ArrayList();
				if(e.MoveNext()) do {
					c_list.Add(((CCatchStatement)e.Current).Clone());
				} while(e.MoveNext());
				clone._catch_stmts = c_list;
			}
			if(null != _finally_stmt) {
				clone._finally_stmt = _finally_stmt.Clone() as CFinallyStatement;
			}
			return clone;
		}
		public override int getIdentifier() {
			return (int)eID.eSynchronized;
		}
		public override void setExpression(ArrayList expr_list, int added_expr_id)
		{
			// The lock expression must be set before this runs, because it is used without a null
			// check.
			_expression.setExpression(expr_list, added_expr_id);
			if(null != _block) {
				_block.setExpression(expr_list, added_expr_id);
			}
			if(null != _catch_stmts) {
				for(int i = 0; i < _catch_stmts.Count; ++i) {
					((CStatement)_catch_stmts[i]).setExpression(expr_list, added_expr_id);
				}
			}
			if(null != _finally_stmt) {
				_finally_stmt.setExpression(expr_list, added_expr_id);
			}
		}
		public override bool contain(CExpression expr) {
			if(_expression.contain(expr) == true) {
				return true;
			}
			if(null != _block) {
				if(_block.contain(expr) == true) {
					return true;
				}
			}
			if(null != _catch_stmts) {
				for(int i = 0; i < _catch_stmts.Count; ++i) {
					if(((CStatement)_catch_stmts[i]).contain(expr) == true) {
						return true;
					}
				}
			}
			if(null != _finally_stmt) {
				return _finally_stmt.contain(expr);
			}
			return false;
		}
		public override void update(CExpression expr, CExpression update_expr)
		{
			// If the lock expression is the one being replaced, it is swapped for update_expr;
			// otherwise the replacement is searched for inside it. The block, catches and finally
			// are updated in either case.
			if(_expression.equal(expr) == true) {
				_expression = (CExpression)update_expr;
			} else {
				_expression.update(expr, update_expr);
			}
			if(null != _block) {
				_block.update(expr, update_expr);
			}
			if(null != _catch_stmts) {
				for(int i = 0; i < _catch_stmts.Count; ++i) {
					((CStatement)_catch_stmts[i]).update(expr, update_expr);
				}
			}
			if(null != _finally_stmt) {
				_finally_stmt.update(expr, update_expr);
			}
		}
		public override void emit(CJavaWriter jw)
		{
			jw.WriteTab();
			jw.Write(CJavaSymbol.IDS_Synchronized);
			jw.Write("(");
			_expression.emit(jw);
			jw.Write(")");
			// With a non-empty block, the header ends its line and the block follows. With no
			// block, or a block whose Count is 0, the header is closed with a semicolon; a Count
			// of 3, for example, prints the block.
			if(null != _block
			&& _block.Count > 0
			) {
				jw.WriteLine("");
				writeCode(jw);
				_block.emit(jw);
			} else {
				jw.WriteLine(";");
				writeCode(jw);
			}
			if(null != _catch_stmts) {
				for(int i = 0; i < _catch_stmts.Count; ++i) {
					((CStatement)_catch_stmts[i]).emit(jw);
				}
			}
			if(null != _finally_stmt) {
				_finally_stmt.emit(jw);
			}
		}
		public override void sort_code()
		{
			// Base sorting runs first, then each part in turn.
			base.sort_code();
			if(null != _block) {
				_block.sort_code();
			}
			if(null != _catch_stmts) {
				for(int i = 0; i < _catch_stmts.Count; ++i) {
					((CStatement)_catch_stmts[i]).sort_code();
				}
			}
			if(null != _finally_stmt) {
				_finally_stmt.sort_code();
			}
		}
		public override void setStatement(ArrayList stmt_list, int collect_stmt_id)
		{
			// The block is always searched and never added itself. Each catch and the finally are
			// added when their identifier matches and are searched otherwise.
			if(null != _block) {
				_block.setStatement(stmt_list, collect_stmt_id);
			}
			if(null != _catch_stmts) {
				for(int i = 0; i < _catch_stmts.Count; ++i) {
					CCatchStatement c_stmt = (CCatchStatement)_catch_stmts[i];
					if(true == c_stmt.isIdentifierOf(collect_stmt_id)) {
						stmt_list.Add(c_stmt);
					} else {
						c_stmt.setStatement(stmt_list, collect_stmt_id);
					}
				}
			}
			if(null != _finally_stmt) {
				if(true == _finally_stmt.isIdentifierOf(collect_stmt_id)) {
					stmt_list.Add(_finally_stmt);
				} else {
					_finally_stmt.setStatement(stmt_list, collect_stmt_id);
				}
			}
		}
		public virtual bool contains(int stmt_id)
		{
			if(true == this.isIdentifierOf(stmt_id)) {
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
		public override CExpression Expression
		{
			// Replaces the lock expression without touching the block or the handlers.
			set {
				_expression = value;
			}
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
		/// <summary>
		/// Public fields are set from outside; Clone copies the catches and the finally.
		/// </summary>
		public ArrayList		_catch_stmts;
		public CFinallyStatement	_finally_stmt;
	}
}
