/*
 * Holds one field type signature as a class bound and hands identifier matching and output to it.
 * With no signature set, isIdentifierOf answers false and emit writes nothing. toString then
 * returns whatever an empty string writer yields.
 */
using System;
using System.Runtime.InteropServices;
using TorvaDor;
using TorvaDor.IO;
using TorvaDor.Java.Decompiler.Type;
using TorvaDor.Java.IO;
using TorvaDor.Java.Collections;

namespace TorvaDor.Java.Decompiler.ClassFile {
  public class CJadaClassBound : ITypeSignature {
    /// <summary>
    /// プロパティ CIJadaFiledTypeSignature へのアクセスを提供する。
    /// </summary>
    public CIJadaFieldTypeSignature _field_type_signature;
    
    /// <summary>
    /// CJadaClassBound クラスのコンストラクタ。
    /// </summary>
    public CJadaClassBound() {
    }

    /// <summary>
    /// 識別子が一致するか。
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    public virtual Boolean isIdentifierOf(CType identifier) {
      // A null identifier is rejected before the wrapped signature is consulted, so it never
      // reaches the field type signature's own check.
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
      // toString builds its text by running emit against a fresh string writer, so any change to
      // emit changes both outputs.
      emit(cs, r_symbol_tbl);

      return cs.toString();
    }
  }
}
