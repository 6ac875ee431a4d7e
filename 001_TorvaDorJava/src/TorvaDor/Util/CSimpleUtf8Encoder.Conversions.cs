using System.Text;

namespace TorvaDor.Util
{
    public
    partial class CSimpleUtf8Encoder
    {
        /// <summary>
        /// 文字列への変換方法 (CJavaDisAssemblerOption.Utf8Output): eSystem (0, the GUI's UTF8
        /// option) keeps every character; eJIS (1, ANSI) writes characters outside ASCII as
        /// \uXXXX escapes and a backslash as two, so the text fits any ANSI code page.
        /// </summary>
        public
        enum EncodingType
        {
            eSystem = (int)CSimpleEncoder.Encoding.eCharactor,
            eJIS = (int)CSimpleEncoder.Encoding.eHex
        };

        /// <summary>
        /// Like _getCharactorString, but each character outside ASCII is written as a \uXXXX
        /// escape and a backslash as two, e.g. "t\u00e9st".
        /// </summary>
        private
        string
        _getHexString(
            byte[] bytes
        )
        {
            string text = _getCharactorString(bytes);
            StringBuilder sb = new StringBuilder(text.Length);
            foreach (char c in text)
            {
                if (c == '\\') sb.Append("\\\\");
                else if (c < 0x80) sb.Append(c);
                else sb.AppendFormat("\\u{0:x4}", (int)c);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Decodes the modified UTF-8 of the class file: NUL is 0xC0 0x80 and characters above
        /// U+FFFF come as two 3-byte surrogates, so each 1-3 byte group gives one UTF-16 unit.
        /// A broken group gives U+FFFD for its first byte.
        /// </summary>
        private
        string
        _getCharactorString(
            byte[] bytes
        )
        {
            StringBuilder sb = new StringBuilder(bytes.Length);
            int i = 0;
            int len = bytes.Length;
            while (i < len)
            {
                int b = bytes[i];
                if (b < 0x80)
                {
                    sb.Append((char)b);
                    i += 1;
                }
                else if ((b & 0xE0) == 0xC0 && i + 1 < len && (bytes[i + 1] & 0xC0) == 0x80)
                {
                    sb.Append((char)(((b & 0x1F) << 6) | (bytes[i + 1] & 0x3F)));
                    i += 2;
                }
                else if ((b & 0xF0) == 0xE0 && i + 2 < len
                    && (bytes[i + 1] & 0xC0) == 0x80 && (bytes[i + 2] & 0xC0) == 0x80)
                {
                    sb.Append((char)(((b & 0x0F) << 12) | ((bytes[i + 1] & 0x3F) << 6) | (bytes[i + 2] & 0x3F)));
                    i += 3;
                }
                else
                {
                    sb.Append('\uFFFD');
                    i += 1;
                }
            }
            return sb.ToString();
        }
    }
}
