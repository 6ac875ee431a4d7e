/*
 * A CBasicBlock extended with switch data, a handler key, a list of objects built up through
 * addLocalInfo, and parent/next links. It answers the IBlock structure queries as a single leaf
 * block: it is its own header and has no body, exit node or label. Merging adopts the other
 * block's switch data and some of its identifier bits. Emission writes the inherited output, then
 * the block's statements.
 */
using System;
using System.Collections;
using System.IO;
using TorvaDor.Control.Flow.Node;
using TorvaDor.Control.Flow.Data;
using TorvaDor.Java.IO;

namespace TorvaDor.Java.Decompiler.Node
{
public class CJadaBasicBlock : CBasicBlock, IBlock {
    // Variables ==============================================================

    // JCFLab
    object _handler_key;
    
    // switch情報（各ケースの値と，ジャンプ先，デフォルトジャンプ先）
    object _switch_info;

    // このブロックに，タ`ゲットとしてジャンプするジャンプ命令リスト
    ArrayList _local_info_list; // <object>

    /// <summary>
    /// Only the ParentBlock and NextBlock setters assign these, so both stay null until a caller
    /// sets them.
    /// </summary>
    IBlock _parent_block = null;
    IBlock _next_block	= null;

    // Constructors ===========================================================
    public CJadaBasicBlock(CJadaBasicBlock org) : base(org as CBasicBlock) {
    }

    public CJadaBasicBlock(CBasicBlock parent) : base(parent) {
    }

    public CJadaBasicBlock(int number, int id, int start_pc, 
			   int end_pc,
			   ArrayList codes, ArrayList data_codes, 
			   Object switch_info) 
	: base(number, id, 
	       start_pc, end_pc,
	       codes, data_codes) {
	_switch_info = switch_info;
    }

    public CJadaBasicBlock() {
    }

    // Methods ================================================================
    // ・プロパティ
    public Object SwitchInfo {
	get {
	    return _switch_info;
	}
    }
    
    // JCFLab
    public Object HandlerKey {
	get {
	    return _handler_key;
	}
	set {
	    _handler_key = value;
	}
    }




    public override Object Clone() {
	try {
	    // The copy is rebuilt from the base clone through the CBasicBlock constructor, so switch
	    // data, handler key, local info list and parent/next links are not carried over. A
	    // NullReferenceException is logged and yields null.
	    return new CJadaBasicBlock(base.Clone() as CBasicBlock);
	} catch (NullReferenceException ex) {
	    CJadaDebugger.WriteLine(ex);
	}
	return null;
    }

    // ・構造解析用メソッド
    // ──────────────
    
    public virtual bool isBlockIdentifierOf(int id) {
	// True only for 1, the value of CBlockIdentifier.ID.BasicBlock and eOfSingle, so a plain basic
	// block matches no composite block kind.
	return (1 == id) ? true : false;
    }

    public virtual ArrayList BlockBody {
	get {
	    return null;
	}
    }

    public virtual ArrayList BlockBodyBits {
	get {
	    return null;
	}
    }

    public virtual bool hasBlock(Object block) {
	return (block.Equals(this) ? 1 : 0) != 0;
    }
    
    public virtual IBlock ParentBlock {
	get {
	    return _parent_block;
	}
	set {
	    _parent_block = value;
	}
    }

    public virtual IBlock NextBlock {
	get {
	    return _next_block;
	}
	set {
	    _next_block = value;
	}
    }
    
    // ・プロパティ
    public virtual CJadaBasicBlock HeaderNode {
	// A basic block is its own header. ExitNode, BlockBody, BlockBodyBits and LabelKey report
	// null, and setting LabelKey has no effect.
	get {
	    return this;
	}
    }
    
    public virtual CJadaBasicBlock ExitNode {
	get {
	    return null;
	}
    }

    public virtual Object LabelKey {
	get {
	    return null;
	}
	set {
	}
    }
    
    public virtual void addLocalInfo(Object obj) {
	// The list is created on the first add, so LocalInfoList is null for a block that never
	// received one.
	if (_local_info_list == null) {
	    _local_info_list = new ArrayList();
	}
	_local_info_list.Add(obj);
    }
    
    public virtual ArrayList LocalInfoList {
	get {
	    return _local_info_list;
	}
    }

    public void marge(CJadaBasicBlock node) {
	base.marge(node);
	// Keeps this identifier except bits 6 to 12 (mask 8128) and ORs in the node's identifier
	// except bits 0, 1 and 20 (mask 1048579). For example, 8129 and 7 give 1 | 4 = 5.
	setIdentifier((getIdentifier() & ~8128)
		      | (node.getIdentifier() & ~1048579));
	// The merged node's switch data replaces this block's, even when it is null.
	_switch_info = node._switch_info;
    }

    // 値のセット
    public void set(int id,
		    int num, int start_pc, int end_pc,
		    ArrayList codes, ArrayList data_list, 
		    Object switch_info) {
	set(id, num, start_pc, end_pc, codes, data_list);
	_switch_info   = switch_info;
    }

    /// <summary>
    /// The inherited output comes first, then each entry of _stmts in list order. A null list
    /// writes only the inherited part.
    /// </summary>
    public void emit(CJavaWriter jw) {
	base.emit(jw);

	ArrayList stmts;
	stmts = _stmts;
	if ((ArrayList) stmts != null) {
	    IEnumerator stmt_enumer;
	    stmt_enumer = stmts.GetEnumerator();
	    if (stmt_enumer.MoveNext()) {
		Node.Statement.CStatement stmt;
		do {
		    stmt = stmt_enumer.Current 
			as Node.Statement.CStatement;
		    stmt.emit(jw);
		} while (stmt_enumer.MoveNext());
	    }
	}
    }

    public override void emitID(System.IO.TextWriter tw) {
	base.emitID(tw);
    }

    // *pretty print

    public override void dbgPrint() {
	base.dbgPrint();
	ArrayList stmts;
	stmts = _stmts;
	if ((ArrayList) stmts != null) {
	    IEnumerator stmt_enumer;
	    stmt_enumer = stmts.GetEnumerator();
	    if (stmt_enumer.MoveNext()) {
		Node.Statement.CStatement stmt;
		do {
		    stmt = stmt_enumer.Current
			as Node.Statement.CStatement;
		    stmt.println();
		} while (stmt_enumer.MoveNext());
	    }
	}
    }
}
}
