/*
 * Builds use-def and def-use chains for local-variable slots over a list of flow nodes. Callers
 * first register every load and store with addUse or addDef. These hand out consecutive IDs, mark
 * each ID in per-slot bit sets and create one CDataFlowChainInfo per ID. analyze then fills
 * per-block GEN/KILL sets, solves backward liveness over use IDs and forward reaching over
 * definition IDs, and links loads to the definitions reaching them and stores to the uses they
 * reach. Bit sets are ArrayLists of 32-bit words.
 */
using System;
using System.Collections;
using TorvaDor.Control.Flow.Data;
using TorvaDor.Control.Flow.Node;
using TorvaDor.Util.Calculation;

namespace TorvaDor.Control.Flow
{
public sealed class CDataFlowAnalysis {
    // コードのなかに現れる，ローカル変数のアクセス数
    int _max_data;

    // 変数の定義，使用箇所
    ArrayList _lvtbl_use_indexs;
    /// <summary>
    /// Per slot, one bit set holds the slot's use IDs and the other its definition IDs. Both lists
    /// always grow together, so they have equal length.
    /// </summary>
    ArrayList _lvtbl_def_indexs;

    /// <summary>
    /// Indexed by ID. The placeholder added at index 0 keeps IDs aligned with positions.
    /// </summary>
    ArrayList _data_entry;
    
    ArrayList _argument_index_list;

    public CDataFlowAnalysis(ArrayList argument_index_list) {
	_max_data	    = 0;
	_lvtbl_use_indexs = new ArrayList();
	_lvtbl_def_indexs = new ArrayList();
	_data_entry	    = new ArrayList();
	    
	_argument_index_list = argument_index_list;
	    
	// 引数を格納する為に作成
	_data_entry.Add(new CDataFlowChainInfo());
    }

    public CDataFlowAnalysis() {
	_max_data = 0;
	_lvtbl_use_indexs = new ArrayList();
	_lvtbl_def_indexs = new ArrayList();
	_data_entry = new ArrayList();

	_argument_index_list = null;

	// 引数を格納する為に作成
	_data_entry.Add(new CDataFlowChainInfo());
    }

    public ArrayList DataEntries {
	get {
	    return _data_entry;
	}
    }

    public int getIdentifier() {
	return _max_data;
    }

    public int getMaxData() {
	return _max_data;
    }

    /// <summary>
    /// Works in three passes: per-block GEN/KILL, then both fixpoints, then chain building, which
    /// reads live-out and reach-in. Set sizes come from _max_data at entry, so all registration
    /// must happen before this call.
    /// </summary>
    public void analyze(ArrayList nodes) {
	// 検査用
	IEnumerator node_enumer;
	    
	 // ブロックごとのGENとKILLの算出
	ArrayList same_block_use_set   = new ArrayList();
	ArrayList same_block_def_index = new ArrayList();
	node_enumer = nodes.GetEnumerator();
	if (node_enumer.MoveNext()) {
	    IDataFlow node;
	    do {
		node = node_enumer.Current as IDataFlow;
		    
		CDataFlowInfo live_dead_info;
		CDataFlowInfo reach_info;

		// One word per 32 IDs plus one: with _max_data 40 this gives 40/32+1 = 2 words, bits 0 to
		// 63, covering ID 40.
		live_dead_info = new CDataFlowInfo(_max_data / ((int) 32)+1);
		reach_info     = new CDataFlowInfo(_max_data / ((int) 32)+1);
		    
		node.DataLiveDeadInfo = live_dead_info;
		node.DataReachInfo = reach_info;

		ArrayList data_collect; // <IData>
		data_collect = node.Data;

		if ((ArrayList) data_collect != null) {
		    _setGenKillForDuAndUd(data_collect, 
					  same_block_def_index,
					  same_block_use_set, 
					  live_dead_info, 
					  reach_info);
		    // Uses inside this block are removed from kill, so in = gen | (out & ~kill) still
		    // passes such a use when it reaches out, instead of the block's own stores cutting it
		    // off.
		    CBitCalculation.sub(live_dead_info.kill, same_block_use_set);

		    // Cleared per block because "stored earlier" only applies within one block;
		    // same_block_use_set is cleared too, since its uses belong to this block only.
		    same_block_def_index.Clear();
		    same_block_use_set.Clear();
		}
	    } while (node_enumer.MoveNext());
	}
	    
	// 大域的な，生死解析
	_calcInAndOutFromSuccessor(nodes);

	// 大域的な，到達可能解析
	_calcInAndOutFromPredessessor(nodes);

	// ブロック間のデータフローを算出
	int loop_max_count = _lvtbl_def_indexs.Count;

	// One entry per slot: 0, or the chain entry of the latest store to that slot seen so far in
	// the current block. It is refilled with zeros after each block that has data.
	ArrayList def_set = new ArrayList();
	if (0 < loop_max_count) {
	    uint loop_count = (uint) loop_max_count;
	    do {
		def_set.Add(0);
		--loop_count;
	    } while (0 < loop_count);
	}
	    
	node_enumer.Reset();
	if (node_enumer.MoveNext()) {
	    IDataFlow node;
	    do {
		node = node_enumer.Current as IDataFlow;

		ArrayList data_collect; // <IData>
		data_collect = node.Data;

		if ((ArrayList) data_collect != null) {
		    _setChainInfo(data_collect,
				  def_set,
				  node.DataLiveDeadInfo.@out,
				  node.DataReachInfo.@in);
		    def_set.Clear();
		    if (0 < loop_max_count) {
			uint loop_count = (uint) loop_max_count;
			do {
			    def_set.Add(0);
			    --loop_count;
			} while (0 < loop_count);
		    }
		}
	    } while (node_enumer.MoveNext());
	}
    }

    // 変数のロードを解析に登録する	
    public int addUse(IData data, IDataFlow dataflow_node) {
	int vtbl_index = data.getDataIndex();

	// プロセッサの解析で使うIndexLVTBLの要素が足りなくなるので，
	// 必要なぶんだけ確保した．
	if (_lvtbl_use_indexs.Count <= vtbl_index) {
	    // Both per-slot lists gain empty bit sets until the slot fits. For example, a first call
	    // for slot 3 adds four sets to each list.
	    do {
		_lvtbl_use_indexs.Add(new ArrayList());
		_lvtbl_def_indexs.Add(new ArrayList());
	    } while (_lvtbl_use_indexs.Count <= vtbl_index);
	}

	ArrayList bit_set; // <bool>ビットセット
	bit_set = (ArrayList) _lvtbl_use_indexs[vtbl_index];
	// The new counter value is the ID, and the Add below places its entry at that same index.
	CBitCalculation.set(bit_set, ++_max_data);
	    
	_data_entry.Add(new CDataFlowChainInfo
			((short) CDataFlowChainInfo.Kinds.eUse, 
			 data, 
			 dataflow_node));
	return _max_data;
    }

    // 変数のストアを解析に登録する
    public int addDef(IData data, IDataFlow dataflow_node) {
	int vtbl_index = data.getDataIndex();
	if (_lvtbl_use_indexs.Count <= vtbl_index) {
	    do {
		_lvtbl_use_indexs.Add(new ArrayList());
		_lvtbl_def_indexs.Add(new ArrayList());
	    } while (_lvtbl_use_indexs.Count <= vtbl_index);
	}

	ArrayList bit_set; // <bool>ビットセット
	bit_set = (ArrayList) _lvtbl_def_indexs[vtbl_index];
	CBitCalculation.set(bit_set, ++_max_data);
	    
	_data_entry.Add(new CDataFlowChainInfo
			(((short) CDataFlowChainInfo.Kinds.eDefine), 
			 data,
			 dataflow_node));
	return _max_data;
    }

    public void setDataFlow(int data_id, int kind, IData data, 
			    IDataFlow dataflow_node) {
	// Replaces an existing entry. The ID must already be in range, because nothing is appended.
	_data_entry[data_id] = new CDataFlowChainInfo((short) kind,
						      data,
						      dataflow_node);
    }

    // 同じブロック内での，相対的なUD-DUチェインやGEN-KILL情報を設定する
    // ブロック内のデータフローを解析する
    private void _setGenKillForDuAndUd(ArrayList data_list, ArrayList same_block_def_index,
				       ArrayList same_block_use_set,
				       CDataFlowInfo bb_def_use_data_info, CDataFlowInfo bb_use_def_data_info) {
	bool TRUE = true;

	// bb_def_use_data_info collects liveness GEN/KILL over use IDs, and bb_use_def_data_info
	// collects reaching GEN/KILL over definition IDs. same_block_def_index lists the slots stored
	// so far in this block.
	int data_count = data_list.Count;
	for (int i = 0;  i < data_count;  ++i) {
	    IData data;
	    data = data_list[i] as IData;

	    if (data.isLoad() == TRUE) {
		int vtbl_index = data.getDataIndex();
		int index      = data.getDataID();
		    
		// その前にstoreされたのか確認する
		if (!(same_block_def_index.Contains(vtbl_index))) {
		    // Only a load with no earlier store to its slot in the block can see a value from
		    // outside, so only such a load enters gen.
		    CBitCalculation.set(bb_def_use_data_info.gen, index);
		}

		// UD-DU analysis info
		CBitCalculation.set(same_block_use_set, index);

	    } else
	    if (data.isStore() == TRUE) {
		int vtbl_index = data.getDataIndex();
		int index = data.getDataID();

		// A store kills every use of its slot for liveness, generates its own ID for reaching, and
		// kills every definition of the slot, itself included.
		same_block_def_index.Add(vtbl_index);

		ArrayList kill_bit_set; // <int>

		 // CDataFlowAnalysisの_lvtbl_use_indexs/_lvtbl_def_indexを使うように修正
		kill_bit_set = (ArrayList) _lvtbl_use_indexs[vtbl_index];
		CBitCalculation.add(bb_def_use_data_info.kill, kill_bit_set);

		// UD-DU 
		CBitCalculation.set(bb_use_def_data_info.gen, index);

		// UD-DU analysis info
		ArrayList def_use_kill_set; // <bool>
		def_use_kill_set = (ArrayList) _lvtbl_def_indexs[vtbl_index];
		CBitCalculation.add(bb_use_def_data_info.kill, def_use_kill_set);
	    } else
	    if (data.isLoadStore() == TRUE) {
		int vtbl_index = data.getDataIndex();
		// A load-store item uses its data ID for the definition and ID+1 for the use.
		int index      = data.getDataID() + 1;
		
		// その前にstoreされたのか確認する
		if (!(same_block_def_index.Contains(vtbl_index))) {
		    CBitCalculation.set(bb_def_use_data_info.gen, index);
		}

		// UD-DU analysis info
		CBitCalculation.set(same_block_use_set, index);
		// The load half was tested before the slot is marked as stored, so it counts the value
		// from before this item.
		same_block_def_index.Add(vtbl_index);
		    
		{// store
		    ArrayList kill_bit_set; // <int>
		    kill_bit_set = (ArrayList) _lvtbl_use_indexs[vtbl_index];
		    CBitCalculation.add(bb_def_use_data_info.kill, kill_bit_set);
		}
		    
		// UD-DU 
		CBitCalculation.set(bb_use_def_data_info.gen, index-1);
		    
		// UD-DU analysis info
		ArrayList def_use_kill_set; // <int>
		def_use_kill_set = (ArrayList) _lvtbl_def_indexs[vtbl_index];
		CBitCalculation.add(bb_use_def_data_info.kill, def_use_kill_set);
	    }
	}
    }

    // ブロック間のデータフローを解析する
    private void _setChainInfo(ArrayList data_list, 
			       ArrayList bb_def_set,
			       ArrayList du_out, ArrayList ud_in) {
	bool TRUE = true;

	// Items are walked in order, and each use and definition are linked in both entries' chains.
	// bb_def_set decides whether an earlier store in the block hides the definitions arriving from
	// outside.
	int data_count = data_list.Count;
	for (int i = 0;  i < data_count;  ++i) {
	    IData data;
	    data = data_list[i] as IData;
	    if (data.isLoad() == TRUE) {
		int vtbl_index = data.getDataIndex();
		int index      = data.getDataID();

		// An ArgumentOutOfRangeException from any index in these try blocks is swallowed. It ends
		// that step and keeps the links already added.
		try {
		    // ブロック内に，このロードに干渉するストア命令がある場合
		    if (!(bb_def_set[vtbl_index]).Equals(0)) {
			((bb_def_set[vtbl_index]) as CDataFlowChainInfo).addChainInfo(_data_entry[index]);
		    }
		} catch (ArgumentOutOfRangeException) { }
		    
		// UD-DU
		CDataFlowChainInfo load_node = _data_entry[index] as CDataFlowChainInfo;

		try {
		    // ブロック内に，このロードに干渉するストア命令がある場合
		    if (!(bb_def_set[vtbl_index]).Equals(0)) {
			// An earlier store in the block is the only definition this load can see.
			load_node.addChainInfo(bb_def_set[vtbl_index]);
		    } else {
			// ブロック内に，このロードに干渉するストア命令がない場合
			ArrayList kill_index_list = _lvtbl_def_indexs[vtbl_index] as ArrayList;
			// Otherwise the load gets each definition of its slot that is also in reach-in. Bit k
			// of word j is ID j*32+k, so word 1, bit 3 is ID 35.
			for (int j = 0;  j < kill_index_list.Count;  ++j) {
			    int def_list = Convert.ToInt32(kill_index_list[j]); // 配列の何%目っていう数字
			    int ud_ibits = Convert.ToInt32(ud_in[j]);
			    for (int k = 0;  k < 32;  ++k) {
				if (((1 << k) & ud_ibits 
				     & def_list) != 0) {
				    int record_index = j * 32 + k;
				    load_node.addChainInfo(_data_entry[record_index]);
				}
			    }
			} // END OF LOOP
		    }
		} catch (ArgumentOutOfRangeException) { }
	    } else	
	    if (data.isStore() == TRUE) {
		int vtbl_index = data.getDataIndex();
		int index = data.getDataID();
		    
		// UD-DU
		CDataFlowChainInfo store_node;
		store_node = _data_entry[index] as CDataFlowChainInfo;

		ArrayList use_index_list;
		use_index_list = _lvtbl_use_indexs[vtbl_index] as ArrayList;

		int this_index = 0;
		// The store's chain gets each use of its slot that is live at block exit. Later uses in
		// this block link to it through bb_def_set when their own load is processed.
		if (0 < use_index_list.Count) {
		    int bit_index = 0;
		    do {
			int use_list;
			use_list = Convert.ToInt32(use_index_list[this_index]);
			int def_bits;
			def_bits = Convert.ToInt32(du_out[this_index]);
			int j = 0;
			do {
			    if (((1 << j) & def_bits & use_list) != 0) {
				// bit_index grows by 32 per word, so word 2, bit 5 gives record 69.
				int record_index = bit_index + j;
				    
				// Node
				store_node.addChainInfo(_data_entry[record_index]);
			    }
			    ++j;
			} while (j < 32);
			++this_index;
			bit_index += 32;
		    } while (this_index < use_index_list.Count);
		}
		// Later loads of this slot in the block now link to this store rather than to reaching
		// definitions.
		bb_def_set[vtbl_index] = store_node;
	    }
	    //
	    // ++ double load and store ++
	    // add 10/5/2001
		
	    if (data.isLoadStore() == TRUE) {
		int vtbl_index = data.getDataIndex();
		int index      = data.getDataID() + 1;

		// Store
		try {
		    // ブロック内に，このロードに干渉するストア命令がある場合
		    if (!(bb_def_set[vtbl_index]).Equals(0)) {
			((bb_def_set[vtbl_index]) as CDataFlowChainInfo).addChainInfo(_data_entry[index]);
		    }
		} catch (ArgumentOutOfRangeException) { }
		    
		// UD-DU
		CDataFlowChainInfo load_node;
		// The load half is linked before bb_def_set is overwritten below. It therefore joins the
		// previous store in the block, or the reaching definitions, never its own store.
		load_node = _data_entry[index] as CDataFlowChainInfo;
		try {
		    // ブロック内に，このロードに干渉するストア命令がある場合
		    if (!(bb_def_set[vtbl_index]).Equals(0)) {
			load_node.addChainInfo(bb_def_set[vtbl_index]);
		    } else {
			// ブロック内に，このロードに干渉するストア命令がない場合
			ArrayList kill_index_list;
			kill_index_list = _lvtbl_def_indexs[vtbl_index] as ArrayList;
			for (int j = 0;  j < kill_index_list.Count;  ++j) {
			    int def_list = Convert.ToInt32(kill_index_list[j]); // 配列の何%目っていう数字
			    int ud_ibits = Convert.ToInt32(ud_in[j]);
			    for (int k = 0;  k < 32;  ++k) {
				if (((1 << k) & ud_ibits 
				     & def_list) != 0) {
				    int record_index = j * 32 + k;
				    load_node.addChainInfo(_data_entry[record_index]);
				}
			    }
			}
		    }
		} catch (ArgumentOutOfRangeException) { }
		    
		// Load
		CDataFlowChainInfo store_node;
		// The definition half then collects live-out uses like a plain store and becomes the
		// slot's latest definition in the block.
		store_node = _data_entry[index-1] as CDataFlowChainInfo;
		ArrayList use_index_list; // <int>	
		use_index_list = _lvtbl_use_indexs[vtbl_index] as ArrayList;
		int this_index = 0;
		if (0 < use_index_list.Count) {
		    int bit_index = 0;
		    do {
			int use_list = Convert.ToInt32(use_index_list[this_index]);
			int def_bits = Convert.ToInt32(du_out[this_index]);
			int j = 0;
			do {
			    if (((1 << j) & def_bits & use_list) != 0) {
				int record_index = bit_index + j;
				store_node.addChainInfo(_data_entry[record_index]); // Node設定
			    }
			    ++j;
			} while (j < 32);
			++this_index;
			bit_index += 32;
		    } while (this_index < use_index_list.Count);
		}
		bb_def_set[vtbl_index] = store_node;
	    }
	}
    }

    // ブロック間のデータフロー解析
    // GEN-KILL計算
    // IN/OutのUD-DU解析
    private void _calcInAndOutFromPredessessor(ArrayList nodes) {
	// 初期化
	IEnumerator node_enumer;
	// This is the forward reaching fixpoint. Each out starts as gen; each pass merges
	// predecessors' out into in and recomputes out until a pass changes no out.
	node_enumer = nodes.GetEnumerator();
	if (node_enumer.MoveNext()) {
	    IDataFlow node;
	    do {
		node = node_enumer.Current as IDataFlow;
		CDataFlowInfo reach_info; // not in or out
		reach_info = node.DataReachInfo;
		CBitCalculation.set(reach_info.@out, reach_info.gen);
	    } while (node_enumer.MoveNext());
	}
	    
	ArrayList same_out = new ArrayList();
	bool flag_update;
	do {
	    flag_update = false;
	    node_enumer.Reset();
	    if (!node_enumer.MoveNext()) {
		break;
	    }
       
	    do {
		CFlowNode node;
		node = node_enumer.Current as CFlowNode;
		CDataFlowInfo info_set;
		info_set = (node as IDataFlow).DataReachInfo;

		// IN
		IEnumerator pred_enumer;
		// in is never cleared between passes, so each pass merges on top of earlier passes.
		pred_enumer = node.Predecessors.GetEnumerator();
		if (pred_enumer.MoveNext()) {
		    CBasicBlock bb;
		    do {
			bb = pred_enumer.Current as CBasicBlock;
			// If the predecessor's Dominator.dominate accepts this node's number, the merged
			// blocks are those left in a list that starts with that predecessor and passes through
			// setPredecessors.
			if (bb.Dominator.dominate(node.getNum())) {
			    ArrayList pred_bb;
			    pred_bb = new ArrayList();
			    pred_bb.Add(bb);
				
			    bb.setPredecessors(node, pred_bb);
			    int j = 0;
			    if (0 < pred_bb.Count) {
				do {
				    CDataFlowInfo ls;
				    ls = (pred_bb[j] as CBasicBlock).DataReachInfo;
				    CBitCalculation.add(info_set.@in, ls.@out);
				    ++j;
				} while (j < pred_bb.Count);
			    }
			    pred_bb.Clear();
			} else {
			    CDataFlowInfo info;
			    info = (bb as IDataFlow).DataReachInfo;
			    CBitCalculation.add(info_set.@in, info.@out);
			}
		    } while (pred_enumer.MoveNext());
		}
	
		// Snapshot of out taken before recomputation. It is compared afterwards to decide whether
		// another pass is needed.
		CBitCalculation.set(same_out, info_set.@out);

		// OUT
		int i = 0;
		if (0 < info_set.@out.Count) {
		    do {
			int gen, kill, in_set;

			in_set = Convert.ToInt32(info_set.@in[i]);
			gen    = Convert.ToInt32(info_set.gen[i]);
			kill   = Convert.ToInt32(info_set.kill[i]);
			// With in 1010, kill 0010 and gen 0100 in binary, out is 1000 | 0100 = 1100.
			info_set.@out[i] = (~kill & in_set | gen);

			++i;
		    } while (i < info_set.@out.Count);
		}

		if (!(CBitCalculation.equal(info_set.@out, same_out))) {
		    flag_update = true;
		}
	    } while (node_enumer.MoveNext());
	} while (flag_update);
    }

    // ブロック間のデータフロー解析を行う
    private void _calcInAndOutFromSuccessor(ArrayList nodes) {
	// This is the backward liveness fixpoint. in starts at zero; each pass merges successors' in
	// into out and recomputes in = gen | (out & ~kill) until no in changes.
	IEnumerator node_enumer;
	    
	// 初期化
	node_enumer = nodes.GetEnumerator();
	if (node_enumer.MoveNext()) {
	    IDataFlow node;
	    do {
		node = node_enumer.Current as IDataFlow;
		CDataFlowInfo live_info; // not in or out
		live_info = node.DataLiveDeadInfo;
		CBitCalculation.init(live_info.@in, 0);
	    } while (node_enumer.MoveNext());
	}

	// 生存解析ループ
	ArrayList same_in = new ArrayList();
	bool flag_update;
	do {
	    flag_update = false;
		
	    node_enumer.Reset();
	    if (!node_enumer.MoveNext()) {
		break;
	    }
	    do {
		CBasicBlock node;
		node = node_enumer.Current as CBasicBlock;
		CDataFlowInfo info;
		info = (node as IDataFlow).DataLiveDeadInfo;

		IEnumerator successor_enumer;
		successor_enumer = node.Successors.GetEnumerator();
		if (successor_enumer.MoveNext()) {
		    CFlowNode succ;
		    do {
			succ = successor_enumer.Current as CFlowNode;
			CDataFlowInfo info_rel;
			info_rel = (succ as IDataFlow).DataLiveDeadInfo;
			CBitCalculation.add(info.@out, info_rel.@in);
		    } while (successor_enumer.MoveNext());
		}

		CBitCalculation.set(same_in, info.@in);

		int i = 0;
		if (0 < info.@out.Count) {
		    do {
			int gen, kill, out_set;

			gen	 = Convert.ToInt32(info.gen[i]);
			kill = Convert.ToInt32(info.kill[i]);
			out_set = Convert.ToInt32(info.@out[i]);
			info.@in[i] = (~kill & out_set | gen);

			++i;
		    } while (i < info.@out.Count);
		}

		if (!(CBitCalculation.equal(info.@in, same_in))) {
		    flag_update = true;
		}
	    } while (node_enumer.MoveNext());
	} while (flag_update);
    }
}
}
