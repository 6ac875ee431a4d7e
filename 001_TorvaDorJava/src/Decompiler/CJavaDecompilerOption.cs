using System;
using System.Reflection;

namespace TorvaDor.Java.Decompiler
{
	///<summary>
	///  出力形式に関するクラス。初期設定を行う。
	///  staticクラス
	///</summary>
	//
	public sealed class CJavaDecompilerOption
	{
		public static	int		_classname = 0 ;
		public static	int		_methodname = 0 ;
		public static	int		_fieldname = 0 ;
		public static	int		_import = 0 ;
		/// <summary>
		/// Rename starts at 1, while the other output settings start at 0.
		/// </summary>
		public static	int		_rename = 1 ;

		private static	int		_bits_behavior = 0 ;
		/// <summary>
		/// -1 sets every bit in two's complement, so every attribute test reports on until a caller
		/// narrows the mask.
		/// </summary>
		private static	int		_bits_using_attribute = -1 ;
		/// <summary>
		/// Also -1, so every analysis bit tests non-zero by default.
		/// </summary>
		private static	int		_bits_using_anaysis = -1 ;
		private static	int		_bits_byteinfo = 0 ;
		private static	int		_bits_headerinfo = 0 ;

		public static	int	OutClassName {
			get { return( _classname ) ; }
			set { _classname = value ; }
		}

		public static	int	OutMethodName {
			get { return( _methodname ) ; }
			set { _methodname = value ; }
		}

		public static	int	OutFieldName {
			get { return( _fieldname ) ; }
			set { _fieldname = value ; }
		}

		public static	int	OutImport {
			get { return( _import ) ; }
			set { _import = value ; }
		}

		public static	int	Rename {
			get { return( _rename ) ; }
			set { _rename = value ; }
		}

		public static	int	Behavior {
			get { return( _bits_behavior ) ; }
			set { _bits_behavior = value ; }
		}

		public static	int	UsingAttributes {
			get { return( _bits_using_attribute ) ; }
			set { _bits_using_attribute = value ; }
		}

		public static	int	UsingAnalysis {
			get { return( _bits_using_anaysis ) ; }
			set { _bits_using_anaysis = value ; }
		}

		public static	int	ByteInfo {
			get { return( _bits_byteinfo ) ; }
			set { _bits_byteinfo = value ; }
		}

		public static	int	HeaderInfo {
			get { return( _bits_headerinfo ) ; }
			set { _bits_headerinfo = value ; }
		}

		/// <summary>
		/// Only this helper reduces its result to 0 or 1 (UNUSE / BIT_ON); for example, a mask of
		/// -1 tested with 0x0080 gives 1 rather than 0x80.
		/// </summary>
		public static	int	usingAttributeOf( int bits ) {
			if ( (_bits_using_attribute & bits) == 0 ) {
				return( 0 ) ;
			} else {
				return( 1 ) ;
			}
		}

		/// <summary>
		/// Returns the masked bits as they are: with the default mask -1, bits 0x0004 give 4, not
		/// 1, so callers should test for non-zero.
		/// </summary>
		public static	int	usingAnalysisOf( int bits ) {
			return( _bits_using_anaysis & bits ) ;
		}

		public static	int	outByteInfoOf( int bits ) {
			return( _bits_byteinfo & bits ) ;
		}

		public static	int	behaviorOf( int bits ) {
			return( _bits_behavior & bits ) ;
		}

		public static	int	outHeaderInfoOf( int bits ) {
			return( _bits_headerinfo & bits ) ;
		}

		/// <summary>
		/// Prints only when the eBehaviorVerbose bit (0x0002) is set in Behavior, and writes to
		/// standard error inside blank lines and dashed rules.
		/// </summary>
		public static	void	dumpVerbose( string str ) {
			if ( (_bits_behavior & (int)BitKinds.eBehaviorVerbose) != 0 ) {
				Console.Error.WriteLine( "" ) ;
				Console.Error.WriteLine( "" ) ;
				Console.Error.WriteLine( "" ) ;
				Console.Error.WriteLine( "-------------------------------------------------------" ) ;
				Console.Error.WriteLine( "" ) ;
				Console.Error.WriteLine( str ) ;
				Console.Error.WriteLine( "" ) ;
				Console.Error.WriteLine( "-------------------------------------------------------" ) ;
			}
		}

		public static	string	toStringOfInfo() {
			Assembly	assembly = Assembly.GetExecutingAssembly() ;
			AssemblyCopyrightAttribute	copyright = Attribute.GetCustomAttribute( Assembly.GetExecutingAssembly() , typeof(AssemblyCopyrightAttribute) ) as AssemblyCopyrightAttribute ;

			return( assembly.GetName().Name + " v" + assembly.GetName().Version + " " + copyright.Copyright ) ;
		}

		/// <summary>
		/// The values overlap between groups, and the name prefix (eBehavior, eUsingAttr, eByte,
		/// eHeader, eUsingAna) tells which mask a value belongs to.
		/// </summary>
		public	enum BitKinds  /*:int*/ {
            eBehaviorVerbose		= 0x0002 ,
            eBehaviorOutVersion	= 0x0001 ,

            eUsingAttrSignature	= 0x0080 ,
            eUsingAttrAnnotate	= 0x0040 ,
            eUsingAttrOuter		= 0x0020 ,
            eUsingAttrInner		= 0x0010 ,
            eUsingAttrSourceFile	= 0x0008 ,
            eUsingAttrLineNumber	= 0x0004 ,
            eUsingAttrLvt			= 0x0002 ,
            eUsingAttrCode		= 0x0001 ,

            /// <summary>
            /// These two are a 1/0 pair rather than bit flags.
            /// </summary>
            eOutputFull					= 1 ,
            eOutputOmit					= 0 ,

            eNoWarn						= 4 ,

            eByteSourcefile		= 0x0010 ,
            eByteInner				= 0x0008 ,
            eByteCodeException	= 0x0004 ,
            eByteOpecode			= 0x0002 ,
            eByteConstantPool		= 0x0001 ,

            eHeaderMethodAccess	= 0x0010 ,
            eHeaderFieldAccess	= 0x0008 ,
            eHeaderClassAccess	= 0x0004 ,
            eHeaderUnknownAttr	= 0x0002 ,
            eHeaderVersion			= 0x0001 ,

            eUsingAnaNaming		= 0x0008 ,
            eUsingAnaPattern		= 0x0004 ,
            eUsingAnaCast			= 0x0002 ,
            eUsingAnaSynthetic	= 0x0001 ,

	    }

		/// <summary>
		/// ByteInfo のビット：隠れた（synthetic な）要素の出力とバイトコードの出力
		/// </summary>
		public	enum BitOut {
			BIT_SYNTHETIC	= 0x0001 ,
			/// <summary>
			/// Aliases eByteOpecode (0x0002), so it is tested against ByteInfo.
			/// </summary>
			BIT_BYTECODE	= (int)BitKinds.eByteOpecode ,
		}

		// usingAttributeOf の返す値
		public	const	int	UNUSE	= 0 ;
		public	const	int	BIT_ON	= 1 ;

		// UsingAttributes のビット
		public	const	int	USING_LineNumberTable			= (int)BitKinds.eUsingAttrLineNumber ;
		public	const	int	USING_LocalVariableTable		= (int)BitKinds.eUsingAttrLvt ;
		/// <summary>
		/// The local-variable-type-table switch shares the signature bit 0x0080 instead of having a
		/// bit of its own.
		/// </summary>
		public	const	int	USING_LocalVariableTypeTable	= (int)BitKinds.eUsingAttrSignature ;

		// Behavior のビット
		public	const	int	BEHAVIOR_NotWarn	= (int)BitKinds.eNoWarn ;

		// ByteInfo のビット（outByteInfoOf は立っているビットをそのまま返すので BIT_ON と比べられるのは 1 だけ）
		public	const	int	IDR_ReadOnlyIgnore	= (int)BitOut.BIT_SYNTHETIC ;
		public	const	int	BYTE_INFO_NOT		= (int)BitOut.BIT_SYNTHETIC ;


    }
}
