using System;
using System.Collections;
using TorvaDor.Java.Decompiler;
using TorvaDor.Java.Decompiler.Type;
using TorvaDor.Java.Decompiler.Node;
using TorvaDor.Java.Decompiler.Node.Expression;
using TorvaDor.Java.Decompiler.Node.Statement;
using TorvaDor.Java.Decompiler.ClassFile;
using TorvaDor.IO;
using TorvaDor.Java.IO;
using TorvaDor.Java.Collections;
using TorvaDor.Java.Decompiler.ClassFile.Attribute;
namespace TorvaDor.Java.Decompiler.Node.Expression
{
	/// <summary>
	/// 式の基底クラス
	/// </summary>
	public class CExpression : CIIdentifier,System.ICloneable
	{
		/// <summary>
		///  BIT STATUS
		/// </summary>
		public enum BitKinds{eSynthetic=1,eDelete=2}

		/// <summary>
		/// 式のＩＤ値
		/// </summary>
		public enum eID
		{
			/// <summary>
			/// Ids combine a kind bit at 0x100000 or above with a serial number below it. eKindMask
			/// (-0x100000, all bits from bit 20 up) strips the serial, so isIdentifierKindOf
			/// compares kinds only.
			/// </summary>
			eDefault					=0x100001,
			eKindDefault				=0x100000,
			eKindMask					=-0x100000,

			eBinaryString				=0x100019,
			eStaticClassFiled			=0x100018,
			eRet						=0x100017,
			eAssign						=0x100016,
			eVariable					=0x100015,
			eConstantValue				=0x100014,

			eInstanceof					=0x100011,
			eCast						=0x100010,

			eTriminal					=0x100007,
			eCondition					=0x100006,
			eBinary						=0x100005,

			/// <summary>
			/// Field ids carry 0x800000 (eKindField), call and constructor-call ids carry 0x200000
			/// (eKindCall), array forms carry 0x400000 (eKindArray), and the rest carry 0x100000
			/// (eKindDefault).
			/// </summary>
			eStaticField				=0x800013,
			eField						=0x800012,

			eAnonymousClass				=0x20000F,
			eThisCall					=0x20000E,
			eSuperCall					=0x20000D,
			eStaticCall					=0x20000C,
			eCall						=0x20000B,

			eThisCtorCall				=0x20000A,
			eSuperCtorCall				=0x200009,
			eCtorCall					=0x200008,

			eArray						=0x400004,
			eNewArray					=0x400003,
			eInitArray					=0x400002,
			
			eKindField					=0x800000,
			eKindArray					=0x400000,
			eKindCall					=0x200000,
		}

		/// <summary>
		/// Ids and bit kinds under the names the subclasses use. A postfix ++ or -- is an
		/// assign expression here, so both suffix ids are eAssign.
		/// </summary>
		protected const int EXPR_ARRAY = (int)eID.eArray;
		protected const int EXPR_NEW_ARRAY = (int)eID.eNewArray;
		protected const int EXPR_CALL = (int)eID.eCall;
		protected const int EXPR_STATIC_CALL = (int)eID.eStaticCall;
		protected const int EXPR_SUPER_CALL = (int)eID.eSuperCall;
		protected const int EXPR_THIS_CALL = (int)eID.eThisCall;
		/// <summary>
		/// Constructor-call ids share the call kind bit, so a kind test for calls matches them too.
		/// </summary>
		protected const int EXPR_CONSTRUCTOR_CALL = (int)eID.eCtorCall;
		protected const int EXPR_SUPER_CONSTRUCTOR_CALL = (int)eID.eSuperCtorCall;
		protected const int EXPR_THIS_CONSTRUCTOR_CALL = (int)eID.eThisCtorCall;
		protected const int EXPR_SUFFIX_INCREMENT = (int)eID.eAssign;
		protected const int EXPR_SUFFIX_DECREMENT = (int)eID.eAssign;
		protected const int EXPR_CAST_VARIABLE = (int)eID.eCast;
		/// <summary>
		/// BIT_KIND_NONE is the empty bit set, and BIT_KIND_NOT is the eSynthetic bit under another
		/// name.
		/// </summary>
		protected const int BIT_KIND_NONE = 0;
		protected const int BIT_KIND_NOT = (int)BitKinds.eSynthetic;
		protected const int OUTPUT_KIND_FORMAL = 0;

		/// <summary>
		///  代入式へのポインタ
		/// </summary>
		protected internal Object	_acceptable;

		/// <summary>
		/// bit 状態
		/// </summary>
		protected internal int		_bit_kind;

		///--------------------------------------------------------------
		/// <summary>
		/// コピーコンストラクタ
		/// </summary>
		/// <param name="org">コピー式</param>
		///--------------------------------------------------------------
		public CExpression(CExpression org)
		{
			// Only the assign pointer is taken from org; the bit kind starts cleared, unlike set,
			// which copies it.
			_acceptable=org._acceptable;
			_bit_kind=0;
		}

		///--------------------------------------------------------------
		/// <summary>
		/// コンストラクタ
		/// </summary>
		///--------------------------------------------------------------
		public CExpression()
		{
			_bit_kind=0;
		}
		#region ICloneable メンバ

		///--------------------------------------------------------------
		/// <summary>
		/// ICloneable.Clone の実装.
		/// 式をコピーします。 
		/// </summary>
		/// <returns>Objectクラスのシャローコピーです。
		/// ①このオブジェクトの新しいオブジェクトへの参照が保存されます。
		/// ②このオブジェクトが参照する元のオブジェクトはこの新しいオブジェクトとは異なります。
		/// ③参照によって原のオブジェクトが参照している可変のデータ型はコピーされますが、.
		///   値によってオブジェクトに含まれるオブジェクト（アンマネージのデータ）はコピーされません。
		/// </returns>
		///--------------------------------------------------------------
		public virtual System.Object Clone()
		{
			// Creates a plain CExpression, so subclasses override Clone to keep their own type and
			// fields. The copy shares _acceptable with the original.
			CExpression expr=new CExpression();
			expr.set(this);
			return (System.Object)expr;
		}

		#endregion

		///--------------------------------------------------------------
		/// <summary>
		/// 式のIDを取得します。
		/// </summary>
		/// <returns></returns>
		///--------------------------------------------------------------
		public virtual int getIdentifier(){
			// A plain expression reports eDefault, whose kind bit is eKindDefault.
			return (int)eID.eDefault;
		}

		///--------------------------------------------------------------
		/// <summary>
		/// 指定した IDとの同値性を判別します。
		/// </summary>
		/// <param name="id">比較するＩＤ</param>
		///--------------------------------------------------------------
		public virtual bool isIdentifierOf(int id){
			// Requires an exact id match; isIdentifierKindOf matches a whole kind group instead.
			return getIdentifier()==id?true:false;
		}

		///--------------------------------------------------------------
		/// <summary>
		/// 代入式へのポインタを設定します。
		/// </summary>
		/// <param name="accept">設定するオブジェクト</param>
		///--------------------------------------------------------------
		public virtual void setAccept(Object accept){
			_acceptable=accept;
		}

		///--------------------------------------------------------------
		/// <summary>
		/// 代入式へのポインタを取得します。
		/// </summary>
		/// <returns>代入式へのポインタ</returns>
		///--------------------------------------------------------------
		public virtual Object getAccept(){
			return _acceptable;
		}

		///--------------------------------------------------------------
		/// <summary>
		/// 式の要素をコピーします。
		/// </summary>
		/// <param name="expr">コピー式</param>
		///--------------------------------------------------------------
		public virtual void set(CExpression expr){
			_acceptable=expr._acceptable;
			_bit_kind=expr._bit_kind;
		}

		///--------------------------------------------------------------
		/// <summary>
		/// emit
		/// </summary>
		/// <param name="jw">CJavaWriter</param>
		///--------------------------------------------------------------
		public virtual void emit(CJavaWriter jw){}

		///--------------------------------------------------------------
		/// <summary>
		/// 指定した式と等しいかどうかを判定します。
		/// </summary>
		/// <param name="expr"></param>
		/// <returns></returns>
		///--------------------------------------------------------------
		public virtual bool equal(CExpression expr){
			// The base never reports equality, so searches through update that rely on equal find
			// nothing in a plain expression.
			return false;
		}

		///--------------------------------------------------------------
		/// <summary>
		///  型へのポインタを取得します。
		/// </summary>
		/// <returns>型へのポインタ</returns>
		///--------------------------------------------------------------
		public virtual CType getType(){
			return null;
		}

		///--------------------------------------------------------------
		/// <summary>
		/// update
		/// </summary>
		///--------------------------------------------------------------
		public virtual void update(CExpression expr,CExpression update_expr){
		}

		///--------------------------------------------------------------
		/// <summary>
		/// 指定した式を含むかどうか
		/// </summary>
		/// <param name="expr">判定する式</param>
		/// <returns></returns>
		///--------------------------------------------------------------
		public virtual bool contain(CExpression expr){
			return false;
		}

		///--------------------------------------------------------------
		/// <summary>
		/// expression のリストを生成します。
		/// </summary>
		/// <param name="expr_list">結果を格納する ArrayList オブジェクト。</param>
		/// <param name="added_expr_id">条件式として使用するID</param>
		///--------------------------------------------------------------
		public virtual void setExpression(ArrayList expr_list,int added_expr_id){
			// Adds this expression to the caller's list when its id equals added_expr_id exactly.
			// The list is neither cleared nor de-duplicated.
			if(isIdentifierOf(added_expr_id)==true){
				expr_list.Add(this);
			}
		}

		///--------------------------------------------------------------
		/// <summary>
		/// この式の ID の種類をチェックします。
		/// </summary>
		/// <param name="id">ID</param>
		/// <returns>以下の式のように ID のチェックを行います。<br/>
		/// （この式の ID AND id AND eKindMask）!=0</returns>
		///--------------------------------------------------------------
		public virtual bool isIdentifierKindOf(int id){
			// Worked case: eCall 0x20000B & eKindCall 0x200000 & eKindMask gives 0x200000, so the
			// result is true. eField 0x800012 gives 0, so the result is false. An id argument with
			// several kind bits matches any of them.
			return (getIdentifier()&id&(int)eID.eKindMask)==0?false:true;
		}

		///--------------------------------------------------------------
		/// <summary>
		/// status を取得します。
		/// </summary>
		/// <returns>status</returns>
		///--------------------------------------------------------------
		public int	getKind(){
			return _bit_kind;
		}

		///--------------------------------------------------------------
		/// <summary>
		/// 状態を設定します。 
		/// </summary>
		/// <param name="bit_kind"></param>
		///--------------------------------------------------------------
		public void setKind(int bit_kind)
		{
			_bit_kind=bit_kind;
		}

		///--------------------------------------------------------------
		/// <summary>
		/// 状態を追加します。 
		/// </summary>
		/// <param name="bit_kind"></param>
		///--------------------------------------------------------------
		public void addKind(int bit_kind)
		{
			// ORs bits into the set; setKind replaces the whole set instead.
			this._bit_kind|=bit_kind;
		}

		///--------------------------------------------------------------
		/// <summary>
		/// 非表示状態になっているかどうか
		/// </summary>
		/// <returns>状態が設定されている場合 true</returns>
		///--------------------------------------------------------------
		public bool isDisable(){
			// True when any bit is set, including eSynthetic alone. So a synthetic expression
			// counts as disabled here even when isDisplay would show it.
			return (_bit_kind!=0)?true:false;
		}

		///--------------------------------------------------------------
		/// <summary>
		/// 表示するべき状態かどうか判定します。 
		/// </summary>
		///--------------------------------------------------------------
		public bool isDisplay()
		{
			// Any bit other than eSynthetic, such as eDelete, hides the expression regardless of
			// the options.
			int bit_kind=this._bit_kind;
			//状態のチェック
			if((bit_kind&~(int)BitKinds.eSynthetic)!=0){
				return false;
			}

			//複合Byte状態のフィルタ処理
			if((bit_kind&(int)BitKinds.eSynthetic)!=0){
				// A synthetic expression is shown only when the BIT_SYNTHETIC output option is
				// enabled.
				if(CJavaDecompilerOption.outByteInfoOf((int)CJavaDecompilerOption.BitOut.BIT_SYNTHETIC)==0){
					return false;
				}
			}
			return true;
		}

		///--------------------------------------------------------------
		/// <summary>
		/// 標準出力します。 
		/// </summary>
		///--------------------------------------------------------------
		public void print(){
			CJavaWriter jw=new CJavaWriter();
			// Writes through a new console writer; Flush pushes out the buffered text.
			emit(jw);
			jw.Flush();
		}

		///--------------------------------------------------------------
		/// <summary>
		/// 標準出力して、改行します。 
		/// </summary>
		///--------------------------------------------------------------
		public void println(){
			CJavaWriter cw=new CJavaWriter();
			emit(cw);
			// The writer is flushed before the semicolon is written directly to the console, so
			// the semicolon follows the expression text.
			cw.Flush();

			// The same rules as isDisplay decide whether the semicolon and line break are added;
			// the expression text itself is emitted in every case.
			int bit_kind=this._bit_kind;
			//状態のチェック
			if((bit_kind&~(int)BitKinds.eSynthetic)!=0){
				return;
			}

			//複合Byte状態のフィルタ処理
			if((bit_kind&(int)BitKinds.eSynthetic)!=0){
				if(CJavaDecompilerOption.outByteInfoOf((int)CJavaDecompilerOption.BitOut.BIT_SYNTHETIC)==0){
					return;
				}
			}
			System.Console.WriteLine(";");
		}

		///--------------------------------------------------------------
		/// <summary>
		/// 式を文字列に変換して取得します。
		/// </summary>
		/// <returns></returns>
		///--------------------------------------------------------------
		public virtual string toString(){
			CJavaStringWriter jw=new CJavaStringWriter();
			// Captures the emit output in a string writer instead of the console.
			emit(jw);
			return (jw.toString());
		}
	}
}
