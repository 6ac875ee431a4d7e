/*
 * Reads a class file's methods table into CJadaMethodInfo objects and later writes them out as
 * Java. For each method, readBytes reads the entry, registers a method reference in the constant
 * pool under this class's name, and parses the method's attributes into typed objects, wiring the
 * code, exceptions and signature into the method info. It then patches the method with the
 * signature found, records the class keys, adds the method to the pool's library if its unique key
 * is new, and appends it to the method list. emit walks that list in order and may hide synthetic
 * methods. The pool must be a CJadaConstantPool whose this-class key is already set.
 */
using System;
using System.Collections;
using TorvaDor.Collections;
using TorvaDor.Java.Collections;
using TorvaDor.Java.DisAssembler.ClassFile;
using TorvaDor.Java.DisAssembler.ClassFile.Attribute;
using TorvaDor.Java.Decompiler.Type;

namespace TorvaDor.Java.Decompiler.ClassFile
{
	public class CJadaMethod : CJavaMethod
	{
		public CJadaMethod( CJadaConstantPool constantpool ) : base( constantpool )
		{
		}

		/// <summary>
		/// メソッドを Java で出力します。隠すものの扱いは CJadaField.emit と同じです。
		/// </summary>
		public virtual void emit( TorvaDor.Java.IO.CJavaWriter jw )
		{
			foreach( object obj in this._methods )
			{
				CJadaMethodInfo	info = obj as CJadaMethodInfo;
				if( info == null )
				{
					continue;
				}
				// A synthetic method is hidden only when synthetic analysis is on, synthetic byte
				// output is off, and it has no reference or its reference's status bit 1 is clear;
				// a synthetic method whose status is 1 is still emitted.
				if( info.isSynthetic()
					&& CJavaDecompilerOption.usingAnalysisOf( (int)CJavaDecompilerOption.BitKinds.eUsingAnaSynthetic ) != 0
					&& CJavaDecompilerOption.outByteInfoOf( (int)CJavaDecompilerOption.BitOut.BIT_SYNTHETIC ) == 0
					&& ( info.Reference == null || ( info.Reference._status & 1 ) == 0 ) )
				{
					continue;
				}
				info.emit( jw );
			}
		}

		public override void readBytes( System.IO.BinaryReader br )
		{
			bool			TRUE = true;
			CJavaAttribute	attr;
			CJadaMethodInfo	method_info = null;
			ArrayList	attrs;
			Attribute.CJadaCodeAttribute		code_attr = null;
			
			object								key = null;
			object								thisKey = null;
			CJadaConstantPool					constpool = null;
			ISymboltable						symboltable = null;
			Attribute.CJadaSignatureAttribute	sign_attr = null;
			String								sign_utf8 = null;
			CJadaDescriptor						descriptor = null;
			CJadaMethodTypeSignature			sign = null;
			CJadaInvokeReference				ref0;
			Attribute.CJadaRuntimeInvisibleAnnotations	runInvisAnno = null;
			Attribute.CJadaRuntimeVisibleAnnotations	runVisAnno = null;
			Attribute.CJadaAnnotationDefaultAttribute	annoDefaultAttr = null;
			CJavaExceptionAttribute						exceptAttr = null;
			ArrayList									excepts = null;
			byte[]	buf;
			int val;
			CJavaClassFileDataException					fex;
			Attribute.CJadaSignatureAttribute			sign_info = null;
			CJavaClassFileException						cfex = null;
			CSimpleHashtable							Lib;
			CJavaSyntheticAttribute						syntheticAttribute = null;
			Attribute.CJadaDeprecatedAttribute			deprecatedAttribute = null;
			int											refIndex;
			int											descIndex;

			constpool = _constantpool as CJadaConstantPool;
			Lib = constpool.Library;
			symboltable = constpool.Symboltable;

			thisKey = constpool.ThisClassKey;

			int num_methods = readCount( br );
			
			for ( int m = 0 ; m < num_methods ; m++ )
			{
				method_info = new CJadaMethodInfo();
				// Reading the entry supplies the name and descriptor indices used below.
				method_info.readBytes( br );

				refIndex = method_info.name_index;
				String	s = constpool.toUtf8( refIndex );
				
				descIndex = method_info.descriptor_index;
				String	s0 = symboltable.getClassName( thisKey, 5 );
				// The method is registered in the constant pool by this class's name, its name
				// index and its descriptor index, and the returned reference is bound to this
				// class type.
				ref0 = constpool.setMethod( s0, refIndex, descIndex );
				ref0.ClassType = new CObjectType( thisKey );
				method_info.Reference = ref0;

				if( 0 != ( CJavaDecompilerOption.behaviorOf( (int)CJavaDecompilerOption.BitKinds.eBehaviorVerbose ) ) )
				{
					Console.Error.WriteLine( "Reading: {0}/{1}", ref0.toStringOfClass( 1 ), ref0.toStringOfName( 1 ) );
				}

				// Reset for each method so that a code or signature attribute from the previous
				// method is not carried over.
				code_attr = null;
				sign_info = null;

				attrs = new ArrayList();;
				try
				{
					// The try wraps the whole attribute loop, so a caught error skips this
					// method's remaining attributes while the method is still finished and added
					// below.
					int num_attributes = readAttributeCount( br );
					for ( int j = 0 ; j < num_attributes ; j++ )
					{
						attr = new CJavaAttribute( _constantpool );
						attr.readNameIndex( br );
						attr.readLength( br );

						key = constpool.getValueKey( attr.NameIndex );

						if( key.Equals( CSymboltable.KeyAttrCode ) == TRUE )
						{
							// When code use is off, the Code body is read past and
							// method_info.Code is never set.
							if( 0 == ( CJavaDecompilerOption.usingAttributeOf( (int)CJavaDecompilerOption.BitKinds.eUsingAttrCode ) ) )
							{
								attr.readInfo( br );
							}
							else
							{
								code_attr = new Attribute.CJadaCodeAttribute( method_info );
								code_attr.set( attr );
								// The reads follow the Code attribute layout: max_stack,
								// max_locals, bytecode, exception table, then nested attributes.
								code_attr.readByteMaxStack( br );
								code_attr.readByteMaxLocal( br );
								code_attr.readBytesCodeInfo( br );
								code_attr.readBytesCodeExcpetions( br );
								code_attr.readBytesAttributes( br );	
								attrs.Add( code_attr );
								method_info.Code = code_attr;
							}
						}
						else if( key.Equals( CSymboltable.KeyAttrExceptions ) == TRUE )
						{
							exceptAttr = new CJavaExceptionAttribute();
							int numOfExceptions = exceptAttr.readNumberOfExceptions( br );
							excepts = new ArrayList();

							for( int l = 0 ; l < numOfExceptions ; ++ l )
							{
								buf = br.ReadBytes( 2 );
								// Builds a big-endian unsigned 16-bit class index; for example,
								// bytes 0x01 and 0x2A give 256 + 42 = 298.
								val = ( (buf[0]<<8)|buf[1] );
								// The thrown-exception class is resolved to its real type key,
								// which goes into the handler info with its index.
								object handlerKey = constpool.getClassType( val ).getRealType();
								
								excepts.Add( new CJadaHandlerInfo( val, handlerKey ) );
							}
							exceptAttr.setExceptionIndexTable( excepts );

							attrs.Add( exceptAttr );
							method_info.Exceptions = exceptAttr;
						}
						else if( key.Equals( CSymboltable.KeyAttrSynthetic ) == TRUE )
						{
							syntheticAttribute = new CJavaSyntheticAttribute();
							syntheticAttribute.set(attr);

							attrs.Add( syntheticAttribute );
						}
						else if( key.Equals( CSymboltable.KeyAttrDeprecated ) == TRUE )
						{
							deprecatedAttribute = new Attribute.CJadaDeprecatedAttribute();
							deprecatedAttribute.set(attr);

							attrs.Add( deprecatedAttribute );
						}
						else if( key.Equals( CSymboltable.KeyAttrSignature ) == TRUE )
						{
							if( 0 == ( CJavaDecompilerOption.usingAttributeOf( (int)CJavaDecompilerOption.BitKinds.eUsingAttrSignature ) ) )
							{
								attr.readInfo( br );
							}
							else
							{
								sign_attr = new Attribute.CJadaSignatureAttribute();
								sign_attr.set( attr );	
								sign_attr.readBytesIndex( br );	

								// The method signature is parsed as a method type signature,
								// unlike the class signature parsed at class level, and is kept in
								// sign_info for patch.
								sign_utf8 = _constantpool.toUtf8( sign_attr._signature_index );
								descriptor = new CJadaDescriptor( sign_utf8 );
								sign = descriptor.resolveMethodTypeSignature( symboltable );
								sign_attr._signature_info = sign;
								sign_info = sign_attr;

								attrs.Add( sign_attr );
							}
						}
						else if( key.Equals( CSymboltable.KeyAttrRuntimeVisibleAnnotations ) == TRUE )
						{
							runVisAnno = new Attribute.CJadaRuntimeVisibleAnnotations();
							runVisAnno.set( attr );

							runVisAnno.readBytesNumAnnotions( br );
							runVisAnno.readBytesAnnotions( br );	
							attrs.Add( runVisAnno );
						}
						else if( key.Equals( CSymboltable.KeyAttrRuntimeInvisibleAnnotations ) == TRUE )
						{
							runInvisAnno = new Attribute.CJadaRuntimeInvisibleAnnotations();
							runInvisAnno.set( attr );

							runInvisAnno.readBytesNumAnnotions( br );
							runInvisAnno.readBytesAnnotions( br );
							attrs.Add( runInvisAnno );
							
						}
						else if( key.Equals( CSymboltable.KeyAttrAnnotationDefault ) == TRUE )
						{
							annoDefaultAttr = new Attribute.CJadaAnnotationDefaultAttribute();
							annoDefaultAttr.set( attr );
							// Reads the default value of an annotation element method.
							annoDefaultAttr.readBytesDefaultValue( br );
							attrs.Add( annoDefaultAttr );
						}
						else
						{
							attr.readInfo( br );
							attrs.Add( attr );
						}
					}
				}
				catch( CJavaClassFileDataException cfdex )
				{
					fex = ( CJavaClassFileDataException )cfdex;
					int errorId = fex.getErrorId();

					// Data errors 4018–4021 are printed and the method is kept with the attributes
					// read so far; other data errors are rethrown.
					if( errorId >= 4018 && errorId <= 4021 )
					{
						Console.Error.WriteLine( fex.Message );
					}
					else
					{
						throw fex;
					}
				}
				catch( CJavaClassFileException cfex0 )
				{
					cfex = ( CJavaClassFileException )cfex0;
					// The method's name is attached to the exception before it is rethrown.
					cfex._methodname = s;
					throw cfex;
				}
				
				method_info.setAttribute( attrs );
				// patch gets the signature attribute found, or null when the method had none or
				// signature use is off.
				method_info.patch( sign_info, 1 );
				method_info.SuperClass = constpool.SuperClassKey;
				method_info.ThisClass = thisKey;
				// The first method with a given unique key stays in the library; a later duplicate
				// is not stored there but is still appended to _methods.
				if( Lib.ContainsKey( ref0.UniqueKey ) == false )
				{
					Lib.Add( ref0.UniqueKey, method_info );
				}

				_methods.Add( method_info );
			}
		}
	}
}
