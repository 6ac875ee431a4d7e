using System;
using System.IO;
using TorvaDor.Java.Decompiler;
using TorvaDor.Java.IO;
using TorvaDor.Java.Collections;
using TorvaDor.Collections;

namespace JavaSeed.Decompiler
{
	class JavaDecompiler
	{
		string                 m_textProgram = String.Empty;
		string                 m_textError   = String.Empty;

		JavaDecompilerOption   m_option      = new JavaDecompilerOption();

		public string TextProgram
		{
			get 
			{
				return m_textProgram;
			}
		}

		public string TextError
		{
			get 
			{
				return m_textError;
			}
		}

		public JavaDecompilerOption Option
		{
			get 
			{ 
				return m_option; 
			}
			set 
			{
				m_option = value; 

				//  出力クラス名(前置型, FQCN)
				TorvaDor.Java.Decompiler.CJavaDecompilerOption.OutClassName = m_option.OutputFullClass ? 1 : 0;
		
				//  出力クラスのインポート文
				if (m_option.OutputFullImport) 
				{
					TorvaDor.Java.Decompiler.CJavaDecompilerOption.OutImport	= 1;
				}
				else
				{
					TorvaDor.Java.Decompiler.CJavaDecompilerOption.OutImport	= 0;
				}

				// utf-8
				if (m_option.OutputUtf8Ansi) 
				{
					TorvaDor.Java.DisAssembler.CJavaDisAssemblerOption.Utf8Output = 0;
				}
				else
				{
					TorvaDor.Java.DisAssembler.CJavaDisAssemblerOption.Utf8Output = 1;
				}

				if (m_option.AnaSynthetic)
				{
					TorvaDor.Java.Decompiler.CJavaDecompilerOption.UsingAnalysis |= 1;
				}
				else
				{
					TorvaDor.Java.Decompiler.CJavaDecompilerOption.UsingAnalysis &= ~1;
				}

				if (m_option.AnaStmtPatternMatch)
				{
					TorvaDor.Java.Decompiler.CJavaDecompilerOption.UsingAnalysis |= 4;
				}
				else
				{
					TorvaDor.Java.Decompiler.CJavaDecompilerOption.UsingAnalysis &= ~4;
				}

				//  見つかったattribute情報の出力
				if (m_option.AttrInnerClass)
				{
					TorvaDor.Java.Decompiler.CJavaDecompilerOption.UsingAttributes |= 16;
				}
				else
				{
					TorvaDor.Java.Decompiler.CJavaDecompilerOption.UsingAttributes &= ~16;
				}

				if (m_option.AttrSignature)
				{
					TorvaDor.Java.Decompiler.CJavaDecompilerOption.UsingAttributes |= 128;
				}
				else
				{
					TorvaDor.Java.Decompiler.CJavaDecompilerOption.UsingAttributes &= ~128;
				}

				if (m_option.AttrAnnotations)
				{
					TorvaDor.Java.Decompiler.CJavaDecompilerOption.UsingAttributes |= 64;
				}
				else
				{
					TorvaDor.Java.Decompiler.CJavaDecompilerOption.UsingAttributes &= ~64;
				}

				//  LocalVariableTable属性を使用して局所変数名決定
				if (m_option.DebugLocalVariable)
				{
					TorvaDor.Java.Decompiler.CJavaDecompilerOption.UsingAttributes |= 2;
				}
				else
				{
					TorvaDor.Java.Decompiler.CJavaDecompilerOption.UsingAttributes &= ~2;
				}

				if (m_option.AddInfoCompilerVer) {
					TorvaDor.Java.Decompiler.CJavaDecompilerOption.HeaderInfo |= 1;
				}
				else
				{
					TorvaDor.Java.Decompiler.CJavaDecompilerOption.HeaderInfo &= ~1;
				}

				//  未定義属性を表示します
				if (m_option.AttrUnknown)
				{
					TorvaDor.Java.Decompiler.CJavaDecompilerOption.HeaderInfo |= 2;
				}
				else
				{
					TorvaDor.Java.Decompiler.CJavaDecompilerOption.HeaderInfo &= ~2;
				}

				//  コードパーツにバイトコード情報を付加
				if (m_option.AddInfoByteOpecode)
				{
					TorvaDor.Java.Decompiler.CJavaDecompilerOption.ByteInfo |= 2;
				}
				else
				{
					TorvaDor.Java.Decompiler.CJavaDecompilerOption.ByteInfo &= ~2;
				}

				//  リネーム
				if (m_option.OutputRenameOn)
				{
					TorvaDor.Java.Decompiler.CJavaDecompilerOption.OutFieldName  = 1;
					TorvaDor.Java.Decompiler.CJavaDecompilerOption.OutMethodName = 1;
				}
				else
				{
					TorvaDor.Java.Decompiler.CJavaDecompilerOption.OutFieldName  = 0;
					TorvaDor.Java.Decompiler.CJavaDecompilerOption.OutMethodName = 0;
				}
			}
		}

		public int Decompile(string pFilePath)
		{
			//  逆アセンブルする対象のクラスファイルをセットする
			//  (クラスファイルがなければ作成する)
			CJavaDecompiler decompiler  = new CJavaDecompiler(pFilePath);
			//  クラスファイルを逆アセンブルするには、クラスファイルと、ShortFormClassと、 LongFormClass のハッシュテーブルが必要です。
			//  ハッシュテーブルの準備
			//  クラスシンボルを管理するテーブル
			CSymboltable symboltable   = new CSymboltable();
			//  Shortフォームクラスを管理するテーブル
			CSimpleHashtable shortFormClass = new CSimpleHashtable();

			CJavaStringWriter	writer		= new CJavaStringWriter();
			CJavaStringWriter	errorWriter	= new CJavaStringWriter();
			// The redirect is process-wide, so error output from other threads during the call
			// lands in TextError as well. The saved writer is restored once the work is done.
			TextWriter			saveErrOut	= Console.Error;

			//  標準エラー出力
			Console.SetError(errorWriter);
			// The symbol table uses processed names only when renaming is on; with a null Option
			// neither branch runs and the table keeps its default.
			if (m_option != null)
			{
				if (m_option.OutputRenameOn)
				{
					symboltable.UsingProcessedName = true;
				}
				else
				{
					symboltable.UsingProcessedName = false;
				}
			}
			try
			{
				//  逆アセンブルする
				decompiler.decompile(symboltable, shortFormClass);
				//  出力文字列を取得する
				decompiler.emit(writer);
			}
			catch (Exception)
			{
				//	例外
				CJavaDecompilerException exException = new CJavaDecompilerException(7000, JSDefines.IDS_FILE_IS + pFilePath);

				Console.Error.WriteLine(exException.Message);
			}
			//  標準エラー出力
			Console.SetError(saveErrOut);
			m_textProgram   = writer.toString();
			m_textError     = errorWriter.toString();

			return 0;
		}
	}
}
