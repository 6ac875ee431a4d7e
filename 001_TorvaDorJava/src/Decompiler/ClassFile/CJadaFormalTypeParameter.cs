using TorvaDor.Java.Collections;
using TorvaDor.Java.Decompiler.Type;
using TorvaDor.Java.IO;

namespace TorvaDor.Java.Decompiler.ClassFile
{
    /// <summary>
    /// Formal type parameter. Only the name and its array brackets are written; the class and
    /// interface bounds never appear in emit.
    /// </summary>
    public class CJadaFormalTypeParameter : ITypeSignature
    {
        /// <summary>
        /// オーバーライド不要なメンバー
        /// </summary>
        public CType _identifier;
        public CJadaClassBound _class_bound;
        public CJadaInterfaceBound _interface_bounds;

        /// <summary>
        /// default constructor
        /// </summary>
        public CJadaFormalTypeParameter()
        {
        }
        /// <summary>
        /// A null identifier writes nothing, which inside a parameter list leaves an empty slot.
        /// </summary>
        public virtual void emit(CJavaWriter jw, ISymboltable isymbolt_tbl)
        {
            CType identity = _identifier;
            if (identity != null)
                jw.Write(isymbolt_tbl.getClassName(_identifier.getRealType(), CJavaDecompilerOption.OutClassName) +
                    CType.getArrayString(identity.Pointer));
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
