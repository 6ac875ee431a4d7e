/*
 * A class constant stores and returns an int class index.
 */
namespace TorvaDor.Java.DisAssembler.ClassFile.Constant
{

    public interface IJavaConstantClass
    {
        void setClass(int class_index);
        int getClass();
    }
}
