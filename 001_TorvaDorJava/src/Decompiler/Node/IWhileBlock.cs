/*
 * A while block exposes its condition statement, a list of preceding statements, and a Backedges
 * list.
 */
namespace TorvaDor.Java.Decompiler.Node
{
    using System.Collections;
    using TorvaDor.Java.Decompiler.Node.Statement;

    public interface IWhileBlock
    {
        IStatement ConditionStatement { get; }
        ArrayList PreviousStatements { get; }
        ArrayList Backedges { get; }

    }

}
