namespace TorvaDor.Java.Decompiler.Semantic.Analysis {
using TorvaDor.Java;
using TorvaDor.Java.Decompiler.ClassFile;
using TorvaDor.Java.Decompiler.Node;
using TorvaDor.Java.Decompiler.Type;

    public class CSemanticAnalysis {
        public CSemanticAnalysis() {}
        /**
         * 初期化、解析、作業エリアのクリアを順に行う。
         */
        public virtual void analyze(CJadaClassFile class_file) {
            try {
                _init(class_file);
                _analyze(class_file);
            } finally {
                _wk_clear();
            }
        }

        /**
         * @param CJadaClassFile 整形されたクラスファイル
         */
        protected virtual void _init(CJadaClassFile class_file){}

        /**
         * 作業エリアをクリアする
         */
        protected virtual void _wk_clear(){}

        ////////////////////////////////////////////////////////////////

        /**
         * クラス解析、メソッド解析、フィールド解析を行う。
         * @param CJadaClassFile 整形されたクラスファイル
         */
        protected virtual void _analyze(CJadaClassFile class_file) {
            foreach (object obj in class_file.InnerClassFile) {
                try {
                    // An inner-class entry that is not a CJadaClassFile throws
                    // InvalidCastException, which is logged and skipped. Each inner class gets its
                    // own Status check before its hooks run.
                    _analyze(  ((CJadaClassFile)obj)  );
                } catch (System.InvalidCastException ex) {
                    CMethodDebugger.WriteLine( ex );
                }
            }

            if (class_file.Status == 0) {
                analyze_class(class_file);
                analyze_method(class_file);
                analyze_field(class_file);
            }
        }

        /**
         * 骨子クラスに対する解析を行う。
         * @param CJadaClassFile 整形されたクラスファイル
         */
        protected virtual void analyze_class(CJadaClassFile class_file) {}

        /**
         * 骨子メソッドに対する解析を行う。
         * @param CJadaClassFile 整形されたクラスファイル
         */
        protected virtual void analyze_method(CJadaClassFile class_file) {}

        /**
         * 骨子フィールドに対する解析を行う。
         * @param CJadaClassFile 整形されたクラスファイル
         */
        protected virtual void analyze_field(CJadaClassFile class_file) {}
    }

    /**
     * 解析中に発生する例外を表す。
     * @version 0.1.0
     * @since       0.1.0
     */
    public class CSemanticAnalysisException : CJavaException {
        public enum Errors {
                /** 不明なエラー */
                eUnknown  = 8000,
            }

        /// <summary>
        /// Indexed by error id minus 8000, so the single entry belongs to id 8000.
        /// </summary>
        protected static string[] ErrorMessages;

        /** このメソッドが構成されているクラスの名前 */
        public string	_classname ;
        /** このメソッドの名前 */
        public string _mthname ;

        static CSemanticAnalysisException() {
            ErrorMessages = new string[] {
                    "意味解析中に不明なエラーが発生しました",
                   };
        }

        /**
         * このクラスの新しいインスタンスを初期化します。
         * @param int 例外情報に付与するエラー識別子
         * @param string 例外情報に付与するメッセージ
         */
        public CSemanticAnalysisException(int err_id, string message) : base(err_id , message){}

        /**
         * このクラスの新しいインスタンスを初期化します。
         * @param int 例外情報に付与するエラー識別子
         */
        public CSemanticAnalysisException(int err_id) : base(err_id) {}

        /**
         * エラーメッセージを格納する。
         */
        public override string Message {
            get{
                System.Text.StringBuilder sb = new System.Text.StringBuilder();

                // An id of -1 leaves out the header line. Otherwise the id picks a table entry, so
                // 8000 gives index 0. An id with no entry throws IndexOutOfRangeException after
                // the first three appends. The header then keeps the base message but has no table
                // text and no newline.
                if (_error_id != -1) {
                    try {
                        sb.Append("error* ");
                        sb.Append(base.Message);
                        sb.Append(" ");
                        sb.Append(ErrorMessages[_error_id -8000]);
                        sb.Append(System.Console.Out.NewLine);
                    } catch (System.IndexOutOfRangeException){}
                }

                // The class and method lines appear only when those public fields were set by the
                // thrower; the base message always ends the text after ERROR.
                if (_classname != null) {
                    sb.Append("\tCLASS : "+_classname+System.Console.Out.NewLine);
                }

                if (_mthname != null) {
                    sb.Append("\tMETHOD: "+_mthname+System.Console.Out.NewLine);
                }

                // 実際のエラーメッセージ
                sb.Append("\tERROR : ");
                sb.Append(base.Message);

                return sb.ToString();
            }
        }
    }
}
