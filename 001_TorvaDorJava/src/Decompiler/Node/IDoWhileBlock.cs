/*
 * A do-while block exposes its condition basic block, its condition statement, and a list of
 * preceding statements.
 */
namespace TorvaDor.Java.Decompiler.Node
{
    using System.Collections;
    using TorvaDor.Java.Decompiler.Node.Statement;

    public interface IDoWhileBlock
    {
        CJadaBasicBlock ConditionBlock { get; }
        IStatement ConditionStatement { get; }
        ArrayList PreviousStatements { get; }


    }
}
