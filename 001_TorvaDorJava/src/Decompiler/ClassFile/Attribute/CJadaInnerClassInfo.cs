/*
 * Adds resolved keys for the inner class, outer class and simple name to an InnerClasses table
 * entry; the class attribute's reader fills them from the constant pool, and its lookups compare
 * against them.
 */
using System.IO;
using TorvaDor.Java.DisAssembler.ClassFile.Attribute;
using TorvaDor.Java.DisAssembler.ClassFile;

namespace TorvaDor.Java.Decompiler.ClassFile.Attribute
{
	public partial class CJadaInnerClassInfo : CJavaInnerClassInfo
	{
		/// <summary>
		/// These fields hide same-named base fields, so code that sees the object as a
		/// CJavaInnerClassInfo reads the base fields and not these keys.
		/// </summary>
		new public object				inner_class_key;
		new public object				outer_class_key;
		new public object				name_key;

		public override object Clone()
		{
			// The base data goes through copy constructors, while the keys are assigned separately
			// and shared by reference.
			CJadaInnerClassInfo	info =
				new CJadaInnerClassInfo( new CJavaInnerClassInfo( new CJavaInnerClassInfo( this ) ) );
			info.inner_class_key	= this.inner_class_key;
			info.name_key			= this.name_key;
			info.outer_class_key	= this.outer_class_key;
			return info;
		}

		public virtual void write( TextWriter tw )
		{
			tw.Write( "< inner class key: {0}", this.inner_class_key );
			tw.Write( ",outer class key: {0}", this.outer_class_key );
			tw.Write( ",name\t\t key: {0} >", this.name_key );
		}

		public virtual void writeln( TextWriter tw )
		{
			this.write( tw );
			tw.WriteLine( "" );
		}

		/// <summary>
		/// Copies the base data, then the three keys by reference.
		/// </summary>
		public void set( CJadaInnerClassInfo org )
		{
			base.set( org );
			this.name_key			= org.name_key;
			this.inner_class_key	= org.inner_class_key;
			this.outer_class_key	= org.outer_class_key;
		}
	}
}
