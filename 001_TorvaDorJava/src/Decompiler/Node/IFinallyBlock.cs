/*
 * A finally block exposes an untyped list of default handler blocks.
 */
namespace TorvaDor.Java.Decompiler.Node
{
    using System.Collections;

    public interface IFinallyBlock
    {
        ArrayList DefaultHandlerBlocks { get; }

    }
}
