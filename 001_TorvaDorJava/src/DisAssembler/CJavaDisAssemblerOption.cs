using System;

using TorvaDor.IO;

namespace TorvaDor.Java.DisAssembler
{
	public class CJavaDisAssemblerOption
	{
		#region データメンバ

		/// <summary>
		/// The groups share low bits: eUsingAttrCode and eBehaviorOutVersion are both 0x01.
		/// </summary>
		public enum BitKinds {
			eConstantPool			= 0x100, 	// constant pool の出力指定

			eUsingAttrSignature		= 0x80,
			eUsingAttrAnnotate		= 0x40,
			eUsingAttrOuter			= 0x20,
			eUsingAttrInner			= 0x10,
			eUsingAttrSourceFile	= 0x08,
			eUsingAttrLineNumber	= 0x04,
			eUsingAttrLvt			= 0x02,
			eUsingAttrCode			= 0x01,

			eBehaviorIndex			= 0x03,			// Add index to Code attribute
			eBehaviorVerbose		= 0x02,			// Codeの命令実行
			eBehaviorOutVersion		= 0x01			// version情報出力
		};

		#endregion

		public static string Version     = "Jadap v0.01";
		public static string Copyright   = "example author";
		public static string Comment		= "";

		public static int BitBehavior		= 0x0000;		// default behavior
		/// <summary>
		/// -1 has every bit set, so each eUsingAttr flag tested against it is on by default.
		/// </summary>
		public static int BitUsingAttribute	= -1;		// VMコードでの can 使用時に使う attribute
		public static int BitDumpByteInfo	= 0x0000;

		public static int  Utf8Output		= 1;

	}
}
