/*
 * Walks a tree of control blocks recursively and builds the matching statement tree. Each block
 * kind (simple, if/else, for, endless loop, while, do-while, switch, break, try/catch/finally,
 * synchronized, normal) becomes its statement node, and nested bodies come from recursive calls to
 * _transformStatement. convert keeps the label and symbol tables in fields for one conversion, and
 * the helpers read them from there. Label statements are emitted only where the label table marks
 * a program counter or block with the wanted kind bit. Local-variable infos attached to blocks
 * become declarations, either by folding the first assignment into a declaration or by inserting a
 * bare one.
 */
using System;
using System.Collections;
using TorvaDor.Java.Collections;
using TorvaDor.Java.Decompiler.Node;
using TorvaDor.Java.Decompiler.Node.Expression;
using TorvaDor.Java.Decompiler.Node.Statement;
using TorvaDor.Java.Decompiler.Type;
using TorvaDor.Java.Decompiler.ClassFile;
using TorvaDor.Java.Decompiler.ClassFile.Attribute;
using TorvaDor.Control.Flow.Data;

namespace TorvaDor.Java.Decompiler.Hierarchical
{
	/// <summary>
	/// 制御ブロックをステートメントノードに変換する．
	/// </summary>
	public sealed partial class CStatementConvertor
	{
		// ブロック種別です．
		private const int BLOCK_SIMPLE          = 1;
		/// <summary>
		/// Block kinds are single bit values passed to isBlockIdentifierOf; _transformStatement
		/// tests them in a fixed order and the first match picks the branch.
		/// </summary>
		private const int BLOCK_NORMAL          = 2;
		private const int BLOCK_SWITCH          = 4;
		private const int BLOCK_IFTHENELSE      = 8;
		private const int BLOCK_ENDLESSLOOP     = 32;
		private const int BLOCK_WHILE           = 64;
		private const int BLOCK_DOWHILE         = 128;
		private const int BLOCK_FOR             = 256;
		private const int BLOCK_TRYCATCHFINALLY = 512;
		private const int BLOCK_SYNCHRONIZED    = 1024;
		private const int BLOCK_BREAK           = 2048;
		
		// ラベル種別です．
		private const int LABEL_CONTINUE        = 128;
		/// <summary>
		/// Label kinds are bits ANDed with _label_tbl.getKind, so one key can carry several kinds;
		/// a kind of 384 matches both LABEL_CONTINUE (128) and LABEL_BREAK (256).
		/// </summary>
		private const int LABEL_BREAK           = 256;
		private const int LABEL_IF_END          = 512;
		private const int LABEL_EXCEPTION_END   = 1024;
		private const int LABEL_RETRY           = 2048;
		private const int LABEL_OBJECT          = 4096;
		private const int LABEL_BEGIN           = 8192;
		
		/// <summary>
		/// Identifier and status values compared with getIdentifier results or handed to
		/// setExpression and addStatus; BASIC_TYPE_INT types the case constants built for switch.
		/// </summary>
		private const int BASIC_TYPE_INT                = 16;
		private const int FINALLY_INCLUDE_SYNCHRONIZED  = 2;
		private const int STATEMENT_ASSIGN              = 1048580;
		private const int EXPRESSION_VARIABLE_OPERATOR  = 1048597;
		private const int EXPRESSION_ASSIGN             = 1048598;
		private const int EXPRESSION_ARRAY              = 4194308;
		
		/// <summary>
		/// Set only while convert runs and cleared in its finally; _makeLabelStatement dereferences
		/// _label_tbl, so the helpers only work inside a convert call.
		/// </summary>
		private CLabeltable    _label_tbl;
		private ISymboltable   _symbol_tbl;
		
		/// <summary>
		/// デフォルトコンストラクタです．
		/// </summary>
		public CStatementConvertor()
		{
			 _label_tbl  = null;
			 _symbol_tbl = null;
		}
		
		/// <summary>
		/// 制御ブロックから生成されたASTを取り出します．
		/// </summary>
		/// <param name="table_set">テーブルセットです．</param>
		/// <param name="block">制御ブロックです．</param>
		/// <returns>制御ブロックから生成されたASTです．</returns>
		public CBlockStatement convert(CTableManager table_set, IBlock block)
		{
			// Tables are cached in fields so the recursive helpers need not pass them down.
			_label_tbl  = table_set.Labeltable;
			_symbol_tbl = table_set.Symboltable;
			// Any exception thrown during conversion is caught here and convert then returns null.
			try {
				return _transformStatement(block, null);
				
			} catch(Exception e){
				
			} finally{
				// Runs on success and failure alike, so no table stays referenced by the instance
				// after the call.
				_label_tbl  = null;
				_symbol_tbl = null;
				
			}
			// Reached only when the transformation threw.
			return null;
		}
		
		/// <summary>
		/// Does the same assignment as the start of convert.
		/// </summary>
		private void _init(CTableManager table_set)
		{
			 _label_tbl  = table_set.Labeltable;
			_symbol_tbl = table_set.Symboltable;
		}
		
		/// <summary>
		/// Does the same clearing as the finally block of convert.
		/// </summary>
		private void _wk_clear()
		{
			 _label_tbl=null;
			_symbol_tbl=null;
		}
		
		/// <summary>
		/// 制御ブロックを文に変換する．
		/// </summary>
		/// <param name="block_set">制御ブロックです．</param>
		/// <param name="parent">親文です．</param>
		/// <returns>新たに生成された文です．</returns>
		/// <remarks>引数block_setがnullの場合は空のブロック文を返す．</remarks>
		private CBlockStatement _transformStatement(IBlock block_set, CStatement parent)
		{
			ArrayList	     t_list;
			ArrayList	     s_list;
			IBlock		 c;
			CStatement	 a;
			CAnonymousBlockStatement st;
			
			CBlockStatement  block;
			CStatement	 stmt;
			
			// A fresh block is always returned with Parent set to parent; a null block_set or an
			// empty BlockBody yields an empty body.
			block        = new CBlockStatement();
			block.Parent = parent;
			
			if(block_set != null){
				t_list  = block_set.BlockBody;
				if(t_list != null && t_list.Count != 0){
					// s_list is the result's own Body list, so every add below fills the returned
					// block directly.
					s_list = block.Body;
					
					// Children are handled in body order; a child matching none of the kinds adds
					// nothing.
					foreach(Object o in t_list){
						 c = o as IBlock;
						 // Begin label first (if the table marks the start pc), then pending
						 // locals become declarations inside the block's statements before they
						 // are appended.
						 if(c.isBlockIdentifierOf(BLOCK_SIMPLE) == true){
							 CJadaBasicBlock bb;
							 
							 bb     = c as CJadaBasicBlock;
							 stmt   = _makeLabelStatement(bb.BeginPC, LABEL_BEGIN);
							 if(stmt != null){
								_add(s_list, stmt);
							 }
							 _convertLocalInfoToDeclareStatement(bb, bb.Statements, 0);
							_connectStatement(s_list, bb.Statements);
							
						} else if(c.isBlockIdentifierOf(BLOCK_IFTHENELSE) == true){
							CIfStatement ifthenelse;
							CBlockStatement bb;
							
							IIfThenElseBlock b;
							CJadaBasicBlock bjbb;
							
							// Statements computed before the condition go into the outer list
							// ahead of the if; then and else bodies are converted with the if node
							// as their parent.
							b      = c as IIfThenElseBlock;
							// Reassigning t_list does not disturb the foreach, which holds the
							// enumerator of the body list taken at the start.
							t_list = b.PreviousStatements;
							
							ifthenelse  = new CIfStatement(b.ConditionStatement as CConditionStatement);
							CBlockStatement tb  = _transformStatement(b.ThenBlock, ifthenelse);
							bb                  = _transformStatement(b.ElseBlock, ifthenelse);
							
							bjbb = c.HeaderNode;
							stmt = _makeLabelStatement(bjbb.BeginPC, LABEL_BEGIN);
							if(stmt != null){
								_insert(t_list, 0, stmt);
							}
							_convertLocalInfoToDeclareStatement(bjbb, t_list, 0);
							
							_connectStatement(s_list, t_list);
							
							ifthenelse.Parent = parent;
							ifthenelse.setThenBlockStmt(tb);
							ifthenelse.setElseBlockStmt(bb);
							// reverse is called on the if node only when the else body has
							// statements.
							if(bb.Body.Count != 0){
								ifthenelse.reverse();
							}
							// The if-end label, keyed by the block object, is placed just before
							// the if statement.
							stmt = _makeLabelStatement(c, LABEL_IF_END);
							if(stmt != null){
								_add(s_list, stmt);
							}
							_add(s_list, ifthenelse);
						} else if(c.isBlockIdentifierOf(BLOCK_FOR) == true){
							CForStatement forStmt;
							CBlockStatement bb;
							IForBlock b;
							CJadaBasicBlock bjbb;
							ArrayList l_list;
							CBlockStatement l_bb;
							
							b      = c as IForBlock;
							t_list = b.PreviousStatements;
							forStmt = new CForStatement(b.ConditionStatement as CConditionStatement);
							
							
							bjbb = c.HeaderNode;
							stmt = _makeLabelStatement(bjbb.BeginPC, LABEL_BEGIN);
							if(stmt != null){
								 _insert(t_list, 0, stmt);
							}
							// The init statement is appended last, and leftover declarations are
							// inserted with last_insert_pos 1, just before it; e.g. [label, s1,
							// init] becomes [label, s1, decl, init], so init stays last.
							_add(t_list, b.InitStatement as CStatement);
							_convertLocalInfoToDeclareStatement(bjbb, t_list, 1);
							// Takes the last element back out as the for initializer; if folding
							// turned the init assignment into a declaration, the declaration is
							// what is taken.
							stmt = t_list[t_list.Count - 1] as CStatement;
							_remove(t_list, t_list.Count - 1);
							// Locals of the condition block and of the loop block itself are
							// declared at the end of the pre-statements, since position 0 means
							// index Count.
							_convertLocalInfoToDeclareStatement(b.ConditionBlock, t_list, 0);
							_convertLocalInfoToDeclareStatement(c.LocalInfoList, t_list, 0);
							
							_connectStatement(s_list, t_list);
							
							// Update statements are copied into a new list so the for node gets
							// its own update block.
							l_list  = new ArrayList();
							_connectStatement(l_list, b.UpdateStatements);
							l_bb    = new CBlockStatement(l_list);
							
							// The continue label is emitted before the loop, not inside it.
							a = _makeLabelStatement(c, LABEL_CONTINUE);
							if(a != null){
								_add(s_list, a);
							}
							// Recursing on c itself converts the loop block's own BlockBody as the
							// loop body.
							bb = _transformStatement(c, forStmt);
							forStmt.setInitStatement(stmt);
							forStmt.Block = bb;
							forStmt.setUpdateStatements(l_bb);
							
							_add(s_list, forStmt);
						} else if(c.isBlockIdentifierOf(BLOCK_ENDLESSLOOP) == true){
							CWhileStatement     whileStmt;
							CBlockStatement bb;
							
							whileStmt = new CWhileStatement(_makeGetEndlessCondition());
							// The endless loop takes its condition from _makeGetEndlessCondition
							// and its body from c's BlockBody.
							bb        = _transformStatement(c, whileStmt);
							
							a = _makeLabelStatement(c, LABEL_CONTINUE);
							if(a != null){
								_add(s_list, a);
							}
							whileStmt.Parent = parent;
							whileStmt.Block = bb;
							// The IBlock overload inserts declarations at the front of s_list,
							// ahead of everything gathered so far in this block; e.g. [x, y] with
							// locals a, b becomes [decl a, decl b, x, y].
							_convertLocalInfoToDeclareStatement(c, s_list);
							_add(s_list, whileStmt);
						} else if(c.isBlockIdentifierOf(BLOCK_WHILE) == true){
							CWhileStatement whileStmt;
							CBlockStatement bb;
							
							IWhileBlock    b;
							CJadaBasicBlock	   bjbb;
							
							b      = c as IWhileBlock;
							t_list = b.PreviousStatements;
							bjbb   = c.HeaderNode;
							
							whileStmt   = new CWhileStatement(b.ConditionStatement as CConditionStatement);
							// The body is converted first; the output order is then
							// pre-statements, front declarations, continue label, while.
							bb          = _transformStatement(c, whileStmt);
							
							stmt = _makeLabelStatement(bjbb.BeginPC, LABEL_BEGIN);
							if(stmt != null){
								_insert(t_list, 0, stmt);
							}
							_convertLocalInfoToDeclareStatement(bjbb, t_list, 0);
							_connectStatement(s_list, t_list);
							
							whileStmt.Parent = parent;
							whileStmt.Block = bb;
							
							_convertLocalInfoToDeclareStatement(c, s_list);
							
							a = _makeLabelStatement(c, LABEL_CONTINUE);
							if(a != null){
								_add(s_list, a);
							}
							_add(s_list, whileStmt);
						} else if(c.isBlockIdentifierOf(BLOCK_DOWHILE) == true){
							CDoWhileStatement		doWhileStmt;
							CBlockStatement bb;

							IDoWhileBlock  b;
							CJadaBasicBlock	   lbjbb;
							
							b         = c as IDoWhileBlock;
							doWhileStmt  = new CDoWhileStatement(b.ConditionStatement as CConditionStatement);
							// The body is built first because the condition's pre-statements are
							// appended to its end, where the test runs after each pass.
							bb           = _transformStatement(c, doWhileStmt);
							
							t_list       = b.PreviousStatements;
							lbjbb        = b.ConditionBlock;
							
							// The continue label goes before the do-while in the outer list.
							a = _makeLabelStatement(c, LABEL_CONTINUE);
							if(a != null){
								_add(s_list, a);
							}
							
							if(lbjbb != null){
								// The condition block's begin label opens the tail appended to the
								// loop body.
								a = _makeLabelStatement(lbjbb.BeginPC, LABEL_BEGIN);
								if(a != null){
									_add(bb.Body, a);
								}
							}
							
							_convertLocalInfoToDeclareStatement(lbjbb, t_list, 0);
							// Appends the condition's computation at the end of the body, after
							// the loop's own statements.
							_connectStatement(bb.Body, t_list);
							
							_convertLocalInfoToDeclareStatement(c, s_list);
							
							doWhileStmt.Parent = parent;
							doWhileStmt.Block = bb;
							
							_add(s_list, doWhileStmt);
						} else if(c.isBlockIdentifierOf(BLOCK_SWITCH) == true){
							ISwitchBlock b;
							CJadaBasicBlock bjbb;
							CSwitchStatement	 switchStmt;
							CBlockStatement bb;
							
							ArrayList l_list;
							IEnumerator e;
							
							ICaseBlock cb;
							CType	       type;
							Object		   key;
							CConstantOperator cons;
							
							b          = c as ISwitchBlock;
							// SwitchStatement may come back null; a placeholder is built further
							// down.
							switchStmt = (CSwitchStatement)b.SwitchStatement;
							t_list     = b.PreviousStatements;
							
							l_list     = new ArrayList();
							e          = b.CaseBlocks.GetEnumerator();
							while(e.MoveNext()){
								cb = e.Current as ICaseBlock; 
								// A null case key marks the default case.
								if(cb.CaseValueKey == null){
									 stmt = new CDefaultStatement(_transformStatement((IBlock)cb, switchStmt));
								} else{
									 // とりあえずいったんintにしておく．
									 type = new CBasicType(BASIC_TYPE_INT);
									  // The case value is stored in the symbol table as a string,
									  // and the returned key backs the constant operator.
									  key = _symbol_tbl.Add(Convert.ToString(cb.CaseValueKey));
									 cons = new CConstantOperator(_symbol_tbl, type, key);
									 
									 bb = _transformStatement((IBlock)cb, switchStmt);
									 stmt = new CCaseStatement(cons, bb);
								}
								_add(l_list, stmt);
							}
							
							bjbb    = c.HeaderNode;
							
							_convertLocalInfoToDeclareStatement(bjbb, t_list, 0);
							_connectStatement(s_list, t_list);
							
							// switch文の条件式が生成できなかった場合はダミーの式を作る．
							if(switchStmt == null){
								 switchStmt = new CSwitchStatement(_label_tbl, _makeGetEndlessCondition().Expression);
							}
							// The switch's parent is the block being built here, not the parent
							// argument used by the if and loop branches.
							switchStmt.Parent = block;
							switchStmt.setCaseList(l_list);
							_convertLocalInfoToDeclareStatement(c, s_list);
							// The break label for the switch is placed just before it.
							a = _makeLabelStatement(c, LABEL_BREAK); 
							if(a != null){
								_add(s_list, a);
							}
							_add(s_list, switchStmt);
						} else if(c.isBlockIdentifierOf(BLOCK_BREAK) == true){
							IGotoBlock b;
							
							b = c as IGotoBlock;
							_convertLocalInfoToDeclareStatement(c, s_list);
							_add(s_list, b.GotoStatement as CGotoStatement);
						} else if(c.isBlockIdentifierOf(BLOCK_TRYCATCHFINALLY) == true){
							CExceptionStatement exceptionStmt;
							CBlockStatement try_bb;
							
							IExceptionBlock b;
							IFinallyBlock   fb;
							IEnumerator     e;
							
							// Try, finally and every handler body are converted with the exception
							// statement as their parent.
							b             = c as IExceptionBlock;
							exceptionStmt = new CExceptionStatement();
							exceptionStmt.Parent = block;
							
							try_bb        = _transformStatement(b.TryBlock, exceptionStmt);
							
							// A finally block's default handlers become the handler list of the
							// finally statement; without a finally block the finally statement is
							// null.
							fb = b.FinallyBlock as IFinallyBlock;
							CFinallyStatement finallyStmt;
							if(fb != null){
								finallyStmt = new CFinallyStatement(_transformStatement(b.FinallyBlock, exceptionStmt));
								
								ArrayList l_list;
								CCatchStatement cat_stmt;
								
								l_list = new ArrayList();
								e = fb.DefaultHandlerBlocks.GetEnumerator();
								while(e.MoveNext()){
									IHandlerBlock h_bb;
									h_bb     = e.Current as IHandlerBlock;
									cat_stmt = h_bb.CatchStatement as CCatchStatement;
									cat_stmt.Block = _transformStatement((IBlock)h_bb, exceptionStmt);
									l_list.Add(cat_stmt);
								}
								finallyStmt.setHandlerList(l_list);
							} else{
								finallyStmt = null;
							}
							
							ArrayList h_list = new ArrayList();
							// Ordinary catch handlers also get Parent set on the catch node
							// itself; the default handlers above only get their Block.
							e = b.HandlerBlocks.GetEnumerator();
							while(e.MoveNext()){
								IHandlerBlock h_bb;
								CCatchStatement  cat_stmt;
								h_bb     = e.Current as IHandlerBlock;
								cat_stmt = h_bb.CatchStatement as CCatchStatement;
								cat_stmt.Block = _transformStatement((IBlock)h_bb, exceptionStmt);
								cat_stmt.Parent = exceptionStmt;
								h_list.Add(cat_stmt);
							}
							
							exceptionStmt.setTryStatement(new CTryStatement(try_bb));
							exceptionStmt.setCatchStatement(h_list);
							exceptionStmt.setFinallyStatement(finallyStmt);

							_convertLocalInfoToDeclareStatement(c, s_list);
							// The exception-end label is placed just before the whole try
							// statement.
							a = _makeLabelStatement(c, LABEL_EXCEPTION_END); 
							if(a != null){
								_add(s_list, a);
							}
							_add(s_list, exceptionStmt);
						} else if(c.isBlockIdentifierOf(BLOCK_SYNCHRONIZED) == true){
							ISynchronizedBlock  sb;
							CSynchronizedStatement	syncStmt;
							CJadaBasicBlock		    jbb;
							ArrayList	    l_list;
							IExceptionBlock   sccb;
							
							// The same block is read both as an ISynchronizedBlock and as an
							// IExceptionBlock; its try block becomes the synchronized body.
							sb   = c as ISynchronizedBlock;
							jbb  = c.HeaderNode;
							
							syncStmt = sb.SynchronizedStatement as CSynchronizedStatement;
							l_list   = sb.PreviousStatements;
							
							sccb      = c as IExceptionBlock;
							CBlockStatement syncCond = _transformStatement(sccb.TryBlock, syncStmt);
							
							IFinallyBlock fb;
							CFinallyStatement finallyConfirmStmt;
							IEnumerator e;
							ArrayList   stmt_list;
							CCatchStatement cat_if;
							fb = sccb.FinallyBlock as IFinallyBlock;
							if(fb != null){
								finallyConfirmStmt = new CFinallyStatement(_transformStatement(sccb.FinallyBlock, syncStmt));
								stmt_list        = new ArrayList();
								e                = fb.DefaultHandlerBlocks.GetEnumerator();
								while(e.MoveNext()){
									 IHandlerBlock h_bb;
									 h_bb   = e.Current as IHandlerBlock;
									 cat_if = h_bb.CatchStatement as CCatchStatement;
									 cat_if.Block = _transformStatement((IBlock)h_bb, syncStmt);
									 stmt_list.Add(cat_if);
								}
								finallyConfirmStmt.setHandlerList(stmt_list);
								// The status flag marks this finally as belonging to a
								// synchronized statement.
								finallyConfirmStmt.addStatus(FINALLY_INCLUDE_SYNCHRONIZED);
							} else{
								finallyConfirmStmt = null;
							}
							stmt_list = new ArrayList();
							e      = sccb.HandlerBlocks.GetEnumerator();
							while(e.MoveNext()){
								 IHandlerBlock h_bb;
								 h_bb   = e.Current as IHandlerBlock;
								 cat_if = h_bb.CatchStatement as CCatchStatement;
								 cat_if.Block = _transformStatement((IBlock)h_bb, syncStmt);
								 _add(stmt_list, cat_if);
							}
							
							// Pre-statements, such as the monitor expression computation, are
							// emitted into the outer list before the synchronized statement.
							_convertLocalInfoToDeclareStatement(jbb, l_list, 0);
	        				_connectStatement(s_list, l_list);
	        				
	        				syncStmt.Parent = block;
							syncStmt.Block = syncCond;
							// Catch list and finally are assigned straight into the statement's
							// fields.
							syncStmt._catch_stmts = stmt_list;
							syncStmt._finally_stmt = finallyConfirmStmt;
							
							_convertLocalInfoToDeclareStatement(c, s_list);
							// The retry label is placed just before the synchronized statement.
							a = _makeLabelStatement(c, LABEL_RETRY); 
							if(a != null){
								_add(s_list, a);
							}
							_add(s_list, syncStmt);
						} else if(c.isBlockIdentifierOf(BLOCK_NORMAL) == true){
							_convertLocalInfoToDeclareStatement(c, s_list);
							// A labelled normal block becomes an anonymous block statement whose
							// body is the recursively converted children, preceded by its object
							// label.
							if(c.LabelKey != null){
								st = new CAnonymousBlockStatement();
								
								CBlockStatement ob;
								ob   = _transformStatement(c, st);
								st.Body = ob.Body;
								st.Parent = block;
								
								st._label_key = c.LabelKey;
								st._label_tbl = _label_tbl;
								
								stmt = _makeLabelStatement(c, LABEL_OBJECT);
								if(stmt != null){
									_add(s_list, stmt);
								}
								_add(s_list, st);
							} else{
								CBlockStatement tb_stmt;
								// An unlabelled normal block is flattened: its converted children
								// are spliced into this list, with parent passed so they hang from
								// the enclosing statement.
								tb_stmt = _transformStatement(c, parent);
								s_list.InsertRange(s_list.Count, tb_stmt.Body);
							}
						 }
					}
					block.Body = s_list;
					return block;
				}
			}
			return block;
		}
		
		/// <summary>
		/// Appends every element of the second list, in order, to the end of the first; the second
		/// list itself is not changed.
		/// </summary>
		private void _connectStatement(ArrayList connected_stmt_list, ArrayList connect_stmt_list)
		{
			connected_stmt_list.InsertRange(connected_stmt_list.Count, connect_stmt_list);
		}
		
		private void _add(ArrayList stmts, CStatement current)
		{
			stmts.Add(current);
		}
		
		private void _insert(ArrayList stmts, int index, CStatement stmt)
		{
			stmts.Insert(index, stmt);
		}
		
		private void _remove(ArrayList stmts, int index)
		{
			stmts.RemoveAt(index);
		}
		
		/// <summary>
		/// Returns a label statement only when getKind(label_key) shares a bit with label_id,
		/// otherwise null, and callers skip null. E.g. kind 512 with LABEL_IF_END (512) gives a
		/// label, and with LABEL_BEGIN (8192) gives null. The key may be a program counter or a
		/// block object.
		/// </summary>
		private CStatement _makeLabelStatement(Object label_key, int label_id)
		{
			if((_label_tbl.getKind(label_key) & label_id) != 0){
				CLabelStatement stmt;
				stmt = new CLabelStatement();
				stmt.setLabelKey(label_key);
				stmt.setLabelTable(_label_tbl);
				return stmt;
			}
			return null;
		}
		
		private void _convertLocalInfoToDeclareStatement(CJadaBasicBlock bb, ArrayList insert_stmt, CStatement stmt)
		{
		}
		
		private void _convertLocalInfoToDeclareStatement(CJadaBasicBlock bb, ArrayList insert_stmt, int last_insert_pos)
		{
			ArrayList  find_lv_list;
			int	   ii;
			int	   jj;
			int	   kk;
			
			ArrayList local_info_list;
			// The block's pending local list is changed in place: each variable is removed once
			// declared, so a later call on the same block does not declare it again.
			local_info_list = bb.LocalInfoList;
			if(local_info_list != null){
			// With no statements the scan is skipped, but leftover variables are still declared
			// below.
			if(0 < insert_stmt.Count){
			for(jj = 0; jj < insert_stmt.Count; jj ++){
				CStatement			stmt;
				CAssignStatement	assign_stmt;
				CVariableOperator	var_op1;
				CDeclareStatement	declare_stmt;
				ArrayList			lv_list;
				
				stmt = insert_stmt[jj] as CStatement;
				lv_list = new ArrayList();
				find_lv_list = new ArrayList();
				
				// Fills lv_list with the statement's variable-operator expressions, which the
				// recursive search then matches against the pending locals.
				stmt.setExpression(lv_list, EXPRESSION_VARIABLE_OPERATOR);
				
				_reflexiveLocalInfoToDeclareStatement(local_info_list, lv_list, find_lv_list);
				
				// An assignment to a pending variable is replaced in place by a declaration that
				// keeps the assignment, so the variable is declared at its first store.
				if(stmt.getIdentifier() == STATEMENT_ASSIGN){
					 assign_stmt = stmt as CAssignStatement;
					 var_op1     = assign_stmt.getLeftExpression() as CVariableOperator;
					 if(var_op1 != null){
						 CJadaLocalVariableInfo l_var1_info;
						 l_var1_info = var_op1.getLocalInfo();
						 for(kk = 0; kk < find_lv_list.Count; kk ++){
							  if(l_var1_info.equal(find_lv_list[kk]) == true){
									insert_stmt.RemoveAt(jj);
									declare_stmt = new CDeclareStatement(assign_stmt);
									insert_stmt.Insert(jj, declare_stmt);
									
									find_lv_list.Remove(l_var1_info);
									local_info_list.Remove(l_var1_info);
									
									break;
							  }
						 }
					 }
				}
				// Remaining found variables get bare declarations before the current statement,
				// and jj moves past each insertion so the statement is not scanned twice. E.g.
				// [x=1, f(x,y)] with pending {x, y} becomes [decl x=1, decl y, f(x,y)].
				for(kk = 0; kk < find_lv_list.Count; kk ++){
				
					declare_stmt = new CDeclareStatement(find_lv_list[kk] as CJadaLocalVariableInfo);
					insert_stmt.Insert(jj, declare_stmt);
					
					jj ++;
				}
				for(kk = 0; kk < find_lv_list.Count; kk ++){
					local_info_list.Remove(find_lv_list[kk]);
				}
				find_lv_list.Clear();
				lv_list.Clear();
			}
			}
			
			// Variables never referenced are declared at Count - last_insert_pos; when that index
			// is out of range, e.g. an empty list with last_insert_pos 1 giving -1, the
			// declaration is appended instead.
			for(ii = 0; ii < local_info_list.Count; ii ++){
				CDeclareStatement declare_stmt = new CDeclareStatement(local_info_list[ii] as CJadaLocalVariableInfo);
				try{
					_insert(insert_stmt, insert_stmt.Count - last_insert_pos, declare_stmt);
				} catch(ArgumentOutOfRangeException e){
					insert_stmt.Add(declare_stmt);
				}
			}
			}
		}
		
		/// <summary>
		/// Same algorithm as the block overload, but takes the local list directly and does nothing
		/// when that list is null or empty.
		/// </summary>
		private void _convertLocalInfoToDeclareStatement(ArrayList local_info_list, ArrayList insert_stmt, int last_insert_pos)
		{
			ArrayList  find_lv_list;
			int	   ii;
			int	   jj;
			int	   kk;
			if(local_info_list != null){
			if(local_info_list.Count != 0){
			if(0 < insert_stmt.Count){
			for(jj = 0; jj < insert_stmt.Count; jj ++){
				CStatement			stmt;
				CAssignStatement	assign_stmt;
				CVariableOperator	var_op1;
				CDeclareStatement	declare_stmt;
				ArrayList			lv_list;
				
				stmt = insert_stmt[jj] as CStatement;
				lv_list = new ArrayList();
				find_lv_list = new ArrayList();
				
				stmt.setExpression(lv_list, EXPRESSION_VARIABLE_OPERATOR);
				
				_reflexiveLocalInfoToDeclareStatement(local_info_list, lv_list, find_lv_list);
				
				if(stmt.getIdentifier() == STATEMENT_ASSIGN){
					 assign_stmt = stmt as CAssignStatement;
					 var_op1     = assign_stmt.getLeftExpression() as CVariableOperator;
					 if(var_op1 != null){
						 CJadaLocalVariableInfo l_var1_info;
						 l_var1_info = var_op1.getLocalInfo();
						 for(kk = 0; kk < find_lv_list.Count; kk ++){
							  if(l_var1_info.equal(find_lv_list[kk]) == true){
									insert_stmt.RemoveAt(jj);
									declare_stmt = new CDeclareStatement(assign_stmt);
									insert_stmt.Insert(jj, declare_stmt);
									
									find_lv_list.Remove(l_var1_info);
									local_info_list.Remove(l_var1_info);
									
									break;
							  }
						 }
					 }
				}
				for(kk = 0; kk < find_lv_list.Count; kk ++){
				
					declare_stmt = new CDeclareStatement(find_lv_list[kk] as CJadaLocalVariableInfo);
					insert_stmt.Insert(jj, declare_stmt);
					
					jj ++;
				}
				for(kk = 0; kk < find_lv_list.Count; kk ++){
					local_info_list.Remove(find_lv_list[kk]);
				}
				find_lv_list.Clear();
				lv_list.Clear();
			}
			}
			
			for(ii = 0; ii < local_info_list.Count; ii ++){
				CDeclareStatement declare_stmt = new CDeclareStatement(local_info_list[ii] as CJadaLocalVariableInfo);
				try{
					_insert(insert_stmt, insert_stmt.Count - last_insert_pos, declare_stmt);
				} catch(ArgumentOutOfRangeException e){
					insert_stmt.Add(declare_stmt);
				}
			}
			}
			}
		}
		
		/// <summary>
		/// Inserts one declaration per local info at the front of the list, keeping the infos'
		/// order, and leaves the local list itself unchanged.
		/// </summary>
		private void _convertLocalInfoToDeclareStatement(IBlock block, ArrayList insert_stmt)
		{
			ArrayList  t_list;
			IEnumerator e;
			int	   i;
			
			t_list = block.LocalInfoList;
			if(t_list != null){
			if(t_list.Count != 0){
				i = 0;
				e = t_list.GetEnumerator();
				while(e.MoveNext()){
					CDeclareStatement decl_stmt;
					decl_stmt = new CDeclareStatement(e.Current as CJadaLocalVariableInfo);
					insert_stmt.Insert(i, decl_stmt);
					i ++;
				}
			}
			}
		}
		
		/// <summary>
		/// For each expression, finds the variable it names: a variable operator directly, or for
		/// an assignment the variable on its left or the array variable being indexed. Nested
		/// variable operators from the other parts are gathered into tmp_lv_list and searched
		/// recursively. A match against the pending locals is added to find_lv_list once.
		/// </summary>
		private void _reflexiveLocalInfoToDeclareStatement(ArrayList local_info_list, ArrayList lv_list, ArrayList find_lv_list)
		{
			ArrayList tmp_lv_list;
			
			CJadaLocalVariableInfo l_var_info;
			l_var_info = null;
			tmp_lv_list = new ArrayList();
			foreach(Object o in lv_list){
				CExpression expr;
				expr = o as CExpression;
				switch(expr.getIdentifier()){
				case EXPRESSION_VARIABLE_OPERATOR:
					l_var_info = (expr as CVariableOperator).getLocalInfo();
					break;
				case EXPRESSION_ASSIGN:
					CAssignExpression ae;
					CExpression e;
					ae = expr as CAssignExpression;
					
					e = ae.LeftExpression;
					switch(e.getIdentifier()){
					case EXPRESSION_VARIABLE_OPERATOR:
						 l_var_info = (e as CVariableOperator).getLocalInfo();
						 break;
					case EXPRESSION_ARRAY:
						CArrayExpression ae1;
						CExpression e1;
						ae1 = e as CArrayExpression;
						e1    = ae1.Variable;
						// Collects the array expression's variable operators; when the array base
						// is itself a variable, its info is taken and the first collected entry is
						// dropped.
						ae1.setExpression(tmp_lv_list, EXPRESSION_VARIABLE_OPERATOR);
						if(e1.getIdentifier() == EXPRESSION_VARIABLE_OPERATOR){
							 l_var_info = (e1 as CVariableOperator).getLocalInfo();
							 tmp_lv_list.RemoveAt(0);
						} else{
							 ae1.setExpression(tmp_lv_list, EXPRESSION_VARIABLE_OPERATOR);
						}
						 break;
					default:
						 e.setExpression(tmp_lv_list, EXPRESSION_VARIABLE_OPERATOR);
						 break;
					}
					// The right-hand side of every assignment is always scanned for nested
					// variables.
					ae.RightExpression.setExpression(tmp_lv_list, EXPRESSION_VARIABLE_OPERATOR);
					break;
				}
				if(l_var_info != null){
					foreach(Object o1 in local_info_list){
						if(l_var_info.equal(o1) == true){
							if(find_lv_list.Contains(l_var_info) == false){
							find_lv_list.Add(l_var_info);
							}
						}
					}
				}
				// Recursion follows the nesting of assignments and stops once a level collects no
				// further expressions.
				_reflexiveLocalInfoToDeclareStatement(local_info_list, tmp_lv_list, find_lv_list);
				tmp_lv_list.Clear();
			}
		}
		
	}		// End class CStatementConvertor.cs
}		// End namespace TorvaDor.Java.Decompiler.Hierarchical
