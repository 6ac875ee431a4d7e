/*
 * Holds the eResult enumeration of outcomes; the class has no state or behaviour.
 */
namespace TorvaDor.Util
{
    public
    class CFailProof
    {
        public
        enum eResult
        {
            eDefault,
            eOverwrite,
            eAppend,
            eNoAction
        };

        public
        CFailProof()
        {
        }
    }
}
