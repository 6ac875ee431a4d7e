/*
 * A constant value returns its value typed only as object, so callers must cast it.
 */
namespace TorvaDor.Java.DisAssembler.ClassFile.Constant
{

    public interface IJavaConstantValue
    {

        object getValue();
    }
}
