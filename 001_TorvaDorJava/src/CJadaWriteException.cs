/*
 * Carries an error code from the 9000 range for failures while writing, and turns it into text by
 * joining a prefix, the base message and an entry of a fixed message table.
 */
namespace TorvaDor.Java {
using System;
using System.Text;
public class CJadaWriteException : CJavaClassFileException {
	public enum Errors {
		eUnknown = 9000,
		eUnused = 9001,
	}

	public CJadaWriteException( int error_id, string message, CJavaException inner_exception ) : base( error_id, message, inner_exception ) {}
	public CJadaWriteException( int error_id, string message ) : base( error_id, message ) {}
	public CJadaWriteException( int error_id ) : base( error_id ) {}

	public override string ErrorMessage {
		get {
			StringBuilder sb = new StringBuilder();
			if( _error_id != -1 ) {
				try {
					sb.Append("error* ");
					sb.Append(base.Message);
					sb.Append(" ");
					// Ids 9000 and 9001 map to table slots 0 and 1. Any other id throws out of
					// range, and the catch returns the text built so far, which ends in a space.
					// An id of -1 skips the block and gives an empty string.
					sb.Append(ErrorMessages[_error_id-9000]);
				} catch (System.IndexOutOfRangeException) {
				}
			}
			return sb.ToString();
		}
	}

	public override string Message {
		get {
			StringBuilder sb = new StringBuilder();
			sb.Append(ErrorMessage);
			sb.Append(Console.Out.NewLine);
			sb.Append(base.Message);
			sb.Append("\t");
			sb.Append(base.Message);
			return sb.ToString();
		}
	}


	protected static string[] ErrorMessages = new string[ 2 ];

	static CJadaWriteException( ) {
		ErrorMessages[ 0 ] = "ファイル書き込み中に不明なエラーが発生しました";
		ErrorMessages[ 1 ] = "ファイルが利用できません";
	}
}
}
