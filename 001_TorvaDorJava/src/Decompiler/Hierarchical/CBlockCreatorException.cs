/*
 * Reports failures during block construction. Message combines a fixed text chosen by error id
 * with the base message and, when set, the class and method names.
 */
using System;
using System.Text;

namespace TorvaDor.Java.Decompiler.Hierarchical
{
	public class CBlockCreatorException : CJavaException
	{
		/// <summary>
		/// Indexed by error id minus 6000: eUnknown (6000) maps to index 0 and eNotCreateSync
		/// (6001) to index 1.
		/// </summary>
		protected static string[] ErrorMessages;
		public string _classname;
		public string _mthname;

		static CBlockCreatorException()
		{
			ErrorMessages = new string[2];

			string Message;

			Message  = "The unknown error that occurred during Blocking";
			ErrorMessages[0] = Message;

			Message  = "Failed Blocking";
			ErrorMessages[1] = Message;
		}


		public CBlockCreatorException(int err_id, string message):
			base( err_id, message )
		{}

		public CBlockCreatorException(int err_id):
			base( err_id )
		{}
		
		public override string Message
		{
			get
			{
				StringBuilder buf = new StringBuilder();

				// エラー
				if( _error_id != -1 ){
					try {
						buf.Append("error* ");
		
						buf.Append( base.Message );

						buf.Append(" ");
						// Any other id falls outside the table; the exception is caught, so the
						// table text is left out.
						buf.Append( ErrorMessages[_error_id - 6000] );
						buf.Append(System.Environment.NewLine);
						
					} catch(IndexOutOfRangeException){}
				}

				if( _classname != null ) buf.Append( "\tCLASS : " + _classname + System.Environment.NewLine );
				if( _mthname != null ) buf.Append( "\tMETHOD: " + _mthname + System.Environment.NewLine );
		
				buf.Append("\tERROR : ");
				buf.Append( base.Message );

				return buf.ToString();
			}
		}	

		public enum Errors
		{
			eUnknown = 6000,		// 不明なエラー
			eNotCreateSync = 6001	// synchronized文の生成に失敗
		}
	}
}
