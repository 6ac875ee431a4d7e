/*
 * One inner-class record: the inner class, outer class and name as constant-pool indices, plus
 * access flags. It is read from eight big-endian bytes and written back by emit as a raw index
 * line. The copy constructor and Clone both go through set.
 */
using System;
using System.IO;

namespace TorvaDor.Java.DisAssembler.ClassFile.Attribute
{
	/// <summary>
	/// Summary description for CJavaInnerClass.
	/// </summary>
	public class CJavaInnerClassInfo : ICloneable
	{
		#region vars
		public int inner_class_index;
		public int outer_class_index;
		public int name_index;
		public CJavaClassAccessflag accessflags;
		#endregion
		#region ctor
		/// <summary>
		/// accessflags is created before set runs, because set writes into the existing flags
		/// object instead of taking the source's object.
		/// </summary>
		public CJavaInnerClassInfo(CJavaInnerClassInfo org):base()
		{
			inner_class_index = 0x000;
			outer_class_index = 0x000;
			name_index = 0x000;
			accessflags = new CJavaClassAccessflag();
			set( org );
		}

		public CJavaInnerClassInfo(BinaryReader br):base()
		{
			inner_class_index = 0x000;
			outer_class_index = 0x000;
			name_index = 0x000;
			accessflags = new CJavaClassAccessflag();
			readBytes( br );
		}
		public CJavaInnerClassInfo():base()
		{
			inner_class_index = 0x000;
			outer_class_index = 0x000;
			name_index = 0x000;
			accessflags = new CJavaClassAccessflag();
		}		
		#endregion
		#region ICloneable
		public virtual object Clone()
		{
			return new CJavaInnerClassInfo( this );
		}
		#endregion
		/// <summary>
		/// Writes the current tab, then e.g. "#5,#7,#9,0x9", ending the line.
		/// </summary>
		public virtual void emit(TorvaDor.Java.IO.CJasminWriter jw){
			jw.Write("{0}#{1}",jw.getTab(),inner_class_index);
			jw.Write(",#{0}",outer_class_index);
			jw.Write(",#{0}",name_index);
			jw.WriteLine(",0x{0:x}",accessflags.AccessFlags);
		}
		/// <summary>
		/// Four big-endian 16-bit values; e.g. 00 05 00 07 00 09 00 09 gives inner #5, outer #7,
		/// name #9 and flags 0x9. There is no catch here, so a short read throws
		/// IndexOutOfRangeException to the caller.
		/// </summary>
		public void readBytes(BinaryReader br )
		{
			byte[] value = br.ReadBytes(8);
			inner_class_index =     (value[0]&0xff)<<8|(value[1]&0xff);
			outer_class_index = ((value[2]&0xff)<<8) |(value[3]&0xff);
			name_index =        ((value[4]&0xff)<<8) |(value[5]&0xff); 
			accessflags = new CJavaClassAccessflag( (value[6]<<8)|(value[7]) );
		}
        /// <summary>
        /// A null source or null source flags raises NullReferenceException, rethrown as
        /// ArgumentNullException; fields assigned before the failure keep their new values.
        /// </summary>
        public void @set(CJavaInnerClassInfo org)
        {
            try
            {
                inner_class_index = org.inner_class_index;
                outer_class_index = org.outer_class_index;
                name_index = org.name_index;
                accessflags.AccessFlags = org.accessflags.AccessFlags;
            }
            catch (System.NullReferenceException) {
                throw new ArgumentNullException();
             }
        }
	}
}
