/*
 * An exception block groups a try block, a finally block, and an untyped list of handler blocks.
 */
namespace TorvaDor.Java.Decompiler.Node
{
    using System.Collections;
    using TorvaDor.Java.Decompiler.Node.Statement;

    public interface IExceptionBlock
    {
        IBlock TryBlock { get; }
        IBlock FinallyBlock { get; }
        ArrayList HandlerBlocks { get; }


    }
}
