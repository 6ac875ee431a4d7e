namespace TorvaDor.Java.DisAssembler.ClassFile.Constant {
using System;
using System.IO;
using TorvaDor.Util;
using TorvaDor.Java.IO;

/// <summary>
/// Stores the 64-bit IEEE 754 pattern as two 32-bit halves, high word first as in the file.
/// </summary>
public class CJavaConstantDouble : CJavaConstant, IJavaConstantValue
{
/** コンストラクタです。
* CJavaConstantDoubleを複製します。
* @param org 複製をするインスタンスを指定させます。
* @exception ArgumentNullException orgがnullの場合に発生しました。
*/
	public CJavaConstantDouble( CJavaConstantDouble org ) : base( (int)Tags.eDouble ) {
		_high = 0;
		_low = 0;
		try {
			int a, b;
			a = org._high; _high = a;
			b = org._low; _low = b;
		} catch ( NullReferenceException ) { throw new ArgumentNullException(); }
	}

/** コンストラクタです。
* high, low に値を設定させます。
* @param high highに設定させます。
* @param low lowに設定させます。
*/
	public CJavaConstantDouble( int high, int low ) : base( (int)Tags.eDouble ) {
		_high = high;
		_low = low;
	}

/** コンストラクタです。
* とくにありません。
*/
	public CJavaConstantDouble( ) : base( (int)Tags.eDouble ) { _high = 0; _low = 0; }

/** クローンを生成します。
* @return クローンを返します。
*/
	public override object Clone() {
		return new CJavaConstantDouble( this );
	}


/** 値を Java の Double.toString と同じ形の文字列で返します。
* @return 1.5, 1.0E10, NaN, -Infinity のような文字列を返します。
*/
	public virtual object getValue() {
		switch( _checkValue( _high, _low ) ) {
		case 0:		return "NaN";
		case 1:		return "Infinity";
		case -1:	return "-Infinity";
		}
		double v = BitConverter.Int64BitsToDouble( ( (long)_high << 32 ) | ( _low & 0xFFFFFFFFL ) );
		if( v == 0 ) return ( _high < 0 ) ? "-0.0" : "0.0";
		// The fewest digits that read back as the same double, e.g. 0.1 rather than 0.10000000000000001.
		string s = null;
		for( int digits = 1; digits <= 17; digits++ ) {
			s = v.ToString( "E" + ( digits - 1 ), System.Globalization.CultureInfo.InvariantCulture );
			// Too few digits may round past the largest double, which Parse rejects.
			try {
				if( double.Parse( s, System.Globalization.CultureInfo.InvariantCulture ) == v ) break;
			} catch ( OverflowException ) { }
		}
		return _toJavaString( s );
	}

/** 有限値の文字列 (.NET の数値の文字列) を Java の toString の形に直します。
* 10^-3 以上 10^7 未満は "123.45"、それ以外は "1.2345E10" の形になり、小数部は最低 1 桁あります。
* @param roundtrip 符号付きの "1.5", "1E+20", "1.500E-005" のような文字列を指定します。
*/
	internal static string _toJavaString( string roundtrip ) {
		string sign = "";
		string s = roundtrip;
		if( s.StartsWith( "-" ) ) { sign = "-"; s = s.Substring( 1 ); }
		int exp = 0;
		int epos = s.IndexOfAny( new char[] { 'E', 'e' } );
		if( epos >= 0 ) {
			exp = int.Parse( s.Substring( epos + 1 ), System.Globalization.CultureInfo.InvariantCulture );
			s = s.Substring( 0, epos );
		}
		int point = s.IndexOf( '.' );
		string digits = ( point >= 0 ) ? s.Remove( point, 1 ) : s;
		if( point < 0 ) point = s.Length;
		int first = 0;
		while( first < digits.Length && digits[first] == '0' ) first++;
		if( first == digits.Length ) return sign + "0.0";
		// value = d.ddd x 10^e, with the digits of d.ddd in d
		string d = digits.Substring( first ).TrimEnd( '0' );
		int e = point - first - 1 + exp;
		if( e >= -3 && e < 7 ) {
			if( e >= 0 ) {
				string ip = ( d.Length > e + 1 ) ? d.Substring( 0, e + 1 ) : d.PadRight( e + 1, '0' );
				string fp = ( d.Length > e + 1 ) ? d.Substring( e + 1 ) : "0";
				return sign + ip + "." + fp;
			}
			return sign + "0." + new string( '0', -e - 1 ) + d;
		}
		return sign + d.Substring( 0, 1 ) + "." + ( ( d.Length > 1 ) ? d.Substring( 1 ) : "0" ) + "E" + e.ToString( System.Globalization.CultureInfo.InvariantCulture );
	}

/** ConstantDoubleの出力先を指定させます。
* @param jw 出力先を指定させます。
*/
	public override void emit( CJasminWriter jw ) {
		jw.Write( "{0} ", IDS_Double.PadRight(ID_PadTag) );
		// The {0:X} format of a negative int gives eight hex digits, so PadLeft(4) only affects
		// values under 0x1000.
		jw.Write( "{0} {1}", "high = ".PadLeft(ID_PadName), string.Format("{0:X}",_high).PadLeft(4, '0') );
		jw.Write( ",{0} {1}", "low = ".PadLeft(ID_PadName), string.Format("{0:X}",_low).PadLeft(4, '0') );
	}



/** ConstantDoubleを読み込みます。
* @param is 読み込みを行う元を指定します。
* @exception CJavaClassFileReadException クラスファイル読み込み時に不足したことを知らせます。
*/
	public override void readBytes( BinaryReader br ) {
		try {
			byte[] buf = (byte[])br.ReadBytes(8);
			// Bytes 0-3 form the high word and bytes 4-7 the low word, both big-endian; fewer than
			// 8 bytes left gives eES_ConstantDouble.
			_high = (int) ( ( ( ( buf[0] << 8 | buf[1] ) << 8 | buf[2] ) << 8 | buf[3] ) & 0xFFFFFFFFL );
			_low = (int) ( ( ( ( buf[4] << 8 | buf[5] ) << 8 | buf[6] ) << 8 | buf[7] ) & 0xFFFFFFFFL );
		} catch ( IndexOutOfRangeException ) {
			throw new CJavaClassFileReadException( (int)CJavaClassFileReadException.Errors.eES_ConstantDouble );
		}
	}


/** フィールドの値を調べます。
* 有限値、無限、非数を調べます。
* @param high highを指定させます。
* @param low lowを指定させます。
* @return 有限値は2 負の無限大は-1 正の無限大は1 非数は0を返します。
*/
	protected int _checkValue( int high, int low ) {
		// Same test as the float version using the 11-bit exponent mask; the fraction lies in the
		// low 20 bits of high plus all of low.
		if( 0x7FF00000 != ( high & 0x7FF00000 ) ) return 2;
		if( ( high & 0x000FFFFF ) == 0 && low == 0 ) return ( ( long )0 != ( high & 0x0000000080000000 ) ) ? -1: 1;
		return 0;
	}


/** double値を設定します。
* @param high highを指定させます。
* @param lowを指定させます。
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
