using TorvaDor.Java.Collections;
using TorvaDor.Java.Decompiler.Type;
using TorvaDor.Java.Decompiler.ClassFile.Attribute;

namespace TorvaDor.Java
{
	/// <summary>
	/// CMethodDecompiler が使う定数。既存の列挙値の別名と、命令の動作タイプ
	/// (JAVA_BC_OPE_ACTION_KINDS) の区切り。
	/// </summary>
	public sealed class IDS
	{
		// アクセスフラグ ACC_STATIC
		public const int CJadaAccess_Static		= 0x0008;

		// CJadaLocalVariableInfo の状態ビット
		public const int CJadaLvt_Argument		= (int)CJadaLocalVariableInfo.BitKinds.eArgument;
		// this は 0 番の暗黙の引数
		public const int CJadaLvt_Member		= (int)(CJadaLocalVariableInfo.BitKinds.eThis | CJadaLocalVariableInfo.BitKinds.eArgument);
		/// <summary>
		/// Same value as CJadaLvt_Argument.
		/// </summary>
		public const int Lvt_Argument			= (int)CJadaLocalVariableInfo.BitKinds.eArgument;
		// データフローから宣言を作った変数 (新しい変数は eLocal で作られるので別のビット)
		public const int Lvt_Define				= (int)CJadaLocalVariableInfo.BitKinds.eTemporary;

		// CType.getExtendTypeKind() の値
		public const int CJadaType_Long			= (int)CBasicType.BitKinds.eLong;
		public const int CJadaType_Double		= (int)CBasicType.BitKinds.eDouble;

		// CDataFlowChainInfo.setAccept の印 (初期値は 0)
		public const int CSymAccept_Continue	= 1;

		// 例外ハンドラのラベル種別
		public const int LblAttr_HandleStart	= (int)CLabeltable.Kinds.eExceptionStart;
		public const int LblAttr_HandleEnd		= (int)CLabeltable.Kinds.eExceptionEnd;
		public const int LblAttr_HandleHandler	= (int)CLabeltable.Kinds.eHandler;

		// 動作タイプ: データフローの各項目は load/store/iinc 命令だけなので、
		// ICNUM..ICNEW はローカル変数命令の範囲、ICSTACK/ICNC はそれらに無い種別を指す。
		public const int OWORK_ICNC				= JAVA_BC_OPE_ACTION_KINDS.NONE;
		/// <summary>
		/// OWORK_ICSTACK has the same value as OWORK_ICNC, so a comparison against either matches
		/// both.
		/// </summary>
		public const int OWORK_ICSTACK			= JAVA_BC_OPE_ACTION_KINDS.NONE;
		public const int OWORK_ICCONST			= JAVA_BC_OPE_ACTION_KINDS.NULL;
		public const int OWORK_ICLOAD			= JAVA_BC_OPE_ACTION_KINDS.ALOAD;
		public const int OWORK_ICSTORE			= JAVA_BC_OPE_ACTION_KINDS.ASTORE;
		public const int OWORK_ICNUM			= JAVA_BC_OPE_ACTION_KINDS.ILOAD;
		/// <summary>
		/// OWORK_ICNEW has the same value as OWORK_ICSTORE, so a comparison against either matches
		/// both.
		/// </summary>
		public const int OWORK_ICNEW			= JAVA_BC_OPE_ACTION_KINDS.ASTORE;
		public const int OWORK_ICINVOKE			= JAVA_BC_OPE_ACTION_KINDS.REF_IMemberO;
	}
}
