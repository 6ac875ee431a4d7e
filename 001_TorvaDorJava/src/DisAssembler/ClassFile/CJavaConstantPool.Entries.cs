using System;
using System.IO;

using TorvaDor.Java.DisAssembler.ClassFile.Constant;

namespace TorvaDor.Java.DisAssembler.ClassFile {
	public partial class CJavaConstantPool
	{
		#region デシリアライズ
		/// <summary>
		/// readCount で読んだ数だけ cp_info を読み込む. Entries are added after the placeholder at 0,
		/// so entry i is pool index i. A long or double takes two indexes; the second index holds
		/// the same entry again, so index+1 resolves like index (as the decompiler expects).
		/// </summary>
		public void readEntry( System.IO.BinaryReader br )
		{
			int index = 1;
			while( index < _count )
			{
				byte[] bytes = br.ReadBytes( 1 );
				if( bytes.Length < 1 ) {
					throw new CJavaClassFileReadException( (int)CJavaClassFileReadException.Errors.eES_ConstantPoolTag, string.Format( " index = {0}", index ) );
				}
				int tag = bytes[0];
				CJavaConstant con = _createEntry( tag );
				if( con == null ) {
					throw new CJavaClassFileReadException( (int)CJavaClassFileReadException.Errors.eConstantUnknownTag, string.Format( " tag = {0}, index = {1}", tag, index ) );
				}
				con.readBytes( br );
				_entrys.Add( con );
				index++;
				if( tag == (int)CJavaConstant.Tags.eLong || tag == (int)CJavaConstant.Tags.eDouble )
				{
					_entrys.Add( con );
					index++;
				}
			}
		}

		/// <summary>
		/// tag に対応する空の定数を作る. Returns null for a tag this reader does not know.
		/// </summary>
		protected virtual CJavaConstant _createEntry( int tag )
		{
			switch( tag )
			{
			case (int)CJavaConstant.Tags.eUtf8:					return new CJavaConstantUtf8();
			case (int)CJavaConstant.Tags.eInteger:				return new CJavaConstantInteger();
			case (int)CJavaConstant.Tags.eFloat:				return new CJavaConstantFloat();
			case (int)CJavaConstant.Tags.eLong:					return new CJavaConstantLong();
			case (int)CJavaConstant.Tags.eDouble:				return new CJavaConstantDouble();
			case (int)CJavaConstant.Tags.eClass:				return new CJavaConstantClass();
			case (int)CJavaConstant.Tags.eString:				return new CJavaConstantString();
			case (int)CJavaConstant.Tags.eFieldRef:				return new CJavaConstantFieldRef();
			case (int)CJavaConstant.Tags.eMethodRef:			return new CJavaConstantMethodRef();
			case (int)CJavaConstant.Tags.eInterfaceMethodRef:	return new CJavaConstantInterfaceMethodRef();
			case (int)CJavaConstant.Tags.eNameAndType:			return new CJavaConstantNameAndType();
			}
			return null;
		}
		#endregion

		#region utility method
		/// <summary>
		/// Fieldref, Methodref, InterfaceMethodref を Jasmin の形で返す: a field gives
		/// "java/lang/System/out Ljava/io/PrintStream;", a method "java/io/PrintStream/println(I)V".
		/// </summary>
		public string toReference( int index )
		{
			try {
				CJavaConstant con = this[index];
				IJavaConstantClass owner = con as IJavaConstantClass;
				string class_name = toUtf8( owner.getClass() );
				string name = getNameFromReference( index );
				string type = getRealTypeFromReference( index );
				return class_name + "/" + name + ( con.isConstantFieldRef() ? " " : "" ) + type;
			}catch( NullReferenceException ){		// this[], as
			}catch( ArgumentOutOfRangeException ){	// this[]
			}
			throw new CJavaClassFileDataException( 4003, string.Format( "constantpool index={0}", index ) );
		}
		#endregion
	}
}
