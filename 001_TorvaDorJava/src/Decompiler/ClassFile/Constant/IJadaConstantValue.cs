/*
 * A constant value keeps an untyped key object and reports its CType separately.
 */
namespace TorvaDor.Java.Decompiler.ClassFile.Constant
{
    using TorvaDor.Java.Decompiler.Type;

    public interface IJadaConstantValue
    {
        void setValueKey(object key);
        object getValueKey();

        CType getType();
    }
}
