using System;
using System.Text;
using TorvaDor.Java.Decompiler;
using TorvaDor.Java.Collections;
using TorvaDor.Java.Decompiler.Type;
using TorvaDor.Java.Decompiler.ClassFile.Attribute;
using TorvaDor.Java.DisAssembler.ClassFile.Attribute;
using TorvaDor.Control.Flow.Data;

namespace TorvaDor.Java.Decompiler.ClassFile.Attribute
{
	///======================================================================
	/// <summary>
	/// Decompile 用のLocalVariableInfo.
	/// 
	/// LocalVariableInfo を拡張したクラス
	/// </summary>
	///======================================================================
	public class CJadaLocalVariableInfo : CJavaLocalVariableInfo,ILocalInfo
	{
		/// <summary>
		/// ＢＩＴ状態
		/// </summary>
		public enum BitKinds{eSynthetic=0x10,eTemporary=0x200,eInnerVal=0x100,eOuter=0x80,eDebugInfo=0x40,eCatchArgument=0x20,eArgument=8,eThis=0x4,eLocal=2,eDummy=1,eDefalt=0};

		/// <summary>
		/// LocalVariableTable から読んだ変数（型と名前が確定している）
		/// </summary>
		public const short ID_local=(short)BitKinds.eDebugInfo;
		/// <summary>
		/// メソッドの引数
		/// </summary>
		public const short ID_arguments=(short)BitKinds.eArgument;
		/// <summary>
		/// テーブルの穴埋め用のダミー
		/// </summary>
		public const short ID_Null=(short)BitKinds.eDummy;
		/// <summary>
		/// this
		/// </summary>
		public const short ID_other=(short)BitKinds.eThis;

		/// <summary>
		/// CSymboltable へポインタを保存します。
		/// </summary>
		protected ISymboltable				_symbol_tbl;

		/// <summary>
		/// アクセスフラグ
		/// </summary>
		protected CJavaAccessflag			_accessflag;

		/// <summary>
		/// 状態
		/// </summary>
		protected short						_kind;

		/// <summary>
		/// タイプポインタ
		/// </summary>
		protected CType						_type;

		/// <summary>
		/// 名称ポインタ
		/// </summary>
		protected Object					_name_key;

		/// <summary>
		/// ローカルデータテーブル
		/// </summary>
		protected Object					_local_tbl;


		///--------------------------------------------------------------
		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="symbol_tbl"></param>
		/// <param name="kind"></param>
		/// <param name="type"></param>
		/// <param name="name_key"></param>
		/// <param name="lvtbl"></param>
		///--------------------------------------------------------------
		public CJadaLocalVariableInfo(ISymboltable symbol_tbl,short kind,CType type,Object name_key,Object lvtbl) : base(){
			// Stores the references as given; kind is taken as a ready-made bit set, for example
			// ID_arguments for a method parameter. Note that ID_local is the eDebugInfo bit and
			// ID_other is the eThis bit.
			_symbol_tbl=symbol_tbl;
			_kind=kind;
			_type=type;
			_name_key=name_key;
			_local_tbl=lvtbl;
		}

		///--------------------------------------------------------------
		/// <summary>
		/// コンストラクタ（型・名前は後から設定するローカル変数）
		/// </summary>
		/// <param name="symbol_tbl"></param>
		/// <param name="lvtbl"></param>
		///--------------------------------------------------------------
		public CJadaLocalVariableInfo(ISymboltable symbol_tbl,CJadaLocalVariableTable lvtbl) : base(){
			_symbol_tbl=symbol_tbl;
			_kind=(short)BitKinds.eLocal;
			_type=null;
			// A boxed int 0 marks a local with no name yet; toStringOfName checks for exactly this
			// value and returns an empty string.
			_name_key=(Object)0;
			_local_tbl=lvtbl;
		}

		///--------------------------------------------------------------
		/// <summary>
		/// Copy-Constructor
		/// </summary>
		/// <param name="parent"></param>
		/// <param name="symbol_tbl"></param>
		///--------------------------------------------------------------
		public CJadaLocalVariableInfo(CJavaLocalVariableInfo parent,ISymboltable symbol_tbl,Object lvtbl) : base(parent){
			_symbol_tbl=symbol_tbl;
			// The base copy constructor copies only the base variable info. Kind restarts as
			// eLocal and type and name are cleared, so Clone overwrites them afterwards.
			_kind=(short)BitKinds.eLocal;
			_local_tbl=lvtbl;
			_type=null;
			_name_key=(Object)0;
		}

		///--------------------------------------------------------------
		/// <summary>
		/// status を設定します。
		/// </summary>
		/// <param name="bit_kind">設定する status</param>
		///--------------------------------------------------------------
		public virtual void setKind(int bit_kind)
		{
			// Replaces every kind bit at once. The cast keeps only the low 16 bits, which is
			// enough for all BitKinds values.
			this._kind=(short)bit_kind;
		}

		///--------------------------------------------------------------
		/// <summary>
		/// status を追加します。
		/// </summary>
		/// <param name="bit_kind">追加する status</param>
		///--------------------------------------------------------------
		public virtual void addKind(int bit_kind)
		{
			// ORs bits into the existing set, so adding eArgument (8) to eLocal (2) gives 10, and
			// both bits then test true.
			this._kind|=(short)bit_kind;
		}

		///--------------------------------------------------------------
		/// <summary>
		/// 指定したビット状態となっているかどうかを判定します。
		/// </summary>
		/// <param name="bit_kind">status 判定する status</param>
		/// <returns>判定結果。<br/>
		/// 	true  状態のビットがなっている場合　<br/>
		///     false 状態のビットがなっていない場合 
		/// </returns>
		///--------------------------------------------------------------
		public virtual bool isKind(int bit_kind)
		{
			// True when any of the given bits is set. With kind 0x42 (eDebugInfo|eLocal),
			// isKind(0x40) is true and isKind(8) is false.
			return (_kind&bit_kind)==0?false:true;
		}

		///--------------------------------------------------------------
		/// <summary>
		/// アクセスフラグを設定します。
		/// </summary>
		/// <param name="flag">フラグオブジェクト</param>
		///--------------------------------------------------------------
		public virtual void setAccessFlag(CJavaAccessflag flag){
			_accessflag=flag;
		}

		///--------------------------------------------------------------
		/// <summary>
		/// アクセスフラグを取得します。
		/// </summary>
		/// <returns>アクセスフラグ</returns>
		///--------------------------------------------------------------
		public virtual CJavaAccessflag getAccessFlag(){
			return _accessflag;
		}

		///--------------------------------------------------------------
		/// <summary>
		/// ローカル名を取得します。
		/// </summary>
		/// <returns>ポインタ参照値</returns>
		///--------------------------------------------------------------
		public virtual Object getName(){
			return _name_key;
		}

		///--------------------------------------------------------------
		/// <summary>
		/// 名称ポインタを設定します。
		/// </summary>
		/// <param name="obj">名称ポインタ</param>
		///--------------------------------------------------------------
		public virtual void setName(Object obj){
			_name_key=obj;
		}

		///--------------------------------------------------------------
		/// <summary>
		/// ローカル変数の複製を行います。
		/// </summary>
		/// <returns>複製されたローカル変数</returns>
		///--------------------------------------------------------------
		public override Object Clone()
		{
			// Passes a base clone through the copy constructor, which resets kind, type and name;
			// the following lines restore them from this object.
			CJadaLocalVariableInfo jadalv
				=new CJadaLocalVariableInfo(base.Clone() as CJavaLocalVariableInfo,_symbol_tbl,_local_tbl)
				;
			// The type is cloned so that later updateType calls on the copy cannot change this
			// variable's type object. The access flag and the name key stay shared references.
			jadalv._type=(_type!=null)?_type.Clone() as CType:null;
			jadalv._name_key=_name_key;
			jadalv._kind=_kind;
			jadalv._accessflag=_accessflag;
			return jadalv;
		}

		///--------------------------------------------------------------
		/// <summary>
		/// ローカル名を文字列で取得します。名前がまだ無い場合は空文字列です。
		/// </summary>
		/// <returns>名前</returns>
		///--------------------------------------------------------------
		public virtual string toStringOfName(){
			// A null key, or the boxed 0 set by the short constructors, means no name has been
			// assigned yet.
			if(_name_key==null || _name_key.Equals(0)){
				return "";
			}
			try{
				// The key is looked up in the symbol table, and the ToString of the stored value
				// gives the name.
				return _symbol_tbl.getValue(_name_key).ToString();
			}catch(NullReferenceException){
			}
			// A NullReferenceException from the lookup, for example when no symbol table is set or
			// the lookup yields null, is swallowed and treated like an unnamed variable.
			return "";
		}

		///--------------------------------------------------------------
		/// <summary>
		/// ローカル変数の型を保存します。
		/// </summary>
		/// <param name="type">タイプ</param>
		///--------------------------------------------------------------
		public virtual void setType(CType type){
			_type=type;
		}

		///--------------------------------------------------------------
		/// <summary>
		/// ローカル変数の型を取得します。
		/// </summary>
		/// <returns>タイプオブジェクト</returns>
		///--------------------------------------------------------------
		public virtual CType getType(){
			return _type;
		}

		///--------------------------------------------------------------
		/// <summary>
		/// type名称の文字列表現
		/// </summary>
		/// <param name="output_kind"></param>
		/// <returns></returns>
		///--------------------------------------------------------------
		public virtual string toStringOfType(int output_kind){
			// Builds the type text in two tiers: the signature text of an object type comes first,
			// and the plain class name is used only when that gives an empty result.
			StringBuilder builder=new StringBuilder();
			CIJadaTypeSignature signatire;
			CObjectType type=_type as CObjectType;
			if(type!=null){
				// Only object types carry a signature. When it is a CIJadaTypeSignature, its text
				// is the whole result and no array suffix is added here.
				signatire=type.getSignature() as CIJadaTypeSignature;
				if(signatire!=null){
					builder.Append(signatire.toString(_symbol_tbl));
				}
			}
			if(builder.Length==0){
				CType type2=_type;
				CType type4=type2 as CType;
				// 候補が複数残った基本型は名前 (_generate_name) と同じく int を優先します。
				if(type4!=null && type4.isKindOf(CType.BasicType) && (type4.getExtendTypeKind() & CBasicType.ID_int) != 0)
					type4=new CBasicType(type4, CBasicType.ID_int);
				// The symbol table names the real type of the chosen type, formatted in the
				// requested output kind.
				if(type4!=null)
					builder.Append(String.Copy(_symbol_tbl.getClassName(type4.getRealType(),output_kind)));
				else
					builder.Append(String.Copy(_symbol_tbl.getClassName(type2.Type,output_kind)));

				if(builder.Length==0){
					// Used as a fallback so the output always has a type word, even when the
					// symbol table returns an empty name.
					builder.Append(Convert.ToString(CSymboltable.IDS_TypeUnknown));
				}
				// The array suffix is derived from _type.Pointer and is appended only in this
				// fallback path.
				builder.Append(CType.getArrayString(_type.Pointer));
			}
			return builder.ToString();
		}

		///--------------------------------------------------------------
		/// <summary>
		/// アクセスフラグを文字列化します。
		/// </summary>
		/// <returns>文字列</returns>
		///--------------------------------------------------------------
		public virtual string getAccessFlagString(){
			CJavaAccessflag af=_accessflag;
			// Returns a copy of the flag text, or an empty string when no flags were set.
			if(af!=null)
				return String.Copy(af.toString());
			else
				return "";
		}

		///--------------------------------------------------------------
		/// <summary>
		/// LocalVariableInfo の　indexを取得します
		/// </summary>
		/// <returns></returns>
		///--------------------------------------------------------------
		public virtual int getIndex(){
			// tbl_index belongs to the base variable info; setIndex writes the same field.
			return tbl_index;
		}

		///--------------------------------------------------------------
		/// <summary>
		/// LocalVariableInfoのindex値を設定します。
		/// </summary>
		/// <param name="index">設定するindex値</param>
		///--------------------------------------------------------------
		public virtual void setIndex(int index){
			tbl_index=index;
		}

		///--------------------------------------------------------------
		/// <summary>
		/// equalメソッド
		/// </summary>
		/// <param name="obj"></param>
		/// <returns></returns>
		///--------------------------------------------------------------
		public override bool equal(Object obj)
		{
			// Equality is layered. The base fields must match, then the other object must be this
			// class, have an equal local table, and carry the same kind bits and an equal type.
			if(!base.equal(obj)){
				return false;
			}

			CJadaLocalVariableInfo lv=obj as CJadaLocalVariableInfo;
			if(lv==null){
				return false;
			}

			// Variables are equal only when their owning tables compare equal through Equals.
			if(!_local_tbl.Equals(lv._local_tbl)){
				return false;
			}
			return (lv._kind==_kind&&_type.equal(lv._type))?true:false;
		}

		///-------------------------------------------------------------------
		/// <summary>
		/// updateメソッド
		/// </summary>
		/// <param name="type"></param>
		/// <returns></returns>
		//-------------------------------------------------------------------
		public bool updateType(CType type){
			// Merges a type seen at another use into this variable. It returns true only when the
			// stored type was replaced outright.
			if(type==null){
				return false;
			}

			// Parameters, catch arguments and this keep their declared type, so any of those bits
			// makes the call a no-op that returns false.
			if((_kind&(int)(BitKinds.eCatchArgument|BitKinds.eArgument|BitKinds.eThis))!=0){
				return false;
			}

			// The first type seen is adopted as it is.
			if(_type==null){
				_type=type;
				return true;
			}

			// A default-kind type is only a placeholder: it is replaced, but the larger array
			// depth is kept. For example, an existing Pointer of 1 and a new Pointer of 0 leave
			// Pointer 1. The passed object itself is stored, so raising its Pointer here also
			// changes the caller's object.
			if(_type.isKindOf((short)CType.Kinds.eDefault)){
				int exist_array=_type.Pointer;
				_type=type;
				if(type.Pointer<exist_array){
					_type.Pointer=exist_array;
				}
				return true;
			}else if(_type.isKindOf((short)CType.Kinds.eNull)){
				int exist_array=_type.Pointer;
				_type=type;
				if(type.Pointer<exist_array){
					_type.Pointer=exist_array;
				}
				return true;
			}else if(type.isKindOf(CType.ObjectType) && _type.isKindOf(CType.ObjectType)){
				//この種類同士では型を変更しません。
			}else if(type.isKindOf(CType.BasicType) && _type.isKindOf(CType.BasicType)){
				// For two basic types, the Type values are treated as bit sets of candidate types
				// and narrowed to their intersection; for example, 0b0110 with 0b0011 leaves
				// 0b0010. An empty intersection keeps the old set.
				int type_env,compare_type;
				type_env=System.Convert.ToInt32(_type.Type);
				compare_type=System.Convert.ToInt32(type.Type);

				int mark_value=compare_type&type_env;
				if(mark_value!=0){
					_type.Type=mark_value;
				}
			}
			// On every path that does not return early, the array depth can only grow. The result
			// is false even when the type was narrowed.
			if(_type.Pointer<type.Pointer){
				_type.Pointer=type.Pointer;
			}

			return false;
		}

		///--------------------------------------------------------------
		/// <summary>
		/// デバッグプリント
		/// </summary>
		///--------------------------------------------------------------
		public void dbgPrint(){
			// Prints only the slot index to the console.
			Console.WriteLine("index = {0}",tbl_index);
		}
	}
}
