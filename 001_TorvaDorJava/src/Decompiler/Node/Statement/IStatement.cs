/*
 * A statement writes itself through a CJavaWriter, and through ICloneable it can be copied as an
 * object.
 */
namespace TorvaDor.Java.Decompiler.Node.Statement
{
    using TorvaDor.Java.IO;
    using System;

    public interface IStatement : ICloneable
    {
        void emit(CJavaWriter jw);
    }
}
