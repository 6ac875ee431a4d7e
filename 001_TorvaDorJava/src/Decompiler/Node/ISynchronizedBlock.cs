/*
 * A synchronized block exposes its synchronized statement and the statements listed before it.
 */
namespace TorvaDor.Java.Decompiler.Node
{
    using System.Collections;
    using TorvaDor.Java.Decompiler.Node.Statement;

    public interface ISynchronizedBlock
    {
        ArrayList PreviousStatements { get; }
        IStatement SynchronizedStatement { get; }

    }

}
