/*
 * Prints a field declaration as a statement: access flags, the field type and the declared
 * expression, which must be an assignment or field expression. The symbol table and type are
 * supplied through setSymbolTable and setType after construction. Both are read by toString and
 * getAccessAndTypeString, so they must be set before the statement is printed. toString honours
 * the delete, dummy and synthetic bits inherited from CStatement, and emit adds the bytecode
 * listing as comments.
 */
using System;
using TorvaDor.Java.Collections;
using TorvaDor.Java.Decompiler;
using TorvaDor.Java.Decompiler.Type;
using TorvaDor.Java.Decompiler.Node;
using TorvaDor.Java.Decompiler.Node.Statement;
using TorvaDor.Java.Decompiler.Node.Expression;
using TorvaDor.Java.Decompiler.ClassFile;
using TorvaDor.Java.Decompiler.ClassFile.Attribute; 
using TorvaDor.Java.IO;
using System.Collections;
using TorvaDor.Control.Flow.Data;

namespace TorvaDor.Java.Decompiler.Node.Statement
{
	public class CGlobalDeclareStatement : CStatement
	{
		private ISymboltable				_symbol_tbl;
		private CJavaFieldAccessflag		_access_flag;
		private CType						_type;

		/// <summary>
		/// The base copy constructor shares the parent's code list. The expression is then replaced
		/// by an empty CExpression, which prints nothing until Expression is set.
		/// </summary>
		public CGlobalDeclareStatement(CStatement parent) : base(parent){
			_access_flag=null;
			_expression=new CExpression();
		}

		///--------------------------------------------------------------
		/// <summary>
		/// コンストラクタ
		/// </summary>
		///--------------------------------------------------------------
		public CGlobalDeclareStatement(){
			// The symbol table, type and expression start out null here.
			_access_flag=null;
		}

		///--------------------------------------------------------------
		/// <summary>
		/// 式のコピーを行います。
		/// </summary>
		/// <returns>複製された式</returns>
		///--------------------------------------------------------------
		public override System.Object Clone()
		{
			CGlobalDeclareStatement global=new CGlobalDeclareStatement();
			// set copies the bit status, shares the code list and clones the expression.
			global.set(this);

			global._symbol_tbl=_symbol_tbl;
			// The access flag and the type are cloned so the copy can be changed on its own; the
			// symbol table stays shared.
			global._access_flag=_access_flag.Clone() as CJavaFieldAccessflag;
			global._type=_type.Clone() as CType;
			global._expression=(_expression!=null) ? _expression.Clone() as CExpression : null;
			return global;
		}
        
		///-------------------------------------------------------------
		/// <summary>
		/// ID を取得する。
		/// </summary>
		/// <returns></returns>
		///-------------------------------------------------------------
		public override int getIdentifier(){
			// eGlobalDeclare (0x100003) carries only the default kind bit.
			return (int)eID.eGlobalDeclare;
		}

		///--------------------------------------------------------------
		/// <summary>
		/// set expression list.
		/// 
		/// </summary>
		/// <param name="expr_list"></param>
		/// <param name="added_expr_id"></param>
		///--------------------------------------------------------------
		public override void setExpression(System.Collections.ArrayList expr_list, int added_expr_id){
			if(_expression!=null){
				// Delegates the search to the declared expression; with no expression nothing is
				// collected.
				_expression.setExpression(expr_list, added_expr_id);
			}
		}

		///--------------------------------------------------------------
		/// <summary>
		/// ステートメントに指定した式が含まれているか判定します。
		/// </summary>
		/// <param name="expr">判定する式を指定します。</param>
		/// <returns></returns>
		///--------------------------------------------------------------
		public override bool contain(CExpression expr){
			if(_expression!=null){
				return _expression.contain(expr);
			}
            return false;
		}

		///--------------------------------------------------------------
		/// <summary>
		/// 指定した式を置き換えます。
		/// </summary>
		/// <param name="expr">ターゲット</param>
		/// <param name="update_expr">置き換える式</param>
		///--------------------------------------------------------------
		public override void update(CExpression expr,CExpression update_expr){
			if(_expression!=null){
				// When the whole declared expression equals the target, it is replaced by a clone
				// of update_expr, so the caller keeps its own object. Otherwise the search
				// continues inside the expression.
				if(_expression.equal(expr)==true){
					_expression=(CExpression)update_expr.Clone();
				}else {
					_expression.update(expr,update_expr);
				}
			}
		}

		///--------------------------------------------------------------
		/// <summary>
		/// CJavaWriter クラスの引数を元に文字化します
		/// </summary>
		/// <param name="jw">引数</param>
		///--------------------------------------------------------------
		public override void emit(CJavaWriter jw){
			// Builds the text at the writer's current indent. An empty result means the
			// declaration is hidden, and then no line is written.
			string strbuf=toString(jw.Tab);
			if(strbuf.Length>0){
				jw.TabbedWriteLine(strbuf+";");
			}

			// Bytecode comments are written even for a hidden declaration, subject to the bytecode
			// option that writeCode checks.
			base.writeCode(jw);
		}

		///--------------------------------------------------------------
		/// <summary>
		/// 複合文字化
		/// </summary>
		/// <param name="tab">タブ数</param>
		/// <returns>文字列</returns>
		///--------------------------------------------------------------
		public override string toString(int tab)
		{
			int bit_status=this._bit_status;
			//状態のチェック
			if((bit_status&(int)(BitKinds.eDelete|BitKinds.eDummy))==0){
				//複合Byte状態のフィルタ処理
				if((bit_status&(int)BitKinds.eSynthetic)!=0){
					// With the synthetic bit set, the declaration is printed only when the
					// BIT_SYNTHETIC output option is on.
					if(CJavaDecompilerOption.outByteInfoOf((int)CJavaDecompilerOption.BitOut.BIT_SYNTHETIC)==0){
						return "";
					}
				}

				CJavaStringWriter jw=new CJavaStringWriter();
				// A fresh string writer at the given tab level collects the text so it can be
				// returned rather than written.
				jw.Tab=tab;
				
				String head_acc=String.Empty;
				CJavaFieldAccessflag af=_access_flag;
				if(af!=null)
					head_acc=af.toString();

				//型の名称を表示
				String strbuf=_symbol_tbl.getClassName(_type.getRealType(),CJavaDecompilerOption.OutClassName);
				strbuf+=CType.getArrayString(_type.Pointer);
				// 総称型のシグネチャがあればそれで型を書く（"List<String>[]"、"T" など）
				CIJadaTypeSignature signature=_type.getSignature() as CIJadaTypeSignature;
				// When a signature is present, its text replaces both the class name and the array
				// suffix built above.
				if(signature!=null)
					strbuf=signature.toString(_symbol_tbl);

				if(head_acc.CompareTo("")!=0){
				// Flags and type are joined by one space; with no flags, only the type is written.
				jw.Write(head_acc+" "+strbuf);
				}else{
					jw.Write(strbuf);
				}
				jw.Write(" ");
				int t=jw.Tab;
				// DECLARE is set on the writer only while the expression emits. It and the tab
				// level are restored afterwards so later output is unaffected.
				jw.DECLARE=true;
				CExpression expr=_expression;
				if(expr!=null)
					expr.emit(jw);
				jw.Tab=t;
				jw.DECLARE=false;
				return jw.toString();
			}//bit check
			// Deleted or dummy declarations print nothing.
			return "";
		}

		///--------------------------------------------------------------
		/// <summary>
		/// 宣言する式
		/// </summary>
		///--------------------------------------------------------------
		public override CExpression Expression
		{
			set{
				// Only expressions with the eAssign or eField id are accepted. null or any other
				// id throws ArgumentException and leaves the current expression in place; the
				// getter is inherited from CStatement.
				if(value!=null
					&& (value.isIdentifierOf((int)CExpression.eID.eAssign)
						|| value.isIdentifierOf((int)CExpression.eID.eField)))
				{
					_expression=value;
				}else {
					throw new System.ArgumentException();
				}
			}
		}

		///--------------------------------------------------------------
		/// <summary>
		/// シンボルテーブルを取得します。
		/// </summary>
		/// <returns>シンボルテーブル</returns>
		///--------------------------------------------------------------
		public ISymboltable get_Symboltable()
		{
			return _symbol_tbl;
		}

		///--------------------------------------------------------------
		/// <summary>
		/// アクセスフラグを取得します。
		/// </summary>
		/// <returns>アクセスフラグ</returns>
		///--------------------------------------------------------------
		public CJavaFieldAccessflag getAccessFlag()
		{
			return _access_flag;
		}

		///--------------------------------------------------------------
		/// <summary>
		/// 型を取得します。
		/// </summary>
		/// <returns>返り値の型</returns>
		///--------------------------------------------------------------
		public CType getType()
		{
			return _type;
		}

		///--------------------------------------------------------------
		/// <summary>
		/// アクセスフラグと型の名称を取得します。
		/// </summary>
		/// <returns>文字列</returns>
		///--------------------------------------------------------------
		public string getAccessAndTypeString()
		{
			// Produces the same flags and type text as toString, without the generic signature,
			// and always ends with a trailing space so that a name can be appended directly.
			string strbuf;

			string head_acc=String.Empty;
			CJavaFieldAccessflag af=_access_flag;

			if(af!=null)
				head_acc=af.toString();

			//型の名称を表示
			strbuf=_symbol_tbl.getClassName(_type.getRealType(),CJavaDecompilerOption.OutClassName);
			// The array suffix comes from _type.Pointer, as in toString.
			strbuf+=CType.getArrayString(_type.Pointer);

			if(head_acc.CompareTo("")!=0){
				String end_white_char=" ";
				return head_acc+" "+strbuf+end_white_char;
			}
			return strbuf+" ";
		}

		///--------------------------------------------------------------
		/// <summary>
		/// シンボルテーブルを保存します。
		/// </summary>
		/// <param name="symbol_tbl">シンボルテーブル</param>
		///--------------------------------------------------------------
		public void setSymbolTable(ISymboltable symbol_tbl)
		{
			_symbol_tbl=symbol_tbl;
		}


		///--------------------------------------------------------------
		/// <summary>
		/// アクセスフラグを設定します。
		/// </summary>
		/// <param name="access_flag">アクセスフラグ</param>
		///--------------------------------------------------------------
		public void setAccessFlag(CJavaFieldAccessflag access_flag)
		{
			_access_flag = access_flag;
		}

		///--------------------------------------------------------------
		/// <summary>
		/// 型を設定します。
		/// </summary>
		/// <param name="type">型</param>
		///--------------------------------------------------------------
		public void setType(CType type)
		{
			_type = type;
		}
	}
}
