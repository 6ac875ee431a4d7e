/*
 * Parses and holds a class-level attribute table. readBytes reads a big-endian 16-bit count, then
 * for each entry reads the name index and length into a plain CJavaAttribute. It resolves that
 * name through the constant pool and hands the rest of the entry to a typed attribute; unknown
 * kinds are kept as raw attributes. Every parsed entry lands in the _attributes list, which
 * getAttribute, hasAttribute, emit, emitAnnotations and addAttribute then search by identifier.
 * Reading needs the constant pool given to the constructor, because each name is resolved during
 * the read.
 */
using System;
using System.IO;
using System.Collections;
using TorvaDor.Java.IO;

namespace TorvaDor.Java.DisAssembler.ClassFile.Attribute
{
	/// <summary>
	/// Summary description for CJavaClassAttribute.
	/// </summary>
	public class CJavaClassAttribute : CJavaAttribute
	{
		/// <summary> hasAttribute に渡す属性の識別子 </summary>
		public sealed class Kind {
			public const int synthetic = (int)CJavaAttribute.Kinds.eSynthetic;
		}
		/// <summary>
		/// Attributes in the order they were parsed or added; readBytesAttributes appends to this
		/// list rather than clearing it, so a second read keeps the earlier entries.
		/// </summary>
		protected ArrayList _attributes;
        #region ctor
		public CJavaClassAttribute(CJavaConstantPool constantpool) :base( constantpool )
		{
			_attributes = new ArrayList();
		}

		/// <summary>
		/// Leaves the constant pool to the base class; Clone uses this form and then copies state
		/// through set.
		/// </summary>
		public CJavaClassAttribute():base()
		{
			_attributes = new ArrayList();
		}
		#endregion
		#region ICloneable
		public override object Clone()
		{
			CJavaClassAttribute clone = new CJavaClassAttribute();
			clone.set( this );
			return clone;
		}
		/// <summary>
		/// Copies the base state and, when the source is also a CJavaClassAttribute, takes its list
		/// by reference: copy and source then share one ArrayList, so an addAttribute on either
		/// shows in both.
		/// </summary>
		public override void set(CJavaAttribute attr)
		{
			base.set( attr );
			CJavaClassAttribute cattr = attr as CJavaClassAttribute;
			if(cattr!=null) {
				_attributes = cattr._attributes;
				CJavaDebugger.WriteLine("working CJavaClassAttribute::set");
			}
		}				
		#endregion
		#region property
		public ArrayList Attributes{ get{return _attributes;} }
		#endregion
		#region dump
		/// <summary>
		/// Reads only the count and the entries; no name index or length is read here, unlike
		/// CJavaEnclosingMethodAttribute.readBytes.
		/// </summary>
		public override void readBytes( BinaryReader br )
		{
			readBytesAttributes( br );
		}
		/// <summary>
		/// Writes the inner-class entries before the source-file line; annotations are written only
		/// through emitAnnotations. Each kind is found with getAttribute, so only its first entry
		/// is emitted, and a kind that is absent is skipped.
		/// </summary>
		public override void emit( CJasminWriter jw)
		{
			CJavaSourceFile sattr;
			CJavaInnerClassAttribute icattr;
			icattr = (CJavaInnerClassAttribute)getAttribute( (int)CJavaAttribute.Kinds.eInnerClass );
			if(icattr!=null) icattr.emit( jw );
			sattr = (CJavaSourceFile)getAttribute( (int)CJavaAttribute.Kinds.eSourceFile );
			if(sattr!= null) sattr.emit( jw );
		}
		public override int getIdentifier() {
			return (int)CJavaAttribute.Kinds.eClass;
		}
		/// <summary>
		/// Reads an unsigned big-endian 16-bit value, e.g. bytes 0x01 0x02 give 258. At end of
		/// stream ReadBytes returns fewer than two bytes, the indexing throws, and that becomes
		/// read error 2010.
		/// </summary>
		public virtual int readBytesCount(BinaryReader br) {
			try{
				byte[] value = br.ReadBytes(2);
                return ((value[0] & 0xff) << 8) | ((value[1] & 0xff)); ;
			} catch(IndexOutOfRangeException ) { throw new CJavaClassFileReadException( 2010 );}
		}
		public virtual ArrayList readBytesAttributes(BinaryReader br)
		{
			CJavaAttribute attr;
			ArrayList aly;
			string attr_name;
			CJavaSourceFile srcattr= null;
			CJavaInnerClassAttribute icattr= null;
			CJavaSyntheticAttribute pattr= null;
			CJavaSignatureAttribute sigattr= null;
			CJavaRuntimeVisibleAnnotations rvannoattr= null;
			CJavaRuntimeInvisibleAnnotations rinvannoattr= null;
			CJavaRuntimeVisibleParameterAnnotations rvannoparaattr= null;
			CJavaRuntimeInvisibleParameterAnnotations rinvannoparaattr= null;
			CJavaAnnotationDefaultAttribute dannoattr= null;
			CJavaEnclosingMethodAttribute emattr= null;
			uint count;
			// A count of zero reads nothing more and returns the list unchanged.
			int param = readBytesCount( br );
			aly = this._attributes;
			if(0< param) 
			{
				count = (uint)param;
				do{
					// The header goes into a generic attribute first so that its name can pick the
					// type; the typed object then takes the header through set and reads only the
					// body.
					attr = new CJavaAttribute(this._constantpool);
					attr.readNameIndex(br);
					attr.readLength(br);
					attr_name = _constantpool.toUtf8(attr.NameIndex);
					if(attr_name.CompareTo(CJavaSymbol.IDS_AttrSourceFile) == 0) {
						// Source file is parsed only when bit 0x08 (eUsingAttrSourceFile) of
						// BitUsingAttribute is set; otherwise its body is skipped and it is not
						// added to the list.
						if( (CJavaDisAssemblerOption.BitUsingAttribute & (int)CJavaDisAssemblerOption.BitKinds.eUsingAttrSourceFile) != 0) {
							srcattr = new CJavaSourceFile();
							srcattr.set(attr);
							srcattr.readBytes(br);
							aly.Add(srcattr);
						}else {
							attr.readInfo(br);
						}
					}
					else if(attr_name.CompareTo(CJavaSymbol.IDS_AttrInnerClass)==0) {
						icattr = new CJavaInnerClassAttribute();
						icattr.set( attr );
						icattr.readBytes( br );
						aly.Add( icattr );
					}
					else if(attr_name.CompareTo(CJavaSymbol.IDS_AttrSynthetic)==0) {
						// Synthetic has no body after the header, so nothing more is read from the
						// stream.
						pattr = new CJavaSyntheticAttribute();
						pattr.set( attr );
						aly.Add( pattr );
					}
					else if(attr_name.CompareTo(CJavaSymbol.IDS_AttrSignature)==0)
					{
						sigattr = new CJavaSignatureAttribute();
						sigattr.set( attr );
						sigattr.readBytesIndex( br );
						aly.Add(sigattr);
					}
					else if( attr_name.CompareTo(CJavaSymbol.IDS_AttrRuntimeVisibleAnnotations)==0) {
						rvannoattr = new CJavaRuntimeVisibleAnnotations();
						rvannoattr.set( attr );
						rvannoattr.readBytesNumAnnotions( br );
						rvannoattr.readBytesAnnotions( br );
						aly.Add(rvannoattr);
					}
					else if( attr_name.CompareTo(CJavaSymbol.IDS_AttrRuntimeInvisibleAnnotations)==0) {
						rinvannoattr = new CJavaRuntimeInvisibleAnnotations();
						rinvannoattr.set(attr);
						rinvannoattr.readBytesNumAnnotions(br);
						rinvannoattr.readBytesAnnotions(br);
						aly.Add(rinvannoattr);
					}
					else if( attr_name.CompareTo(CJavaSymbol.IDS_AttrRuntimeVisibleParameterAnnotation)==0) {
						rvannoparaattr = new CJavaRuntimeVisibleParameterAnnotations();
						rvannoparaattr.set( attr );
						rvannoparaattr.readBytesNumParameter( br );
						rvannoparaattr.readBytesParameterAnnotations( br );
						aly.Add( rvannoparaattr );
					}
					else if( attr_name.CompareTo(CJavaSymbol.IDS_AttrRuntimeInvisibleParameterAnnotation)==0) {
						rinvannoparaattr = new CJavaRuntimeInvisibleParameterAnnotations();
						rinvannoparaattr.set( attr );
						rinvannoparaattr.readBytesNumParameter( br );
						rinvannoparaattr.readBytesParameterAnnotations( br );
						aly.Add( rinvannoparaattr );
					}
					else if( attr_name.CompareTo(CJavaSymbol.IDS_AttrAnnotationDefault)==0) {
						dannoattr = new CJavaAnnotationDefaultAttribute();
						dannoattr.set( attr );
						dannoattr.readBytesDefaultValue( br );
						aly.Add( dannoattr );
					}
					else if( attr_name.CompareTo(CJavaSymbol.IDS_AttrEnclosingMethod)==0) {
						emattr = new CJavaEnclosingMethodAttribute();
						emattr.set( attr );
						emattr.readBytesClassIndex( br );
						emattr.readBytesMethodIndex( br );
						aly.Add(emattr);
					}
					else{
						// Unknown names keep their raw body through readInfo, which also leaves
						// the stream at the start of the next entry.
						attr.readInfo(br);
						aly.Add(attr);
					}
					count--;
				}while(count>0);	
			}
			return _attributes;
		}
		/// <summary>
		/// Linear search returning the first entry whose getIdentifier equals id, or null when none
		/// matches; since it casts with as and then calls getIdentifier, every element must be a
		/// CJavaAttribute.
		/// </summary>
		public virtual CJavaAttribute getAttribute(int id)
		{
			IEnumerator em = _attributes.GetEnumerator();
			while(em.MoveNext()) {
				CJavaAttribute attr = em.Current as CJavaAttribute;
				if(attr.getIdentifier() == id) {
					return attr;
				}
			}
			return null;
		}
		public virtual bool hasAttribute(int id) {
			return (getAttribute( id ) != null);
		}
		/// <summary>
		/// Emits, in list order, each attribute whose identifier masked with eKindMask equals
		/// eKindAnnotate; all other kinds are skipped.
		/// </summary>
		public virtual void emitAnnotations( CJasminWriter jw)
		{
			IEnumerator em = _attributes.GetEnumerator();
			while(em.MoveNext()) {
				CJavaAttribute attr = (CJavaAttribute)em.Current;
				if( (attr.getIdentifier() & (int)CJavaAttribute.Kinds.eKindMask) == (int)CJavaAttribute.Kinds.eKindAnnotate) {
					attr.emit( jw );
				}
			}
		}
		/// <summary>
		/// Replaces the first entry with the same identifier in place, keeping its position; if
		/// none matches, num reaches size and the attribute is appended. A null argument is
		/// ignored.
		/// </summary>
		public virtual void addAttribute( CJavaAttribute added_attribute) {
			if(added_attribute!=null) {
				int size = _attributes.Count;
				int num;
				for(num=0;num<size;num++) {
					if((_attributes[num] as CJavaAttribute).getIdentifier()==added_attribute.getIdentifier()) {
						_attributes[num] = added_attribute;
						break;
					}
				}
				if(num==size)
					_attributes.Add(added_attribute);
			}
		}
		#endregion
	}
}
