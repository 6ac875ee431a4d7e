/*
 * Rewrites goto statements in a hierarchical block tree into break or continue statements, or
 * marks them deleted, and adds labels to a label table when a labelled jump is needed. analyze
 * stores the label table and resets the two stacks and the error list. It then walks the tree with
 * _analyzeGoto(IBlock), which takes or builds a goto for each code block and hands it to
 * _analyzeGoto(CGotoStatement, IBlock). That method first checks for a plain fall-through to the
 * next block, then climbs parent blocks in _analyzeGotoFromParentBlock, counting loops and
 * switches passed, until a loop head gives a continue or a block exit gives a break. Problems are
 * collected in Errors as CGotoAnalysisException objects instead of being thrown.
 */
using System;
using System.Collections;
using TorvaDor.Control.Flow.Node;
using TorvaDor.Java.Collections;
using TorvaDor.Java.Decompiler.Hierarchical;
using TorvaDor.Java.Decompiler.Hierarchical.Block;
using TorvaDor.Java.Decompiler.Node;
using TorvaDor.Java.Decompiler.Node.Statement;
using TorvaDor.Node;

namespace TorvaDor.Java.Decompiler.Hierarchical
{
    /// <summary>
    /// Goto文解析の例外クラスです。<br/>
    /// </summary>
    public class CGotoAnalysisException : CJavaException
    {
        /// <summary>Goto文解析で発生した例外を表現するエラー値</summary>
        public enum Errors
        {
            /// <summary>不明なエラーがでた</summary>
            eUnknown = 6000,
            /// <summary>Goto文解析でエラー</summary>
            eGotoAnalysis
        }
        // エラー文
        protected static string[] ErrorMessages = new string[]
        {
            "Goto文解析中に不明なエラーが発生しました",
            "Goto文解析に失敗しました"
        };

        /// <summary>
        /// Public so callers can fill them in; when non-null, Message adds a CLASS or METHOD line
        /// for each.
        /// </summary>
        public string _classname;
        public string _mthname;

        /// <summary>
        /// Both constructors pass the id straight to CJavaException, which supplies _error_id and
        /// the base message that Message reads.
        /// </summary>
        public CGotoAnalysisException(int err_id, string message) : base(err_id, message) { }
        public CGotoAnalysisException(int err_id) : base(err_id) { }

        #region プロパティ
        /// <summary>
        /// Builds a multi-line report: an optional "error*" line that maps the id to text, then the
        /// class and method lines, then the base message again after "ERROR :".
        /// </summary>
        public override string Message
        {
            get
            {
                System.Text.StringBuilder stb = new System.Text.StringBuilder();

                // An id of -1 skips the mapped line entirely.
                if (_error_id != -1)
                {
                    try
                    {
                        stb.Append("error* ");
                        stb.Append(base.Message);
                        stb.Append(" ");
                        // The table index is the id minus 6000, so eUnknown (6000) gives index 0
                        // and eGotoAnalysis (6001) gives index 1. Any other id throws here; the
                        // catch swallows it, and the text already appended to the builder stays.
                        stb.Append(ErrorMessages[_error_id - 6000]);
                        stb.Append(System.Console.Out.NewLine);
                    }
                    catch (IndexOutOfRangeException)
                    {
                        // ERROR_ID -> ERROR_MESSAGE 変換ができなかったら何もしない
                    }
                }
                // クラス名, メソッド名が記録されていたら
                if (_classname != null)
                {
                    stb.Append("\tCLASS : " + _classname + System.Console.Out.NewLine);
                }
                if (_mthname != null)
                {
                    stb.Append("\tMETHOD: " + _mthname + System.Console.Out.NewLine);
                }
                // The base message always ends the text, so when the id maps it appears twice.
                stb.Append("\tERROR : ");
                stb.Append(base.Message);

                return stb.ToString();
            }
        }
        #endregion
    }
}

namespace TorvaDor.Java.Decompiler.Hierarchical
{
    /// <summary>
    /// GOTO文解析
    /// Goto文をbreak文・continue文に置き換えます。
    /// </summary>
    public sealed class CGotoAnalysis
    {
        /// <summary>
        /// ブロック種別。isBlockIdentifierOf に渡す CBlockIdentifier.ID の値です。WHILE は条件の
        /// ある while と無限ループの両方、EXCEPTION は synchronized も含みます。CASE に応える
        /// ブロックはありません。
        /// </summary>
        private static class Kind
        {
            /// <summary>
            /// Each constant is a CBlockIdentifier.ID value cast to int, used as a mask for
            /// isBlockIdentifierOf.
            /// </summary>
            public const int CODE = (int)CBlockIdentifier.ID.BasicBlock;
            public const int ANONYMOUS = (int)CBlockIdentifier.ID.AnonymousBlock;
            public const int SWITCH = (int)CBlockIdentifier.ID.SwitchBlock;
            public const int IFTHENELSE = (int)CBlockIdentifier.ID.IfThenElseBlock;
            public const int LOOP = (int)CBlockIdentifier.ID.LoopBlock;
            /// <summary>
            /// Two ID values are OR-ed into one mask here, as they are for EXCEPTION.
            /// </summary>
            public const int WHILE = (int)(CBlockIdentifier.ID.EndlessLoopBlock | CBlockIdentifier.ID.WhileBlock);
            public const int DO_WHILE = (int)CBlockIdentifier.ID.DoWhileBlock;
            public const int FOR = (int)CBlockIdentifier.ID.ForBlock;
            public const int EXCEPTION = (int)(CBlockIdentifier.ID.ExceptionBlock | CBlockIdentifier.ID.SynchronizedBlock);
            public const int TRY_CATCH = (int)CBlockIdentifier.ID.ExceptionBlock;
            public const int TRY_FINALLY = (int)CBlockIdentifier.ID.SynchronizedBlock;
            public const int GOTO = (int)CBlockIdentifier.ID.GotoBlock;
            /// <summary>
            /// The bit just above GotoBlock; it is only ever combined with SWITCH in the mask tests
            /// below.
            /// </summary>
            public const int CASE = (int)CBlockIdentifier.ID.GotoBlock << 1;
        }

        //--------------------------
        //  メンバ変数
        //--------------------------
        /// <summary>追加したラベルキーなどが保持されているラベルテーブルオブジェクト</summary>
        private CLabeltable _label_tbl;
        /// <summary>次のcaseヘッダコードブロックを保持するためのスタック</summary>
        private Stack _next_case_stack;
        /// <summary>例外を吸収するブロックのラベルキーを記録しておくスタック</summary>
        private Stack _exception_exit_label_key_stack;

        /// <summary>ローカルで発生した例外</summary>
        private ArrayList _errors;

        //--------------------------
        //  コンストラクタ
        //--------------------------
        /// <summary>
        /// このクラスのオブジェクトを初期化して、実行体の準備を整えます。
        /// </summary>
        public CGotoAnalysis()
        {
            // The label table is held only for the length of one analyze call.
            _label_tbl = null;
            // During switch traversal this holds each case's NextCaseHeaderNode while that case is
            // being analysed.
            _next_case_stack = new Stack();
            // Its top entry, when present and non-null, becomes the target of a jump-to-finally
            // goto.
            _exception_exit_label_key_stack = new Stack();

            // Stays null until the first error is recorded, so Errors returns null after a clean
            // run.
            _errors = null;
        }

        #region プロパティ
        /// <summary>
        /// 内部で発生した例外集合をコレクション型で取得します。<br/>
        /// </summary>
        public ArrayList Errors
        {
            get
            {
                // Returns the live list, or null when no error was recorded.
                return _errors;
            }
        }
        #endregion
        #region メソッド
        #region public メソッド
        /// <summary>
        /// 解析開始<br/>
        /// </summary>
        /// <param name="label_tbl">ラベルテーブル</param>
        /// <param name="block">解析するブロック</param>
        public void analyze(CLabeltable label_tbl, IBlock block)
        {
            // Resets all working state so one instance can be reused for several blocks.
            _label_tbl = label_tbl;
            _next_case_stack.Clear();
            _exception_exit_label_key_stack.Clear();
            _errors = null;

            // Any exception from the traversal becomes a single eUnknown entry. Rewrites already
            // made to the tree before the failure remain in place.
            try
            {
                _analyzeGoto(block);
            }
            catch (Exception)
            {
                if (_errors == null)
                {
                    _errors = new ArrayList();
                }
                _errors.Add(new CGotoAnalysisException((int)CGotoAnalysisException.Errors.eUnknown));
            }
            finally
            {
                // Only the working data is dropped here; _errors is kept so the caller can read
                // Errors afterwards.
                _label_tbl = null;
                _next_case_stack.Clear();
                _exception_exit_label_key_stack.Clear();
            }
        }
        #endregion
        #region 作業用メソッド
        /// <summary>
        /// 作業用ローカル値の初期化
        /// </summary>
        /// <param name="label_tbl">ラベルテーブル</param>
        private void _init(CLabeltable label_tbl)
        {
            // Performs the same reset as the start of analyze.
            _label_tbl = label_tbl;
            _next_case_stack.Clear();
            _exception_exit_label_key_stack.Clear();
            _errors = null;
        }
        /// <summary>
        /// 作業用ローカル値のクリア
        /// </summary>
        private void _wk_clear()
        {
            // Performs the same cleanup as analyze's finally block, leaving _errors untouched.
            _label_tbl = null;
            _next_case_stack.Clear();
            _exception_exit_label_key_stack.Clear();
        }
        /// <summary>
        /// Maps a block's kind to the label-table kind used when creating a label for it. The first
        /// test that matches wins, and a block matching none of the six returns 0.
        /// </summary>
        private int _convKindOfLabel(IBlock iblock)
        {
            if (iblock.isBlockIdentifierOf(Kind.ANONYMOUS))
                return CLabeltable.ID_OF_ANONYMOUS;
            if (iblock.isBlockIdentifierOf(Kind.IFTHENELSE))
                return CLabeltable.ID_OF_IFTHENELSE;
            if (iblock.isBlockIdentifierOf(Kind.LOOP))
                return CLabeltable.ID_OF_LOOP;
            if (iblock.isBlockIdentifierOf(Kind.SWITCH))
                return CLabeltable.ID_OF_SWITCH;
            if (iblock.isBlockIdentifierOf(Kind.TRY_CATCH))
                return CLabeltable.ID_OF_TRY_CATCH;
            if (iblock.isBlockIdentifierOf(Kind.TRY_FINALLY))
                return CLabeltable.ID_OF_TRY_FINALLY;
            return 0;
        }
        /// <summary>
        /// Goto文解析
        /// </summary>
        /// <param name="goto_stmt">解析するGoto文</param>
        /// <param name="parent">Goto文を含むブロック</param>
        private CStatement _analyzeGoto(CGotoStatement goto_stmt, IBlock parent)
        {
            // Fast path: if the block right after the goto's block is the jump target, the goto
            // only falls through and can be marked deleted.
            if (parent.NextBlock != null)
            {
                IBlock blk = parent.NextBlock;

                CJadaBasicBlock header = (CJadaBasicBlock)blk.HeaderNode;
                // Turns the goto's label key into the target's basic-block number through the
                // goto's own label table.
                int next_blk_num = goto_stmt.getLabelTable().getBBNum(goto_stmt.getLabelKey());
                // 次のブロックが、飛び先の場合、statusを記録し終了する。
                if (header != null &&
                    (header.getNum() == next_blk_num || goto_stmt.getLabelKey().Equals(header.BeginPC) == true))
                {
                    goto_stmt.addStatus(CStatement.DELETE);
                    return goto_stmt;
                }

                // 次のブロックが、GotoBlockFlow(ゴールブロック)の場合、statusを記録し終了する
                CGotoBlockFlow gotobf = blk as CGotoBlockFlow;
                if (gotobf != null &&
                    gotobf.LabelKey.Equals(goto_stmt.getLabelKey()) == true)
                {
                    goto_stmt.addStatus(CStatement.DELETE);
                    return goto_stmt;
                }
            }

            // チェック対象のラベルが見つかるまで, 親をたどって遡っていく.
            CStatement stmt = _analyzeGotoFromParentBlock(goto_stmt, parent, null, 0, 0);
            if (stmt != null)
                return stmt;

            // No break or continue fits, so the goto stays and its label must be emitted. The row
            // is enabled and tagged with the garbage kind, and a row is created first if none
            // exists.
            CLabelInfo row = _label_tbl.getLabelInfo(goto_stmt.getLabelKey());
            if (row == null)
            {
                // Convert.ToInt32 needs a numeric label key (a PC); a key of another type throws,
                // and analyze then records eUnknown.
                _label_tbl.Append(CLabeltable.ID_OF_GARBAGE, Convert.ToInt32(goto_stmt.getLabelKey()));
                CLabelInfo lb_info = _label_tbl.getLabelInfo(goto_stmt.getLabelKey());
                lb_info.disable = false;
                lb_info.kinds |= CLabeltable.ID_OF_GARBAGE;
            }
            else
            {
                row.disable = false;
                row.kinds |= CLabeltable.ID_OF_GARBAGE;
            }

            // 見つからなかった場合はエラーを記録してGoto文をそのまま返す
            if (_errors == null)
            {
                _errors = new ArrayList();
            }
            // The error carries the goto's text from toString(0). The goto is returned unchanged,
            // so the output keeps a real goto.
            _errors.Add(new CGotoAnalysisException((int)CGotoAnalysisException.Errors.eGotoAnalysis, goto_stmt.toString(0)));

            return goto_stmt;
        }
        /// <summary>
        /// Goto文解析
        /// </summary>
        /// <param name="block">解析するブロック</param>
        private void _analyzeGoto(IBlock block)
        {
            // Reused across iterations; every branch that does not continue assigns it before it
            // is appended.
            CGotoStatement goto_stmt = null;

            if (block != null)
            {
                ArrayList block_body = block.BlockBody;
                if (block_body != null)
                {
                    // Dispatches on each child's kind. Code blocks get their trailing jump
                    // rewritten, and compound blocks are searched recursively.
                    foreach (IBlock blk in block_body)
                    {
                        if (blk.isBlockIdentifierOf(Kind.CODE) == true)
                        {
                            CJadaBasicBlock body_bb = (CJadaBasicBlock)blk;
                            // Goto文() 中に隠れ蓑が含まれていないかチェック
                            if (body_bb.isIdentifierOf(CBasicBlock.GOTO_DUMMY) &&
                                !body_bb.isIdentifierOf(448))
                            {
                                ArrayList successors = body_bb.getSuccessorsWithout(CBasicBlock.EXCEPTION_HANDLER); // 例外処理は無視する
                                // Zero or several successors means a conditional branch or an end,
                                // so no goto is built.
                                if (successors.Count != 1)
                                {
                                    continue;
                                }
                                goto_stmt = new CGotoStatement(_label_tbl, (successors[0] as CJadaBasicBlock).BeginPC);

                            }
                            else if (!body_bb.isIdentifierOf(8128))
                            {
                                ArrayList successors = body_bb.getSuccessorsWithout(CBasicBlock.EXCEPTION_HANDLER); // 例外処理は無視する
                                for (int i = 0; i < successors.Count; ++i)
                                {
                                    if (((CNode)successors[i]).isIdentifierOf((int)CBasicBlockIdentifier.BitKinds.eDummyLast))
                                    {
                                        // The index steps back after RemoveAt so the element
                                        // shifted into slot i is still checked. For example, [A,
                                        // dummyLast, B] removes index 1, resets i to 0, and the
                                        // loop then checks B at index 1.
                                        successors.RemoveAt(i);
                                        --i;
                                    }
                                }
                                if (successors.Count != 1)
                                {
                                    continue;
                                }
                                // The new goto targets the successor's begin PC, registered
                                // against the shared label table.
                                goto_stmt = new CGotoStatement(_label_tbl, (successors[0] as CJadaBasicBlock).BeginPC);

                            }
                            else if (body_bb.isIdentifierOf(CBasicBlock.GOTO_STATE) == true)
                            {
                                // Statement含めて作成したgotoは、その文を除去
                                try
                                {
                                    // The last statement must be a goto. If the cast fails, an
                                    // eUnknown error is recorded and the block is skipped with its
                                    // statements left as they are.
                                    goto_stmt = (CGotoStatement)body_bb.getLastStatement();
                                }
                                catch (InvalidCastException cast_ex)
                                {
                                    if (_errors == null)
                                    {
                                        _errors = new ArrayList();
                                    }
                                    _errors.Add(new CGotoAnalysisException((int)CGotoAnalysisException.Errors.eUnknown, ""));
                                    CMethodDebugger.WriteLine(cast_ex);
                                    continue;
                                }
                                // The goto is removed here and added back at the end in analysed
                                // form.
                                body_bb.removeLastStatement();

                            }
                            else if (body_bb.isIdentifierOf(CBasicBlock.JUMP_TO_FINALLY) == true)
                            {
                                // Finallyへのジャンプ処理
                                try
                                {
                                    // Only handled when an exit label key is on the stack;
                                    // otherwise the block is left alone.
                                    if (_exception_exit_label_key_stack.Count != 0 && _exception_exit_label_key_stack.Peek() != null)
                                    {
                                        // The goto is built from the block's last statement, then
                                        // pointed at the label on top of the stack.
                                        goto_stmt = new CGotoStatement((CStatement)body_bb.getLastStatement());
                                        goto_stmt.setLabelKey(_exception_exit_label_key_stack.Peek());
                                        goto_stmt.setLabelTable(_label_tbl);
                                    }
                                    else
                                    {
                                        continue;
                                    }
                                }
                                catch (InvalidCastException cast_ex)
                                {
                                    if (_errors == null)
                                    {
                                        _errors = new ArrayList();
                                    }
                                    _errors.Add(new CGotoAnalysisException((int)CGotoAnalysisException.Errors.eUnknown, ""));
                                    CMethodDebugger.WriteLine(cast_ex);
                                    continue;
                                }
                                body_bb.removeLastStatement();
                            }
                            else
                            {
                                continue;
                            }

                            // 解析したGoto文をブロックの末尾に追加する
                            body_bb.Statements.Add(_analyzeGoto(goto_stmt, body_bb));

                        }
                        else if (blk.isBlockIdentifierOf(Kind.IFTHENELSE) == true)
                        {
                            // Both branches are analysed. A null ElseBlock is harmless because
                            // _analyzeGoto(IBlock) ignores null.
                            IIfThenElseBlock ite_blk = blk as IIfThenElseBlock;
                            _analyzeGoto(ite_blk.ThenBlock);
                            _analyzeGoto(ite_blk.ElseBlock);

                        }
                        else if (blk.isBlockIdentifierOf(Kind.SWITCH) == true)
                        {
                            ArrayList case_blocks = (blk as ISwitchBlock).CaseBlocks;
                            foreach (ICaseBlock case_blk in case_blocks)
                            {
                                // Push and Pop bracket each case so the stack stays balanced. If
                                // the recursion throws, analyze clears the leftover entries.
                                _next_case_stack.Push(case_blk.NextCaseHeaderNode);
                                _analyzeGoto(case_blk as IBlock);
                                _next_case_stack.Pop();
                            }

                        }
                        else if (blk.isBlockIdentifierOf(Kind.FOR) == true)
                        {
                            IForBlock for_blk = blk as IForBlock;           // forブロック
                            // The for block's initialiser lives in its own basic block, outside
                            // BlockBody.
                            CJadaBasicBlock fi_bb = for_blk.InitBlock;      // forの初期化ノード ?int i = 0? 
                            if (fi_bb.isIdentifierOf(CBasicBlock.GOTO_STATE) == true)
                            {
                                // 初期化ノードのGoto文は削除する
                                (fi_bb.getLastStatement() as CGotoStatement).addStatus(CStatement.DELETE);
                            }
                            // Recursing on the for block itself analyses its body.
                            _analyzeGoto(blk);              // forブロック解析
                        }
                        else if (blk.isBlockIdentifierOf(Kind.ANONYMOUS | Kind.WHILE | Kind.DO_WHILE))
                        {
                            // Anonymous, while and do-while blocks are analysed through their own
                            // body.
                            _analyzeGoto(blk);

                        }
                        else if (blk.isBlockIdentifierOf(Kind.GOTO) == true)
                        {
                            // Goto文で終わるコードブロック
                            IGotoBlock goto_blk = blk as IGotoBlock;
                            // The goto block itself is passed as parent, so its NextBlock is
                            // checked for a fall-through.
                            CGotoStatement stmt = goto_blk.GotoStatement as CGotoStatement;
                            // The stored statement is replaced by the analysed result.
                            goto_blk.GotoStatement = _analyzeGoto(stmt, blk);

                        }
                        else if (blk.isBlockIdentifierOf(Kind.EXCEPTION))
                        {
                            // 例外処理ブロック
                            IExceptionBlock ecpt_blk = blk as IExceptionBlock;
                            // The try body is analysed first, then the finally block with its
                            // default handlers, then each catch handler.
                            _analyzeGoto(ecpt_blk.TryBlock);
                            IBlock fnly_blk = ecpt_blk.FinallyBlock as IBlock;
                            if (fnly_blk != null)
                            {
                                _analyzeGoto(fnly_blk);
                                foreach (IBlock df_handler_blk in (ecpt_blk.FinallyBlock as IFinallyBlock).DefaultHandlerBlocks)
                                {
                                    _analyzeGoto(df_handler_blk);
                                }
                            }
                            // catchブロック部分
                            foreach (IBlock handler_blk in ecpt_blk.HandlerBlocks)
                            {
                                _analyzeGoto(handler_blk);
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Goto文解析を、親Blockに向かって行います。
        /// </summary>
        /// <param name="goto_stmt">解析するGoto文</param>
        /// <param name="parent_block">検査を始める親ブロック</param>
        /// <param name="next_block">後続のブロック</param>
        /// <param name="loop_pass_cnt">通過したループの数</param>
        /// <param name="switch_pass_cnt">通過したswitchの数</param>
        /// <returns>意味付けされたブレイク・コンティニュー。見つからなければnull</returns>
        private CStatement _analyzeGotoFromParentBlock(CGotoStatement goto_stmt, IBlock parent_block, IBlock next_block, int loop_pass_cnt, int switch_pass_cnt)
        {
            // A null goto, for example from an `as` cast that failed in a caller, just gives no
            // result.
            if (goto_stmt == null)
                return null;

            // ラベルキーはBEGIN_PCの場合とブロックの場合がある
            IBlock target_blk = goto_stmt.getLabelKey() as IBlock;
            object temp_key;
            if (target_blk != null)
                temp_key = target_blk.HeaderNode.BeginPC;
            else
                temp_key = goto_stmt.getLabelKey();
            // Both the number and the PC of the target are kept, because header and exit nodes are
            // matched by either one.
            int target_blk_num = _label_tbl.getBBNum(temp_key); // ジャンプ先ノードの番号
            int target_blk_pc = Convert.ToInt32(temp_key);      // ジャンプ先のPC

            // next_parent_block records which ancestor owned the most recent non-empty follower;
            // it decides between a plain and a labelled break.
            IBlock next_parent_block = null;	                // next_blockが見つかった親のブロックを記録する
            IBlock next_blk_tmp = null;                         // anonymousブロックに入る前のnext_block

            // なければ親を検査する
            if (parent_block != null)
            {
                // Each pass examines one ancestor. It returns a continue at a loop head, stops
                // when the ancestor's exit is the target, or moves one level up.
                while (true)
                {
                    // 親ブロックに出口があれば記録しておく
                    CJadaBasicBlock mother_block_exit = parent_block.ExitNode; // 親アウトサイドノード
                    IBlock mother_block_next = parent_block.NextBlock;
                    if (parent_block.isBlockIdentifierOf(Kind.DO_WHILE) == true)
                    {
                        // DOブロック
                        CJadaBasicBlock db_blk = ((IDoWhileBlock)parent_block).ConditionBlock;
                        // The do-while condition block counts as the loop head only when it holds
                        // exactly one live statement, the test itself.
                        if (_compareStatementsSum(db_blk.Statements, 1) == 0 &&
                            (db_blk.getNum() == target_blk_num || db_blk.BeginPC == target_blk_pc))
                        {
                            // continueで処理する
                            return _makeContinueStatementForLoopBlock(goto_stmt, loop_pass_cnt, parent_block, next_block);
                        }
                        // Not this loop's head, so a loop is passed; a later break or continue
                        // must account for it.
                        ++loop_pass_cnt;
                    }
                    else if (parent_block.isBlockIdentifierOf(Kind.WHILE) == true)
                    {
                        // WHILEブロック
                        CJadaBasicBlock wb_blk = parent_block.HeaderNode;
                        // A while's header node is its condition, so a match means a jump back to
                        // the top.
                        if (wb_blk != null &&
                            (wb_blk.getNum() == target_blk_num || wb_blk.BeginPC == target_blk_pc))
                        {
                            // continueで処理する
                            return _makeContinueStatementForLoopBlock(goto_stmt, loop_pass_cnt, parent_block, next_block);
                        }
                        ++loop_pass_cnt;
                    }
                    else if (parent_block.isBlockIdentifierOf(Kind.FOR) == true)
                    {
                        IForBlock fb_blk = (IForBlock)parent_block;
                        CJadaBasicBlock fb_blk_con_node = fb_blk.ConditionBlock;
                        CJadaBasicBlock fb_blk_upd_node = fb_blk.UpdateBlock;
                        ArrayList body_stmts = fb_blk.UpdateStatements;
                        // A for loop's continue point is its condition, or its update block when
                        // update statements exist.
                        if (fb_blk_con_node.getNum() == target_blk_num || fb_blk_con_node.BeginPC == target_blk_pc ||
                            (body_stmts != null && body_stmts.Count > 0 &&
                                fb_blk_upd_node.getNum() == target_blk_num))
                        {
                            // continueで処理する
                            return _makeContinueStatementForLoopBlock(goto_stmt, loop_pass_cnt, parent_block, next_block);
                        }
                        ++loop_pass_cnt;
                    }
                    else if (parent_block.isBlockIdentifierOf(Kind.SWITCH) == true)
                    {
                        // Switches are counted separately from loops because a plain break leaves
                        // only the innermost of either.
                        ++switch_pass_cnt;
                    }
                    else if (parent_block.isBlockIdentifierOf(Kind.ANONYMOUS) == true)
                    {
                        // The follower from before this anonymous block is kept so the fallbacks
                        // below can use it.
                        next_blk_tmp = next_block;
                        if (_hasStatements(parent_block.NextBlock) == true)
                        {
                            next_block = parent_block.NextBlock;
                        }
                        // Outer ancestors are searched first with this block's follower; any
                        // result from there takes priority.
                        CStatement return_gs = _analyzeGotoFromParentBlock(goto_stmt, parent_block.ParentBlock,
                            next_block, loop_pass_cnt, switch_pass_cnt);
                        if (return_gs != null)
                        {
                            return return_gs;
                        }

                        // anonymousブロックの出口にジャンプする場合
                        if (mother_block_exit != null && mother_block_exit.getNum() == target_blk_num)
                        {
                            if (next_block != null)
                            {
                                // Exactly one loop or one switch was passed, so one break
                                // suffices. For example, with loop_pass_cnt 1 and switch_pass_cnt
                                // 0, a break lands right after that loop.
                                if ((loop_pass_cnt == 1 && switch_pass_cnt == 0) ||
                                    (loop_pass_cnt == 0 && switch_pass_cnt == 1))
                                {
                                    // An unlabelled break is used when the follower's owner is not
                                    // a switch.
                                    if (next_parent_block != null && next_parent_block.isBlockIdentifierOf(Kind.CASE | Kind.SWITCH) == false)
                                    {
                                        goto_stmt.setLabeling(false);
                                        return new CBreakStatement(goto_stmt);
                                    }
                                    else if (next_blk_tmp != null)
                                    {
                                        // Otherwise the break names this anonymous block, reusing
                                        // its label or creating and enabling one.
                                        object key = parent_block.LabelKey;
                                        if (key == null)
                                        {
                                            key = _label_tbl.Append(_convKindOfLabel(parent_block), parent_block);
                                            parent_block.LabelKey = key;
                                            _label_tbl.getLabelInfo(parent_block.LabelKey).disable = false;
                                        }
                                        goto_stmt.setLabelKey(key);
                                        goto_stmt.setLabeling(true);
                                        return new CBreakStatement(goto_stmt);
                                    }
                                    else
                                    {
                                        goto_stmt.setLabeling(false);
                                        return new CBreakStatement(goto_stmt);
                                    }
                                }
                                else if (next_block.isBlockIdentifierOf(Kind.GOTO))
                                {
                                    // 後続のGoto文の飛び先で親を検査する
                                    CGotoStatement next_goto_blk = ((IGotoBlock)next_block).GotoStatement.Clone() as CGotoStatement;
                                    object oldLabelKey = goto_stmt.getLabelKey();
                                    goto_stmt.setLabelKey(next_goto_blk.getLabelKey());
                                    CStatement next_return_gs = _analyzeGotoFromParentBlock(goto_stmt, parent_block.ParentBlock, next_blk_tmp, loop_pass_cnt,
                                        switch_pass_cnt);
                                    goto_stmt.setLabelKey(oldLabelKey);
                                    if (next_return_gs != null)
                                    {
                                        return next_return_gs;
                                    }
                                }
                                else if (next_block.isBlockIdentifierOf(Kind.CODE))
                                {
                                    CJadaBasicBlock next_bb_blk = next_block as CJadaBasicBlock;
                                    // A code follower whose last statement is a goto (GOTO_STATE)
                                    // is treated the same way.
                                    if ((next_bb_blk.getIdentifier() & CBasicBlock.GOTO_STATE) != 0)
                                    {
                                        CGotoStatement next_goto_blk = (next_bb_blk.getLastStatement() as CStatement).Clone() as CGotoStatement;
                                        object oldLabelKey = goto_stmt.getLabelKey();
                                        goto_stmt.setLabelKey(next_goto_blk.getLabelKey());
                                        CStatement next_return_gs = _analyzeGotoFromParentBlock(goto_stmt, parent_block.ParentBlock,
                                            next_blk_tmp, loop_pass_cnt, switch_pass_cnt);
                                        goto_stmt.setLabelKey(oldLabelKey);
                                        if (next_return_gs != null)
                                        {
                                            return next_return_gs;
                                        }
                                    }
                                }
                            }

                            // anonymousで内部ブロックから飛ぶとき用
                            return _makeBreakStatementForAnonymousBlock(goto_stmt, parent_block, next_blk_tmp);
                        }
                    }

                    // 親ブロックの出口がジャンプ先であれば、そのブロックを抜ける
                    if (mother_block_exit != null)
                    {
                        // Because && binds tighter than ||, this reads: the exit is the target, or
                        // the exit holds only one live statement, which is a goto to the same key.
                        if (mother_block_exit.getNum() == target_blk_num ||
                            (mother_block_exit.isIdentifierOf(CBasicBlock.GOTO_STATE)) &&
                            (_compareStatementsSum(mother_block_exit.Statements, 1) == 0) &&
                            (mother_block_exit.Statements[0] is CGotoStatement) &&
                            ((CGotoStatement)mother_block_exit.Statements[0]).getLabelKey().Equals(temp_key) == true)
                        {
                            break;
                        }
                    }
                    // 出口がない場合、NEXTの解析をする
                    else if (mother_block_next != null &&
                        mother_block_next.isBlockIdentifierOf(Kind.GOTO) == true &&
                        ((IGotoBlock)mother_block_next).GotoLabelKey.Equals(temp_key) == true)
                    {
                        break;
                    }
                    // nextブロックの有無で後述の処理がでわかれるので、next_blockの退避が必要になる
                    if (_hasStatements(parent_block.NextBlock) == true)
                    {
                        next_block = parent_block.NextBlock;
                        next_parent_block = parent_block;
                    }
                    parent_block = parent_block.ParentBlock;

                    // 最後（一番外のブロック）まで親を検査して見つからなかったらnullを返す。
                    if (parent_block == null)
                    {
                        return null;
                    }
                }

                // After stopping at parent_block, the same one-construct rule as in the anonymous
                // case chooses between an unlabelled and a labelled break.
                if ((loop_pass_cnt == 1 && switch_pass_cnt == 0) ||
                    (loop_pass_cnt == 0 && switch_pass_cnt == 1))
                {
                    if (next_parent_block != null && next_parent_block.isBlockIdentifierOf(Kind.CASE | Kind.SWITCH) == false)
                    {
                        goto_stmt.setLabeling(false);
                        return new CBreakStatement(goto_stmt);
                    }
                    else if (next_block != null)
                    {
                        // The labelled break names parent_block, the block whose exit is the
                        // target.
                        object key = parent_block.LabelKey;
                        if (key == null)
                        {
                            key = _label_tbl.Append(_convKindOfLabel(parent_block), parent_block);
                            parent_block.LabelKey = key;
                            _label_tbl.getLabelInfo(parent_block.LabelKey).disable = false;
                        }
                        goto_stmt.setLabelKey(key);
                        goto_stmt.setLabeling(true);
                        return new CBreakStatement(goto_stmt);
                    }
                    else
                    {
                        // No following code, so an unlabelled break is used.
                        goto_stmt.setLabeling(false);
                        return new CBreakStatement(goto_stmt);
                    }
                }
                // This is reached with several loops or switches passed, or with none. A labelled
                // break is used when code follows or when loops or switches were passed (falling
                // out of the inner one does not reach the target), and otherwise the goto is
                // deleted.
                return _makeBreakStatementForBlock(goto_stmt, parent_block, (loop_pass_cnt + switch_pass_cnt > 0) ? parent_block : next_block);
            }
            // With no parent to start from there is nothing to climb, so the result is null.
            return null;
        }

        /// <summary>
        /// 通過したループの数に応じてContinue文またはBreak文を作成
        /// </summary>
        /// <param name="goto_stmt">元のGoto文</param>
        /// <param name="loop_cnt">通過したループの数</param>
        /// <param name="loop_block">continueの対象となるループブロック</param>
        /// <param name="next_block">後続のブロック</param>
        /// <returns>作成した文</returns>
        private CGotoStatement _makeContinueStatementForLoopBlock(CGotoStatement goto_stmt, int loop_cnt, IBlock loop_block, IBlock next_block)
        {

            // loop_cnt counts the inner loops passed before the target loop. With 0, the goto is
            // an ordinary continue of the innermost loop.
            if (loop_cnt > 0)
            {
                // One inner loop passed and no code after it: breaking the inner loop reaches the
                // outer loop's condition. For example, a goto to the outer head from inside an
                // inner loop that ends the outer body becomes a break.
                if (loop_cnt == 1 && next_block == null)
                {
                    // ループのみのpass -> break
                    return new CBreakStatement(goto_stmt);
                }
                else
                {
                    // ループをネストしているpassはラベルを使う
                    object ky = loop_block.LabelKey;
                    // Otherwise a labelled continue on the target loop is used. The label is
                    // created if missing, enabled, and switched from the garbage kind to the loop
                    // kind.
                    if (ky == null)
                    {
                        ky = _label_tbl.Append(CLabeltable.ID_OF_LOOP, loop_block);
                        loop_block.LabelKey = ky;
                        CLabelInfo li = _label_tbl.getLabelInfo(ky);
                        li.disable = false;
                        li.kinds &= ~CLabeltable.ID_OF_GARBAGE;
                        li.kinds |= CLabeltable.ID_OF_LOOP;
                    }
                    goto_stmt.setLabelKey(ky);
                    goto_stmt.setLabeling(true);
                    return new CContinueStatement(goto_stmt);
                }
            }
            else
            {
                // ループの親からのcontinue
                CContinueStatement cts = new CContinueStatement(goto_stmt);
                // A continue with nothing after it at the end of the body changes nothing, so it
                // is marked deleted. Both paths return the same continue.
                if (next_block == null)
                {
                    cts.addStatus(CStatement.DELETE);
                    return cts;
                }
                return cts;
            }
        }
        /// <summary>
        /// Anonymousブロックの場合BreakStatementを返す
        /// </summary>
        /// <param name="goto_stmt">元のGoto文</param>
        /// <param name="anonymous_block">抜けるAnonymousブロック</param>
        /// <param name="next_block">後続のブロック</param>
        /// <returns>作成した文</returns>
        private CGotoStatement _makeBreakStatementForAnonymousBlock(CGotoStatement goto_stmt, IBlock anonymous_block, IBlock next_block)
        {
            // With code after the goto, falling off would run that code, so a labelled break on
            // the anonymous block is needed.
            if (next_block != null)
            {
                object ky = anonymous_block.LabelKey;
                if (ky == null)
                {
                    ky = _label_tbl.Append(CLabeltable.ID_OF_ANONYMOUS, anonymous_block);
                    anonymous_block.LabelKey = ky;
                    CLabelInfo li = _label_tbl.getLabelInfo(anonymous_block.LabelKey);
                    li.disable = false;
                    li.kinds &= ~CLabeltable.ID_OF_GARBAGE;
                    li.kinds |= CLabeltable.ID_OF_ANONYMOUS;
                }
                goto_stmt.setLabelKey(ky);
                goto_stmt.setLabeling(true);
                return new CBreakStatement(goto_stmt);
            }
            else
            {
                // With no code after it, control already reaches the block's exit, so the goto is
                // deleted.
                goto_stmt.addStatus(CStatement.DELETE);
                return goto_stmt;
            }
        }
        /// <summary>
        /// 汎用的なブロックの場合BreakStatementを返す
        /// </summary>
        /// <param name="goto_stmt">元のGoto文</param>
        /// <param name="block">抜けるブロック</param>
        /// <param name="next_block">後続のブロック</param>
        /// <returns>作成した文</returns>
        private CGotoStatement _makeBreakStatementForBlock(CGotoStatement goto_stmt, IBlock block, IBlock next_block)
        {
            // Same rule as for anonymous blocks, except that the label kind comes from
            // _convKindOfLabel.
            if (next_block != null)
            {
                object ky = block.LabelKey;
                if (ky == null)
                {
                    ky = _label_tbl.Append(_convKindOfLabel(block), block);
                    block.LabelKey = ky;
                    _label_tbl.getLabelInfo(block.LabelKey).disable = false;
                }
                goto_stmt.setLabelKey(ky);
                goto_stmt.setLabeling(true);
                return new CBreakStatement(goto_stmt);
            }
            else
            {
                // When deleting, the row for the goto's original target is disabled so no label is
                // emitted for it.
                _label_tbl.getLabelInfo(goto_stmt.getLabelKey()).disable = true;
                goto_stmt.addStatus(CStatement.DELETE);
                return goto_stmt;
            }
        }

        /// <summary>
        /// 次のノードが、Goto文を始めとした、Gotoの意味をなす文であるかを判定し、Goto文を返す。
        /// 主にcaseのgotoに向かう場合の処理として
        /// </summary>
        /// <param name="now_block">現在のブロック</param>
        /// <param name="next_block">後続のブロック</param>
        /// <param name="loop_pass_cnt">通過したループの数</param>
        /// <param name="switch_pass_cnt">通過したswitchの数</param>
        /// <returns>解析されたGoto文。該当しなければnull</returns>
        private CGotoStatement _checkMakeGotoStatement(IBlock now_block, IBlock next_block, int loop_pass_cnt, int switch_pass_cnt)
        {
            // Only a goto block directly after now_block is considered. Its goto is run through
            // the parent climb starting at now_block.
            IBlock next = now_block.NextBlock;
            if (next != null && next.isBlockIdentifierOf(Kind.GOTO) == true)
            {
                IGotoBlock goto_blk = (IGotoBlock)next;
                return _analyzeGotoFromParentBlock(goto_blk.GotoStatement as CGotoStatement, now_block, next_block, loop_pass_cnt, switch_pass_cnt) as CGotoStatement;
            }
            return null;
        }

        /// <summary>
        /// 削除されていない文の数を比較する
        /// </summary>
        /// <param name="stmts">文の集合</param>
        /// <param name="count">比較する数</param>
        /// <returns>等しければ0, 多ければ1, 少なければ-1</returns>
        private int _compareStatementsSum(ArrayList stmts, int count)
        {
            // Counts statements not flagged DELETE and stops as soon as the count exceeds the
            // limit.
            int sum = 0;
            foreach (CStatement stmt in stmts)
            {
                if ((stmt.getStatus() & CStatement.DELETE) == 0)
                {
                    ++sum;
                    if (sum > count)
                    {
                        // Returns early, because the total can only grow from here.
                        return 1;
                    }
                }
            }
            int retn = 0;
            // ~0 is -1, so fewer than count gives -1. For example, count 1 with [deleted, live]
            // gives 0, and an empty list with count 0 also gives 0.
            if (sum != count)
                retn = ~retn;
            return retn;
        }
        /// <summary>
        /// ブロックが削除されていない文を持つかを判定する
        /// </summary>
        /// <param name="iblock">判定するブロック</param>
        /// <returns>文を持てばtrue</returns>
        private bool _hasStatements(IBlock iblock)
        {
            // A missing block has no statements.
            if (iblock == null)
                return false;
            if (iblock.isBlockIdentifierOf(Kind.CODE) == true)
            {
                CJadaBasicBlock cd_blk = iblock as CJadaBasicBlock;
                // A code block counts only if at least one statement is not deleted.
                return (_compareStatementsSum(cd_blk.Statements, 0) != 0) ? true : false;
            }
            // Non-code blocks count as having content, even when empty.
            return true; // codeブロック以外はtrue
        }
        #endregion
        #endregion
    }
}
