using System;
using System.Collections;
using System.Runtime.CompilerServices;
using System.IO;

using TorvaDor.Java.DisAssembler.ClassFile.Constant;

namespace TorvaDor.Java.DisAssembler.ClassFile {
	/// <summary>
	/// Represents Constant pool.
	/// </summary>
	public partial class CJavaConstantPool : ICloneable
	{

		#region データメンバ
		/// <summary>
		/// The number of entries in the constant pool table
		/// </summary>
		protected int _count; 
		/// <summary>
		/// Constant pool table.
		/// </summary>
		protected ArrayList _entrys; 
		#endregion

		#region コンストラクタ
		
		/// <summary>
		/// Copy constructor.
		/// </summary>
		/// <param name="org">	A source object </param>
		public CJavaConstantPool( CJavaConstantPool org )
		{
			_count   = 0;
			_entrys  = null;

			try {
				// Sharing the source's list means both pools see later changes to its entries.
				Entries = org.Entries;
			}catch( NullReferenceException ){
				throw new ArgumentNullException();
			}
		}

		/// <summary>
		/// Initializes a new instance of the CJavaConstantPool.
		/// </summary>
		public CJavaConstantPool()
		{
			// Entry 0 is a placeholder so that pool indexes, which start at 1, map directly onto
			// list positions.
			_count   = 1;
			_entrys  = new System.Collections.ArrayList();
			_entrys.Add( new CJavaConstant() );
		}
		
		#endregion

		#region 操作
		
		/// <summary>
		/// Create a new CJavaConstantPool object that is a copy
		/// of the current instance.
		/// </summary>
		public virtual Object Clone()
		{
			CJavaConstantPool obj = new CJavaConstantPool();

			ArrayList entrys = new ArrayList();
			IEnumerator enm = _entrys.GetEnumerator();
			// Each entry is cloned through ICloneable, so the copy keeps no shared entry objects;
			// an entry that is not ICloneable throws NullReferenceException.
			if( enm.MoveNext() )
			{
				do {
					ICloneable con = enm.Current as ICloneable;
					entrys.Add( con.Clone() );
				}while( enm.MoveNext() );
			}
			// Setting Entries also resets _count to the new list size, including the placeholder
			// at position 0.
			obj.Entries = entrys;
			
			return obj;
		}
		#endregion
		#region デシリアライズ
		public virtual void readBytes( System.IO.BinaryReader br )
		{
			// The count must be read before the entries, because it says how many entries follow.
			readCount( br );
			readEntry( br );
		}
		#endregion
		#region プロパティ

		/// <summary>
		/// 指定した index にある CJavaConstant オブジェクトの tag を得る
		/// </summary>
		public virtual int get_Tag( int index )
		{
		 	int tag;
			try {
		 		// A bad index, a null entry or a wrong type is reported as data error 4003 naming
		 		// the index.
		 		tag = this[index].getTag();
				return tag;
			}catch( InvalidCastException ){		// this[]
			}catch( NullReferenceException ){		// this[]
			}catch( ArgumentOutOfRangeException ){	// this[]
			}
			throw new CJavaClassFileDataException( 4003, string.Format( "constantpool index={0}", index  ));
		}
		#endregion
		#region Property ConstPoolCount
		/// <summary>
		/// Gets the number of entries in this constant pool.
		/// </summary>
		/// <returns>
		/// The number of entries in the constant pool table.
		/// </returns>
		public virtual int Count{
			get{
				ArrayList entrys = _entrys;
				// This is the list size, including the placeholder, not the count read from the
				// file.
				return (entrys != null) ? entrys.Count : 0;
			}
		}

		#endregion
		#region Property ConstPool

		/// <summary>
		/// Get the collection of constant structure.
		/// </summary>
		public virtual ArrayList Entries
		{
			set{
				// _count follows the list size, so it drops the value read by readCount.
				_count   = value.Count;
				_entrys  = value;
			}
			get{
				return _entrys;
			}
		}
		/// <summary>
		/// Gets the contents of constant pool.
		/// </summary>
		/// <returns>
		/// A CJavaConstant entry.
		/// </returns>
		[IndexerName("Entry")]
		public virtual CJavaConstant this[ int index ]{
			get{
				// エントリの値の取得。
				return _entrys[index] as CJavaConstant;
			}
		}
		#endregion
		#region デシリアライズ
		//from BinaryReader
		public void readCount( System.IO.BinaryReader br )
		{
			try {
				byte[] bytes = br.ReadBytes( 2 );
				// Big-endian u2 count; bytes 00 10 give 16.
				_count = ((int)bytes[0] << 8) | (int)bytes[1];
			}catch( IndexOutOfRangeException ){
				throw new CJavaClassFileReadException( 2014 );
			}
		}
		#endregion

		///////////////////

		#region utility method

		/// <summary>
		/// Get class name
		/// </summary>
		public string getClassFromReference( int class_index )
		{
			string class_name;
			try {
				CJavaConstantClass constClass = ((this[class_index])) as CJavaConstantClass;
				// The class entry's name index is resolved through toUtf8; a non-class entry gives
				// null and so data error 4009.
				class_name = this.toUtf8( ((CJavaConstantClass)constClass).getClass() );
				return class_name;
			}catch( InvalidCastException ){			// toUtf8
			}catch( NullReferenceException ){		// this[]
			}catch( ArgumentOutOfRangeException ){	// this[]
			}
			throw new CJavaClassFileDataException( 4009, string.Format( "constantpool index={0}", class_index ));
		}

		/// <summary>
		/// Get type string of the specified CONSTANT_NameAndType structure.
		/// </summary>
		public string getRealTypeFromReference( int signature_index )
		{
			CJavaConstant con;
			try {
				con = this[signature_index];
				// A field or method reference is followed through its name-and-type index, so
				// either that entry or a name-and-type entry itself can be passed.
				if( !con.isConstantNameAndType() )
				{
					IJavaConstantNameAndType typeAndName = (CJavaConstant)con as IJavaConstantNameAndType;
					con = this[ typeAndName.getNameAndType() ];
				}
				CJavaConstantNameAndType nameAndType = con as CJavaConstantNameAndType;
				// The descriptor index is resolved to text; any failure along the chain becomes
				// data error 4014.
				return string.Copy( this.toUtf8( nameAndType.getType() ) );
			}catch( InvalidCastException ){			// toUtf8
			}catch( NullReferenceException ){		// this[]
			}catch( ArgumentOutOfRangeException ){	// this[]
			}
			throw new CJavaClassFileDataException( 4014, string.Format( "constantpool index={0}", signature_index ));
		}

		/// <summary>
		/// Get name string of the specified CONSTANT_NameAndType structure.
		/// </summary>
		public string getNameFromReference( int name_index )
		{
			CJavaConstant con;
			try {
				con = this[name_index];
				if( !con.isConstantNameAndType() )
				{
					IJavaConstantNameAndType typeAndName = (CJavaConstant)con as IJavaConstantNameAndType;
					con = this[ typeAndName.getNameAndType() ];
				}
				CJavaConstantNameAndType nameAndType = con as CJavaConstantNameAndType;
				// Same lookup as the type version, but returns the name; both report failures as
				// 4014.
				return string.Copy( this.toUtf8( nameAndType.getName() ) );
			}catch( InvalidCastException ){			// toUtf8
			}catch( NullReferenceException ){		// this[]
			}catch( ArgumentOutOfRangeException ){	// this[]
			}
			throw new CJavaClassFileDataException( 4014, string.Format( "constantpool index={0}", name_index ));
		}

		/// <summary>
		/// Get the value of constant pool as a string.
		/// </summary>
		public string toUtf8( int index )
		{
			// Index 0 means no entry and gives an empty string rather than an error.
			if( index == 0 )
				return "";
			
			CJavaConstant con;
			try {
				con = this[index];
				if( con.isConstantUtf8() )
				{
					// UTF-8 entries give their own value, while class and string entries are
					// followed one step to the UTF-8 entry they name.
					return Convert.ToString( ((IJavaConstantValue)con).getValue() );
				}
				else if( con.isConstantClass() )
				{
					int name = ((CJavaConstantClass)con).getClass();
					con = this[name];
					return Convert.ToString( ((IJavaConstantValue)con).getValue() );
				}
				else if( con.isConstantString() )
				{
					int strcon = ((CJavaConstantString)con).getString();
					con = this[strcon];
					return Convert.ToString( ((IJavaConstantValue)con).getValue() );
				}
			}catch( NullReferenceException ){		// this[]
				throw new CJavaClassFileDataException( 4002, string.Format( "constantpool index={0}", index ));
			}catch( InvalidCastException ){		//
				throw new CJavaClassFileDataException( 4001, string.Format( "constantpool index={0}", index ));
			}catch( ArgumentOutOfRangeException ){	// this[]
			}
			// Any other entry type, or an index outside the pool, ends here as data error 4004.
			throw new CJavaClassFileDataException( 4004, string.Format( "constantpool index={0}", index ));
		}

		public string toLdc( int index )
		{
			// Index 0 gives an empty string, as in toUtf8.
			if( index == 0 )
				return "";
			
			CJavaConstant con;
			try {
				con = this[index];
				if( con.isConstantClass() )
				{
					int name = (con as CJavaConstantClass).getClass();
					// Class and string entries are followed to their text; numeric and UTF-8
					// entries are converted directly.
					return Convert.ToString( (this[name] as IJavaConstantValue).getValue() );
				}
				else if( con.isConstantString() )
				{
					int strcon = (con as CJavaConstantString).getString();
					return Convert.ToString( (this[strcon] as IJavaConstantValue).getValue() );
				}
				else if(	con.isConstantUtf8() || 
							con.isConstantInteger() || 
							con.isConstantFloat() || 
							con.isConstantDouble() || 
							con.isConstantLong() )
				{
					return Convert.ToString( (con as IJavaConstantValue).getValue() );
				}
			}catch( NullReferenceException ){		// this[]
				throw new CJavaClassFileDataException( 4002, string.Format( "constantpool index={0}", index ));
			}catch( InvalidCastException ){		//
				throw new CJavaClassFileDataException( 4001, string.Format( "constantpool index={0}", index ));
			}catch( ArgumentOutOfRangeException ){	// this[]
			}
			// Entry types not accepted by ldc, or an index outside the pool, give data error 4015.
			throw new CJavaClassFileDataException( 4015, string.Format( "constantpool index={0}", index ));
		}

		#endregion
	}
}
