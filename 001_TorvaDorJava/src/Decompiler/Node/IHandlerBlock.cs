/*
 * A handler block exposes its catch statement and a list of preceding statements.
 */
namespace TorvaDor.Java.Decompiler.Node
{
    using System.Collections;
    using TorvaDor.Java.Decompiler.Node.Statement;

    public interface IHandlerBlock
    {
        IStatement CatchStatement { get; }
        ArrayList PreviousStatements { get; }


    }
}
