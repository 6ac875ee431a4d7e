/*
 * An element value reads itself from a BinaryReader and writes through a CJasminWriter, with or
 * without a constant pool.
 */
namespace TorvaDor.Java.DisAssembler.ClassFile.Attribute
{
    using TorvaDor.Java.IO;
    using System;
    using System.IO;

    public interface IJavaElementValue
    {
        void readBytes(BinaryReader br);
        void emit(CJavaConstantPool constantpool, CJasminWriter jw);
        void emit(CJasminWriter jw);
    }
}
