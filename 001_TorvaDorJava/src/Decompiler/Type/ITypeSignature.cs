/*
 * Any type signature renders to a string using a given symbol table.
 */
namespace TorvaDor.Java.Decompiler.Type
{
    using TorvaDor.Java.Collections;
    using System;

    public interface ITypeSignature
    {
        string toString(ISymboltable ref_symbol_tbl);
    }
}
