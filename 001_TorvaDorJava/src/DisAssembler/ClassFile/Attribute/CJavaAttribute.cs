using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.IO;

using TorvaDor.IO;
using TorvaDor.Java.IO;
using TorvaDor.Java.DisAssembler.ClassFile.Constant;

namespace TorvaDor.Java.DisAssembler.ClassFile.Attribute
{
	/// <summary>
	/// Represents attribute_info of java classfile structure.
	/// </summary>
	public partial class CJavaAttribute : ICloneable
	{
		#region データメンバ

		protected int		_name_index;		// unsigned
		protected int		_length;			// unsigned
		protected byte []	_byte_info;			// format unknown
		
		/// <summary> This field contains Constant Pool tabel that has within ClassFile structure.</summary>
		protected CJavaConstantPool	_constantpool;

		#endregion

		#region コンストラクタ

		/// <summary> Copy constructor. </summary>
		public CJavaAttribute( CJavaAttribute org )
		{
			// set throws ArgumentNullException for a null source.
			this.set( org );
		}

		/// <summary> Initializes a new instance of the CJavaAttribute. </summary>
		/// <param name="constantpool">	Constant Pool tabel. </param>
		public CJavaAttribute( CJavaConstantPool constantpool )
		{
			_name_index   = 0;
			_length       = 0;
			_constantpool = constantpool;
		}

		/// <summary> Initializes a new instance of the CJavaAttribute. </summary>
		public CJavaAttribute()
		{
			_name_index = 0;
			_length     = 0;
		}

		#endregion

		#region 操作

		/// <summary> Create a new CJavaAttribute object that is a copy of the current instance. </summary>
		/// <returns> The object is CJavaAttribute type. </returns>
		public virtual Object Clone()
		{
			CJavaAttribute obj = new CJavaAttribute();
			obj.set( this );
			return obj;
		}
		
		#endregion

		#region プロパティ

		public virtual CJavaConstantPool ConstantPool
		{
			get { return _constantpool; }
			set { _constantpool = value; }
		}
		public virtual int NameIndex
		{
			get { return _name_index; }
			set { _name_index = value; }
		}
		public virtual int Length
		{
			get { return _length; }
			set { _length = value; }
		}
		public virtual byte[] ByteInfo
		{
			get { return _byte_info; }
			set { _byte_info = value; }
		}

		#endregion
		#region 外部プロパティ取得

		/// <summary> Get the collection of the specified kind of end user Attributes. </summary>
		public static System.Collections.ArrayList getAttributeByKind(
			System.Collections.ArrayList java_attribute_list,
			int kind)
		{
			System.Collections.ArrayList ret = new System.Collections.ArrayList();

			if( java_attribute_list != null )
			{
				for( int i=0; i < java_attribute_list.Count; i++ )
				{
					CJavaAttribute attr = (CJavaAttribute)java_attribute_list[i];
					// Matching uses any shared bit, so a kind mask such as eKindAnnotate selects
					// every attribute of that group.
					if( 0 != (attr.getIdentifier() & kind) )
					{
						ret.Add( attr );
					}
				}
			}
			return ret;
		}
		
		#endregion

		#region デシリアライズ
		
		/// <summary>
		/// Deserialization attribute_info structure from this ClassFile.
		/// </summary>
		/// <param name="br">	Input file stream.</param>
		public virtual void readBytes(System.IO.BinaryReader br)
		{
			readNameIndex( br );
			readLength( br );
		}

		/// <summary>
		/// Deserialization attribute_info structure from this ClassFile.
		/// </summary>
		/// <param name="br">	Input file stream.</param>
		public virtual byte[] readNameIndex(System.IO.BinaryReader br)
		{
			try {
				byte[] bytes = br.ReadBytes( 2 );
				_name_index = ((int)bytes[0] << 8) | (int)bytes[1];
				return( bytes );
			}catch( IndexOutOfRangeException ){
				throw new CJavaClassFileReadException( 2054 );
			}
		}

		/// <summary>
		/// Deserialization attribute_info structure from this ClassFile.
		/// </summary>
		/// <param name="br">	Input file stream.</param>
		public virtual byte[] readLength(System.IO.BinaryReader br)
		{
			try {
				byte[] bytes = br.ReadBytes( 4 );
				// Big-endian u4; bytes 00 00 01 02 give 258. A top byte of 0x80 or more gives a
				// negative int.
				_length = ((((((int)bytes[0] << 8) | (int)bytes[1]) << 8) | (int)bytes[2]) << 8) | (int)bytes[3];
				return( bytes );
			}catch( IndexOutOfRangeException ){
				throw new CJavaClassFileReadException( 2053 );
			}
		}

		/// <summary>
		/// Deserialization attribute_info structure from this ClassFile.
		/// </summary>
		/// <param name="br">	Input file stream.</param>
		public virtual byte[] readInfo(System.IO.BinaryReader br)
		{
			// A short read leaves a smaller array, stored before the check, and then raises read
			// error 2055.
			byte[] bytes = br.ReadBytes( this.Length );
			_byte_info = bytes;
			
			if( bytes.Length < this.Length ) {
				throw new CJavaClassFileReadException( 2055 );
			}
			return( _byte_info );
		}
		
		#endregion

		/// <summary>
		/// Copy attribute_info structure. (Called by CJavaAttribute::Clone() method.)
		/// </summary>
		public virtual void set(CJavaAttribute attr)
		{
			if( attr == null ) throw new ArgumentNullException();

			this.ConstantPool = attr.ConstantPool;
			this.NameIndex    = attr.NameIndex;
			this.Length       = attr.Length;
			// The byte array is shared with the source, not duplicated.
			this.ByteInfo     = attr.ByteInfo;
		}

		///////////////////////////

		/// <summary>
		/// Returns the identifier for the end user derived Attribute.
		/// </summary>
		/// <returns>It is CJavaAttribute::Kinds.</returns>
		public virtual int getIdentifier()
		{
			return (int)Kinds.eKindUnknown;
		}

		[return:MarshalAs(UnmanagedType.U1)]
		public bool isDefault()
		{
			// The low 20 bits hold the attribute number and the higher bits the group; eCode
			// 0x00200005 masked gives 0x00200000, which is eKindDefault.
			return( (this.getIdentifier() & (int)CJavaAttribute.Kinds.eKindMask) == (int)CJavaAttribute.Kinds.eKindDefault );
		}
		[return:MarshalAs(UnmanagedType.U1)]
		public bool isAnnotate()
		{
			return( (this.getIdentifier() & (int)CJavaAttribute.Kinds.eKindMask) == (int)CJavaAttribute.Kinds.eKindAnnotate );
		}
		
		/// <summary>
		/// Get the attribute identifier string with the attribute_name_index.
		/// </summary>
		/// <returns>Attribute name</returns>
		public string toStringOfName()
		{
			try {
				// A missing pool or an unresolvable name index gives null instead of an exception.
				return( _constantpool.toUtf8( _name_index ) );
			}catch( NullReferenceException ){			// this[]
			}catch( CJavaClassFileDataException ){	// toUtf8
			}
			return null;
		}

		/// <summary> Debug printing method for attribute_info structure. </summary>
		public virtual void dbgPrint()
		{
			CJasminWriter jw = new CJasminWriter();
			this.emit(jw);
		}
		
		#region Att_name_type

		public enum Kinds {
			eAnnotationDefault			= (((int)CJavaAttribute.Kinds.eKindAnnotate) | 0x0007), // "AnnotationDefault"
			eRuntimeInvisibleParameterAnnotations	= (((int)CJavaAttribute.Kinds.eKindAnnotate) | 0x0006), // "RuntimeInvisibleParameterAnnotations"
			eRuntimeInvisibleAnnotations	= (((int)CJavaAttribute.Kinds.eKindAnnotate) | 0x0005), // "RuntimeInvisibleAnnotations"
			eRuntimeVisibleParameterAnnotations		= (((int)CJavaAttribute.Kinds.eKindAnnotate) | 0x0004), // "RuntimeVisibleParameterAnnotations"
			eRuntimeVisibleAnnotations		= (((int)CJavaAttribute.Kinds.eKindAnnotate) | 0x0003), // "RuntimeVisibleAnnotations"
			eDeprecated	= (((int)CJavaAttribute.Kinds.eKindAnnotate) | 0x0002), // "Deprecated"
			eEnclosingMethod	= (((int)CJavaAttribute.Kinds.eKindDefault) | 0x000c), // "EnclosingMethod"
			eLocalVariableTypeTable	= (((int)CJavaAttribute.Kinds.eKindDefault) | 0x000b), // "LocalVariableTypeTable"
			eSignature	= (((int)CJavaAttribute.Kinds.eKindDefault) | 0x000a), // "Signature"
			eInnerClass	= (((int)CJavaAttribute.Kinds.eKindDefault) | 0x0008), // "InnerClass"
			eSourceFile	= (((int)CJavaAttribute.Kinds.eKindDefault) | 0x0007), // "SourceFile"
			eExceptions	= (((int)CJavaAttribute.Kinds.eKindDefault) | 0x0006), // "Exceptions"
			eCode	= (((int)CJavaAttribute.Kinds.eKindDefault) | 0x0005), // "Code"
			eConstValue	= (((int)CJavaAttribute.Kinds.eKindDefault) | 0x0004), // "ConstantValue"
			eLocalVariableTable		= (((int)CJavaAttribute.Kinds.eKindDefault) | 0x0003), // "LocalVariableTable"
			eLineNumberTable	= (((int)CJavaAttribute.Kinds.eKindDefault) | 0x0002), // "LineNumberTable"
			eSynthetic	= (((int)CJavaAttribute.Kinds.eKindDefault) | 0x0001), // "Synthetic"

			eKindAnnotate			= 0x00400000,	// "Annotate"
			eKindDefault			= 0x00200000,	// "Default"
			eKindUnknown			= 0x00100000,	// "Unknown"
			/// <summary>
			/// Clears the low 20 bits, leaving only the group bits.
			/// </summary>
			eKindMask	= ~0x000fffff,

			/// <summary>
			/// The 0x0009 code is used only here and is not shared with another default attribute.
			/// </summary>
			eClass		= eKindDefault | 0x0009,
			eUnknown	= eKindUnknown,
		}

		#endregion
	}

}
