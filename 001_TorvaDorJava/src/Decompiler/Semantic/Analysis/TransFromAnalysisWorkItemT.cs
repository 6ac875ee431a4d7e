/*
 * A value-type work item that carries only an int Id, so it is copied on assignment.
 */
namespace TorvaDor.Java.Decompiler.Semantic.Analysis
{
    using TorvaDor.Java.Decompiler.Node;

    public struct TransFromAnalysisWorkItemT
    {
        public int Id;
    }
}
