/*
 * Declares the same four members as the field type signature interface, for general type
 * signatures; both extend ITypeSignature, so either also renders through toString.
 */
namespace TorvaDor.Java.Decompiler.ClassFile
{
    using TorvaDor.Java.Collections;
    using TorvaDor.Java.Decompiler.Type;
    using TorvaDor.Java.IO;
    using System.Runtime.InteropServices;

    public interface CIJadaTypeSignature : ITypeSignature
    {
        void emit(CJavaWriter jw, ISymboltable symbol_tbl);
        [return: MarshalAs(UnmanagedType.U1)] bool isIdentifierOf(CType identifier);
        [return: MarshalAs(UnmanagedType.U1)] bool hasType();
        string toStringOfSignature(ISymboltable isymbol_tbl);


    }
}
