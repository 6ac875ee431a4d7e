using System;
using System.Runtime.InteropServices;

using TorvaDor;
using TorvaDor.IO;
using TorvaDor.Java.IO;
using TorvaDor.Java.Collections;

namespace TorvaDor.Java.Decompiler.Type {
  /// <summary>
  /// null が積まれたとき使われるクラス。
  /// </summary>
  public class CNullType : CType {
    /// <summary>
    /// CNullType クラスのコンストラクタ(コピー)。
    /// </summary>
    /// <parameter>parent：元になる CNullType オブジェクト</parameter>
    public CNullType(CType parent) : base(parent) {
    }

    /// <summary>
    /// CNullType クラスのコンストラクタ。
    /// </summary>
    public CNullType() {
    }

    /// <summary>
    /// このインスタンスのコピーを作る。
    /// </summary>
    public override Object Clone() {
      // The base state is not carried over: a clone is always a fresh CNullType.
      return new CNullType();
    }

    /// <summary>
    /// プロパティ Type へのアクセスを提供する。
    /// </summary>
    public override Object Type {
      get {
        // A pushed null is typed as Object, so it fits any reference type.
        return CSymboltable.KeyTypeObject;
      }
    }

    /// <summary>
    /// 真の型を返す。
    /// </summary>
    public override Object getRealType() {
      return CSymboltable.KeyTypeObject;
    }

    /// <summary>
    /// 種類が等しいか判定する。
    /// </summary>
    /// <returns>kind と一致するなら true。でなければ false</returns>
    /// <parameter>kind：CType.Kinds の値</parameter>
    [return: MarshalAs(UnmanagedType.U1)]
    public override Boolean isKindOf(Int16 kind) {
      if (kind == (Int16)Kinds.eNull) {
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

      // All CNullType instances are equal, whatever their base state.
      if (obj as CNullType == null) {
        ret = false;
      } else {
        ret = true;
      }

      return ret;
    }
  }
}
