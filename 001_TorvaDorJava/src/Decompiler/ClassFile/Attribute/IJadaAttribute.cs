using System.IO;
using TorvaDor.Java.IO;
using TorvaDor.Java.Collections;

namespace TorvaDor.Java.Decompiler.ClassFile.Attribute
{
	/// <summary>An attribute that can print itself as Java source.</summary>
	public interface IJadaAttribute
	{
		void emit(CJavaWriter jw);
	}

	/// <summary>An annotation element value read through the decompiler's pool and printed as Java source.</summary>
	public interface IJadaElementValue
	{
		void readBytes(CJadaConstantPool constantpool, BinaryReader br);
		void emit(CJavaWriter jw, ISymboltable r_isymbol_tbl);
	}
}
