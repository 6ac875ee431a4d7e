/*
 * Holds the Encoding enumeration whose values select the output form used by CSimpleUtf8Encoder.
 */
using System.Text;

namespace TorvaDor.Util
{
    public
    class CSimpleEncoder
    {
        public
        enum Encoding
        {
            eCharactor,
            eHex
        };

        public
        CSimpleEncoder()
        {
        }
    }
}
