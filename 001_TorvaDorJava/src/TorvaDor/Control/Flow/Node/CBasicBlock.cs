using System;
using System.IO;
using System.Collections;
using TorvaDor.Node;
using TorvaDor.IO;
using TorvaDor.Control.Flow.Data;

namespace TorvaDor.Control.Flow.Node
{
    /// <summary>
    /// 基本ブロックのクラスです。
    /// </summary>
    public class CBasicBlock : CDominatorNode, IDataFlow
    {
	/// <summary>
	/// 基本ブロックの属性ビット (CControlAnalyzer が設定する値).
	/// EXCEPTION_HANDLER: 例外ハンドラの先頭 (ラベル種別 16)、GOTO_STATE: goto で終わる、
	/// JUMP_TO_FINALLY: jsr で終わる、GOTO_DUMMY: 例外範囲の入口に作るダミーのブロック。
	/// </summary>
	public const int EXCEPTION_HANDLER = 0x10;
	public const int GOTO_STATE = 0x80;
	public const int JUMP_TO_FINALLY = 0x100;
	public const int GOTO_DUMMY = 0x8000000;

	/// <summary>
	/// 基本ブロックの開始アドレスです。
	/// </summary>
	protected int _begin_pc;

	/// <summary>
	/// 基本ブロックの終了アドレスです。
	/// </summary>
	protected int _end_pc;

	/// <summary>
	/// 基本ブロック内のバイトコードが格納された ArrayList への参照です。
	/// </summary>
	protected ArrayList _codes;

	/// <summary>
	/// 中間コードが格納された ArrayList への参照です。
	/// </summary>
	protected ArrayList _stmts;
 
	/// <summary>
	/// データフローコードが格納された ArrayList への参照です。
	/// </summary>
	protected ArrayList _data_list;

	/// <summary>
	/// バックエッジを実行した時に立てるフラグが格納された ArrayList への参照です。
	/// </summary>
	protected ArrayList _backedges; 

	/// <summary>
	/// 到達可能定義分析の情報が格納された CDataFlowInfo オブジェクトへの参照です。
	/// </summary>
	protected CDataFlowInfo _data_use_def;

	/// <summary>
	/// 生存変数分析の情報が格納された CDataFlowInfo オブジェクトへの参照です。
	/// </summary>
	protected CDataFlowInfo _data_def_use;

	/// <summary>
	/// コピーコンストラクタです。
	/// </summary>
	/// <param name="org">コピー元</param>
	public CBasicBlock(CBasicBlock org)
	    : base(org)
	{
	    _begin_pc = org._begin_pc;
	    _end_pc = org._end_pc;
	    // The lists and data-flow results are shared with org, not copied.
	    _codes = org._codes;
	    _stmts = org._stmts;
	    _data_list = org._data_list;
	    _backedges = org._backedges;
	    _data_use_def = org._data_use_def;
	    _data_def_use = org._data_def_use;
	}

	/// <summary>
	/// 親ノードを指定するコンストラクタです。
	/// </summary>
	/// <param name="parent">親ノード</param>
	public CBasicBlock(CDominatorNode parent)
	    : base(parent)
	{
	    _begin_pc = 0;
	    _end_pc = 0;
	    _codes = null;
	    // Only this constructor starts with an empty statement list. The others leave it null
	    // until it is set or merged.
	    _stmts = new ArrayList();
	    _data_list = null;
	    _backedges = null;
	    _data_use_def = null;
	    _data_def_use = null;
	}

	/// <summary>
	/// 通し番号、基本ブロックの情報を指定するコンストラクタです。 
	/// </summary>
	/// <param name="number">通し番号</param>
	/// <param name="id">基本ブロックの属性</param>
	/// <param name="start_pc">開始アドレス</param>
	/// <param name="end_pc">終了アドレス</param>
	/// <param name="codes">命令オブジェクトの ArrayList</param>
	/// <param name="data_codes">データフローコードが格納された ArrayList オブジェクト</param>
	public CBasicBlock(int number, int id, int start_pc, int end_pc, ArrayList codes, ArrayList data_codes)
	    : base(number, id)
	{
	    _begin_pc = start_pc;
	    _end_pc = end_pc;
	    _codes = codes;
	    _stmts = null;
	    _data_list = data_codes;
	    _backedges = null;
	    _data_use_def = null;
	    _data_def_use = null;
	}

	/// <summary>
	/// デフォルトのコンストラクタです。
	/// </summary>
	public CBasicBlock()
	{
	    _begin_pc = 0;
	    _end_pc = 0;
	    _codes = null;
	    _stmts = null;
	    _data_list = null;
	    _backedges = null;
	    _data_use_def = null;
	    _data_def_use = null;
	}

	/// <summary>
	/// 基本ブロックの始点アドレスを参照します。
	/// </summary>
	public virtual int BeginPC
	{
	    get {
		return _begin_pc;
	    }
	    set {
		_begin_pc = value;
	    }
	}

	/// <summary>
	/// 基本ブロックの終点アドレスを参照します。
	/// </summary>
	public virtual int EndPC
	{
	    get {
		return _end_pc;
	    }
	    set {
		_end_pc = value;
	    }	    
	}

	/// <summary>
	/// 基本ブロック内のバイトコードが格納された ArrayList を参照します。
	/// </summary>
	public virtual ArrayList Codes
	{
	    get {
		return _codes;
	    }
	    set {
		_codes = value;
	    }
	}

	/// <summary>
	/// 基本ブロック内の文が格納された ArrayList を参照します。
	/// </summary>
	public virtual ArrayList Statements
	{
	    get {
		return _stmts;
	    }
	    set {
		_stmts = value;
	    }
	}

	/// <summary>
	/// バックエッジを実行した時に立てるフラグの配列を参照します。
	/// </summary>
	public virtual ArrayList Backedges
	{
	    get {
		return _backedges;
	    }
	    set {
		_backedges = value;
	    }
	}

	/// <summary>
	/// CBasicBlock オブジェクトの複製を作成します。
	/// </summary>
	/// <returns>
	/// CBasicBlock オブジェクトの複製
	/// </returns>
	public override System.Object Clone()
	{
	    CBasicBlock node = new CBasicBlock(base.Clone() as CDominatorNode);
	    node.BeginPC = _begin_pc;
	    node.EndPC = _end_pc;
	    // Each bytecode entry is cloned, so every entry must implement ICloneable and _codes must
	    // not be null. Data-flow codes and statements are not copied; the clone starts with empty
	    // lists.
	    IEnumerator etor = _codes.GetEnumerator();
	    ArrayList cloned_codes = new ArrayList();
	    while (etor.MoveNext()) {
		ICloneable code = etor.Current as ICloneable;
		cloned_codes.Add(code.Clone());
	    }
	    node.Codes = cloned_codes;
	    node._data_list = new ArrayList();
	    node._stmts = new ArrayList();
	    return node;
	}

	/// <summary>
	/// 指定した ID を持っているかどうかを返却します。
	/// </summary>
	/// <param name="id">
	/// 検出したい ID
	/// </param>
	/// <returns>
	/// 指定した ID を持っている場合は true、
	/// 持っていなければ false
	/// </returns>
	public override bool isIdentifierOf(int id)
	{
	    // Attributes are bit flags and any shared bit matches. For example, an identifier of 0x6
	    // matches id 0x2 but not 0x1, and id 0 never matches.
	    return (getIdentifier() & id) == 0 ? false : true;
	}

	/// <summary>
	/// 他のノードをマージします。
	/// 本ノードと引数のノードを入力すると、本ノードがマージされます。
	/// 引数ノードの入出力エッジは、本ノードの入出力エッジに引き継がれ、
	/// その引数ノードは削除されます。
	/// </summary>
	/// <param name="node">
	/// マージするノード
	/// </param>
	public void marge(CBasicBlock node)
	{
	    // Edges are merged first. Then the address range becomes the union of both, e.g. 10..20
	    // merged with 21..30 gives 10..30.
	    base.marge(node);

	    // BeginPC を調整
	    int other_pc = node.BeginPC;
	    if (other_pc < _begin_pc) {
		_begin_pc = other_pc;
	    }

	    // EndPC を調整
	    other_pc = node.EndPC;
	    if (other_pc > _end_pc) {
		_end_pc = other_pc;
	    }

	    // データフローコード記録
	    ArrayList others_data = node.Data;
	    // The other block's data is appended after this block's, so the merged order assumes this
	    // block comes first. A new list is made when ours is null, so the other block's list is
	    // not shared.
	    if (null != others_data) {
		ArrayList data_list = _data_list;
		if (null != data_list) {
		    _data_list.InsertRange(data_list.Count, others_data);
		} else {
		    _data_list = new ArrayList(others_data);
		}
	    }
	    // バイトコード記録
	    ArrayList others_codes = node.Codes;
	    // Bytecodes follow the same rule: append after our own, or copy into a new list when we
	    // have none.
	    if (null != others_codes) {
		if (null == _codes) {
		    _codes = new ArrayList(node.Codes);
		} else {
		    _codes.InsertRange(Codes.Count, others_codes);
		}
	    }
	    // 文記録
	    ArrayList others_stmts = node.Statements;
	    // Statements follow the same append-or-copy rule.
	    if (null != others_stmts) {
		if (null != _stmts) {
		    _stmts.InsertRange(_stmts.Count, node.Statements);
		} else {
		    _stmts = new ArrayList(others_stmts);
		}
	    }
	}

	/// <summary>
	/// 基本ブロック内のバイトコードから生成した命令文の情報 ArrayList オブジェクトを参照可能にします。
	/// </summary>
	public virtual ArrayList Data
	{
	    get {
		return _data_list;
	    }
	    set {
		_data_list = value;
	    }
	}

	/// <summary>
	/// 基本ブロック ID から到達可能定義の分析結果オブジェクトを参照可能とします。
	/// </summary>
	public virtual CDataFlowInfo DataReachInfo
	{
	    get {
		return _data_use_def;
	    }
	    set {
		_data_use_def = value;
	    }
	}

	/// <summary>
	/// 基本ブロック ID から生存変数の分析結果オブジェクトを参照可能とします。
	/// </summary>
	public virtual CDataFlowInfo DataLiveDeadInfo
	{
	    get {
		return _data_def_use;
	    }
	    set {
		_data_def_use = value;
	    }
	}

	/// <summary>
	/// データフロー解析用の ID です。通し番号そのものを参照します。
	/// </summary>
	/// <returns>通し番号</returns>
	public virtual int getDataId()
	{
	    // The data-flow ID is the block's serial number, so it must be unique among blocks being
	    // analysed.
	    return getNum();
	}

	/// <summary>
	/// 文 ArrayList オブジェクトの先頭を取得します。
	/// </summary>
	/// <returns>
	/// 文 ArrayList オブジェクトの先頭
	/// </returns>
	public virtual object getTopStatement()
	{
	    ArrayList stmt_list = _stmts;
	    if (null != stmt_list && stmt_list.Count > 0) {
		return _stmts[0];
	    }
	    return null;
	}

	/// <summary>
	/// 文 ArrayList オブジェクトの最後尾を取り出します。
	/// </summary>
	/// <returns>
	/// 文 ArrayList オブジェクトの最後尾
	/// </returns>
	public virtual object getLastStatement()
	{
	    ArrayList stmt_list = _stmts;
	    if (null != stmt_list) {
		int size = stmt_list.Count;
		if (size > 0) {
		    return _stmts[size - 1];
		}
	    }
	    return null;
	}

	/// <summary>
	/// 文 ArrayList オブジェクトの最後尾を削除します。
	/// </summary>
	/// <returns>
	/// 削除したオブジェクト
	/// </returns>
	public virtual object removeLastStatement()
	{
	    ArrayList stmt_list = _stmts;
	    if (null != stmt_list) {
		int pos = stmt_list.Count - 1;
		// An empty list returns null without changing anything.
		if (pos >= 0) {
		    object retobj = _stmts[pos];
		    _stmts.RemoveAt(pos);
		    return retobj;
		}
	    }
	    return null;
	}
	
	/// <summary>
	/// 文 ArrayList オブジェクトに要素を加えます。
	/// </summary>
	/// <param name="stmt">追加要素</param>
	public virtual void addStatement(object stmt)
	{
	    // This throws when the statement list is still null, as it is after the default and
	    // numbered constructors.
	    _stmts.Add(stmt);
	}

	/// <summary>
	/// 基本ブロック ID に数値 id を加えます。
	/// </summary>
	/// <param name="id">加える数値</param>
	public void addID(int id)
	{
	    // Attribute bits are ORed in, so flags accumulate and cannot be cleared here.
	    _id |= id;
	}

	/// <summary>
	/// CBasicBlock クラスオブジェクトの情報を設定します。
	/// </summary>
	/// <param name="id">基本ブロックの属性</param>
	/// <param name="num">通し番号</param>
	/// <param name="start_pc">開始アドレス</param>
	/// <param name="end_pc">終了アドレス</param>
	/// <param name="codes">命令オブジェクトの ArrayList</param>
	/// <param name="data_list">データフローコードが格納された ArrayList オブジェクト</param>
	public void set(int id, int num, int start_pc, int end_pc, ArrayList codes, ArrayList data_list)
	{
	    // The id is ORed into the existing attributes rather than replacing them. The lists are
	    // stored by reference.
	    _id |= id;
	    setNum(num);
	    _begin_pc = start_pc;
	    _end_pc = end_pc;
	    _codes = codes;
	    _data_list = data_list;
	}

	/// <summary>
	/// 指定した CBasicBlock オブジェクトの情報を本ノードに設定します。
	/// </summary>
	/// <param name="org">コピー元</param>
	public void set(CBasicBlock org)
	{
	    try {
		// The statements and data-flow results are not taken from org. On a null org the error is
		// logged and nothing is copied.
		base.set(org);
		_begin_pc = org._begin_pc;
		_end_pc = org._end_pc;
		_codes = org._codes;
		_data_list = org._data_list;
	    } catch (NullReferenceException e) {
		CSBDebugger.WriteLine(e);
	    }
	}

	/// <summary>
	/// 基本ブロックの属性に格納された値を出力します。
	/// </summary>
	/// <param name="tw">出力先</param>
	public virtual void emitID(TextWriter tw)
	{
	    tw.Write("0x{0:X} ", getIdentifier());
	}

	/// <summary>
	/// 基本ブロックの番号・属性・アドレス範囲と、その中の命令を出力します。
	/// </summary>
	/// <param name="tw">出力先</param>
	public virtual void emit(CTabbedWriter tw)
	{
	    tw.WriteTab();
	    tw.Write("BB{0} ", getNum());
	    emitID(tw);
	    tw.WriteLine("[{0} - {1}]", _begin_pc, _end_pc);
	    if (null != _codes) {
		foreach (object code in _codes) {
		    IOpecodeEmitter emitter = code as IOpecodeEmitter;
		    if (null != emitter) {
			emitter.emit(tw);
			tw.WriteLine("");
		    }
		}
	    }
	}

	/// <summary>
	/// 基本ブロックの情報を出力します。
	/// </summary>
	public virtual void dbgPrint()
	{
	    CTabbedWriter tw = new CTabbedWriter();
	    emit(tw);
	    tw.Flush();
	}
    }
}
