/*
 * Carries an identifier and at most one replacement, either a rewritten statement or a rewritten
 * expression. Each constructor sets the one it is given and leaves the other null, and the
 * identifier-only constructor leaves both null.
 */
namespace TorvaDor {
using TorvaDor.Java.Decompiler.Node.Expression;
using TorvaDor.Java.Decompiler.Node.Statement;

    public struct StatementAnalyzeResultT {
        public int id;
        public CExpression rewrite_expr;
        public CStatement rewrite_stmt;

        public StatementAnalyzeResultT(int identifier, CStatement stmt) {
            id           = identifier;
            rewrite_expr = null;
            rewrite_stmt = stmt;
        }

        public StatementAnalyzeResultT(int identifier, CExpression expr) {
            id           = identifier;
            rewrite_expr = expr;
            rewrite_stmt = null;
        }

        public StatementAnalyzeResultT(int identifier) {
            id           = identifier;
            rewrite_expr = null;
            rewrite_stmt = null;
        }
    }
}
