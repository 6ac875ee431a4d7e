/*
 * Represents a reference to a local variable, a parameter or this inside an expression. It holds a
 * CJadaLocalVariableInfo and forwards name, type and index queries to it. Copies made by Clone or
 * set share that info object, so a type change made through one copy is seen by all of them.
 * Equality is decided by the local infos rather than by object identity.
 */
using System;
using System.Collections;
using TorvaDor.Java.IO;
using TorvaDor.Java.Decompiler;
using TorvaDor.Java.Decompiler.Type;
using TorvaDor.Java.Decompiler.Node;
using TorvaDor.Java.Decompiler.Node.Expression;
using TorvaDor.Java.Decompiler.ClassFile.Attribute;
using TorvaDor.Java.Decompiler.Node.Statement;

namespace TorvaDor.Java.Decompiler.Node.Expression
{
	/// <summary>
	/// "変数"を示す式
	/// </summary>
	public class CVariableOperator : CExpression
	{
		/// <summary>
		/// ローカル変数
		/// </summary>
		protected CJadaLocalVariableInfo _local_info;

		///--------------------------------------------------------------
		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="lv">ローカル変数</param>
		///--------------------------------------------------------------
		public CVariableOperator(CJadaLocalVariableInfo lv)
		{
			this._local_info=lv;
		}

		///--------------------------------------------------------------
		/// <summary>
		/// コピーコンストラクタ
		/// </summary>
		/// <param name="parent">コピー元</param>
		///--------------------------------------------------------------
		public CVariableOperator(CExpression parent) : base(parent)
		{
			// Keeps the assign pointer from parent but starts with no local info; setLocalInfo
			// supplies it before emit, getType or getIndex can use it.
			this._local_info=null;
		}

		///--------------------------------------------------------------
		/// <summary>
		/// コンストラクタ
		/// </summary>
		///--------------------------------------------------------------
		public CVariableOperator()
		{
			this._local_info=null;
		}

		///--------------------------------------------------------------
		/// <summary>
		/// 式のコピーを作成します。
		/// </summary>
		///--------------------------------------------------------------
		public override object Clone()
		{
			// Clone copies references only, so the clone and this expression point at the same
			// local variable info.
			CVariableOperator expr=new CVariableOperator();
			expr.set(this);
			return expr;
		}

		///--------------------------------------------------------------
		/// <summary>
		/// 式のＩＤを取得します。
		/// </summary>
		/// <returns>ID値</returns>
		///--------------------------------------------------------------
		public override int getIdentifier()
		{
			return (int)eID.eVariable;
		}

		///--------------------------------------------------------------
		/// <summary>
		/// Emitメソッード
		/// </summary>
		/// <param name="jw"></param>
		///--------------------------------------------------------------
		public override void emit(CJavaWriter jw)
		{
			//表示状態でない場合も this は出力します。
			if(isDisplay() || _local_info.toStringOfName().CompareTo(CJavaSymbol.IDS_This)==0){
				// The name is resolved from the symbol table at emit time, so a name assigned
				// later still appears; an unnamed local writes an empty string.
				jw.Write(_local_info.toStringOfName());
			}
		}

		///--------------------------------------------------------------
		/// <summary>
		/// オペランドの比較を行います。
		/// </summary>
		/// <param name="expr"></param>
		/// <returns></returns>
		///--------------------------------------------------------------
		public override bool equal(CExpression expr)
		{
			CVariableOperator var_op=expr as CVariableOperator;
			if(var_op==null){
				return false;
			}

			// Two variable expressions are equal when their local infos are equal by table, kind
			// and type, so distinct expression objects for the same slot compare equal.
			return (_local_info.equal(var_op._local_info))?true:false;
		}

		///--------------------------------------------------------------
		/// <summary>
		/// 型を取得します。
		/// </summary>
		/// <returns>型</returns>
		///--------------------------------------------------------------
		public override CType getType(){
			// The type lives in the local info, so changes made to it through any expression
			// sharing that info are visible here.
			return _local_info.getType();
		}

		///--------------------------------------------------------------
		/// <summary>
		/// 式のリストを生成します。
		/// </summary>
		/// <param name="expr_list">設定するリスト</param>
		/// <param name="added_expr_id">条件にするID</param>
		///--------------------------------------------------------------
		public override void setExpression(ArrayList expr_list,int added_expr_id)
		{
			// Uses the same exact-id rule as the base class; a variable has no sub-expressions to
			// visit.
			if (isIdentifierOf(added_expr_id) == true) {
				expr_list.Add(this);
			}
		}

		///--------------------------------------------------------------
		/// <summary>
		/// 状態を設定します
		/// </summary>
		/// <param name="expr">設定したい式オブジェクト</param>
		///--------------------------------------------------------------
		public override void set(CExpression expr)
		{
			// expr must be a CVariableOperator; for any other expression type the cast throws
			// InvalidCastException.
			CVariableOperator v=(CVariableOperator)expr;
			_acceptable=v._acceptable;
			_bit_kind=v._bit_kind;
			// The local info is shared with expr, not cloned.
			_local_info=v._local_info;
		}

		///--------------------------------------------------------------
		/// <summary>
		/// ローカル変数のインデックスを取得します。
		/// </summary>
		///--------------------------------------------------------------
		public int	getIndex()
		{
			// Reads the slot index directly from the base field of the local info.
			return _local_info.tbl_index;
		}

		///--------------------------------------------------------------
		/// <summary>
		/// ローカル変数情報を取得します
		/// </summary>
		/// <returns>ローカル変数情報</returns>
		///--------------------------------------------------------------
		public CJadaLocalVariableInfo getLocalInfo()
		{
			return this._local_info;
		}

		///--------------------------------------------------------------
		/// <summary>
		/// ローカル変数情報を設定します。
		/// </summary>
		///--------------------------------------------------------------
		public void setLocalInfo(CJadaLocalVariableInfo local_info)
		{
			this._local_info = local_info;
		}

		/// <summary>
		/// 型を設定、取得します。
		/// </summary>
		public CType Type
		{
			set{
				// Setting Type writes into the shared local info and replaces its type for every
				// expression that refers to it. Unlike updateType, no merging or kind check
				// happens.
				_local_info.setType(value);
			}
			get{
				return _local_info.getType();
			}
		}
	}
}
