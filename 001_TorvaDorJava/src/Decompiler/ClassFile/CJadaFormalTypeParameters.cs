/*
 * Renders a linked list of formal type parameters as an angle-bracketed, comma-separated list, for
 * example "<T, U extends V>". The node on which emit is called supplies the first parameter, and
 * the later parameters are reached through _next. toString runs emit into a string writer.
 */
using TorvaDor.Java.Collections;
using TorvaDor.Java.Decompiler.Type;
using TorvaDor.Java.IO;

namespace TorvaDor.Java.Decompiler.ClassFile
{
    public class CJadaFormalTypeParameters : ITypeSignature
    {
        /// <summary>
        /// オーバーライド不要なメンバー
        /// </summary>
        public CJadaFormalTypeParameter _param_signature;
        /// <summary>
        /// Next node in the parameter list, or null after the last parameter.
        /// </summary>
        public CJadaFormalTypeParameters _next;

        /// <summary>
        /// default constructor
        /// </summary>
        public CJadaFormalTypeParameters()
        {
        }
        public virtual void emit(CJavaWriter jw, ISymboltable isymbol_tbl)
        {
            jw.Write("<");
            // The head node's parameter is emitted directly, so the head must carry a parameter.
            _param_signature.emit(jw, isymbol_tbl);

            CJadaFormalTypeParameters _jfps = _next;
            if (_jfps != null)
            {

                do
                {
                    // The separator is written before every following node, so a node whose
                    // parameter is null still adds ", " but no name after it.
                    jw.Write(", ");

                    CJadaFormalTypeParameter r_tparam = _jfps._param_signature;
                    if (r_tparam != null)
                        r_tparam.emit(jw, isymbol_tbl);

                    _jfps = _jfps._next;

                } while (_jfps != null);
            }
            // The closing bracket is written even when the list has a single entry, giving "<T>".
            jw.Write(">");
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
