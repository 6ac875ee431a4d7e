using System;
using System.Runtime.InteropServices;

using TorvaDor;
using TorvaDor.IO;
using TorvaDor.Java.IO;
using TorvaDor.Java.Collections;

namespace TorvaDor.Java.Decompiler.Type {
  /// <summary>
  /// jsr命令で、次に処理を移動すべきアドレスを格納するのに使われるクラス。
  /// </summary>
  public class CSystemRetType : CType {
    /// <summary>
    /// CSystemRetType クラスのコンストラクタ(コピー)。
    /// </summary>
    /// <parameter>parent：元になる CSystemRetType オブジェクト</parameter>
    public CSystemRetType(CType parent) : base(parent) {
    }

    /// <summary>
    /// CSystemRetType クラスのコンストラクタ。
    /// </summary>
    public CSystemRetType() {
    }


    /// <summary>
    /// このインスタンスのコピーを作る。
    /// </summary>
    public override Object Clone() {
      // The copy is built from a plain CType copy of this object; the class itself holds no state
      // of its own.
      return new CSystemRetType(new CType(this) as CType);
    }

    /// <summary>
    /// プロパティ Type へのアクセスを提供する。
    /// </summary>
    public override Object Type {
      get {
        // The Type is always the return-address key, whatever was set on the base.
        return CSymboltable.KeyTypeRet;
      }
    }

    /// <summary>
    /// 真の型を返す。
    /// </summary>
    public override Object getRealType() {
      return CSymboltable.KeyTypeRet;
    }

    /// <summary>
    /// 種類が等しいか判定する。
    /// </summary>
    /// <returns>kind と一致するなら true。でなければ false</returns>
    /// <parameter>kind：CType.Kinds の値</parameter>
    [return: MarshalAs(UnmanagedType.U1)]
    public override Boolean isKindOf(Int16 kind) {
      if (kind == (Int16)Kinds.eSystemRet) {
        return true;
      }
      return false;
    }
    
    /// <summary>
    /// 指定されたオブジェクトが現在のオブジェクトと等しいかどうかを判断する。
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    public override Boolean equal(Object obj) {
      Boolean ret;

      // Any two CSystemRetType instances are equal; no base state is compared.
      if (obj as CSystemRetType == null) {
        ret = false;
      } else {
        ret = true;
      }

      return ret;
    }
  }
}
