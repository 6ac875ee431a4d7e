/*
 * Writes one class name followed by its type arguments and its array suffix. The name comes from
 * the symbol table and the identifier's real type, the "<...>" part comes from CJadaTypeArguments,
 * and the suffix comes from the identifier's pointer count. isIdentifierOf compares the argument
 * with the stored identifier through CType.equal. toString runs emit into a string writer.
 */
using TorvaDor.Java.Collections;
using TorvaDor.Java.Decompiler.Type;
using TorvaDor.Java.IO;

namespace TorvaDor.Java.Decompiler.ClassFile
{
    public class CJadaSimpleClassTypeSignature : ITypeSignature
    {
        /// <summary>
        /// オーバーライド不要なメンバー
        /// </summary>
        public CType _identifier;
        /// <summary>
        /// Optional type arguments; when null, no angle brackets are written.
        /// </summary>
        public CJadaTypeArguments _type_arguments;

        /// <summary>
        /// default constructor
        /// </summary>
        public CJadaSimpleClassTypeSignature()
        {
        }

        /// <summary>
        /// 指定したIdentifierをもっているか
        /// </summary>
        /// <param name="identifier"></param>
        /// <returns></returns>
        public virtual bool isIdentifierOf(CType identifier)
        {
            if (identifier == null)
                return false;

            // equal is called on the argument, so a null stored identifier is passed to it as is.
            return identifier.equal(_identifier);
        }
        public virtual void emit(CJavaWriter jw, ISymboltable isymbol_tbl)
        {
            // The pointer count defaults to 0 when there is no identifier, so the array suffix is
            // still requested.
            int pointer;
            if (_identifier != null)
            {
                jw.Write("" + isymbol_tbl.getClassName(_identifier.getRealType(), CJavaDecompilerOption.OutClassName));
                pointer = _identifier.Pointer;
            }
            else
                pointer = 0;

            CJadaTypeArguments r_type_args = _type_arguments;
            if (r_type_args != null)
                r_type_args.emit(jw, isymbol_tbl);

            // The array suffix is written after the type arguments, not straight after the name.
            jw.Write(CType.getArrayString(pointer));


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
