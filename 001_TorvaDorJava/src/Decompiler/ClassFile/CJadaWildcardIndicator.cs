/*
 * Stores a wildcard kind as a short; CJadaTypeArgument compares it against the eWildcard values
 * cast to short.
 */
namespace TorvaDor.Java.Decompiler.ClassFile
{
    public class CJadaWildcardIndicator
    {
        /// <summary>
        /// オーバーライド不要なメンバー
        /// </summary>
        public short _kind;

        /// <summary>
        /// default constructor
        /// </summary>
        public CJadaWildcardIndicator(short kind)
        {
            _kind = kind;
        }


        /// <summary>
        /// Each value is its character's code, so a kind made by casting '*', '+' or '-' to short
        /// matches a case here.
        /// </summary>
        public enum eWildcard : int
        {
            eAsterisk = '*',
            eMinus = '-',
            ePlus = '+'
        };
    }
}
