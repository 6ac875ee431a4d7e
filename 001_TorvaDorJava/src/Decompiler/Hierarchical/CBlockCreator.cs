/*
 * Turns the basic blocks of one method into a tree of structured blocks: if/else, switch/case,
 * while, for, do-while, try/catch/finally, synchronized and anonymous blocks. It reads the
 * dominator tree and other control data from a CControlAnalyzer. create sets up working state,
 * then _marge walks a block list in order. For each unplaced block, _marge either unwraps a
 * pending nest (loops and exception regions built by _createNestBlock and kept per block number in
 * _wk_nest_info_array) or builds an if or switch block, calling _marge again for every inner body.
 * Placed blocks are marked with the VisitSign object, so VisitSign must be set before create.
 * Block ranges travel as a list paired with a bit list holding one entry per 32 block numbers.
 */
namespace TorvaDor.Java.Decompiler.Hierarchical {
    using System;
    using System.Collections;
    
    using TorvaDor.Node;
    using TorvaDor.Java.DisAssembler.ClassFile;
	using TorvaDor.Java.DisAssembler.ClassFile.Attribute;
	using TorvaDor.Java.Decompiler.Flow;
    using TorvaDor.Java.Decompiler.Hierarchical.Block;
    using TorvaDor.Java.Decompiler.Node;
    using TorvaDor.Control.Flow.Node;
	using TorvaDor.Java.Decompiler.Node.Expression;
    using TorvaDor.Java.Decompiler.Node.Statement;
	using TorvaDor.Util;
	using TorvaDor.Util.Calculation;

	public sealed partial class CBlockCreator {

        /// <summary>
        /// Result of _decideLoopKind. In _createLoopBlockInfo, eDoWhile leads to a do-while nest.
        /// eEndlessLoop leads to a while nest built with the endless flag set. eWhile leads to
        /// either form depending on the branch that asked.
        /// </summary>
        enum Kinds {
            eDoWhile = 0x02,
            eWhile = 0x01,
            eEndlessLoop = 0x3
        }

		/// <summary>
		/// Marker compared through isAcceptOf and stored through setAccept; a block whose accept
		/// value equals it counts as already placed and is skipped by _marge and the body
		/// collectors.
		/// </summary>
		private object _VisitSign;
        private CControlAnalyzer _control = null;

		/// <summary>
		/// Working copy of the control's exception table. _createExceptionNestInfo removes entries
		/// as it claims them, so a claimed range stops matching _checkMakeException for later
		/// blocks.
		/// </summary>
		private ArrayList _wk_exception_tbl = null;
		/// <summary>
		/// Indexed by block number. Null means the block has not been analysed. An empty list means
		/// it was analysed and found to head no nest. Otherwise the list holds pending nest blocks
		/// with the outermost at index 0, which _convNestBlockIntoBlock pops one at a time.
		/// </summary>
		private ArrayList []_wk_nest_info_array = null;

        /// <summary>
        /// Block list and bit list of the _marge call in progress. _convNestBlockIntoBlock,
        /// _checkMakeForBlock, _createLoopBlockInfo and _decideLoopKind read them as the current
        /// range.
        /// </summary>
        private ArrayList _now_bb_set = null;
        private ArrayList _now_bb_bit_set = null;

        /// <summary>
        /// Last block appended at the current _marge level. _checkMakeForBlock uses it to see
        /// whether the plain block just before a loop condition can supply a for initializer.
        /// </summary>
        private IBlock _pre_block = null;
        private Stack _wk_sync_stack = null;
        private ArrayList _errors;

        /// <summary>
        /// Exception entries grouped for the block being analysed. _createExceptionNestInfo sets it
        /// to the same list it drains, so choiceTryBody's removals end that loop.
        /// </summary>
        private ArrayList _wk_using_ex;

		/// <summary>
		/// Write-only; must hold the marker for this pass before create is called, since every
		/// placement test compares against it.
		/// </summary>
		public object VisitSign {
			set { _VisitSign = value; }
        }

        public CBlockCreator() {
            _wk_sync_stack = new Stack();
        }

        /// <summary>
        /// Builds the whole block tree for one method. Returns a CBlockFlow whose body is the
        /// top-level block sequence, or null after recording an error.
        /// </summary>
        public IBlock create(CControlAnalyzer control)
        {
            _init(control);
			// Depth-first path order from the control analysis sets the order in which top-level
			// blocks are visited.
			ArrayList entry_list = _control.getDfs().AllPath;

            CBlockFlow retval = new CBlockFlow();

            // The top-level range holds every block. Each word is -1, whose 32 bits are all set;
            // for example, a max block number of 70 gives 70/32+1 = 3 words.
            ArrayList bb_check_bit = new ArrayList();
            int idx;
            for (idx = 0; idx < (_control.getBasicBlockMaxNum() / 32 + 1); ++idx) {
                bb_check_bit.Add(-1);
            }

            // A copy is passed because _marge may insert a try statement's exit block into the
            // list it walks.
            try {
				retval.BlockBody = _marge(new ArrayList(entry_list), bb_check_bit, retval);
            } catch (Exception ex) {
                // Any exception escaping the build is logged and recorded as error 6000, and null
                // is returned in place of a partial tree.
                CMethodDebugger.Write(ex);
                if (_errors == null) {
                    _errors = new ArrayList();
                }
                _errors.Add(new CBlockCreatorException(6000, ""));
                return null;
            } finally {
                // Working references are dropped whether or not the build succeeded, so the
                // control data is not held between calls.
                _control = null;
                _wk_nest_info_array = null;
                _wk_exception_tbl = null;
                _wk_sync_stack.Clear();
            }
            return retval;
        }

        /// <summary>
        /// Null until a build records an error; _init resets it at the start of each create.
        /// </summary>
        public ArrayList Errors {
            get {
                return _errors == null ? null : _errors;
            }
        }

        /// <summary>
        /// Prepares per-method state. The nest array has one slot per block number. The exception
        /// table is copied into a new list, so the removals made while claiming ranges leave the
        /// control's own table intact.
        /// </summary>
        private void _init(CControlAnalyzer control) {
            _control = control;
            _wk_nest_info_array = new ArrayList[control.getBasicBlockMaxNum()];
            if (control.getExceptTable() != null) {
                _wk_exception_tbl = new ArrayList(control.getExceptTable());
            } else {
                _wk_exception_tbl = null;
            }

            _wk_sync_stack.Clear();
			_errors = null;
        }

        private void _wk_clear() {
            _control = null;
            _wk_nest_info_array = null;
            _wk_exception_tbl = null;
            _wk_sync_stack.Clear();
        }

        /// <summary>
        /// ブロック情報生成
        /// </summary>
        /// <param name="node_list">ブロックの集合の対象範囲</param>
        /// <param name="node_bit_list">ブロックの集合の対象範囲</param>
        /// <param name="parent_block">親のブロック</param>
        /// <returns></returns>
        private ArrayList _marge(ArrayList node_list, ArrayList node_bit_list, IBlock parent_block)
        {
            const bool on = true;
            // Nested _marge calls (through nest unwrapping, if bodies and case bodies) overwrite
            // the current-range fields, so the caller's pair is saved here and put back before
            // returning.
            ArrayList saved_bb_set = _now_bb_set;
            ArrayList saved_bb_bit_set = _now_bb_bit_set;
			CJadaBasicBlock bb; // ループ用の変数
			CJadaBasicBlock previous_bb = null; 
			ArrayList retval = new ArrayList(); // 戻り値
			CJadaBasicBlock backedge_bb;
            int sum_nodes;
            int j;
            IBlock block_info;
            CForBlockFlow forblock_info;

            // The current range becomes this call's list and bits; _pre_block restarts so a for
            // initializer is only looked for among blocks of this level.
            _now_bb_set = node_list;
            _now_bb_bit_set = node_bit_list;
            _pre_block = null;

            // Held apart from node_list.Count because a try statement's exit block may be inserted
            // after j, and the count is then raised by one.
            sum_nodes = node_list.Count;

            //   ディスパッチノードからのエッジ順
            //   正しい順序（ネストが迷路を転置するような順序）：上（前）から順。
            for (j = 0; j < sum_nodes; ++j) {
				bb = (CJadaBasicBlock) node_list[j];
                // Blocks already placed by a nested call, and dispatch entries, add nothing here.
                // A block consumed inside an earlier nest in this same loop is skipped this way.
                if (!bb.isAcceptOf(_VisitSign) && !bb.isIdentifierOf(CBlockIdentifier.eOfDispatchEntry)) {
                    // 先行する文の作成
                    CAnonymousBlockFlow ab_block = _makeAnonymousBlock(previous_bb, bb, retval, parent_block);
                    // When the previous block is not tied to the current one by the dominate test,
                    // everything gathered so far is wrapped in one anonymous block. The result
                    // list restarts with that block; for example, [A, B] followed by C becomes
                    // [anon{A, B}].
                    if (ab_block != null) {
                        retval = new ArrayList();
						_pre_block = ab_block;
						_add(retval, ab_block);
                    }

                    // 先行ブロックの設定
                    previous_bb = bb;

					// A nest is attempted when nest info already exists for the block, it begins a
					// catch handler, or its start pc falls in an unclaimed exception range.
					if (_wk_nest_info_array[bb.getNum()] != null || bb.isIdentifierOf(CBlockIdentifier.eOfCatchEntry) == on
						|| _checkMakeException(bb.BeginPC)==on) {
						// ネストブロックの作成
                        _createNestBlock(bb);

                        // Pops one nest level. When that nest's body starts with the same block,
                        // the inner _marge reaches this block again and pops the next level, so
                        // stacked nests around one header unfold one per call. An exhausted list
                        // gives null, and the block is then placed as itself below.
                        IBlock nest_block = _convNestBlockIntoBlock(bb);

						// ブロック情報を登録
						if (nest_block != null) {
                            nest_block.ParentBlock = parent_block;
							_add(retval, nest_block);
							_pre_block = nest_block;

							// for文の場合は前に初期化式のブロックがないか確認
							forblock_info = nest_block as CForBlockFlow;
							if (forblock_info != null) {
                                // The block that supplied the for initializer was already appended
                                // at this level; it is taken out and the NextBlock chain is
                                // relinked around it.
                                _remove(retval, forblock_info.InitBlock as IBlock);
								backedge_bb = forblock_info.BackedgeBlock;

								// A back-edge block flagged eOfNotContained gets an empty update
								// list and keeps all its statements.
								if (!backedge_bb.isIdentifierOf(CBlockIdentifier.eOfNotContained)) {
									forblock_info.UpdateBlock = backedge_bb;
									// The back-edge block's trailing updates of the condition's
									// variables (and its goto) are moved into the for update list
									// and removed from the block, so they print once in the for
									// header; the body statements before them stay in the block.
									forblock_info.UpdateStatements = _getUpdateStatements(forblock_info.ConditionBlock, backedge_bb.Statements);

									// The back-edge block no longer ends a post-tested loop once
									// its updates move into the for header, so eOfPost is cleared
									// and its final goto is marked ignored so it is not printed.
									if (backedge_bb.isIdentifierOf(CBlockIdentifier.eOfPost) == on) {
										backedge_bb.setIdentifier(backedge_bb.getIdentifier() & ~(CBlockIdentifier.eOfPost));
										((CGotoStatement)forblock_info.UpdateBlock.getLastStatement()).setStatus(StatementStatus.eIgnore);
									}
									// Trims exactly the statements copied to the update list off
									// the end. For example, with 5 statements and 2 updates,
									// RemoveRange(3, 2) drops the last two.
									backedge_bb.Statements.RemoveRange(backedge_bb.Statements.Count - forblock_info.UpdateStatements.Count, forblock_info.UpdateStatements.Count);
								} else {
									forblock_info.UpdateStatements = new ArrayList();
								}
                            } else {
                                CDoWhileBlockFlow dowhile_info = nest_block as CDoWhileBlockFlow;

                                if (dowhile_info != null) {
                                    // 【ネスト情報のブロック化】 do-while文追加
                                    CBlockFlow cond_block;
                                    // Linking the last body element to the condition block lets a
                                    // NextBlock walk run from the body into the loop test.
                                    ArrayList body = dowhile_info.BlockBody;
                                    if (body.Count > 0) {
                                        ((IBlock)body[body.Count - 1]).NextBlock = dowhile_info.ConditionBlock;
                                    }

                                    // do-whileでゴミのbody noを回避する処理
                                    CJadaBasicBlock no_body_bb = dowhile_info._no_body_bb;
                                    // _no_body_bb is the back edge's successor other than the
                                    // header, that is, where control goes when the loop ends. A
                                    // goto block to its label is placed after the do-while at this
                                    // level.
                                    if (no_body_bb != null) {
                                        object label_key = no_body_bb.BeginPC;
                                        cond_block = new CGotoBlockFlow(
                                            new CGotoStatement(_control.getLabelTable(), label_key),
                                            _control.getBasicBlockFromPc(label_key)
                                        );
                                        cond_block.ParentBlock = parent_block;
                                        _add(retval, cond_block);
                                        _pre_block = cond_block;
                                    }
                                } else {
                                    CExceptionBlockFlow try_block = nest_block as CExceptionBlockFlow;
                                    if (try_block != null) {
										// A try statement's exit block found inside this range is
										// moved up to follow the try, provided there are blocks
										// left after it. If it also appears later in the list, the
										// visit marker skips the later copy.
										if (try_block._exit_bb_test != null && node_list.Count > j + 1 
											&& CBitCalculation.contain(node_bit_list, try_block._exit_bb_test.getNum()) == on) {
											node_list.Insert(j + 1, try_block._exit_bb_test);
											sum_nodes++;
										}									
									}
                                }
                            }
						}
					}

					// A monitor block here wraps the next block's first nest in a synchronized
					// block before that block is reached. The monitor block is then marked
					// visited, so the test below does not add it.
					_makeSetSynchronizedNestBlockInfo(bb);

					// The nest unwrapped above may already have placed this block inside its body,
					// and then it must not be added a second time at this level.
					if (!bb.isAcceptOf(_VisitSign)) {
						bb.ParentBlock = parent_block;

						// Conditional and switch headers get a structured block of their own; any
						// other block is appended as a plain statement block.
						if (bb.isIdentifierOf(CBlockIdentifier.eOfIfThenElse) == on) {
                            block_info = _createIfThenElseBlock(bb);
                            block_info.ParentBlock = parent_block;
                            _add(retval, block_info);
							_pre_block = block_info;
						}
						else if (bb.isIdentifierOf(CBlockIdentifier.eOfSwitch) == on) {
                            block_info = _createSwitchBlock(bb);
                            block_info.ParentBlock = parent_block;
                            _add(retval, block_info);
							_pre_block = block_info;
						} else {
							_add(retval, bb);
							_pre_block = bb;
						}
					}
                    // Marked in all cases so that later lists holding this block, at this or an
                    // enclosing level, skip it.
                    bb.setAccept(_VisitSign);
                }
            }

            // Restores the caller's range so the caller's later nest and for checks see its own
            // range.
            _now_bb_set = saved_bb_set;
            _now_bb_bit_set = saved_bb_bit_set;
			return retval;
        }


		/// <summary>
		/// 支配木をたどり、挿入可能な子ノードを集める。
		/// </summary>
		/// <param name="bb">基点のブロック</param>
		/// <param name="body_list">集めたノードの格納先</param>
		private void _getRealBody(CJadaBasicBlock bb, ArrayList body_list) {
			// Collects, in preorder, the dominator-tree descendants of bb that pass
			// _checkInsertNode. The walk stops at any child that fails, so nothing below a
			// rejected child is collected.
			const bool on = true;
			CJadaBasicBlock child_bb;
			IEnumerator e1 = bb.Dominator.getImmediateChildren().GetEnumerator();
			if (e1.MoveNext()) {
				do {
					child_bb = (CJadaBasicBlock)e1.Current;
					if (this._checkInsertNode(bb, child_bb) == on) {
						body_list.Add(child_bb);
						this._getRealBody(child_bb, body_list);
					}
				} while (e1.MoveNext());
			}
		}

		/// <summary>
		/// Returns false as soon as a predecessor of insert_bb fails both dominate checks, against
		/// insert_bb and against parent_bb; a block with no predecessors passes.
		/// _createIfThenElseBlock, _getSwitchExit, _decideLoopKind and _makeWhileNestInfo use a
		/// failing child as the exit of the construct.
		/// </summary>
		private bool _checkInsertNode(CJadaBasicBlock parent_bb, CJadaBasicBlock insert_bb) {
			const bool on = true;
			CJadaBasicBlock pred_bb;
			IEnumerator e = insert_bb.Predecessors.GetEnumerator();
			if (e.MoveNext()) {
				do {
					pred_bb = (CJadaBasicBlock)e.Current;
					if (pred_bb.Dominator.dominate(insert_bb.getNum()) != on
							&& parent_bb.Dominator.dominate(pred_bb.getNum()) == false)
						return false;
				} while (e.MoveNext());
			}
			return true;
		}

		/// <summary>
		/// Adds bb's dominator-tree descendants in preorder, leaving out bb itself and any block
		/// already placed. The bit list doubles as a guard, so a block already set is not added
		/// twice and its subtree is not walked again.
		/// </summary>
		private void _collectBody(ArrayList body_list, ArrayList body_bit_list, CJadaBasicBlock bb) {
			CJadaBasicBlock child_bb;
			IEnumerator e = bb.Dominator.getImmediateChildren().GetEnumerator();
			if (e.MoveNext()) {
				do {
					child_bb = (CJadaBasicBlock)e.Current;
					if (!child_bb.isAcceptOf(_VisitSign))
						if (CBitCalculation.contain(body_bit_list, child_bb.getNum()) == false) {
							body_list.Add(child_bb);
							CBitCalculation.@set(body_bit_list, child_bb.getNum(), true);
							this._collectBody(body_list, body_bit_list, child_bb);
						}
				} while (e.MoveNext());
			}
		}

		/// <summary>
		/// True when this node, or any node below it through
		/// getImmediateChildrenWithout(eAllFlags), already carries the visit marker.
		/// _decideLoopKind treats such a sibling as a sign of a plain while.
		/// </summary>
		private bool _checkVisitOfImmediate(CDominatorNode current_node) {
			const bool on = true;
			if (current_node.getAccept().Equals(_VisitSign) == on)
				return true;

			IEnumerator e = current_node.Dominator.getImmediateChildrenWithout(CBlockIdentifier.eAllFlags).GetEnumerator();
			if (e.MoveNext()) {
                do {
                    if (_checkVisitOfImmediate((CDominatorNode)e.Current) == on)
                        return true;
                } while (e.MoveNext());
            }
			return false;
		}

		/// <summary>
		/// Pointer form of the removal below; besides removing bb and its subtree, it lowers the
		/// caller's counter through sum.
		/// </summary>
		private unsafe void _removeImDom(int* sum, CJadaBasicBlock bb, ArrayList body, ArrayList bit_range) {
			if (CBitCalculation.contain(bit_range, bb.getNum())) {
				IEnumerator e = bb.Dominator.getImmediateChildren().GetEnumerator();
				if (e.MoveNext()) {
					do {
                        _removeImDom(e.Current as CJadaBasicBlock, body, bit_range);
					} while (e.MoveNext());
				}
				body.Remove(bb);											// 対象開放
				CBitCalculation.@set(bit_range, bb.getNum(), false);	// ビットベクタ操作
				*sum = *sum - 1;											// 参照渡しでコール数操作
			}
		}

		/// <summary>
		/// Removes bb and, recursively, its dominator-tree descendants from the body and clears
		/// their bits. A block whose bit is already clear cuts off its whole subtree from the walk.
		/// </summary>
		private void _removeImDom(CJadaBasicBlock bb, ArrayList body, ArrayList bit_range) {
			if( CBitCalculation.contain(bit_range, bb.getNum()) ){
				IEnumerator e = bb.Dominator.getImmediateChildren().GetEnumerator();
				if (e.MoveNext()) {
					do	{
                        _removeImDom(e.Current as CJadaBasicBlock, body, bit_range);
					} while (e.MoveNext());
				}
				body.Remove(bb);											// 対象開放
				CBitCalculation.@set(bit_range, bb.getNum(), false);	// ビットベクタ操作
			}
		}

		/// <summary>
		/// Empty bit list sized like the one in create, one entry per 32 block numbers; for
		/// example, a max block number of 64 gives 3 zero entries.
		/// </summary>
		private ArrayList _createBitList() {
			int num = _control.getBasicBlockMaxNum() / 32 + 1;
			ArrayList bit_list = new ArrayList();
			for (int i = num;i > 0;i--)
				bit_list.Add(0);
			return bit_list;
		}

		/// <summary>
		/// Keeps the sibling chain: the old last element's NextBlock points at the block being
		/// appended. Every element must be an IBlock.
		/// </summary>
		private void _add(ArrayList body, IBlock block) {
			if (body.Count > 0) {
                IBlock pec = body[body.Count - 1] as IBlock;
                pec.NextBlock = block;
			}
			body.Add(block);
		}

        /// <summary>
        /// Removes matching elements and points the preceding element's NextBlock at the removed
        /// block's successor. A null block matches nothing, so the list is left as it is.
        /// </summary>
        private void _remove(ArrayList body, IBlock block) {
			const bool on = true;

			for (int i = 0; i < body.Count; i++) {
                if (body[i].Equals(block) == on) {
					if (i > 0) {
                        IBlock tmp_block = body[i] as IBlock;
                        IBlock pec = body[i - 1] as IBlock;
                        pec.NextBlock = tmp_block.NextBlock;
                    }
					body.RemoveAt(i);
                }
			}
		}

		/// <summary>
		/// Builds an if block for a two-way conditional header. Each branch is either inlined as a
		/// recursively merged body or replaced by a goto to its label. A branch that is the exit
		/// node gets no block. Returns null if any reference along the way is null.
		/// </summary>
		private CBlockFlow _createIfThenElseBlock(CJadaBasicBlock bb) {
			const bool on = true;
            const bool off = false;

			try {
                ArrayList successor_bb = bb.getSuccessorsWithout(CBlockIdentifier.eOfDispatch);

                // ここには三出条件式に来るので本来はこんなことにはならない。
				if (successor_bb.Count == 1)
					return new CIfBlockFlow(
                        bb, 
                        new CBlockFlow(), 
                        new CBlockFlow(), 
                        successor_bb[0] as CJadaBasicBlock);

                // 条件式から情報を捕える             
				CConditionExpression cond = ((CConditionStatement)bb.getLastStatement()).Expression as CConditionExpression;
				object then_key = cond.ThenLabelKey;
				object else_key = cond.ElseLabelKey;
                CJadaBasicBlock then_bb = successor_bb[0] as CJadaBasicBlock;
                CJadaBasicBlock else_bb = successor_bb[1] as CJadaBasicBlock;

                // The blocks taken from the successor list are replaced by those found through the
                // condition's then and else labels, so branch sense follows the condition
                // expression and not successor order.
                else_bb = _control.getBasicBlockFromPc(else_key);
                then_bb = _control.getBasicBlockFromPc(then_key);

				CIfBlockFlow retval = new CIfBlockFlow();
				CJadaBasicBlock exit_node = null;

                // どちらのノードを先に訪れたか
                ArrayList sibling = new ArrayList(bb.Dominator.getImmediateChildrenWithout(CBlockIdentifier.eOfDispatch));
                sibling.Remove(_control.getLastDummyNode());
				for (int i=0; i < sibling.Count; i++) {
					CJadaBasicBlock tmp_bb = (CJadaBasicBlock)sibling[i];
					if (!_checkInsertNode(bb, tmp_bb)) {
						exit_node = tmp_bb;
						break;
					}
				}

				CBlockFlow then_info = null;
				CBlockFlow else_info = null;

				// ifブロックの作成
				if (then_bb.Equals(exit_node) == false) {
					// The branch is inlined only if it is unplaced, insertable under bb, not
					// related to bb by the dominate test, and immediately dominated by bb. Its
					// body is the branch block followed by its unplaced dominator subtree.
					if (!then_bb.isAcceptOf(_VisitSign) &&
						_checkInsertNode(bb, then_bb) == on &&
						bb.Dominator.dominate(then_bb.getNum()) == off &&
						bb.Dominator.immediately_dominate(then_bb) == on) {

						ArrayList bb_list = new ArrayList();
                        ArrayList bb_d_list = _createBitList();
                        _collectBody(bb_list, bb_d_list, then_bb);
						bb_list.Insert(0, then_bb);
						CBitCalculation.@set(bb_d_list, then_bb.getNum(), true);

						then_info = new CBlockFlow();
                        then_info.BlockBody = _marge(bb_list, bb_d_list, then_info);
						then_info.BlockBodyBits = bb_d_list;
                        then_info.ParentBlock = retval;
					} else {
						// Otherwise the branch becomes a one-element body holding a goto to the
						// then label.
						CGotoBlockFlow goto_info =
							new CGotoBlockFlow(new CGotoStatement(_control.getLabelTable(), then_key), _control.getBasicBlockFromPc(then_key));
						then_info = new CBlockFlow();
						goto_info.ParentBlock = then_info;
						ArrayList body = new ArrayList();
						body.Add(goto_info);
						then_info.BlockBody = body;
                        then_info.ParentBlock = retval;
					}
				}

				// elseブロック
				if (else_bb.Equals(exit_node) == false) {
					// Same rules as the then branch; an else equal to the exit leaves ElseBlock
					// null.
					if (!else_bb.isAcceptOf(_VisitSign) &&
						_checkInsertNode(bb, else_bb) == on &&
						bb.Dominator.dominate(else_bb.getNum()) == off &&
						bb.Dominator.immediately_dominate(else_bb) == on) {
						
						ArrayList bb_list = new ArrayList();
						ArrayList bb_d_list = _createBitList();
						_collectBody(bb_list, bb_d_list, else_bb);

						bb_list.Insert(0, else_bb);
						CBitCalculation.@set(bb_d_list, else_bb.getNum(), true);

						else_info = new CBlockFlow();
                        else_info.BlockBody = _marge(bb_list, bb_d_list, else_info);
						else_info.BlockBodyBits = bb_d_list;
                        else_info.ParentBlock = retval;
					} else {
						CGotoBlockFlow goto_info =
							new CGotoBlockFlow(new CGotoStatement(_control.getLabelTable(),  else_key), _control.getBasicBlockFromPc(else_key));
                                
						else_info = new CBlockFlow();
						goto_info.ParentBlock = else_info;
						ArrayList body = new ArrayList();
						body.Add(goto_info);
						else_info.BlockBody = body;
                        else_info.ParentBlock = retval;
					}
				}

                retval.ConditionBlock = bb;
				retval.ThenBlock = then_info;
				retval.ElseBlock = else_info;
				retval.ExitNode = exit_node;
				return retval;
			} catch (NullReferenceException e) {
				// Any null met while building is logged and null is returned in place of an if
				// block.
				CMethodDebugger.WriteLine(e);
			}
			return null;
		}

		/// <summary>
		/// case 文のエクジットノードを計算
		/// </summary>
		/// <param name="switch_header_bb">switch文のヘッダーブロック</param>
		/// <param name="case_info_list">case文の情報</param>
		/// <returns></returns>
		private CJadaBasicBlock _getSwitchExit(CJadaBasicBlock switch_header_bb, ArrayList case_info_list) {
			// Chooses the first block after the switch. First rule: a case block reached from a
			// predecessor outside both it and the next case entry is itself the exit. Second rule:
			// a non-case child that fails _checkInsertNode and has a predecessor tied to a case
			// block is the exit. Last rule: the first case block, under the check described below.
			// Returns null when no rule fits.
			const bool on = true;

			try {
				CSwitchInfo info = switch_header_bb.SwitchInfo as CSwitchInfo;

				// Children left in this list after the case blocks are removed are the candidates
				// for the second rule.
				ArrayList dom_children_bbs =
					new ArrayList(switch_header_bb.Dominator.getImmediateChildrenWithout(CBlockIdentifier.eOfDispatch));

                dom_children_bbs.Remove(_control.getLastDummyNode());

				// case文とdefault文の情報をバイトコードの並びになおす。
                ArrayList case_block_bb = new ArrayList();
                {
                    // Entries whose label matches the one just before them share one block; for
                    // example, case 1: case 2: on the same code adds a single block.
                    object before_key = null;
                    object case_key;
                    foreach (CSwitchDefaultInfo defaultcase_info in case_info_list) {
                        case_key = defaultcase_info.label_key;
                        if (case_key.Equals(before_key)) {
                            continue;
                        }
                        before_key = case_key;

                        object case_bb = _control.getBasicBlockFromPc(case_key);
                        case_block_bb.Add(case_bb);

                        dom_children_bbs.Remove(case_bb);
                    }
                }

                // Case blocks are checked in the order of the sorted case list from
                // _getCaseAndDefaultList.
                for (int k = 0; k < case_block_bb.Count; k++) {
                    CJadaBasicBlock case_bb = (CJadaBasicBlock)case_block_bb[k];

                    // ケースの支配ノードが配置順序で直後にくるものに支配ノードとして登場する場合は、ブレークなし遷移
                    ArrayList preds_bb = case_bb.Predecessors;
                    // Only predecessors that fail the case block's own dominate test count, that
                    // is, jumps into the case from outside its subtree.
                    for (int i = 0; i < preds_bb.Count; i++) {
                        CJadaBasicBlock pred_bb = (CJadaBasicBlock)preds_bb[i];
                        if( case_bb.Dominator.dominate(pred_bb.getNum())==false ) {
                            // A predecessor that also passes the dominate test against the next
                            // entry is treated as falling through, not as a jump out; the last
                            // entry has no next one.
                            int nxt_order = k + 1;
                            if (nxt_order >= case_block_bb.Count ||
                                 pred_bb.Dominator.dominate(((CJadaBasicBlock)case_block_bb[nxt_order]).getNum()) != on) {

                                // ケースブロックは支配ノードに支配されるという仕様を確認する。（これからするとbreak文で強制的に制御分岐していたとしても、
                                // 支配ノードによるbreak/continueでなければ分岐しないものと思われる。思ったのと違うならここを通過する）
                                if (pred_bb.Dominator.dominate(case_bb.getNum()) != on) {
                                    // The jump comes neither from the case's subtree nor from a
                                    // fallthrough, so the case label is taken as the break target.
                                    return case_bb;
                                }
                            }
                        }  
                    }
                }

                // default文のチェック
                foreach (CJadaBasicBlock tmp_bb in dom_children_bbs) {
                    // Only children with an outside predecessor are considered for the second
                    // rule.
                    if (!_checkInsertNode(switch_header_bb, tmp_bb)) {
                        foreach (CJadaBasicBlock pred_bb in tmp_bb.Predecessors) {
                            // Predecessors tied to the default block by the dominate test are
                            // passed over.
                            CJadaBasicBlock dflt_jada = _control.getBasicBlockFromPc(info.DefaultLabelKey);
                            if (pred_bb.Dominator.dominate(dflt_jada.getNum()) == on) {
                                continue;
                            }
                            // The first predecessor not tied to the default is checked against
                            // every case label, from the last index to the first.
                            for (int j = info.length - 1; j >= 0; j--) {
                                CJadaBasicBlock case_bb = _control.getBasicBlockFromPc(info.get_CaseLabelKey(j));
                                if (pred_bb.Dominator.dominate(case_bb.getNum()) == on) {
                                    return tmp_bb;
                                }
                            }
                            // Only that first such predecessor is examined per child; if no case
                            // is tied to it, the next child is tried.
                            break;
                        }
                    }
                }



                // caseにもdefaultにも直接つながれていないノードの探索
                CJadaBasicBlock tmp = (CJadaBasicBlock)case_block_bb[0];
                // Last rule: the first case block is returned if it passes the dominate test
                // against the header and has more than one predecessor.
                if (tmp.Dominator.dominate(switch_header_bb.getNum()) == on && tmp.Predecessors.Count > 1) {
                    return (CJadaBasicBlock)case_block_bb[0];	// 防御プログラム
                }
            } catch (IndexOutOfRangeException e)	{
				CMethodDebugger.WriteLine(e);
			}
			return (null);	// 本来はエラーを返却する値
		}

		private CBlockFlow _createSwitchBlock(CJadaBasicBlock bb) {
			// Builds the switch block and its case blocks. For every entry of the sorted case list
			// it picks a form: 0 means a merged body, 1 means a goto to the case label, 2 means a
			// label that shares the previous entry's code. Each case also records the first block
			// of the last merged body.
			const bool on = true;
            CCaseBlockFlow case_block_info;

			CSwitchBlockFlow switch_block_info = new CSwitchBlockFlow();

			try {
				// Holds the case and default labels that _getCaseAndDefaultList orders.
				CSwitchInfo info = bb.SwitchInfo as CSwitchInfo;

				// caseとdefaultの情報を取り出し
				ArrayList sort_case_info = this._getCaseAndDefaultList(info);

                // 出口の計算
                CJadaBasicBlock exit_bb = _getSwitchExit(bb, sort_case_info);

                // 前回のケースブロック情報でcontinueで元に戻すための情報を作る。
				ArrayList block_info_list = new ArrayList();
				// Label of the entry built just before, used to spot entries that share code with
				// it.
				object break_key = null;
				CJadaBasicBlock now_case_header_bb = null;
				IBlock pre_case_block = null;

				foreach (CSwitchDefaultInfo fall_thru_info in sort_case_info) {
					object case_lbl_key = fall_thru_info.label_key;
					CSwitchCaseInfo case_info = fall_thru_info as CSwitchCaseInfo;
                    // Null for the default entry, which has no case value.
                    object case_key = case_info == null ? null : (object)case_info.key;

					int type;
					CJadaBasicBlock case_header_bb = null;

					// Same label as the entry before: the case becomes a bare label whose body is
					// null and which does not take part in the NextBlock chain.
					if (case_lbl_key.Equals(break_key) == on) {
						type = 2; // 引渡形式
                    } else {
                        // A case block that the header immediately dominates, and that is not the
                        // switch exit, gets a merged body; any other label becomes a goto.
                        case_header_bb = _control.getBasicBlockFromPc(case_lbl_key);

                        // breakの場合の遷移先発見
                        if (bb.Dominator.immediately_dominate(case_header_bb) && case_header_bb.Equals(exit_bb) != on) {
							type = 0; // 通常時
                        } else {
                            type = 1; // break形式
                        }
                    }

					switch (type) {
					case 0:
						// 通常時（支配関係を持っており、 なおかつ、遷移の終点が支配ノードではない）
						case_block_info = new CCaseBlockFlow(null, case_lbl_key, case_key, now_case_header_bb, false);
						// The returned first body block is handed to the case blocks built after
						// this one.
						now_case_header_bb = _setCaseBlockBody(case_block_info, bb, case_header_bb, exit_bb);
						// A case whose body merged to nothing still needs content, so a goto to
						// its own label is added.
						if (case_block_info.BlockBody.Count == 0) {
                            CGotoBlockFlow dummy_goto;
                            dummy_goto = new CGotoBlockFlow( new CGotoStatement(_control.getLabelTable(), case_lbl_key), _control.getBasicBlockFromPc(case_lbl_key));
							dummy_goto.ParentBlock = case_block_info;
							case_block_info.BlockBody.Add(dummy_goto);
						}

                        // The list is built back to front and reversed at the end, so linking each
                        // case to the one built before it gives each case the one that follows it
                        // in the final order.
                        if (pre_case_block != null) {
                            case_block_info.NextBlock = pre_case_block;
                        }
                        pre_case_block = case_block_info;
                        break_key = case_lbl_key;
                        break;

					// Form 1: the body is a single goto to the case label, since that code belongs
					// to another region.
					case 1:
						// 次のブロックに遷移する形式(支配関係を持たないもの。)
                        case_block_info = new CCaseBlockFlow(new ArrayList(), case_lbl_key, case_key, now_case_header_bb, true);

                        // ジャンプ文を作って、ブロック情報中のbodyに追加する。
                        {
                            CGotoBlockFlow dummy_goto;
                            dummy_goto = new CGotoBlockFlow(new CGotoStatement(_control.getLabelTable(), case_lbl_key), _control.getBasicBlockFromPc(case_lbl_key));
                            dummy_goto.ParentBlock = case_block_info;
                            case_block_info.BlockBody.Add(dummy_goto);
                        }
                        if (pre_case_block != null) {
                            case_block_info.NextBlock = pre_case_block;
                        }
                        pre_case_block = case_block_info;
                        break_key = case_lbl_key;
						break;

					// Form 2: a bare label that falls into the next body.
					default:
						// 次のブロックに遷移する形式
                        case_block_info = new CCaseBlockFlow(null, case_lbl_key, case_key, now_case_header_bb, true);
						break;
					}
					// All three forms get the switch as parent and join the list that is reversed
					// below.
					case_block_info.ParentBlock = switch_block_info;
					block_info_list.Add(case_block_info);
				}

				// ケースブロックリストの上から順に支配ノードの情報からブロック情報を登録する。
				block_info_list.Reverse();
				// The exit may be null when _getSwitchExit finds none.
				switch_block_info.ExitNode = exit_bb;
				switch_block_info.SwitchBlock = bb;
				switch_block_info.CaseBlocks = block_info_list;
				return switch_block_info;
			} catch (NullReferenceException e) {
				// A null met while building is logged and null is returned in place of a switch
				// block.
				CMethodDebugger.WriteLine(e);
			}
			return null;
		}


		/// <summary>
		/// ケースブロック内のボディ部の情報を算出する。
		/// </summary>
		/// <param name="case_blockflow">ケースブロックフロー.</param>
        /// <param name="switch_header_bb">スイッチ文の支配ノード.</param>
        /// <param name="case_header_bb">ケース文の支配ノード.</param>
        /// <param name="exit_bb">スイッチ文に含まれないexit_bb.</param>
        /// <returns>exit_bbに含まれるケースブロック内部のノード</returns>
        private CJadaBasicBlock _setCaseBlockBody(CCaseBlockFlow case_blockflow, CJadaBasicBlock switch_header_bb, CJadaBasicBlock case_header_bb, CJadaBasicBlock exit_bb)
        {
            // Merges one case body when the switch header immediately dominates the case header
            // and the first dominate check fails. The body is the case header followed by its
            // whole dominator subtree, minus blocks that flow in from the exit's side. Returns the
            // first remaining block, or null when the case gets no body.
            const bool on = true;
            if (switch_header_bb.Dominator.dominate(case_header_bb.getNum()) == false && switch_header_bb.Dominator.immediately_dominate(case_header_bb))
            {
                ArrayList case_bb_list = new ArrayList();
                ArrayList case_bb_bit_list = _createBitList();
                // getDominateAllChildren fills both the list and the bit list; the header is
                // inserted at the front afterwards.
                case_header_bb.getDominateAllChildren(case_bb_list, case_bb_bit_list);
                case_bb_list.Insert(0, case_header_bb);
                CBitCalculation.@set(case_bb_bit_list, case_header_bb.getNum());

                // exit_bbが与えられている場合は、exit_bbに入っているブロックを除去しておく必要あり
                // スイッチ文の直下で、今のケースによって処理の流れが生成される
                // ので、それをはじくためにexit_bb以外の遷移のブロックに含まれる場合は除去
                if (exit_bb != null)
                {
                    // Each removal steps k back by one, so the element that moves into slot k is
                    // examined next.
                    for(int k=0; k<case_bb_list.Count;k++ )
                    {
                        CJadaBasicBlock tmp_bb = ((CJadaBasicBlock)case_bb_list[k]);
                        ArrayList preds = tmp_bb.Predecessors;
                        for (int i = 0; i < preds.Count; i++)
                        {
                            CJadaBasicBlock pred_bb = (CJadaBasicBlock)preds[i];
                            // A block is dropped when some predecessor fails the dominate test
                            // against it but passes it against the exit. Only that block is
                            // dropped; its descendants stay in the list.
                            if (pred_bb.Dominator.dominate(tmp_bb.getNum()) != on
                                && pred_bb.Dominator.dominate(exit_bb.getNum()) == on)
                            {
                                case_bb_list.RemoveAt(k);
                                k--;
                                CBitCalculation.@set(case_bb_bit_list, tmp_bb.getNum(), false);
                                break;
                            }
                        }
                    }
                }

                // Merging marks these blocks visited, so the outer switch level does not place
                // them again.
                case_blockflow.BlockBody = _marge(case_bb_list, case_bb_bit_list, case_blockflow);
                case_blockflow.BlockBodyBits = case_bb_bit_list;

                return case_bb_list.Count > 0 ? case_bb_list[0] as CJadaBasicBlock : null;
            }
            return null;
        }

        /// <summary>
        /// ソートされたスイッチ文のケース情報を算出する。
        /// </summary>
        /// <param name="switch_info">スイッチ文情報</param>
        /// <returns>アドレス順にソートされたケース情報</returns>
        private ArrayList _getCaseAndDefaultList(CSwitchInfo switch_info) {
			// Orders case and default entries for _createSwitchBlock by walking case indices from
			// last to first. The default entry is placed before the first case (in that walk)
			// whose label value does not exceed the default's label. For example, labels [10, 20,
			// 30] with default 25 give [30, default, 20, 10].
			const bool on = true;
			int i;
			ArrayList sort_case_info = new ArrayList();

			// A switch with no cases and no default label gives an empty list.
			if (switch_info.length == 0) {
                if (switch_info.default_info == null || switch_info.default_info.label_key == null) {
                    return sort_case_info;
                }
            }

            // default文の情報を取り払う。
            CSwitchDefaultInfo dflt_info = switch_info.default_info;

			bool sorted = false;
			object pre_key = null;
			// Convert.ToInt32 of null gives 0, so a switch without a default compares its cases
			// against 0.
			int default_key = System.Convert.ToInt32((dflt_info==null ? null : dflt_info.label_key));
			for (i=switch_info.length-1; i>=0; i--) {
				object cur_key = switch_info.get_CaseLabelKey(i);
				// A case that jumps to the default code (a gap of a tableswitch) adds nothing.
				if (dflt_info != null && cur_key.Equals(dflt_info.label_key)) {
					continue;
				}
				// A label equal to pre_key adds the entry without the default test.
				if (cur_key.Equals(pre_key) == on) {
					sort_case_info.Add(switch_info.case_info[i]);
					continue;
				}
				// defaultケースの挿入
				if (sorted == false && default_key >= System.Convert.ToInt32(cur_key)) {
					// Set once, so the default is inserted a single time.
					sort_case_info.Add(switch_info.default_info);
					sorted = true;
				}

				sort_case_info.Add(switch_info.case_info[i]);
			}

			// 全てのケースバイトより大きい場合は、最後につける
			if (sorted == false && switch_info.length > 0) {
				// With cases present and the default not yet placed, the default goes last only if
				// its label is below the label of index 0.
				if( default_key < System.Convert.ToInt32(switch_info.get_CaseLabelKey(0)) ) {
                    sort_case_info.Add(switch_info.default_info);
                }
            } else if(switch_info.length==0) {
                // No cases: the list is just the default entry.
                sort_case_info.Add(switch_info.default_info);
            }
			return sort_case_info;
        }

        /// <summary>
        /// True when the pc lies inside some unclaimed exception range, with both ends inclusive;
        /// false when there is no table.
        /// </summary>
        private bool _checkMakeException(int bb_start_pc) {
            const bool on = true;
            ArrayList wk = _wk_exception_tbl;
            if (wk == null) {
                return false;
            }
            foreach (CJavaCodeException except in wk) {
                if (bb_start_pc >= except.start_pc && bb_start_pc <= except.end_pc) {
                    return on;
                }
            }
            return false;
        }

		/// <summary>
		/// ブロック情報生成(構造化ネストブロック)
		/// </summary>
		/// <param name="bb">構文解析ブロック情報</param>
		private void _createNestBlock(CJadaBasicBlock bb) {
            // Computes a block's nest list once and stores it in _wk_nest_info_array, outermost
            // nest first. When the block heads both loops and exception regions, they are
            // interleaved by containment: first built innermost first, then reversed.
            bool on = true;
			// A list that already exists, even an empty one, is left alone, so a block's nests are
			// computed once per create.
			if (_wk_nest_info_array[bb.getNum()] == null) {
                ArrayList exception_list = _createExceptionNestInfo(bb);
                CBlockFlow wk_block;
                ArrayList loop_list = _createLoopBlockInfo(exception_list, bb);

				// Neither loops nor exceptions: an empty list records that the block was analysed.
				if (exception_list == null) 	{ // 例外なし
                    if (loop_list == null) {
                        _wk_nest_info_array[bb.getNum()] = new ArrayList();
                        return;
                    }
                    // Loops come sorted by ascending body size, so reversing puts the largest,
                    // outermost loop first.
                    loop_list.Reverse();	//	逆転
                    _wk_nest_info_array[bb.getNum()] = loop_list;
                } else if (loop_list == null) {   // ループなし
                    exception_list.Reverse();	//  逆転; 
                    _wk_nest_info_array[bb.getNum()] = exception_list;
                } else {
                    // Position in exception_list where the next loop goes. It only moves forward,
                    // so loops keep their size order among the exception blocks.
                    int idx_nest = 0;
                    for (int i = 0; i < loop_list.Count; i++) {
                        wk_block = loop_list[i] as CBlockFlow;

                        // A quasi-pre loop goes above every exception block whose try body has no
                        // more blocks than the loop body.
                        if (wk_block.isBlockIdentifierOf(CBlockIdentifier.eOfQuasiPre) == on) {

                            if (idx_nest < exception_list.Count) {
                                // For example, try bodies of sizes 2 and 9 with a loop of 5 put
                                // the loop after the first and before the second.
                                while (((CExceptionBlockFlow)exception_list[idx_nest]).TryBlock.BlockBody.Count <= wk_block.BlockBody.Count) {
                                    ++idx_nest;
                                    if (idx_nest >= exception_list.Count) {
                                        break;
                                    }
                                }
                            }

                            // After the insert the index moves past the loop, so the next loop is
                            // placed above it.
                            exception_list.Insert(idx_nest, wk_block);
							idx_nest++;
						} else {// LoopBlockFlow	

                            ArrayList backedges;
                            // A do-while has no back-edge list here, so its condition block stands
                            // in for one.
                            if (wk_block.isBlockIdentifierOf(CBlockIdentifier.eOfPost) == on) {
                                backedges = new ArrayList();
                                backedges.Add(((CDoWhileBlockFlow)wk_block).ConditionBlock);	// ケツで判定する場合は最終節点を代替で挿入
                            } else {
                                backedges = ((CWhileBlockFlow)wk_block).Backedges;
                            }

                            // The loop is pushed past any exception block whose try body does not
                            // hold every back edge. It stops at the first try holding them all, so
                            // it lands inside that try.
                            if (idx_nest < exception_list.Count) {
                                do {
                                    // exception_block(iterator) より組込み済みのスタック情報をサーチ
                                    CExceptionBlockFlow exception_block = exception_list[idx_nest] as CExceptionBlockFlow;

                                    // loop_bb(リスト末尾)では、まだループ処理を含むか？
                                    int rBack = backedges.Count - 1;
                                    if (rBack < 0) break;

                                    // 含んどる場合は挿入位置は、idx_nest より下位
                                    while (rBack >= 0 && exception_block.TryBlock.hasBlock(backedges[rBack] as IBlock)) {
                                        --rBack;
                                    }
                                    if (rBack < 0) break;	// 下位にいなかったのでためしにidx_nestの場所でやってみる

                                    // 含んでいないのでループオブジェクトは、idx_nest番目以下より上に配される
                                    idx_nest++;												// idx_nest番目はループを含むので下にずらす
                                } while (idx_nest < exception_list.Count);
                            }
                            // The loop is inserted at the chosen position, between the exception
                            // blocks below it and those above.
                            exception_list.Insert(idx_nest, wk_block);
                            idx_nest++;
                        }
                    }

					// Reversal turns the innermost-first list into the outermost-first order that
					// _convNestBlockIntoBlock pops.
					exception_list.Reverse();
					_wk_nest_info_array[bb.getNum()] = exception_list;
				}
			}
		}

        /// <summary>
        /// ネストブロックのブロック化
        /// </summary>
        /// <param name="exception_blockinfo">例外ブロック.</param>
        private void _convNestBlockIntoBlock(CExceptionBlockFlow exception_blockinfo)
        {
            // Merges every part of an exception block and sets its parent: the finally body if
            // present, its default handlers, the handlers, and lastly the try body. Parts merged
            // first mark their blocks visited, so the try body merge skips blocks already claimed
            // by a handler or finally.
            CExceptionBlockFlow eb = exception_blockinfo;

            CBlockFlow trybody = eb.TryBlock as CBlockFlow;

            ArrayList hander = eb.HandlerBlocks;

            CFinallyBlockFlow fin = eb.FinallyBlock as CFinallyBlockFlow;

            // Without a finally block, only handlers and the try body are merged.
            if (fin != null) {
                // 例外ブロックの初期化を行う。ただし初期化済みのものは行わない。
                if (fin.BlockBody != null) {
                    fin.BlockBody = _marge(fin.BlockBody, fin.BlockBodyBits, fin);
                }

                // Default handlers of a finally are merged like ordinary handlers and parented to
                // the exception block.
                foreach (CHandlerBlockFlow default_handler in fin.DefaultHandlerBlocks) {
                    default_handler.BlockBody = _marge(default_handler.BlockBody, default_handler.BlockBodyBits, default_handler);
                    default_handler.HandlerBlock.ParentBlock = default_handler;
                    default_handler.ParentBlock = exception_blockinfo;
                }
                fin.ParentBlock = exception_blockinfo;
            }

            // ハンドラブロック情報ができる
            foreach (CHandlerBlockFlow handler in hander) {
                // Each handler's body is merged with the handler as parent, and the handler's own
                // block is reparented to it.
                handler.BlockBody = _marge(handler.BlockBody, handler.BlockBodyBits, handler);
                handler.HandlerBlock.ParentBlock = handler;
                handler.ParentBlock = exception_blockinfo;
            }

            // 例外が投げられうるブロック情報ができる場合
            trybody.BlockBody = _marge(trybody.BlockBody, trybody.BlockBodyBits, trybody);
            // Done last, after the handler and finally bodies have claimed their blocks.
            trybody.ParentBlock = exception_blockinfo;
        }

        /// <summary>
        /// ネストブロックのブロック化
        /// </summary>
        /// <param name="bb">ネストブロック。</param>
        private CBlockFlow _convNestBlockIntoBlock(CJadaBasicBlock bb)
        {					
            // Pops the next nest for bb and returns it as a finished block with its body merged.
            // Returns null when there is no list, the list is empty, or the popped entry has none
            // of the handled identifiers.
            const bool on = true;

			// ネスト情報でブロック情報の形成
            ArrayList nest_block_list = _wk_nest_info_array[bb.getNum()];

            // Null means no nest analysis was made for this block.
            if (nest_block_list == null) return null;

            if (nest_block_list.Count > 0) {
                // ネスト情報を一つ処理
                CBlockFlow nest_block_info = nest_block_list[0] as CBlockFlow;
                // The entry is removed before merging, so a nested _marge that meets the same
                // block gets the next level.
                nest_block_list.RemoveAt(0);

                // 親ノードのアクセスポインタを付け替えてエクジットノードを探索
                
                if (nest_block_info.isBlockIdentifierOf(CBlockIdentifier.eOfPost) == on) {
                    // Do-while: the condition block is marked visited before merging so it is left
                    // out of the body and printed only as the loop test.
                    CDoWhileBlockFlow dowile_block = (CDoWhileBlockFlow)nest_block_info;
                    CJadaBasicBlock cond_bb = dowile_block.ConditionBlock;
                    cond_bb.setAccept(_VisitSign);

                    dowile_block.BlockBody = _marge(dowile_block.BlockBody, dowile_block.BlockBodyBits, dowile_block);
                    cond_bb.ParentBlock = dowile_block;
                    return dowile_block;
                } else if (nest_block_info.isBlockIdentifierOf(CBlockIdentifier.eOfQuasiPre) == on) {
                    // Quasi-pre while: a for loop is tried first; if none fits, the condition
                    // block is marked visited so it is printed only as the while test.
                    CWhileBlockFlow while_block_info = (CWhileBlockFlow)nest_block_info;
                    if (while_block_info.isBlockIdentifierOf(CBlockIdentifier.eOfQuasiPre) == on) {
                        CForBlockFlow forblock = _checkMakeForBlock(while_block_info);

                        if (forblock != null) {
                            // The for loop takes over the while's body and bits; its condition is
                            // marked after the merge.
                            forblock.BlockBody = _marge(while_block_info.BlockBody, while_block_info.BlockBodyBits, forblock);
                            forblock.ConditionBlock.setAccept(_VisitSign);
                            return forblock;
                        } else {
                            while_block_info.ConditionBlock.setAccept(_VisitSign);
                        }
                    }
                    // Body merged with the while block as parent.
                    while_block_info.BlockBody = _marge(while_block_info.BlockBody, while_block_info.BlockBodyBits, while_block_info);
                    return while_block_info;
				} else if (nest_block_info.isBlockIdentifierOf(CBlockIdentifier.eOfWhile) == on) {
					// Loop flagged eOfWhile: body blocks outside the current range are removed
					// from both the list and the bits before merging; the index steps back after
					// each removal.
					CWhileBlockFlow endless = (CWhileBlockFlow)nest_block_info;
                    ArrayList body = endless.BlockBody;
                    ArrayList body_bits = endless.BlockBodyBits;
                    for (int i = 0; i < body.Count; i++) {
                        CNode t = body[i] as CNode;
						if (!CBitCalculation.contain(this._now_bb_bit_set, t.getNum())) {
                            body.RemoveAt(i);
                            CBitCalculation.@set(body_bits, t.getNum(), false);
                            --i;
						}
					}

                    endless.BlockBody = _marge(endless.BlockBody, endless.BlockBodyBits, endless);
					return endless;
				} else if (nest_block_info.isBlockIdentifierOf(CBlockIdentifier.eOfExceptEntry) == on) {
					// 例外クラスの生成
					CExceptionBlockFlow ex_block = (CExceptionBlockFlow)nest_block_info;
					// The exception block's parts are merged in place and the same object is
					// returned.
					this._convNestBlockIntoBlock(ex_block);
					return ex_block;
				} else if (nest_block_info.isBlockIdentifierOf(CBlockIdentifier.eOfSync) == on) {
					// 同期クラスの生成
					CSynchronizedBlockFlow sync_block = (CSynchronizedBlockFlow)nest_block_info;
					// A synchronized block is merged the same way as the exception block it
					// extends.
					this._convNestBlockIntoBlock((CExceptionBlockFlow)sync_block);
					return sync_block;
				}
            }
            return null;
        }

        /// <summary>
        /// ループ種別判定
        /// </summary>
        /// <param name="loop_bb"></param>
        /// <param name="backedge_bb"></param>
        /// <param name="backedges"></param>
        /// <returns></returns>
        private Kinds _decideLoopKind(CJadaBasicBlock loop_bb, CJadaBasicBlock backedge_bb,ArrayList backedges) {
			// Classifies the loop closed by backedge_bb at loop_bb by testing, in order: a sibling
			// with visited descendants (eWhile), no sibling tied to the back edge (eWhile), a
			// header successor entering the body (eWhile), a back edge flagged continue or break
			// (eEndlessLoop), and a trial do-while body with an inner jump to the back edge or a
			// predecessor tied to its exit (eEndlessLoop). Otherwise eDoWhile.
			const bool on = true;
			ArrayList sibling = loop_bb.Dominator.getImmediateChildrenWithout(CBlockIdentifier.eOfDispatch);
			sibling.Remove(_control.getLastDummyNode());

			// dominate(入りを含む)であるものが一つでもあったらスキップ
			bool loop_sibling = false;
			// A sibling outside the back edge's dominate test that already has visited descendants
			// makes the loop a plain while.
			for (int i=0;i<sibling.Count;i++ ) {
				CJadaBasicBlock tmp = (CJadaBasicBlock)sibling[i];
				if (backedge_bb.Dominator.dominate(tmp.getNum())==false) {
					if (_checkVisitOfImmediate(tmp))
						return Kinds.eWhile;
				} else {
					loop_sibling = true;
				}
			}
			// Without any sibling that passes the back edge's dominate test, the loop is a plain
			// while.
			if (loop_sibling == false)
				return Kinds.eWhile;

			// 支配木に同期的に並ぶ物を探索
			CJadaBasicBlock check_node_bb = null;
			// The first sibling with an outside predecessor is taken as the loop exit candidate.
			for (int i = 0; i < sibling.Count; i++) {
                CJadaBasicBlock tmp_bb = sibling[i] as CJadaBasicBlock;
                if (!_checkInsertNode(loop_bb, tmp_bb))	{
					check_node_bb = tmp_bb;
					break;
                }
			}
			
			// With no exit candidate, or one not tied to the back edge, a header successor that
			// passes the back edge's dominate test and is immediately dominated by the header
			// means the header branches straight into the body: a while.
			if (check_node_bb == null || backedge_bb.Dominator.dominate(check_node_bb.getNum()) != on) {
				ArrayList immediate_dom_children = loop_bb.getSuccessorsWithout(CBlockIdentifier.eOfDispatch);
				int count = immediate_dom_children.Count;

				for( int num=0; num<count; num++)  {
					CDominatorNode node = immediate_dom_children[num] as CDominatorNode;
							
					if( backedge_bb.Dominator.dominate(node.getNum())==on &&
						loop_bb.Dominator.immediately_dominate(node)==on ) {
						return Kinds.eWhile;
					}
				}
			}

			// for の判定
			if (backedge_bb.isIdentifierOf(CBlockIdentifier.eOfContinue))
				return Kinds.eEndlessLoop;
			
			// A back edge flagged as break makes the loop endless, as a continue flag does just
			// above.
			if (backedge_bb.isIdentifierOf(CBlockIdentifier.eOfBreak))
				return Kinds.eEndlessLoop;

            // A trial do-while over the current range gives the body to check for inner jumps.
            CDoWhileBlockFlow tmpDoWhile = _makeDoWhileNestInfo(_now_bb_bit_set, loop_bb, backedge_bb) as CDoWhileBlockFlow;
			
			ArrayList tmpBodys = (ArrayList)tmpDoWhile.BlockBody;
			
			// A body block other than the first having the back edge as predecessor, or any
			// predecessor tied by the dominate test to the block after the loop, makes the loop
			// endless.
			for( int num = 0; num < tmpBodys.Count; ++num ) {
				ArrayList tmpPreds = ((CJadaBasicBlock)tmpBodys[num]).Predecessors;
                
				for (int i = 0; i < tmpPreds.Count; ++i) {
					CJadaBasicBlock tmpPred = tmpPreds[i] as CJadaBasicBlock;
					
					if( num != 0 && tmpPred.Equals(backedge_bb) == on ||
						tmpDoWhile._no_body_bb != null && tmpPred.Dominator.dominate(tmpDoWhile._no_body_bb.getNum()) == on ) {
                        return Kinds.eEndlessLoop;
					}
				}
				
			}

            return Kinds.eDoWhile;
		}

        /// <summary>
        /// ループprocessをfor文をサーチするようにする。
        /// </summary>
        /// <param name="while_block_info"></param>
        /// <returns></returns>
		private CForBlockFlow _checkMakeForBlock(CWhileBlockFlow while_block_info) {
			// Turns a quasi-pre while into a for loop when the plain block just before the
			// condition ends with an assignment to a variable of the condition. That block must be
			// the condition's dominator parent, in the current range, and the last block placed at
			// this level. Returns null when any requirement fails.
			const bool on = true;
            CStatement initStatement = null;

			CJadaBasicBlock condition_bb = while_block_info.ConditionBlock;

			if (condition_bb == null)
				return null;

            // Loops with more than one back edge are never turned into for loops.
            if (while_block_info.getBackEdgeCount() > 1)
                return null;

			// ループ変数を抽出作業用の領域を作成する
			CConditionStatement cond_st = condition_bb.getLastStatement() as CConditionStatement;

			// 前にブロックからすでにあるかを判定
			CJadaBasicBlock pre_bb = condition_bb.Dominator.getParent() as CJadaBasicBlock;

			// The previous placed block must be a single block and the same block as the
			// condition's dominator parent.
			if (_pre_block != null && _pre_block.isBlockIdentifierOf(CBlockIdentifier.eOfSingle) && (_pre_block as CJadaBasicBlock).getNum() == pre_bb.getNum()) {
				ArrayList pre_st = pre_bb.Statements;
				
				ArrayList tmp_find = new ArrayList();

				// The initializer block must lie inside the current range.
				if (CBitCalculation.contain(this._now_bb_bit_set, pre_bb.getNum()) == false)
					return null;

				ArrayList update_st = new ArrayList();

				// 先頭から条件式になる部分を分離する。
				int p_idx = pre_st.Count - 1;
				// Trailing eOfVarAssign statements are gathered from the end backwards into
				// update_st. p_idx stops at the last statement without that flag; for example, 4
				// statements whose last two carry the flag give update_st from indices 3 and 2,
				// with p_idx = 1.
				int i = p_idx;
	
				while (i >= 0) {
                    if (((CStatement)pre_st[i]).isIdentifierOf(StatementIdentifier.eOfVarAssign) == false) {
						p_idx = i;
						break;
					}
					update_st.Add(pre_st[i]);
					i--;
				}

                // The lookup list is handed to setExpression with the right-expression id, and
                // with the left-expression id on the second pass.
                cond_st.setExpression(tmp_find, StatementIdentifier.eOfRightExpression);
                int counter = 0;
                // Two passes over the statement at p_idx. If it is an assignment whose left side
                // equals a lookup expression, it becomes the initializer. Otherwise lookup
                // expressions it contains are dropped.
                while (true) {
                    if (p_idx >= 0 && tmp_find.Count > 0) {
                        CExpression tmpExpression;
                        CStatement tmpStatement = pre_st[p_idx] as CStatement;
                        if (tmpStatement.isIdentifierOf(StatementIdentifier.eOfAssign) == on) {
                            tmpExpression = (tmpStatement as CAssignStatement).getLeftExpression();
                            for (i = 0; i < tmp_find.Count; i++) {
                                if (tmpExpression.equal(tmp_find[i] as CExpression) == on) {
                                    initStatement = tmpStatement;
                                    break;
                                }
                            }
                            if (initStatement != null) {
                                break;
                            }
                        } else {
                            for (i = 0; i < tmp_find.Count; i++) {
                                if (tmpStatement.contain(tmp_find[i] as CExpression) == on) {
                                    tmp_find.RemoveAt(i);
                                    i--;
                                }
                            }
                        }
                    }

                    // Cleared between passes so the second pass only sees the condition's left
                    // side.
                    tmp_find.Clear();
                    cond_st.setExpression(tmp_find, StatementIdentifier.eOfLeftExpression);
                    if (++counter >= 2) {
                        break;
                    }
                }

                //みつかっているなら
                if (initStatement != null) {
                    // The gathered trailing statements are folded into the initializer's code and
                    // removed from the end of the block, one per entry.
                    for (i = 0; i < update_st.Count; i++) {
                        initStatement.addCodes(((CStatement)update_st[i]).Codes);
                        pre_st.RemoveAt(pre_st.Count - 1);
                    }

                    // The initializer block no longer ends as a post-tested loop part once its
                    // tail moves into the for header.
                    pre_bb.setIdentifier(pre_bb.getIdentifier() & ~(CBlockIdentifier.eOfPost));

                    CForBlockFlow newinfo = new CForBlockFlow();
                    newinfo.InitStatement = initStatement;
                    newinfo.ConditionBlock = condition_bb;
                    newinfo.ExitNode = while_block_info.ExitNode;
                    newinfo.InitBlock = pre_bb;
                    newinfo.BackedgeBlock = while_block_info.Backedges[0] as CJadaBasicBlock;

                    ((CJadaBasicBlock)pre_bb).ParentBlock = newinfo;
                    condition_bb.ParentBlock = newinfo;
                    ((CJadaBasicBlock)newinfo.BackedgeBlock).ParentBlock = newinfo;

                    return newinfo;
                }
                return null;

			}

			return null ;
		}

        /// <summary>
        /// Builds a loop nest for each back edge of bb, walking back edges from last to first, and
        /// returns them sorted by ascending body size. Back edges that fall inside an existing
        /// while loop are added to that loop in place of a new one.
        /// </summary>
        private ArrayList _createLoopBlockInfo(ArrayList exception_list, CJadaBasicBlock bb) {
            const bool on = true;
            // Back edges of bb; a block with none heads no loop.
            ArrayList save_nodes = bb.Backedges;
			if (save_nodes == null)
				return null;

			int nodes_num;
			ArrayList loop_list = new ArrayList();
            // 終端から estimater したい。
			int num;
            bool has_quasi_pre = false;

		    bool kind_ex;
			// Exception regions found for the same block narrow the range a loop body may take.
			if (exception_list != null && exception_list.Count != 0)
				kind_ex = true;
			else
				kind_ex = false;
            for (nodes_num = save_nodes.Count - 1; nodes_num >= 0; nodes_num--) {
		        CJadaBasicBlock node = save_nodes[nodes_num] as CJadaBasicBlock;
                // By default, a loop body is limited to the range of the _marge call in progress.
                ArrayList bit_list = _now_bb_bit_set;

                // A back edge inside a try body limits the loop to that try's bits; if several try
                // bodies hold it, the last one in the list wins.
                if (kind_ex == on) {
                    // Try 節の場合は、再探索する際のDominatorTreの対象を狭める
                    for (num = 0; num < exception_list.Count; num++) {
                        CExceptionBlockFlow tmp_info = exception_list[num] as CExceptionBlockFlow;
                        if (tmp_info.TryBlock.hasBlock(node) == on) {
                            bit_list = (tmp_info.TryBlock as CBlockFlow).BlockBodyBits;
                        }
                    }
                }

                // A back edge inside a while loop already built joins it as an extra back edge.
                bool added = false;
                for (int i = 0; i < loop_list.Count; i++) {
                    CWhileBlockFlow winfo = loop_list[i] as CWhileBlockFlow;
                    if (winfo != null && winfo.hasBlock(node) == on) {
                        winfo.addBackEdgeNode(node);
                        added = true;
                        break;
                    }
                }
                if (added) {
                    continue;
                }

                bool createflg = false;
                bool creates_dowhile = false;
                // Once a quasi-pre while exists, a conditional back edge gives a do-while and any
                // other back edge gives an endless while.
                if (has_quasi_pre == on) {
                    if (node.isIdentifierOf(CBlockIdentifier.eOfIfThenElse))
                        creates_dowhile = true;
                    else
                        createflg = true;
                } else if (node.isIdentifierOf(CBlockIdentifier.eOfIfThenElse)) {
                    // A conditional block that loops to itself is a do-while.
                    if (node.Equals(bb) == on) {
                        creates_dowhile = true;
                    } else if (this._compareStatementsSum(bb.Statements, 1) == 1) {
                        // A header with more than one non-condition statement: eEndlessLoop and
                        // eWhile both give an endless while, and eDoWhile gives a do-while.
                        Kinds retval = this._decideLoopKind(bb, node, save_nodes);
                        if (retval == Kinds.eEndlessLoop || retval == Kinds.eWhile)  {
                            createflg = true;
                        } else {
                            creates_dowhile = true;
                        }
                    } else if (node.isIdentifierOf( CBlockIdentifier.eOfIfThenElse) == on  &&                   // 条件式の評価行
                            !node.isIdentifierOf( CBlockIdentifier.eOfContinue) ) {                     // ループにかかわらない
                        // Otherwise, for a back edge not flagged continue: eEndlessLoop gives an
                        // endless while, eWhile a plain while, eDoWhile a do-while. Back edges
                        // matching no branch here become plain whiles.
                        Kinds retval = this._decideLoopKind(bb, node, save_nodes);
                        if (retval == Kinds.eEndlessLoop)
                            createflg = true;
                        else if (retval != Kinds.eWhile)
                            creates_dowhile = true;
                    }
                }

                CBlockFlow loop_info;
                if (creates_dowhile) {
                    // DoWhile の場合
                    loop_info = _makeDoWhileNestInfo(bit_list, bb, node);
                } else {
                    // while の場合
                    loop_info = _makeWhileNestInfo(createflg, bit_list, bb, node);
                    // Remembers whether any while built so far is quasi-pre; that state steers the
                    // choice for the remaining back edges.
                    has_quasi_pre = loop_info.isBlockIdentifierOf(CBlockIdentifier.eOfQuasiPre) | has_quasi_pre;
                }

                // Insert position keeping ascending body size; for example, existing sizes [3, 7]
                // and a new body of 5 put it at index 1.
                num = 0;
                for (int m = 0; m < loop_list.Count; m++) {
                    if ((loop_list[m] as CBlockFlow).BlockBody.Count > loop_info.BlockBody.Count)
                        break;
                    num++;
                }

                // 巡廻順に並び替える
                loop_list.Insert(num, loop_info);
			}
			return loop_list;
		}

        /// <summary>
        /// while文の構文を生成
        /// </summary>
        /// <param name="endless">無限ループ判定</param>
        /// <param name="limit_range">限定するビット群</param>
        /// <param name="header_bb">ヘッダ</param>
        /// <param name="backedge_bb">ループを得るためのノード</param>
        /// <returns></returns>
        private CBlockFlow _makeWhileNestInfo(bool endless, ArrayList limit_range, CJadaBasicBlock header_bb, CJadaBasicBlock backedge_bb) {
			// Builds a while nest. A header marked eOfPre (without eOfWhile) is first checked to
			// see whether it must be forced endless. If not, a pre-tested while is made whose body
			// is the successor that enters the loop plus its subtree. Failing that, an endless
			// loop is made of the header, its insertable subtree and the back edge, trimmed to
			// limit_range.
			const bool on = true;
            ArrayList ns = new ArrayList();
            ArrayList bits = _createBitList();
            CJadaBasicBlock other_bb = null;
            CJadaBasicBlock entry_bb = null;

			// Only non-dispatch successors count as loop entry or exit.
			ArrayList successor_bb = header_bb.getSuccessorsWithout(CBlockIdentifier.eOfDispatch);

			if (header_bb.isIdentifierOf(CBlockIdentifier.eOfPre) == on &&
				header_bb.isIdentifierOf(CBlockIdentifier.eOfWhile) == false) 
			{
				// ここはブロック分散を防ぐために追加してる処理
				ArrayList dom_children_bbs = new ArrayList(header_bb.Dominator.getImmediateChildrenWithout(CBlockIdentifier.eOfDispatch));
				dom_children_bbs.Remove(_control.getLastDummyNode());

				// The first child with an outside predecessor ends the scan; if it passes the back
				// edge's dominate test, the loop cannot be pre-tested and is made endless.
				for (int i = 0;i < dom_children_bbs.Count;i++) {
					CJadaBasicBlock child_bb = (CJadaBasicBlock) dom_children_bbs[i];
                    if (!this._checkInsertNode(header_bb, child_bb)) {
						if (backedge_bb.Dominator.dominate(child_bb.getNum()) == on)
							endless = true;
						break;
					} 
				}
			}

			if (endless == false &&
				header_bb.isIdentifierOf(CBlockIdentifier.eOfPre) == on &&
				header_bb.isIdentifierOf(CBlockIdentifier.eOfWhile) == false)
			{
				CJadaBasicBlock tmp_bb;
				// 条件判定節へのエッジと、反復ループへのエッジが存在する場合
				for (int i = 0;i < successor_bb.Count;i++) {
                    // The successor that passes the back edge's dominate test and is immediately
                    // dominated by the header is the body entry.
                    tmp_bb = successor_bb[i] as CJadaBasicBlock;
                    if (backedge_bb.Dominator.dominate(tmp_bb.getNum()) == on &&
                        header_bb.Dominator.immediately_dominate(tmp_bb) == on)	{
							// With two successors, (i + 1) % 2 picks the other one as the loop
							// exit: index 0 gives 1 and index 1 gives 0.
							if (successor_bb.Count > 1) 
								other_bb = successor_bb[(i + 1) % 2] as CJadaBasicBlock;
							// 反復判定直後へのエッジの場合
							if (backedge_bb.Equals(header_bb) == false) {
								// A header that is its own back edge leaves the body empty and
								// drops to the endless form below.
								entry_bb = tmp_bb;
								tmp_bb.getDominateAllChildren(ns, bits, other_bb);
								ns.Insert(0, tmp_bb);
								CBitCalculation.@set(bits, tmp_bb.getNum(), true);
							}
							break;
					}
				}
			}

			// 生成したノードに対する条件分岐ノードがない場合は、暗黙のループとして生成する
			if (ns.Count != 0) {
				// If the then label does not target the body entry, the condition is reversed so
				// that true continues the loop.
				CConditionStatement t = (CConditionStatement) header_bb.getLastStatement();
				object then_key = ((CConditionExpression)t.Expression).ThenLabelKey;
				if (entry_bb != null && !then_key.Equals(entry_bb.BeginPC)) {
					t.reverse();
				}
				CWhileBlockFlow retval = new CWhileBlockFlow(ns, other_bb, header_bb, backedge_bb);
                retval.BlockBodyBits = bits;
				return retval;
			}

            // Endless form: the header comes first and the back edge last, with the insertable
            // subtree between them.
            ns.Add(header_bb);		// ヘッド情報をいれこむ
            CBitCalculation.@set(bits, header_bb.getNum(), true);
            _checkSetBody(header_bb, ns, bits, backedge_bb);

			ns.Add(backedge_bb);
			CBitCalculation.@set(bits, backedge_bb.getNum(), true);

            int idx_while_ns;
            // Blocks outside limit_range are removed along with their bits; the index steps back
            // after each removal.
            for (idx_while_ns = 0; idx_while_ns < ns.Count; ++idx_while_ns) {
                CNode t = ns[idx_while_ns] as CNode;
                if (CBitCalculation.contain(limit_range, t.getNum()) == false) {
                    ns.RemoveAt(idx_while_ns);
                    CBitCalculation.@set(bits, t.getNum(), false);
                    --idx_while_ns;
                }
            }
			// while 文の初期化
			CWhileBlockFlow retvalendless = new CWhileBlockFlow(ns, (CJadaBasicBlock)null, (CJadaBasicBlock)null, backedge_bb);
			// No exit node or condition block is given, so the loop is treated as having no test.
			retvalendless.BlockBodyBits = bits;
			return retvalendless;
		}

		/// <summary>
		/// Do-Whileブロックの作成
		/// </summary>
		/// <param name="limit_range">制限する範囲のビット情報</param>
		/// <param name="header_bb">ヘッダのBB情報</param>
		/// <param name="backedge_bb">バックエッジのBB情報</param>
        private CBlockFlow _makeDoWhileNestInfo(ArrayList limit_range, CJadaBasicBlock header_bb, CJadaBasicBlock backedge_bb)
        {
            // Builds a do-while nest whose body is the header plus its dominator subtree. The
            // subtree is cut at the back edge's exit successor and trimmed to limit_range. The
            // back-edge condition is reversed if needed so its then label returns to the header.
            const bool on = true;

            CJadaBasicBlock next_loopone = null;	// header_bb のブロックがコインシデントのものを避ける
            // Non-dispatch successors of the back edge; the one that is not the header is the loop
            // exit.
            ArrayList successors = backedge_bb.getSuccessorsWithout(CBlockIdentifier.eOfDispatch);

            // With a single successor there is no exit block and next_loopone stays null.
            if (successors.Count > 1) {
                if (successors[0].Equals(header_bb) == false) {
                    next_loopone = successors[0] as CJadaBasicBlock;
                } else {
                    next_loopone = successors[1] as CJadaBasicBlock;
                }
            }

            // ヘッダーから始まる支配木の部分木、部分木のビットリスト
            ArrayList block_list = new ArrayList();
            ArrayList block_bit_list = _createBitList();

            // A self-loop (header equal to back edge) gives an empty body; the block itself
            // becomes the condition.
            if (header_bb.Equals(backedge_bb) == false)
            {
                header_bb.getDominateAllChildren(block_list, block_bit_list, next_loopone);
                block_list.Insert(0, header_bb);
                CBitCalculation.@set(block_bit_list, header_bb.getNum(), true);
            }

            // Blocks outside limit_range are dropped together with their bits; the index steps
            // back after each removal.
            for (int i = 0; i < block_list.Count; ++i)
            {
                CNode n = block_list[i] as CNode;
                if (CBitCalculation.contain(limit_range, n.getNum()) == false)
                {
                    block_list.RemoveAt(i);
                    CBitCalculation.@set(block_bit_list, n.getNum(), false);
                    --i;
                }
            }

            // For a conditional back edge, the condition is reversed unless its then label already
            // points at the header.
            if (backedge_bb.isIdentifierOf(CBlockIdentifier.eOfPre) == on)
            {
                CConditionStatement endcond = (CConditionStatement)backedge_bb.getLastStatement();
                object labelkey = ((CConditionExpression)endcond.Expression).ThenLabelKey;

                if (header_bb != null  && labelkey.Equals(header_bb.BeginPC) == false)
                    endcond.reverse();
            }

            // The exit block is stored both as the loop's next node and as _no_body_bb, which
            // _marge and _decideLoopKind read.
            CDoWhileBlockFlow retval = new CDoWhileBlockFlow(block_list, next_loopone, backedge_bb);
            retval.BlockBodyBits = block_bit_list;
            retval._no_body_bb = next_loopone;

            return retval;
        }

		/// <summary>
		/// Adds im_dom's dominator-tree descendants in preorder, leaving out except_bb and its
		/// subtree. A child is added only if every predecessor passes the dominate test against it
		/// or is already in the body, so blocks reached from outside the growing body stay out.
		/// </summary>
		private void _checkSetBody(CJadaBasicBlock im_dom, ArrayList body, ArrayList body_bits, CJadaBasicBlock except_bb) {
			const bool on = true;
			CJadaBasicBlock child_bb;
			IEnumerator e1 = im_dom.Dominator.getImmediateChildren().GetEnumerator();

			if (e1.MoveNext()) {
				do {
					child_bb = (CJadaBasicBlock)e1.Current;

					if (child_bb.Equals(except_bb) != on) {
						bool insert = true;
						IEnumerator e2 = child_bb.Predecessors.GetEnumerator();
						if (e2.MoveNext()) {
							do {
								CJadaBasicBlock pred_bb = e2.Current as CJadaBasicBlock;
								if (pred_bb.Dominator.dominate(child_bb.getNum()) != on &&
									 CBitCalculation.contain(body_bits, pred_bb.getNum()) == false) {
									insert = false;
									break;
								}
							} while (e2.MoveNext());
						}
						// 本体のある方向へのエッジをたどる形式にするための措置
						if (insert) {
							body.Add(child_bb);
							CBitCalculation.@set(body_bits, child_bb.getNum(), true);
							this._checkSetBody(child_bb, body, body_bits, except_bb);
						}
					}
				} while (e1.MoveNext());
			}
		}

        /// <summary>
        /// Exception Handling Order
        ///			a) attribute except_table (try-catch source code)
        /// </summary>
        private ArrayList _createExceptionNestInfo(CJadaBasicBlock bb) {
			// Builds exception blocks for bb when its pc lies in an unclaimed range. Entries
			// covering bb are claimed together with every entry sharing their handler pc. Claimed
			// entries are then turned into exception blocks or folded into the previous one as
			// extra handlers. Returns null when no range covers bb or any exception is thrown.
			const bool on = true;
			if (this._checkMakeException(bb.BeginPC) == false)
				return null;

			try {
                ArrayList _tmpUsingEx = new ArrayList();
                for (int idx = 0; idx < _wk_exception_tbl.Count; ++idx) {
                    CJavaCodeException except = _wk_exception_tbl[idx] as CJavaCodeException;

                    // Every covering entry pulls in all entries with the same handler pc and
                    // removes them from the working table.
                    if (bb.BeginPC >= except.start_pc && bb.BeginPC <= except.end_pc) {
                        for (int handlers = 0; handlers < _wk_exception_tbl.Count; ++handlers) {
                            CJavaCodeException wk_except = _wk_exception_tbl[handlers] as CJavaCodeException;
                            if (except.handler_pc == wk_except.handler_pc) {
                                _tmpUsingEx.Add(wk_except);
                                _wk_exception_tbl.RemoveAt(handlers);
                                --handlers;
                            }
                        }
                        // Removals shift the indices, so the scan restarts from index 0 after the
                        // loop increment.
                        idx = -1;
                    }
                }

				// 捜査する情報が尽きたか
                ArrayList exceptionsList = new ArrayList();
                // The pending list is shared through _wk_using_ex; choiceTryBody removes each
                // processed handler's entries from it, and that is what ends the while loop below.
                _wk_using_ex = _tmpUsingEx;
                while (0 < _tmpUsingEx.Count) {
					CJavaCodeException ce = _tmpUsingEx[0] as CJavaCodeException;
					bool goinexception = true;
                    CExceptionBlockFlow exception_block = null;

					// Each entry is compared with the exception block built last.
					int k = exceptionsList.Count;

					// 先頭の要素と比較
                    if (k > 0) {
                        exception_block = exceptionsList[k - 1] as CExceptionBlockFlow;
                        // An entry with the same range as the previous block adds a handler to
                        // that block.
                        if (exception_block.checkRangeEqual(ce.start_pc, ce.end_pc) == true) {
                            goinexception = false;	// 比較の基準が同じ範囲をもっているなら、trys部分に加えない（一番下に食うのでまだマシだろう。）
                        } else if (ce.catch_index == 0) {
                            // 判定式が空のときの条件は、finally文が捕える条件式の作成開始位置よりも下、かつ
							// 捕鳥器命令で作られた一番上のブロックより下かどうかを判定する。
                            CJadaBasicBlock _ftest = exception_block._exit_bb_test;
                            // An entry whose catch_index is zero (the catch-all entry of a class
                            // file's exception table) joins the previous block. The exception is
                            // when a leading entry with the same handler pc covers that block's
                            // exit, in which case a new block is started.
                            if (_ftest != null) {
								int compendpc = ce.handler_pc;

								goinexception = false;
                                for (int j = 0; j < _tmpUsingEx.Count; j++) {
                                    CJavaCodeException on_except = _tmpUsingEx[j] as CJavaCodeException;

                                    if (compendpc != on_except.handler_pc) {
                                        break;
                                    }

                                    if (_ftest.BeginPC >= on_except.start_pc && on_except.end_pc >= _ftest.BeginPC) {
										goinexception = true;
                                        break;
                                    }
                                }
                            }
                        }
                    }

					// 作成部隊
					if (goinexception == true) {
						// New exception block; its exit is found from the try header and stored
						// both as ExitNode and as the _exit_bb_test read by _marge.
						exception_block = (_makeExceptionNestInfo(ce, bb) as CExceptionBlockFlow);

						exceptionsList.Add(exception_block);

                        if (exception_block != null) {
                            IBlock cache = exception_block.TryBlock;
                            CJadaBasicBlock tester = this._getExceptionExit(exception_block, cache.HeaderNode);
                            exception_block._exit_bb_test = tester;
                            exception_block.ExitNode = tester;
                        }
                    } else {	// catch文の挿入
						// ^ しかし、その範囲の某かのブロックは、真部分的でない条件を保持するので訂正を行う。
                        choiceTryBody(exception_block, ce);
                        // Adds ce as another handler of the previous exception block.
                        _addHandlerNestInfo(exception_block, ce);
                    }
                }
				return exceptionsList;
			} catch (Exception) {
			}
			return null;
		}

		/// <summary>
		/// 例外節をさ迷って、最大のexit情報を出す
		/// </summary>
		/// <param name="exception_block">例外ブロック</param>
		/// <param name="bb">開始位置</param>
		/// <returns>終了式の情報</returns>
		private CJadaBasicBlock _getExceptionExit(CExceptionBlockFlow exception_block, CJadaBasicBlock bb) {
			// Finds the try statement's exit. Scanning the try body from its last block backwards,
			// it looks at immediate dominator children. It returns the first child that is not a
			// dispatch block, not in the try, finally, default-handler or handler bodies, and not
			// flagged eOfFinally. Returns null when there is none or bb is null.
			const bool on = true;
			if (bb == null)
				return null;

			// try, catch, finally のノードのビット集合体を持つので、参照
            IBlock try_info = exception_block.TryBlock;
            IBlock finally_info = exception_block.FinallyBlock;
            ArrayList handles_info = exception_block.HandlerBlocks;
			ArrayList try_bits = (try_info as CBlockFlow).BlockBodyBits;
            ArrayList finally_bits = null;
			if (finally_info != null) {
                finally_bits = (finally_info as CBlockFlow).BlockBodyBits;
			}

			ArrayList try_body = try_info.BlockBody;
            
			// Starting at the end of the try body finds exits that follow the deepest try blocks
			// first.
			for (int j = try_body.Count - 1; j >= 0; --j) {
                ArrayList imdom_children = (try_body[j] as CJadaBasicBlock).Dominator.getImmediateChildren();

                for (int i = 0; i < imdom_children.Count; i++) {
                    CJadaBasicBlock node = imdom_children[i] as CJadaBasicBlock;

                    // (ディスパッチ節点 || tryサブツリーに含む) ならば次の兄弟節点
                    if (node.isIdentifierOf(CBlockIdentifier.eOfDispatch) == false
                          && CBitCalculation.contain(try_bits, node.getNum()) != on) {

                        bool in_handler = false;

                        // (最終処理ブロックあり)
                        if (finally_info != null) {
                            // Blocks in the finally body belong to the statement, not after it.
                            if (finally_bits != null) {
                                if (CBitCalculation.contain(finally_bits, node.getNum()) == true) {
                                    continue;  // continue 式
                                }
                            }

                            // 一個一個のハンドラに対して
                            ArrayList default_handler_blocks = ((CFinallyBlockFlow)finally_info).DefaultHandlerBlocks;
                            // Blocks inside any default handler of the finally are likewise part
                            // of the statement.
                            if (default_handler_blocks != null) {
                                for (int k = 0; k < default_handler_blocks.Count; ++k) {
                                    CHandlerBlockFlow default_handler = default_handler_blocks[k] as CHandlerBlockFlow;
                                    if (CBitCalculation.contain(default_handler.BlockBodyBits, node.getNum()) == true) {
                                        in_handler = true;
                                        break;
                                    }
                                }
                            }

                        }

                        // Then each catch handler's bits are checked.
                        if (in_handler == false) {
                            for (int k = 0; k < handles_info.Count; ++k) {
                                if (CBitCalculation.contain((handles_info[k] as CBlockFlow).BlockBodyBits, node.getNum()) == true) {
                                    in_handler = true;
                                    break;
                                }
                            }
                        }

                        // 最終処理ブロックは含まない
                        if (in_handler == false && node.isIdentifierOf(CBlockIdentifier.eOfFinally) == false) {
                            return node;
                        }
                    }
                }
			}
			return null;
		}

		/// <summary>
		/// Creates an exception block for one table entry. Its try body starts as bb plus bb's
		/// whole dominator subtree; choiceTryBody trims it and _addHandlerNestInfo attaches the
		/// handler. Returns null if anything throws.
		/// </summary>
		private CBlockFlow _makeExceptionNestInfo(CJavaCodeException except, CJadaBasicBlock bb) {
            // 作成元を明示
			try {
                CExceptionBlockFlow retval = new CExceptionBlockFlow();
                retval.setRange(except.start_pc, except.end_pc);

                // as 作成
                ArrayList try_body = new ArrayList();
                ArrayList body_bit = _createBitList();

                // 上節含め子ノードたちを切り出し
                bb.getDominateAllChildren(try_body, body_bit);

                try_body.Insert(0, bb);
                CBitCalculation.@set(body_bit, bb.getNum(), true);

                // Finally文は try 節 catch 節の翻訳後に行う。
                retval._code_exceptions_ts = new ArrayList();

                CBlockFlow tryflow = new CBlockFlow(try_body);
				tryflow.BlockBodyBits = body_bit;
                retval.TryBlock = tryflow;

                // catch節が作れるかどうか調べる
                choiceTryBody(retval, except);
                _addHandlerNestInfo(retval, except);
                return retval;
            } catch (Exception) {
            }
            return null;
		}

		/// <summary>
		/// try ブロックを選択する
		/// </summary>
		/// <param name="exception_block_info"></param>
        /// <param name="exception_info"></param>
        private void choiceTryBody(CExceptionBlockFlow exception_block_info, CJavaCodeException exception_info)
        {
            // Trims a try body to the blocks that belong to the handler of exception_info. It
            // first moves every pending entry with that handler pc out of _wk_using_ex; then it
            // tests each body block with _choiceTryBody. A rejected block is removed together with
            // its dominator subtree.
            const bool on = true;
            const bool off = false;

            CExceptionBlockFlow ebf = exception_block_info;
            CBlockFlow try_block_info = ebf.TryBlock as CBlockFlow;
            ArrayList body_list = try_block_info.BlockBody;
            ArrayList body_bit_list = try_block_info.BlockBodyBits;



            // このベースハンドラに属する情報だけにしておく
            CJadaBasicBlock ex_header_bb = body_list[0] as CJadaBasicBlock;
            // The handler pc selects which pending entries belong to this try.
            int h_pc = exception_info.handler_pc;

            CJavaCodeException[] code_exceptions = null;


            // 残りのキャッチ節を切る
            CJadaBasicBlock handler_bb = _control.getBasicBlockFromPc(h_pc);

            int creater = 0;
            // Matching entries fill the first creater slots; the remaining slots stay null and are
            // never read.
            code_exceptions = new CJavaCodeException[_wk_using_ex.Count];
            for (int idx = 0; idx < _wk_using_ex.Count; ++idx)
            {
                CJavaCodeException ce = _wk_using_ex[idx] as CJavaCodeException;

                if (h_pc == ce.handler_pc)
                {
                    code_exceptions[creater++] = ce;
                    _wk_using_ex.RemoveAt(idx);
                    --idx;
                }
            }

            int idx_bodyentries;
            for (idx_bodyentries = 0; idx_bodyentries < body_list.Count; ++idx_bodyentries)
            {
                CJadaBasicBlock wk_bb = body_list[idx_bodyentries] as CJadaBasicBlock;


                // Nested try and catch entries inside the body get their own nest info first,
                // since _choiceTryBody reads it. _wk_using_ex is saved around the call because the
                // recursive analysis replaces it.
                if (idx_bodyentries != 0)
                {
                    if (
                            wk_bb.isIdentifierOf(CBlockIdentifier.eOfCatchEntry) == on ||
                            this._checkMakeException(wk_bb.BeginPC) == on)
                    {

                        //キャプチャー
                        ArrayList using_ex = _wk_using_ex;
                        this._createNestBlock(wk_bb); // 初期化が非常に重要
                        _wk_using_ex = using_ex;
                        //フリー
                    }
                }

                // After a rejection the index steps back, so the block that moves into the freed
                // slot is tested next.
                if (this._choiceTryBody(wk_bb, ex_header_bb, body_bit_list, code_exceptions, creater, handler_bb) == off)
                {
                    --idx_bodyentries;
                    this._removeImDom(wk_bb, body_list, body_bit_list);
                }
            }

        }

		/// <summary>
		/// Decides whether node belongs in the try body. It is accepted at once if its pc is inside
		/// any of the grouped ranges, taken as start inclusive and end exclusive. Otherwise it must
		/// be unplaced, not a dispatch block, and pass the dominate test against the try header.
		/// Its dominator parent must be in the body, it must not be the handler, and every
		/// predecessor must be in the body and not tied to the handler. Any nest it heads must
		/// satisfy the same test for its body blocks after the first.
		/// </summary>
		private bool _choiceTryBody(CJadaBasicBlock node, CJadaBasicBlock ex_header, ArrayList ex_body_bits, CJavaCodeException[] code_exceptions, int code_excpetion_length, CJadaBasicBlock handler_bb) {
			const bool on = true;
			const bool off = false;

            // 障害の原因
            // CDominatorNode のDominator は解析毎に成長するので、それに対して、このアクセスポインタを参照するのは
            // 先に参照していた情報がすでに無効である可能性を含む。

			for(int idx = 0;idx<code_excpetion_length;idx++) {
				// For example, a range [10, 30) accepts a block starting at 10 or 29 but not at
				// 30.
				CJavaCodeException ce = code_exceptions[idx];
				if( ce.start_pc <= node.BeginPC && node.BeginPC < ce.end_pc ) {
					return true;
				}
			}

			// リターン文は無視
			if( node.isIdentifierOf(CBlockIdentifier.eOfReturn) == on )
				return false;

			// Code placed after the handler follows the whole try statement (as in an outer try's
			// finally copy), so it is not taken into this try body.
			if( node.BeginPC > handler_bb.BeginPC )
				return false;

            // The dominator parent must already be in the body, so accepted blocks form a
            // connected subtree.
            CNode node_parent = node.Dominator.getParent();

			if( !node.isAcceptOf(_VisitSign) && node.Dominator.dominate(ex_header.getNum())==on &&
				node_parent!=null && CBitCalculation.contain(ex_body_bits, node_parent.getNum())==on && 
				!node.isIdentifierOf(CBlockIdentifier.eOfDispatch)) {
				
				// The handler block is never part of its own try.
				if (handler_bb.Equals(node) == on) 
					return false;

				// リーフ節点へのリンクを確認する。
				ArrayList node_preds = node.Predecessors;
				// A block that loops to itself is accepted at once, without the nested-body check
				// below.
				for (int k = 0;k < node_preds.Count;k++){
                    CJadaBasicBlock pred_node = node_preds[k] as CJadaBasicBlock;
                    if (pred_node.Equals(node) == on)
                        return true;
                    if (pred_node.Dominator.dominate(handler_bb.getNum()) == on ||
                        CBitCalculation.contain(ex_body_bits, pred_node.getNum()) == off)
                        return false;
				}

				// If the block heads a nest, the blocks after the first in that nest's body (or in
				// its try body, for exception and synchronized nests) must all fit too.
				ArrayList nested_array = _wk_nest_info_array[node.getNum()] as ArrayList;
				if (nested_array != null && nested_array.Count > 0) {
					CBlockFlow check_block_info = nested_array[0] as CBlockFlow;

					ArrayList body_children;
					if (check_block_info.isBlockIdentifierOf(CBlockIdentifier.eOfExceptEntry) == false &&
						check_block_info.isBlockIdentifierOf(CBlockIdentifier.eOfSync) == false) {
						body_children = check_block_info.BlockBody;
					} else {
						body_children = ((CExceptionBlockFlow)check_block_info).TryBlock.BlockBody;
					}
					int body_count = body_children.Count;
					// Index 0 is the nest header, which is the node already being tested.
					for (int j = 1; j < body_count; j++) {
                        CJadaBasicBlock insert_bb = body_children[j] as CJadaBasicBlock;
						if (this._choiceTryBody(insert_bb, ex_header, ex_body_bits, code_exceptions, code_excpetion_length, handler_bb) == off)
							return false;
					}
				}
				return true;
			}
			return false;
		}
		
		/// <summary>
		/// monitor ブロックを包含して、同期ブロックを生成する。
		/// </summary>
		private void _makeSetSynchronizedNestBlockInfo(CJadaBasicBlock sync_header_bb) {
			// For an unplaced monitor block, wraps the first nest of the next block in a
			// synchronized block. The monitor block is marked visited so _marge does not place it
			// as a plain block. When the next block has no reason for a nest, error 6001 is
			// recorded.
			const bool on = true;
			if (sync_header_bb.isAcceptOf(_VisitSign) == false && sync_header_bb.isIdentifierOf(CBlockIdentifier.eOfMonitor)) {
				sync_header_bb.setAccept(_VisitSign);
                // The first non-dispatch successor is the block the synchronized body starts at.
                CJadaBasicBlock next_this = sync_header_bb.getSuccessorsWithout(CBlockIdentifier.eOfDispatch)[0] as CJadaBasicBlock;

				// A nest is used only if the next block starts an exception range, is flagged
				// synchronized, or already has nest info.
				if (this._checkMakeException(next_this.BeginPC) == on ||
					next_this.isIdentifierOf(CBlockIdentifier.eOfSynchronized) == on ||
					_wk_nest_info_array[next_this.getNum()] != null) {
					// Ensures nest info exists; an existing list is reused unchanged.
					this._createNestBlock(next_this);
                    ArrayList previous_chosen_block_refs = _wk_nest_info_array[next_this.getNum()] as ArrayList;
					// If the first nest is an exception block, it is replaced in place by a
					// synchronized block built from it.
					if (previous_chosen_block_refs.Count > 0) {
						IBlock sync_node = previous_chosen_block_refs[0] as IBlock;
						if (sync_node.isBlockIdentifierOf(CBlockIdentifier.eOfExceptEntry) == on) {
							CSynchronizedBlockFlow sync = new CSynchronizedBlockFlow(sync_node as CExceptionBlockFlow);
							sync.SynchronizedBasicBlock = sync_header_bb;
							previous_chosen_block_refs[0] = sync;
							return;
						}
					}

					// Otherwise a new synchronized block whose try body holds just the next block
					// is put first in the list, so it is the outermost nest popped.
					CSynchronizedBlockFlow sync_info = new CSynchronizedBlockFlow();
					sync_info.SynchronizedBasicBlock = sync_header_bb;
                    ArrayList body = new ArrayList();
					this._add(body, next_this);
					sync_info.TryBlock = new CBlockFlow(body);
					previous_chosen_block_refs.Insert(0, sync_info);
				} else {
                    // The error list is created on first use, as in create.
                    if (_errors == null) {
                        _errors = new ArrayList();
                    }
					_errors.Add(new CBlockCreatorException(6001, ""));
				}
			}
		}

		/// <summary>
		/// DOはmarge関数の中で分析できないため、 AnonymousBlock の生成箇所が修正された。
		/// だから、DO分析止めるようにしました
		/// </summary>
		/// <param name="prev">直前の構文解析情報</param>
		/// <param name="current">構文解析情報</param>
		/// <param name="block_body">直前ブロック情報のポインタ</param>
		/// <param name="parent_block">親のブロック</param>
		private CAnonymousBlockFlow _makeAnonymousBlock(CJadaBasicBlock prev,CJadaBasicBlock current, ArrayList block_body,IBlock parent_block) {
			// 先行するブロック情報の支配関係を確認
			if (prev != null && current.dominate(prev.getNum()) == false) {
				// 文情報を文にいれる
				CAnonymousBlockFlow anonymous_block = new CAnonymousBlockFlow();
                // Only when there is a previous block and the dominate test of current against it
                // fails. The list itself, not a copy, becomes the anonymous block's body, and
                // every element is reparented to it. Otherwise null is returned and _marge keeps
                // appending.
                IEnumerator enumerator = block_body.GetEnumerator();
                if (enumerator.MoveNext()) {
                    do {
                        (enumerator.Current as IBlock).ParentBlock = anonymous_block;
                    } while (enumerator.MoveNext());
                }

                // The current block, which starts the new run, is recorded as the anonymous
                // block's exit.
                anonymous_block.ExitNode = current;
				anonymous_block.BlockBody = block_body;
                anonymous_block.ParentBlock = parent_block;
			    return anonymous_block;
			}
			return null;
		}

		/// <summary>
		/// 条件文以外の文の数を比較する。
		/// </summary>
		/// <param name="stmts">数える文</param>
		/// <param name="count">比較する数</param>
		/// <returns>count を超えた場合1、一致した場合0、少ない場合-1</returns>
		private int _compareStatementsSum( ArrayList stmts, int count) {
			// Counts statements whose status lacks eCondition and compares the count with count,
			// returning as soon as the count is exceeded. For example, [assign, assign, condition]
			// with count 1 reaches 2 on the second assign and returns 1.
			int save_count = 0;
            IEnumerator e = stmts.GetEnumerator();
            if (e.MoveNext()) {
                do {
                    if (((e.Current as CStatement).getStatus() & StatementStatus.eCondition) == 0) {
                        if (++save_count > count) {
                            return 1;
                        }
                    }
                } while (e.MoveNext());
            }

            // An empty list gives 0 against a count of 0 and -1 against a count of 1.
            if (save_count == count) {
                return 0;
            }
            return -1;            
		}
    }
}
