/*
 * Represents a reference to a type variable by its identifier. hasType always returns false. emit
 * and toString both produce the name from getClassName, given 1 as its second argument, plus the
 * array suffix. toString builds that string directly rather than through emit, so the two must be
 * changed together. toStringOfSignature instead uses the OutClassName option, wraps the name in
 * angle brackets and adds no array suffix.
 */
using TorvaDor.Java.Collections;
using TorvaDor.Java.Decompiler.Type;
using TorvaDor.Java.IO;

namespace TorvaDor.Java.Decompiler.ClassFile
{
    public class CJadaTypeVariableSignature : ITypeSignature, CIJadaFieldTypeSignature, CIJadaTypeSignature
    {
        /// <summary>
        /// オーバーライド不要なメンバー
        /// </summary>
        public CType _identifier;

        /// <summary>
        /// default constructor
        /// </summary>
        public CJadaTypeVariableSignature()
        {
        }
        
        /// <summary>
        /// Identifierの有無をしらべる
        /// </summary>
        /// <returns></returns>
        public virtual bool hasType()
        {
            // Returns false even when an identifier is set, unlike the array and class signatures.
            return false;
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

            CType r_tp = _identifier;
            if (r_tp == null)
                return false;

            // Here the stored identifier's equal is called with the argument, the reverse of the
            // simple class and package signatures.
            return r_tp.equal(identifier);
        }
        public virtual void emit(CJavaWriter jw, ISymboltable isymbol_tbl)
        {
            CType ijs_tp = _identifier;
            // Nothing is written when no identifier is set.
            if (ijs_tp != null)
                jw.Write("" + isymbol_tbl.getClassName(_identifier.getRealType(), 1) +
                    CType.getArrayString(ijs_tp.Pointer));
        }
        /// <summary>
        /// ITypeSignatureを文字列に変換
        /// </summary>
        /// <param name="r_symbol_tbl"></param>
        /// <returns></returns>
        public virtual string toString(ISymboltable r_symbol_tbl)
        {
            CType tp = _identifier;
            if (tp != null)
                return r_symbol_tbl.getClassName(_identifier.getRealType(), 1) + CType.getArrayString(tp.Pointer);
            else
                return "";
        }
        public virtual string toStringOfSignature(ISymboltable isymbol_tbl)
        {
            // For a variable whose looked-up name is T, the result is "<T>", with no array suffix
            // even if the pointer count is nonzero.
            if (_identifier != null)
                return "<" + isymbol_tbl.getClassName(_identifier.getRealType(),
                    CJavaDecompilerOption.OutClassName) + ">";
            else
                return "";
        }
    }
}
