/*
 * Exception for bad class-file data whose error ids 4000 to 4021, listed in the Errors enum, index
 * a 22-entry message table at id minus 4000. ErrorMessage joins the id-based base message with
 * that table entry, and Message adds a line break, a tab and the base message again.
 */
using System;
using System.Text;

namespace TorvaDor.Java
{
	public class CJavaClassFileDataException : CJavaClassFileException
	{
		/// <summary>
		/// Entry i belongs to Errors value 4000 + i, so a new error id needs a message at the
		/// matching position.
		/// </summary>
		protected static string[] ErrorMessages;

		static CJavaClassFileDataException()
		{
			CJavaClassFileDataException.ErrorMessages = new string[22] { "クラスファイルで不明なエラーが発生しました", "クラスファイルのデータアクセス時に不正なキャストが発生しました", "クラスファイルのデータアクセス時に不正なNULL参照が発生しました", "コンスタンプールの範囲外へのアクセスが発生しました", "ConstantUtf8への不正なindexを検出しました", "ConstantIntegerへの不正なindexを検出しました", "ConstantFloatへの不正なindexを検出しました", "ConstantLongへの不正なindexを検出しました", "ConstantDoubleへの不正なindexを検出しました", "ConstantClassへの不正なindexを検出しました", "ConstantStringへの不正なindexを検出しました", "ConstantFieldRefへの不正なindexを検出しました", "ConstantMethodRefへの不正なindexを検出しました", "ConstantInterfaceMethodRefへの不正なindexを検出しました", "ConstantNameAndTypeへの不正なindexを検出しました", "ConstantPoolへLdc情報問うあわせ時に不正なindexを検出しました", "存在しないInterfaceを使用しました", "interfaceが利用するcp_class_indexが定められたコンスタントプールのエントリにアクセスしませんでした", "Signature属性の解析に失敗しました。", "Signature属性解析時に不明な文字を検出しました", "Signature属性解析時に不正な開始文字を検出しました", "Signature属性解析時に不正な終端文字を検出しました" };
		}

		public CJavaClassFileDataException(int error_id, string message, CJavaException inner_exception) : base(error_id, message, inner_exception)
		{
		}

		public CJavaClassFileDataException(int error_id, string message) : base(error_id, message)
		{
		}

		public CJavaClassFileDataException(int error_id) : base(error_id)
		{
		}

		public override string ErrorMessage
		{
			get
			{
				StringBuilder stringBuilder = new StringBuilder();
				// An id of -1 marks an inner exception whose id was taken over by the exception
				// that wrapped it, so it reports nothing.
				if (this._error_id != -1)
				{
					try
					{
						stringBuilder.Append("error* ");
						stringBuilder.Append(base.Message);
						stringBuilder.Append(" ");
						// An id outside 4000 to 4021, such as 0, throws here and is caught, which
						// leaves "error* " plus the base message and a space.
						stringBuilder.Append(CJavaClassFileDataException.ErrorMessages[this._error_id - 4000]);
					}
					catch (IndexOutOfRangeException)
					{
					}
				}

				return stringBuilder.ToString();
			}
		}

		/// <summary>
		/// For id 4003 with an empty prefix this gives "error* 4003: " and the table entry, then a
		/// line break, a tab and "4003:"; the message string passed to a constructor is not part of
		/// it.
		/// </summary>
		public override string Message
		{
			get
			{
				StringBuilder stringBuilder = new StringBuilder();
				stringBuilder.Append(this.ErrorMessage);
				stringBuilder.Append(Console.Out.NewLine);
				stringBuilder.Append("\t");
				stringBuilder.Append(base.Message);
				return stringBuilder.ToString();
			}
		}

		public enum Errors
		{
			eIllegalLastLetterOfSignature = 4021,
			eIllegalFirstLetterOfSignature = 4020,
			eUnknowLetterOfSignature = 4019,
			eFialedSignature = 4018,
			eIllegalInterfaceIndex = 4017,
			eIllegalInterfacePos = 4016,
			eIndexToLdcConstantInfo = 4015,
			eIndexToConstantNameAndType = 4014,
			eIndexToConstantInterfaceMethodRef = 4013,
			eIndexToConstantMethodRef = 4012,
			eIndexToConstantFieldRef = 4011,
			eIndexToConstantString = 4010,
			eIndexToConstantClass = 4009,
			eIndexToConstantDouble = 4008,
			eIndexToConstantLong = 4007,
			eIndexToConstantFloat = 4006,
			eIndexToConstantInteger = 4005,
			eIndexToConstantUtf8 = 4004,
			eConstantPoolOutOfRange = 4003,
			eInternalNullRef = 4002,
			eInternalCast = 4001,
			eUnknown = 4000
		}
	}
}
