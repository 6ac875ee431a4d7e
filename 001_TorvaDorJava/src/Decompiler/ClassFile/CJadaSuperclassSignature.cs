/*
 * Wraps the class type signature of a superclass and hands identifier matching and output to it. A
 * null identifier or an unset signature makes isIdentifierOf return false, and emit then writes
 * nothing. toString collects emit's output in a string writer.
 */
using System;
using System.Runtime.InteropServices;
using TorvaDor;
using TorvaDor.IO;
using TorvaDor.Java.Decompiler.Type;
using TorvaDor.Java.IO;
using TorvaDor.Java.Collections;

namespace TorvaDor.Java.Decompiler.ClassFile {
  public class CJadaSuperclassSignature : ITypeSignature {
    /// <summary>
    /// プロパティ CJadaClassTypeSignature へのアクセスを提供する。
    /// </summary>
    public CJadaClassTypeSignature _class_type_signature;
    
    /// <summary>
    /// CJadaSuperclassSignature クラスのコンストラクタ。
    /// </summary>
    public CJadaSuperclassSignature() {
    }

    /// <summary>
    /// 識別子が一致するか。
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    public virtual Boolean isIdentifierOf(CType identifier) {
      // Checked first so that a null identifier is rejected even when a signature is present.
      if (identifier == null) return false;
      if (_class_type_signature == null) {
        return false;
      }
      return _class_type_signature.isIdentifierOf(identifier);
    }

    /// <summary>
    /// 自分を出力する。
    /// </summary>
    public virtual void emit(CJavaWriter jw, ISymboltable isymbol_tbl) {
      // No separator is written here; CJadaClassSignature.emit adds the trailing space after this
      // output.
      if (_class_type_signature != null) {
        _class_type_signature.emit(jw, isymbol_tbl);
      }
    }

    /// <summary>
    /// 自分を出力する文字列を返す。
    /// </summary>
    public virtual String toString(ISymboltable r_symbol_tbl) {
      CJavaStringWriter cs;
      
      cs = new CJavaStringWriter();
      emit(cs, r_symbol_tbl);

      return cs.toString();
    }
  }
}
