/*
 * Holds a constant pool long entry as two signed 32-bit halves. readBytes fills them from eight
 * big-endian bytes. getValue joins the halves into one 64-bit number and renders it as text, emit
 * prints the halves in hex, and the copy constructor backs Clone.
 */
namespace TorvaDor.Java.DisAssembler.ClassFile.Constant {
using System;
using System.IO;
using TorvaDor.Util;
using TorvaDor.Java.IO;

public class CJavaConstantLong : CJavaConstant, IJavaConstantValue
{
/** コンストラクタです。
* CJavaConstantLongを複製します。
* @param org 複製をするインスタンスを指定させます。
* @exception ArgumentNullException orgがnullの場合に発生しました。
*/
	public CJavaConstantLong( CJavaConstantLong org ) : base( (int)Tags.eLong ) {
		_high = 0;
		_low = 0;
		try {
			int a, b;
			a = org._high; _high = a;
			b = org._low; _low = b;
		} catch ( NullReferenceException ) { throw new ArgumentNullException(); }
	}

/** コンストラクタです。
* highとlowを指定させます。
* @param high highの値を指定させます。
* @param low lowの値を指定させます。
*/
	public CJavaConstantLong( int high, int low ) : base( (int)Tags.eLong ) {
		_high = high;
		_low = low;
	}

/** コンストラクタです。
* 初期値を設定します。
*/
	public CJavaConstantLong( ) : base( (int)Tags.eLong ) { _high = 0; _low = 0; }


/** クローンを生成します。
* @return クローンを返します。
*/
	public override object Clone() {
		return new CJavaConstantLong( this );
	}

/** _highおよび_lowを指定のビット数でシフトを行いながら値を返します。
* @return 計算結果を返します。
*/
	public virtual object getValue() {
		long v;
		int vv;
		vv  = _high;
		v = vv;

		// Small values print in decimal and everything else in hex. For example, high 0 and low 5
		// give "5", and high -1 and low -2 give "-2". High 1 and low 0 give "0x100000000". The low
		// half is masked to 32 bits so its sign does not spill into the high half.
		if( v != 0 && vv != -1 ) {
			return String.Format("0x{0:x}", ( v << 32 ) | ( _low & 0xFFFFFFFFL ));
		} else {
			long bb;
			bb  = ( _low & 0xFFFFFFFFL ) | ( v << 32 );
			return bb.ToString();
		}
	}


/** emit
* @param jw 出力先を指定させます。
*/
	public override void emit( CJasminWriter jw ) {
		jw.Write( "{0} ", IDS_Long.PadRight(ID_PadTag) );
		jw.Write( "{0}{1}", "high = ".PadLeft(ID_PadName), String.Format( "{0:X}", _high).PadLeft(4, '0') );
		jw.Write( ",{0}{1}", "low = ".PadLeft(ID_PadName), String.Format( "{0:X}", _low).PadLeft(4, '0') );
	}


/**
* @param is
* @exception CJavaClassFileReadException クラスファイル読み込み時に不足が発生したことを知らせます。
*/
	public override void readBytes( BinaryReader br ) {
		try {
			byte[] buf = (byte[])br.ReadBytes(8);
			// Each half is built from four bytes, most significant first. If the stream returns
			// fewer than eight bytes, indexing past the end is reported as eES_ConstantLong.
			_high = (int) ( ( ( ( buf[0] << 8 | buf[1] ) << 8 | buf[2] ) << 8 | buf[3] ) );
			_low = (int) ( ( ( ( buf[4] << 8 | buf[5] ) << 8 | buf[6] ) << 8 | buf[7] ) );
		} catch ( IndexOutOfRangeException ) {
			throw new CJavaClassFileReadException( (int)CJavaClassFileReadException.Errors.eES_ConstantLong );
		}
	}

/** 64bit値を設定します。
*/
	public void setValue( int high, int low ) {
		_high = high;
		_low = low;
	}

	public int getHigh( ) { return _high; }
	public int getLow( ) { return _low; }

	protected int _high;
	protected int _low;
}
}
