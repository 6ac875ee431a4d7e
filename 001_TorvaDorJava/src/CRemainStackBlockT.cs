/*
 * Pairs a CJadaBasicBlock with an integer position and compares two such pairs by value.
 */
using System;
using System.Runtime.InteropServices;
using TorvaDor.Java.Decompiler.Node;

public class CRemainStackBlockT
{
    public CJadaBasicBlock _bb;
    public int _pos;

    public
    CRemainStackBlockT(
        CJadaBasicBlock bb,
        int pos
    )
    {
        _bb = bb;
        _pos = pos;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public
    bool
    equals(
        CRemainStackBlockT obj
    )
    {
        // A null argument or a null _bb raises NullReferenceException, which is caught here, so
        // the method returns false instead of throwing.
        try
        {
            if (_bb.Equals(obj._bb) && _pos == obj._pos)
            {
                return true;
            }
        }
        catch (NullReferenceException)
        {
        }
        return false;
    }
}
