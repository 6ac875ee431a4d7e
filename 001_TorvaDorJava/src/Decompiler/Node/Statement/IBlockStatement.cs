/*
 * A block statement has a settable Body list and a Parent statement. setStatement takes a
 * statement list and an int collect id, while contains and lastStatementIs answer queries by
 * statement id and by an int bit kind.
 */
namespace TorvaDor.Java.Decompiler.Node.Statement
{
    using TorvaDor.Java.IO;
    using System.Collections;
    using System.Runtime.InteropServices;

    public interface IBlockStatement
    {
        void setStatement(ArrayList stmt_list, int collect_stmt_id);
        [return: MarshalAs(UnmanagedType.U1)] bool contains(int stmt_id);
        [return: MarshalAs(UnmanagedType.U1)] bool lastStatementIs(int bit_kind);

        IStatement Parent { get; set; }
        ArrayList Body { get; set; }
    }
}
