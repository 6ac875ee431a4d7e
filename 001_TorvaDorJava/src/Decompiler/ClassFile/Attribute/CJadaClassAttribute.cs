using System;
using System.Collections;
using System.IO;
using TorvaDor.Java.DisAssembler.ClassFile;
using TorvaDor.Java.DisAssembler.ClassFile.Attribute;
using TorvaDor.Java.Decompiler.Type;

using TorvaDor.Java.IO;
using TorvaDor.Java.Collections;

namespace TorvaDor.Java.Decompiler.ClassFile.Attribute
{
	public class CJadaClassAttribute : CJavaClassAttribute
	{
		/// <summary>
		/// Used in two ways: as the identifier returned by the anonymous-class attribute, and as
		/// the bit passed to usingAttributeOf when deciding whether to parse InnerClasses.
		/// </summary>
		public const int ID_InnerClassInstance = 0x010;
		public CJadaClassAttribute( CJadaConstantPool constantpool ) : base( constantpool )
		{
		}

		public CJadaClassAttribute() : base()
		{

		}

		/// <summary>
		/// Builds an empty instance and copies this one's state into it with set.
		/// </summary>
		public override object Clone()
		{
			CJadaClassAttribute	atrr = new CJadaClassAttribute();
			atrr.set( this );
			return atrr;
		}

		/// <summary>
		/// Each branch must consume exactly the bytes of its attribute, because the next iteration
		/// reads the next name index straight from the same reader.
		/// </summary>
		public override void readBytes( BinaryReader br )
		{
			bool					TRUE		= true;
			// The attribute count is read from the stream first and bounds the loop below.
			int						attriCount	= base.readBytesCount( br );
			CJavaAttribute			attr;
			CJavaSourceFile			fileattr;
			Object					nameKey;
			CJavaInnerClassAttribute		innerAttr = null;
			ArrayList						innerClasses = null;
			CJadaInnerClassInfo				innerInfo = null;
			CType							tmpType = null;

			ArrayList						attrs;

			CJadaConstantPool				constpool;
			CJavaSyntheticAttribute			syntheticAttribute = null;
			CJadaSignatureAttribute			signatureAttribute = null;
			CJadaDeprecatedAttribute		deprecatedAttribute = null;
			CJadaEnclosingMethodAttribute	enclosingMethodAttribute = null;
			CJadaClassSignature				classesignature;
			String							signatureString = null;
			CJadaDescriptor					descriptor = null;
			int 							inners = 0;
			int								outers = 0;
			int 							names = 0;
			ISymboltable					symboltable;
			CJadaRuntimeVisibleAnnotations		jadaRuntimeVisibleAnnotations = null;
			CJadaRuntimeInvisibleAnnotations	jadaRuntimeInvisibleAnnotations = null;
			CJavaClassFileDataException			fex;

			// If the pool is not a CJadaConstantPool, constpool is null and the next line throws
			// NullReferenceException.
			constpool		= _constantpool as CJadaConstantPool;
			symboltable		= constpool.Symboltable;
			attrs			= this._attributes;
			
			for ( int i = 0 ; i < attriCount ; ++ i )
			{
				// A fresh raw attribute per entry carries the name index and length that the typed
				// attributes below copy through set.
				attr = new CJavaAttribute( this._constantpool );

				attr.readNameIndex( br );
				attr.readLength( br );

				// The resolved name key, not the raw index, is compared with the symbol-table keys
				// to choose the branch.
				nameKey = constpool.getValueKey( attr.NameIndex );

				try
				{
					if( nameKey.Equals( CSymboltable.KeyAttrSourceFile ) == TRUE )
					{
						// With the source-file byte-output bit off, the body is read so the stream
						// moves past it, but the attribute is not added to the list.
						if( CJavaDecompilerOption.outByteInfoOf( (int)CJavaDecompilerOption.BitKinds.eByteSourcefile ) == 0 )
						{
							attr.readInfo( br );
						}
						else
						{
							fileattr = new CJavaSourceFile();
							fileattr.set( attr );
							fileattr.readSourceFileIndex( br );

							attrs.Add( fileattr );
						}
					}
					else if( nameKey.Equals( CSymboltable.KeyAttrInnerClass ) == TRUE )
					{
						// Inner classes are skipped only when both the inner-class-instance bit
						// and the inner byte-output bit are off; either bit alone turns on
						// parsing.
						if( ( CJavaDecompilerOption.usingAttributeOf( ID_InnerClassInstance ) == 0 )
							&& ( CJavaDecompilerOption.outByteInfoOf( (int)CJavaDecompilerOption.BitKinds.eByteInner ) == 0 ) )
						{
							attr.readInfo( br );
						}
						else
						{
							innerAttr = new CJavaInnerClassAttribute();
							innerAttr.set( attr );
							int numOfInnerClasses = innerAttr.readNumberOfClasses( br );

							innerClasses = new ArrayList();
							for ( int j = 0 ; j < numOfInnerClasses ; ++ j )
							{
								innerInfo = new CJadaInnerClassInfo();
								innerInfo.readBytes( br );

								// Indices read from the entry; zero means the field is absent, so
								// the matching key stays null.
								inners = innerInfo.inner_class_index;
								outers = innerInfo.outer_class_index;
								names = innerInfo.name_index;

								if( inners != 0 )
								{
									// The class type's real type becomes the key that
									// isInnerClass, isOuterClass and getInnerClassInfo later
									// compare against.
									tmpType = constpool.getClassType( inners );

									// If the constant pool yields no type, the key stays null.
									if( null != tmpType )
										innerInfo.inner_class_key = tmpType.getRealType();
								}

								if( outers != 0 )
								{
									tmpType = constpool.getClassType( outers );

									if( null != tmpType )
										innerInfo.outer_class_key = tmpType.getRealType();
								}

								if( names != 0 )
								{
									// The name is stored as a constant-pool value key, not as a
									// resolved string.
									innerInfo.name_key = constpool.getValueKey( names );
								}

								innerClasses.Add( innerInfo );
							}

							innerAttr.Classes = innerClasses;

							attrs.Add( innerAttr );
						}
					}
					else if( nameKey.Equals( CSymboltable.KeyAttrSynthetic ) == TRUE )
					{
						// Synthetic and Deprecated have no body, so only the name and length read
						// above are needed.
						syntheticAttribute = new CJavaSyntheticAttribute();
						syntheticAttribute.set( attr );

						attrs.Add( syntheticAttribute );
					}
					else if( nameKey.Equals( CSymboltable.KeyAttrSignature ) == TRUE )
					{
						// When signature use is off, the signature bytes are read and discarded
						// rather than kept.
						if( CJavaDecompilerOption.usingAttributeOf( (int)CJavaDecompilerOption.BitKinds.eUsingAttrSignature ) == 0 )
						{
							attr.readInfo( br );
						}
						else
						{
							signatureAttribute = new CJadaSignatureAttribute();
							signatureAttribute.set( attr );

							signatureAttribute.readBytesIndex( br );

							// The signature index is turned into UTF-8 text, parsed into a class
							// signature with the symbol table, and stored on the attribute.
							signatureString = constpool.toUtf8( signatureAttribute._signature_index );
							descriptor = new CJadaDescriptor( signatureString );
							classesignature = descriptor.resolveClassSignature( symboltable );
							signatureAttribute._signature_info = classesignature;

							attrs.Add( signatureAttribute );
						}
					}
					else if( nameKey.Equals( CSymboltable.KeyAttrDeprecated ) == TRUE )
					{
						deprecatedAttribute = new CJadaDeprecatedAttribute();
						deprecatedAttribute.set(attr);
						
						attrs.Add( deprecatedAttribute );
					}
					else if( nameKey.Equals( CSymboltable.KeyAttrEnclosingMethod ) == TRUE )
					{
						enclosingMethodAttribute = new CJadaEnclosingMethodAttribute();
						enclosingMethodAttribute.set( attr );

						// The class index is read before the method index, matching the byte order
						// of the EnclosingMethod attribute.
						enclosingMethodAttribute.readBytesClassIndex( br );
						enclosingMethodAttribute.readBytesMethodIndex( br );
					}
					else if( nameKey.Equals( CSymboltable.KeyAttrRuntimeVisibleAnnotations ) == TRUE )
					{
						jadaRuntimeVisibleAnnotations = new CJadaRuntimeVisibleAnnotations();
						jadaRuntimeVisibleAnnotations.set( attr );

						jadaRuntimeVisibleAnnotations.readBytesNumAnnotions( br );
						jadaRuntimeVisibleAnnotations.readBytesAnnotions( br );
						attrs.Add( jadaRuntimeVisibleAnnotations );
					}
					else if( nameKey.Equals( CSymboltable.KeyAttrRuntimeInvisibleAnnotations ) == TRUE )
					{
						jadaRuntimeInvisibleAnnotations = new CJadaRuntimeInvisibleAnnotations();
						jadaRuntimeInvisibleAnnotations.set( attr );

						jadaRuntimeInvisibleAnnotations.readBytesNumAnnotions( br );
						jadaRuntimeInvisibleAnnotations.readBytesAnnotions( br );
						attrs.Add( jadaRuntimeInvisibleAnnotations );
					}
					else
					{
						// Unknown attributes are read whole and kept raw so their name and length
						// can be reported later.
						attr.readInfo( br );
						attrs.Add( attr );
					}
				}
				catch( CJavaClassFileDataException dex )
				{
					fex = ( CJavaClassFileDataException )dex;
					int errorId = fex.getErrorId();

					// Data errors in the range 4018–4021 are printed to standard error and the
					// loop goes on to the next attribute; any other error ID is rethrown.
					if( errorId >= 4018 && errorId <= 4021 )
					{
						Console.Error.WriteLine( fex.Message );
					}
					else
					{
						throw fex;
					}
				}
			}
		}

		/// <summary>
		/// Writes nothing; subclasses may override it.
		/// </summary>
		public virtual void emit( CJavaWriter jw )
		{
			return;
		}

		/// <summary>
		/// Returns true if any inner-class entry's inner key equals key, and false when there is no
		/// InnerClasses attribute.
		/// </summary>
		public bool isInnerClass( Object key )
		{
			try
			{
				CJavaInnerClassAttribute		cattr = ( CJavaInnerClassAttribute )getAttribute( (int)CJavaAttribute.Kinds.eInnerClass );
				if( cattr == null )
				{
					return false;
				}

				foreach (object o in cattr.Classes)
				{
					CJadaInnerClassInfo p = o as CJadaInnerClassInfo;
					// An entry with a null inner key throws here; the catch below logs it and the
					// method returns false, even if a later entry would match.
					if (p.inner_class_key.Equals(key))
					{
						return true;
					}
				}
			}
			catch( NullReferenceException ex )
			{
				CJadaDebugger.WriteLine( ex );
			}

			return false;
		}

		/// <summary>
		/// Returns true if any inner-class entry's outer key equals key.
		/// </summary>
		public bool isOuterClass( Object key ) 
		{
			try
			{
				CJavaInnerClassAttribute		cattr = ( CJavaInnerClassAttribute )getAttribute( (int)CJavaAttribute.Kinds.eInnerClass );
				if( cattr == null )
				{
					return false;
				}

				foreach (object o in cattr.Classes)
				{
					CJadaInnerClassInfo p = o as CJadaInnerClassInfo;
					// Entries without an outer class, whose key stays null when outer_class_index
					// is zero, are skipped instead of throwing.
					if (p != null && p.outer_class_key != null && p.outer_class_key.Equals(key))
					{
						return true;
					}
				}
			}
			catch( NullReferenceException ex )
			{
				CJadaDebugger.WriteLine( ex );
			}
			
			return false;
		}
		
		/// <summary>
		/// Returns the first entry whose inner key equals classname_key, or null if none matches,
		/// there is no InnerClasses attribute, or a null inner key is met first.
		/// </summary>
		public CJadaInnerClassInfo getInnerClassInfo( Object classname_key )
		{
			CJavaInnerClassAttribute	cattr = ( CJavaInnerClassAttribute )getAttribute( (int)CJavaAttribute.Kinds.eInnerClass );
			if( cattr == null )
			{
				return null;
			}
			try
			{
				foreach (object o in cattr.Classes)
				{
					CJadaInnerClassInfo p = o as CJadaInnerClassInfo;
					if (p.inner_class_key.Equals(classname_key))
					{
						return p;
					}
				}
			}
			catch( NullReferenceException ex )
			{
				CJadaDebugger.WriteLine( ex );
			}
			return null;
		}

		/// <summary>
		/// このクラスの未知の属性をコメントで出力します。
		/// </summary>
		public void emitUnknownAttributes( CJavaWriter jw )
		{
			// Forwards this class's own attribute list to the static overload.
			CJadaClassAttribute.emitUnknownAttributes( this._attributes, jw );
		}

		/// <summary>
		/// 属性リストの中の未知の属性を、名前と長さのコメントで出力します。
		/// HeaderInfo のビット 2（eHeaderUnknownAttr）が立っている時だけです。
		/// </summary>
		public static void emitUnknownAttributes( ArrayList attributes, CJavaWriter jw )
		{
			// Nothing is written unless the eHeaderUnknownAttr header-info bit is set.
			if( CJavaDecompilerOption.outHeaderInfoOf( (int)CJavaDecompilerOption.BitKinds.eHeaderUnknownAttr ) == 0 )
			{
				return;
			}
			// Only attributes classified as unknown are selected from the list.
			ArrayList	attrs = CJavaAttribute.getAttributeByKind( attributes, (int)CJavaAttribute.Kinds.eKindUnknown );
			for( int i = 0 ; i < attrs.Count ; i++ )
			{
				CJavaAttribute	attr = attrs[i] as CJavaAttribute;
				// For an unknown attribute named X with length 12, this writes the tabbed line "//
				// Unknown Attribute : X (12 bytes)".
				jw.TabbedWriteLine( "// Unknown Attribute : " + attr.toStringOfName() + " (" + attr.Length + " bytes)" );
			}
		}

		/// <summary>
		/// Writes each annotation attribute in list order, but only when the annotate-use option
		/// bit is set.
		/// </summary>
		public void emitAnnotations( CJavaWriter jw )
		{
			if( CJavaDecompilerOption.usingAttributeOf( (int)CJavaDecompilerOption.BitKinds.eUsingAttrAnnotate ) == 0 )
			{
				return;
			}

			CJavaAttribute	jAttr;
			IJadaAttribute		annoAttr;
			
			ArrayList	attrs = CJavaAttribute.getAttributeByKind( this._attributes, (int)CJavaAttribute.Kinds.eKindAnnotate );
			int				max = attrs.Count;
			
			for( int i = 0 ; i < max ; i++ )
			{
				jAttr = attrs[i] as CJavaAttribute;
				annoAttr = jAttr as IJadaAttribute;
				// Attributes of the annotation kind that do not implement IJadaAttribute are
				// skipped.
				if( annoAttr != null )
				{
					annoAttr.emit( jw );
				}
			}
		}
	}
}
