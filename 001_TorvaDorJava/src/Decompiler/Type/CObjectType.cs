/*
 * Models an object reference whose class may be known directly or only through shadow types
 * collected in three roles: use, reference and store. Each add skips a type that an existing entry
 * reports equal to, and copies the added type's Pointer into this object's pointer count. Type and
 * getRealType both return _type when it is set. Otherwise they look at the store, use and
 * reference lists in that order, and fall back to CSymboltable.KeyTypeObject. Clone rebuilds the
 * shadow lists through the add methods.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;

using TorvaDor;
using TorvaDor.IO;
using TorvaDor.Java.IO;
using TorvaDor.Java.Collections;

namespace TorvaDor.Java.Decompiler.Type {
  /// <summary>
  /// シグネチャーで利用するクラス。
  /// オブジェクト型は、影として考える。すなわち、各メソッドの引数として利用された
  /// 場合、影としてまず _use_shadows にその型を格納し、影のままにしておく。
  /// 利用される可能性が低いので、ここではすぐ実際の型を設定しない。
  /// </summary>
  public class CObjectType : CType {
    /// <summary>
    /// 利用時 の影型。
    /// </summary>
    private ArrayList       _use_shadows;

    /// <summary>
    /// 参照時 の影型。
    /// </summary>
    private ArrayList       _ref_shadows;
    
    /// <summary>
    /// 保管時 の影型。
    /// </summary>
    private ArrayList       _store_shadows;

    /// <summary>
    /// シグネチャーのサポートクラス。
    /// </summary>
    private ITypeSignature  _type_signature;

    /// <summary>
    /// CObjectType クラスのコンストラクタ。
    /// </summary>
    public CObjectType(Object obj_key) {
      _use_shadows   = null;
      _ref_shadows   = null;
      _store_shadows = null;

      // Type is overridden here with only a getter, so this assignment goes through the setter
      // inherited from CType.
      this.Type      = obj_key;
    }
    
    /// <summary>
    /// CObjectType クラスのコンストラクタ。
    /// </summary>
    public CObjectType(CType parent, Object obj_key) : base(parent) {
      _use_shadows   = null;
      _ref_shadows   = null;
      _store_shadows = null;

      this.Type      = obj_key;
    }

    /// <summary>
    /// CObjectType クラスのコンストラクタ(コピー)。
    /// </summary>
    /// <parameter>parent：元になる CObjectType オブジェクト</parameter>
    public CObjectType(CType parent) : base(parent) {
      _use_shadows   = null;
      _ref_shadows   = null;
      _store_shadows = null;
    }

    /// <summary>
    /// CObjectType クラスのコンストラクタ。
    /// </summary>
    public CObjectType() {
      _use_shadows   = null;
      _ref_shadows   = null;
      _store_shadows = null;
    }

    /// <summary>
    /// このインスタンスのコピーを作る。
    /// </summary>
    public override Object Clone() {
      CObjectType far;
      // The clone gets new lists holding the same shadow instances. Each re-add overwrites the
      // pointer count, so the clone ends with the Pointer of the last store shadow, or else the
      // last reference shadow, or else the last use shadow.
      far = new CObjectType(this as CType);

      if (UseShadows != null) {
        IEnumerator se = UseShadows.GetEnumerator();
        while (se.MoveNext()) {
          far.addUseShadow(se.Current as CType);
        }
      }
      if (_ref_shadows != null) {
        IEnumerator se = _ref_shadows.GetEnumerator();
        while (se.MoveNext()) {
          far.addRefShadow(se.Current as CType);
        }
      }
      if (StoreShadows != null) {
        IEnumerator se = StoreShadows.GetEnumerator();
        while (se.MoveNext()) {
          far.addStoreShadow(se.Current as CType);
        }
      }

      return far;
    }

    /// <summary>
    /// 種類が等しいか判定する。
    /// </summary>
    /// <returns>kind と一致するなら true。でなければ false</returns>
    /// <parameter>kind：CType.Kinds の値</parameter>
    [return: MarshalAs(UnmanagedType.U1)]
    public override Boolean isKindOf(Int16 kind) {
      if (kind == (Int16)Kinds.eObject) {
        return true;
      }
      return false;
    }

    /// <summary>
    /// 指定されたオブジェクトが現在のオブジェクトと等しいかどうかを判断する。
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    public override Boolean equal(Object obj) {
      // 属性だけ判定する。影の型までは判定しない。
      CObjectType far;

      far = obj as CObjectType;
      if (far == null) {
        return false;
      }
      
      // Equality needs the same pointer count and Equals on both resolved real types. Two objects
      // each holding two use shadows both resolve to the KeyTypeObject fallback, so they compare
      // equal whenever their pointer counts match, whatever the shadows are.
      if (_pointer_cnt == far.Pointer) {
        if (getRealType().Equals(far.getRealType())) {
          return true;
        }
      }
      return false;
    }

    /// <summary>
    /// プロパティ Type へのアクセスを提供する。
    /// </summary>
    public override Object Type {
      get {
        Object ob;
        ob = _type;
        if (ob != null) {
          return ob;
        }
        // This getter is lenient: the first entry of the first non-empty list is used. With store
        // shadows [A, B] and nothing else it gives A's real type, where getRealType gives the
        // fallback.
        if (StoreShadows != null && StoreShadows.Count > 0) {
          return (StoreShadows[0] as CType).getRealType();
        }
        if (UseShadows != null && UseShadows.Count > 0) {
          return (UseShadows[0] as CType).getRealType();
        }
        if (_ref_shadows != null && _ref_shadows.Count > 0) {
          return (_ref_shadows[0] as CType).getRealType();
        }
        return CSymboltable.KeyTypeObject;
      }
    }

    /// <summary>
    /// 真の型を返す。
    /// </summary>
    public override Object getRealType() {
      /*
       * 思いつくのは
       *  型の変換試行、影が複数ある場合（これを解決することがこのクラスの目的）
       * 2つ以上未定義の影があるとき、実現型は存在しない。
       */
      Object ob;
      ob = _type;
      if (ob != null) {
        return ob;
      }

      // Only a list with exactly one entry decides; a longer list is passed over for the next one.
      // So store [A, B] with use [C] resolves to C's real type.
      if (StoreShadows != null && StoreShadows.Count == 1) {
        return (StoreShadows[0] as CType).getRealType();
      }
      if (UseShadows != null && UseShadows.Count == 1) {
        return (UseShadows[0] as CType).getRealType();
      }
      if (_ref_shadows != null && _ref_shadows.Count == 1) {
        return (_ref_shadows[0] as CType).getRealType();
      }
      return CSymboltable.KeyTypeObject;
    }

    /// <summary>
    /// 利用タイプを追加。重複していたら無視。
    /// </summary>
    public void addUseShadow(CType type) {
      // Null is ignored. Duplicates are judged by each existing entry's equal against the new
      // type, so the entry's class sets the rule; for example, any two CNullType objects count as
      // duplicates.
      if (type != null) {
        if (_use_shadows == null) {
          _use_shadows = new ArrayList();
        }

        IEnumerator isOne = _use_shadows.GetEnumerator();
        while (isOne.MoveNext()) {
          if ((isOne.Current as CType).equal(type) == true) {
            return;
          }
        }
        _use_shadows.Add(type);
        // Each accepted add overwrites the pointer count, whichever list it goes to. A duplicate
        // returns earlier and leaves the count as it was.
        _pointer_cnt = type.Pointer;
      }
    }

    /// <summary>
    /// 参照タイプを追加。重複していたら無視。
    /// </summary>
    public void addRefShadow(CType type) {
      if (type != null) {
        if (_ref_shadows == null) {
          _ref_shadows = new ArrayList();
        }

        IEnumerator isOne = _ref_shadows.GetEnumerator();
        while (isOne.MoveNext()) {
          if ((isOne.Current as CType).equal(type) == true) {
            return;
          }
        }
        _ref_shadows.Add(type);
        _pointer_cnt = type.Pointer;
      }
    }

    /// <summary>
    /// 保管タイプを追加。重複していたら無視。
    /// </summary>
    public void addStoreShadow(CType type) {
      if (type != null) {
        if (_store_shadows == null) {
          _store_shadows = new ArrayList();
        }

        IEnumerator isOne = _store_shadows.GetEnumerator();
        while (isOne.MoveNext()) {
          if ((isOne.Current as CType).equal(type) == true) {
            return;
          }
        }
        _store_shadows.Add(type);
        _pointer_cnt = type.Pointer;
      }
    }

    /// <summary>
    /// 利用タイプを削除。
    /// </summary>
    public void removeUseShadow(Object type) {
      if (_use_shadows != null) {
        // ArrayList.Remove matches with Equals, not the equal method used when adding. It removes
        // only the first match and ignores a missing one, and the pointer count is not changed.
        _use_shadows.Remove(type);
      }
    }

    /// <summary>
    /// 参照タイプを削除。
    /// </summary>
    public void removeRefShadow(Object type) {
      if (_ref_shadows != null) {
        _ref_shadows.Remove(type);
      }
    }

    /// <summary>
    /// 保管タイプを削除。
    /// </summary>
    public void removeStoreShadow(Object type) {
      if (_store_shadows != null) {
        _store_shadows.Remove(type);
      }
    }
    
    
    /// <summary>
    /// シグネチャーのサポートクラスを返す。
    /// </summary>
    public override ITypeSignature getSignature() {
      return _type_signature;
    }
    /// <summary>
    /// シグネチャーのサポートクラスを設定する。
    /// </summary>
    public void setSignature(ITypeSignature type_signature) {
      _type_signature = type_signature;
    }
    
    /// <summary>
    /// プロパティ StoreShadows へのアクセスを提供する。
    /// </summary>
    public ArrayList StoreShadows {
      // Gives the live list, not a copy. The setter replaces it without duplicate checks or a
      // pointer count update; null is allowed, since the methods here check for it.
      get {
        return _store_shadows;
      }
      set {
        _store_shadows = value;
      }
    }

    /// <summary>
    /// プロパティ UseShadows へのアクセスを提供する。
    /// </summary>
    public ArrayList UseShadows {
      get {
        return _use_shadows;
      }
      set {
        _use_shadows = value;
      }
    }

    private Object _getRealType(ArrayList shadows) {
      return null;
    }
  }
}
