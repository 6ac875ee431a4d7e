namespace TorvaDor.Java.DisAssembler.ClassFile.Constant {
using System;
using System.IO;
using TorvaDor.Util;
using TorvaDor.Java.IO;

public partial class CJavaConstantFloat : CJavaConstant, IJavaConstantValue
{
/** コンストラクタです。
* valueで初期化します。
* @param value int型のfloatの値を指定させます。
*/
	public CJavaConstantFloat( int value ) : base( (int)Tags.eFloat ) {
		_value = value;
	}

/** コンストラクタです。
* _valueの値を初期化します。
*/
	public CJavaConstantFloat( ) : base( (int)Tags.eFloat ) { _value = 0; }

/** クローンを生成します。
* @return クローンを返します。
*/
	public override object Clone() {
		return new CJavaConstantFloat( this );
	}

/** ConstantFloatの読み込みを行います。
* @param is 入力元のストリームを指定させます。
* @exception CJavaClassFileReadException クラスファイル読み込み時に不足したことを知らせます。
*/
	public override void readBytes( BinaryReader br ) {
		try {
			byte[] buf = (byte[])br.ReadBytes(4);
			_value = ( (int) ( ( ( buf[0] << 8 | buf[1] ) << 8 | buf[2] ) << 8 | buf[3] ) );
		} catch( IndexOutOfRangeException ) {
			throw new CJavaClassFileReadException( (int)CJavaClassFileReadException.Errors.eES_ConstantFloat );
		}
	}


/** _valueの値を検査します
* 有限値、無限大、NaNを検出します。
* @param value 検査を行う値を指定します。
* @return 有限値は2 負の無限大は-1 正の無限大は1 NaNは0を返します。
*/
	protected int _checkValue( int value ) {
		// An exponent that is not all ones means a finite value.
		if( 0x7F800000 != ( value & 0x7F800000 ) ) return 2;
		// With the exponent all ones and a zero fraction the value is infinite, and the sign bit
		// chooses -1 or 1; e.g. 0xFF800000 gives -1 and 0x7F800000 gives 1.
		if( 0 == ( value & 0x007FFFFF  ) ) return ( 0 != ( value & 0x0000000080000000 ) ) ? -1: 1;
		return 0;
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
