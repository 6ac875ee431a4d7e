/*
 * Holds a constant pool method reference as two 16-bit indices: one to a class entry and one to a
 * name-and-type entry. readBytes fills them from four big-endian bytes, emit prints them in
 * aligned columns, and Clone copies both through the copy constructor.
 */
namespace TorvaDor.Java.DisAssembler.ClassFile.Constant {
using System;
using System.IO;
using TorvaDor.Util;
using TorvaDor.Java.IO;

public class CJavaConstantMethodRef : CJavaConstant, IJavaConstantClass, IJavaConstantNameAndType
{
/** コンストラクタです。
* CJavaConstantMethodRefの複製を行います。
* @param org 複製を行うオリジナルを指定させます。
* @exception ArgumentNullException orgがnullの場合に発生しました。
*/
	public CJavaConstantMethodRef( CJavaConstantMethodRef org ) : base( (int)Tags.eMethodRef ) {
		_class_index = 0;
		_name_and_type_index = 0;
		// A null org fails on the first getter call, and that failure is rethrown as
		// ArgumentNullException.
		try {
			_class_index = org.getClass( );
			_name_and_type_index = org.getNameAndType( );
		} catch ( NullReferenceException ) { throw new ArgumentNullException(); }
	}

/** コンストラクタです。
* _class_index, _name_and_type_index の初期値を設定します。
* @param _class_index クラスインデックス番号を指定させます
* @param _name_and_type_index NameAndTypeインデックスを指定させます
*/
	public CJavaConstantMethodRef( int class_index, int name_and_type_index ) : base( (int)Tags.eMethodRef ) {
		_class_index = class_index;
		_name_and_type_index = name_and_type_index;
	}

/** コンストラクタです。
* _class_index, _name_and_type_index の初期値を設定します。
*/
	public CJavaConstantMethodRef( ) : base( (int)Tags.eMethodRef ) { _class_index = 0; _name_and_type_index = 0; }


/** クローンを生成します。
* @return クローンを返します。
*/
	public override object Clone() {
		return new CJavaConstantMethodRef( this );
	}


/** _class_indexの値を変更します。
* @param class_index 変更する値
*/
	public virtual void setClass( int class_index ) { _class_index = class_index; }

/** _class_indexを返します。
* @return _class_indexを返します。
*/
	public virtual int getClass( ) { return _class_index; }

/** _name_and_type_indexに値を設定します。
* @param name_and_type_index 変更する値を指定
*/
	public virtual void setNameAndType( int name_and_type_index ) { _name_and_type_index = name_and_type_index; }

/** _name_and_type_indexの値を返します。
* @return _name_and_type_indexを返しま。
*/
	public virtual int getNameAndType( ) { return _name_and_type_index; }

/** ConstantMethodRefに対する出力を行います。
* @param jw 出力先へのインスタンスを指定させます。
*/
	public override void emit( CJasminWriter jw ) {
		// Prints the padded label, then each index after a "#" caption that is left-padded to
		// ID_PadName. Each index is right-padded to four characters so that following text lines
		// up.
		jw.Write( "{0} ", IDS_MethodRef.PadRight(ID_PadTag) );
		jw.Write( "{0}#{1}", "class = ".PadLeft(ID_PadName), Convert.ToString(getClass()).PadRight(4) );
		jw.Write( ",{0}#{1}", "name_and_type = ".PadLeft(ID_PadName), Convert.ToString(getNameAndType()).PadRight(4) );
	}


/** ConstantMethodRefに対する読み込みを行います。
* @param is 読み込みを行うストリームを指定させます。
* @exception CJavaClassFileReadexception ファイル読み込み時に不足したことを知らせます。
*/
	public override void readBytes( BinaryReader br ) {
		try {
			byte[] buf = (byte[])br.ReadBytes(4);
			// The first two bytes are the class index and the next two the name-and-type index,
			// high byte first. Bytes 00 05 00 0C give 5 and 12. A short read fails on indexing and
			// is reported as eES_ConstantMethodRef.
			_class_index = ( buf[0] << 8 ) | buf[1];
			_name_and_type_index = ( buf[2] << 8 ) | buf[3];
		} catch ( IndexOutOfRangeException ) {
			throw new CJavaClassFileReadException( (int)CJavaClassFileReadException.Errors.eES_ConstantMethodRef );
		}
	}

	/// <summary>
	/// Both values are unsigned 16-bit indices from the file, so after readBytes they lie in 0 to
	/// 65535.
	/// </summary>
	protected int _class_index;
	protected int _name_and_type_index;
}
}
