/*
 * Wraps an element type signature together with a bracket count, and forwards each query to that
 * element. hasType, isIdentifierOf, emit and toStringOfSignature return false, write nothing or
 * return "" when _type_signature is null. toString runs emit into a fresh string writer, so both
 * always produce the same text. emit writes only what the element writes, with no brackets of its
 * own.
 */
using TorvaDor.Java.Collections;
using TorvaDor.Java.Decompiler.Type;
using TorvaDor.Java.IO;

namespace TorvaDor.Java.Decompiler.ClassFile
{
    public class CJadaArrayTypeSignature : ITypeSignature, CIJadaFieldTypeSignature, CIJadaTypeSignature
    {
        /// <summary>
        /// Bracket count as passed to the two-argument constructor; the parameterless constructor
        /// sets it to 0.
        /// </summary>
        public int _bracket;
        /// <summary>
        /// Element signature that every query forwards to; it may be null, and then each query
        /// gives its empty answer.
        /// </summary>
        public CIJadaTypeSignature _type_signature;
        
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="bracket"></param>
        /// <param name="type_sig"></param>
        public CJadaArrayTypeSignature(int bracket, CIJadaTypeSignature type_sig)
        {
            _bracket = bracket;
            _type_signature = type_sig;
        }
        public CJadaArrayTypeSignature()
        {
            _bracket = 0;
        }
        
        /// <summary>
        /// Identifierの有無をしらべる
        /// </summary>
        /// <returns></returns>
        public virtual bool hasType()
        {
            // The field is read once into a local, so the null check and the call use the same
            // reference.
            CIJadaTypeSignature r_sig = _type_signature;
            if (r_sig != null)
                return r_sig.hasType();

            return false;
        }

        /// <summary>
        /// 指定したIdentifierをもっているか
        /// </summary>
        /// <param name="identifier"></param>
        /// <returns></returns>
        public virtual bool isIdentifierOf(CType identifier)
        {
            // A null identifier never matches, and the element is not consulted in that case.
            if (identifier == null)
                return false;

            CIJadaTypeSignature r_sig = _type_signature;
            if (r_sig == null)
                return false;

            // The result comes wholly from the element; this wrapper adds no check of its own.
            return r_sig.isIdentifierOf(identifier);
        }
        public virtual void emit(CJavaWriter jw, ISymboltable isymbol_tbl)
        {
            CIJadaTypeSignature r_sig = _type_signature;
            if (r_sig != null)
                r_sig.emit(jw, isymbol_tbl);
        }
        /// <summary>
        /// ITypeSignatureを文字列に変換
        /// </summary>
        /// <param name="r_symbol_tbl"></param>
        /// <returns></returns>
        public virtual string toString(ISymboltable r_symbol_tbl)
        {
            CJavaStringWriter jw = new CJavaStringWriter();
            this.emit(jw, r_symbol_tbl);
            return jw.toString();
        }
        public virtual string toStringOfSignature(ISymboltable isymbol_tbl)
        {
            CIJadaTypeSignature r_sig = _type_signature;
            // An absent element yields "" rather than null, so callers can concatenate the result
            // directly.
            if (r_sig != null)
                return r_sig.toStringOfSignature(isymbol_tbl);
            else
                return "";
        }
    }
}
