using System;
using System.IO;

using TorvaDor.IO;
using TorvaDor.Java.IO;
using TorvaDor.Java.DisAssembler.ClassFile;

namespace TorvaDor.Java.DisAssembler.ClassFile.Constant
{
	/// <summary>
	/// Represents a name and signature.
	/// </summary>
	public class CJavaConstantNameAndType : CJavaConstant
	{
		#region データメンバ
		protected int _name_index;
		protected int _type_index;
		#endregion
		
		#region コンストラクタ

		//コピーコンストラクタ
		public CJavaConstantNameAndType( CJavaConstantNameAndType org ) : base( (int)Tags.eNameAndType )
		{
			_name_index = 0;
			_type_index = 0;
			try {
				// Reading the source's fields directly means a null source throws
				// NullReferenceException, which is rethrown as ArgumentNullException.
				int name = org._name_index;
				_name_index = name;
				int type = org._type_index;
				_type_index = type;
			}catch( NullReferenceException ){
				throw new System.ArgumentNullException();
			}
		}
		
		/// <summary>
		/// Initializes a new instance of the CJavaConstantNameAndType
		/// with the specified name_index and signature_index.
		/// </summary>
		/// <param name="name_index">
		/// The index of ConstantPool pool, field name.
		/// </param>
		/// <param name="signature_index">
		/// The index of ConstantPool pool, field signature.
		/// </param>
		public CJavaConstantNameAndType( int name_index, int signature_index ) : base( (int)Tags.eNameAndType )
		{
			_name_index = name_index;
			_type_index = signature_index;
		}

		/// <summary>
		/// Initializes a new instance of the CJavaConstantNameAndType.
		/// </summary>
		public  CJavaConstantNameAndType() : base( (int)Tags.eNameAndType )
		{
			_name_index = 0;
			_type_index = 0;
		}
		#endregion

		#region 操作

		public override Object Clone()
		{
			return new CJavaConstantNameAndType( this );
		}

		public override void emit( CJasminWriter jw )
		{
			jw.Write( "{0} ", CJavaConstant.IDS_NameAndType.PadRight(20) );
			int name = _name_index;
			// The name index and then the descriptor index are written as '#n' padded to 4
			// characters.
			jw.Write( "{0}#{1}", "name = ".PadLeft(13), (Convert.ToString(name)).PadRight(4) );
			int type = _type_index;
			jw.Write( ",{0}#{1}", "descriptor = ".PadLeft(13), (Convert.ToString(type)).PadRight(4) );
		}
		
		#endregion
		#region デシリアライズ
		//from BinaryReader
		public override void readBytes( System.IO.BinaryReader br )
		{
			try {
				// Fewer than 4 bytes remaining shortens the array, and the index fault becomes
				// read error 2027.
				byte[] bytes = br.ReadBytes( 4 );
				// The first u2 is the name index and the second the descriptor index, both
				// big-endian; bytes 00 05 00 06 give 5 and 6.
				_name_index = ((int)bytes[0] << 8) | (int)bytes[1];
				_type_index = ((int)bytes[2] << 8) | (int)bytes[3];
			}catch( IndexOutOfRangeException ){
				throw new CJavaClassFileReadException( 2027 );
			}
		}

		#endregion

		#region Property Name

		/// <summary>
		/// Sets the index of ConstantPool pool, a field name.
		/// </summary>
		/// <param name="name_index">
		/// The index of ConstantPool pool, a field name.
		/// </param>
		public void setName( int name_index )
		{
			_name_index = name_index;
		}

		#endregion
		#region Property Type

		/// <summary>
		/// Sets the index of ConstantPool pool, a field type.
		/// </summary>
		/// <param name="type_index">
		/// The index of ConstantPool pool, a field type.
		/// </param>
		public void setType( int type_index )
		{
			_type_index = type_index;
		}
		#endregion

		#region Property Name

		/// <summary>
		/// Gets the index of ConstantPool pool, a field name.
		/// </summary>
		/// <returns>
		/// the index of ConstantPool pool, a field name.
		/// </returns>
		public int getName()
		{
			return _name_index;
		}

		#endregion
		#region Property Type

		/// <summary>
		/// Gets the index of ConstantPool pool, a field type.
		/// </summary>
		/// <returns>
		/// the index of ConstantPool pool, a field type.
		/// </returns>
		public int getType()
		{
			return _type_index;
		}

		#endregion
	}
}
