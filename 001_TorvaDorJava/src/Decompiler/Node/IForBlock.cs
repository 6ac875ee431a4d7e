/*
 * A for block exposes separate init, condition and update basic blocks with their statements. The
 * update part is a list, so it can hold several update statements, and a list of preceding
 * statements sits alongside.
 */
namespace TorvaDor.Java.Decompiler.Node
{
    using System.Collections;
    using TorvaDor.Java.Decompiler.Node.Statement;

    public interface IForBlock
    {
        CJadaBasicBlock ConditionBlock { get; }
        CJadaBasicBlock InitBlock { get; }
        CJadaBasicBlock UpdateBlock { get; }
        IStatement InitStatement { get; }
        ArrayList UpdateStatements { get; }
        IStatement ConditionStatement { get; }
        ArrayList PreviousStatements { get; }


    }
}
