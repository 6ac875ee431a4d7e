/*
 * Wraps the type signature of a method's return and forwards isIdentifierOf and emit to it.
 * toString runs emit into a string writer. A null argument or a missing wrapped signature makes
 * isIdentifierOf return false and makes emit write nothing.
 */
using TorvaDor.Java.Collections;
using TorvaDor.Java.Decompiler.Type;
using TorvaDor.Java.IO;

namespace TorvaDor.Java.Decompiler.ClassFile
{
    public class CJadaReturnTypeSignature : ITypeSignature
    {
        /// <summary>
        /// オーバーライド不要なメンバー
        /// </summary>
        public CIJadaTypeSignature _type_signature;

        /// <summary>
        /// default constructor
        /// </summary>
        public CJadaReturnTypeSignature()
        {
        }
        
        /// <summary>
        /// 指定したIdentifierをもっているか
        /// </summary>
        /// <param name="identifier"></param>
        /// <returns></returns>
        public virtual bool isIdentifierOf(CType identifier)
        {
            // A null identifier is rejected before the wrapped signature is read.
            if (identifier == null)
                return false;

            // The field is read once into a local, so the check and the forwarded call see the
            // same signature.
            CIJadaTypeSignature r_tsig = _type_signature;
            if (r_tsig == null)
                return false;

            // The answer comes wholly from the wrapped signature.
            return r_tsig.isIdentifierOf(identifier);
        }
        public virtual void emit(CJavaWriter jw, ISymboltable isymbol_tbl)
        {
            CIJadaTypeSignature r_tsig = _type_signature;
            // With no wrapped signature, emit leaves the writer untouched, so the enclosing method
            // signature shows no return type.
            if (r_tsig != null)
                r_tsig.emit(jw, isymbol_tbl);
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
    }
}
