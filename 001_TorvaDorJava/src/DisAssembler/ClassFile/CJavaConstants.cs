using TorvaDor.Java.DisAssembler.ClassFile.Constant;

namespace TorvaDor.Java.DisAssembler.ClassFile
{
	/// <summary>
	/// Constant pool tags under the names the decompiler uses; the values are CJavaConstant.Tags.
	/// </summary>
	public sealed class CJavaConstants
	{
		public const int TAG_UTF8			= (int)CJavaConstant.Tags.eUtf8;
		public const int TAG_CLASS			= (int)CJavaConstant.Tags.eClass;
		public const int TAG_FIELDREF		= (int)CJavaConstant.Tags.eFieldRef;
		public const int TAG_NAMEANDTYPE	= (int)CJavaConstant.Tags.eNameAndType;

		private CJavaConstants() { }
	}

	/// <summary>
	/// Class file constants (CONSTANT_String tag).
	/// </summary>
	public sealed class IClassFile
	{
		public const int ID_CONSTANT_STRING	= (int)CJavaConstant.Tags.eString;

		private IClassFile() { }
	}
}
