/*
 * The struct holds no data; it only nests BitKinds, whose nonzero members are each a distinct
 * power of two. Several kinds can therefore be OR-ed into one int and tested with a mask, while
 * eDefault is zero and means no kind bit is set.
 */
namespace TorvaDor.Java.Decompiler.Node
{
    public struct CBasicBlockIdentifier
    {
        /// <summary>
        /// There is no Flags attribute, so ToString on a combined value prints a number, e.g. eIf |
        /// eGoto is 0x40 | 0x80 = 0xC0, shown as 192.
        /// </summary>
        public enum BitKinds
        {
            eGenerateExcpetion = 0x4000000,
            eReachedJsr = 0x2000000,
            eBackedge = 0x1000000,
            eUnused = 0x800000,
            eDummyLast = 0x400000,
            eDummyTop = 0x200000,
            eDoWhileHeader = 0x80000,
            eWhileHeader = 0x40000,
            eIfThenElse = 0x20000,
            eOthorRoute = 0x4000,
            eLoopHeader = 0x2000,
            eCaseLabel = 2,
            eCode = 0x20,
            eDummy = 0x8000000,
            eDelete = 0x100000,
            eThrow = 0x1000,
            eRet = 0x400,
            eReturn = 0x200,
            eJsr = 0x100,
            eLabel = 1,
            eSynchronizedEnd = 0x10000,
            eSynchronizedStart = 0x8000,
            eSwitch = 0x800,
            eGoto = 0x80,
            eIf = 0x40,
            eHandler = 0x10,
            eExceptionEnd = 8,
            eExceptionStart = 4,
            /// <summary>
            /// Zero has no bit, so (bits &amp; eDefault) != 0 is always false; test for this kind
            /// by equality.
            /// </summary>
            eDefault = 0
        }
    }
}
