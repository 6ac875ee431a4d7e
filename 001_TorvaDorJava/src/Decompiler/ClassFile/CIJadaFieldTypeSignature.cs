/*
 * Declares a field type signature that extends ITypeSignature with writing to a CJavaWriter,
 * identity checks against a CType, and rendering through a symbol table.
 */
namespace TorvaDor.Java.Decompiler.ClassFile
{
    using TorvaDor.Java.Collections;
    using TorvaDor.Java.Decompiler.Type;
    using TorvaDor.Java.IO;
    using System.Runtime.InteropServices;

    public interface CIJadaFieldTypeSignature : ITypeSignature
    {
        void emit(CJavaWriter jw, ISymboltable symbol_tbl);
        /// <summary>
        /// U1 marshals the bool result as one byte across interop.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)] bool isIdentifierOf(CType identifier);
        [return: MarshalAs(UnmanagedType.U1)] bool hasType();
        string toStringOfSignature(ISymboltable isymbol_tbl);


    }
}
