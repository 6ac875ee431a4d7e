/*
 * Holds a constant pool integer entry as a 32-bit value. readBytes fills it from four big-endian
 * bytes, and Clone copies it.
 */
namespace TorvaDor.Java.DisAssembler.ClassFile.Constant {
using System;
using System.IO;
using TorvaDor.Util;
using TorvaDor.Java.IO;

public partial class CJavaConstantInteger : CJavaConstant, IJavaConstantValue
{
/** コンストラクタです。
* _valueにvalueを設定します。
* @param value 初期化に使用する値
*/
	public CJavaConstantInteger( int value ) : base( (int)Tags.eInteger ) {
		_value = value;
	}

/** コンストラクタです。
* _valueに初期値を設定します。
*/
	public CJavaConstantInteger( ) : base( (int)Tags.eInteger ) { _value = 0; }

/** クローンを生成します。
* @return クローンを返します。
*/
	public override object Clone() {
		return new CJavaConstantInteger( this );
	}


/** ConstantIntegerを読み込みます。
* @param is ConstantIntegerを読み込ませる元のストリームを指定させます。
* @exception CJavaClassFileReadException クラスファイル読み込み時に不足が発生したことを知らせます。
*/
	public override void readBytes( BinaryReader br ) {
		try {
			byte[] buf = (byte[])br.ReadBytes(4);
			// Builds the value most significant byte first. Bytes 00 00 01 00 give 256, and FF FF
			// FF FF give -1 because the shifts wrap in int arithmetic. A shorter array at the end
			// of the stream makes an index fail, which is reported as eES_ConstantInteger.
			_value = ( (int) ( ( ( buf[0] << 8 | buf[1] ) << 8 | buf[2] ) << 8 | buf[3] ) );
		} catch( IndexOutOfRangeException ) {
			throw new CJavaClassFileReadException( (int)CJavaClassFileReadException.Errors.eES_ConstantInteger );
		}
	}


/** 値を設定します。
* @param value 変更する値を指定させます。
*/
	public void setValue( int value ) {
		_value = value;
	}

	protected int _value;
}
}
