/*
 * Represents one node of a singly linked chain of simple class signatures. The node emits only its
 * own simple signature; its owner walks the chain through _next, as CJadaClassTypeSignature does.
 * toString runs emit into a string writer.
 */
using TorvaDor.Java.Collections;
using TorvaDor.Java.Decompiler.Type;
using TorvaDor.Java.IO;

namespace TorvaDor.Java.Decompiler.ClassFile
{
    public class CJadaClassTypeSignatureSuffix : ITypeSignature
    {
        /// <summary>
        /// オーバーライド不要なメンバー
        /// </summary>
        public CJadaSimpleClassTypeSignature _simple_class_sig;
        /// <summary>
        /// Next suffix in the chain, or null at the tail.
        /// </summary>
        public CJadaClassTypeSignatureSuffix _next;

        /// <summary>
        /// default constructor
        /// </summary>
        public CJadaClassTypeSignatureSuffix()
        {
        }
        public virtual void emit(CJavaWriter jw, ISymboltable isymbol_tbl)
        {
            // Nothing is written when this node has no simple signature.
            CJadaSimpleClassTypeSignature r_class_sig = _simple_class_sig;
            if (r_class_sig != null)
                r_class_sig.emit(jw, isymbol_tbl);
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
