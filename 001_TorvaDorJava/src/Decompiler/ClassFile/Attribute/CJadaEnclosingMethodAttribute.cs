/*
 * Extends the EnclosingMethod attribute so that its class and method indices are resolved through
 * the constant pool into an object type and an invoke reference as they are read, and can be
 * written back as a Java-like declaration line. The reader must call readBytesClassIndex and
 * readBytesMethodIndex, in that order, before emit, which uses the resolved fields together with
 * the pool's symbol table; set copies both the raw indices and the resolved values.
 */
using System;
using System.IO;
using System.Collections;
using TorvaDor.IO;
using TorvaDor.Java.Collections;
using TorvaDor.Java.Decompiler.Type;
using TorvaDor.Java.DisAssembler.ClassFile;
using TorvaDor.Java.DisAssembler.ClassFile.Attribute;
using TorvaDor.Java.IO;

namespace TorvaDor.Java.Decompiler.ClassFile.Attribute
{
	public class CJadaEnclosingMethodAttribute : CJavaEnclosingMethodAttribute
	{
		public CObjectType		_class_type;
		public CJadaInvokeReference	_method_ref;
		
		public override object Clone()
		{
			CJadaEnclosingMethodAttribute	atrr = new CJadaEnclosingMethodAttribute();
			atrr.set( this );	
			return atrr;
		}

		/// <summary>
		/// Copies the base fields, then the indices when the source is an enclosing-method
		/// attribute, then clones of the resolved type and reference when it is a Jada one, so the
		/// copy shares neither object.
		/// </summary>
		public override void @set( CJavaAttribute attr )
		{
			base.set( attr );
			CJavaEnclosingMethodAttribute attr0 = attr as CJavaEnclosingMethodAttribute;
			if( attr0 != null )
			{
				this._class_index	= attr0._class_index;
				this._method_index	= attr0._method_index;
			}
			CJadaEnclosingMethodAttribute attr1 = attr as CJadaEnclosingMethodAttribute;
			if( attr1 != null )
			{
				this._class_type	= attr1._class_type != null ? attr1._class_type.Clone() as CObjectType : null;
				this._method_ref	= attr1._method_ref != null ? attr1._method_ref.Clone() as CJadaInvokeReference : null;
			}
		}
		
		/// <summary>
		/// Writes the class name, then the return type with its array suffix, the method name and a
		/// comma-separated argument list in parentheses, followed by a newline; a
		/// NullReferenceException is logged and swallowed, which can leave the line partly written.
		/// </summary>
		public virtual void emit( CJavaWriter jw )
		{
			try
			{
				int		i;
				CType	type;
				ISymboltable	symboltable = ( this._constantpool as CJadaConstantPool ).Symboltable;

				if( this._class_type != null )
				{
					jw.Write( symboltable.getClassName( this._class_type.getRealType(), CJavaDecompilerOption.OutClassName ) + " " );
				}

				ArrayList				args;
				CJadaInvokeReference	ref0 = this._method_ref;
				if( ref0 != null )
				{
					type = ref0.Type;
					jw.Write( symboltable.getClassName( type.getRealType(), CJavaDecompilerOption.OutClassName ) + CType.getArrayString( type.Pointer ) + " " );
					jw.Write( this._method_ref.toStringOfName( CJavaDecompilerOption.OutMethodName ) + "(" );

					args = this._method_ref.Arguments;
					for( i = 0 ; i < args.Count ; i++ )
					{
						if( i != 0 )
						{
							jw.Write( ", " );
						}
						type = args[i] as CType;
						jw.Write( symboltable.getClassName( type.getRealType(), CJavaDecompilerOption.OutClassName ) + CType.getArrayString( type.Pointer ) );
					}
					jw.WriteLine( ")" );
				}
			}
			catch( NullReferenceException ex )
			{
				CJadaDebugger.WriteLine( ex );
			}
		}

		public override int readBytesClassIndex(BinaryReader br)
		{
			int	val = base.readBytesClassIndex( br );
			// If the resolved type is not a CObjectType, _class_type becomes null and emit leaves
			// out the class name.
			this._class_type = ((CJadaConstantPool)(this._constantpool)).getClassType( val ) as CObjectType;
			return val;
		}

		public override int readBytesMethodIndex(BinaryReader br)
		{
			int	val = base.readBytesMethodIndex( br );
			// A method index of zero means the class is not enclosed by a method or constructor,
			// so _method_ref stays null and emit writes only the class name.
			if( val != 0 )
			{
				this._method_ref = ((CJadaConstantPool)(this._constantpool)).getReference( val ) as CJadaInvokeReference;
			}
			return val;
		}
	}
}
