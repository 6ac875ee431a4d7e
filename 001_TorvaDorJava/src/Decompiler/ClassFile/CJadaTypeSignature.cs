/*
 * Names a type either directly by a CType identifier or through a nested type signature. When
 * _identifier is set it wins in isIdentifierOf and emit, and the nested signature is only the
 * fallback. hasType always answers true.
 */
using System;
using System.Runtime.InteropServices;
using TorvaDor;
using TorvaDor.IO;
using TorvaDor.Java.Decompiler.Type;
using TorvaDor.Java.IO;
using TorvaDor.Java.Collections;

namespace TorvaDor.Java.Decompiler.ClassFile {
  public class CJadaTypeSignature : ITypeSignature, CIJadaTypeSignature {
    /// <summary>
    /// プロパティ CType へのアクセスを提供する。
    /// </summary>
    public CType _identifier;
    /// <summary>
    /// プロパティ CIJadaTypeSignature へのアクセスを提供する。
    /// </summary>
    public CIJadaTypeSignature _type_signature;
    
    /// <summary>
    /// CJadaTypeSignature クラスのコンストラクタ。
    /// </summary>
    public CJadaTypeSignature() {
    }

    /// <summary>
    /// 型を持っているか。
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    public virtual Boolean hasType() {
      return true;
    }

    /// <summary>
    /// 識別子が一致するか。
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    public virtual Boolean isIdentifierOf(CType identifier) {
      // With _identifier set, the result is identifier.equal(_identifier), so the argument's class
      // supplies the comparison rules. With neither field set the answer is false.
      if (identifier == null) return false;
      if (_identifier == null) {
        if (_type_signature == null) {
          return false;
        }
        return _type_signature.isIdentifierOf(identifier);
      } else {
        return identifier.equal(_identifier);
      }
    }

    /// <summary>
    /// 自分を出力する。
    /// </summary>
    public virtual void emit(CJavaWriter jw, ISymboltable isymbol_tbl) {
      if (_identifier != null) {
        String tx;
        // The name is looked up by the identifier's real type, not its Type. It is followed by the
        // text CType.getArrayString gives for the identifier's Pointer count.
        tx  = isymbol_tbl.getClassName(_identifier.getRealType(), CJavaDecompilerOption.OutClassName);
        tx += CType.getArrayString(_identifier.Pointer);
        jw.Write(tx);
      } else if (_type_signature != null) {
        _type_signature.emit(jw, isymbol_tbl);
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
    
    /// <summary>
    /// 自分を出力する文字列を返す。
    /// </summary>
    public virtual String toStringOfSignature(ISymboltable isymbol_tbl) {
      // Reads only the nested signature, unlike emit. Without one it returns an empty string, even
      // when _identifier is set.
      if (_type_signature != null) {
        return _type_signature.toStringOfSignature(isymbol_tbl);
      }
      return "";
    }
  }
}
