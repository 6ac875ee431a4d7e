/*
 * Holds a constant pool text entry. readBytes reads a two-byte length and that many bytes, and
 * decodes them with an encoder chosen by a global option. setUtf8 stores the text and its length,
 * which emit prints beside it. The copy constructor reads the text through getValue, so the source
 * must hold a non-null string.
 */
namespace TorvaDor.Java.DisAssembler.ClassFile.Constant {
using System;
using System.IO;
using TorvaDor.Util;
using TorvaDor.Java.IO;

public class CJavaConstantUtf8 : CJavaConstant, IJavaConstantValue
{
/** コンストラクタです。
* CJavaConstantUtf8を指定させます。
* @param org CJavaConstantUtf8を指定させます
* @exception ArgumentNullException orgがnullの場合に発生しました。
*/
	public CJavaConstantUtf8( CJavaConstantUtf8 org ) : base( (int)Tags.eUtf8 ) {
		_utf8 = null;
		try {
			// Throws when org is null or holds no text, and either case is rethrown as
			// ArgumentNullException.
			setUtf8( (string)( org.getValue( ).ToString( ) ) );
		} catch ( NullReferenceException ) { throw new ArgumentNullException( ); }
	}

/** コンストラクタです。
* utf8に値を設定させます。
* @param utf8 utf8を設定させます。
*/
	public CJavaConstantUtf8( string utf8 ) : base( (int)Tags.eUtf8 ) {
		_utf8 = utf8;
	}

/** コンストラクタです。
* とくにありません。
*/
	public CJavaConstantUtf8( ) : base( (int)Tags.eUtf8 ) { _utf8 = null; }

/** クローンを生成します。
* @return クローンを返します。
*/
	public override object Clone() {
		return new CJavaConstantUtf8( this );
	}


/** utf8の値を返します。
* @return _utf8を返します。
*/
	public virtual object getValue( ) { return _utf8; }


/** BinaryReaderからデータを読み込みます。
* @param br 入力ストリームを指定します。
* @exception CJavaClassFileReadException br読み込み時に例外が発生した場合に発生しました。
*/
	public override void readBytes( BinaryReader br ) {
		CSimpleUtf8Encoder se = null;

		try {
			byte high = (byte)br.ReadByte();
			byte low = (byte)br.ReadByte();
			// The length comes high byte first, so bytes 01 02 mean 258 bytes of text. ReadByte
			// past the end throws EndOfStreamException, which is reported as eES_ConstantUtf8.
			int length = ( ( high ) << 8 | ( low << 0 ) );
			byte[] byteString = (byte[])br.ReadBytes(length);

			// An option value of 0 selects the system encoding type, and any other value selects
			// the JIS type.
			if( 0 == CJavaDisAssemblerOption.Utf8Output ) {// system
				se = new CSimpleUtf8Encoder( (int)CSimpleUtf8Encoder.EncodingType.eSystem );
			} else {
				se = new CSimpleUtf8Encoder( (int)CSimpleUtf8Encoder.EncodingType.eJIS );
			}

			setUtf8( se.getString(byteString) );
		} catch(  IndexOutOfRangeException ) {
			throw new CJavaClassFileReadException( (int)CJavaClassFileReadException.Errors.eES_ConstantUtf8 );
		} catch(  EndOfStreamException ) {
			throw new CJavaClassFileReadException( (int)CJavaClassFileReadException.Errors.eES_ConstantUtf8 );
		}
	}


/** ConstantUTF8のデータを出力します。
* @param jw 出力先を指定します。
*/
	public override void emit( CJasminWriter jw ) {
		jw.Write( "{0} ", CJavaConstant.IDS_Utf8.PadRight(ID_PadTag) );
		int length = _length;
		jw.Write( "{0}{1}", "length = ".PadLeft(ID_PadName), Convert.ToString(length).PadRight(5) );
		jw.Write( ",{0}\"{1}\"", "utf8 = ".PadLeft(ID_PadName), getValue().ToString() ); 
	}


/** _utf8の値を変更します。
* _utf8の値と_lengthの値を変更します。
* @param utf8 変更する値を指定させます
*/
	public virtual void setUtf8( string utf8 ) {
		_utf8 = utf8;
		// The stored length is the decoded string's character count, which can differ from the
		// byte count read from the stream when characters take several bytes. A null argument
		// throws here.
		_length = utf8.Length;
	}

	public int getLength( ) { return _length; }

	protected string _utf8;
	protected int _length;
}
}
