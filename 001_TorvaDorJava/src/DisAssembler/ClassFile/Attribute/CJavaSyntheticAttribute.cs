using System;

using TorvaDor.Java;
using TorvaDor.Java.IO;
using TorvaDor.Java.DisAssembler.ClassFile;
using TorvaDor.Java.DisAssembler.ClassFile.Constant;

namespace TorvaDor.Java.DisAssembler.ClassFile.Attribute
{
	/// <summary>
	/// Represents Synthetic_attribute of
	/// Java.DisAssembler.ClassFile structure.
	/// </summary>
	public class CJavaSyntheticAttribute : CJavaAttribute
	{
		#region シリアライズ
		// コンストラクタ
		public CJavaSyntheticAttribute( CJavaConstantPool constantpool ) : base( constantpool )
		{
		}
		public CJavaSyntheticAttribute() : base()
		{
		}
		#endregion
		#region 操作

		/// <summary> Create a new CJavaSyntheticAttribute object that is a copy of the current instance. </summary>
		/// <returns> The object is CJavaSyntheticAttribute type. </returns>
		public override Object Clone()
		{
			CJavaSyntheticAttribute cpy = new CJavaSyntheticAttribute();
			cpy.set( this );
			return cpy;
		}

		/// <summary> Copy Synthetic_attribute structure. (Called by CJavaSyntheticAttribute::Clone() method.) </summary>
		public override void set(CJavaAttribute attr)
		{
			// Synthetic has no body beyond the header, so only the base fields are copied.
			base.set(attr);
		}
		
		/// <summary>
		/// Returns the identifier for the end user derived CJavaSyntheticAttribute.
		/// </summary>
		/// <returns>It is CJavaAttribute::Kinds.eSynthetic.</returns>
		public override int getIdentifier()
		{
			// Lies in the default group, so isDefault is true.
			return (int)CJavaAttribute.Kinds.eSynthetic;		// 0x00200001
		}
		
		public override void emit(CJasminWriter jw)
		{
			base.emit(jw);
		}
		#endregion
	}
}
