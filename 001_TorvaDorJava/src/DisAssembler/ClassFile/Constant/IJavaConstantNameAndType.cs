/*
 * Stores and returns an int name-and-type index through a setter and getter.
 */
namespace TorvaDor.Java.DisAssembler.ClassFile.Constant
{

    public interface IJavaConstantNameAndType
    {

        void setNameAndType(int name_and_type_index);
        int getNameAndType();
    }
}
