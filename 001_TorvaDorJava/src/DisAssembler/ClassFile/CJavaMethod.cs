/*
 * Reads and prints a class file's method table. readBytes reads a 16-bit method count, then each
 * method's CJavaMethodInfo header and attribute table, picking a typed attribute by the name
 * resolved from the shared constant pool. Code and Exceptions are also stored on the method for
 * emit to use. emit writes each method as a Jasmin-style block: a .method header, .throws lines,
 * the code, annotation attributes and .end method. Read errors are tagged with the failing
 * method's index or name before they are rethrown.
 */
using System;
using System.Text;
using System.IO;
using System.Collections;
using TorvaDor.Java.DisAssembler.ClassFile.Attribute;

namespace TorvaDor.Java.DisAssembler.ClassFile
{
	/// <summary>
	/// Summary description for CJavaMethod.
	/// </summary>
	public class CJavaMethod : System.ICloneable
	{
		#region vars
		protected CJavaConstantPool _constantpool;
		/// <summary>
		/// _count and _attribute_count hold the last counts read; _attribute_count is overwritten
		/// for every method, so it only has meaning during readAttribute.
		/// </summary>
		protected int _count;
		protected int _attribute_count;
		protected ArrayList/*<CJavaMethodInfo>*/ _methods;
		#endregion
		#region ctor

		/// <summary>
		/// Shares the source's constant pool and method list through set rather than copying them;
		/// a null source leaves both fields null, which makes Count 0.
		/// </summary>
		public CJavaMethod(CJavaMethod org)
		{
			set(org);
		}
		public CJavaMethod(CJavaConstantPool constantpool)
		{
			_constantpool = constantpool;
			_methods = new ArrayList();
		}
		#endregion
		#region ICloneable
		/// <summary>
		/// Keeps the same constant pool object but clones every method info into a new list; a null
		/// entry raises NullReferenceException, which is logged and makes Clone return null.
		/// </summary>
		public virtual object Clone()
		{
			CJavaMethod clone_method = new CJavaMethod( _constantpool );
			try{
				ArrayList aly = new ArrayList();
				IEnumerator em = _methods.GetEnumerator();
				while(em.MoveNext()) {
					CJavaMethodInfo method = em.Current as CJavaMethodInfo;
					aly.Add( method.Clone() );
				}
				clone_method.Methods = aly;
				return clone_method;
			} catch(NullReferenceException nre) { CJavaDebugger.WriteLine(nre);}
			return null;
		}
		#endregion
		#region property
		public virtual CJavaConstantPool ConstantPool{ get{return this._constantpool;} }
		public virtual int Count{get{ return (_methods==null) ? 0: _methods.Count; }}
		public virtual ArrayList/*<CJavaMethodInfo>*/ Methods{get{return _methods; } set{_methods=value; }}
		[System.Runtime.CompilerServices.IndexerName("Method")]
		public virtual CJavaMethodInfo this[int index]{get{return ((CJavaMethodInfo)_methods[index]); }}
		#endregion
		#region emit
		/// <summary>
		/// Blocks are written in table order; the indent is raised after the header and lowered
		/// before .end method, so everything in between is nested one level.
		/// </summary>
		public virtual void emit(TorvaDor.Java.IO.CJasminWriter jw) {
			StringBuilder sb = null;
			string descriptor_name = null, method_name= null, accessflag=null;
			CJavaClassFileException jcfe = null;
			IEnumerator em = _methods.GetEnumerator();
			while(em.MoveNext()) {
				CJavaMethodInfo method = em.Current as CJavaMethodInfo;
				try{
					accessflag = method.access_flag.toString();
					descriptor_name = _constantpool.toUtf8(method.descriptor_index);
					method_name = _constantpool.toUtf8(method.name_index);
					sb = new StringBuilder();
					sb.Append(accessflag);
					// A method with no access flags gets no leading space, so the header reads
					// ".method namedescriptor", e.g. ".method main([Ljava/lang/String;)V".
					if(sb.Length>0) sb.Append(" "+method_name);
					else sb.Append(method_name);
					sb.Append(descriptor_name);
					jw.TabbedWrite(String.Format(".method {0}", sb.ToString()));
					if((CJavaDisAssemblerOption.BitBehavior & (int)CJavaDisAssemblerOption.BitKinds.eBehaviorIndex) != 0x000 )
						jw.Write(String.Format(" ; accessflag=0x{0:x}, name_index=#{1}, descriptor_index=#{2}", method.access_flag.AccessFlags, method.name_index, method.descriptor_index));
					jw.WriteLine("");
				} catch(CJavaClassFileException jcfe1) {
					jcfe = jcfe1;
					Console.Error.WriteLine( jcfe.Message );
					jw.TabbedWriteLine( String.Format(".method 0x{0:x}, {1}, {2}", method.access_flag.AccessFlags, method.name_index, method.descriptor_index) );
				}

				jw.Tab += 1;
				// throws
				CJavaExceptionAttribute exclass = (CJavaExceptionAttribute)method.Exceptions;
				if(exclass!=null) {
					int size = exclass._number_of_exceptions;
					if(size>0) {
						// Only the first _number_of_exceptions entries are printed; each entry's
						// _handler is converted to int and resolved through the constant pool to a
						// class name.
						ArrayList aly = exclass._exception_index_table;
						for(int n=0;n<size;n++) {
							CJavaHandlerInfo hinfo = (CJavaHandlerInfo)aly[n];
							int ref_throw_index = Convert.ToInt32(hinfo._handler) ;
							jw.TabbedWrite( String.Format(".throws {0}",_constantpool.toUtf8(ref_throw_index) ));
							if((CJavaDisAssemblerOption.BitBehavior & (int)CJavaDisAssemblerOption.BitKinds.eBehaviorIndex) != 0x000)
								jw.Write(String.Format(" ; #{0}",hinfo._handler));
							jw.WriteLine("");
						}
					}
				}

				// Code is printed only when readAttribute found a Code attribute for this method.
				CJavaCodeAttribute code_a = (CJavaCodeAttribute)method.Code;
				if(code_a!=null) code_a.emit( jw );
				
				// Prints only annotation-kind attributes from the full list; Code and Exceptions
				// were printed above, and other kinds do not appear in the output.
				emitAttribute( jw , method.attributes );
				jw.Tab -= 1;
				jw.TabbedWriteLine( ".end method");
				jw.WriteLine("");
				jw.WriteLine("");
			}
		}
		#endregion
		#region read byte
		/// <summary>
		/// The count must be read first, since readMethodInfo loops on _count.
		/// </summary>
		public virtual void readBytes(BinaryReader br)
		{
			readCount(br);
			readMethodInfo(br);
		}
		/// <summary>
		/// Unsigned big-endian, e.g. 0x00 0x03 means three methods; a short read becomes error
		/// 2034.
		/// </summary>
		public int readCount( BinaryReader br )
		{
			try{
				byte[] value = br.ReadBytes(2);
				int count = (((value[0]&0xff) << 8 ) | (value[1]&0xff));
				_count = count;
				return count;
			} catch(IndexOutOfRangeException) {
				throw new CJavaClassFileReadException( 2034 );
			}
		}
		public void readMethodInfo( BinaryReader br )
		{
			// A method is added only after its header and all its attributes are read; a failure
			// stops the loop, tags the exception "method index=#n" and rethrows, keeping earlier
			// methods in _methods.
			for(int num=0;num < _count;num++) {
				CJavaMethodInfo method = new CJavaMethodInfo();
				try{
					method.readBytes( br );
					readAttribute( br, method );
				} catch (CJavaClassFileReadException cfre) {
					cfre._methodname = String.Format("method index=#{0}",num);
					throw cfre;
				}
				_methods.Add( method );
			}
		}
		public int readAttributeCount( BinaryReader br )
		{
			try{
				byte[] value = br.ReadBytes(2);
				int count = ((value[0]&0xff)<<8|(value[1]&0xff));
				_attribute_count = count;
				return count;
			} catch(IndexOutOfRangeException) {
				throw new CJavaClassFileReadException( 2036 );
			}
		}
		public void readAttribute( BinaryReader br , CJavaMethodInfo method )
		{
			CJavaAttribute attr;
			ArrayList aly;
			string attr_name;
			CJavaCodeAttribute cattr = null;
			CJavaClassFileException jcfe;
			CJavaExceptionAttribute excattr = null;
			CJavaSyntheticAttribute pattr = null;
			CJavaDeprecatedAttribute dpattr = null;
			CJavaSignatureAttribute sigattr = null;
			CJavaRuntimeVisibleAnnotations rvannoattr = null;
			CJavaRuntimeInvisibleAnnotations rinvannoattr = null;
			CJavaRuntimeVisibleParameterAnnotations rvannoparaattr = null;
			CJavaRuntimeInvisibleParameterAnnotations rinvannoparaattr = null;
			CJavaAnnotationDefaultAttribute dannoattr = null;
			jcfe = null;
			rvannoattr = null;
			sigattr = null;
			try{
				readAttributeCount(br);
				// A fresh list for each method, assigned to method.attributes only after every
				// attribute is read; a failure leaves that field untouched, though Code or
				// Exceptions may already be set.
				aly = new ArrayList();
				for(int num = 0;num < _attribute_count;num++ )
				{
					// The header goes into a generic attribute first; the resolved name then picks
					// the typed class, which takes the header through set and reads only its body.
					attr = new CJavaAttribute(this._constantpool);
					attr.readNameIndex(br);
					attr.readLength(br);
					attr_name = _constantpool.toUtf8(attr.NameIndex);
					if(attr_name.CompareTo(CJavaSymbol.IDS_AttrCode) == 0) {
						cattr = new CJavaCodeAttribute();
						cattr.set(attr);
						// The Code body is read in stream order: max stack, max locals, bytecode,
						// exception table, then its own nested attributes.
						cattr.readByteMaxStack(br);
						cattr.readByteMaxLocal(br);
						cattr.readBytesCodeInfo(br);
						cattr.readBytesCodeExcpetions(br);
						cattr.readBytesAttributes(br);
						aly.Add(cattr);
						method.Code = cattr;
					}
					else if(attr_name.CompareTo(CJavaSymbol.IDS_AttrExceptions)==0) {
						excattr = new CJavaExceptionAttribute();
						excattr.set(attr);
						excattr.readBytes(br);
						aly.Add(excattr);
						// Kept on the method as well, because emit prints .throws from there.
						method.Exceptions = excattr;
					}
					else if(attr_name.CompareTo(CJavaSymbol.IDS_AttrSynthetic)==0) {
						// Synthetic and Deprecated carry no body beyond the header.
						pattr = new CJavaSyntheticAttribute();
						pattr.set(attr);
						aly.Add(pattr);
					}
					else if(attr_name.CompareTo(CJavaSymbol.IDS_AttrDeprecated)==0) {
						dpattr = new CJavaDeprecatedAttribute();
						dpattr.set(attr);
						aly.Add(dpattr);
					}
					else if(attr_name.CompareTo(CJavaSymbol.IDS_AttrSignature)==0) {
						sigattr = new CJavaSignatureAttribute();
						sigattr.set(attr);
						sigattr.readBytesIndex(br);
						aly.Add(sigattr);	
					}
					else if(attr_name.CompareTo(CJavaSymbol.IDS_AttrRuntimeVisibleAnnotations)==0) {
						rvannoattr = new CJavaRuntimeVisibleAnnotations();
						rvannoattr.set(attr);
						rvannoattr.readBytesNumAnnotions(br);
						rvannoattr.readBytesAnnotions(br);
						aly.Add( rvannoattr );
					}
					else if(attr_name.CompareTo(CJavaSymbol.IDS_AttrRuntimeInvisibleAnnotations)==0) {
						rinvannoattr = new CJavaRuntimeInvisibleAnnotations();
						rinvannoattr.set(attr);
						rinvannoattr.readBytesNumAnnotions(br);
						rinvannoattr.readBytesAnnotions(br);
						aly.Add(rinvannoattr);
					}
					else if(attr_name.CompareTo(CJavaSymbol.IDS_AttrRuntimeVisibleParameterAnnotation)==0) {
						rvannoparaattr = new CJavaRuntimeVisibleParameterAnnotations();
						rvannoparaattr.set(attr);
						rvannoparaattr.readBytesNumParameter(br);
						rvannoparaattr.readBytesParameterAnnotations(br);
						aly.Add( rvannoparaattr );
					}
					else if(attr_name.CompareTo(CJavaSymbol.IDS_AttrRuntimeInvisibleParameterAnnotation)==0) {
						rinvannoparaattr = new CJavaRuntimeInvisibleParameterAnnotations();
						rinvannoparaattr.set(attr);
						rinvannoparaattr.readBytesNumParameter(br);
						rinvannoparaattr.readBytesParameterAnnotations(br);
						aly.Add( rinvannoparaattr );
					}
					else if(attr_name.CompareTo(CJavaSymbol.IDS_AttrAnnotationDefault)==0) {
						dannoattr = new CJavaAnnotationDefaultAttribute();
						dannoattr.set(attr);
						dannoattr.readBytesDefaultValue(br);
						aly.Add( dannoattr );
					}
					else{
						// Unrecognised names keep their raw bytes, so the next attribute starts at
						// the right offset.
						attr.readInfo(br);
						aly.Add( attr );
					}
				}				
				method.attributes = aly;
			} catch( CJavaClassFileException cfe) {
				jcfe = cfe;
				try {
					jcfe._methodname = _constantpool.toUtf8( method.name_index );
				} catch(CJavaClassFileDataException cfde1) {
					CJavaClassFileDataException cfde = cfde1;
					cfde._methodname = String.Format("methodname=#{0}",method.name_index);
					jcfe._methodname = String.Format("methodname=#{0}",method.name_index);
					jcfe.addError( cfde );
				}
				CJavaDebugger.WriteLine( jcfe );
				throw jcfe;
			}
		}
		#endregion
		#region methodCopy
		/// <summary>
		/// Takes the constant pool and the method list by reference; a null source is caught and
		/// logged, and the fields keep their old values.
		/// </summary>
		public void set(CJavaMethod org)
		{
			try{
				_constantpool = org.ConstantPool;
				Methods = org.Methods;
			} catch(NullReferenceException nre) { CJavaDebugger.WriteLine( nre ); }
		}
		#endregion
		#region dump method info
		/// <summary>
		/// Prints, in list order, the attributes whose identifier masked with eKindMask equals
		/// eKindAnnotate; the list must not be null, since its Count is read directly.
		/// </summary>
		public virtual void emitAttribute( TorvaDor.Java.IO.CJasminWriter jw , ArrayList attributes )
		{
			CJavaAttribute attr;
			for(int num = 0; num < attributes.Count ;num++ ) {
				attr = (CJavaAttribute)attributes[num];
				if((attr.getIdentifier() & (int)CJavaAttribute.Kinds.eKindMask) == (int)CJavaAttribute.Kinds.eKindAnnotate)
					attr.emit( jw );
			}
		}
		#endregion
	}
}
