/*
 * Writes one type argument: an optional wildcard prefix chosen by the indicator's kind, followed
 * by the type signature. The '*' kind writes only the wildcard symbol, '+' adds the extends
 * keyword, and '-' adds the super keyword. Any other kind writes no prefix. _next links sibling
 * arguments, and CJadaTypeArguments walks that chain. toString runs emit into a string writer.
 */
using TorvaDor.Java.Collections;
using TorvaDor.Java.Decompiler.Type;
using TorvaDor.Java.IO;

namespace TorvaDor.Java.Decompiler.ClassFile
{
    public class CJadaTypeArgument : ITypeSignature
    {
        /// <summary>
        /// オーバーライド不要なメンバー
        /// </summary>
        public CJadaWildcardIndicator _wildcard_opt;
        public CIJadaTypeSignature _type_sig;
        /// <summary>
        /// Next argument in the list, or null for the last one.
        /// </summary>
        public CJadaTypeArgument _next;

        /// <summary>
        /// default constructor
        /// </summary>
        public CJadaTypeArgument()
        {
        }
        public virtual void emit(CJavaWriter jw, ISymboltable isymbol_tbl)
        {
            CJadaWildcardIndicator wl = _wildcard_opt;
            if (wl != null)
            {
                // _kind is a short, so each enum value is cast to short; the cases match on
                // character codes, for example '+' is 43.
                switch (wl._kind)
                {
                    case (short)CJadaWildcardIndicator.eWildcard.eAsterisk:
                        jw.Write(CJavaSymbol.IDS_TypeWildIndicator);
                        break;

                    case (short)CJadaWildcardIndicator.eWildcard.ePlus:
                        // The trailing space keeps the bound apart from the type written next, for
                        // example "? extends T" once the wildcard and keyword symbols are filled
                        // in.
                        jw.Write(CJavaSymbol.IDS_TypeWildIndicator + " " +
                            CJavaSymbol.IDS_Extends + " ");
                        break;

                    case (short)CJadaWildcardIndicator.eWildcard.eMinus:
                        jw.Write(CJavaSymbol.IDS_TypeWildIndicator + " " +
                            CJavaSymbol.IDS_Super + " ");
                        break;
                }
            }
            // The type is written after any prefix, and also when there is no indicator at all.
            CIJadaTypeSignature t_sig = _type_sig;
            if (t_sig != null)
                t_sig.emit(jw, isymbol_tbl);
        }
        /// <summary>
        /// ITypeSignatureを文字列に変換
        /// </summary>
        /// <param name="isymbol_tbl"></param>
        /// <returns></returns>
        public virtual string toString(ISymboltable isymbol_tbl)
        {
            CJavaStringWriter jw = new CJavaStringWriter();
            this.emit(jw, isymbol_tbl);
            return jw.toString();
        }
    }
}
