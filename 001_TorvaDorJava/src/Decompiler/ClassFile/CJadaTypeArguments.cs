/*
 * Renders linked type arguments as "<A, B>". Output starts from _type_args, follows each
 * argument's _next, and places ", " before every argument after the first. toString runs emit into
 * a string writer.
 */
using TorvaDor.Java.Collections;
using TorvaDor.Java.Decompiler.Type;
using TorvaDor.Java.IO;

namespace TorvaDor.Java.Decompiler.ClassFile
{
    public class CJadaTypeArguments : ITypeSignature
    {
        /// <summary>
        /// オーバーライド不要なメンバー
        /// </summary>
        public CJadaTypeArgument _type_args;

        /// <summary>
        /// default constructor
        /// </summary>
        public CJadaTypeArguments()
        {
        }
        public virtual void emit(CJavaWriter jw, ISymboltable isymbol_tbl)
        {
            jw.Write("<");

            CJadaTypeArgument arg1 = _type_args;

            // The first argument is emitted directly, so a null head is not handled here.
            arg1.emit(jw, isymbol_tbl);

            CJadaTypeArgument arg2 = arg1._next;
            if (arg2 != null)
            {
                do
                {
                    // The separator comes before each later argument, so three arguments give "<A,
                    // B, C>".
                    jw.Write(", ");
                    arg2.emit(jw, isymbol_tbl);
                    arg2 = arg2._next;
                } while (arg2 != null);
            }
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
