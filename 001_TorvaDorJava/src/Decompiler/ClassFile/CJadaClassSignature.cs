using System;
using TorvaDor;
using TorvaDor.IO;
using TorvaDor.Java.Decompiler.Type;
using TorvaDor.Java.IO;
using TorvaDor.Java.Collections;

namespace TorvaDor.Java.Decompiler.ClassFile {
  /// <summary>
  /// The generic signature of a class: optional type parameters, the superclass, then the
  /// superinterfaces.
  /// </summary>
  public class CJadaClassSignature : ITypeSignature {
    /// <summary>
    /// プロパティ CJadaFormalTypeParameters へのアクセスを提供する。
    /// </summary>
    public CJadaFormalTypeParameters _parameters_opt;
    
    /// <summary>
    /// プロパティ CJadaSuperclassSignature へのアクセスを提供する。
    /// </summary>
    public CJadaSuperclassSignature _super_class_signature;
    
    /// <summary>
    /// プロパティ CJadaSuperinterfaceSignature へのアクセスを提供する。
    /// </summary>
    public CJadaSuperinterfaceSignature _super_interface_signatures;
    
    /// <summary>
    /// CJadaClassSignature クラスのコンストラクタ。
    /// </summary>
    public CJadaClassSignature() {
    }

    /// <summary>
    /// 自分を出力する。
    /// </summary>
    public virtual void emit(CJavaWriter jw, ISymboltable isymbol_tbl) {
      // Output is one indented line, with each present part followed by a space, so a trailing
      // space is normal.
      jw.WriteTab();

      if (_parameters_opt != null) {
        _parameters_opt.emit(jw, isymbol_tbl);
        jw.Write(" ");
      }
      if (_super_class_signature != null) {
        _super_class_signature.emit(jw, isymbol_tbl);
        jw.Write(" ");
      }
      // The emit of a node writes only that node, so the chained superinterfaces are walked here.
      for (CJadaSuperinterfaceSignature interface_signature = _super_interface_signatures; interface_signature != null; interface_signature = interface_signature._next) {
        interface_signature.emit(jw, isymbol_tbl);
        jw.Write(" ");
      }

      jw.WriteLine("");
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
