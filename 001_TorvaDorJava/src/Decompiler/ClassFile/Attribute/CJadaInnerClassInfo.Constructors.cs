/*
 * Constructors that start with the inner class, outer class and name keys all null; the copying
 * constructor first passes its CJavaInnerClassInfo to the base class.
 */
using TorvaDor.Java.DisAssembler.ClassFile.Attribute;

namespace TorvaDor.Java.Decompiler.ClassFile.Attribute
{
	public partial class CJadaInnerClassInfo
	{
		public CJadaInnerClassInfo() : base()
		{
			this.inner_class_key	= null;
			this.outer_class_key	= null;
			this.name_key			= null;
		}

		/// <summary>
		/// 添字とアクセスフラグだけを写します。キーは呼び出し側で設定します。
		/// </summary>
		public CJadaInnerClassInfo( CJavaInnerClassInfo parent ) : base( parent )
		{
			this.inner_class_key	= null;
			this.outer_class_key	= null;
			this.name_key			= null;
		}
	}
}
