/*
 * Holds one field type signature as an interface bound, with _next linking further bounds into a
 * chain. isIdentifierOf and emit look only at this node's signature and never follow _next, so a
 * caller that wants every bound must walk the chain itself. A missing signature means no match and
 * no output.
 */
using System;
using System.Runtime.InteropServices;
using TorvaDor;
using TorvaDor.IO;
using TorvaDor.Java.Decompiler.Type;
using TorvaDor.Java.IO;
using TorvaDor.Java.Collections;

namespace TorvaDor.Java.Decompiler.ClassFile {
  public class CJadaInterfaceBound : ITypeSignature {
    /// <summary>
    /// プロパティ CIJadaFiledTypeSignature へのアクセスを提供する。
    /// </summary>
    public CIJadaFieldTypeSignature _field_type_signature;
    /// <summary>
    /// プロパティ CJadaInterfaceBound へのアクセスを提供する。
    /// </summary>
    public CJadaInterfaceBound _next;
    
    /// <summary>
    /// CJadaInterfaceBound クラスのコンストラクタ。
    /// </summary>
    public CJadaInterfaceBound() {
    }

    /// <summary>
    /// 識別子が一致するか。
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    public virtual Boolean isIdentifierOf(CType identifier) {
      if (identifier == null) return false;
      if (_field_type_signature == null) {
        return false;
      }
      return _field_type_signature.isIdentifierOf(identifier);
    }

    /// <summary>
    /// 自分を出力する。
    /// </summary>
    public virtual void emit(CJavaWriter jw, ISymboltable isymbol_tbl) {
      if (_field_type_signature != null) {
        _field_type_signature.emit(jw, isymbol_tbl);
      }
    }

    /// <summary>
    /// 自分を出力する文字列を返す。
    /// </summary>
    public virtual String toString(ISymboltable r_symbol_tbl) {
      CJavaStringWriter cs;
      
      cs = new CJavaStringWriter();
      // The string comes from emit into a new string writer, so it shows this bound alone, not the
      // rest of the chain.
      emit(cs, r_symbol_tbl);

      return cs.toString();
    }
  }
}
