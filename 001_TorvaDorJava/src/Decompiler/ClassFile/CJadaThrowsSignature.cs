/*
 * Renders a linked chain of thrown types as "throws A, B". Only the head node writes the keyword,
 * and only when its own type is set. Every later node adds ", " before its type, even when that
 * type is null. toString runs emit into a string writer.
 */
using TorvaDor.Java.Collections;
using TorvaDor.Java.Decompiler.Type;
using TorvaDor.Java.IO;

namespace TorvaDor.Java.Decompiler.ClassFile
{
    public class CJadaThrowsSignature : ITypeSignature
    {
        public CIJadaFieldTypeSignature _type_signature;
        /// <summary>
        /// Next thrown type in the chain, or null at the tail.
        /// </summary>
        public CJadaThrowsSignature _next;


        /// <summary>
        /// default constructor
        /// </summary>
        public CJadaThrowsSignature()
        {
        }
        public virtual void emit(CJavaWriter jw, ISymboltable isymbol_tbl)
        {
            // The keyword depends only on the head's type; the rest of the chain is written
            // whether or not the head had one.
            if (_type_signature != null)
            {
                jw.Write("throws ");
                _type_signature.emit(jw, isymbol_tbl);
            }

            CJadaThrowsSignature _jts = _next;
            if (_jts != null)
            {
                do
                {
                    // With head A and a second node B, this loop adds ", B" after "throws A".
                    jw.Write(", ");

                    CIJadaFieldTypeSignature r_tsig = _jts._type_signature;
                    if (r_tsig != null)
                        r_tsig.emit(jw, isymbol_tbl);

                    _jts = _jts._next;

                } while (_jts != null);
            }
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
