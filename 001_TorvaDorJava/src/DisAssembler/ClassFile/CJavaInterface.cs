/*
 * Reads and holds a class file's interfaces table: a two-byte count followed by that many two-byte
 * constant pool indices, each kept in a CJavaInterfaceInfo. readBytes reads the count first, and
 * the count drives the loop that appends entries. getName resolves names only when asked, through
 * the constant pool shared with the owner. Read and lookup failures are rethrown as class file
 * exceptions that carry the position.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using System.IO;

using TorvaDor.IO;
using TorvaDor.Java.IO;
using TorvaDor.Java.DisAssembler.ClassFile.Constant;

namespace TorvaDor.Java.DisAssembler.ClassFile {
	/// <summary>
	/// Represents direct superinterfaces of this class or interface type, if any.
	/// </summary>
	public class CJavaInterfaceInfo : ICloneable
	{
		#region データメンバ
		public int _index;		// constant pool 内での Class を示す index
		#endregion

		#region コンストラクタ
		
		public CJavaInterfaceInfo() {}
		#endregion
		#region 操作
		public virtual Object Clone()
		{
			CJavaInterfaceInfo obj = new CJavaInterfaceInfo();
			obj._index = this._index;
			return obj;
		}
		#endregion
	}

	/// <summary>
	/// Represents a set of CJavaInterface.
	/// </summary>
	public class CJavaInterface : ICloneable
	{
		#region データメンバ
		/// <summary>
		/// The copy constructor and Clone pass this same reference on, so every copy reads from one
		/// pool.
		/// </summary>
		protected CJavaConstantPool _constantpool;		// ConstPool table 参照用
		/// <summary>
		/// Holds the count as read from the stream, while Count reports the list size. After a read
		/// that fails partway, the list is shorter than this value.
		/// </summary>
		protected int _count;	// 要素数
		protected ArrayList _interfaces;
		#endregion

		#region コンストラクタ

		public CJavaInterface( CJavaInterface org )
		{
			_constantpool = null;
			_interfaces   = null;

			// A null org makes org.ConstantPool throw NullReferenceException, which is reported as
			// ArgumentNullException.
			try {
				_constantpool = org.ConstantPool;
				// The list is assigned by reference, so this copy and org share the same entries.
				// Only Clone makes separate entry objects.
				Interfaces    = org.Interfaces;
			}catch( NullReferenceException ){
				throw new ArgumentNullException();
			}
		}
		
		public CJavaInterface( CJavaConstantPool constantpool )
		{
			_constantpool = constantpool;
			// readBytes appends to this list without clearing it, so a second call adds a second
			// set of entries.
			_interfaces   = new ArrayList();
		}
		#endregion

		#region 操作

		public virtual Object Clone()
		{
			CJavaInterface obj = new CJavaInterface( _constantpool );

			ArrayList iflist = new ArrayList();
			IEnumerator enm = _interfaces.GetEnumerator();
			// The MoveNext guard handles an empty list, which leaves the clone with an empty list.
			if( enm.MoveNext() )
			{
				do {
					iflist.Add( ((ICloneable)enm.Current).Clone() );
				}while( enm.MoveNext() );
			}
			obj.Interfaces = iflist;
			
			return obj;
		}

		#endregion
		#region デシリアライズ
		public void readBytes(System.IO.BinaryReader br)
		{
			int pos = 0;
			readCount( br );
			
			try {
				// A count of 2 makes two passes and reads 4 more bytes. A count of 0 reads nothing
				// beyond the count itself.
				while( pos < _count )
				{
					CJavaInterfaceInfo info = new CJavaInterfaceInfo();
					readInterface( br, info );
					_interfaces.Add(info);
					pos++;
				}
			}catch( CJavaClassFileReadException ex ){
				// pos is the number of entries read successfully, which is also the position of
				// the entry that failed.
				throw new CJavaClassFileReadException( 0, string.Format( "Interface: pos={0}", pos ), ex );	//eKinds以外
			}
		}
		//from BinaryReader
		public void readCount( System.IO.BinaryReader br )
		{
			try {
				byte[] bytes = br.ReadBytes( 2 );
				_count = ((int)bytes[0] << 8) | (int)bytes[1];
			}catch( IndexOutOfRangeException ){
				throw new CJavaClassFileReadException( 2028 );
			}
		}
		public void readInterface( System.IO.BinaryReader br, CJavaInterfaceInfo set_interface )
		{
			try {
				// A short read throws IndexOutOfRangeException here, which becomes error 2029, and
				// readBytes then wraps that error with the position.
				byte[] bytes = br.ReadBytes( 2 );
				int name_constpool_index = ((int)bytes[0] << 8) | (int)bytes[1];
				set_interface._index = name_constpool_index;
			}catch( IndexOutOfRangeException ){
				throw new CJavaClassFileReadException( 2029 );
			}
		}
		#endregion

		#region Property Count
		/// <summary>
		/// When overridden in a derived class, gets the number of elements currently contained.
		/// </summary>
		/// <value>
		/// The number of elements currently contained.
		/// </value>
		public virtual int Count{
			get{
				return _interfaces.Count;
			}
		}

		#endregion
		#region Property ConstantPool
		/// <summary>
		/// Represents Constant pool.
		/// </summary>
		public virtual CJavaConstantPool ConstantPool{
			get{
				return _constantpool;
			}
		}

		#endregion
		#region Property Interfaces
		/// <summary>
		/// Gets or sets the collection of the CJavaInterfaceInfo entry.
		/// </summary>
		public virtual ArrayList Interfaces{
			get{
				return _interfaces;
			}
			set{
				_interfaces = value;
			}
		}
		#endregion
		#region プロパティ
		/// <summary>
		/// Gets interface entry.
		/// </summary>
		[IndexerName("Interface")]
		public virtual CJavaInterfaceInfo this[ int index ]{
			get{
				CJavaInterfaceInfo iflist;
				try {
					// A wrong entry type gives error 4001, and an index outside the list gives
					// error 4016 with the position.
					iflist = (CJavaInterfaceInfo)_interfaces[index];
				}catch( InvalidCastException ){		// this[]
					throw new CJavaClassFileDataException( 4001 );
				}catch( ArgumentOutOfRangeException ){	// this[]
					throw new CJavaClassFileDataException( 4016, string.Format( "pos={0}", index ));
				}
				return iflist;
			}
		}
		#endregion

		///////////////////

		#region utility method

		/// <summary>
		/// Get an implemented interface name.
		/// </summary>
		public string getName(int index)
		{
			CJavaInterfaceInfo ifTbl = null;
			try {
				// ifTbl is assigned before toUtf8 runs, so the 4017 handler can report the pool
				// index. A pool index of 0 makes toUtf8 return an empty string.
				ifTbl = (CJavaInterfaceInfo)_interfaces[index];
				return _constantpool.toUtf8(ifTbl._index);
			}catch( InvalidCastException ){		// this['Interface']
				throw new CJavaClassFileDataException( 4001 );
			}catch( ArgumentOutOfRangeException ){	// this['Interface']
				throw new CJavaClassFileDataException( 4016, string.Format("Interface: pos={0}", index));
			}catch( CJavaClassFileDataException ex ){
				// Failures inside the pool lookup are wrapped with both the list position and the
				// pool index, and the original exception is kept as the inner exception.
				throw new CJavaClassFileDataException( 4017, string.Format("Interface: pos={0}, cp_index=#{1}", index, ifTbl._index), ex );
			}
		}
		#endregion
	}
}
