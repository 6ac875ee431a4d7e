using System;
using System.IO;

using TorvaDor.IO;
using TorvaDor.Java.IO;
using TorvaDor.Java.DisAssembler.ClassFile;

namespace TorvaDor.Java.DisAssembler.ClassFile.Constant {
	/// <summary>
	/// Represents a interface reference.
	/// </summary>
	public class CJavaConstantInterfaceMethodRef : CJavaConstant,
			IJavaConstantClass,
			IJavaConstantNameAndType
	{
		#region データメンバ
		protected int _class_index;
		protected int _name_and_type_index;
		#endregion

		#region コンストラクタ
		//コピーコンストラクタ
		public CJavaConstantInterfaceMethodRef( CJavaConstantInterfaceMethodRef org ) : base( (int)Tags.eInterfaceMethodRef )
		{
			_class_index         = 0;
			_name_and_type_index = 0;
			try {
				// A null source surfaces as NullReferenceException here and is rethrown as
				// ArgumentNullException.
				_class_index         = org.getClass();
				_name_and_type_index = org.getNameAndType();
			}catch( NullReferenceException ){
				throw new System.ArgumentNullException();
			}
		}
		/// <summary>
		/// Initializes a new instance of the CJavaConstantInterfaceMethodRef
		/// with the specified class_index and name_and_type_index.
		/// </summary>
		/// <param name="class_index">
		/// The index of ConstantPool pool, ConstantClass entry.
		/// </param>
		/// <param name="name_and_type_index">
		/// The index of ConstantPool pool, 
		/// ConstantNameAndType entry.
		/// </param>
		public CJavaConstantInterfaceMethodRef(int class_index,
			int name_and_type_index) : base( (int)Tags.eInterfaceMethodRef )
		{
			_class_index         = class_index;
			_name_and_type_index = name_and_type_index;
		}

		/// <summary>
		/// Initializes a new instance of the CJavaConstantInterfaceMethodRef.
		/// </summary>
		public  CJavaConstantInterfaceMethodRef() : base( (int)Tags.eInterfaceMethodRef )
		{
			_class_index         = 0;
			_name_and_type_index = 0;
		}
		#endregion
		
		#region 操作

		public override Object Clone()
		{
			return new CJavaConstantInterfaceMethodRef( this );
		}

		public virtual void setClass( int class_index ) { _class_index = class_index; }
		public virtual int  getClass() { return _class_index; }

		public virtual void setNameAndType( int name_and_type_index ) { _name_and_type_index = name_and_type_index; }
		public virtual int  getNameAndType() { return _name_and_type_index; }
		
		public override void emit( CJasminWriter jw )
		{
			jw.Write( "{0} ", CJavaConstant.IDS_InterfaceMethodRef.PadRight(20) );
			// Unlike the field reference listing, the index is right-aligned in 4 columns with no
			// '#' prefix.
			jw.Write( "{0}{1,4}", "class = ".PadLeft(13), getClass() );
			jw.Write( ",{0}{1,4}", "name_and_type = ".PadLeft(13), getNameAndType() );
		}

		#endregion
		#region デシリアライズ
		//from BinaryReader
		public override void readBytes( System.IO.BinaryReader br )
		{
			try {
				// A short read at end of stream gives a smaller array, and the out-of-range index
				// becomes read error 2018.
				byte[] bytes = br.ReadBytes( 4 );
				// Both indexes are big-endian u2 values, so bytes 00 03 01 00 give class 3 and
				// name-and-type 256.
				_class_index         = ((int)bytes[0] << 8) | (int)bytes[1];
				_name_and_type_index = ((int)bytes[2] << 8) | (int)bytes[3];
			}catch( IndexOutOfRangeException ){
				throw new CJavaClassFileReadException( 2018 );
			}
		}

		#endregion
	}
}
