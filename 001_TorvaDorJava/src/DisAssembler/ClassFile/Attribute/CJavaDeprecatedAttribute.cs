using System;

using TorvaDor.Java;
using TorvaDor.Java.IO;
using TorvaDor.Java.DisAssembler.ClassFile;
using TorvaDor.Java.DisAssembler.ClassFile.Constant;

namespace TorvaDor.Java.DisAssembler.ClassFile.Attribute
{
	/// <summary>
	/// Represents DeprecatedAttribute_attribute of
	/// Java.DisAssembler.ClassFile structure.
	/// </summary>
	public class CJavaDeprecatedAttribute : CJavaAttribute
	{
		#region コンストラクタ
		public CJavaDeprecatedAttribute() : base()
		{
		}
		#endregion

		#region 操作

		/// <summary> Create a new CJavaDeprecatedAttribute object that is a copy of the current instance. </summary>
		/// <returns> The object is CJavaDeprecatedAttribute type. </returns>
		public override Object Clone()
		{
			CJavaDeprecatedAttribute cpy = new CJavaDeprecatedAttribute();
			cpy.set( this );
			return cpy;
		}

		/// <summary> Copy DeprecatedAttribute_attribute structure. (Called by CJavaDeprecatedAttribute::Clone() method.) </summary>
		public override void set(CJavaAttribute attr)
		{
			// ... Do Nothing
		}
		
		public override void emit(CJasminWriter jw)
		{
			jw.TabbedWriteLine(".deprecated");
		}

		/// <summary>
		/// Returns the identifier for the end user derived CJavaDeprecatedAttribute.
		/// </summary>
		/// <returns>It is CJavaAttribute::Kinds.eDeprecated.</returns>
		public override int getIdentifier()
		{
			// Lies in the annotate group, so isAnnotate is true even though the attribute has no
			// body.
			return (int)CJavaAttribute.Kinds.eDeprecated;	// 0x00400002
		}
		#endregion
	}
}
