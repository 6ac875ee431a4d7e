namespace TorvaDor.Java.Decompiler.Node
{
    using System.Collections;
    using TorvaDor.Java.Runtime;

    /// <summary>
    /// Finally block with the default handlers that share its code.
    /// </summary>
    public interface IFinallyBlock
    {
        ArrayList DefaultHandlerBlocks { get; }

    }
}
