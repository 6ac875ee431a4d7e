/*
 * Converts a byte array to a string in the form chosen at construction, as hex text or as
 * characters.
 */
using System.Text;

namespace TorvaDor.Util
{
    public
    partial class CSimpleUtf8Encoder
    {
        /// <summary>
        /// Compared against CSimpleEncoder.Encoding values cast to int.
        /// </summary>
        private
        int _encoding;

        public
        CSimpleUtf8Encoder(
            int encoding
        )
        {
            _encoding = encoding;
        }

        public
        string
        getString(
            byte[] bytes
        )
        {
            switch (_encoding)
            {
                case (int)CSimpleEncoder.Encoding.eHex:   return _getHexString(bytes);
                case (int)CSimpleEncoder.Encoding.eCharactor: return _getCharactorString(bytes);
            }
            // Any other encoding value returns null rather than throwing.
            return null;
        }
    }
}
