/*
 * Defines the payload that an element_value tag selects: one constant pool index for constants and
 * classes, two indices for enums, or a nested annotation. readBytes takes the big-endian bytes
 * from the reader. The two-argument emit writes Jasmin text resolved through the constant pool,
 * and the one-argument emit writes the raw indices.
 */
using System;
using System.IO;

using TorvaDor.Java;
using TorvaDor.Java.IO;
using TorvaDor.Java.DisAssembler.ClassFile;
using TorvaDor.Java.DisAssembler.ClassFile.Constant;

namespace TorvaDor.Java.DisAssembler.ClassFile.Attribute
{
	/// <summary>
	/// Represents *_annotations structure element of
	/// Java.DisAssembler.ClassFile structure.
	/// </summary>

	public class CJavaEVConstValue : IJavaElementValue
	{
		public int _const_value_index;

		public CJavaEVConstValue() {}

		public virtual void readBytes( System.IO.BinaryReader br )
		{
			byte[] bytes = br.ReadBytes( 2 );
			// The two bytes are big-endian, so 0x01,0x2C gives 300. At end of stream ReadBytes
			// returns a shorter array, and the indexing then throws IndexOutOfRangeException,
			// which is not caught here.
			_const_value_index = ((int)bytes[0] << 8) | (int)bytes[1];
		}
		/// <summary>
		/// The value only: a string is quoted, a number is written as its constant.
		/// </summary>
		public virtual void emit( CJavaConstantPool constantpool, CJasminWriter jw )
		{
			// A Utf8 entry, as the 's' tag uses, is quoted and escaped. Any other entry goes
			// through toLdc, which writes the value of the numeric, class or string constant.
			if( constantpool.get_Tag( _const_value_index ) == (int)CJavaConstant.Tags.eUtf8 ) {
				jw.Write( CJavaElementValue.quote( constantpool.toUtf8( _const_value_index ) ) );
			} else {
				jw.Write( constantpool.toLdc( _const_value_index ) );
			}
		}
		public virtual void emit( CJasminWriter jw )
		{
			jw.Write( Convert.ToString( _const_value_index ) );
		}
	}

	public class CJavaEVEnumConstValue : IJavaElementValue
	{
		public int _type_name_index;
		public int _const_name_index;

		public CJavaEVEnumConstValue() {}

		public virtual void readBytes( System.IO.BinaryReader br )
		{
			// The four bytes hold the type-name index and then the constant-name index, each
			// big-endian.
			byte[] bytes = br.ReadBytes( 4 );
			_type_name_index  = ((int)bytes[0] << 8) | (int)bytes[1];
			_const_name_index = ((int)bytes[2] << 8) | (int)bytes[3];
		}
		/// <summary>
		/// The constant name; the enum type is written with the tag by CJavaElementValue.
		/// </summary>
		public virtual void emit( CJavaConstantPool constantpool, CJasminWriter jw )
		{
			jw.Write( constantpool.toUtf8( _const_name_index ) );
		}
		public virtual void emit( CJasminWriter jw )
		{
			jw.Write( string.Format( "type_index={0}, const_name_index={1}", _type_name_index, _const_name_index ) );
		}
	}

	public class CJavaEVClassInfo : IJavaElementValue
	{
		public int _class_info_index;

		public CJavaEVClassInfo() {}

		public virtual void readBytes( System.IO.BinaryReader br )
		{
			byte[] bytes = br.ReadBytes( 2 );
			_class_info_index = ((int)bytes[0] << 8) | (int)bytes[1];
		}
		/// <summary>
		/// The class as a descriptor, e.g. "Ljava/lang/String;".
		/// </summary>
		public virtual void emit( CJavaConstantPool constantpool, CJasminWriter jw )
		{
			jw.Write( constantpool.toUtf8( _class_info_index ) );
		}
		public virtual void emit( CJasminWriter jw )
		{
			jw.Write( Convert.ToString( _class_info_index ) );
		}
	}

	public class CJavaEVAnnotation : IJavaElementValue
	{
		public CJavaAnnotation _annotation;

		public CJavaEVAnnotation( CJavaAnnotation ann )
		{
			_annotation = ann;
		}
		public CJavaEVAnnotation()
		{
			// The empty annotation is created up front so that readBytes can fill it in place.
			_annotation = new CJavaAnnotation();
		}

		public virtual void readBytes( System.IO.BinaryReader br )
		{
			_annotation.readBytes( br );
		}
		public virtual void emit( CJavaConstantPool constantpool, CJasminWriter jw )
		{
			_annotation.emit( constantpool, jw );
		}
		public virtual void emit( CJasminWriter jw )
		{
			_annotation.emit( jw );
		}
	}
}
