/*
 * Holds the source-file attribute, whose body is a single big-endian 16-bit constant-pool index.
 * readBytes reads only that body; the name and length come from the header that the caller read
 * and passed in through set. A short read becomes error 2011.
 */
using System;

namespace TorvaDor.Java.DisAssembler.ClassFile.Attribute
{
	/// <summary>
	/// Summary description for CJavaSourceFile.
	/// </summary>
	public class CJavaSourceFile : CJavaAttribute
	{
		protected int _sourcefile_index;
		public CJavaSourceFile():base()
		{
			_sourcefile_index =0x00;
		}
		public override object Clone()
		{
			CJavaSourceFile attr = new CJavaSourceFile();
			attr.set( this );
			return attr;
		}
		public override void set( CJavaAttribute attr )
		{
			base.set( attr);
			CJavaSourceFile sattr = attr as CJavaSourceFile;
			if(sattr != null)
				_sourcefile_index = sattr._sourcefile_index;
		}
		public override void readBytes( System.IO.BinaryReader br )
		{
			readSourceFileIndex( br );
		}
		public override int getIdentifier() {
			return (int)CJavaAttribute.Kinds.eSourceFile;
		}
		public virtual int SourceFileIndex {
			get{ return _sourcefile_index;}
			set{ _sourcefile_index = value; }
		}
		public virtual void readSourceFileIndex( System.IO.BinaryReader br )
		{
			try{
				byte[] value = br.ReadBytes(2);
				_sourcefile_index = ((value[0]&0xff) << 8 |(value[1]&0xff));
			} catch(IndexOutOfRangeException ) {throw new CJavaClassFileReadException( 2011 );}			
		}
	}
}
