/*
 * Reports failures while reading a Java class file as numbered codes: 2000-range errors and
 * 3000-range warnings. The code is held by the base class. A public Warn flag decides which of two
 * static message tables gives its text; the static constructor fills both tables once.
 * ErrorMessage joins a prefix, the base message and the table text, and gets the table index by
 * subtracting the range start from the code.
 */
namespace TorvaDor.Java {
using System;
using System.Text;
public class CJavaClassFileReadException : CJavaClassFileException {
	/// <summary>
	/// Error codes run without gaps from 2000 to 2058, so the code minus 2000 is the index of its
	/// message. A new member needs a message at the matching offset and a larger ErrorMessages
	/// array.
	/// </summary>
	public enum Errors {
		eUnknown = 2000,
		eNotUseFile = 2001,
		eUnMatchClassName = 2002,
		eUnknownMagic = 2003,

		/// <summary>
		/// Each eES_ member names a place in the class file where the bytes ran short. The constant
		/// readers in this document throw the matching code when a fixed-length read comes back
		/// shorter than asked.
		/// </summary>
		eES_Magic = 2004,
		eES_Major = 2005,
		eES_Minor = 2006,
		eES_Accessflag = 2007,
		eES_ThisClass = 2008,
		eES_SuperClass = 2009,
		eES_ClassAttrLength = 2010,
		eES_SourceFile = 2011,
		eES_InnerClassNumberOfClasses = 2012,
		eES_InnerClassInfo = 2013,
		eES_ConstantPoolCount = 2014,
		eES_ConstantPoolTag = 2015,
		eConstantUnknownTag = 2016,
		eES_ConstantUtf8 = 2017,
		eES_ConstantInteger = 2018,
		eES_ConstantFloat = 2019,
		eES_ConstantLong = 2020,
		eES_ConstantDouble = 2021,
		eES_ConstantClass = 2022,
		eES_ConstantString = 2023,
		eES_ConstantFieldRef = 2024,
		eES_ConstantMethodRef = 2025,
		eES_ConstantInterfaceMethodRef = 2026,
		eES_ConstantNameAndType = 2027,
		eES_InterfaceCount = 2028,
		eES_InterfaceInfo = 2029,
		eES_FieldCount = 2030,
		eES_FieldInfo = 2031,
		eES_FieldAttrCount = 2032,
		eES_FieldConstValue = 2033,
		eES_MethodCount = 2034,
		eES_MethodInfo = 2035,
		eES_MethodLengthOfAttribute = 2036,
		eES_MethodAttrExceptionNumberOfExceptions = 2037,
		eES_MethodAttrException = 2038,
		eES_CodeAttr = 2039,
		eES_CodeAttrNumberOfCode = 2040,
		eES_CodeAttrCode = 2041,
		eES_CodeAttrMaxLocals = 2042,
		eES_CodeAttrMaxStack = 2043,
		eCodeAttrUnknownCode = 2044,
		eES_CodeAttrLengthOfException = 2045,
		eES_CodeAttrExceptionInfo = 2046,
		eES_LineNumberAttrTableLength = 2047,
		eES_LineNumberAttrInfo = 2048,
		eES_LocalVariableAttrTableLength = 2049,
		eES_LocalVariableAttrInfo = 2050,
		eES_EnclosingMethodClassIndex = 2051,
		eES_EnclosingMethodMethodIndex = 2052,
		eES_AttrLength = 2053,
		eES_AttrNameIndex = 2054,
		eES_AttrInfo = 2055,
		eES_SignatureIndex = 2056,
		eES_LocalVariableTypeTable = 2057,
		eES_LocalVariableType = 2058
	}

	/// <summary>
	/// Warning codes start at 3000 and are looked up in WarnMessages with the code minus 3000, but
	/// only when Warn is true.
	/// </summary>
	public enum Warns {
		eUnuseLocalVariableTable = 3000,
		eLocalVariableTableDuplicateInfo = 3001,
		eLocalVariableTableIllegalName = 3002,
		eLocalVariableTableLackOfInfo = 3003,
	}

	public CJavaClassFileReadException( int error_id, string message, CJavaException inner_exception ) : base( error_id, message, inner_exception ) { }
	public CJavaClassFileReadException( int error_id, string message ) : base( error_id, message ) { }
	/// <summary>
	/// Passes an empty string as the message, so ErrorMessage shows nothing between the prefix and
	/// the separating space.
	/// </summary>
	public CJavaClassFileReadException( int error_id ) : base( error_id, "" ) { }

	/// <summary>
	/// Builds "error* " or "warning* ", then the base message, a space and the table text. An id of
	/// -1 produces an empty string.
	/// </summary>
	public override string ErrorMessage {
		get {
			StringBuilder sb = new StringBuilder();
			try {
				if( _error_id != -1 ) {
					// Warn picks both the table and the prefix. It is a public field that starts
					// out false, so a 3000-range code must be thrown with Warn set to true or the
					// lookup falls into the catch.
					if( !this.Warn ) {
						sb.Append("error* ");
						sb.Append(base.Message);
						sb.Append(" ");
						// The id is used as an offset only when Warn is false, so a 3000-range id
						// here goes past the 59 entries and lands in the catch below.
						sb.Append(ErrorMessages[_error_id-2000]);

					} else {	// 警告
						sb.Append("warning* ");
						sb.Append(base.Message);
						sb.Append(" ");
						// For example, code 3001 with Warn set reads WarnMessages[1].
						sb.Append(WarnMessages[_error_id-3000]);
					}
				}
			} catch(  System.IndexOutOfRangeException ) {}

			// If the index fell outside a table, the catch keeps whatever was already appended, so
			// the result holds the prefix and base message without table text.
			return sb.ToString();
		}
	}

// warn
	public bool Warn;

	/// <summary>
	/// Sizes must equal the number of enum members (59 errors, 4 warnings), or the highest codes
	/// fall out of range.
	/// </summary>
	protected static string[] ErrorMessages = new string[ 59 ];
	/// <summary>
	/// Sized to the four Warns members, 3000 to 3003.
	/// </summary>
	protected static string[] WarnMessages = new string[ 4 ];

	/// <summary>
	/// Runs once before the class is first used and fills every slot of both arrays, so any
	/// in-range lookup finds a message and not null.
	/// </summary>
	static CJavaClassFileReadException( ) {
		ErrorMessages[ 0 ] = "クラスファイル読み込み中に不明なエラーが発生しました";
		ErrorMessages[ 1 ] = "ファイルが利用できません";
		ErrorMessages[ 2 ] = "ファイル名とバイトコード内のクラス名が一致しません";
		ErrorMessages[ 3 ] = "クラスファイルフォーマットエラーが発生しました (CAFEBABEが存在しません)";
		ErrorMessages[ 4 ] = "Magic読み込み時にバイトコードが不足しました";
		ErrorMessages[ 5 ] = "Major読み込み時にバイトコードが不足しました";
		ErrorMessages[ 6 ] = "Minor読み込み時にバイトコードが不足しました";
		ErrorMessages[ 7 ] = "Classfile Accessflag読み込み時にバイトコードが不足しました";
		ErrorMessages[ 8 ] = "Classfile This Class Index読み込み時にバイトコードが不足しました";
		ErrorMessages[ 9 ] = "Classfile Super Class Index読み込み時にバイトコードが不足しました";
		ErrorMessages[ 10 ] = "Classfile Attribute Length読み込み時にバイトコードが不足しました";
		ErrorMessages[ 11 ] = "SourcefileAttribute の読み込み時にバイトコードが不足しました";
		ErrorMessages[ 12 ] = "InnerClass NumberOfClasses の読み込み時にバイトコードが不足しました";
		ErrorMessages[ 13 ] = "InnerClass情報 の読み込み時にバイトコードが不足しました";
		ErrorMessages[ 14 ] = "ConstantPool Count の読み込み時にバイトコードが不足しました";
		ErrorMessages[ 15 ] = "ConstantPool Tag の読み込み時にバイトコードが不足しました";
		ErrorMessages[ 16 ] = "不明なConstant Tagを検出しました";
		ErrorMessages[ 17 ] = "ConstantUtf8 の読み込み時にバイトコードが不足しました";
		ErrorMessages[ 18 ] = "ConstantInteger の読み込み時にバイトコードが不足しました";
		ErrorMessages[ 19 ] = "ConstantFloat の読み込み時にバイトコードが不足しました";
		ErrorMessages[ 20 ] = "ConstantLong の読み込み時にバイトコードが不足しました";
		ErrorMessages[ 21 ] = "ConstantDouble の読み込み時にバイトコードが不足しました";
		ErrorMessages[ 22 ] = "ConstantClass の読み込み時にバイトコードが不足しました";
		ErrorMessages[ 23 ] = "ConstantString の読み込み時にバイトコードが不足しました";
		ErrorMessages[ 24 ] = "ConstantFieldRef の読み込み時にバイトコードが不足しました";
		ErrorMessages[ 25 ] = "ConstantMethodRef の読み込み時にバイトコードが不足しました";
		ErrorMessages[ 26 ] = "ConstantInterfaceMethodRef の読み込み時にバイトコードが不足しました";
		ErrorMessages[ 27 ] = "ConstantNameAndType の読み込み時にバイトコードが不足しました";
		ErrorMessages[ 28 ] = "Interface Count の読み込み時にバイトコードが不足しました";
		ErrorMessages[ 29 ] = "Interface 情報 の読み込み時にバイトコードが不足しました";
		ErrorMessages[ 30 ] = "Field Count の読み込み時にバイトコードが不足しました";
		ErrorMessages[ 31 ] = "Field情報 の読み込み時にバイトコードが不足しました";
		ErrorMessages[ 32 ] = "Field Attribute Count の読み込み時にバイトコードが不足しました";
		ErrorMessages[ 33 ] = "Field Attribute CountValue の読み込み時にバイトコードが不足しました";
		ErrorMessages[ 34 ] = "Method Count の読み込み時にバイトコードが不足しました";
		ErrorMessages[ 35 ] = "Method 情報 の読み込み時にバイトコードが不足しました";
		ErrorMessages[ 36 ] = "Method Attribute Count の読み込み時にバイトコードが不足しました";
		ErrorMessages[ 37 ] = "Method Attribute NumberOfExceptions の読み込み時にバイトコードが不足しました";
		ErrorMessages[ 38 ] = "Method Attribute Exceptions情報 の読み込み時にバイトコードが不足しました";
		ErrorMessages[ 39 ] = "CodeAttribute  の読み込み時にバイトコードが不足しました";
		ErrorMessages[ 40 ] = "CodeAttribute NumberOfCodes の読み込み時にバイトコードが不足しました";
		ErrorMessages[ 41 ] = "CodeAttribute Code情報 の読み込み時にバイトコードが不足しました";
		ErrorMessages[ 42 ] = "CodeAttribute MaxLocals  の読み込み時にバイトコードが不足しました";
		ErrorMessages[ 43 ] = "CodeAttribute MaxStack の読み込み時にバイトコードが不足しました";
		ErrorMessages[ 44 ] = "CodeAttributeのCode情報で不明なコードを検出しました";
		ErrorMessages[ 45 ] = "CodeAttribute LengthOfExceptions の読み込み時にバイトコードが不足しました";
		ErrorMessages[ 46 ] = "CodeAttribute CodeExceptions の読み込み時にバイトコードが不足しました";
		ErrorMessages[ 47 ] = "LineNumber Attribute Lengthの読み込み時にバイトコードが不足しました";
		ErrorMessages[ 48 ] = "LineNumber AttributeのLine情報 の読み込み時にバイトコードが不足しました";
		ErrorMessages[ 49 ] = "LocalVariableTable Attribute Length の読み込み時にバイトコードが不足しました";
		ErrorMessages[ 50 ] = "LocalVariableTable Attribute のlocal情報 の読み込み時にバイトコードが不足しました";
		ErrorMessages[ 51 ] = "EnclosingMethod Attribute のclass_index の読み込み時にバイトコードが不足しました";
		ErrorMessages[ 52 ] = "EnclosingMethod Attribute のmethod_index の読み込み時にバイトコードが不足しました";
		ErrorMessages[ 53 ] = "Attribute Length の読み込み時にバイトコードが不足しました";
		ErrorMessages[ 54 ] = "Attribute NameIndex の読み込み時にバイトコードが不足しました";
		ErrorMessages[ 55 ] = "Attribute 情報 の読み込み時にバイトコードが不足しました";
		ErrorMessages[ 56 ] = "Signature Attribute のindex の読み込み時にバイトコードが不足しました";
		ErrorMessages[ 57 ] = "LocalVariableTypeTable Attribute の読み込み時にバイトコードが不足しました";
		ErrorMessages[ 58 ] = "LocalVariableType Attribute の読み込み時にバイトコードが不足しました";
		WarnMessages[ 0 ] = "LocalVariableTable情報の読み込みに失敗しました";
		WarnMessages[ 1 ] = "LocalVariableTable Attribute内に同一の変数情報が2つ以上存在します";
		WarnMessages[ 2 ] = "LocalVariableTable Attributeで不正な名前が設定されています";
		WarnMessages[ 3 ] = "LocalVariableTable で変数情報が不足しています";
	}
}
}
