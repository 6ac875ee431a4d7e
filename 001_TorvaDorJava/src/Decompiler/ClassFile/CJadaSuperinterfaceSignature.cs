/*
 * One superinterface entry: it wraps a class type signature and links to the next entry through
 * _next. Matching and output cover only this entry's signature. CJadaClassSignature.emit walks the
 * _next chain itself and writes a space after each entry. An unset signature matches nothing and
 * writes nothing.
 */
using System;
using System.Runtime.InteropServices;
using TorvaDor;
using TorvaDor.IO;
using TorvaDor.Java.Decompiler.Type;
using TorvaDor.Java.IO;
using TorvaDor.Java.Collections;

namespace TorvaDor.Java.Decompiler.ClassFile {
  public class CJadaSuperinterfaceSignature : ITypeSignature {
    /// <summary>
    /// プロパティ CJadaClassTypeSignature へのアクセスを提供する。
    /// </summary>
    public CJadaClassTypeSignature _class_type_signature;
    
    /// <summary>
    /// プロパティ CJadaSuperinterfaceSignature へのアクセスを提供する。
    /// </summary>
    public CJadaSuperinterfaceSignature _next;
    
    /// <summary>
    /// CJadaSuperinterfaceSignature クラスのコンストラクタ。
    /// </summary>
    public CJadaSuperinterfaceSignature() {
    }

    /// <summary>
    /// 識別子が一致するか。
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    public virtual Boolean isIdentifierOf(CType identifier) {
      if (identifier == null) return false;
      if (_class_type_signature == null) {
        return false;
      }
      // Only this node is tested; entries further along _next are not consulted.
      return _class_type_signature.isIdentifierOf(identifier);
    }

    /// <summary>
    /// 自分を出力する。
    /// </summary>
    public virtual void emit(CJavaWriter jw, ISymboltable isymbol_tbl) {
      if (_class_type_signature != null) {
        _class_type_signature.emit(jw, isymbol_tbl);
      }
    }

    /// <summary>
    /// 自分を出力する文字列を返す。
    /// </summary>
    public virtual String toString(ISymboltable r_symbol_tbl) {
      CJavaStringWriter cs;
      
      // Renders through emit, so the string holds this entry only, not the chain after it.
      cs = new CJavaStringWriter();
      emit(cs, r_symbol_tbl);

      return cs.toString();
    }
  }
}
