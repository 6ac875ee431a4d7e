/*
 * A goto block holds a settable goto statement and a read-only label key.
 */
namespace TorvaDor.Java.Decompiler.Node
{
    using TorvaDor.Java.Decompiler.Node.Statement;

    public interface IGotoBlock
    {
        IStatement GotoStatement { get; set; }
        object GotoLabelKey { get; }
    }

}
