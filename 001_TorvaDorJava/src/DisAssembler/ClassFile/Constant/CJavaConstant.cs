/*
 * Base of the constant pool entry types: it stores the numeric tag that says which kind of entry
 * an object is. Subclasses set the tag through the base constructor, override readBytes to parse
 * their bytes from a BinaryReader, and override emit to print one aligned line. The shared IDS_
 * labels and the two pad widths keep those lines in columns. The isConstant predicates let callers
 * test the kind without casting, and Clone is overridden so that a copy keeps the subclass's
 * fields.
 */
namespace TorvaDor.Java.DisAssembler.ClassFile.Constant {
using System;
using System.IO;
using TorvaDor.Util;
using TorvaDor.Java.IO;

public class CJavaConstant : System.ICloneable
{
	/// <summary>
	/// Values follow the class file tag numbers. Slots 0 and 2 have no entry kind here, and emit
	/// prints them as DEFAULT and UNKNOWN.
	/// </summary>
	public enum Tags {
		eUnknown0 = 0,
		eUtf8 = 1,
		eUnknown2 = 2,
		eInteger = 3,
		eFloat = 4,
		eLong = 5,
		eDouble = 6,
		eClass = 7,
		eString = 8,
		eFieldRef = 9,
		eMethodRef = 10,
		eInterfaceMethodRef = 11,
		eNameAndType = 12
	}

	public static String IDS_Unicode          = "UNICODE_TAG";
	/// <summary>
	/// Subclasses print these labels with PadRight(ID_PadTag). PadRight never truncates, so a label
	/// wider than 20 characters, such as the interface-method one, is written whole and pushes the
	/// later columns right.
	/// </summary>
	public static String IDS_Utf8             = "CONSTANT_Utf8         ";
	public static String IDS_Unknown          = "CONSTANT_UnknownTag_  ";
	public static String IDS_Integer          = "CONSTANT_Integer      ";
	public static String IDS_Float            = "CONSTANT_Float        ";
	public static String IDS_Long             = "CONSTANT_Long         ";
	public static String IDS_Double           = "CONSTANT_Double       ";
	public static String IDS_Class            = "CONSTANT_Class        ";
	public static String IDS_String           = "CONSTANT_String       ";
	public static String IDS_FieldRef         = "CONSTANT_Fieldref     ";
	public static String IDS_MethodRef        = "CONSTANT_Methodref    ";
	public static String IDS_InterfaceMethodRef = "CONSTANT_InterfaceMethodref";
	public static String IDS_NameAndType      = "CONSTANT_NameAndType  ";

	/// <summary>
	/// ID_PadTag is the width of the label column. ID_PadName is the width that subclasses PadLeft
	/// field captions such as "index = " to.
	/// </summary>
	public const int ID_PadTag = 20;
	public const int ID_PadName = 13;


/** コンストラクタです。
* tagを指定させます。
* @param tag タグを指定させます。
*/
	public CJavaConstant( int tag ) {
		// The tag is stored as given and not checked, so out-of-range values reach emit's default
		// case.
		_tag = tag;
	}

/** コンストラクタです。
*/
	public CJavaConstant( ) { _tag = 0; }


/** クローンを生成します。
* @return クローンを返します。
*/
	public virtual object Clone() {
		// Copies only the tag. Subclasses override this so their own fields are carried over
		// through their copy constructors.
		return new CJavaConstant( _tag );
	}


/** _tagに対するデータの読み込みを行います。
* @param is 入力ストリームを指定します。
* @exception CJavaClassFileReadException クラスファイル読み込み時に例外が発生したことを知らせます。
*/
	public virtual void readBytes( BinaryReader br ) {
	}


/** constant poolの出力を行います。
* @param jw 出力先のJasminWriterを指定します。
*/
	public virtual void emit( CJasminWriter jw ) {
		// The base output only names the kind. Any tag outside 0 to 12, negative or larger, falls
		// to the default case and prints UNKNOWN like tag 2.
		switch (_tag)
		{
		case (int)Tags.eUnknown0:
			jw.Write("tag = DEFAULT");
			break;
		case (int)Tags.eUtf8:
			jw.Write("tag = Utf8");
			break;
		case (int)Tags.eUnknown2:
			jw.Write("tag = UNKNOWN");
			break;
		case (int)Tags.eInteger:
			jw.Write("tag = Integer");
			break;
		case (int)Tags.eFloat:
			jw.Write("tag = Float");
			break;
		case (int)Tags.eLong:
			jw.Write("tag = Long");
			break;
		case (int)Tags.eDouble:
			jw.Write("tag = Double");
			break;
		case (int)Tags.eClass:
			jw.Write("tag = Class");
			break;
		case (int)Tags.eString:
			jw.Write("tag = String");
			break;
		case (int)Tags.eFieldRef:
			jw.Write("tag = FieldRef");
			break;
		case (int)Tags.eMethodRef:
			jw.Write("tag = MehtodRef");
			break;
		case (int)Tags.eInterfaceMethodRef:
			jw.Write("tag = IMethodRef");
			break;
		case (int)Tags.eNameAndType:
			jw.Write("tag = NameAndType");
			break;
		default:
			jw.Write("tag = UNKNOWN");
			break;
		}
	}

/** _tagに値を設定します。
* _tagに指定した値を設定する
* @param tag 設定するタグを指定させます。
*/
	public virtual void setTag( int tag ) { _tag = tag; }

/** タグの値を返します。
* @return _tagを返します。
*/
	public virtual int getTag( ) { return _tag; }


/** タグがConstantUtf8であるかを返します。
* タグの<BR>
* ・tagは _tagメンバを参照しています。
* <BR>
* @return ConstantUtf8ならtrue
*/
	public virtual bool isConstantUtf8( ) { return ( _tag == (int)Tags.eUtf8 ); }

/** タグがConstantClassであるかを返します。
* @return ConstantClassならtrue
*/
	public virtual bool isConstantClass( ) { return ( _tag == (int)Tags.eClass ); }

/** タグがConstantStringであるかを返します。
* @return ConstantStringならtrue
*/
	public virtual bool isConstantString( ) { return ( _tag == (int)Tags.eString ); }

/** タグがConstantIntegerであるかを返します。
* @return ConstantIntegerならtrue
*/
	public virtual bool isConstantInteger( ) { return ( _tag == (int)Tags.eInteger ); }

/** タグがConstantFloatであるかを返します。
* @return ConstantFloatならtrue
*/
	public virtual bool isConstantFloat( ) { return ( _tag == (int)Tags.eFloat ); }

/** タグがConstantLongであるかを返します。
* @return ConstantLongならtrue
*/
	public virtual bool isConstantLong( ) { return ( _tag == (int)Tags.eLong ); }

/** タグがConstantDoubleであるかを返します。
* @return ConstantDoubleならtrue
*/
	public virtual bool isConstantDouble( ) { return ( _tag == (int)Tags.eDouble ); }

/** タグがConstantFieldRefであるかを返します。
* @return ConstantFieldRrefならtrue
*/
	public virtual bool isConstantFieldRef( ) { return ( _tag == (int)Tags.eFieldRef ); }

/** タグがConstantMethodRefであるかを返します。
* @return ConstantMethodRrefならtrue
*/
	public virtual bool isConstantMethodRef( ) { return ( _tag == (int)Tags.eMethodRef ); }

/** タグがConstantInterfaceMethodRefであるかを返します。
* @return ConstantInterfaceMethodRefならtrue
*/
	public virtual bool isConstantIMethodRef( ) { return ( _tag == (int)Tags.eInterfaceMethodRef ); }

/** タグがConstantNameAndTypeであるかを返します。
* @return ConstantNameAndTypeならtrue
*/
	public virtual bool isConstantNameAndType( ) { return ( _tag == (int)Tags.eNameAndType ); }

/** デバック用の関数です。
* emit()を呼び出しますが
* なぜかBufferedStreamが使用できなかったため
* CJasminWriterをStreamとして使用しました。
* emit()を使用しない限りデバッガは機能しません。
*/
	public virtual void dbgPrintln() {
		// emit writes into a writer made just for this call, and Flush comes after it so that
		// anything the writer still holds is written out before the writer is dropped.
		CJasminWriter xx = new CJasminWriter();
		emit(xx);
		xx.Flush();
	}


/** クラスメンバの宣言をします。
* protectedで宣言されています。
*/
	protected int _tag;
	public object _obj;
}
}
