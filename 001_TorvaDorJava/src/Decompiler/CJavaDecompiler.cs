namespace TorvaDor.Java.Decompiler {
using System;
using System.Collections;
using System.IO;
using TorvaDor.Java.Collections;
using TorvaDor.Java.IO;
using TorvaDor.Collections;
using TorvaDor.Java.Decompiler.ClassFile;
using TorvaDor.Java.Decompiler.Semantic.Analysis;
using TorvaDor.Java.Decompiler.Type;

    /**
     * 改めて作りなおされたJADA Decompiler
     * @since       JADA 0.1.0
     */
    public class CJavaDecompiler {
        public CJavaDecompiler(string filepath) {
            _filepath          = filepath ;
            _classfile         = null ;
            new CMethodDecompiler(); // 初期化のためカラのインスタンス生成
            _mth_decompiler    = null ;
            _synthetic_sig_analyzer = null ;
            _synthetic_analyzer     = null ;
            _pattern_match_analyzer = null ;
            _type_analyzer          = null ;
        }

        /* プロパティ */
        /** 逆コンパイルするファイルのフルパス */
        public virtual string FilePath {
            get {
                return _filepath;
            }
        }

        /** 逆コンパイル済みのクラスファイル */
        public virtual CJadaClassFile ClassFile {
            get {
                return _classfile;
            }
        }

        /* 逆コンパイル関係メソッド */
        /**
         * 逆コンパイル
         * @param CSymboltable 逆コンパイルする過程で集めた情報を格納する記号表（逆コンパイルする時点で空）
         * @param CSimpleHashtable 読んでいるjarファイルに含まれるクラスファイルの情報を格納する記号表（nullの場合にはjarを読まない）
         */
        public void decompile(CSymboltable symbol_tbl, CSimpleHashtable library) {
            string current_filepath = _filepath;
            try {
                CJavaDecompilerOption.dumpVerbose("During reading of a class file." + System.Console.Out.NewLine
                                                  + "file=\""+current_filepath+"\"");
                // The folder part of the path with a backslash appended, which is handed to the
                // synthetic analysis; for dir\A.class this gives dir\.
                string  directory = new FileInfo( current_filepath ).DirectoryName+"\\";
                CJadaClassFile class_file = new CJadaClassFile( symbol_tbl, library );
                // Stored before readBytes so that, if reading fails, emit still finds the class
                // file and can print its Error.
                _classfile = class_file ;
                class_file.readBytes( current_filepath ) ;

                // A non-zero Status skips every pass, so the methods get no block statements and
                // emit reports the error instead of source.
                if (_classfile.Status == 0) {
                    CJavaDecompilerOption.dumpVerbose("During decompiling of a ClassFile");
                    // Order matters: this pass fills each method's BlockStatement, which the
                    // synthetic analysis then searches for assignments and constructor calls. Each
                    // analysis catches and reports its own failure, so one failing does not stop
                    // the next.
                    decompile      (_classfile);
                    analyzeSynthetic(_classfile,directory);
                    analyzePatternMatch(_classfile);
                    analyzeType      (_classfile);
                }
            } catch(NullReferenceException nr) {
                CJavaDecompilerException decompiler_exc;
                if (current_filepath!=null) {
                    decompiler_exc = new CJavaDecompilerException(7000 , string.Format("file={0}",current_filepath));
                } else {
                    decompiler_exc = new CJavaDecompilerException(7000);
                }
                CJadaDebugger.WriteLine( nr );

                throw decompiler_exc;
            }	catch(StackOverflowException  so) {
                CJavaDecompilerException decompiler_exc;
                if (current_filepath!=null) {
                    decompiler_exc = new CJavaDecompilerException(7000 , string.Format("file={0}",current_filepath));
                } else {
                    decompiler_exc = new CJavaDecompilerException(7000);
                }
                CJadaDebugger.WriteLine( so );

                throw decompiler_exc;
            } catch(System.Exception e) {
                CJavaDecompilerException decompiler_exc;
                if (current_filepath!=null) {
                   decompiler_exc = new CJavaDecompilerException(7000 , string.Format("file={0}",current_filepath));
                } else {
                    decompiler_exc = new CJavaDecompilerException(7000);
                }
                CJadaDebugger.WriteLine( e );

                throw decompiler_exc;
            }
        }
        /**
         * 中身の情報を逆コンパイル
         * @param CJadaClassFile クラスファイル
         */
        public void decompile(CJadaClassFile classfile) {
            foreach (object obj in classfile.InnerClassFile) {
                try {
                    decompile(  (obj as CJadaClassFile)  );
                } catch (System.NullReferenceException ex) {
                    CJavaDecompilerException cje =
                        new  CJavaDecompilerException(7002);
                    System.Console.Error.WriteLine(cje.Message );
                    CJadaDebugger.WriteLine( ex );
                }
            }
            if (classfile.Status == 0) {
                decompileMethod(classfile);
            }
        }

        /**
         * メソッドを抽象構文木に変換する。
         */
        public void decompileMethod(CJadaClassFile classfile) {
            // A Method that is not a CJadaMethod gives null here, and the class gets no method
            // bodies.
            CJadaMethod method = classfile.Method as CJadaMethod;
            if (method != null) {
                ArrayList           ary           ;
	            CJadaConstantPool   constant_pool = classfile.ConstantPool as CJadaConstantPool;
			    IEnumerator         iterator      = method.Methods.GetEnumerator();
	            _mth_decompiler = new CMethodDecompiler();
	            _mth_decompiler.set_ConstantPool(constant_pool);
	            // The MoveNext before the do loop keeps an empty method list from reaching the
	            // body.
	            if(iterator.MoveNext() == true){
		            do {
		                CJadaMethodInfo mthinfo = (iterator.Current as CJadaMethodInfo);
                        // With the verbose bit set, each method is announced on standard error as
                        // its type, class/name and then its argument type names, each followed by
                        // a space, inside parentheses.
                        if (CJavaDecompilerOption.behaviorOf((int)CJavaDecompilerOption.BitKinds.eBehaviorVerbose) != 0) {
                            CJadaInvokeReference reference = mthinfo.Reference as CJadaInvokeReference;
                            System.Console.Error.Write("Decompiling: "
                              + reference.toStringOfType(0)
                              + " "
                              + reference.toStringOfClass(1)
                              + "/"
                              + reference.toStringOfName(1));
                            System.Console.Error.Write("(");
	                        ary = reference.Arguments ;
	                        for(int i = 0 ; i < ary.Count ; i ++){
		                        CType type = ary[i] as CType;
		                        System.Console.Error.Write(reference.Symboltable.getClassName(
			                        type.getRealType(), 1)+" ");
	                        }
                            System.Console.Error.WriteLine(")");
                        }
		                mthinfo.BlockStatement = _mth_decompiler.decompile(mthinfo);
		            } while(iterator.MoveNext() == true);
	            }
	            _mth_decompiler = null ;
            }
        }

	    /**
	     * シンセティック解析
	     */
	    public void analyzeSynthetic(CJadaClassFile classfile , string directory) {
            try {
                // Runs only when the synthetic-analysis option bit is set. The signature pass
                // flags arguments and classes first, then CSyntheticAnalysis runs with the class
                // file's folder.
                if (CJavaDecompilerOption.usingAnalysisOf((int)CJavaDecompilerOption.BitKinds.eUsingAnaSynthetic) != 0) {
                    CJavaDecompilerOption.dumpVerbose("During analysis of a Synthetic attribute");
                    new CSyntheticSignature().analyze( classfile );
                    CSyntheticAnalysis _syn_analyzer = new CSyntheticAnalysis();
		            _syn_analyzer.directory = directory ;
                    _syn_analyzer.analyze( classfile );
                }
            } catch(System.Exception e) {
                // A failure is written to the debugger and reported as error 8000 on standard
                // error without being rethrown, so the pattern-match and type analyses still run.
                CJadaDebugger.WriteLine( e );
		        CSemanticAnalysisException semantic_exc ;
                    semantic_exc = new CSemanticAnalysisException (8000,"シンセティック解析に失敗しました");
                System.Console.Error.WriteLine ( semantic_exc.Message );
            }
	    }

	    /**
	     * パターンマッチ解析
	     */
	    public void analyzePatternMatch(CJadaClassFile classfile) {
            try {
                // Runs only when the pattern-analysis option bit is set; a failure is reported as
                // in analyzeSynthetic and is not rethrown.
                if (CJavaDecompilerOption.usingAnalysisOf((int)CJavaDecompilerOption.BitKinds.eUsingAnaPattern) != 0) {
                    CJavaDecompilerOption.dumpVerbose("During pattern matching analysis");
                    new CPatternMatching().analyze( classfile );
                }
            } catch(System.Exception e) {
                CJadaDebugger.WriteLine( e );
		        CSemanticAnalysisException semantic_exc ;
                    semantic_exc = new CSemanticAnalysisException (8000,"パターンマッチ解析に失敗しました");
                System.Console.Error.WriteLine ( semantic_exc.Message );
            }
	    }

	    /**
	     * 型解析
	     */
	    public void analyzeType(CJadaClassFile classfile) {
            // Unlike the two passes above, type analysis has no option check and runs whenever the
            // class file was read with Status 0.
            try {
                CJavaDecompilerOption.dumpVerbose("During analysis of a Type");
                new CTypeAnalysis().analyze( classfile );
            } catch(System.Exception e) {
                CJadaDebugger.WriteLine( e );
		        CSemanticAnalysisException semantic_exc ;
                    semantic_exc = new CSemanticAnalysisException (8000,"型解析に失敗しました");
                System.Console.Error.WriteLine ( semantic_exc.Message );
            }
	    }

	    /**
	     * 逆コンパイルした結果を Java のソースとして出力する
	     * （見出しのコメント、package 文、import 文、クラス本体の順）
	     * @param CJavaWriter 出力先
	     */
	    public void emit(CJavaWriter jw) {
            try {
                jw.WriteLine("// Decompiled by " + CJavaDecompilerOption.toStringOfInfo());
                jw.WriteLine("// File Path  : " + _filepath);
                jw.WriteLine("");
                // Source is written only for a class file read with Status 0; a null class file
                // leaves just the header.
                if (_classfile != null && _classfile.Status == 0) {
                    _classfile.emitPackage(jw);
                    // OutImport が 1 ならインポートされるパッケージ名（"import java.util.*;"）を出力し、0 なら出力しない
                    CJavaStringWriter imports = new CJavaStringWriter();
                    if (CJavaDecompilerOption.OutImport != 0) {
                        _classfile.emitImport(imports, true);
                    }
                    // Imports go into a separate buffer so that the blank line after them is
                    // written only when there was at least one import. With OutImport 0 the buffer
                    // stays empty, and both the imports and the blank line are skipped.
                    if (imports.toString().Length != 0) {
                        jw.Write(imports.toString());
                        jw.WriteLine("");
                    }
                    _classfile.emit(jw);
                } else if (_classfile != null && _classfile.Error != null) {
                    // 読めなかったクラスファイルは読込エラーを報告する
                    System.Console.Error.WriteLine( _classfile.Error.ErrorMessage );
                }
            } catch(System.Exception e) {
                // Errors while writing are reported as error 7000 with the file path and are not
                // rethrown, so output already sent to jw stays as it is.
                CJavaDecompilerException decompiler_exc;
                decompiler_exc = new CJavaDecompilerException(7000 , string.Format("file={0}",_filepath));
                System.Console.Error.WriteLine( decompiler_exc.Message );
                CJadaDebugger.WriteLine( e );
            }
	    }

	    /**
	     * 再利用する時に初期化を行う
	     * @param string 逆コンパイルするファイルのフルパス
	     */
	    public void init(string filepath) {
	        // Only the path and the class file are reset; option settings and the other fields are
	        // left as they are.
	        _filepath   = filepath ;
	        _classfile  = null;
	    }

        private string _filepath ;
        private CJadaClassFile _classfile ;
        private CMethodDecompiler _mth_decompiler ;
        private CSemanticAnalysis _synthetic_sig_analyzer ;
        private CSemanticAnalysis _synthetic_analyzer     ;
        private CSemanticAnalysis _pattern_match_analyzer ;
        private CSemanticAnalysis _type_analyzer          ;

    }
}
