/*
 * Holds a constant pool string entry as a single 16-bit index to another pool entry. readBytes
 * fills it from two big-endian bytes, emit prints it as "#n", and the copy constructor backs
 * Clone.
 */
namespace TorvaDor.Java.DisAssembler.ClassFile.Constant {
using System;
using System.IO;
using TorvaDor.Util;
using TorvaDor.Java.IO;

public class CJavaConstantString : CJavaConstant
{
/** コンストラクタです。
* 他のCJavaConstantStringから複製します
* @param org 他のCJavaConstantStringインスタンスを指定させます。
* @exception ArgumentNullException orgがnullの場合に発生しました。
*/
	public CJavaConstantString( CJavaConstantString org ) : base( (int)Tags.eString ) {
		_string_index = 0;
		// Reading the field of a null org throws, and that is rethrown as ArgumentNullException.
		try {
			int str = org._string_index;
			_string_index = str;
		} catch ( NullReferenceException ) { throw new ArgumentNullException( ); }
	}

/** コンストラクタです。
* _string_indexに初期値を設定します。
* @param index ConstantUtf8のインデックス値を指定します。
*/
	public CJavaConstantString( int index ) : base( (int)Tags.eString ) {
		_string_index = index;
	}

/** コンストラクタです。
* _string_indexに初期値を設定します。
*/
	public CJavaConstantString( ) : base( (int)Tags.eString ) { _string_index = 0; }


/** クローンを生成します。
* @return クローンを返します。
*/
	public override object Clone() {
		return new CJavaConstantString( this );
	}

/** ConstantStringの内容を出力します。
*/
	public override void emit( CJasminWriter jw ) {
		int it = _string_index;
		// The index is printed after a left-padded "string = " caption and right-padded to four
		// characters to keep the columns even.
		jw.Write( "{0} {1}#{2}", IDS_String.PadRight(ID_PadTag), "string = ".PadLeft(ID_PadName), Convert.ToString(it).PadRight(4) );
	}


/** BinaryReaderからConstantStringデータを読み込む
* @param pis 読み込む元を指定させます
*/
	public override void readBytes( BinaryReader br ) {
		try {
			byte[] buf = (byte[])br.ReadBytes(2);
			// High byte first, so bytes 00 1F give 31. If only one byte or none remains, indexing
			// fails and is reported as eES_ConstantString.
			_string_index = ( ( buf[0] ) << 8 | ( buf[1] << 0 ) );
		} catch ( IndexOutOfRangeException ) {
			throw new CJavaClassFileReadException( (int)CJavaClassFileReadException.Errors.eES_ConstantString );
		}
	}


/** _string_indexに値を設定します。
* @param index 設定するインデックス値を指定します。
*/
	public void setString( int index ) { _string_index = index; }

/** _string_indexの値を返します。
* @return _string_indexの値を返します。
*/
	public int getString( ) { return _string_index; }

	protected int _string_index;
}
}
