/*
 * Exposes the CJavaClassFileReadException.Errors values as int constants for class-file read
 * failures, so an int code compares equal to the matching enum member. The private constructor
 * keeps the class from being instantiated.
 */
namespace TorvaDor.Java
{
	/// <summary>
	/// CJavaClassFile の読み込みエラーの番号. The values are those of
	/// CJavaClassFileReadException.Errors, so ErrorMessage finds their text.
	/// </summary>
	public sealed class CJavaClassFileErrorCode
	{
		/// <summary>
		/// Each constant is a cast of an enum member, so renumbering the enum changes these values
		/// too.
		/// </summary>
		public const int FILE_IO_ERROR			= (int)CJavaClassFileReadException.Errors.eNotUseFile;
		public const int MISSMACH_CLASSNAME		= (int)CJavaClassFileReadException.Errors.eUnMatchClassName;
		public const int NOT_CLASSFILE			= (int)CJavaClassFileReadException.Errors.eUnknownMagic;
		public const int MISSING_MAGIC			= (int)CJavaClassFileReadException.Errors.eES_Magic;
		public const int MISSING_MAJOR			= (int)CJavaClassFileReadException.Errors.eES_Major;
		public const int MISSING_MINOR			= (int)CJavaClassFileReadException.Errors.eES_Minor;
		public const int MISSING_THIS_ACCESS	= (int)CJavaClassFileReadException.Errors.eES_Accessflag;
		public const int MISSING_THIS_CLASS		= (int)CJavaClassFileReadException.Errors.eES_ThisClass;
		public const int MISSING_SUPER_CLASS	= (int)CJavaClassFileReadException.Errors.eES_SuperClass;

		private CJavaClassFileErrorCode() { }
	}
}
