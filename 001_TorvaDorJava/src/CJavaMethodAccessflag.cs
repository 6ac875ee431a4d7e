/*
 * Holds a method's access flags as a bit set kept by the base class and turns them into the
 * modifier text used in disassembly output. Clone builds a new instance from the same raw bits.
 */
using System;

namespace TorvaDor.Java
{
	public class CJavaMethodAccessflag : CJavaAccessflag
	{

		public CJavaMethodAccessflag(int bit_accessflags):base(bit_accessflags) 
		{
		}

		public CJavaMethodAccessflag():base()
		{
		}


		public override System.Object Clone()
		{
			return new CJavaMethodAccessflag(this._accessflags);
		}

		/// <summary>
		/// At most one visibility word is written, and public takes precedence over private, which
		/// takes precedence over protected. The other words always come in this order: final,
		/// static, synchronized, native, abstract. Each word is followed by a space, and the final
		/// trailing space is removed. For example, the public and static bits give the IDS_Public
		/// and IDS_Static symbols separated by a single space. If no flag is set, the result is an
		/// empty string.
		/// </summary>
		public override string toString()
		{
			bool b_true = true;
			System.Text.StringBuilder builder = new System.Text.StringBuilder();

			if( this.isPublic() == b_true)
			{
				builder.Append( string.Concat( CJavaSymbol.IDS_Public, " "));
			}
			else if( this.isPrivate() == b_true)
			{
				builder.Append( string.Concat( CJavaSymbol.IDS_Private, " "));
			}
			else if( this.isProtected() == b_true)
			{
				builder.Append( string.Concat( CJavaSymbol.IDS_Protected, " "));
			}

			if( this.isFinal() == b_true)
			{
				builder.Append( string.Concat( CJavaSymbol.IDS_Final, " "));
			}
			
			if( this.isStatic() == b_true)
			{
				builder.Append( string.Concat( CJavaSymbol.IDS_Static, " "));
			}

			if( this.isSynchronized() == b_true)
			{
				builder.Append( string.Concat( CJavaSymbol.IDS_Synchronized, " "));
			}

			if( this.isNative() == b_true)
			{
				builder.Append( string.Concat( CJavaSymbol.IDS_Native, " "));
			}

			if( this.isAbstract() == b_true)
			{
				builder.Append( string.Concat( CJavaSymbol.IDS_Abstract, " "));
			}
			
			if( builder.Length > 0 )
			{
				builder.Remove(builder.Length - 1, 1);
			}

			return builder.ToString();
		}
	}
}
