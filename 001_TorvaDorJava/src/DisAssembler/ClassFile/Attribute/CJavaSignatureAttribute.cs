using System;
using System.IO;

using TorvaDor.IO;
using TorvaDor.Java;
using TorvaDor.Java.IO;
using TorvaDor.Java.DisAssembler.ClassFile;
using TorvaDor.Java.DisAssembler.ClassFile.Constant;

namespace TorvaDor.Java.DisAssembler.ClassFile.Attribute
{
	/// <summary>
	/// Represents Signature_attribute of
	/// Java.DisAssembler.ClassFile structure.
	/// </summary>
	public class CJavaSignatureAttribute : CJavaAttribute
	{
		#region データメンバ
		public int _signature_index;
		#endregion

		#region コンストラクタ
		public CJavaSignatureAttribute() : base()
		{
			_signature_index = 0;
		}
		#endregion

		#region 操作

		/// <summary> Create a new CJavaSignatureAttribute object that is a copy of the current instance. </summary>
		/// <returns> The object is CJavaSignatureAttribute type. </returns>
		public override Object Clone()
		{
			CJavaSignatureAttribute cpy = new CJavaSignatureAttribute();
			cpy.set( this );
			return cpy;
		}

		/// <summary> Copy Signature_attribute structure. (Called by CJavaSignatureAttribute::Clone() method.) </summary>
		public override void set(CJavaAttribute attr)
		{
			base.set(attr);
			
			// The signature index is copied only when the source is also a Signature attribute.
			CJavaSignatureAttribute copy = attr as CJavaSignatureAttribute;
			if( copy != null)
			{
				this._signature_index = copy._signature_index;
			}
		}

		#endregion
		#region // デシリアライズ and プロパティ
		//from BinaryReader
		public override void readBytes(System.IO.BinaryReader br)
		{
			base.readNameIndex( br );
			base.readLength( br );
			readBytesIndex( br );
		}
		//from BinaryReader
		public virtual int readBytesIndex( System.IO.BinaryReader br )
		{
			try {
				byte[] bytes = br.ReadBytes( 2 );
				// Big-endian u2 index into the pool; bytes 01 00 give 256.
				int index = ((int)bytes[0] << 8) | (int)bytes[1];
				_signature_index = index;
				return( index );
			}catch( IndexOutOfRangeException ){
				throw new CJavaClassFileReadException( 2056 );
			}
		}
		#endregion

		/// <summary>
		/// Returns the identifier for the end user derived CJavaSignatureAttribute.
		/// </summary>
		/// <returns>It is CJavaAttribute::Kinds.eSignature.</returns>
		public override int getIdentifier()
		{
			return (int)Kinds.eSignature;	// 0x0020000a
		}

	}
}
