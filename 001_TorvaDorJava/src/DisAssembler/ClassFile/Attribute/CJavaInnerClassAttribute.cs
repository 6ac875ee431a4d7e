/*
 * Holds the inner-class table: a 16-bit record count followed by that many eight-byte
 * CJavaInnerClassInfo records. readBytes expects the stream just after the attribute name and
 * length, which the caller has already read. emit turns each record into an .inner class line
 * using names from the constant pool, and can add the raw indices after it. Copies made by set and
 * Clone get their own cloned records.
 */
using System;
using System.IO;
using System.Collections;
using System.Text;
using TorvaDor.Java.IO;

namespace TorvaDor.Java.DisAssembler.ClassFile.Attribute
{
	/// <summary>
	/// Summary description for CJavaInnerClassAttribute.
	/// </summary>
	public class CJavaInnerClassAttribute : CJavaAttribute
	{
		/// <summary>
		/// Either the count read from the stream or the Count of a list given to Classes;
		/// readClasses loops on this value, not on _classes.Count.
		/// </summary>
		protected int _number_of_classes;
		protected ArrayList/*<CJavaInnerClassInfo>*/ _classes;
		#region ctor
		public CJavaInnerClassAttribute():base()
		{
			_number_of_classes = 0;
			_classes = new ArrayList();
		}
		#endregion
		#region ICloneable
		public override object Clone()
		{
			CJavaInnerClassAttribute clone = new CJavaInnerClassAttribute();
			clone.set( this );
			return clone;
		}
		public override void set( CJavaAttribute attr )
		{
			base.set( attr );
			CJavaInnerClassAttribute iattr = attr as CJavaInnerClassAttribute;  
			if(iattr!=null) {
				_number_of_classes = iattr._number_of_classes;
				int num = 0;
				IEnumerator em = iattr._classes.GetEnumerator();
				while(em.MoveNext()) {
					// Each record is cloned and inserted at positions 0, 1, 2 and so on, so the
					// records keep their order but go before any records this object already held.
					_classes.Insert( num++, ((ICloneable)em.Current).Clone() );
				}
			}
		}									
		#endregion
		#region property
		public virtual int NumberOfClasses{ get{ return _number_of_classes;} }
		public virtual ArrayList Classes{ 
			get{ return _classes;}
			set{ 
				if(value==null)
					throw new ArgumentNullException();
				// Replacing the list also resets the count to the new list's size; null is
				// refused.
				_number_of_classes = value.Count;
				_classes = value;
			}
		}
		[System.Runtime.CompilerServices.IndexerName("Class")]
		public virtual CJavaInnerClassInfo this[int index]{get{return (CJavaInnerClassInfo)_classes[index];}}
		#endregion	
		#region dump
		public override void readBytes(BinaryReader br)
		{
			readNumberOfClasses( br );
			readClasses( br );
		}
		public override void emit( CJasminWriter jw )
		{
			StringBuilder sb;
			CJavaInnerClassInfo classes;
			string innername,outername,name,accessflag;
			sb = null;

			IEnumerator em = this._classes.GetEnumerator();
			while(em.MoveNext()) {
				try{
					classes = em.Current as CJavaInnerClassInfo;
					accessflag = classes.accessflags.toString();
					
					name = _constantpool.toUtf8( classes.name_index );
					innername = _constantpool.toUtf8( classes.inner_class_index );
					outername = _constantpool.toUtf8( classes.outer_class_index );
					// Parts are joined with single spaces, and a part gets no leading space only
					// while the builder is still empty, e.g. with no flags the line reads ".inner
					// class name inner outer".
					sb = new StringBuilder();
					sb.Append(accessflag);
					if(sb.Length==0x000) sb.Append(name);
					else sb.Append(" "+name);
					if(sb.Length == 0x000) sb.Append(innername);
					else sb.Append(" "+innername);
					if(sb.Length==0x000) sb.Append(outername);
					else sb.Append(" "+outername);
				
					jw.TabbedWriteLine(".inner class "+sb.ToString());
					// With eBehaviorIndex set, the next output line starts with ';' and holds the
					// raw indices and flags written by CJavaInnerClassInfo.emit.
					if((CJavaDisAssemblerOption.BitBehavior & (int)CJavaDisAssemblerOption.BitKinds.eBehaviorIndex) != 0x000) {
						jw.Write(";");
						classes.emit( jw );
					}
				} catch (InvalidCastException ice) { CJavaDebugger.WriteLine(ice);}
			} // end while
		}
		public override int getIdentifier()
		{
			return (int)CJavaAttribute.Kinds.eInnerClass;
		}
		public virtual int readNumberOfClasses( BinaryReader br )
		{
			try{
				byte[] value = br.ReadBytes(2);
				int num = (value[0]&0xff) << 8 | (value[1]&0xff);
				_number_of_classes = num;
				return num;
			} catch(IndexOutOfRangeException ) { throw new CJavaClassFileReadException( 2012 );}
		}
		public virtual void readClasses(BinaryReader br) {
			int num = 0;
			try{
				// A short read inside a record surfaces as IndexOutOfRangeException and becomes
				// error 2013 with the index of the failing record; records read before it stay in
				// _classes.
				while(num < _number_of_classes) {
					CJavaInnerClassInfo info = new CJavaInnerClassInfo();
					info.readBytes( br );
					_classes.Add( info );
					num++;
				}
			} catch(IndexOutOfRangeException ) { throw new CJavaClassFileReadException( 2013, String.Format(" index = {0}",num));}
		}
		#endregion 
	}
}
