/*
 * Shared constants for the symbolic interpreter: error ids starting at 5000, int result codes that
 * stack operations return, entry kind values, slot widths of one or two, and a message table the
 * static constructor fills once.
 */
using TorvaDor.Java.Decompiler;

namespace TorvaDor.Java.Decompiler.Interpreter
{
	public sealed class CInterpreterDefine
	{
		public enum Errors : int
		{
			eUnknown = 5000,
			eUnjustEntry,
			eLackOfStack,
			eInsertArgument,
			eNotFoundCondition,
			eUnknownCode,
			eStmtMaking
		}

		public enum Results : int
		{
			eDefault = 0,
			eSuccess = 1,
			eLackOfStack,	// スタック不足（シンボリック実行せずに式に回す）
			eRemainStack	// スタックが残り過ぎ(シンボリック実行せずに式に回す)
		}

		public enum StackKinds : int
		{
			eDefault = 0,
			eNonExpr,
			eDummyInfo,
		}

		public enum StackSizes : int
		{
			eOne = 1,
			eTwo,
		};

		/// <summary>
		/// Lines up with the error ids minus 5000: eLackOfStack (5002) reads entry 2 and
		/// eStmtMaking (5006) reads entry 6.
		/// </summary>
		public static string[] ErrorMessages = new string [7];

		static CInterpreterDefine()
		{
			ErrorMessages[0] = "シンボリック実行中に不明なエラーが発生しました";
			ErrorMessages[1] = "";
			ErrorMessages[2] = "シンボリック実行中にスタック不足が発生しました";
			ErrorMessages[3] = "";
			ErrorMessages[4] = "";
			ErrorMessages[5] = "";
			ErrorMessages[6] = "シンボリック実行中に文(stmt)の作成に失敗しました"; 

		}
	}
}
