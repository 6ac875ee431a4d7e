using System;
using System.Text;

namespace TorvaDor.Java.Decompiler
{
/// <summary>
/// Jadaの全域例外クラス
/// </summary>
public class CJavaDecompilerException : CJavaException
{

#region enum  =========================================================
	public enum Errors
	{
		/// <summary>
		/// The members after eUnknown count up, to 7001 and 7002. The table index is the code minus
		/// 7000, so a new member needs its own table entry and a larger array.
		/// </summary>
		eUnknown         = 7000,
		eNotMakePackageDir,
		eUnknownInnerClass,
	}

	/// <summary>
	/// シンボリック実行の失敗。CGlobalSymbolicException に渡すので、その表（5000 番台）の「不明なエラー」
	/// </summary>
	public const int Err_IllegalCall   = (int)TorvaDor.Java.Decompiler.Interpreter.CInterpreterDefine.Errors.eUnknown;
	/// <summary>
	/// メソッドの逆コンパイルの失敗
	/// </summary>
	public const int Err_IllegalAccess = (int)Errors.eUnknown;
#endregion enum  ======================================================

#region member ========================================================
	static protected System.String[] ErrorMessages;

    static CJavaDecompilerException()
    {
        ErrorMessages = new System.String[3];

        ErrorMessages[(int)Errors.eUnknown-7000]		
			= "デコンパイル中に不明なエラーが発生しました";
		ErrorMessages[(int)Errors.eNotMakePackageDir-7000]	
			= "パッケージ情報からディレクトリの作成に失敗しました";
		ErrorMessages[(int)Errors.eUnknownInnerClass-7000]
			= "不明なインナークラスへのアクセスが発生しました";
    }

	/// <summary>
	/// エラーメッセージ文を取得する
	/// （エラーメッセージがない場合は、空文字列を返す。）
	/// </summary>
	/// <returns>エラーメッセージ</returns>
	public override System.String Message
	{
		get
		{
			StringBuilder _msg = new StringBuilder();    // 返却用文字列

			// With _error_id at -1, only the tab-indented base message is returned.
			if (_error_id != -1)
			{
			    // With code 7005, for example, the lookup at index 5 throws after "error* ", the
			    // base message and a space have been added. The catch keeps that partial text and
			    // goes on to the tab line.
			    try
				{
				    _msg.Append("error* ");
					_msg.Append(base.Message);
					_msg.Append(" ");
					_msg.Append(ErrorMessages[_error_id-7000]);
					_msg.Append(System.Console.Out.NewLine);
				}
				catch(IndexOutOfRangeException)
				{
				}
			}

			// The base message is always added here, so when a code is set it appears twice: once
			// after "error* " and once after the tab.
			_msg.Append("\t");
			_msg.Append(base.Message);
			_msg.Append("");
			return _msg.ToString();
		}
	}
#endregion member ======================================================

#region public ========================================================
	/// <summary>
	/// CJavaDecompilerExceptionを構築する
	/// </summary>
	/// <param name="error_id"> エラー番号</param>
	/// <param name="message"> メッセージ</param>
	public CJavaDecompilerException(int error_id, System.String message) : base(error_id, message)
	{
	}

	/// <summary>
	/// CJavaDecompilerExceptionを構築する
	/// </summary>
	/// <param name="error_id"> 例外中のエラー番号</param>
	public CJavaDecompilerException(int error_id) : base(error_id)
	{
	}

	/// <summary>
	/// CJavaDecompilerExceptionを構築する
	/// </summary>
	public CJavaDecompilerException() : base()
	{
	}
#endregion public =========================================================
}}
