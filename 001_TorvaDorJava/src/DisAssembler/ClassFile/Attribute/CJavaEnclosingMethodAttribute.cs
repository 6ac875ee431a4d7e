/*
 * Holds the enclosing-method attribute: two big-endian 16-bit constant-pool indices, one for the
 * class and one for the method. readBytes expects the stream at the attribute header and reads the
 * name index and length first. CJavaClassAttribute instead reads the header itself and calls
 * readBytesClassIndex and readBytesMethodIndex directly. set and Clone copy both indices.
 */
using System;
using System.IO;

namespace TorvaDor.Java.DisAssembler.ClassFile.Attribute
{
	/// <summary>
	/// Summary description for CJavaEnclosingMethodAttribute.
	/// </summary>
	public class CJavaEnclosingMethodAttribute : CJavaAttribute
	{
		#region vars
		public int _class_index;
		public int _method_index;
		#endregion
		#region ctor
		public CJavaEnclosingMethodAttribute():base()
		{
			_class_index = 0x00;
			_method_index = 0x00;
		}		
		#endregion
		#region ICloneable
		public override object Clone()
		{
			CJavaEnclosingMethodAttribute attr = new CJavaEnclosingMethodAttribute();
			attr.set(this);
			return attr;
		}
		public override void set( CJavaAttribute attr)
		{
			base.set( attr );
			CJavaEnclosingMethodAttribute eattr = attr as CJavaEnclosingMethodAttribute;
			if(eattr!=null) {
				_class_index = eattr._class_index;
				_method_index = eattr._method_index;
			}
		}
		#endregion
		#region dump method
		public override void readBytes(BinaryReader br)
		{
			base.readNameIndex( br );
			base.readLength( br );
			readBytesClassIndex( br );
			readBytesMethodIndex( br );
		}
		public override int getIdentifier()
		{
			return (int)CJavaAttribute.Kinds.eEnclosingMethod;
		}
		/// <summary>
		/// Stores and returns the class index; a short read makes the indexing throw, which is
		/// reported as error 2051 (2052 for the method index below).
		/// </summary>
		public virtual int readBytesClassIndex(BinaryReader br)
		{
			try{
				byte[] value = br.ReadBytes(2);
				int count = ((value[0]&0xff)<<8|(value[1]&0xff));
				_class_index = count;
				return count;
			} catch(IndexOutOfRangeException) {
				throw new CJavaClassFileReadException( 2051 );
			}
		}
		public virtual int readBytesMethodIndex(BinaryReader br)
		{
			try{
				byte[] value = br.ReadBytes(2);
				int count = ((value[0]&0xff)<<8|(value[1]&0xff));
				_method_index = count;
				return count;
			} catch(IndexOutOfRangeException) {
				throw new CJavaClassFileReadException( 2052 );
			}
		}		
		#endregion
	}
}
