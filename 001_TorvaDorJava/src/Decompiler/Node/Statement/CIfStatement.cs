using System;
using System.Collections;
using TorvaDor.Java.IO;
using TorvaDor.Java.Decompiler.Node;
using TorvaDor.Java.Decompiler.Node.Expression;
using TorvaDor.IO;
using System.Runtime.InteropServices;

namespace TorvaDor.Java.Decompiler.Node.Statement
{
	public class CIfStatement : CConditionStatement, IBlockStatement
	{
		/// <summary>
		/// Set and read only through Parent; Clone does not copy it.
		/// </summary>
		private IStatement _parent;
		private CBlockStatement _then_block;
		private CBlockStatement _else_block;

		/**
		 * Constructer
		 */
		public CIfStatement(CConditionStatement parent)
			: base(parent)
		{
			if (parent == null) {
				throw (new ArgumentNullException());
			}
		}
		/**
		 * Constructer
		 */
		public CIfStatement() : base() {}
		/**
		 * Clone this Class
		 * @return cloned object
		 */
		public override Object Clone() 
		{
			// set copies the base state, and each block is then cloned in its own right, so the
			// copy never shares a block with this node; a null block stays null.
			CIfStatement new_statement = new CIfStatement(); 
			new_statement.set(this); 
			CBlockStatement old_block = _then_block;
			if (old_block != null) {
				new_statement._then_block = (CBlockStatement)(old_block.Clone());
			}
			old_block = _else_block;
			if (old_block != null) {
				new_statement._else_block = (CBlockStatement)(old_block.Clone());
			}
			return new_statement; 
		}
		/**
		 * get identifier of the class
		 * @return const value
		 */
		public override Int32 getIdentifier() 
		{
			// isIdentifierOf compares against this value, both in contains and in the else-if
			// check while emitting.
			return (int)eID.eIf;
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
		/// <summary>
		/// Passes the call to the condition first, then to whichever blocks exist.
		/// </summary>
		public override void setExpression(ArrayList expr_list, Int32 added_expr_id) {

			_expression.setExpression(expr_list, added_expr_id);

			CBlockStatement	old_block = _then_block;
			if (old_block != null) {
				old_block.setExpression(expr_list, added_expr_id);
			}
			old_block = _else_block;
			if (old_block != null) {
				old_block.setExpression(expr_list, added_expr_id);
			}
		}
		[return: MarshalAs(UnmanagedType.U1)]
		public override Boolean contain(CExpression expr) {
			Boolean true_object = true;
			if (_expression.contain(expr)==true_object) {
				return true;
			}
			CBlockStatement	old_block = _then_block;
			if ( (old_block!=null)&&( old_block.contain(expr)==true_object) ) {
				return true;
			}
			old_block = _else_block;
			if ( (old_block!=null)&&(old_block.contain(expr)==true_object) ) {
				return true;
			}
			return false;
		}
		public override void update(CExpression expr, CExpression update_expr) {
			base.update(expr, update_expr);

			CBlockStatement	old_block = _then_block;
			if (old_block != null) {
				old_block.update(expr, update_expr);
			}
			old_block = _else_block;
			if (old_block != null) {
				old_block.update(expr, update_expr);
			}
		}
		public override void sort_code() {
			base.sort_code();
			_then_block.sort_code();
			_else_block.sort_code();
		}
		/// <summary>
		/// Casts the condition to CConditionExpression, which throws InvalidCastException for any
		/// other expression type, reverses it, and swaps the two blocks.
		/// </summary>
		public void reverse() {
			((CConditionExpression)_expression).reverse();

			CBlockStatement	block = _then_block;
			_then_block = _else_block;
			_else_block = block;
		}
		/// <summary>
		/// Unlike CWhileStatement, this node never adds itself to the list; only the blocks are
		/// searched.
		/// </summary>
		public override void setStatement(ArrayList stmt_list, Int32 collect_stmt_id) {
			CBlockStatement	block = _then_block;
			if (block != null) {
				block.setStatement(stmt_list, collect_stmt_id);
			}
			block = _else_block;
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
			CBlockStatement	block = _then_block;
			if ((block != null) && (block.contains(stmt_id) == true_object)) {
				return true;
			}
			block = _else_block;
			if ((block != null) && (block.contains(stmt_id) == true_object)) {
				return true;
			}
			return false;
		}
		[return: MarshalAs(UnmanagedType.U1)]
		public override Boolean lastStatementIs(Int32 bit_kind) {
			Boolean true_object = true;
			CBlockStatement	block = _then_block;

			if (block != null) {
				if (block.lastStatementIs(bit_kind) == true_object) {
					block = _else_block;
					if (block != null) {
						return block.lastStatementIs(bit_kind);
					}
					else {
						return true;
					}
				}
				else {
					return false;
				}
			}

			block = _else_block;
			return (block != null) && (block.lastStatementIs(bit_kind) == true_object);

		}
		/**
		 * get/set of member at class
		 */
		public virtual IStatement Parent {
			get {
				return _parent;
			}
			set {
				_parent = value;
			}
		}

		/// <summary>
		/// The setter ignores its value. The getter concatenates the then and else bodies into a
		/// new list and returns null instead of an empty list.
		/// </summary>
		public virtual ArrayList Body {
			set {}
			get {
				ArrayList	list = new ArrayList();

				CBlockStatement	block = _then_block;
				if (block != null) {
					ArrayList	list_then = block.Body;
					if (list_then != null) {
						list.InsertRange(list.Count, list_then);
					}
				}
				block = _else_block;
				if (block != null) {
					ArrayList	list_else = block.Body;
					if (list_else != null) {
						list.InsertRange(list.Count, list_else);
					}
				}
				if (list.Count > 0) {
					return list;
				}
				return null;
			}
		}
		/**
		 * get block statement for then
		 * @return CBlockStatement for then
		 */
		public CBlockStatement getThenBlockStmt() { 
			return _then_block;
		}
		/**
		 * get block statement for else
		 * @return CBlockStatement for else
		 */
		public CBlockStatement getElseBlockStmt() { 
			return _else_block;
		}
		/**
		 * set block statement for then
		 */
		public void setThenBlockStmt(CBlockStatement block) { 
			_then_block = block;
		}
		/**
		 * set block statement for else
		 */
		public void setElseBlockStmt(CBlockStatement block) { 
			_else_block = block;
		}
		void _emit(CJavaWriter jw)
		{
			Boolean true_object = true;
			// In this state no if header is written, and only one block is written, unbraced and
			// one tab level out. The then block is chosen unless it is disabled, or is read-only
			// while BIT_SYNTHETIC is off; in those cases the else block is written. Both blocks
			// must be set.
			if ( (_bit_status & (int)BitKinds.eConditionThisNull) != 0) {
				CBlockStatement	then_block = _then_block;
				CBlockStatement	else_block = _else_block;
				jw.Tab = jw.Tab - 1;

				Int32 then_bit_status = then_block._bit_status;
				if ((then_bit_status&IBID_DisableDecompile) == 0) {
					Byte permit_break_continue_condition = (CJavaDecompilerOption.outByteInfoOf((int)CJavaDecompilerOption.BitOut.BIT_SYNTHETIC)==0)?(Byte)0:(Byte)1;
					if ((then_bit_status&IBID_ReadOnly)!=0 && (permit_break_continue_condition!=(Byte)1)) {
						else_block.WriteBrace = false;
						else_block.emit(jw);
					}
					else {
						then_block.WriteBrace = false;
						then_block.emit(jw);
					}
				}
				else {
					else_block.WriteBrace = false;
					else_block.emit(jw);
				}
				jw.Tab = jw.Tab + 1;

			}
			else {
				Boolean reverse_condition = false;
				// Disabled statements are not counted; with nothing live in either block, the
				// whole statement collapses to a one-line "if(cond);". From here on both blocks
				// must be non-null.
				if ((_then_block.CountWithoutDisable == 0) && (_else_block.CountWithoutDisable == 0)) {
					jw.TabbedWrite(CJavaSymbol.IDS_If);
					jw.Write("(");
					_expression.emit(jw);
					jw.WriteLine(");");
				}
				else {
					if ((_then_block.CountWithoutDisable == 0) && (_else_block.CountWithoutDisable != 0)) {
						reverse_condition = true;
						// An empty then with a live else is turned around so the if keeps a body
						// and no bare else is printed.
						reverse();
					}

					jw.TabbedWrite(CJavaSymbol.IDS_If);
					jw.Write("(");
					_expression.emit(jw);
					jw.WriteLine(")");

					// Bit 1 of Permits is set while writing an else-if chain. When it is clear and
					// the then block ends in a jump, the else statements follow the braced then
					// block with no else keyword, one tab level out.
					if ( ((jw.Permits&1)==0)&&(_then_block.lastStatementIs((int)eID.eKindJump)==true_object) ) {
						_then_block.WriteBrace = true;
						_then_block.emit(jw);
						jw.Tab = jw.Tab-1;
						_else_block.WriteBrace = false;
						_else_block.emitBody(jw);
						jw.Tab = jw.Tab+1;
					}
					else {
						Int32 permit_backup = jw.Permits;
						// Clears bit 1 so that nested ifs inside the then block may use the jump
						// shortcut.
						jw.Permits = jw.Permits&(~1);
						_then_block.WriteBrace = true;
						_then_block.emit(jw);
						if (_else_block.CountWithoutDisable > 0) {
							jw.TabbedWriteLine(CJavaSymbol.IDS_Else);
							try {
								// An else holding exactly one live statement that is itself an if
								// is written as "else if". Its body goes unbraced at one less tab,
								// and bit 1 is set so the nested if skips the jump shortcut.
								if ((_else_block.CountWithoutDisable == 1) && (_else_block.getFirstStatementNoDisable().isIdentifierOf((int)eID.eIf) == true_object)) {
									Int32 tab = jw.Tab;
									jw.Tab = tab-1;
									jw.Permits = jw.Permits|1;
									_else_block.WriteBrace = false;
									_else_block.emitBody(jw);
									jw.Permits = jw.Permits&(~1);
									tab = jw.Tab;
									jw.Tab = tab+1;
								}
								else {
									_else_block.WriteBrace = true;
									_else_block.emit(jw);
								}
							}		
							catch (NullReferenceException) {
								_else_block.WriteBrace = true;
								_else_block.emit(jw);
							}
						}
						// ANDing with the saved value drops any bits set since the save; bit 1,
						// cleared above, stays clear.
						jw.Permits = jw.Permits & permit_backup;
					}
					if (reverse_condition == true_object) {
						reverse();
					}
				}
			}
		}
		/// <summary>
		/// Follows the same layout as _emit, but writeCode output follows each header. Here empty
		/// checks use Count, which includes disabled statements.
		/// </summary>
		void _emitJavaAndCode(CJavaWriter jw)
		{
			Boolean true_object = true;
			if ( (_bit_status & (int)BitKinds.eConditionThisNull) != 0) {
				CBlockStatement	then_block = _then_block;
				CBlockStatement	else_block = _else_block;

				// In this state the header is kept only as a Java line comment, and both blocks
				// are written.
				jw.TabbedWrite("//" + CJavaSymbol.IDS_If);
				jw.Write("(");
				_expression.emit(jw);
				jw.WriteLine(")");
				writeCode(jw);

				Int32 then_bit_status = then_block._bit_status;
				if ((then_bit_status&IBID_DisableDecompile) == 0) {
					Byte permit_break_continue_condition = (CJavaDecompilerOption.outByteInfoOf((int)CJavaDecompilerOption.BitOut.BIT_SYNTHETIC)==0)?(Byte)0:(Byte)1;
					// A then block that is disabled, or read-only without BIT_SYNTHETIC, is still
					// written, but wrapped in a block comment.
					if (((then_bit_status&IBID_ReadOnly)==0) || (permit_break_continue_condition==(Byte)1)) {
						then_block.emit(jw);
					}
					else {
						jw.WriteLine("/*");
						then_block.emit(jw);
						jw.WriteLine("*/");
					}
				}
				else {
					jw.WriteLine("/*");
					then_block.emit(jw);
					jw.WriteLine("*/");
				}

				Int32 else_bit_status = else_block._bit_status;
				if ((else_bit_status & IBID_DisableDecompile) == 0)
				{
					Byte permit_break_continue_condition = (CJavaDecompilerOption.outByteInfoOf((int)CJavaDecompilerOption.BitOut.BIT_SYNTHETIC)==0)?(Byte)0:(Byte)1;
					if (((else_bit_status & IBID_ReadOnly)==0)		|| (permit_break_continue_condition==(Byte)1)) {
						jw.TabbedWriteLine("//" + CJavaSymbol.IDS_Else);
						else_block.emit(jw);
					}
					else {
						jw.WriteLine("/*");
						jw.TabbedWriteLine(CJavaSymbol.IDS_Else);
						else_block.emit(jw);
						jw.WriteLine("*/");

					}
				}
				else {
					jw.WriteLine("/*");
					jw.TabbedWriteLine(CJavaSymbol.IDS_Else);
					else_block.emit(jw);
					jw.WriteLine("*/");
				}

			}
			else {
				Boolean reverse_condition = false;
				if ((_then_block.Count == 0) && (_else_block.Count == 0)) {
					jw.TabbedWrite(CJavaSymbol.IDS_If);
					jw.Write("(");
					_expression.emit(jw);
					jw.WriteLine(");");
					writeCode(jw);
				}
				else {
					if ((_then_block.Count == 0) && (_else_block.Count != 0)) {
						reverse_condition = true;
						reverse();
					}
					jw.TabbedWrite(CJavaSymbol.IDS_If);
					jw.Write("(");
					_expression.emit(jw);
					jw.WriteLine(")");
					writeCode(jw);
					_then_block.WriteBrace = true;
					_then_block.emit(jw);

					// The then block is already written with braces here, and bit 1 is not cleared
					// before it.
					if ( ( (jw.Permits&1)==0)&&(_then_block.lastStatementIs((int)eID.eKindJump)==true_object) ) {
						jw.Tab = jw.Tab-1;
						_else_block.WriteBrace = false;
						_else_block.emitBody(jw);
						jw.Tab = jw.Tab+1;
					}
					else {
						if (_else_block.Count > 0) {
							jw.TabbedWriteLine(CJavaSymbol.IDS_Else);
							try {
								if ( (_else_block.CountWithoutDisable==1)&&(_else_block.getFirstStatementNoDisable().isIdentifierOf((int)eID.eIf)==true_object) ) {
									Int32 tab = jw.Tab;
									jw.Tab = tab-1;
									jw.Permits = jw.Permits|1;
									_else_block.WriteBrace = false;
									_else_block.emitBody(jw);
									jw.Permits = jw.Permits&(~1);
									// Ends the else-if chain with an empty line.
									jw.WriteLine("");
									tab = jw.Tab;
									jw.Tab = tab+1;
								}
								else {
									_else_block.WriteBrace = true;
									_else_block.emit(jw);
								}
							}		
							catch (NullReferenceException) {
								_else_block.WriteBrace = true;
								_else_block.emit(jw);
							}
						}
					}
					if (reverse_condition == true_object) {
						reverse();
					}
				}
			}
		}
	}
}
