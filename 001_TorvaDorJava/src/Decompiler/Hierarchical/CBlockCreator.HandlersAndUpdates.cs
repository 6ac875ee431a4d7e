/*
 * Part of the block builder that turns exception table entries into try handler structures and
 * picks the statements that make up a for loop's update part. _addHandlerNestInfo groups a
 * handler's basic blocks and takes any of them back out of the try body. It then files them as a
 * catch handler or, for an untyped entry whose body calls a jsr subroutine, as a default handler
 * of a shared finally block found by _getFinallyEntry. Visited marks (_VisitSign) and per-block
 * bit lists keep block ownership consistent between the try, handler and finally bodies.
 */
namespace TorvaDor.Java.Decompiler.Hierarchical {
    using System.Collections;

    using TorvaDor.Java.DisAssembler.ClassFile.Attribute;
    using TorvaDor.Java.Decompiler.Hierarchical.Block;
    using TorvaDor.Java.Decompiler.Node;
    using TorvaDor.Java.Decompiler.Node.Expression;
    using TorvaDor.Java.Decompiler.Node.Statement;
    using TorvaDor.Util.Calculation;

    public sealed partial class CBlockCreator {

        /// <summary>
        /// for 文の作成で調べる文と式の ID です。ループ直前のブロック末尾の goto (条件へのジャンプ) は
        /// 初期化文に畳み込まれます。
        /// </summary>
        private static class StatementIdentifier {
            public const int eOfVarAssign = (int)CStatement.eID.eGoto;
            public const int eOfAssign = (int)CStatement.eID.eAssign;
            public const int eOfRightExpression = (int)CExpression.eID.eVariable;
            public const int eOfLeftExpression = (int)CExpression.eID.eField;
        }

        /// <summary>
        /// 文の状態ビットです。条件に畳み込まれた goto も削除ビットを持ちます。
        /// </summary>
        private static class StatementStatus {
            public const int eIgnore = CStatement.DELETE;
            public const int eCondition = CStatement.DELETE;
        }

        /// <summary>
        /// 例外エントリのハンドラをブロック化して例外ブロックに加える。
        /// ハンドラの本体は、ハンドラの先頭ブロックと、それが支配する未訪問のブロックである。
        /// 型を持たない (any) ハンドラが jsr でサブルーチンを呼ぶ場合は finally ブロックの
        /// デフォルトハンドラとし、サブルーチンを finally の本体とする。それ以外は catch 節とする。
        /// </summary>
        /// <param name="exception_block">例外ブロック</param>
        /// <param name="except">例外エントリ</param>
        private void _addHandlerNestInfo(CExceptionBlockFlow exception_block, CJavaCodeException except) {
            CJadaBasicBlock handler_bb = _control.getBasicBlockFromPc(except.handler_pc);
            if (exception_block == null || handler_bb == null)
                return;

            // A multi-catch gives one entry per type, all to the same handler.
            CCatchStatement catch_stmt = handler_bb.getTopStatement() as CCatchStatement;
            // Every table entry that shares this handler and has a catch type adds that type to
            // the handler's catch statement.
            foreach (TorvaDor.Java.Decompiler.ClassFile.Attribute.CJadaCodeException e in _control.getExceptTable()) {
                if (catch_stmt != null && e.handler_pc == except.handler_pc && e.catch_index != 0)
                    catch_stmt.addCatchType(e.handler_key);
            }

            // 同じハンドラは一度だけ
            foreach (CHandlerBlockFlow h in exception_block.HandlerBlocks) {
                if (h.HandlerBlock == handler_bb)
                    return;
            }
            // A handler may already sit among the finally block's default handlers, so that list
            // is checked too.
            CFinallyBlockFlow fin = exception_block.FinallyBlock as CFinallyBlockFlow;
            if (fin != null) {
                foreach (CHandlerBlockFlow h in fin.DefaultHandlerBlocks) {
                    if (h.HandlerBlock == handler_bb)
                        return;
                }
            }

            ArrayList body = new ArrayList();
            ArrayList body_bits = _createBitList();
            // _collectBody gathers the dominated blocks that have not been visited; the handler's
            // head block is then put first and marked in the bit list.
            _collectBody(body, body_bits, handler_bb);
            body.Insert(0, handler_bb);
            CBitCalculation.@set(body_bits, handler_bb.getNum(), true);

            // A handler whose own range covers it (as in synchronized) was taken into the try
            // body by choiceTryBody; it is taken out again.
            CBlockFlow try_block = exception_block.TryBlock as CBlockFlow;
            if (try_block != null && try_block.BlockBody != null) {
                foreach (CJadaBasicBlock hbb in body) {
                    // The block list and its bit list are both updated so they keep describing the
                    // same set of blocks.
                    if (try_block.BlockBody.Contains(hbb)) {
                        try_block.BlockBody.Remove(hbb);
                        CBitCalculation.@set(try_block.BlockBodyBits, hbb.getNum(), false);
                    }
                }
            }

            CHandlerBlockFlow handler = new CHandlerBlockFlow(body, handler_bb);
            handler.BlockBodyBits = body_bits;

            // Only an untyped entry (catch_index 0) is searched for a jsr; a typed entry always
            // becomes a catch clause.
            CJadaBasicBlock finally_bb = (except.catch_index == 0) ? _getFinallyEntry(body) : null;
            if (finally_bb == null) {
                exception_block.addHandlerBlock(handler);
                return;
            }

            // The first untyped handler creates the finally block and later ones reuse it. If the
            // subroutine's entry block was already visited, the finally body stays empty rather
            // than claiming blocks a second time.
            if (fin == null) {
                ArrayList fin_body = new ArrayList();
                ArrayList fin_bits = _createBitList();
                if (!finally_bb.isAcceptOf(_VisitSign)) {
                    _collectBody(fin_body, fin_bits, finally_bb);
                    fin_body.Insert(0, finally_bb);
                    CBitCalculation.@set(fin_bits, finally_bb.getNum(), true);
                }
                fin = new CFinallyBlockFlow(fin_body);
                fin.BlockBodyBits = fin_bits;
                exception_block.FinallyBlock = fin;
            }
            fin.addDefaultHandlerBlock(handler);
        }

        /// <summary>
        /// for 文の更新部になる文: stmts の末尾の goto と、その前に続く、条件式の変数への代入文。
        /// stmts の末尾と同じ順序の写しを返す。
        /// </summary>
        /// <param name="condition_bb">条件のブロック</param>
        /// <param name="stmts">バックエッジのブロックの文</param>
        private ArrayList _getUpdateStatements(CJadaBasicBlock condition_bb, ArrayList stmts) {
            ArrayList cond_vars = new ArrayList();
            CConditionStatement cond_st = condition_bb.getLastStatement() as CConditionStatement;
            if (cond_st != null) {
                // Variables and fields read by the loop condition are collected; only assignments
                // to these count as updates.
                cond_st.setExpression(cond_vars, StatementIdentifier.eOfRightExpression);
                cond_st.setExpression(cond_vars, StatementIdentifier.eOfLeftExpression);
            }

            // Example: stmts [x = 0, i = i + 1, goto] with condition i < n. The goto is skipped
            // (idx 2), i = i + 1 assigns a condition variable (idx 1), and x = 0 does not, so [i =
            // i + 1, goto] is returned.
            int idx = stmts.Count;
            while (idx > 0 && stmts[idx - 1] is CGotoStatement) {
                --idx;
            }
            while (idx > 0) {
                CAssignStatement assign = stmts[idx - 1] as CAssignStatement;
                if (assign == null) {
                    break;
                }
                bool found = false;
                foreach (CExpression var in cond_vars) {
                    if (var.equal(assign.getLeftExpression())) {
                        found = true;
                        break;
                    }
                }
                // The walk stops at the first statement that is not an update, so updates must sit
                // together at the tail.
                if (!found) {
                    break;
                }
                --idx;
            }
            // A new list is returned, so callers can change it without touching stmts. With no
            // condition statement only the trailing gotos are returned.
            return new ArrayList(stmts.GetRange(idx, stmts.Count - idx));
        }

        /// <summary>
        /// ハンドラ本体の jsr が呼ぶサブルーチンの先頭ブロックを返す。jsr が無ければ null。
        /// </summary>
        private CJadaBasicBlock _getFinallyEntry(ArrayList handler_body) {
            // Blocks are scanned in body order, and the first jsr with a successor marked as a
            // finally entry wins.
            foreach (CJadaBasicBlock bb in handler_body) {
                if (bb.isIdentifierOf((int)CBasicBlockIdentifier.BitKinds.eJsr)) {
                    foreach (CJadaBasicBlock succ in bb.Successors) {
                        if (succ.isIdentifierOf(CBlockIdentifier.eOfFinally))
                            return succ;
                    }
                }
            }
            return null;
        }
    }
}
