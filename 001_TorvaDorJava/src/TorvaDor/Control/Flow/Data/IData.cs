/*
 * Contract for one data item in flow analysis: an assignable id, an index, tests for load, store
 * or either, a debug print, and an attached local-variable object.
 */
using System.Runtime.InteropServices;
using TorvaDor.Java.DisAssembler.ClassFile.Constant;
using TorvaDor.Java.Collections;
using TorvaDor.Java.Decompiler.Type;

namespace TorvaDor.Control.Flow.Data
{
	public
	interface IData
	{
        int getDataID();

        void setDataID(int id);

        int getDataIndex();

        [return: MarshalAs(UnmanagedType.U1)]
		bool isLoadStore();

        [return: MarshalAs(UnmanagedType.U1)]
		bool isLoad();

        [return: MarshalAs(UnmanagedType.U1)]
        bool isStore();

        void dbgPrint();

        object getLocalInfo();

        void setLocalInfo( object local_info );
    }
}
