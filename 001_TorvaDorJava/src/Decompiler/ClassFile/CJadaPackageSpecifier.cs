/*
 * Holds the identifier of one package specifier and writes its name, which is looked up through
 * the symbol table's getClassName from the identifier's real type. isIdentifierOf compares by
 * CType.equal. toString runs emit into a string writer.
 */
using TorvaDor.Java.Collections;
using TorvaDor.Java.Decompiler.Type;
using TorvaDor.Java.IO;

namespace TorvaDor.Java.Decompiler.ClassFile
{
    public class CJadaPackageSpecifier : ITypeSignature
    {
        /// <summary>
        /// オーバーライド不要なメンバー
        /// </summary>
        public CType _identifer;

        /// <summary>
        /// default constructor
        /// </summary>
        public CJadaPackageSpecifier()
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

            // equal is called on the argument and passed the stored identifier. A null argument
            // therefore returns false before the call, while a null stored identifier is handed to
            // equal as is.
            return identifier.equal(_identifer);
        }
        public virtual void emit(CJavaWriter jw, ISymboltable isymbol_tbl)
        {
            CType itype = _identifer;
            // Nothing is written when no identifier is set; otherwise the lookup is given 4 as its
            // second argument.
            if (itype != null)
                jw.Write(isymbol_tbl.getClassName(itype.getRealType(), 4));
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
