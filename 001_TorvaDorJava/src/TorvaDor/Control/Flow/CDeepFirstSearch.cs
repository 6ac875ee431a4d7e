/*
 * Orders the nodes of a control-flow graph by depth-first search, once along successors and once
 * along predecessors. For each node in the given list that is not yet marked, a recursive walk
 * marks the nodes it reaches and collects them in postorder into the shared _wk_path list. The
 * list is then reversed, so the start node comes first, and stored as one route. The routes are
 * also appended to a flat list. Marks stay on the nodes, so a node reached from an earlier start
 * never begins a route of its own. The dominator analysis reads the four result lists.
 */
using System;
using System.IO;
using System.Collections;
using TorvaDor.Node;
using TorvaDor.Control.Flow.Node;
using TorvaDor.Util.Calculation;

namespace TorvaDor.Control.Flow
{
	/// <summary>
	/// 行きがけ順序・帰りがけ順序の深さ優先探索を提供します。
	/// <para>
	/// ・行きがけ順序の探索で得られた経路の集合がルート上のBinTreeです。
	/// ・帰りがけ順序の探索で得られた経路の集合がリーフから遡るBinTreeです。
	/// </para>
	/// </summary>
	/// <remarks>
	/// ルートが複数になるネットワークは分岐した制御を動的にスタックするノードを用いている場合に発生します。
	/// スタックされた制御の復帰先はプログラムロードモジュールから静的なコード解析による制御フロー解析では解析で
	/// きないため、分岐したノードをルートとする形になります。
	/// </remarks>
	public sealed class CDeepFirstSearch
	{
		/// <summary>
		/// The marks default to the boxed ints 0 and 1. isAcceptOf compares a node's mark with
		/// these signs, so the two searches only keep apart if the signs differ.
		/// </summary>
		private object _VisitSignOfOrder;			// 行きがけ順序探索のノードの訪問済み表記
		private object _VisitSignOfInverseOrder;	// 帰りがけ順序探索のノードの訪問済み表記
		private System.Collections.ArrayList _routes;		// ルートのノード群から派生する木構造経路列
		private System.Collections.ArrayList _routes_r;	// リーフから遡る木構造経路列
		private System.Collections.ArrayList _all_path;	// ルートから派生する木構造経路のノードを並べた列
		private System.Collections.ArrayList _all_path_r;	// リーフから遡る木構造経路のノードを並べた列
		/// <summary>
		/// The parameterless constructor leaves this at the int default 0, and the dominator
		/// analysis sizes its bit arrays from this value.
		/// </summary>
		private int _max_num;						// 対象のノードが取り得る最大値
		/// <summary>
		/// This is the route being built. The public search methods set it before starting the
		/// recursion, and _search or _searchR append to it.
		/// </summary>
		private System.Collections.ArrayList _wk_path;


		/// <summary>対象のノードが取り得る最大値を指定して、インスタンスを生成します。</summary>
		public CDeepFirstSearch(int max_num)
		{
			_VisitSignOfOrder = 0;
			_VisitSignOfInverseOrder = 1;
			_routes = null;
			_routes_r = null;
			_all_path = null;
			_all_path_r = null;

			_max_num = max_num;
			_wk_path = null;
		}

		/// <summary>インスタンスを生成します。</summary>
		public CDeepFirstSearch()
		{
			_VisitSignOfOrder = 0;
			_VisitSignOfInverseOrder = 1;
			_routes = null;
			_routes_r = null;
			_all_path = null;
			_all_path_r = null;
			_wk_path = null;
		}

		/// <summary>行きがけ順序確認済みを示す文字列をセットします。</summary>
		public object VisitSignOfOrder
		{
			set { _VisitSignOfOrder = value; }
		}


		/// <summary>帰りがけ順序確認済みを示す文字列をセットします。</summary>
		public object VisitSignOfInverseOrder
		{
			set { _VisitSignOfInverseOrder = value; }
		}



		/// <summary>
		/// 行きがけ順序でルートのノードから派生する木構造経路列を取得します。
		/// </summary>
		public System.Collections.ArrayList Routes
		{
			get { return _routes; }
		}

		/// <summary>
		/// 帰りがけ順序でルートのノードから派生する木構造経路列を取得します。
		/// </summary>
		public System.Collections.ArrayList InRoutes { get { return _routes_r; } }

		/// <summary>
		/// 行きがけ順序でルートのノードから派生する木構造上の全てのノードを格納した列を取得します。
		/// </summary>
		public System.Collections.ArrayList AllPath { get { return _all_path; } }

		/// <summary>
		/// 帰りがけ順序でルートのノードから派生する木構造上の全てのノードを格納した列を取得します。
		/// </summary>
		public System.Collections.ArrayList InAllPath { get { return _all_path_r; } }


		/// <summary>深さ優先探索で対象とするノードが取り得る最大値を返します。</summary>
		public int getMaxNode()
		{ return _max_num; }

		/// <summary>深さ優先探索で対象とするノードが取り得る最大値を指定します。</summary>
		public void setMaxNode(int max)
		{ _max_num = max; }

		/// <summary>行きがけ順序、帰りがけ順序の深さ優先探索を行います。</summary>
		public void make(ArrayList flows)
		{
			// The forward search runs first. Each search uses its own sign, so the marks from one
			// do not block the other.
			makeDeepFirstSearch(flows);
			makeDeepFirstSearchR(flows);
		}

		/// <summary>
		/// ルートのノードから行きがけ順序の深さ優先探索を行います。
		/// </summary>
		public void makeDeepFirstSearch(ArrayList flows)
		{
			try
			{
				if (_routes == null)
				{
					_routes = new ArrayList();
				}
				else
				{
					// The lists are reused, so any reference obtained earlier from Routes or
					// AllPath sees the cleared and refilled contents.
					_routes.Clear();
				}

				if (_all_path == null)
				{
					_all_path = new ArrayList();
				}
				else
				{
					_all_path.Clear();
				}

				foreach (CFlowNode node in flows)
				{
					// Only unmarked nodes start a route. A node already reached from an earlier
					// start, or marked by an earlier call with the same sign, is skipped.
					if (node.isAcceptOf(_VisitSignOfOrder) == false)
					{
						_wk_path = new ArrayList();
						this._search(node);
						// For edges 1→2, 1→3, 2→4 and 3→4, starting at 1 yields the postorder
						// [4,2,3,1]. Reversed, this gives [1,3,2,4], with the root first.
						_wk_path.Reverse();
						_routes.Add(_wk_path);
						_all_path.InsertRange(_all_path.Count, _wk_path);
					}
				}
			}
			catch (NullReferenceException ex)
			{
				CSBDebugger.WriteLine(ex);
			}
		}

		/// <summary>
		/// ルートのノードから帰りがけ順序の深さ優先探索を行います。
		///（インスタンスの生成時に最大ノード数を指定してください）
		/// </summary>
		public void makeDeepFirstSearchR(ArrayList flows)
		{
			try
			{
				// Unlike the forward search, this one always builds fresh lists, so lists returned
				// earlier by InRoutes and InAllPath keep their old contents.
				_routes_r = new ArrayList();
				_all_path_r = new ArrayList();
				_wk_path = new ArrayList();
				foreach (CFlowNode node in flows)
				{
					if (node.isAcceptOf(_VisitSignOfInverseOrder) == false)
					{
						this._searchR(node);
						_wk_path.Reverse();
						_routes_r.Add(_wk_path);
						_all_path_r.InsertRange(_all_path_r.Count, _wk_path);
						// The finished list now belongs to _routes_r, so the next route needs a
						// new one.
						_wk_path = new ArrayList();
					}
				}

				_wk_path = null;
			}
			catch (NullReferenceException ex)
			{
				CSBDebugger.WriteLine(ex);
			}
		}

		/// <summary>行きがけ順序探索の結果を TextWriter に出力します。</summary>
		public void emitOrder(System.IO.TextWriter tw)
		{
			try
			{
				if (_routes != null)
				{
					foreach (System.Collections.ArrayList wk_arr in _routes)
					{
						// Writes one line per route, for example "OUT: 1 3 2 4 ".
						tw.Write("OUT: ");
						foreach (CNode wk_n in wk_arr)
						{
							tw.Write("{0} ", wk_n.getNum());
						}
						tw.WriteLine("");
					}
				}
			}
			catch (NullReferenceException ex)
			{
				CSBDebugger.WriteLine(ex);
			}
		}

		/// <summary>帰りがけ順序探索の結果を TextWriter に出力します。</summary>
		public void emitInOrder(System.IO.TextWriter tw)
		{
			try
			{
				if (_routes_r != null)
				{
					foreach (System.Collections.ArrayList wk_arr in _routes_r)
					{
						tw.Write("IN : ");
						foreach (CNode wk_n in wk_arr)
						{
							tw.Write("{0} ", wk_n.getNum());
						}
						tw.WriteLine("");
					}
				}
			}
			catch (NullReferenceException ex)
			{
				CSBDebugger.WriteLine(ex);
			}
		}

		// ----- private ----------------------------
		/// <summary>
		/// ノードを起点とし行きがけ順序順序の深さ優先探索を行います。
		/// </summary>
		private void _search(CFlowNode node)
		{
			try
			{

				// Marking on entry, before the recursion, stops cycles from re-entering this node.
				node.setAccept(_VisitSignOfOrder);
				foreach (CFlowNode wk_s in node.Successors)
				{
					if (wk_s.isAcceptOf(_VisitSignOfOrder) == false)
					{
						this._search(wk_s);
					}
				}
				// The node is added only after all the nodes reachable from it, which gives
				// postorder.
				_wk_path.Add(node);
			}
			catch (NullReferenceException ex)
			{
				// Every recursion level catches its own exception, so the caller still adds its
				// node and the route may be partial.
				CSBDebugger.WriteLine(ex);
			}
		}

		/// <summary>
		/// ノードを起点に帰りがけ順序の深さ優先探索を行います。
		/// </summary>
		private void _searchR(CFlowNode node)
		{
			try
			{
				node.setAccept(_VisitSignOfInverseOrder);
				// Walks backwards along Predecessors. The start node therefore ends up first after
				// the reversal, with the nodes that lead to it after it.
				foreach (CFlowNode wk_r in node.Predecessors)
				{
					if (wk_r.isAcceptOf(_VisitSignOfInverseOrder) == false)
					{
						this._searchR(wk_r);
					}
				}
				_wk_path.Add(node);
			}
			catch (NullReferenceException ex)
			{
				CSBDebugger.WriteLine(ex);
			}
		}
	}
}
