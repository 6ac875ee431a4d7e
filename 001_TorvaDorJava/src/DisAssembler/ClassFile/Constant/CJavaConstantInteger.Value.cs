/*
 * Copies and prints a CONSTANT_Integer entry. getValue gives the decimal text, and emit writes the
 * padded tag name and a padded "value = " label followed by that text.
 */
namespace TorvaDor.Java.DisAssembler.ClassFile.Constant {
using System;
using TorvaDor.Java.IO;

public partial class CJavaConstantInteger
{
/** コンストラクタです。
* CJavaConstantIntegerを複製します。
* @param org 複製をするインスタンスを指定させます。
* @exception ArgumentNullException orgがnullの場合に発生しました。
*/
	public CJavaConstantInteger( CJavaConstantInteger org ) : base( (int)Tags.eInteger ) {
		_value = 0;
		// Reading from a null org throws NullReferenceException, which is turned into
		// ArgumentNullException.
		try {
			_value = org._value;
		} catch ( NullReferenceException ) { throw new ArgumentNullException(); }
	}

/** 値を 10 進の文字列で返します。
* @return _valueの文字列を返します。
*/
	public virtual object getValue() {
		// The invariant culture keeps the format fixed whatever the machine's locale, e.g. -5
		// gives "-5".
		return _value.ToString( System.Globalization.CultureInfo.InvariantCulture );
	}

/** ConstantIntegerの出力先を指定させます。
* @param jw 出力先を指定させます。
*/
	public override void emit( CJasminWriter jw ) {
		jw.Write( "{0} ", IDS_Integer.PadRight(ID_PadTag) );
		jw.Write( "{0}{1}", "value = ".PadLeft(ID_PadName), getValue() );
	}
}
}
