namespace TorvaDor.Java.DisAssembler.ClassFile.Constant {
using System;
using System.IO;
using TorvaDor.Util;
using TorvaDor.Java.IO;

/// <summary>
/// References the constant-pool entry that names a class, using a 16-bit big-endian index.
/// </summary>
public class CJavaConstantClass : CJavaConstant, IJavaConstantClass
{
	private int _class_index;

/** コンストラクタです。
* 他のCJavaConstantClassのデータをコピーします。
* @param org 他のCJavaConstantClassを指定させます
* @exception ArgumentNullException orgがnullの場合に発生しました。
*/
	public CJavaConstantClass( CJavaConstantClass org ) : base( (int)Tags.eClass ) {
		_class_index = 0;
		try {
			// Reads through getClass, so a subclass override of getClass affects the copy.
			_class_index = org.getClass( );
		} catch( NullReferenceException ) { throw new ArgumentNullException(); }
	}

/** コンストラクタです。
* _class_indexに値を設定します。
* @param index クラスインデックス値
*/
	public CJavaConstantClass( int index ) : base( (int)Tags.eClass ) {
		_class_index = index;
	}

/** コンストラクタです。
* _class_indexに値を設定します。
*/
	public CJavaConstantClass( ) : base( (int)Tags.eClass ) { _class_index = 0; }

/** クローンを生成します。
* @return クローンを返します。
*/
	public override object Clone() {
		return new CJavaConstantClass( this );
	}

/** _class_indexの値を設定します。
* @param index 設定するインデックス値
*/
	public virtual void setClass( int index ) { _class_index = index; }

/** _class_indexの値を返します。
* @return _class_indexを返します。
*/
	public virtual int getClass( ) { return _class_index; }

/** ConstantClassに対する出力を行います。
* @param jw 出力先を指定させます。
*/
	public override void emit( CJasminWriter jw ) {
		jw.Write( "{0} {1}#{2}", IDS_Class.PadRight(ID_PadTag), "index = ".PadLeft(ID_PadName), Convert.ToString(getClass()).PadRight(4) );
	}


/** ConstantClassに対する読み込みを行います。
* @param is 入力ストリームを指定する。_tagの読み込み前のストリームであること
* @exception CJavaClassFileReadexception ファイル読み込み時に不足したことを知らせます。
*/
	public override void readBytes( BinaryReader br ) {
		try {
			byte[] buffer = br.ReadBytes(2);
			// A short read gives an array of fewer than 2 bytes; indexing it throws
			// IndexOutOfRangeException, which becomes eES_ConstantClass. Example: 0x00 0x07 gives
			// index 7.
			_class_index = ( buffer[0] << 8 ) | buffer[1];
		} catch ( IndexOutOfRangeException ) {
			throw new CJavaClassFileReadException( (int)CJavaClassFileReadException.Errors.eES_ConstantClass );
		}
	}
}
}
