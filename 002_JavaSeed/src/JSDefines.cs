/*
 * Gathers in one place the names and text the application uses: XML element and attribute names
 * for its settings file, dialog captions, file filters, menu labels, license texts, message
 * templates and file extensions. It also has one helper that builds the temporary folder path. The
 * const members are fixed at compile time and copied into every caller. The public static fields
 * are ordinary writable fields, so any code that assigns one changes what later readers see. The
 * class is internal and holds no instance state.
 */
using System;

namespace JavaSeed
{
    class JSDefines
    {
        /// <summary>
        /// Declared const like the XML names that follow, so it can serve in switch cases and
        /// attribute arguments, which static fields cannot.
        /// </summary>
        public const string FORM_NAME_MAINFORM = "JSMainForm";

        // デフォルトのXMLバージョン番号
        public const String XML_DEC_JS_VERSION = "1.0";
        // デフォルトのXMLエンコード
        public const String XML_DEC_JS_ENCODING = "utf-8";
        // デフォルトのXML宣言
        public const String XML_DEC_JS_STANDALONE = null;
        // ルートエレメント
        public const String XML_NAME_JS_ROOT = "configuration";
        // アプリケーションエレメント名
        public const String XML_NAME_JS_APPLICATION = "appsettings";

        // フォームの定義エレメント
        public const String XML_NAME_JS_FORMS = "Forms";
        /// <summary>
        /// Singular counterpart of the Forms element name. XML names are case-sensitive, and the
        /// two differ only by the trailing s.
        /// </summary>
        public const String XML_NAME_JS_FORM = "Form";

        public const String XML_NAME_JS_DECOMPILERS = "decompilers";
        public const String XML_NAME_JS_DECOMPILER = "decompiler";

        /// <summary>
        /// General attribute key used for a name.
        /// </summary>
        public const String XML_ATTR_NAME_NAME = "name";
        // フォーム矩形を定義する属性
        public const String XML_ATTR_NAME_BOUNDS = "bounds";
        // フォーム幅を定義する属性
        public const String XML_ATTR_NAME_WIDTH = "width";
        // フォーム高さを定義する属性
        public const String XML_ATTR_NAME_HEIGHT = "height";

        public const String XML_ATTR_NAME_WINDOW_STATES = "window_state";
        public const String XML_ATTR_NAME_OUTPUT_FULLY_QUALIFIED_CLASSNAME = "output_fully_qualified_classname";
        public const String XML_ATTR_NAME_OUTPUT_IMPORTS = "output_imports";
        public const String XML_ATTR_NAME_OUTPUT_UTF8 = "output_utf8";
        public const String XML_ATTR_NAME_OUTPUT_OPECODE = "output_opecode";
        public const String XML_ATTR_NAME_ANALYZE_SYNTHETIC = "analyze_synthetic";
        public const String XML_ATTR_NAME_ANALYZE_PARSER = "analyze_parser";
        public const String XML_ATTR_NAME_ANALYZE_INNERCLASS = "analyze_innerclass";
        public const String XML_ATTR_NAME_ANALYZE_RENAME = "analyze_rename";
        /// <summary>
        /// The key text is spelled exactly as written here, and changing the literal changes the
        /// attribute name itself.
        /// </summary>
        public const String XML_ATTR_NAME_ATTRIBUTE_UNKNOWN = "attribute_unkown";
        public const String XML_ATTR_NAME_ATTRIBUTE_SIGNATURE = "attribute_signature";
        public const String XML_ATTR_NAME_ATTRIBUTE_ANNOTATIONS = "attribute_annotations";
        public const String XML_ATTR_NAME_DEBUG_COMPILER_VERSION = "debug_compiler_version";
        public const String XML_ATTR_NAME_DEBUG_LOCAL_VARIABLE = "debug_local_variable";

        /// <summary>
        /// Element name for editor settings; the keys with the EDITOR prefix below are attribute
        /// names.
        /// </summary>
        public const String XML_NAME_JS_EDITOR = "editor";
        public const String XML_ATTR_NAME_EDITOR_SHOW_SAPCE = "show_space";
        public const String XML_ATTR_NAME_EDITOR_SHOW_TAB = "show_tab";
        public const String XML_ATTR_NAME_EDITOR_SHOW_LINE_NUMBER = "show_line_number";
        public const String XML_ATTR_NAME_EDITOR_SHOW_NEW_LINE = "show_new_line";
        public const String XML_ATTR_NAME_EDITOR_SHOW_HRULER = "show_hruler";
        public const String XML_ATTR_NAME_EDITOR_SHOW_INVALID_LINES = "show_invalid_lines";
        public const String XML_ATTR_NAME_EDITOR_TAB_NUMBER = "tab_number";
        public const String XML_ATTR_NAME_EDITOR_SHOW_FONT = "font";

        /// <summary>
        /// With no explicit values, OK is 0, NO 1, Cancel 2 and Error 3, so default(JSFileResults)
        /// is OK.
        /// </summary>
        public enum JSFileResults
        {
            OK,
            NO,
            Cancel,
            Error,
        }

        /// <summary>
        /// These match the text bool.ToString() produces and bool.Parse accepts, so a bool can be
        /// written and read back through them unchanged.
        /// </summary>
        public const String XML_ATTR_VALUE_TRUE = "True";
        public const String XML_ATTR_VALUE_FALSE = "False";

        /// <summary>
        /// Four library file names, the same strings as the LICENSE_NAME_* fields apart from the
        /// executable. The array is a writable static, so any caller can replace its elements.
        /// </summary>
        public static String[] IDS_DLLS = new String[] { "Java.Seed.dll", 
                                                          "Ionic.Zip.dll", 
                                                          "WeifenLuo.WinFormsUI.Docking.dll", 
                                                          "ICSharpCode.TextEditor.dll" };
        
        // ライセンス情報画面を構成するための文字列
        public static String LICENSE_NAME = "著作権";
        /// <summary>
        /// Row names for the license screen; each pairs with the LICENSE_DETAIL_* field that has
        /// the same suffix.
        /// </summary>
        public static String LICENSE_NAME_IONICZIP = "Ionic.Zip.dll";
        public static String LICENSE_NAME_WEIFENLUO_WINFORMSUI_DOCKING = "WeifenLuo.WinFormsUI.Docking.dll";
        public static String LICENSE_NAME_ICSHARPCODE_TEXTEDITOR = "ICSharpCode.TextEditor.dll";
        public static String LICENSE_NAME_JAVA_SEED = "Java.Seed.dll";
        public static String LICENSE_NAME_JAVA_SEED_GUI = "JavaSeed.exe";

        /// <summary>
        /// Column heading for the software name on the license screen.
        /// </summary>
        public static String LICENSE_COLUMN_SOFT_NAME = "ソフトウェア名";

        public static String LICENSE_DETAIL_IONICZIP =
                        "Version: 1.8.4.28" + Environment.NewLine
                        + "Copyright (c) 2007 - 2009 Sample Zip Author " + Environment.NewLine
                        + Environment.NewLine
                        + "URL: " + Environment.NewLine + " http://dotnetzip.codeplex.com/";

        public static String LICENSE_DETAIL_WEIFENLUO_WINFORMSUI_DOCKING =
                        "Version: 2.3.1.0" + Environment.NewLine
                        + "Copyright (c) 2007 Sample Dock Author " + Environment.NewLine
                        + Environment.NewLine
                        + "URL: " + Environment.NewLine + " http://sourceforge.net/projects/dockpanelsuite/";

        /// <summary>
        /// Same layout as the other details, with one extra blank line and an entry naming where
        /// the source archive lies inside the unpacked folder.
        /// </summary>
        public static String LICENSE_DETAIL_ICSHARPCODE_TEXTEDITOR =
                        "Version: 3.1.0.4977" + Environment.NewLine
                        + "Copyright (C) 2000-2009 ic#code" + Environment.NewLine
                        + Environment.NewLine
                        + "URL: " + Environment.NewLine + " http://www.icsharpcode.net/OpenSource/SD/Default.aspx" + Environment.NewLine
                        + Environment.NewLine
                        + "ソースファイルの頒布: " + Environment.NewLine + " JavaSeedを解凍したフォルダ内のsrc/ICSharpCode.TextEditor.zip";

        public static String LICENSE_DETAIL_JAVA_SEED =
                        "Version: 0.2.0.0" + Environment.NewLine
                        + "Copyright (c) 2007 - 2009 Example Author " + Environment.NewLine
                        + Environment.NewLine
                        + "mail: " + Environment.NewLine + " mailto:author@mail.example";

        public static String LICENSE_DETAIL_JAVA_SEED_GUI =
                        "Version: 0.3.0.0" + Environment.NewLine
                        + "Copyright (c) 2007 - 2009 Example Author " + Environment.NewLine
                        + Environment.NewLine
                        + "mail: " + Environment.NewLine + " mailto:author@mail.example";


        /// <summary>
        /// Application name; it is also the middle folder in the path GetTemporaryDirectory
        /// returns.
        /// </summary>
        public static string NAME_APP = "JavaSeed";

        public static string FILE_NAME_JAVASEED_HELP = "JavaSeed.chm";

        public static string NAME_NEW_DOCUMENT = "Document";

        /// <summary>
        /// Configuration file names, given without any directory part.
        /// </summary>
        public static string IDS_INI_JAVASEED = "JavaSeed.config";
        public static string IDS_INI_DOCKCONTEXT = "DockPanel.config";

        /// <summary>
        /// Begins with a backslash, so Path.Combine would treat it as rooted and return it alone.
        /// Plain concatenation keeps the leading separator.
        /// </summary>
        public static string DIRECTORY_HIGHTLIGHT_LANGUAGE = @"\language";
        public static string IDS_HIGHLIGHT_LANGUAGE_JAVA = "JAVA";
        public static string IDS_HIGHLIGHT_LANGUAGE_XML = "XML";

        // 拡張子名
        public static string EXT_NAME_CLASS = ".class";
        /// <summary>
        /// Each extension carries its leading dot, the form Path.GetExtension returns.
        /// </summary>
        public static string EXT_NAME_JAVA = ".java";
        public static string EXT_NAME_XML = ".xml";
        public static string EXT_NAME_ZIP = ".zip";
        public static string EXT_NAME_JAR = ".jar";

        // /////////////////////////////////////////////////////
        // ファイル名、ディレクトリ等を定義
        // /////////////////////////////////////////////////////
        public static string DIRECTORY_NAME_TEMPORARY = "tmp";

        // /////////////////////////////////////////////////////
        // ファイルをダイアログで開く場合、ファイルのフィルターを設定
        // /////////////////////////////////////////////////////
        public static string FILTER_FILEDLG_SAVE_AS = "すべてのファイル|*.*";
        /// <summary>
        /// WinForms filter made of description|pattern pairs. With three pairs, FilterIndex 1 is
        /// class files, 2 is jar and zip (two patterns joined by a semicolon), and 3 is all files.
        /// </summary>
        public static string FILTER_FILEDLG_CLASS = "class ファイル(*.class)|*.class|jar ファイル(*.jar,*.zip)|*.jar;*.zip|すべてのファイル|*.*";
        public static string FILTER_FILEDLG_ZIP = "圧縮ファイル(*.jar,*.zip)|*.jar;*.zip";

        // /////////////////////////////////////////////////////
        // ダイアログのキャプションを設定
        // /////////////////////////////////////////////////////
        public static string CAPTION_CONFIRM = "確認";
        public static string CAPTION_ERROR = "エラー";

        // /////////////////////////////////////////////////////
        // ファイルをダイアログで開く場合、ダイアログのキャプションを設定
        // /////////////////////////////////////////////////////
        public static string TITLE_FILEDLG_SAVE_AS = "名前を付けて保存";
        public static string TITLE_FILEDLG_OPEN = "開く";

        // /////////////////////////////////////////////////////
        // 確認ダイアログに表示する文字列を定義
        // /////////////////////////////////////////////////////
        public static string MSG_COFIRM_FILE_SAVE = "変更を保存しますか.";

        // /////////////////////////////////////////////////////
        // 起動エラーダイアログに表示する文字列を定義
        // /////////////////////////////////////////////////////
        public static string MSG_ERROR_EXECUTABLE_START = "起動に失敗しました。";

        /// <summary>
        /// In a WinForms menu the character after &amp; becomes the access key, for example T in
        /// the cut label.
        /// </summary>
        public static string IDS_CONTEXT_MENU_CUT = "切り取り(&T)";
        public static string IDS_CONTEXT_MENU_COPY = "コピー(&C)";
        public static string IDS_CONTEXT_MENU_PASTE = "貼り付け(&P)";
        public static string IDS_CONTEXT_MENU_DELETE = "削除(&D)";
        public static string IDS_CONTEXT_MENU_OPEN = "開く(&O)";
        public static string IDS_CONTEXT_MENU_EXTENSION = "解凍(&E)";
        public static string IDS_CONTEXT_MENU_EXPAND_ALL = "すべて開く(&O)";
        public static string IDS_CONTEXT_MENU_COLLAPSE_ALL = "すべて閉じる(&C)";

        /// <summary>
        /// Prefix text that ends with a space, so a name can be appended directly.
        /// </summary>
        public static string IDS_OUTPUT_FILE_PREFIX = "Decompiled: ";

        /// <summary>
        /// デコンパイラヘッダーに付与するコメント
        /// </summary>
        public static string IDS_DECOMPILER_HEADER_NAME = "// Decompiled by Java.Seed";
        /// <summary>
        /// Comment-style prefix whose padding and trailing space sit before the path that follows
        /// it.
        /// </summary>
        public static string IDS_DECOMPILER_PATH_NAME = "// File Path  : ";

        /// <summary>
        /// ツリーの要素キャプション
        /// </summary>
        public static string NAME_JAVASEED = "JavaSeed";

        /// <summary>
        /// ツリーの要素キャプション
        /// </summary>
        public static string IDS_DECOMPILER = "デコンパイル";

        /// <summary>
        /// ツリーの要素キャプション
        /// </summary>
        public static string IDS_ENVIRONMENT = "環境";

        /// <summary>
        /// ツリーの要素キャプション(java)
        /// </summary>
        public static string IDS_DECOMPILER_JAVA = "Java";
        /// <summary>
        /// ツリーの要素キャプション
        /// </summary>
        public static string IDS_ENVIRONMENT_TEXTEDITOR = "エディタ";

        public static string IDS_FIND_REPLACE_NOT_FOUND_TEXT = "次の検索文字列は見つかりませんでした。";

        /// <summary>
        /// {0} is a composite-format slot to fill with string.Format.
        /// </summary>
        public static string IDS_FIND_REPLACE_ALL_REPLACE = "{0}のアイテムを置換しました。";

        public static string IDS_FIND_REPLACE_ALL_FIND = "{0}のアイテムを検索しました。";

        // Javaの予約語、区切り文字定義
        public static string IDS_JAVA_DELIMITERS = "\r\\*+?|{[()^$.#\n\t .,<>'\";:=-!%}~/]";

        public static string IDS_FILE_IS = "File=";
        /// <summary>
        /// Two composite-format slots, {0} and {1}, filled in order by string.Format.
        /// </summary>
        public static string IDS_LINE_NUMBER = "行番号( {0} - {1} )";
        public static string IDS_FIND_FOLDER = "検索するフォルダ";
        public static string IDS_FIND_ZIP = "検索する圧縮ファイル";
        public static string IDS_FIND_DIRECTORY = "検索するフォルダの指定";
        public static string IDS_FIND_PLACE = "検索場所: ";
        public static string IDS_FIND_STRING = "検索文字列: ";
        public static string IDS_FIND_MATCH_LINE = "一致した行: ";

        /// <summary>
        /// Message prefix that ends with a space, ready for a file name to be appended.
        /// </summary>
        public static string IDS_ERR_CANNOT_OPEN_FILE = "error: can't open ";


        // コントロールの名前
        public static string XML_NAME_CONTROL_CHECKBOX = "CheckBox";
        /// <summary>
        /// Control and property name strings kept alongside the CheckBox entry for XML element
        /// names.
        /// </summary>
        public static string XML_NAME_CONTROL_COMBOBOX = "ComboBox";
        public static string XML_NAME_CONTROL_CHECKED = "Checked";
        public static string XML_NAME_CONTROL_ITEM = "Item";
        public static string XML_NAME_CONTROL_TEXT = "Text";
        public static string XML_NAME_CONTROL_CONTROLS = "Controls";

        /// <summary>
        /// Wildcard pattern that matches any file name in directory searches.
        /// </summary>
        public static string WILDCARD_ALL_FILE = "*.*";

        /// <summary>
        /// Single-character separators kept as strings.
        /// </summary>
        public static string IDS_COMMA = ",";
        public static string IDS_SLASH = "/";

        /// <summary>
        /// Nests NAME_APP and then DIRECTORY_NAME_TEMPORARY under the user temp path; for example,
        /// a temp path of C:\Temp\ gives C:\Temp\JavaSeed\tmp. It only builds the string and
        /// neither checks for nor creates the folder. Because both names are writable statics, the
        /// result follows their current values.
        /// </summary>
        public static string GetTemporaryDirectory()
        {
            return System.IO.Path.Combine(System.IO.Path.Combine(
                        System.IO.Path.GetTempPath(), NAME_APP), DIRECTORY_NAME_TEMPORARY);
        }
    }
}
