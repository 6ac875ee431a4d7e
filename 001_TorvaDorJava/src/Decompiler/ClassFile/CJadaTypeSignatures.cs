/*
 * A singly linked list of type signatures chained through _next. emit called on any node writes
 * that node and every later one in order, with no separator between them. Nodes with no signature
 * are skipped.
 */
using System;
using TorvaDor;
using TorvaDor.IO;
using TorvaDor.Java.Decompiler.Type;
using TorvaDor.Java.IO;
using TorvaDor.Java.Collections;

namespace TorvaDor.Java.Decompiler.ClassFile {
  public class CJadaTypeSignatures : ITypeSignature {
    /// <summary>
    /// プロパティ CIJadaTypeSignature へのアクセスを提供する。
    /// </summary>
    public CIJadaTypeSignature _type_signature;
    
    /// <summary>
    /// プロパティた CJadaTypeSignature へのアクセスを提供する。
    /// </summary>
    public CJadaTypeSignatures _next;
    
    /// <summary>
    /// CJadaTypeSignatures クラスのコンストラクタ。
    /// </summary>
    public CJadaTypeSignatures() {
    }

    /// <summary>
    /// 自分を出力する。
    /// </summary>
    public virtual void emit(CJavaWriter jw, ISymboltable isymbol_tbl) {
      CJadaTypeSignatures ts;

      ts = this;
      // The walk starts at this node, so emitting a node in the middle leaves out the entries
      // before it.
      while (ts != null) {
        if (ts._type_signature != null) {
          ts._type_signature.emit(jw, isymbol_tbl);
        }
        ts = ts._next;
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
