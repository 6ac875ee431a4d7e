using System;
using System.Collections;
using TorvaDor.Java.Decompiler;
using TorvaDor.Java.Decompiler.Type;
using TorvaDor.Java.Decompiler.Node;
using TorvaDor.Java.Decompiler.Node.Expression;
using TorvaDor.Java.Decompiler.ClassFile;
using TorvaDor.Java.Decompiler.ClassFile.Attribute;
using TorvaDor.Java.Decompiler.Node.Statement;
using TorvaDor.IO;
using TorvaDor.Java.IO;
using TorvaDor.Java.Collections;

namespace TorvaDor.Java.Decompiler.Node.Statement
{
	/// <summary>
	/// The Abstruct Class of Statement.
	/// </summary>
	public class CStatement : CIIdentifier,IStatement
	{
		/// <summary>
		///  BIT Status
		/// </summary>
		public enum BitKinds{eSynthetic=1,eConditionThisNull=8,eDummy=4,eDelete=2}

		/// <summary>
		///  IDs of Node Object.
		/// </summary>
		public enum eID
		{
			/// <summary>
			/// eKindMask (-0x100000) keeps bits 20 and up. Block statements carry 0x200000, jumps
			/// carry 0x400000, eJsr and eCondition carry 0x800000, and the rest carry 0x100000.
			/// </summary>
			eDefault					=0x100000,
			eGoto						=0x400014,
			eSynchronized				=0x20001D,
			eException					=0x20001C,

			eSwitch						=0x200011,
			eIf							=0x20000B,
			eKindDefault				=0x100000,
			eKindMask					=-0x100000,
			eThrow						=0x400009,
			eReturn						=0x400008,
			eRet						=0x400018,

			eContinue					=0x400016,
			eBreak						=0x400015,

			eJsr						=0x800017,

			eCondition					=0x80000A,

			eAnonymousBlock				=0x20001F,
			eBlock						=0x20001E,
			eFinally					=0x20001B,

			eCatch						=0x20001A,		//try-catch-finally
			eTry						=0x200019,		//try-catch-finally

			eSwitchCase					=0x200010,
			eSwitchDefault				=0x20000F,
							 
			eFor						=0x20000E,		//for statement
			eDoWhile					=0x20000D,		//do-while statement
			eWhile						=0x20000C,		//while statement

			eLabel						=0x100013,
			eTriminal					=0x100012,
			eInitArray					=0x100007,		//array
			eArray						=0x100006,		//array
			eCall						=0x100005,		//method call
			eAssign						=0x100004,
			eGlobalDeclare				=0x100003,

			eDeclare					=0x100002,
			eUnused						=0x100001,

			eKindNextJump				=0x800000,
			eKindJump					=0x400000,
			eKindBlock					=0x200000,
		}

		/// <summary>
		/// Status bits and ids under the names the callers use.
		/// </summary>
		public const int DELETE = (int)BitKinds.eDelete;
		/// <summary>
		/// IBID_ReadOnly is the eSynthetic bit under another name.
		/// </summary>
		public const int IBID_ReadOnly = (int)BitKinds.eSynthetic;
		public const int IBID_DisableDecompile = (int)(BitKinds.eDelete|BitKinds.eDummy);
		public const int IDS_Invalid = (int)eID.eDefault;
		public const int IDS_Jsr = (int)eID.eJsr;
		public const int IDS_Ret = (int)eID.eRet;
		/// <summary>
		/// IDS_AssignExpr and IDS_VarOpe are expression ids, not statement ids, so they belong in
		/// comparisons with expression identifiers.
		/// </summary>
		public const int IDS_AssignExpr = (int)CExpression.eID.eAssign;
		public const int IDS_VarOpe = (int)CExpression.eID.eVariable;

		/// <summary>
		/// expressionのリスト
		/// </summary>
		protected ArrayList _codes;

		/// <summary>
		/// ビット状態
		/// </summary>
		protected internal int		_bit_status;

		/// <summary>
		/// 式
		/// </summary>
		protected CExpression _expression;

		///--------------------------------------------------------------
		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="expression">式</param>
		///--------------------------------------------------------------
		public CStatement(CExpression expression){
			// The code list is created lazily by addCode or addCodes.
			_codes=null;
			_bit_status=0;
			_expression=expression;
		}

		///--------------------------------------------------------------
		/// <summary>
		/// copy constructorメソッド
		/// </summary>
		/// <param name="stmt">オブジェクト</param>
		///--------------------------------------------------------------
		public CStatement(CStatement stmt){
			_bit_status=stmt._bit_status;
			// The code list and the expression are shared with stmt, not copied.
			_codes=stmt._codes;
			_expression=stmt._expression;
		}

		///--------------------------------------------------------------
		/// <summary>
		/// コンストラクタ
		/// </summary>
		///--------------------------------------------------------------
		public CStatement(){
			_codes=null;
			_bit_status=0;
			_expression=null;
		}

		///--------------------------------------------------------------
		/// <summary>
		/// 式
		/// </summary>
		///--------------------------------------------------------------
		public virtual CExpression Expression{
			set{
				_expression=value;
			}
			get{
				return _expression;
			}
		}

		///--------------------------------------------------------------
		/// <summary>
		///  コードリスト
		/// </summary>
		///--------------------------------------------------------------
		public virtual ArrayList Codes{
			set{
				_codes=value;
			}
			get{
				return _codes;
			}
		}


		///--------------------------------------------------------------
		/// <summary>
		/// IClonable.clone 　オブジェクトをの複製が作成して返します。
		/// </summary>
		/// <returns></returns>
		///--------------------------------------------------------------
		public virtual System.Object Clone(){
			// Creates a plain CStatement, so subclasses override Clone to keep their own type.
			CStatement stmt=new CStatement();
			stmt.set(this);
			return (System.Object)stmt;
		}

		///--------------------------------------------------------------
		/// <summary>
		/// 文字列を書き込みします。
		/// </summary>
		/// <param name="jw">ターゲット</param>
		///--------------------------------------------------------------
		public virtual void emit(CJavaWriter jw){
			// The base statement prints nothing but its bytecode listing, and only when the
			// BIT_BYTECODE option is on.
			if(CJavaDecompilerOption.outByteInfoOf((int)CJavaDecompilerOption.BitOut.BIT_BYTECODE)!=0){
				writeCode(jw);
			}
		}

		///--------------------------------------------------------------
		/// <summary>
		/// IDを取得します。
		/// </summary>
		/// <returns></returns>
		///--------------------------------------------------------------
		public virtual int getIdentifier(){
			return (int)eID.eDefault;
		}

		///--------------------------------------------------------------
		/// <summary>
		/// IDが一致するか検証します。
		/// </summary>
		/// <param name="id">比較するＩＤ値</param>
		///--------------------------------------------------------------
		public virtual bool isIdentifierOf(int id){
			return getIdentifier()==id?true:false;
		}

		///--------------------------------------------------------------
		/// <summary>
		/// set expression list.
		/// 
		/// </summary>
		/// <param name="expr_list"></param>
		/// <param name="added_expr_id"></param>
		///--------------------------------------------------------------
		public virtual void setExpression(ArrayList expr_list,int added_expr_id){
		}

		///--------------------------------------------------------------
		/// <summary>
		/// ステートメントに指定した式が含まれているか判定します。
		/// 含まれている場合はその式を指定したオブジェクトで置き換えます。
		/// </summary>
		/// <param name="expr">置き換える式を指定します。</param>
		/// <param name="update_expr">見つかった部分を置き換える式を指定</param>
		///--------------------------------------------------------------
		public virtual void update(CExpression expr,CExpression update_expr){
		}

		/// <summary>
		/// The base statement has no expressions to search and reports false; update and
		/// setExpression are likewise empty here.
		/// </summary>
		public virtual bool contain(CExpression expr){
			return false;
		}

		///<summary>
		/// Sort the Code List.
		///</summary>
		public virtual void sort_code(){
			if(_codes!=null){
				Object [] array_sort=_codes.ToArray();
				// Sorting uses the elements' IComparable order, so every code object must be
				// comparable with the others. The same list object is refilled, so statements
				// sharing it see the sorted order.
				Array.Sort(array_sort);
				_codes.Clear();
				_codes.InsertRange(0,array_sort);
			}
		}

		///--------------------------------------------------------------
		/// <summary>
		/// setメソッド
		/// </summary>
		/// <param name="stmt"></param>
		///--------------------------------------------------------------
		public virtual void set(CStatement stmt){
			_bit_status=stmt._bit_status;
			// The code list is shared, not copied.
			_codes=stmt._codes;
			CExpression template_expr=stmt._expression;
			if(template_expr!=null){
				// The expression is cloned, but when stmt has none, this object's current
				// expression is kept.
				_expression=template_expr.Clone() as CExpression;
			}
		}

		///--------------------------------------------------------------
		/// <summary>
		/// CStatement set virtual method
		/// </summary>
		/// <param name="stmt_list"></param>
		/// <param name="collect_stmt_id">添加したいステートメントID値</param>
		///--------------------------------------------------------------
		public virtual void setStatement(ArrayList stmt_list,int collect_stmt_id){
		}

		///--------------------------------------------------------------
		/// <summary>
		/// Last の方なが指定した種類であることをテストする。
		/// </summary>
		/// <param name="bit_kind">テストする種類</param>
		/// <returns></returns>
		///--------------------------------------------------------------
		public virtual bool lastStatementIs(int bit_kind){
			// The base answer is false for any kind.
			return false;
		}

		///--------------------------------------------------------------
		/// <summary>
		/// bit_status を設定します。
		/// </summary>
		/// <param name="bit_status"></param>
		///--------------------------------------------------------------
		public void setStatus(int bit_status){
			// Replaces all status bits; addStatus ORs bits in instead.
			_bit_status=bit_status;
		}

		///--------------------------------------------------------------
		/// <summary>
		/// bit_status を取得します。
		/// </summary>
		/// <returns>this._bit_status のビット値。</returns>
		///--------------------------------------------------------------
		public int getStatus(){
			return _bit_status;
		}

		///--------------------------------------------------------------
		/// <summary>
		/// コードのオブジェクトを保存します。
		/// </summary>
		/// <param name="code">コードオブジェクト</param>
		///--------------------------------------------------------------
		public virtual void addCode(Object code){
			// Null codes are ignored, and the list is created on first use.
			if(code!=null){
				if(_codes==null){
					_codes=new ArrayList();
				}
				_codes.Add(code);
			}
		}
		
		///--------------------------------------------------------------
		/// <summary>
		/// コードのリスト保存します。
		/// </summary>
		/// <param name="code_list">ArrayList</param>
		///--------------------------------------------------------------
		public virtual void addCodes(ArrayList code_list){
			if(code_list!=null){
				if(_codes==null){
					// The first batch is copied into a new list. Later batches are appended to the
					// existing list, which may be shared with statements made by the copy
					// constructor or by set.
					_codes=new ArrayList(code_list);
				}else {
					_codes.InsertRange(_codes.Count,code_list);
				}
			}
		}

		///--------------------------------------------------------------
		/// <summary>
		/// status を追加します。
		/// </summary>
		/// <param name="bit_status">追加する status</param>
		///--------------------------------------------------------------
		public void addStatus(int bit_status)
		{
			this._bit_status|=bit_status;
		}

		///--------------------------------------------------------------
		/// <summary>
		/// コードをコメントとして書き込みます。
		/// </summary>
		/// <param name="jw"></param>
		///--------------------------------------------------------------
		public virtual void writeCode(CTabbedWriter jw)
		{
			if(_codes!=null && CJavaDecompilerOption.outByteInfoOf((int)CJavaDecompilerOption.BitOut.BIT_BYTECODE)!=0){
				// TopString is set to "// " for the listing and cleared afterwards, so later
				// output does not carry it.
				jw.TopString="// ";
				int max_ic=_codes.Count;
				for(int ic=0;ic<max_ic;ic++){
					((IOpecodeEmitter)_codes[ic]).emit(jw);
					// Every element must implement IOpecodeEmitter, and each one is followed by a
					// line break.
					jw.WriteLine("");
				}
				if(max_ic>0){
					// A blank line separates a non-empty listing from what follows.
					jw.WriteLine("");
				}
				jw.TopString="";
			}
		}

		///--------------------------------------------------------------
		/// <summary>
		/// 指定した種類と合致するか判定します。
		/// </summary>
		/// <param name="bit_kind">判定したい種類</param>
		/// <returns>
		/// 判定
		/// </returns>
		///--------------------------------------------------------------
		public bool isKindOf(int bit_kind){
			// Uses the same kind test as CExpression.isIdentifierKindOf. For eWhile 0x20000C and
			// eKindBlock 0x200000 the masked AND is 0x200000, so the result is true; with
			// eKindJump it is 0, so the result is false.
			return (getIdentifier()&bit_kind&(int)eID.eKindMask)==0?false:true;
		}

		///--------------------------------------------------------------
		/// <summary>
		/// 指定した状態と合致するか判定します。
		/// </summary>
		/// <param name="bit_status">指定した状態</param>
		/// <returns>
		/// 判定
		/// </returns>
		///--------------------------------------------------------------
		public bool isStatusOf(int bit_status){
			// True when any of the given status bits is set.
			return (this._bit_status&bit_status)==0?false:true;
		}

		///--------------------------------------------------------------
		/// <summary>
		/// オブジェクトが非表示状態になっているかどうか確認します。
		/// </summary>
		/// <returns></returns>
		///--------------------------------------------------------------
		public bool isDisable(){
			// Synthetic, dummy or deleted makes a statement disabled; eConditionThisNull does not
			// count.
			return (_bit_status&(int)(BitKinds.eSynthetic|BitKinds.eDummy|BitKinds.eDelete))==0?false:true;
		}

		///--------------------------------------------------------------
		/// <summary>
		/// オブジェクトが表示するべき状態なのか判定します。
		/// </summary>
		/// <returns>判定状態</returns>
		///--------------------------------------------------------------
		public bool isDisplay()
		{
			int bit_status=this._bit_status;
			//状態のチェック
			if((bit_status&(int)(BitKinds.eDelete|BitKinds.eDummy))!=0){
				// Deleted or dummy statements are never shown.
				return false;
			}

			//複合Byte状態の判定処理
			if((bit_status&(int)BitKinds.eSynthetic)!=0){
				// Synthetic statements are shown only with the BIT_SYNTHETIC option on;
				// eConditionThisNull does not affect display.
				if(CJavaDecompilerOption.outByteInfoOf((int)CJavaDecompilerOption.BitOut.BIT_SYNTHETIC)==0){
					return false;
				}
			}
			return true;
		}

		///--------------------------------------------------------------
		/// <summary>
		/// 標準出力に出力します。
		/// </summary>
		///--------------------------------------------------------------
		public virtual void print(){
			CJavaWriter jw=new CJavaWriter();
			emit(jw);
			jw.Flush();
		}

		///--------------------------------------------------------------
		/// <summary>
		/// 文字列化して標準出力します。
		/// </summary>
		///--------------------------------------------------------------
		public virtual void println(){
			CJavaWriter jw=new CJavaWriter();
			emit(jw);
			// A line break follows the emitted text before flushing.
			jw.WriteLine("");
			jw.Flush();
		}

		///--------------------------------------------------------------
		/// <summary>
		/// オブジェクトを文字化して返します。
		/// </summary>
		/// <param name="tab">タブ数</param>
		/// <returns>変換後の文字列</returns>
		///--------------------------------------------------------------
		public virtual string toString(int tab){
			CJavaStringWriter jw=new CJavaStringWriter();
			jw.Tab=tab;
			// The output goes to a string writer at the given indent and is returned instead of
			// printed.
			emit(jw);
			return jw.toString();
		}

	}
}
