/*
 * An if-then-else block exposes its then and else sub-blocks as IBlock, its condition statement,
 * and a list of preceding statements.
 */
namespace TorvaDor.Java.Decompiler.Node
{
    using System.Collections;
    using TorvaDor.Java.Decompiler.Node.Statement;

    public interface IIfThenElseBlock
    {
        IBlock ThenBlock { get; }
        IBlock ElseBlock { get; }
        IStatement ConditionStatement { get; }
        ArrayList PreviousStatements { get; }
    }
}
