using System;

namespace TorvaDor.Java
{
	/// <summary>
	/// Represents the java field access and property flag.
	/// </summary> 
	public class CJavaFieldAccessflag : CJavaAccessflag
	{

		#region コンストラクタ
		
		/// <summary>
		/// Initializes a new instance of the CJavaFieldAccessflag
		/// with the specified bit_accessflags.
		/// </summary>
		/// <param name="bit_accessflags">
		/// The accessflag value of class file.
		/// </param>
		public CJavaFieldAccessflag( int bit_accessflags ) : base( bit_accessflags )
		{
		}

		/// <summary>
		/// Initializes a new instance of the CJavaFieldAccessflag.
		/// </summary>
		public CJavaFieldAccessflag() : base()
		{
		}
		#endregion
		
		#region 操作

		/// <summary> Get a copy of this object </summary>
		/// <returns> A copy of this object </returns>
		public override Object Clone()
		{
			return new CJavaFieldAccessflag( _accessflags );
		}

		/// <summary>
		/// Convert field accessflags to string.
		/// </summary>
		/// <returns>
		/// Contents of access and property flag.
		/// </returns>
		public override string toString()
		{
			bool truth = true;

			System.Text.StringBuilder acc = new System.Text.StringBuilder();
			
			// Only one of public, private and protected is printed, checked in that order.
			if( isPublic()   == truth ) acc.Append( string.Concat(CJavaSymbol.IDS_Public   , " ") );
			else if( isPrivate()  == truth ) acc.Append( string.Concat( CJavaSymbol.IDS_Private  , " ") );
			else if( isProtected()== truth ) acc.Append( string.Concat( CJavaSymbol.IDS_Protected, " ") );
			if( isFinal()    == truth ) acc.Append( string.Concat(CJavaSymbol.IDS_Final    , " ") );
			if( isStatic()   == truth ) acc.Append( string.Concat( CJavaSymbol.IDS_Static   , " ") );
			if( isVolatile() == truth ) acc.Append( string.Concat( CJavaSymbol.IDS_Volatile , " ") );
			if( isTransient()== truth ) acc.Append( string.Concat( CJavaSymbol.IDS_Transient, " ") );

			// Each flag is followed by a space, so the last one is removed; no flags give an empty
			// string.
			if( acc.Length > 0 )
				acc.Remove( acc.Length-1, 1);
			return acc.ToString();
		}

		#endregion
	}
}
