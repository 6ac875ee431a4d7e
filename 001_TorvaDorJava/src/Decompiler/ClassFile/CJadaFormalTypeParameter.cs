/*
 * Writes one formal type parameter. The name comes first, looked up through the symbol table from
 * the identifier's real type, followed by the array suffix for its pointer count. The bounds
 * follow, joined by the extends keyword and then by ampersands. The class bound is written first
 * when it applies, and the interface bounds follow from their linked chain. toString runs emit
 * into a string writer.
 */
using TorvaDor.Java.Collections;
using TorvaDor.Java.Decompiler.Type;
using TorvaDor.Java.IO;

namespace TorvaDor.Java.Decompiler.ClassFile
{
    /// <summary>
    /// Formal type parameter, written as its name followed by its bounds, e.g. "T extends A &amp; B".
    /// </summary>
    public class CJadaFormalTypeParameter : ITypeSignature
    {
        /// <summary>
        /// オーバーライド不要なメンバー
        /// </summary>
        public CType _identifier;
        /// <summary>
        /// Optional class bound; it is skipped when it is null or has no field type signature.
        /// </summary>
        public CJadaClassBound _class_bound;
        /// <summary>
        /// Head of the interface bound chain, linked through _next; null means there are no
        /// interface bounds.
        /// </summary>
        public CJadaInterfaceBound _interface_bounds;

        /// <summary>
        /// default constructor
        /// </summary>
        public CJadaFormalTypeParameter()
        {
        }
        public virtual void emit(CJavaWriter jw, ISymboltable isymbolt_tbl)
        {
            CType identity = _identifier;
            if (identity != null)
                jw.Write(isymbolt_tbl.getClassName(_identifier.getRealType(), CJavaDecompilerOption.OutClassName) +
                    CType.getArrayString(identity.Pointer));

            // 境界（java.lang.Object だけのクラス境界は書かない）
            string keyword = " " + CJavaSymbol.IDS_Extends + " ";
            // The first bound written is preceded by the extends keyword; after that, keyword
            // becomes " & ". For example, with no class bound and interface bounds I1 and I2, the
            // output is "T extends I1 & I2".
            if (_class_bound != null && _class_bound._field_type_signature != null
                && !_class_bound.isIdentifierOf(new CObjectType(CSymboltable.KeyTypeObject)))
            {
                jw.Write(keyword);
                _class_bound.emit(jw, isymbolt_tbl);
                keyword = " & ";
            }
            // Each interface bound is written after the current keyword, so the interface bounds
            // continue the same joined list.
            for (CJadaInterfaceBound bound = _interface_bounds; bound != null; bound = bound._next)
            {
                jw.Write(keyword);
                bound.emit(jw, isymbolt_tbl);
                keyword = " & ";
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
