/*
 * Extends the disassembler's interface record with a public _type field of CObjectType, imported
 * under the alias Signature.
 */
namespace TorvaDor.Java.Decompiler.ClassFile
{
    using System;
    using TorvaDor.Java.DisAssembler.ClassFile;
    using TorvaDor.Java.DisAssembler.ClassFile.Attribute;
    using TorvaDor.Java.IO;
    using Signature = Type.CObjectType;

    public class CJadaInterfaceInfo : CJavaInterfaceInfo
    {
        public Signature _type;
    }
}
