/*
 * Adds two public fields to the disassembler's local variable type record: an untyped name key
 * object and a type signature.
 */
namespace TorvaDor.Java.Decompiler.ClassFile.Attribute
{
    using System;
    using TorvaDor.Java.Decompiler.Type;
    using CConstantPool = TorvaDor.Java.DisAssembler.ClassFile.CJavaConstantPool;
    using TorvaDor.Java.DisAssembler.ClassFile.Attribute;
    using TorvaDor.Java.IO;

    public class CJadaLocalVariableType : CJavaLocalVariableType
    {
        public object _name_key;
        public ITypeSignature _type_signature;
    }
}
