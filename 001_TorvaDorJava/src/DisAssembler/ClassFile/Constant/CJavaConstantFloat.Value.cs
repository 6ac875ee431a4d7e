namespace TorvaDor.Java.DisAssembler.ClassFile.Constant {
using System;
using TorvaDor.Java.IO;

public partial class CJavaConstantFloat
{
/** コンストラクタです。
* CJavaConstantFloatを複製します。
* @param org 複製をするインスタンスを指定させます。
* @exception ArgumentNullException orgがnullの場合に発生しました。
*/
	public CJavaConstantFloat( CJavaConstantFloat org ) : base( (int)Tags.eFloat ) {
		_value = 0;
		try {
			_value = org._value;
		} catch ( NullReferenceException ) { throw new ArgumentNullException(); }
	}

/** 値を Java の Float.toString と同じ形の文字列で返します。
* @return 1.5, 1.0E10, NaN, -Infinity のような文字列を返します。
*/
	public virtual object getValue() {
		switch( _checkValue( _value ) ) {
		case 0:		return "NaN";
		case 1:		return "Infinity";
		case -1:	return "-Infinity";
		}
		float v = BitConverter.ToSingle( BitConverter.GetBytes( _value ), 0 );
		if( v == 0 ) return ( _value < 0 ) ? "-0.0" : "0.0";
		// The fewest digits that read back as the same float, e.g. 0.1 rather than 0.100000001.
		string s = null;
		for( int digits = 1; digits <= 9; digits++ ) {
			s = v.ToString( "E" + ( digits - 1 ), System.Globalization.CultureInfo.InvariantCulture );
			// Too few digits may round past the largest float, which Parse rejects.
			try {
				if( float.Parse( s, System.Globalization.CultureInfo.InvariantCulture ) == v ) break;
			} catch ( OverflowException ) { }
		}
		return CJavaConstantDouble._toJavaString( s );
	}

/** ConstantFloatの出力先を指定させます。
* @param jw 出力先を指定させます。
*/
	public override void emit( CJasminWriter jw ) {
		jw.Write( "{0} ", IDS_Float.PadRight(ID_PadTag) );
		jw.Write( "{0}{1}", "value = ".PadLeft(ID_PadName), getValue() );
	}
}
}
