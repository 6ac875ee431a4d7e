using System;
using System.IO;

using TorvaDor.IO;
using TorvaDor.Java.IO;
using TorvaDor.Java.DisAssembler.ClassFile;

namespace TorvaDor.Java.DisAssembler.ClassFile.Constant
{
	/// <summary>
	/// Represents a field reference.
	/// </summary>
	public class CJavaConstantFieldRef : CJavaConstant,
			IJavaConstantClass,
			IJavaConstantNameAndType
	{
		#region データメンバ
		protected int _class_index;
		protected int _name_and_type_index;
		#endregion

		#region コンストラクタ
		// コピーコンストラクタ
		public CJavaConstantFieldRef( CJavaConstantFieldRef org ) : base( (int)Tags.eFieldRef )
		{
			// Fields are zeroed before the copy, so a null source fails with
			// ArgumentNullException.
			_class_index         = 0;
			_name_and_type_index = 0;
			try {
				_class_index         = org.getClass();
				_name_and_type_index = org.getNameAndType();
			}catch( NullReferenceException ){
				throw new System.ArgumentNullException();
			}
		}

		/// <summary>
		/// Initializes a new instance of the CJavaConstantFieldRef
		/// with the specified class_index and name_and_type_index.
		/// </summary>
		/// <param name="class_index">
		/// The index of ConstantPool pool, ConstantClass entry.
		/// </param>
		/// <param name="name_and_type_index">
		/// The index of ConstantPool pool, 
		/// ConstantNameAndType entry.
		/// </param>
		public CJavaConstantFieldRef(
			int class_index,
			int name_and_type_index
		) : base( (int)Tags.eFieldRef )
		{
			_class_index         = class_index;
			_name_and_type_index = name_and_type_index;
		}

		/// <summary>
		/// Initializes a new instance of the CJavaConstantFieldRef.
		/// </summary>
		public CJavaConstantFieldRef() : base( (int)Tags.eFieldRef )
		{
			_class_index         = 0;
			_name_and_type_index = 0;
		}
		#endregion
		
		#region 操作

		public override Object Clone()
		{
			return new CJavaConstantFieldRef( this );
		}

		public virtual void setClass( int class_index ) { _class_index = class_index; }
		public virtual int  getClass() { return _class_index; }

		public virtual void setNameAndType( int name_and_type_index ) { _name_and_type_index = name_and_type_index; }
		public virtual int  getNameAndType() { return _name_and_type_index; }
		
		public override void emit( CJasminWriter jw )
		{
			jw.Write( "{0} ", CJavaConstant.IDS_FieldRef.PadRight(20) );
			// The index is padded to 4 characters after the '#', so "#7" is written as "#7   " to
			// keep columns aligned.
			jw.Write( "{0}#{1}", "class = ".PadLeft(13), (Convert.ToString(getClass())).PadRight(4) );
			jw.Write( ",{0}#{1}", "name_and_type = ".PadLeft(13), (Convert.ToString(getNameAndType())).PadRight(4) );
		}

		#endregion
		#region デシリアライズ
		//from BinaryReader
		public override void readBytes( System.IO.BinaryReader br )
		{
			try {
				// ReadBytes returns fewer than 4 bytes at end of stream, so indexing past the
				// short array is what raises the exception turned into the read error.
				byte[] bytes = br.ReadBytes( 4 );
				// The two big-endian u2 values are the class index and the name-and-type index;
				// for bytes 00 07 00 1A this gives class 7 and name-and-type 26.
				_class_index         = ((int)bytes[0] << 8) | (int)bytes[1];
				_name_and_type_index = ((int)bytes[2] << 8) | (int)bytes[3];
			}catch( IndexOutOfRangeException ){
				throw new CJavaClassFileReadException( 2024 );
			}
		}

		#endregion
	}
}
