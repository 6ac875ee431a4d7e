using System;
using System.IO;

using TorvaDor.Java;
using TorvaDor.Java.DisAssembler.ClassFile;
using TorvaDor.Java.DisAssembler.ClassFile.Constant;

namespace TorvaDor.Java.DisAssembler.ClassFile.Attribute
{
	/// <summary>
	/// Represents ConstantValue_attribute of
	/// Java.DisAssembler.ClassFile structure.
	/// </summary>
	public class CJavaConstValue : CJavaAttribute
	{
		#region データメンバ
		protected int _constantvalue_index;
		#endregion

		#region コンストラクタ
		public CJavaConstValue() : base()
		{
			_constantvalue_index = 0;
		}
		#endregion

		#region 操作

		/// <summary> Create a new CJavaConstValue object that is a copy of the current instance. </summary>
		/// <returns> The object is CJavaConstValue type. </returns>
		public override Object Clone()
		{
			CJavaConstValue cpy = new CJavaConstValue();
			cpy.set( this );
			return cpy;
		}

		/// <summary> Copy ConstantValue_attribute structure. (Called by CJavaConstValue::Clone() method.) </summary>
		public override void set(CJavaAttribute attr)
		{
			base.set(attr);

			// Index copied only when the source is also a ConstValue; otherwise it keeps its
			// current value.
			CJavaConstValue copy = attr as CJavaConstValue;
			if( copy != null)
			{
				this._constantvalue_index = copy._constantvalue_index;
			}
		}
		
		/// <summary>
		/// Returns the identifier for the end user derived CJavaConstValue.
		/// </summary>
		/// <returns>It is CJavaAttribute::Kinds.eConstValue.</returns>
		public override int getIdentifier()
		{
			return (int)CJavaAttribute.Kinds.eConstValue;	// 0x00200004
		}

		#region Property
		
		public virtual int ConstantValueIndex
		{
			get { return _constantvalue_index; }
			set { _constantvalue_index = value; }
		}
		#endregion
		#endregion
		#region // デシリアライズ
		/// <summary>
		/// Deserialization ConstantValue_attribute structure
		/// from this ClassFile.
		/// </summary>
		/// <param name="br">	Input file stream.</param>
		public override void readBytes(System.IO.BinaryReader br)
		{
			// The attribute header comes first: a u2 name index and a u4 length, then the u2
			// constant value index.
			base.readNameIndex( br );
			base.readLength( br );
			readBytesIndex( br );
		}

		/// <summary>
		/// Deserialization ConstantValue_attribute structure
		/// from this ClassFile.
		/// </summary>
		/// <param name="br">	Input file stream.</param>
		public virtual void readBytesIndex( System.IO.BinaryReader br )
		{
			try {
				byte[] bytes = br.ReadBytes( 2 );
				// Big-endian u2; bytes 00 09 give index 9.
				_constantvalue_index = ((int)bytes[0] << 8) | (int)bytes[1];
			}catch( IndexOutOfRangeException ){
				throw new CJavaClassFileReadException( 2033 );
			}
		}
		#endregion
	}
}
