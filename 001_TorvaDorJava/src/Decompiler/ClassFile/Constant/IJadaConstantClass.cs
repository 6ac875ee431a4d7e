namespace TorvaDor.Java.Decompiler.ClassFile.Constant
{
    using TorvaDor.Java.Decompiler.Type;

    /// <summary>
    /// Constant pool class entry that can hold the type resolved from it.
    /// </summary>
    public interface IJadaConstantClass
    {
        void setClassType(CType class_type);
        CType getClassType();
    }
}
