/*
 * Reads a Java class file into an extended model and writes it back out as Java source text.
 * _readBytes walks the file in format order and resolves the this and super class types through
 * the constant pool. It then registers the object in a library table that every reader it creates
 * shares. Next, it loads each inner class file it directly encloses from the same folder, using
 * child readers that share the symbol table and library. The emit methods then turn the parsed
 * parts into package, import and class declarations, recursing into loaded inner classes. Reading
 * must come first, since the output depends on the types, tables and Status set while reading.
 */
using System;
using System.IO;
using System.Text;
using System.Collections;

using TorvaDor.IO;
using TorvaDor.Collections;
using TorvaDor.Java.IO;
using TorvaDor.Java.Collections;

using TorvaDor.Java.Decompiler.Type;

using TorvaDor.Java.DisAssembler.ClassFile;
using TorvaDor.Java.DisAssembler.ClassFile.Attribute;

using TorvaDor.Java.Decompiler.ClassFile.Attribute;


namespace TorvaDor.Java.Decompiler.ClassFile
{

/// <summary>
/// JavaのClassファイル(拡張版)
/// 格納情報：Ａ．JavaのClassファイルのフォーマット
///     　　　　・マジック
///      　　　　・バージョン
///          　　・定数プール
///       　　　・アクセスフラグ
///       　　　・クラス名
///        　　　・スーパークラス名
///       　　　・インタフェース配列
///        　　　・フィールド配列
///         　　・メソッド配列
///         　　・属性
///       Ｂ．拡張情報
///         　　・クラス名格納シンボルテーブル
///         　　・ライブラリ
///         　　・本クラス、親クラスのクラスタイプ
/// </summary>
public partial class CJadaClassFile : CJavaClassFile
{
#region constant ==================================================
    /// <summary>
    /// 属性ID：InnerClasses属性
    /// </summary>
    private const int ATTR_INNER_CLASSES = 2097160;

    /// <summary>
    /// 属性ID：Signature属性
    /// </summary>
    private const int ATTR_SIGNATURE = 2097162;

    /// <summary>
    /// 属性ID：Synthetic属性
    /// </summary>
    private const int ATTR_SYNTHETIC = 2097153;

    /// <summary>
    /// 属性ID：匿名クラス属性
    /// </summary>
    private const int ATTR_ANONYMOUS = 16;

    /// <summary>
    /// クラス名の出力タイプ：クラス宣言用
    /// </summary>
    private const int NAME_OUTPUT_CLASS = 0;

    /// <summary>
    /// クラス名の出力タイプ：フルネーム
    /// </summary>
    private const int NAME_OUTPUT_FULL = 1;

    /// <summary>
    /// クラス名の出力タイプ：パッケージ名
    /// </summary>
    private const int NAME_OUTPUT_PACKAGE = 4;

    /// <summary>
    /// クラス名の出力タイプ：ファイルパス
    /// </summary>
    private const int NAME_OUTPUT_PATH = 5;

    /// <summary>
    /// バイト情報出力の種類：定数プール
    /// </summary>
    private const int OUT_BYTE_INFO_CONSTANT = 1;

    /// <summary>
    /// 読み込み成功を示すステータス値
    /// </summary>
    private const int STATUS_SUCCESS = 0;
#endregion constant ===============================================

#region variable ==================================================
    /// <summary>
    /// クラス名格納シンボルテーブル
    /// </summary>
    protected ISymboltable _symbol_tbl;

    /// <summary>
    /// ライブラリ
    /// </summary>
    protected CSimpleHashtable _library;

    /// <summary>
    /// 本クラスのクラスタイプ
    /// </summary>
    protected CObjectType _type_this_class = null;

    /// <summary>
    /// 親クラスのクラスタイプ
    /// </summary>
    protected CObjectType _type_super_class = null;
#endregion variable ===============================================

#region friends.variable ===========================================
    /// <summary>
    /// 親クラス
    /// 本クラスが内部クラスならば、
    /// <c>null</c>以外が、外部クラスが入る
    /// </summary>
    public CJadaClassFile _outer_class;
#endregion friends.variable ========================================

#region constructor ===============================================

//　ターゲットのClassファイルの解析時に使用する。
    /// <summary>
    /// <c>CJadaClassFile</c>を構築する。
    /// </summary>
    /// <param name="symbol_tbl">クラス名格納シンボルテーブル</param>
    /// <param name="library">本クラスのライブラリ</param>
    public CJadaClassFile(ISymboltable symbol_tbl, CSimpleHashtable library)
    {
        // The library is kept by reference, so readers created from this one add to and look up in
        // the same table.
        _library = library;

//　クラス名の退避先を作成する。
        if (symbol_tbl is CSymboltable cs)
        {
            // A new wrapper goes over the given table, so each reader gets its own wrapper object
            // while the CSymboltable underneath is common.
            _symbol_tbl = new CSymboltableWrapper(cs);
        }
        else if (symbol_tbl is CSymboltableWrapper cw)
        {
            // A wrapper passed in is not reused; only its inner table is wrapped again.
            _symbol_tbl = new CSymboltableWrapper(cw.Symboltable);
        }
        else
        {
            // Any other ISymboltable implementation is used as given, with no wrapper.
            _symbol_tbl = symbol_tbl;
        }
    }

//　内部クラス解析時等に使用する。
//　また、注釈エディタ等からのクラス情報の識別に使用する。
    /// <summary>
    /// <c>CJadaClassFile</c>を構築する。
    /// </summary>
    /// <param name="parent">構造体のコピー元</param>
    public CJadaClassFile(CJavaClassFile parent) : base(parent)
    {
//　クラス名退避先をローカル作成する。
        _symbol_tbl    = new CSymboltable();
        // A reader built from a parent this way gets an empty symbol table and library, shared
        // with no other reader.
        _library    = new CSimpleHashtable();
    }
#endregion constructor ============================================

#region OperateMethod ==============================================
    /// <summary>
    /// 本クラスのコピーである<c>Object</c>を作成し、返す。
    /// </summary>
    /// <returns>本クラスのコピー</returns>
    public override object Clone()
    {
        // The initializer replaces the fresh tables made by the copy constructor, so the clone
        // shares this object's symbol table and library references.
        CJadaClassFile result = new CJadaClassFile(base.Clone() as CJavaClassFile)
        {
            _symbol_tbl = _symbol_tbl,
            _library = _library
        };

        // Only the two class types get their own copies through Clone; the tables stay shared.
        result._type_this_class = (CObjectType)(_type_this_class.Clone());
        result._type_super_class = (CObjectType)(_type_super_class.Clone());

        return result;
    }
#endregion OperateMethod ===========================================

#region readMethod =================================================
    /// <summary>
    /// バイト単位でクラスファイルを読み込む。
    /// </summary>
    /// <param name="br">バイト読み込み器</param>
    protected override void _readBytes(BinaryReader br)
    {
        // Each step consumes bytes from the same reader in class-file order, so moving one step
        // shifts every later read.
        readMagic(br);          // マジック読み込み
        readMinor(br);          // マイナーバージョン読み込み
        readMajor(br);          // メジャーバージョン読み込み

        CJadaConstantPool cp = new CJadaConstantPool(_symbol_tbl);  // コンスタントプールの読み込み
        cp.readBytes(br);
        // _constantpool must be assigned before _setClassInfo, which reads it back through the
        // field.
        _constantpool = cp;

        readAccessFlags(br);         // 修飾子読み込み
        readThisClass(br);           // thisクラス読み込み
        // The library entries below, path to null and class key to this object, are added before
        // any inner class is read. A lookup of this class's key during that read then returns this
        // object instead of reading the file again.
        readSuperClass(br);          // superクラス読み込み

//　クラス情報を登録
        _setClassInfo(_this_class, _super_class);

//　クラスライブラリへ自オブジェクトを登録
        // 退避場所を設定。ここでの退避の目的は再帰ループの回避。
        _library.Add(_file_path, null);

        // "クラス名" ←→ "本オブジェクト"
        _library.Add(_type_this_class.getRealType(), this);

//　ファイルパスとクラス名が一致しているか、確認する。
        _verifyClassname(_constantpool.toUtf8(_this_class), _file_path);

        // 定数プールにシンボルテーブル、ライブラリ、クラスタイプを設定
        cp.set(_symbol_tbl, _library, _type_this_class, _type_super_class);

//　インターフェース配列読み込み
        CJadaInterface cint = new CJadaInterface(cp);
        // The interface, field, method and attribute readers all take cp after set has given it
        // the tables and class types, so they resolve names in this class's context.
        cint.readBytes(br);
        _interfaces = cint;

//　フィールド配列の読み込み
        CJadaField cfield = new CJadaField(cp);
        cfield.readBytes(br);
        _fields = cfield;

//　メソッド配列の読み込み
        CJadaMethod cmthd = new CJadaMethod(cp);
        cmthd.readBytes(br);
        _methods = cmthd;

//  属性配列の読み込み
        CJadaClassAttribute ca = new CJadaClassAttribute(cp);
        // Class attributes must be read before patch, which takes the Signature attribute from
        // them, and before _readInnerClassFile, which looks up the InnerClasses attribute.
        ca.readBytes(br);
        _class_attributes = ca;

        // patch runs after _interfaces is assigned because it casts _interfaces and passes the
        // super-interface signatures to it. With no Signature attribute the as-cast yields null
        // and patch does nothing.
        patch(ca.getAttribute(ATTR_SIGNATURE) as CJadaSignatureAttribute);

//　Innerクラス(内部クラス)があれば、読み込む。
        _readInnerClassFile();
    }

#endregion readMethod ==============================================

#region propertyMenthod ============================================
    /// <summary>
    /// 当クラスのクラス情報を解析する
    /// </summary>
    /// <param name="this_cls_index">thisクラスの定数プールインデックス値</param>
    /// <param name="super_cls_index">superクラスの定数プールインデックス値</param>
    protected void _setClassInfo(int this_cls_index, int super_cls_index)
    {
        // Expects the constant pool already read as a CJadaConstantPool, as _readBytes arranges.
        CJadaConstantPool _cp = _constantpool as CJadaConstantPool;

//    this_clsについて
        _type_this_class = (CObjectType)(_cp.getClassType(this_cls_index));

//    super_clsについて(0ならば、親クラス未定義)
        if (super_cls_index != 0)
        {
            _type_super_class = (CObjectType)(_cp.getClassType(super_cls_index));
        }
        else
        {
            // A super index of 0, which the class-file format allows only for java.lang.Object,
            // gets an empty CObjectType, so after this method _type_super_class is not null.
            _type_super_class = new CObjectType();
        }
    }

    /// <summary>
    /// 当クラスに含まれるクラス宣言するクラスファイルを読み込む
    /// すなわち当クラスのクラスファイル内で捕捉されて
    /// いるクラスファイルを読み込みます。
    /// </summary>
    private void _readInnerClassFile()
    {
        bool yes = true;
        CJadaClassFile cls;

        // innerクラスアトリビュートを解析
        CJavaInnerClassAttribute innners = (CJavaInnerClassAttribute)( _class_attributes.getAttribute
                                        ( ATTR_INNER_CLASSES ));
        // Without an InnerClasses attribute, nothing below runs and _inner_classes keeps its
        // previous value.
        if ( innners != null ){

            // 解析に先立って外部クラスを求めておきます
            ArrayList ar = new ArrayList();
            CJadaInnerClassInfo cj;
            object outer_key = null;
            IEnumerator cjs = innners.Classes.GetEnumerator(); 
            // First pass: find the entry that lists this class as an inner class and keep its
            // outer key. The first match ends the scan; for a top-level class no entry matches and
            // outer_key stays null.
            if (cjs.MoveNext()){
	             while (true){
	                 cj = cjs.Current as CJadaInnerClassInfo;
	                 if (cj.inner_class_key.Equals(_type_this_class.getRealType()) == yes){
	                     outer_key = cj.outer_class_key;
	                     break;
	                 }
	                 if (!(cjs.MoveNext()))
	                 {
	                     break;
	                 }
	             }
            }

            string cname;
            // 退避
            object this_key = _type_this_class.getRealType();

            // _symbol_tblにinner_class名を登録
            string oname;
            string name;
            int iindex, aindex, nindex;
            bool is_anony = false;
            // Second pass from the start: register names for every entry and load the classes this
            // one directly encloses.
            cjs.Reset();
            if (cjs.MoveNext()){
                 do{
                       cj = cjs.Current as CJadaInnerClassInfo;
                       iindex = cj.inner_class_index;
                       aindex = cj.outer_class_index;
                       nindex = cj.name_index;
                       // 名前取得
                       cname = _constantpool.toUtf8(iindex);
                       oname = _constantpool.toUtf8(aindex);
                       // Name index 0 means the entry has no simple name, so it is treated as
                       // anonymous and gets no symbol-table entry.
                       if (nindex == 0){
                            // nameが０ならば匿名クラス
                            name = "";
                       }else{
                            name = _constantpool.toUtf8(nindex);
                       }

                       //nameが無ければannonクラス
                       is_anony = false;
                       if (name.CompareTo("") == 0){
                           is_anony = true;
                       }else{
                           // Named entries are recorded under this class's key and the outer key
                           // from the first pass, together with the inner, outer and simple names.
                           _symbol_tbl.AddClassName(this_key, outer_key, cname, oname, name);
                       }

                       // 自クラスが外部クラスであり、かつ自クラスでなければクラス情報を読み込む
                       if (_this_class == aindex && _this_class != iindex)
                       {
                           // An entry is loaded only when its outer index equals this class's pool
                           // index and its inner index does not. In Outer, an entry Outer$Inner
                           // with outer Outer is read, while an entry naming Outer as the inner
                           // class of another is skipped. An already registered key returns the
                           // cached object.
                           cls = _readClassFile(cj.inner_class_key);
                           // The access flags from the InnerClasses entry are added before the
                           // status check, so they also reach classes that failed to load.
                           cls.addAccessFlag(cj.accessflags.AccessFlags);
                           // A failed read still yields an object. It takes its type from this
                           // pool and this class's symbol table so emit can write its header, and
                           // its error message goes to standard error.
                           if (cls.Status != STATUS_SUCCESS){
                               // 読めなかった場合
                               cls._type_this_class = ((CJadaConstantPool)_constantpool).getClassType(cj.inner_class_index) as CObjectType;
                               // 内部クラスとしての名前（"Outer.Inner" でなく "Inner"）はこのクラスの表で引く
                               cls._symbol_tbl = _symbol_tbl;
                               Console.Error.WriteLine((cls.Error as Exception).Message);
                           }else{
                                // synthetic属性が無い場合は付加しておく
                               if ((aindex == 0)&&(nindex == 0))
                               {
                                   if (cls.ClassAttribute.hasAttribute(ATTR_SYNTHETIC) == false)
                                   {
                                       cls.ClassAttribute.addAttribute(new CJavaSyntheticAttribute(_constantpool));
                                   }
                               }

                               // もし当クラスが内部クラスを含むならば外部クラスを登録しておく
                               if (_this_class == aindex)
                               {
                                   cls._outer_class = this;
                               }

                               // An entry with no simple name marks the loaded class with
                               // CJadaAnnonymousClassAttribute.
                               if(is_anony == yes){
                                    // annon
                                    cls.add(new CJadaAnnonymousClassAttribute());
                               }
                           }
                           // Failed and successful reads alike are kept, in InnerClasses order, so
                           // emit sees both.
                           ar.Add(cls);
                       }
                 }while(cjs.MoveNext());
            }

            // The list replaces _inner_classes only when the attribute exists.
            _inner_classes = ar;
        }
    }

    /// <summary>
    /// ライブラリに退避してあるマップをチェックし、
    /// あればそのオブジェクトを返し、
    /// なければクラスファイルを読み込んで返す。
    /// キーが<c>null</c>ならば<c>null</c>を返す。
    /// </summary>
    /// <param name="class_name_key">定数プールからindex解決後のクラスのKey</param>
    /// <returns>クラス</returns>
    private CJadaClassFile _readClassFile(object class_name_key)
    {
        if (class_name_key == null)
        {
            return null;
        }

        // まだ当クラスライブラリーに入っていない場合
        if (_library.ContainsKey(class_name_key) == false)
        {
           //　クラスのパスとクラスの名前を
           //　シンボルテーブルからとって繋げる。
            string cpath = _symbol_tbl.getClassName( class_name_key, NAME_OUTPUT_PATH );
            
            // 親ディレクトリーの付加
            string dirname = System.IO.Path.GetDirectoryName(_file_path);
            // Relative to this file's folder; with no folder the path from the symbol table is
            // used as is, with ".class" added.
            if (dirname.Length != 0)
            {
                // Example: with _file_path work\Outer.class and a table path of Outer$Inner, the
                // file read is work\Outer$Inner.class. The separator is always a backslash.
                cpath = dirname + "\\" + cpath + ".class";
            }
            else
            {
                cpath = cpath + ".class";
            }

            // デバグ用途で詳細表示する内容を出力する
            CJavaDecompilerOption.dumpVerbose("During reading of a class file." +
                                       System.Console.Out.NewLine +
                                       "file=\"" + cpath + "\"" );

           //　クラスファイルを読み込む。
            CJadaClassFile cls = new CJadaClassFile(this._symbol_tbl, this._library);
            // The child reader shares this reader's symbol table and library, so what it registers
            // is visible here. Its Status is left for the caller to check.
            cls.readBytes(cpath);

            return cls;
        }
        else
        {
            // 読み込み済みならば、それを返す。
            return (_library.getValue(class_name_key)) as CJadaClassFile;
        }
    }
#endregion propertyMenthod =========================================

#region accessor ===================================================
#region dynamic

    /// <summary>
    /// クラス名格納シンボルテーブルを取得/設定する
    /// </summary>
    /// <value>シンボルテーブルオブジェクト</value>
    public ISymboltable SymbolTable
    {
        get
        {
            return _symbol_tbl;
        }
        set
        {
            _symbol_tbl = value;
        }
    }

    /// <summary>
    /// ライブラリテーブルオブジェクトを取得/設定する
    /// </summary>
    /// <value>ライブラリテーブル:Hashtableオブジェクト</value>
    public CSimpleHashtable Library
    {
        get
        {
            return _library;
        }
        set
        {
            _library = value;
        }
    }

    /// <summary>
    /// 本クラスのクラスタイプを取得/設定する
    /// </summary>
    /// <value>クラスタイプ:CObjectTypeオブジェクト</value>
    /// <remarks>
    /// あるクラスが、何を継承しているかという問に対応するために使用
    /// </remarks>
    public CObjectType ThisClassType
    {
        // Set by _setClassInfo while reading and null before that; getPackage, emit and the name
        // methods call getRealType on it.
        get
        {
            return _type_this_class;
        }
        set
        {
            _type_this_class = value;
        }
    }

    /// <summary>
    /// 親クラスのクラスタイプを取得/設定する
    /// </summary>
    /// <value>クラスタイプ:CObjectTypeオブジェクト</value>
    public CObjectType SuperClassType
    {
        get
        {
            return _type_super_class;
        }
        set
        {
            _type_super_class = value;
        }
    }
#endregion dynamic

#region staic

    /// <summary>
    /// 注目クラス、および、含まれるinnnerクラスのコンスタントプールで参照している
    /// クラスのKEYを、テーブルに編入させます。
    /// </summary>
    /// <param name="ref_all_class_table">（外部参照ありの）全クラスのKEYテーブルを格納されます。</param>
    public void setAllClassKey(Hashtable ref_all_class_table)
    {
        // このクラスの定数プールで参照してる他クラスをkeyに含むことを参照
        CJadaConstantPool cp = _constantpool as CJadaConstantPool;
        // Only a CJadaConstantPool adds keys; otherwise nothing is added, inner classes included.
        if (cp != null)
        {
            // 自分自身の定数プールに含まれるクラスKEYの取得語分類
            cp.setAllClassKey(ref_all_class_table);

            // 自クラスが含むinnnerクラスの参照しているＫＥＹを全て取り出して自テーブルに編入させます。
            IEnumerator x = _inner_classes.GetEnumerator();
            // Each inner class adds its keys to the same table and recurses into its own inner
            // classes, so one call covers the whole nesting.
            if (x.MoveNext())
            {
                do
                {
                    (x.Current as CJadaClassFile)
                    .setAllClassKey(ref_all_class_table);
                } while (x.MoveNext());
            }
        }
    }

    /// <summary>
    /// クラス情報に匿名クラス属性があるかどうかチェックする
    /// </summary>
    /// <returns>As "boolean". True indicates inner class with anonymous class attribute.</returns>
    public bool isAnnonymousClass()
    {
        // With no class attributes the result is false.
        if (ClassAttribute != null)
        {
            return ClassAttribute.hasAttribute(ATTR_ANONYMOUS);
        }
        return false;
    }
#endregion static

#endregion accessor ================================================

#region check =====================================================
    /// <summary>
    /// 注目クラスにSignature属性が添付されていれば、patch（修正）する。
    /// </summary>
    /// <param name="signature_attr">注目クラスのSignature属性</param>
    public void patch(CJadaSignatureAttribute signature_attr)
    {
        if (signature_attr != null)
        {
            // A NullReferenceException or InvalidCastException is swallowed. A signature of
            // another kind sets nothing, and a missing part keeps the steps done before it, e.g.
            // the type parameters set but the super class left as it was.
            try
            {
                CJadaClassSignature signature = (CJadaClassSignature)signature_attr._signature_info;

                // タイプ引数、super-class-signatureのセットと、
                // super-interface-signaturesのセットを調節する
                _type_this_class.setSignature(signature._parameters_opt);
                _type_super_class.setSignature(signature._super_class_signature);
                ((CJadaInterface)(_interfaces)).patch(signature._super_interface_signatures);
            }
            catch (NullReferenceException){}
            catch (InvalidCastException){}
        }
    }
#endregion check ===================================================

#region emit =======================================================
    /// <summary>
    /// 全域参照テーブルから外部クラスのパッケージ名を取得する
    /// </summary>
    /// <param name="omit">If true, ommit this class in returned package infomation</param>
    /// <returns>クラス名の配列</returns>
    public ArrayList getPackage(bool omit)
    {
        // 全域参照テーブルの取得
        Hashtable table = new Hashtable();
        // Every class key that this class and its inner classes refer to is gathered into table
        // first; only the table's values are examined below.
        this.setAllClassKey(table);

        // 自クラスの情報
        bool yes = true;
        object this_name;
        // 自クラスと同じパッケージ、および java.lang のクラスは import しない
        string this_package = this.toStringOfThisName(NAME_OUTPUT_PACKAGE);
        string lang_package = _symbol_tbl.getClassName(CSymboltable.KeyTypeObject, NAME_OUTPUT_PACKAGE);
        // In omit mode this_name is this class's package name, matched against package names;
        // otherwise it is the class key, matched against table values.
        if (omit == yes)
        {
            this_name = this.toStringOfThisName(NAME_OUTPUT_PACKAGE);
        }else
        {
            this_name = _type_this_class.getRealType();
        }

        // ここにクラスのパスを退避する
        ArrayList name = new ArrayList();

        IDictionaryEnumerator xs = table.GetEnumerator();
        if (xs.MoveNext())
        {
            do
            {   // パッケージ化できるクラスのみ
                string package_name = _symbol_tbl.getClassName(xs.Value, NAME_OUTPUT_PACKAGE);
                // Classes with no package, in this class's package, or in the package of the
                // Object key are left out.
                if (package_name.Length != 0 && package_name.CompareTo(this_package) != 0 && package_name.CompareTo(lang_package) != 0)
                {
                    string cls;
                    if (omit == yes)
                    {
                        // 自クラスを省く
                        cls = _symbol_tbl.getClassName(xs.Value, NAME_OUTPUT_PACKAGE);
                        if (cls.CompareTo(this_name) == 0)
                        {
                            continue;
                        }

                        // 既に登録済みであるならば登録を避ける
                        bool exist = false;
                        // A linear scan of the list so far keeps each package name to one entry.
                        IEnumerator cs = name.GetEnumerator();
                        if (cs.MoveNext())
                        {
                            do
                            {
                                if (cls.CompareTo(cs.Current) == 0)
                                {
                                    exist = true;
                                    break;
                                }

                            }while (cs.MoveNext());
                        }
                        if (exist)
                        {
                            continue;
                        }
                    }else
                    {
                        // 自クラスを除いて、パッケージ化できるクラスすべて
                        if (xs.Value.Equals(this_name) == yes)
                        {
                            continue;
                        }
                        // Without omit, each remaining class is added by its full name.
                        cls = _symbol_tbl.getClassName(xs.Value, NAME_OUTPUT_FULL);
                    }

                    name.Add(cls);
                }
            }while(xs.MoveNext());
        }

        if (omit == yes)
        {
            // 最後にワイルドカード付与し、それ以外の場合は　クラス名 でソート
            int count = name.Count;
            int n;

            for (n=0; n<count; )
            {
                // Each package gets the wildcard suffix, e.g. java.util becomes java.util.*.
                name[n] = name[n] + ".*";
                n++;
            }
        }

        // ArrayList.Sort uses the default comparer, so the names come back in string order, e.g.
        // java.io.* before java.util.*.
        name.Sort();
        return name;
    }

    /// <summary>
    /// クラスのフルネームを取得する
    /// </summary>
    /// <param name="output_kind">出力タイプ</param>
    /// <returns>クラス名</returns>
    public override string toStringOfThisName(int output_kind)
    {
        // The symbol table turns the class key into text in the form that output_kind selects.
        return _symbol_tbl.getClassName(_type_this_class.getRealType(), output_kind);
    }

    /// <summary>
    /// スーパークラスのフルネームを取得する
    /// </summary>
    /// <param name="output_kind">出力タイプ（CJDAOptionを参照）</param>
    /// <returns>定数プールにスーパークラスの情報がない場合、空文字列を返す</returns>
    public virtual string toStringOfSuperName(int output_kind)
    {
        object superTpObj = _type_super_class;

        // _type_super_class is null only before _setClassInfo runs; after that, a class with no
        // super class has an empty type instead.
        if (superTpObj == null)
        {
            return "";
        }

        return _symbol_tbl.getClassName(((CObjectType)superTpObj).getRealType(), output_kind);
    }

    /// <summary>
    /// Javaで記述されたClassファイルを出力する
    /// </summary>
    /// <param name="jw">出力ストリーム</param>
    public void emit(CJavaWriter jw)
    {
        bool yes = true;
        // When the read failed, nothing is written at all.
        if (Status == STATUS_SUCCESS)
        {
            emitHeaderInfo(jw);     // マジックとm/maｊ情報の出力
            emitClassInfo(jw);      // クラス名修メソッド出力
            jw.WriteLine("");            // 空行を出力

            if (_access_flag.isAnnotation() == yes){
                // @interface は java.lang.annotation.Annotation を書かない
            }else if (_access_flag.isInterface() == yes){
                //　"extends" キーワード追加
                ((CJadaInterface)_interfaces).emit(CJavaSymbol.IDS_Extends, jw);
            }else{
                //　"implements" キーワード追加
                ((CJadaInterface)_interfaces).emit(CJavaSymbol.IDS_Implements, jw);
            }

            jw.WriteTab();
            jw.WriteLine("{");
            // The indent is raised for the body and lowered before the closing brace, so inner
            // classes written by the recursive emit call sit one level deeper.
            jw.Tab ++;

            // 定数プールの出力
            if (CJavaDecompilerOption.outByteInfoOf(OUT_BYTE_INFO_CONSTANT) != 0)
            {
                ((CJadaConstantPool)_constantpool).emit(jw);
                jw.WriteLine("");
            }

            ((CJadaField)_fields).emit(jw);               // フィールド出力

            ((CJadaMethod)_methods).emit(jw);             // メソッド出力

            // innnerクラスの出力
            IEnumerator classes = _inner_classes.GetEnumerator();
            // Inner classes follow fields and methods, in the order _readInnerClassFile stored
            // them.
            if (classes.MoveNext())
            {
                do{
                    // annonymousクラスは除く
                    CJadaClassFile cx = classes.Current as CJadaClassFile;

                    // A class that failed to load is written as its header followed by an empty
                    // body, {};.
                    if (cx.Status != STATUS_SUCCESS){
                        cx.emitClassInfo(jw);   //　"class **** ( param ) extends ****"を出力
                        jw.WriteLine("{};");
                        jw.WriteLine("");
                    }else{
                        // ClassAttribute
                        // Annonymousクラスの出力はしない。
                        if (cx.ClassAttribute != null)
                        {
                            if (cx.ClassAttribute.hasAttribute(ATTR_ANONYMOUS) == true){
                                // continue jumps to the MoveNext test, so the loop moves on to the
                                // next inner class.
                                continue;
                            }
                        }

                        // "Synthetic"属性付きクラスは出力しない。
                        if (((CJavaClassFile)cx).isSynthetic() == false)
                        {
                            // Only classes that are neither anonymous nor synthetic are written in
                            // full, through a recursive emit.
                            cx.emit(jw);
                        }
                    }

                }while(classes.MoveNext());
            }

            // クラス情報の閉じ括弧出力
            jw.Tab --;
            jw.WriteTab();
            jw.WriteLine("}");
            jw.WriteLine("");
        }
    }

    /// <summary>
    /// このClassが格納されているクラス名を１行、
    /// およびスーパークラス名、
    /// インタフェースを出力する
    /// </summary>
    /// <param name="jw">出力ストリーム</param>
    public void emitClassInfo(CJavaWriter jw)
    {
        // The declaration line is left open: emit ends it with WriteLine(""), and the failed-load
        // path appends {}; to it.
        bool yes = true;
        // アノテーションエディタで付したAnnotationの出力

        CJadaSimpleClassTypeSignature estriction;
        CJadaClassTypeSignature estriction1;
        CJadaSuperclassSignature estriction_superTp;
        CJadaFormalTypeParameters estriction_targetTp;

        CJavaClassAttribute cattr;
        cattr = _class_attributes;
        // Annotations are written ahead of the indented declaration line.
        if( cattr != null )
        {
            ((CJadaClassAttribute)cattr).emitAnnotations(jw);
        }

        // アクセスフラグの出力（interface は abstract を付けない。"interface" はフラグ側で出る）
        string accessflags = _access_flag.toString();
        if (_access_flag.isInterface() == yes)
        {
            // Interface class files carry the abstract flag, so it is masked out, e.g.
            // public|interface|abstract is rebuilt as public|interface before toString.
            accessflags = new CJavaClassAccessflag(_access_flag.AccessFlags & ~(int)CJavaModifier.ACC.eABSTRACT).toString();
        }
        string thisname = toStringOfThisName(NAME_OUTPUT_CLASS);
        string supername = toStringOfSuperName(CJavaDecompilerOption.OutClassName);

        // 出力オブジェクトの生成
        jw.WriteTab();
        // Empty flags write nothing, so the line does not start with a space.
        if (accessflags.Length != 0)
        {
            jw.Write(accessflags + " ");
        }

        // 本クラス名出力
        if (_access_flag.isInterface() != yes)
        {
            jw.Write(CJavaSymbol.IDS_Class + " ");
        }
        jw.Write(thisname);
        // Type parameters come from the signature that patch set on the this-class type; if none
        // was set, the as-cast gives null and none are written.
        estriction_targetTp = _type_this_class.getSignature() as CJadaFormalTypeParameters;
        if( estriction_targetTp != null )
        {
            // タイプ引数の出力
            estriction_targetTp.emit(jw, _symbol_tbl);
        }

        // スーパークラス名出力（java.lang.Object は書かない）
        if (supername.Length != 0 && _type_super_class.getRealType().Equals(CSymboltable.KeyTypeObject) == false)
        {
            // "extends"キーワード追加
            if ( _access_flag.isInterface() != yes )
            {
                // Interfaces get no extends clause here, since their super-interfaces are written
                // by the interface list in emit.
                jw.Write(" " + CJavaSymbol.IDS_Extends + " " + supername);

                // The super class's type arguments are reached through the superclass signature,
                // class type signature and simple class type signature, and written only when
                // present.
                estriction_superTp = _type_super_class.getSignature() as CJadaSuperclassSignature;
                if( estriction_superTp != null )
                {
                    estriction1
                        = estriction_superTp._class_type_signature;
                    if( estriction1 != null )
                    {
                        estriction
                            = estriction1._simple_class_type_signature;
                        if( estriction._type_arguments != null )
                        {
                            estriction._type_arguments.emit( jw, _symbol_tbl );
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// 当クラスがあるpackage情報を出力する
    /// </summary>
    /// <param name="jw">出力ストリーム</param>
    public void emitPackage(CJavaWriter jw)
    {
        string packagename = toStringOfThisName(NAME_OUTPUT_PACKAGE);
        // A class in the default package has an empty package name and gets no package line.
        if (packagename.Length != 0)
        {
            jw.WriteLine(CJavaSymbol.IDS_Package + " " + packagename + ";");
            jw.WriteLine("");
        }
    }

    /// <summary>
    /// 本クラスで外部で用いているクラス名のインポート文を出力する
    /// </summary>
    /// <param name="jw">出力ストリーム</param>
    /// <param name="omit">If true, import various packages as "import _package_.*;"</param>
    public void emitImport(CJavaWriter jw, bool omit)
    {
        // import文の出力
        ArrayList packages = getPackage(omit);

        // All import lines are built in one buffer and written with a single Write, one line per
        // entry ending with the console newline; an empty list writes an empty string.
        StringBuilder output = new StringBuilder();
        IEnumerator imports = packages.GetEnumerator();

        if (imports.MoveNext())
        {
            do
            {
                output.Append(
                    CJavaSymbol.IDS_Import + " " + imports.Current.ToString() + ";");
                output.Append(System.Console.Out.NewLine);

            }while( imports.MoveNext() );
        }

        jw.Write(output.ToString());
    }

#endregion emit ====================================================
}
}
