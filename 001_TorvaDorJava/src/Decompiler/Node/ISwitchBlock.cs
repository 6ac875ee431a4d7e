/*
 * A switch block exposes its case blocks as an untyped list, the switch statement, and a list of
 * preceding statements.
 */
namespace TorvaDor.Java.Decompiler.Node
{
    using System.Collections;
    using TorvaDor.Java.Decompiler.Node.Statement;

    public interface ISwitchBlock
    {
        ArrayList CaseBlocks { get; }
        IStatement SwitchStatement { get; }
        ArrayList PreviousStatements { get; }

    }
}
