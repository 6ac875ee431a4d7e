/*
 * A case block exposes its label and value keys and the next case's header node.
 */
namespace TorvaDor.Java.Decompiler.Node
{
    using TorvaDor.Java.Decompiler.Node.Expression;

    public interface ICaseBlock
    {
        object CaseLabelKey { get; }
        object CaseValueKey { get; }

        CJadaBasicBlock NextCaseHeaderNode { get; }


    }
}
