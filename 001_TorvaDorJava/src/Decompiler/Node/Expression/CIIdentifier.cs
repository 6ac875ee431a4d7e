/*
 * An identifier object exposes its int id and tests it against another id.
 */
namespace TorvaDor.Java.Decompiler.Node.Expression
{
    using System.Runtime.InteropServices;

    public interface CIIdentifier
    {
        int getIdentifier();
        [return: MarshalAs(UnmanagedType.U1)] bool isIdentifierOf(int id);
    }
}
