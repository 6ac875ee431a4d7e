/*
 * Lets a constant store and return a CJadaReference through a setter and getter.
 */
namespace TorvaDor.Java.Decompiler.ClassFile.Constant
{
    public interface IJadaConstantReference
    {
        void setReference(CJadaReference reference);
        CJadaReference getReference();
    }
}
