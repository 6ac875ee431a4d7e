using System;
using System.ComponentModel;

using JavaSeed;

namespace JavaSeed.Decompiler
{
    /// <summary>
    /// java classファイルのデコンパイル情報を保存
    /// </summary>
    public class JavaDecompilerOption
    {
        /// <summary>
        /// デコンパイルオプション名
        /// </summary>
        private String m_name = JSDefines.NAME_JAVASEED;

        /// <summary>
        /// 完全修飾名
        /// </summary>
        private bool m_OutputFullClass = false;

        /// <summary>
        /// 完全修飾の取込
        /// </summary>
        private bool m_OutputFullImport = true;

        /// <summary>
        ///  UTF8
        /// </summary>
        private bool m_OutputUtf8Ansi = true;

        /// <summary>
        /// 拡張情報(コンパイラバージョン)
        /// </summary>
        private bool m_AddInfoCompilerVer = false;

        /// <summary>
        /// 拡張情報(opecode)
        /// </summary>
        private bool m_AddInfoByteOpecode = false;

        /// <summary>
        /// 解析(Synthetic属性)
        /// </summary>
        private bool m_AnaSynthetic = true;

        /// <summary>
        /// 解析(コードパターンマッチ)
        /// </summary>
        private bool m_AnaStmtPatternMatch = true;

        /// <summary>
        /// 解析(InnerClass属性)
        /// </summary>
        private bool m_AttrInnerClass = true;

        /// <summary>
        /// 解析(Signature属性)
        /// </summary>
        private bool m_AttrSignature = true;

        /// <summary>
        /// 解析(Annotations属性)
        /// </summary>
        private bool m_AttrAnnotations = true;

        /// <summary>
        /// デバッグ情報(ローカル変数情報)
        /// </summary>
        private bool m_DebugLocalVariable = true;

        /// <summary>
        /// 属性情報(不明な属性)
        /// </summary>
        private bool m_AttrUnknown = true;
        /// <summary>
        /// 解析(リネームする)
        /// </summary>
        private bool m_OutputRenameOn = true;

        /// <summary>
        /// 情報のコピーを行う
        /// </summary>
        /// <param name="src">コピー元となるオブジェクト</param>
        public void Copy(JavaDecompilerOption src)
        {
            // Reads each source value through its public property and writes this object's backing
            // field, covering all thirteen switches one to one. m_name is not copied, so the
            // target keeps its own Name. A null src throws NullReferenceException on the first
            // read, before any field is changed. A new switch must also be added here, or copies
            // will keep the target's previous value for it.
            m_OutputFullClass = src.OutputFullClass;
            m_OutputFullImport = src.OutputFullImport;
            m_OutputUtf8Ansi = src.OutputUtf8Ansi;
            m_AnaSynthetic = src.AnaSynthetic;
            m_AnaStmtPatternMatch = src.AnaStmtPatternMatch;
            m_AttrInnerClass = src.AttrInnerClass;
            m_AttrSignature = src.AttrSignature;
            m_AttrAnnotations = src.AttrAnnotations;
            m_DebugLocalVariable = src.DebugLocalVariable;
            m_AddInfoCompilerVer = src.AddInfoCompilerVer;
            m_AttrUnknown = src.AttrUnknown;
            m_AddInfoByteOpecode = src.AddInfoByteOpecode;
            m_OutputRenameOn = src.OutputRenameOn;
        }

        /// <summary>
        /// Browsable(false) keeps it out of a property grid. It starts as the value of
        /// JSDefines.NAME_JAVASEED read when the object is constructed, and the setter accepts any
        /// string, null included.
        /// </summary>
        [Browsable(false)]
        public string Name
        {
            get { return m_name; }
            set { m_name = value; }
        }

        /// <summary>
        /// Off by default, unlike most switches here. Its Category string puts it under one grid
        /// heading with the other three output switches.
        /// </summary>
        [Category("出力")]
        [DisplayName("クラス名(完全修飾名)")]
        [Description("クラスファイルを完全修飾名で出力します。")]
        [Browsable(true)]
        [ReadOnly(false)]
        public bool OutputFullClass
        {
            get { return m_OutputFullClass; }
            set { m_OutputFullClass = value; }
        }

        [Category("出力")]
        [DisplayName("すべてのImport")]
        [Description("すべてのImportされるパッケージ名を出力します。")]
        [Browsable(true)]
        [ReadOnly(false)]
        public bool OutputFullImport
        {
            get { return m_OutputFullImport; }
            set { m_OutputFullImport = value; }
        }

        /// <summary>
        /// On by default. This single bool is the only state behind the UTF8 choice, so there is no
        /// third encoding option.
        /// </summary>
        [Category("出力")]
        [DisplayName("UTF8")]
        [Description("プログラム内で利用される文字列をUTF8で出力します。")]
        [Browsable(true)]
        [ReadOnly(false)]
        public bool OutputUtf8Ansi
        {
            get { return m_OutputUtf8Ansi; }
            set { m_OutputUtf8Ansi = value; }
        }

        /// <summary>
        /// Off by default, as is AddInfoCompilerVer. The two share the AddInfo prefix but appear
        /// under different grid categories.
        /// </summary>
        [Category("出力")]
        [DisplayName("オペコード")]
        [Description("オペコードを出力します。")]
        [Browsable(true)]
        [ReadOnly(false)]
        public bool AddInfoByteOpecode
        {
            get { return m_AddInfoByteOpecode; }
            set { m_AddInfoByteOpecode = value; }
        }

        /// <summary>
        /// On by default. It and AnaStmtPatternMatch are independent bools, and nothing here turns
        /// one off when the other changes.
        /// </summary>
        [Category("解析")]
        [DisplayName("Synthetic属性の解析")]
        [Description("コンパイラの作成した情報を解析します。")]
        [Browsable(true)]
        [ReadOnly(false)]
        public bool AnaSynthetic
        {
            get { return m_AnaSynthetic; }
            set { m_AnaSynthetic = value; }
        }

        [Category("解析")]
        [DisplayName("Synthetic属性の構文解析")]
        [Description("コンパイラの変更した情報を構文解析を行い出力します。")]
        [Browsable(true)]
        [ReadOnly(false)]
        public bool AnaStmtPatternMatch
        {
            get { return m_AnaStmtPatternMatch; }
            set { m_AnaStmtPatternMatch = value; }
        }

        /// <summary>
        /// Listed under the 解析 category even though it carries the Attr prefix. The 属性 category
        /// holds only the next three switches.
        /// </summary>
        [Category("解析")]
        [DisplayName("InnerClass属性の解析")]
        [Description("InnerClassの解析を行います。")]
        [Browsable(true)]
        [ReadOnly(false)]
        public bool AttrInnerClass
        {
            get { return m_AttrInnerClass; }
            set { m_AttrInnerClass = value; }
        }

        [Category("属性")]
        [DisplayName("Signature属性")]
        [Description("Signature属性を出力します。")]
        [Browsable(true)]
        [ReadOnly(false)]
        public bool AttrSignature
        {
            get { return m_AttrSignature; }
            set { m_AttrSignature = value; }
        }

        [Category("属性")]
        [DisplayName("Annotation属性")]
        [Description("Annotation属性を出力します。")]
        [Browsable(true)]
        [ReadOnly(false)]
        public bool AttrAnnotations
        {
            get { return m_AttrAnnotations; }
            set { m_AttrAnnotations = value; }
        }

        [Category("属性")]
        [DisplayName("不明な属性")]
        [Description("JavaSeedで非対応の属性がある場合、属性情報を出力します。")]
        [Browsable(true)]
        [ReadOnly(false)]
        public bool AttrUnknown
        {
            get { return m_AttrUnknown; }
            set { m_AttrUnknown = value; }
        }

        /// <summary>
        /// Grouped under 解析 in the grid despite its Output prefix. It is on by default.
        /// </summary>
        [Category("解析")]
        [DisplayName("名前の変更")]
        [Description("クラス名、メソッド名、フィールド名をコンパイル可能な名前に変更します。")]
        [Browsable(true)]
        [ReadOnly(false)]
        public bool OutputRenameOn
        {
            get { return m_OutputRenameOn; }
            set { m_OutputRenameOn = value; }
        }

        /// <summary>
        /// Shares the デバッグ情報 category with AddInfoCompilerVer. This one is on by default.
        /// </summary>
        [Category("デバッグ情報")]
        [DisplayName("ローカル変数")]
        [Description("ローカル変数（デバッグ情報）がある場合、デバッグ情報を利用してデコンパイルを行います。")]
        [Browsable(true)]
        [ReadOnly(false)]
        public bool DebugLocalVariable
        {
            get { return m_DebugLocalVariable; }
            set { m_DebugLocalVariable = value; }
        }

        /// <summary>
        /// The only switch in its category that is off by default.
        /// </summary>
        [Category("デバッグ情報")]
        [DisplayName("コンパイラバージョン")]
        [Description("classファイルを作成したコンパイラのバージョン情報を出力します。")]
        [Browsable(true)]
        [ReadOnly(false)]
        public bool AddInfoCompilerVer
        {
            get { return m_AddInfoCompilerVer; }
            set { m_AddInfoCompilerVer = value; }
        }
    }
}
