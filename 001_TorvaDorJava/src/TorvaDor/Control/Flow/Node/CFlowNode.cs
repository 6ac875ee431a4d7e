using System;
using System.IO;
using System.Collections;
using TorvaDor;
using TorvaDor.Node;
using TorvaDor.Util.Calculation;

namespace TorvaDor.Control.Flow.Node
{
    /// <summary>
    /// 制御フロー解析に用いるノードのクラスです。
    /// </summary>
    public class CFlowNode : CNode
    {
	/// <summary>
	/// 制御フローにおけるノード間の入出力関係を保持します。
	/// </summary>
	protected CMultiNode _flows;

	/// <summary>
	/// コピーコンストラクタです。
	/// </summary>
	/// <param name="org">コピー元</param>
	public CFlowNode(CFlowNode org)
	    : base(org)
	{
	    new CMultiNode();
	    _flows = org._flows;
	}

	/// <summary>
	/// 親ノードを指定するコンストラクタです。
	/// </summary>
	/// <param name="parent">親ノード</param>
	public CFlowNode(CNode parent)
	    : base(parent)
	{
	    _flows = new CMultiNode();
	}

	/// <summary>
	/// 識別 ID を指定するコンストラクタです。
	/// </summary>
	/// <param name="id">識別 ID</param>
	public CFlowNode(int id)
	    : base(id)
	{
	    _flows = new CMultiNode();
	}

	/// <summary>
	/// 通し番号と識別 ID を指定するコンストラクタです。
	/// </summary>
	/// <param name="number">通し番号</param>
	/// <param name="id">識別 ID</param>
	public CFlowNode(int number, int id)
	    : base(number, id)
	{
	    _flows = new CMultiNode();
	}

	/// <summary>
	/// デフォルトのコンストラクタです。
	/// </summary>
	public CFlowNode()
	{
	    _flows = new CMultiNode();
	}

	/// <summary>
	/// CFlowNode オブジェクトの複製を作成します。
	/// </summary>
	/// <returns>CFlowNode オブジェクトの複製</returns>
	public override Object Clone()
	{
	    CFlowNode node = new CFlowNode(base.Clone() as CNode);
	    node._flows = (CMultiNode)_flows.Clone();
	    return node;
	}

	/// <summary>
	/// 他のノードをマージします。
	/// 本ノードと引数のノードを入力すると、本ノードがマージされます。
	/// 引数ノードの入出力エッジは、本ノードの入出力エッジに一部付け替えられ、
	/// その引数ノードは削除されます。
	/// </summary>
	/// <param name="node">
	/// マージするノード
	/// </param>
	public void marge(CFlowNode node)
	{
	    // Drop the edge from this node to the merged node first, so the merge does not leave this
	    // node pointing at the node being absorbed.
	    _removeFlowAt(_flows.Outputs, node);
	    // 自分の出次数の探索
	    ArrayList my_outs = _flows.Outputs;
	    // The merged node's successors become this node's successors. A successor that already
	    // lists this node as a predecessor only loses the merged node. Otherwise the merged node
	    // is replaced by this node in its inputs.
	    ArrayList del_outs = node._flows.Outputs;
	    for (int i = 0; i < del_outs.Count; i++) {
		CFlowNode n = del_outs[i] as CFlowNode;
		ArrayList pred = n._flows.Inputs;
		if (pred.Contains(this))
		    n._removeFlowAt(n._flows.Inputs, node);
		else if (pred.Contains(node)) {
		    n._removeFlowAt(n._flows.Inputs, node);
		    n.addPredecessor(this);
		}
		// A successor is added only when absent, so each successor appears at most once after the
		// merge.
		if (!my_outs.Contains(n)) {
		    if (null == n) throw new ArgumentNullException();
		    if (!_flows.Outputs.Contains(n)) {
			_flows.addOutput(n);
		    }
		}
	    }
	    // Remove this node from the merged node's inputs before its predecessors are copied below,
	    // so this node is not added as its own predecessor through that path.
	    node._removeFlowAt(node._flows.Inputs, this);

	    // 自分の入次数の探索
	    ArrayList my_ins = _flows.Inputs;
	    ArrayList del_ins = node._flows.Inputs;
	    // If the merged node was a predecessor of this node (an edge back from it), that edge
	    // becomes a self-loop on this node instead of being lost.
	    if (my_ins.Contains(node)) {
		_removeFlowAt(_flows.Inputs, node);
		if (null == this) throw new ArgumentNullException();
		if (!_flows.Inputs.Contains(this)) {
		    _flows.addInput(this);
		}
	    }
	    // The merged node's predecessors now flow into this node. Their output lists swap the
	    // merged node for this node, without duplicating an existing edge to this node.
	    for (int i = 0; i < del_ins.Count; i++) {
		CFlowNode n = del_ins[i] as CFlowNode;
		ArrayList out_next = n._flows.Outputs;
		if (out_next.Contains(this))
		    n._removeFlowAt(n._flows.Outputs, node);
		else if (out_next.Contains(node)) {
		    n._removeFlowAt(n._flows.Outputs, node);
		    if (null == this) throw new ArgumentNullException();
		    if (!n._flows.Outputs.Contains(this)) {
			n._flows.addOutput(this);
		    }
		}
		// Each predecessor is added once; addPredecessor also skips duplicates.
		if (!my_ins.Contains(n)) {
		    addPredecessor(n);
		}
	    }
	}

	/// <summary>
	/// ArrayList オブジェクトから指定したオブジェクトを削除します。
	/// </summary>
	/// <param name="flows">ArrayList</param>
	/// <param name="remove_obj">remove_obj</param>
	private void _removeFlowAt(ArrayList flows, object remove_obj)
	{
	    // Only the first matching entry is removed, found with Equals. Duplicates beyond it stay,
	    // and an absent entry is a no-op.
	    for (int i = 0; i < flows.Count; i++) {
		if (flows[i].Equals(remove_obj)) {
		    flows.RemoveAt(i);
		    break;
		}
	    }
	}

	/// <summary>
	/// 入出力配列 added_nodes に 配列 add_nodes の要素のうち、
	/// added_nodes に含まれないものを追加します。
	/// </summary>
	/// <param name="added_nodes">配列</param>
	/// <param name="add_nodes">配列</param>
	private void _addNodes(ArrayList added_nodes, ArrayList add_nodes)
	{
	    // Appends only the entries not already present, so repeated calls never duplicate edges.
	    // The order of add_nodes is kept for the new entries.
	    IEnumerator etor = add_nodes.GetEnumerator();
	    while (etor.MoveNext()) {
		if (!added_nodes.Contains(etor.Current)) {
		    added_nodes.Add(etor.Current);
		}
	    }
	}

	/// <summary>
	/// Successors は、
	/// 後続ノードの ArrayList オブジェクトを取得します。
	/// </summary>
	/// <returns>
	/// ArrayList
	/// </returns>
	public ArrayList Successors {
	    get {
		// This is the live output list, not a copy. Changing it changes the graph edges directly.
		return _flows.Outputs;
	    }
	}

	/// <summary>
	/// Predecessors は、
	/// 先行ノードの ArrayList オブジェクトを取得します。
	/// </summary>
	/// <returns>
	/// ArrayList
	/// </returns>
	public ArrayList Predecessors {
	    get {
		// This is the live input list, not a copy.
		return _flows.Inputs;
	    }
	}

	/// <summary>
	/// setPredecessors は、
	/// 本ノードを辿って得られる先行ノードを全て set_list に設定します。
	/// </summary>
	/// <param name="except_n">
	/// 特定の制御フローノード
	/// </param>
	/// <param name="set_list">
	/// 先行ノードを格納する ArrayList オブジェクト
	/// </param>
	public void setPredecessors(CFlowNode except_n, ArrayList set_list)
	{
	    ArrayList  pred = this._flows.Inputs;
	    for (int i = 0; i < pred.Count; i++) {
		CFlowNode n = pred[i] as CFlowNode;
		// set_list doubles as the visited set. A node already in it, or equal to except_n, is not
		// added again.
		if (!n.Equals(except_n) && !set_list.Contains(n)) {
		    set_list.Add(n);
		    setPredecessors(except_n, set_list);
		}
	    }
	}

	/// <summary>
	/// 自分自身の後続ノード群を返します。
	/// ただし、指定した ID without_id を持っているノードを除きます。
	/// </summary>
	/// <param name="without_id">
	/// 除外したい ID
	/// </param>
	/// <returns>
	/// ArrayList
	/// </returns>
	public ArrayList getSuccessorsWithout(int without_id)
	{
	    bool true_obj = true;
	    // Filtering works on a copy, so removing entries never touches the real successor list.
	    ArrayList exist_of_successors = new ArrayList(_flows.Outputs);
	    for (int i = 0; i < exist_of_successors.Count; i++) {
		CNode node = exist_of_successors[i] as CNode;
		if (node.isIdentifierOf(without_id) == true_obj) {
		    // Step back after RemoveAt so the element that shifted into slot i is also tested.
		    exist_of_successors.RemoveAt(i);
		    i--;
		}
	    }
	    return exist_of_successors;
	}

	/// <summary>
	/// 自分自身の先行ノード群を返します。
	/// ただし、指定した ID without_id を持っているノードを除きます。
	/// </summary>
	/// <param name="without_id">
	/// 除外したい ID
	/// </param>
	/// <returns>
	/// ArrayList
	/// </returns>
	public ArrayList getPredecessorsWithout(int without_id)
	{
	    bool true_obj = true;
	    // Filtering works on a copy, so the real predecessor list is left intact.
	    ArrayList exist_of_preds = new ArrayList(_flows.Inputs);
	    for (int i = 0; i < exist_of_preds.Count; i++) {
		CNode node = exist_of_preds[i] as CNode;
		if (node.isIdentifierOf(without_id) == true_obj) {
		    exist_of_preds.RemoveAt(i);
		    i--;
		}
	    }
	    return exist_of_preds;
	}

	/// <summary>
	/// ノード群を先行ノードに追加します。
	/// </summary>
	/// <param name="nodes">ノード群</param>
	public void addPredecessor(ArrayList nodes)
	{
	    _addNodes(_flows.Inputs, nodes);
	}

	/// <summary>
	/// ノードを先行ノードに追加します。
	/// </summary>
	/// <param name="node">ノード</param>
	public void addPredecessor(CNode node)
	{
	    // Null is rejected here, and an existing predecessor is not added twice.
	    if (null == node) throw new ArgumentNullException();
	    if (!_flows.Inputs.Contains(node)) {
		_flows.addInput(node);
	    }
	}

	/// <summary>
	/// ノード群を後続ノードに追加します。
	/// </summary>
	/// <param name="nodes">ノード群</param>
	public void addSuccessor(ArrayList nodes)
	{
	    _addNodes(_flows.Outputs, nodes);
	}

	/// <summary>
	/// ノードを後続ノードに追加します。
	/// </summary>
	/// <param name="node">ノード</param>
	public void addSuccessor(CNode node)
	{
	    // Null is rejected here, and an existing successor is not added twice.
	    if (null == node) throw new ArgumentNullException();
	    if (!_flows.Outputs.Contains(node)) {
		_flows.addOutput(node);
	    }
	}

	/// <summary>
	/// 後続ノードから指定したノードを削除します。
	/// </summary>
	/// <param name="remove_node">削除したいノード</param>
	public void removeSuccessor(CNode remove_node)
	{
	    _removeFlowAt(_flows.Outputs, remove_node);
	}

	/// <summary>
	/// 先行ノードから指定したノードを削除します。
	/// </summary>
	/// <param name="remove_node">削除したいノード</param>
	public void removePredecessor(CNode remove_node)
	{
	    _removeFlowAt(_flows.Inputs, remove_node);
	}

	/// <summary>
	/// 後続ノードのリストをクリアします。
	/// </summary>
	public void clearSuccessors()
	{
	    _flows.clearOutputs();
	}

	/// <summary>
	/// to clean the list of predecessors.
        /// 先行ノードのリストをクリアします。
	/// </summary>
	public void clearPredecessors()
	{
	    _flows.clearInputs();
	}
    }

    /// <summary>
    /// 支配情報のクラスです。
    /// </summary>
    public class CDominatorInfo : CNode
    {
	/// <summary>
	/// Inputs[0] holds the tree parent and Outputs holds the immediate children of this tree node.
	/// _clause is the bit list of dominating node numbers.
	/// </summary>
	private CMultiNode _inout_node;
	private ArrayList _clause;

	/// <summary>
	/// コピーコンストラクタです。
	/// </summary>
	/// <param name="org">コピー元</param>
	public CDominatorInfo(CDominatorInfo org)
	    : base(org)
	{
	    _inout_node = null;
	    _clause = null;
	    // The copy shares the parent/child lists and the clause with org. A null org surfaces as
	    // ArgumentNullException.
	    try {
		ArrayList clause = org._clause;
		_clause = clause;
		CMultiNode inout_node = org._inout_node;
		_inout_node = inout_node;
	    } catch (NullReferenceException) {
		throw new ArgumentNullException();
	    }
	}

	/// <summary>
	/// 入出力エッジを表現する引数 inout_node を指定するコンストラクタです。
	/// </summary>
	/// <param name="inout_node">入出力エッジ</param>
	public CDominatorInfo(CMultiNode inout_node)
	{
	    _inout_node = inout_node;
	    _clause = new ArrayList();
	}

	/// <summary>
	/// 親ノードを指定するコンストラクタです。
	/// </summary>
	/// <param name="parent">親ノード</param>
	public CDominatorInfo(CNode parent)
	    : base(parent)
	{
	    _inout_node = new CMultiNode();
	    _clause = new ArrayList();
	}

	/// <summary>
	/// デフォルトのコンストラクタです。
	/// </summary>
	public CDominatorInfo()
	{
	    _inout_node = new CMultiNode();
	    _clause = new ArrayList();
	}

	/// <summary>
	/// CDominatorInfo オブジェクトの複製を生成します。
	/// </summary>
	/// <returns>CDominatorInfo オブジェクトの複製</returns>
	public override System.Object Clone()
	{
	    // Unlike the copy constructor, this copies the edge container and the clause list. If a
	    // field is null, the error is logged and null is returned.
	    try {
		CDominatorInfo new_info = new CDominatorInfo(base.Clone() as CNode);
		new_info._inout_node = _inout_node.Clone() as CMultiNode;
		new_info.setClause(_clause.Clone() as ArrayList);
		return new_info;
	    } catch (NullReferenceException e) {
		CSBDebugger.WriteLine(e);
	    }
	    return null;
	}

	/// <summary>
	/// 支配ノードを表す制御フローグラフ上のノードの
	/// ビット位置と一致するように、_clause それぞれの
	/// 位置に値を格納します。
	/// </summary>
	/// <param name="bit_list">bit_list</param>
	public void setClause(ArrayList bit_list)
	{
	    // The bits of bit_list are combined into _clause by CBitCalculation, position by position,
	    // so a bit index matches the node number.
	    CBitCalculation.add(_clause, bit_list);
	}

	/// <summary>
	/// 支配ノードを表す BitArray オブジェクト _clause の
	/// 値を設定します。
	/// </summary>
	/// <param name="bit_pos">
	/// 支配ノードを表す制御フローグラフ上のノードの番号
	/// </param>
	public void setClause(int bit_pos)
	{
	    // bit_pos is the number of the dominating node. Only that position is set.
	    CBitCalculation.set(_clause, bit_pos);
	}

	/// <summary>
	/// _inout_node.Inputs[0]として、node を設定します。
	/// </summary>
	/// <param name="node">先行ノード</param>
	public void setParent(CNode node)
	{
	    // The tree parent always sits at Inputs[0]. A second call replaces it rather than adding
	    // another parent.
	    if (this._inout_node.Inputs.Count == 0) {
		this._inout_node.addInput(node);
	    } else {
		this._inout_node.Inputs[0] = node;
	    }
	}

	/// <summary>
	/// children_set に、except_child を除いた
	/// 全ての子ノードを追加し、そのビット位置を bit_list に設定します。
	/// </summary>
	/// <param name="children_set">
	/// 子ノードを格納する ArrayList オブジェクト 
	/// </param>
	/// <param name="bit_list">
	/// 支配の関係を表す ArrayList オブジェクト
	/// </param>
	/// <param name="except_child">除外するノード</param>
	public void setChildren(ArrayList children_set, ArrayList bit_list, Object except_child)
	{
	    // Immediate children other than except_child are collected and get their bit set by node
	    // number. Deeper descendants are collected through the single-argument overload, so they
	    // are added to children_set without bits, and except_child is not excluded below the first
	    // level.
	    try {
		ArrayList outs = this._inout_node.Outputs;
		for (int i = 0; i < outs.Count; i++) {
		    if (!outs[i].Equals(except_child)) {
			CDominatorInfo info = outs[i] as CDominatorInfo;
			children_set.Add(info);
			info.setChildren(children_set);
			// The bit index is the child's number, e.g. child number 5 sets position 5 of
			// bit_list.
			CBitCalculation.set(bit_list, info.getNum(), true);
		    }
		}
	    } catch (NullReferenceException e) {
		CSBDebugger.WriteLine(e);
	    }
	}

	/// <summary>
	/// children_set に、except_child を除いた
	/// 全ての子ノードを追加します。
	/// </summary>
	/// <param name="children_set">
	/// 子ノードを格納する ArrayList オブジェクト 
	/// </param>
	/// <param name="except_child">除外するノード</param>
	public void setChildren(ArrayList children_set, Object except_child)
	{
	    try {
		ArrayList outs = this._inout_node.Outputs;
		for (int i = 0; i < outs.Count; i++) {
		    if (!outs[i].Equals(except_child)) {
			CDominatorInfo info = outs[i] as CDominatorInfo;
			children_set.Add(info);
			info.setChildren(children_set);
		    }
		}
	    } catch (NullReferenceException e) {
		CSBDebugger.WriteLine(e);
	    }
	}

	/// <summary>
	/// children_set に全ての子ノードを追加し、
	/// そのビット位置を bit_list に設定します。
	/// </summary>
	/// <param name="children_set">
	/// 子ノードを格納する ArrayList オブジェクト
	/// </param>
	/// <param name="bit_list">
	/// 支配の関係を表す ArrayList オブジェクト
	/// </param>
	public void setChildren(ArrayList children_set, ArrayList bit_list)
	{
	    try {
		ArrayList outs = this._inout_node.Outputs;
		for (int i = 0; i < outs.Count; i++) {
		    // Every immediate child gets a bit. Descendants below them are collected without bits
		    // through the single-argument overload.
		    CDominatorInfo info = outs[i] as CDominatorInfo;
		    children_set.Add(info);
		    info.setChildren(children_set);
		    CBitCalculation.set(bit_list, info.getNum(), true);
		}
	    } catch (NullReferenceException e) {
		CSBDebugger.WriteLine(e);
	    }
	}

	/// <summary>
	/// children_set に全ての子ノードを追加します。
	/// </summary>
	/// <param name="children_set">
	/// 子ノードを格納する ArrayList オブジェクト 
	/// </param>
	public void setChildren(ArrayList children_set)
	{
	    // This is a depth-first preorder: each child is added before its own subtree.
	    try {
		ArrayList outs = this._inout_node.Outputs;
		for (int i = 0; i < outs.Count; i++) {
		    CDominatorInfo info = outs[i] as CDominatorInfo;
		    children_set.Add(info);
		    info.setChildren(children_set);
		}
	    } catch (NullReferenceException e) {
		CSBDebugger.WriteLine(e);
	    }
	}

	/// <summary>
	/// 子ノードを _inout_node.Outputs に追加します。
	/// </summary>
	/// <param name="node">
	/// 追加したいノード
	/// </param>
	public void addChild(CNode node)
	{
	    // Null is rejected, but the child is not checked for duplicates.
	    if (null == node) throw new ArgumentNullException();
	    _inout_node.addOutput(node);
	}

	/// <summary>
	/// ArrayList オブジェクト _clause を取得します。
	/// </summary>
	/// <returns>
	/// ArrayList
	/// </returns>
	public ArrayList getClause()
	{
	    return _clause;
	}


	/// <summary>
	/// 指定した ID without_id を持っている子ノード数を
	/// 除いた数を取得します。
	/// </summary>
	/// <param name="without_id">
	/// 除外したい ID
	/// </param>
	/// <returns>
	/// 指定した ID without_id を持っている子ノード数を除いた数
	/// </returns>
	public int getImmediateChildCount(int without_id)
	{
	    // This counts immediate children minus those matching without_id. For example, 4 children
	    // with 1 match give 3.
	    bool true_obj = true;
	    ArrayList outs = _inout_node.Outputs;
	    int child_num = outs.Count;
	    int res = child_num;
	    for (int i = 0; i < child_num; i++) {
		if ((outs[i] as CNode).isIdentifierOf(without_id) == true_obj) {
		    res--;
		}
	    }
	    return res;
	}

	/// <summary>
	/// 直近に子に当たるノード数を取得します。
	/// </summary>
	/// <returns>
	/// 直近の子ノード数
	/// </returns>
	public int getImmediateChildCount()
	{
	    return _inout_node.Outputs.Count;
	}

	/// <summary>
	/// 親ノードを取得します。
	/// </summary>
	/// <returns>
	/// 親ノード
	/// </returns>
	public CDominatorNode getParent()
	{
	    ArrayList ins = _inout_node.Inputs;
	    if (ins.Count > 0) {
		// Only the first input is the parent. Returns null for a root or when the entry is not a
		// CDominatorNode.
		return ins[0] as CDominatorNode;
	    } else {
		return null;
	    }
	}

	/// <summary>
	/// 直近に子に当たるノードを取得します。
	/// </summary>
	/// <returns>
	/// 直近の子ノード群
	/// </returns>
	public ArrayList getImmediateChildren()
	{
	    return _inout_node.Outputs;
	}

	/// <summary>
	/// 直近に子に当たるノード群を取得します。
	/// 指定した ID without_id を持っているノードを除きます。
	/// </summary>
	/// <returns>
	/// 直近の子ノード群
	/// </returns>
	public ArrayList getImmediateChildrenWithout(int without_id)
	{
	    bool true_obj = true;
	    // Filtering works on a copy, so the tree's child list is unchanged.
	    ArrayList exist_of_successors = new ArrayList(_inout_node.Outputs);
	    for (int i = 0; i < exist_of_successors.Count; i++) {
		CNode node = exist_of_successors[i] as CNode;
		if (node.isIdentifierOf(without_id) == true_obj) {
		    exist_of_successors.RemoveAt(i);
		    i--;
		}
	    }
	    return exist_of_successors;
	}

	/// <summary>
	/// 入出力エッジ情報 _inout_node を返します。
	/// </summary>
	/// <returns>
	/// 入出力エッジ情報
	/// </returns>
	public CMultiNode getInoutNode()
	{
	    return _inout_node;
	}

	/// <summary>
	/// 指定した bit_pos が、支配ノードにいることを示す
	/// true を返却します。
	/// </summary>
	/// <param name="bit_pos">bit_pos</param>
	/// <returns>true または false</returns>
	public bool dominate(int bit_pos)
	{
	    // The test is on the clause bit at bit_pos, which is a node number and not a list index.
	    return CBitCalculation.contain(_clause, bit_pos);
	}

	/// <summary>
	/// 指定した dominator_node が直下の子ノードである場合に
	/// true を返却します。
	/// </summary>
	/// <param name="dominator_node">dominator_node</param>
	/// <returns>true または false</returns>
	public bool immediately_dominate(Object dominator_node)
	{
	    ArrayList outs = _inout_node.Outputs;
	    for (int i = 0; i < outs.Count; i++) {
		// Only immediate children count; deeper descendants return false.
		if (outs[i].Equals(dominator_node)) {
		    return true;
		}
	    }
	    return false;
	}

	/// <summary>
	/// 支配情報をクリアします。
	/// </summary>
	public void Clear()
	{
	    // Parent, children and clause are all emptied, but the objects are kept, so references
	    // held elsewhere see the cleared state.
	    _inout_node.clearInputs();
	    _inout_node.clearOutputs();
	    _clause.Clear();
	}
    }

    /// <summary>
    /// 支配情報にアクセスできるノードです。
    /// </summary>
    public class CDominatorNode : CFlowNode 
    {
	/// <summary>
	/// ノードの大きさです。
	/// </summary>
	protected int _size;

	/// <summary>
	/// 支配情報のインスタンスです。
	/// </summary>
	protected CDominatorInfo _dominator_info;

	/// <summary>
	/// 逆支配情報のインスタンスです。
	/// </summary>
	protected CDominatorInfo _post_dominator_info;

	/// <summary>
	/// コピーコンストラクタです。
	/// </summary>
	/// <param name="org">コピー元</param>
	public CDominatorNode(CDominatorNode org)
	    : base(org)
	{
	    // The copy shares both info objects with org rather than copying them. A null org surfaces
	    // as ArgumentNullException.
	    _dominator_info = null;
	    _post_dominator_info = null;
	    try {
		CDominatorInfo dom = org._dominator_info;
		_dominator_info = dom;
		CDominatorInfo con = org._post_dominator_info;
		_post_dominator_info = con;
	    } catch (NullReferenceException) {
		throw new ArgumentNullException();
	    }
	}

	/// <summary>
	/// 親ノードを指定するコンストラクタです。
	/// </summary>
	/// <param name="parent">親ノード</param>
	public CDominatorNode(CFlowNode parent)
	    : base(parent)
	{
	    _dominator_info = new CDominatorInfo();
	    _post_dominator_info = new CDominatorInfo();
	}

	/// <summary>
	/// デフォルトのコンストラクタです。
	/// </summary>
	public CDominatorNode()
	{
	    _dominator_info = new CDominatorInfo();
	    _post_dominator_info = new CDominatorInfo();
	}

	/// <summary>
	/// 通し番号と識別 ID を指定するコンストラクタです。
	/// </summary>
	/// <param name="number">通し番号</param>
	/// <param name="id">識別 ID</param>
	public CDominatorNode(int number, int id)
	    : base(number, id)
	{
	    _dominator_info = new CDominatorInfo();
	    _post_dominator_info = new CDominatorInfo();
	}

	/// <summary>
	/// CDominatorNode オブジェクトの複製を作成します。
	/// </summary>
	/// <returns>
	/// CDominatorNode オブジェクトの複製
	/// </returns>
	public override System.Object Clone()
	{
	    // Unlike the copy constructor, the clone gets its own copies of both info objects.
	    CDominatorNode node = new CDominatorNode(base.Clone() as CFlowNode);
	    node._dominator_info = _dominator_info.Clone() as CDominatorInfo;
	    node._post_dominator_info = _post_dominator_info.Clone() as CDominatorInfo;
	    node._size = _size;
	    return node;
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
	public void marge(CDominatorNode node)
	{
	    // Only the flow edges are merged. The dominator and post-dominator info of either node is
	    // left as it was.
	    base.marge(node);
	}

	/// <summary>
	/// マージした直下の子ノードの先行ノードを
	/// マージ後の先行ノードに付け替えます。
	/// </summary>
	/// <param name="parent_num">
	/// マージ前のノード番号
	/// </param>
	public void _marge_child(Object parent_num)
	{
	}

	/// <summary>
	/// 支配情報にアクセスするプロパティです。
	/// </summary>
	public CDominatorInfo Dominator
	{
	    get {
		return _dominator_info;
	    }
	    set {
		_dominator_info = value;
	    }
	}

	/// <summary>
	/// 逆支配情報にアクセスするプロパティです。
	/// </summary>
	public CDominatorInfo PostDominator
	{
	    get {
		return _post_dominator_info;
	    }
	    set {
		_post_dominator_info = value;
	    }
	}

	/// <summary>
	/// スーパーブロックに属するサイズを設定します。
	/// </summary>
	/// <param name="size">size</param>
	public void setSize(int size)
	{
	    _size = size;
	}

	/// <summary>
	/// 指定したノードの情報を本ノードに設定します。
	/// </summary>
	/// <param name="org">コピー元</param>
	public void @set(CDominatorNode org)
	{
	    // Both info objects are shared with org, not copied. On a null field the error is logged
	    // and the copy may be partial.
	    try {
		base.@set(org);
		int size = org._size;
		_size = size;
		CDominatorInfo dom = org._dominator_info;
		_dominator_info = dom;
		CDominatorInfo con = org._post_dominator_info;
		_post_dominator_info = con;
	    } catch (NullReferenceException e) {
		CSBDebugger.WriteLine(e);
	    }
	}

	/// <summary>
	/// 支配情報クラスにアクセスし、つまり _dominator_info が持つ
	/// _clause の要素に対して、bit_list の内容を設定します。
	/// </summary>
	/// <param name="bit_list">bit_list</param>
	public void setDomClause(ArrayList bit_list)
	{
	    _dominator_info.setClause(bit_list);
	}

	/// <summary>
	/// 支配情報クラスにアクセスして、bit_pos が支配ノードであることを知らせます。
	/// </summary>
	/// <param name="bit_pos">bit_pos</param>
	public void setDomClause(int bit_pos)
	{
	    _dominator_info.setClause(bit_pos);
	}

	/// <summary>
	/// 逆支配情報クラスにアクセスし、つまり _post_dominator_info が持つ
	/// _clause の要素に対して、bit_list の内容を設定します。
	/// </summary>
	/// <param name="bit_list">bit_list</param>
	public void setPostDomClause(ArrayList bit_list)
	{
	    _post_dominator_info.setClause(bit_list);
	}

	/// <summary>
	/// 逆支配情報クラスにアクセスして、bit_pos が支配ノードであることを知らせます。
	/// </summary>
	/// <param name="bit_pos">bit_pos</param>
	public void setPostDomClause(int bit_pos)
	{
	    _post_dominator_info.setClause(bit_pos);
	}

	/// <summary>
	/// 支配情報クラスにアクセスし、指定した bit_pos に対し支配するノードかどうかを返します。
	/// </summary>
	/// <param name="bit_pos">bit_pos</param>
	/// <returns>true または false</returns>
	public bool dominate(int bit_pos)
	{
	    return _dominator_info.dominate(bit_pos);
	}

	/// <summary>
	/// 逆支配情報クラスにアクセスし、指定した bit_pos に対し支配するノードかどうかを返します。
	/// </summary>
	/// <param name="bit_pos">bit_pos</param>
	/// <returns>true または false</returns>
	public bool postDominate(int bit_pos)
	{
	    return _post_dominator_info.dominate(bit_pos);
	}

	/// <summary>
	/// スーパーブロックに属するサイズを返します。
	/// </summary>
	/// <returns>サイズ</returns>
	public int getSize()
	{
	    return _size;
	}

	/// <summary>
	/// 支配ノードと逆支配ノードの両方を満たす
	/// ノードを返します。
	/// </summary>
	/// <returns>子ノード</returns>
	public CDominatorNode getBothRule()
	{
	    // Returns the first immediate dominator-tree child whose number is set in this node's
	    // post-dominator clause, or null if none qualifies.
	    ArrayList children = _dominator_info.getImmediateChildren();
	    for (int i = 0; i < children.Count; i++) {
		CDominatorNode node = children[i] as CDominatorNode;
		if (_post_dominator_info.dominate(node.getNum())) {
		    return node;
		}
	    }
	    return null;
	}

	/// <summary>
	/// 支配の関係を表すクラスの親ノードを返します。
	/// </summary>
	/// <returns>親ノード</returns>
	public CDominatorNode getDomParent()
	{
	    return _dominator_info.getParent();
	}

	/// <summary>
	/// 逆支配の関係を表すクラスの親ノードを返します。
	/// </summary>
	/// <returns>親ノード</returns>
	public CDominatorNode getPostDomParent()
	{
	    return _post_dominator_info.getParent();
	}

	/// <summary>
	/// 支配の関係を表すクラスオブジェクトの ArrayList を返します。
	/// </summary>
	/// <returns>ArrayList</returns>
	public ArrayList getDomClause()
	{
	    return _dominator_info.getClause();
	}

	/// <summary>
	/// 逆支配の関係を表すクラスオブジェクトの ArrayList を返します。
	/// </summary>
	/// <returns>ArrayList</returns>
	public ArrayList getPostDomClause()
	{
	    return _post_dominator_info.getClause();
	}

	/// <summary>
	/// 本ノードを支配ノードをしている子ノードを辿って
	/// あれば引数の ArrayList に格納します。
	/// と同時に、支配先の子ノードのビット位置に true を設定します。
	/// ただし except_child のオブジェクトとの判定にひっかかったものは除きます。
	/// </summary>
	/// <param name="children_set">子配列</param>
	/// <param name="bit_nodes">設定先のビット列</param>
	/// <param name="except_child">除外するノード</param>
	public void getDominateAllChildren(ArrayList children_set, ArrayList bit_nodes, Object except_child)
	{
	    // Walks the whole dominator subtree depth-first, marking each collected node's number in
	    // bit_nodes. A subtree rooted at except_child is skipped entirely.
	    try {
		ArrayList ical = _dominator_info.getImmediateChildren();
		for (int i = 0; i < ical.Count; i++) {
		    CDominatorNode child = ical[i] as CDominatorNode;
		    if (!child.Equals(except_child)) {
			children_set.Add(child);
			CBitCalculation.set(bit_nodes, child.getNum(), true);
			child.getDominateAllChildren(children_set, bit_nodes, except_child);
		    }
		}
	    } catch (NullReferenceException e) {
		CSBDebugger.WriteLine(e);
	    }
	}

	/// <summary>
	/// 本ノードを支配ノードをしている子ノードを辿って
	/// あれば引数の ArrayList に格納します。
	/// と同時に、支配先の子ノードのビット位置に true を設定します。
	/// </summary>
	/// <param name="children_set">子配列</param>
	/// <param name="bit_nodes">設定先のビット列</param>
	public void getDominateAllChildren(ArrayList children_set, ArrayList bit_nodes)
	{
	    // This has no exception handler: a non-CDominatorNode child stops the walk with an
	    // exception.
	    ArrayList ical = _dominator_info.getImmediateChildren();
	    for (int i = 0; i < ical.Count; i++) {
		CDominatorNode child = ical[i] as CDominatorNode;
		children_set.Add(child);
		CBitCalculation.set(bit_nodes, child.getNum(), true);
		child.getDominateAllChildren(children_set, bit_nodes);
	    }
	}

	/// <summary>
	/// 本ノードを支配ノードをしている子ノードを辿って
	/// あれば引数の ArrayList に格納します。
	/// ただし except_child のオブジェクトとの判定にひっかかったものは除きます。
	/// </summary>
	/// <param name="children_set">子配列</param>
	/// <param name="except_child">除外するノード</param>
	public void getDominateAllChildren(ArrayList children_set, Object except_child)
	{
	    try {
		ArrayList ical = _dominator_info.getImmediateChildren();
		for (int i = 0; i < ical.Count; i++) {
		    CDominatorNode child = ical[i] as CDominatorNode;
		    if (!child.Equals(except_child)) {
			children_set.Add(child);
			child.getDominateAllChildren(children_set, except_child);
		    }
		}
	    } catch (NullReferenceException e) {
		CSBDebugger.WriteLine(e);
	    }
	}

	/// <summary>
	/// 本ノードを支配ノードをしている子ノードを辿って
	/// あれば引数の ArrayList に格納します。
	/// </summary>
	/// <param name="chidlren_set">子配列</param>
	public void getDominateAllChildren(ArrayList chidlren_set)
	{
	    // Collects all dominator-tree descendants in preorder. Nothing guards against repeats, so
	    // the tree must not contain cycles.
	    ArrayList ical = _dominator_info.getImmediateChildren();
	    for (int i = 0; i < ical.Count; i++) {
		CDominatorNode child = ical[i] as CDominatorNode;
		chidlren_set.Add(child);
		child.getDominateAllChildren(chidlren_set);
	    }
	}

	/// <summary>
	/// 本ノードを逆支配ノードをしている子ノードを辿って
	/// あれば引数の ArrayList に格納します。
	/// ただし except_child のオブジェクトとの判定にひっかかったものは除きます。
	/// </summary>
	/// <param name="children_set">子配列</param>
	/// <param name="except_child">除外するノード</param>
	public void getPostDominateAllChildren(ArrayList children_set, Object except_child)
	{
	    try {
		ArrayList ical = _post_dominator_info.getImmediateChildren();
		for (int i = 0; i < ical.Count; i++) {
		    CDominatorNode child = ical[i] as CDominatorNode;
		    if (!child.Equals(except_child)) {
			children_set.Add(child);
			child.getPostDominateAllChildren(children_set, except_child);
		    }
		}
	    } catch (NullReferenceException e) {
		CSBDebugger.WriteLine(e);
	    }
	}

	/// <summary>
	/// 本ノードを逆支配ノードをしている子ノードを辿って
	/// あれば引数の ArrayList に格納します。
	/// </summary>
	/// <param name="children_set">子配列</param>
	public void getPostDominateAllChildren(ArrayList children_set)
	{
	    try {
		ArrayList ical = _post_dominator_info.getImmediateChildren();
		for (int i = 0; i < ical.Count; i++) {
		    CDominatorNode child = ical[i] as CDominatorNode;
		    children_set.Add(child);
		    child.getPostDominateAllChildren(children_set);
		}
	    } catch (NullReferenceException e) {
		CSBDebugger.WriteLine(e);
	    }
	}

	/// <summary>
	/// 支配情報と逆支配情報をクリアします。
	/// </summary>
	public void clearDominatorNode()
	{
	    this._dominator_info.Clear();
	    this._post_dominator_info.Clear();
	}

	/// <summary>
	/// 支配情報を出力します。
	/// </summary>
	/// <param name="tw">出力先</param>
	public void emitDominate(TextWriter tw)
	{
	    // Prints this node, its tree parent and its immediate children, then recurses, so the
	    // whole dominator subtree is dumped in preorder.
	    tw.Write("{0,4}: ", getNum());
	    tw.Write("PARENT: ");
	    CNode parent = this._dominator_info.getParent();
	    if (null == parent) {
		tw.Write("none ");
	    } else {
		tw.Write("{0,4} ", parent.getNum());
	    }
	    ArrayList children = this._dominator_info.getImmediateChildren();
	    tw.WriteLine("");
	    tw.Write("      CHILD : ");
	    if (children.Count == 0) {
		tw.Write("none ");
	    }
	    for (int i = 0; i < children.Count; i++) {
		CDominatorNode child = children[i] as CDominatorNode;
		tw.Write("{0,4} ", child.getNum());
	    }
	    tw.WriteLine("");
	    for (int i = 0; i < children.Count; i++) {
		(children[i] as CDominatorNode).emitDominate(tw);
	    }
	}

	/// <summary>
	/// 逆支配情報を出力します。
	/// </summary>
	/// <param name="tw">出力先</param>
	public void emitPostDominate(TextWriter tw)
	{
	    tw.Write("{0,4}: ", getNum());
	    tw.Write("PARENT: ");
	    CNode parent = _post_dominator_info.getParent();
	    if (null == parent) {
		tw.Write("none ");
	    } else {
		tw.Write("{0,4} ", parent.getNum());
	    }
	    ArrayList children = this._post_dominator_info.getImmediateChildren();
	    tw.WriteLine("");
	    tw.Write("      CHILD : ");
	    if (children.Count == 0) {
		tw.Write("none ");
	    }
	    for (int i = 0; i < children.Count; i++) {
		CDominatorNode child = children[i] as CDominatorNode;
		tw.Write("{0,4} ", child.getNum());
	    }
	    tw.WriteLine("");
	    for (int i = 0; i < children.Count; i++) {
		(children[i] as CDominatorNode).emitPostDominate(tw);
	    }
	}

	/// <summary>
	/// 支配情報の BitArray オブジェクトを出力します。
	/// </summary>
	/// <param name="tw">出力先</param>
	public void emitDominateClause(TextWriter tw)
	{
	    // Columns run from number 1 to _size - 1. Position 0 and positions at or above _size are
	    // never printed. A blank keeps each column 3 characters wide.
	    bool true_obj = true;
	    tw.Write("{0,3}: ", getNum());
	    int size = _size;
	    for (int i = 1; i < size; i++) {
		if (_dominator_info.dominate(i) == true_obj) {
		    tw.Write("{0,3}", i);
		} else {
		    tw.Write("{0,3}", " ");
		}
	    }
	    tw.WriteLine("");
	}

	/// <summary>
	/// 逆支配情報の BitArray オブジェクトを出力します。
	/// </summary>
	/// <param name="tw">出力先</param>
	public void emitPostDominateClause(TextWriter tw)
	{
	    bool true_obj = true;
	    tw.Write("{0,3}: ", getNum());
	    int size = _size;
	    for (int i = 1; i < size; i++) {
		if (_post_dominator_info.dominate(i) == true_obj) {
		    tw.Write("{0,3}", i);
		} else {
		    tw.Write("{0,3}", " ");
		}
	    }
	    tw.WriteLine("");
	}
    }
}
