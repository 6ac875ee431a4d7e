namespace TorvaDor.Java
{
	/// <summary>
	/// Java の予約語・型名・属性名・合成名などの文字列定数。
	/// Class names are internal names ("java/lang/String"), as read from the constant pool.
	/// </summary>
	public static class CJavaSymbol
	{
		#region 属性名
		public const string IDS_AttrAnnotationDefault				= "AnnotationDefault";
		public const string IDS_AttrCode							= "Code";
		public const string IDS_AttrConstValue						= "ConstantValue";
		public const string IDS_AttrDeprecated						= "Deprecated";
		public const string IDS_AttrEnclosingMethod				= "EnclosingMethod";
		public const string IDS_AttrExceptions						= "Exceptions";
		public const string IDS_AttrInnerClass						= "InnerClasses";
		public const string IDS_AttrLineNumberTable				= "LineNumberTable";
		public const string IDS_AttrLocalVariableTable				= "LocalVariableTable";
		public const string IDS_AttrLocalVariableTypeTable			= "LocalVariableTypeTable";
		public const string IDS_AttrRuntimeInvisibleAnnotations	= "RuntimeInvisibleAnnotations";
		public const string IDS_AttrRuntimeVisibleAnnotations		= "RuntimeVisibleAnnotations";
		public const string IDS_AttrRuntimeVisibleParameterAnnotation		= "RuntimeVisibleParameterAnnotations";
		public const string IDS_AttrRuntimeInvisibleParameterAnnotation	= "RuntimeInvisibleParameterAnnotations";
		public const string IDS_AttrSignature						= "Signature";
		public const string IDS_AttrSourceFile						= "SourceFile";
		public const string IDS_AttrSynthetic						= "Synthetic";
		#endregion

		#region 予約語
		public const string IDS_Abstract		= "abstract";
		public const string IDS_Break			= "break";
		public const string IDS_Case			= "case";
		public const string IDS_Catch			= "catch";
		public const string IDS_Class			= "class";
		public const string IDS_Const			= "const";
		public const string IDS_Continue		= "continue";
		public const string IDS_Default			= "default";
		public const string IDS_Do				= "do";
		public const string IDS_Else			= "else";
		public const string IDS_Extends			= "extends";
		public const string IDS_Final			= "final";
		public const string IDS_Finally			= "finally";
		public const string IDS_For				= "for";
		public const string IDS_Goto			= "goto";
		public const string IDS_If				= "if";
		public const string IDS_Implements		= "implements";
		public const string IDS_Import			= "import";
		public const string IDS_Instanceof		= "instanceof";
		public const string IDS_Interface		= "interface";
		public const string IDS_Native			= "native";
		public const string IDS_New				= "new";
		public const string IDS_Package			= "package";
		public const string IDS_Private			= "private";
		public const string IDS_Protected		= "protected";
		public const string IDS_Public			= "public";
		public const string IDS_Return			= "return";
		public const string IDS_Static			= "static";
		public const string IDS_Super			= "super";
		public const string IDS_Switch			= "switch";
		public const string IDS_Synchronized	= "synchronized";
		public const string IDS_This			= "this";
		public const string IDS_Throw			= "throw";
		public const string IDS_Throws			= "throws";
		public const string IDS_Transient		= "transient";
		public const string IDS_Try				= "try";
		public const string IDS_Volatile		= "volatile";
		public const string IDS_While			= "while";
		#endregion

		#region 型名
		public const string IDS_TypeBoolean		= "boolean";
		public const string IDS_TypeByte		= "byte";
		public const string IDS_TypeChar		= "char";
		public const string IDS_TypeDouble		= "double";
		public const string IDS_TypeFloat		= "float";
		public const string IDS_TypeInteger		= "int";
		public const string IDS_TypeLong		= "long";
		public const string IDS_TypeShort		= "short";
		public const string IDS_TypeVoid		= "void";
		public const string IDS_TypeObject		= "java/lang/Object";
		public const string IDS_TypeString		= "java/lang/String";
		/// <summary> 型引数のワイルドカード ("? extends T") </summary>
		public const string IDS_TypeWildIndicator	= "?";
		#endregion

		#region 値
		public const string IDS_ValueConst0		= "0";
		public const string IDS_ValueFalse		= "false";
		public const string IDS_ValueNull		= "null";
		public const string IDS_ValueTrue		= "true";
		#endregion

		#region メソッド名
		public const string IDS_NameCLInitMethod	= "<clinit>";
		public const string IDS_NameInitMethod		= "<init>";
		public const string IDS_NameMainMethod		= "main";
		/// <summary> main の String[] 引数の名前 </summary>
		public const string IDS_NameMainArgs		= "args";
		/// <summary> main の int 引数の名前 </summary>
		public const string IDS_NameMainArgn		= "argn";
		public const string IDS_NameToStringMethod	= "toString";
		#endregion

		#region コンパイラが生成する合成名 (前方一致で比較される)
		/// <summary> 外側インスタンス this$0 </summary>
		public const string NameSyntheticThis				= "this$";
		/// <summary> 匿名/ローカルクラスが取り込んだ変数 val$x </summary>
		public const string NameSyntheticVal				= "val$";
		/// <summary> assert の有効/無効 </summary>
		public const string NameSyntheticAssertionsDisabled	= "$assertionsDisabled";
		/// <summary> 1.4 以前のクラスリテラルのキャッシュ class$java$lang$String </summary>
		public const string NameSyntheticClassForName		= "class$";
		/// <summary> 1.4 以前の配列クラスリテラルのキャッシュ array$Ljava$lang$String </summary>
		public const string NameSyntheticArray				= "array$";
		/// <summary> enum の values 配列 (javac) </summary>
		public const string NameSyntheticVALUES				= "$VALUES";
		/// <summary> enum の values 配列 (Eclipse compiler) </summary>
		public const string NameSyntheticENUM				= "ENUM$VALUES";
		/// <summary> enum の switch 用テーブル (javac) </summary>
		public const string NameSyntheticSWITCH_MAP			= "$SwitchMap$";
		/// <summary> enum の switch 用テーブル (Eclipse compiler) </summary>
		public const string NameSyntheticSWITCH_TABLE		= "$SWITCH_TABLE$";
		#endregion

		#region 演算子
		/// <summary>
		/// CBinaryOperator の演算子. The index is the operator id; 9 is the unary minus, which
		/// CBinaryOperator writes before its only operand.
		/// </summary>
		public static readonly string[] IDS_OPERATORS = {
			"+", "-", "*", "/", "%", "<<", ">>", "&", "|", "-", ">>>", "^"
		};
		public const int LeftSignedShift	= 5;
		public const int RightSignedShift	= 6;
		public const int LogicalNegation	= 9;

		/// <summary>
		/// CConditionExpression の演算子. Entry i+4 (mod 8) is the negation of entry i; 3 and 7 are
		/// the logical and/or that join two conditions.
		/// </summary>
		public static readonly string[] ID_LOGIC_OPERATORS = {
			"==", "<", ">", "&&", "!=", ">=", "<=", "||"
		};
		#endregion
	}
}
