/*
 * Contract for anything that writes its own text form to a CTabbedWriter.
 */
namespace TorvaDor.IO
{
    public
    interface IOpecodeEmitter
    {
       void emit(CTabbedWriter tw);
    }
}
