/*
 * Describes a structured block with body and body-bit lists, parent and next block links, header
 * and exit basic blocks, a settable label key, and a list of local info. Items passed to
 * addLocalInfo are untyped objects.
 */
namespace TorvaDor.Java.Decompiler.Node
{
    using System.Collections;
    using TorvaDor.Java.DisAssembler.ClassFile.Attribute;
    using System.Runtime.InteropServices;

    public interface IBlock
    {
        [return: MarshalAs(UnmanagedType.U1)] bool isBlockIdentifierOf(int id);
        [return: MarshalAs(UnmanagedType.U1)] bool hasBlock(object block);
        ArrayList BlockBody { get; }
        ArrayList BlockBodyBits { get; }
        IBlock ParentBlock { get; set; }
        IBlock NextBlock { get; set; }
        CJadaBasicBlock HeaderNode { get; }
        CJadaBasicBlock ExitNode { get; }
        object LabelKey { get; set; }

        void addLocalInfo(object obj);
        ArrayList LocalInfoList { get; }

    }
}
