/*
 * Contract for a local variable's description: its CType, its type, name and access-flag strings,
 * a settable index, a kind test and an equality test.
 */
using System;
using System.Runtime.InteropServices;
using TorvaDor.Java.Decompiler.Type;

namespace TorvaDor.Control.Flow.Data
{
	public
	interface ILocalInfo
	{
		CType getType();

        String toStringOfType(int output_kind);

		String toStringOfName();
		
        String getAccessFlagString();

		int getIndex();
		
        void setIndex(int index);
		
        [return: MarshalAs(UnmanagedType.U1)]
        bool isKind(int kind);
		
        [return: MarshalAs(UnmanagedType.U1)]
        bool equal(object obj);
	}
}
