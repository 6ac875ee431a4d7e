/*
 * Computes dominator and post-dominator sets for nodes whose traversal order comes from a
 * CDeepFirstSearch. For each forward route, its first node dominates itself, and every later node
 * intersects bit sets taken from the predecessors it has already handled. The node then records
 * the nearest common dominator candidate as its tree parent. Post-dominators run over the
 * predecessor-order routes and test each collected node against all successors already handled.
 * The field _wk_parent carries the current tree position through these recursive helpers. The emit
 * methods print the clauses and trees after make has run.
 */
using System;
using System.IO;
using System.Collections;
using TorvaDor.Node;
using TorvaDor.Util.Calculation;
using TorvaDor.Control.Flow.Node;

namespace TorvaDor.Control.Flow
{
	public sealed class CDominatorAnalyzer
	{
		private object _VisitSignOfDom;			// 支配関係の探索で訪問したノードを示す文字列
		private object _VisitSignOfPostDom;		// ポスト関係の探索で訪問したノードを示す文字列
		private CDeepFirstSearch _dfs;			// 行きがけの深さ優先探索のインスタンス
		// ---------- 以降は再帰処理での探索で使用するワーク ----------
		private CDominatorNode _wk_parent;					// 支配の親の候補となるノード


		/// <summary>
		/// 指定した CDeepFirstSearch のインスタンスからインスタンスを生成します。
		/// </summary>
		public CDominatorAnalyzer(CDeepFirstSearch dfs)
		{
			// These default to the same values as CDeepFirstSearch's signs, but they are kept and
			// compared separately.
			_VisitSignOfDom = 0;
			_VisitSignOfPostDom = 1;
			_dfs = dfs;
		}


		/// <summary>
		/// 支配関係の探索で訪問したノードを示す文字列を指定します。
		/// </summary>
		public object VisitSignOfDom
		{
			set { _VisitSignOfDom = value; }
		}


		/// <summary>
		/// ポスト支配関係の探索で訪問したノードを示す文字列を指定します。
		/// </summary>
		public object VisitSignOfPostDom
		{
			set { _VisitSignOfPostDom = value; }
		}



		/// <summary>
		/// CDeepFirstSearch のインスタンスへの参照を取得します。
		/// </summary>
		public CDeepFirstSearch Dfs
		{
			get { return _dfs; }
		}


		/// <summary>
		/// 支配構造、ポスト支配構造を作ります。
		/// </summary>
		public void make()
		{
			this.makeDominator();
			this.makePostDominator();
		}

		/// <summary>支配構造を求めます。</summary>
		public void makeDominator()
		{

			try
			{
				foreach (ArrayList arr in _dfs.Routes)
				{
					// 支配者集合のグラフのルートを選ぶ
					IEnumerator ienum = arr.GetEnumerator();
					// The DFS reverses each route, so its first element is the route's start node.
					ienum.MoveNext();
					CDominatorNode root_dom_node = ienum.Current as CDominatorNode;
					int num = root_dom_node.getNum();
					// A root already marked by an earlier route keeps its existing clause.
					if (!root_dom_node.isAcceptOf(_VisitSignOfDom))
					{
						//	ルートは自分で支配する
						root_dom_node.setDomClause(num);	// 支配節
						root_dom_node.setAccept(_VisitSignOfDom);
					}
					while (ienum.MoveNext())
					{
						CDominatorNode target_dom_node = ienum.Current as CDominatorNode;
						this._wk_parent = root_dom_node;
						this._setDominator(target_dom_node);
					}
				}
				_wk_parent = null;
			}
			catch (NullReferenceException ex)
			{
				CSBDebugger.WriteLine(ex);
			}
		}

		/// <summary>ポスト支配構造を求めます。</summary>
		public void makePostDominator()
		{
			try
			{
				foreach (ArrayList arr in _dfs.InRoutes)
				{
					// ポスト支配者集合のグラフのルートを選ぶ
					IEnumerator ienum = arr.GetEnumerator();
					ienum.MoveNext();
					CDominatorNode root_dom_node = ienum.Current as CDominatorNode;
					int num = root_dom_node.getNum();
					if (!root_dom_node.isAcceptOf(_VisitSignOfPostDom))
					{
						//	ルートは自分でポスト支配する
						root_dom_node.PostDominator.setClause(num);	// ポスト支配節
						root_dom_node.setAccept(_VisitSignOfPostDom);
					}
					while (ienum.MoveNext())
					{
						CDominatorNode target_dom_node = ienum.Current as CDominatorNode;
						// _setPostDominator both reads and advances this position, so it must be
						// reset before each node.
						this._wk_parent = root_dom_node;
						this._setPostDominator(target_dom_node);
					}

					// After each route, every collected node's mark is set to 0. With the default
					// sign 1, nodes from earlier routes then count as unvisited.
					foreach (CNode wk_n in _dfs.InAllPath)
					{
						wk_n.setAccept(0);
					}
				}
				_wk_parent = null;
			}
			catch (NullReferenceException ex)
			{
				CSBDebugger.WriteLine(ex);
			}
		}

		/// <summary>支配節を TextWriter に出力します。</summary>
		public void emitClause(System.IO.TextWriter tw)
		{
			try
			{
				// The width 3 is smaller than the label, so the label is written unpadded.
				tw.WriteLine("{0,3}: ", "Dominator Clause");
				System.Collections.ArrayList wk_arr = _dfs.AllPath;
				if (wk_arr != null)
				{
					foreach (CDominatorNode dom_node in wk_arr)
					{
						dom_node.emitDominateClause(tw);
					}
					tw.WriteLine("");
				}
			}
			catch (NullReferenceException ex)
			{
				CSBDebugger.WriteLine(ex);
			}
		}


		/// <summary>ポスト支配節を TextWriter に出力します。</summary>
		public void emitPostClause(System.IO.TextWriter tw)
		{
			try
			{
				tw.WriteLine("{0,3}: ", "Post Dominator Clause");
				System.Collections.ArrayList wk_arr = _dfs.InAllPath;
				if (wk_arr != null)
				{
					foreach (CDominatorNode r_dom_node in wk_arr)
					{
						r_dom_node.emitPostDominateClause(tw);
					}
					tw.WriteLine("");
				}
			}
			catch (NullReferenceException ex)
			{
				CSBDebugger.WriteLine(ex);
			}
		}


		/// <summary>支配構造を TextWriter に出力します。</summary>
		public void emitTree(System.IO.TextWriter tw)
		{
			try
			{
				_dfs.emitOrder(tw);
				System.Collections.ArrayList wk_arr = _dfs.Routes;
				if (wk_arr.Count > 0)
				{
					// The loop runs only for i = 0, so only the first route's root tree is
					// printed.
					for (int i = 0; i < 1; i++)
					{
						IEnumerator wk_ien = (wk_arr[i] as ArrayList).GetEnumerator();
						wk_ien.MoveNext();
						CDominatorNode node = wk_ien.Current as CDominatorNode;
						node.emitDominate(tw);
					}
				}
			}
			catch (NullReferenceException ex)
			{
				CSBDebugger.WriteLine(ex);
			}
		}


		/// <summary>ポスト支配構造を TextWriter に出力します。</summary>
		public void emitPostTree(System.IO.TextWriter tw)
		{
			try
			{
				_dfs.emitInOrder(tw);
				System.Collections.ArrayList wk_arr = _dfs.InRoutes;
				if (wk_arr != null && wk_arr.Count != 0)
				{
					for (int i = 0; i < 1; i++)
					{
						IEnumerator wk_ien = (wk_arr[i] as ArrayList).GetEnumerator();
						wk_ien.MoveNext();
						CDominatorNode node = wk_ien.Current as CDominatorNode;
						node.emitPostDominate(tw);
					}
				}
			}
			catch (NullReferenceException ex)
			{
				CSBDebugger.WriteLine(ex);
			}
		}
		// ----- private -----
		/// <summary> 指定した支配構造節を求めるノードをキーに再帰的に支配構造を求めます。 </summary>
		private void _setDominator(CDominatorNode target_dom_node)
		{
			// スプリットやジョインの制約はなし。合流したノードがくる順序はどうか
			const bool I_SET_YOU = true;	// どんな場合にも自分を自分で支配する
			try
			{
				int num = target_dom_node.getNum();
				IEnumerator wk_ien_pred = target_dom_node.Predecessors.GetEnumerator();
				// A node without predecessors dominates only itself.
				if (!wk_ien_pred.MoveNext())
				{
					// ネットワークのルートから派生した枝では、親はいない
					target_dom_node.setDomClause(num);	// 支配節
					target_dom_node.setAccept(_VisitSignOfDom);
				}
				else
				{
					CDominatorNode abst_dom_node_parent = null;		// 行き場不定の場合にroot位置と見なせるダミー
					System.Collections.ArrayList t_x;		// 支配する配列
					int i;
					CDominatorNode pred_dom_node;
					const int ON = -1;			// On:支配するほうのビットon
					int arr_size;

					// 支配者集合の中でのsetであることを保障する
					t_x = new System.Collections.ArrayList();
					t_x.Add(-1);		// 必定に要素はある
					// When getMaxNode is 64, t_x holds 1 + 64/32 = 3 ints, all set to -1, which is
					// 96 bits on. Intersecting starts from this full set.
					arr_size = ((_dfs.getMaxNode() / 32));	// 使用する整数で換算(32を使用)
					for (i = 0; i < arr_size; i++)
					{
						t_x.Add(ON);	// 支配するほうをONに設定
					}
					// ↑全ノードを対象とする場合
					wk_ien_pred.Reset();

					// 先行ノードの集合が、お互いの支配者集合を支配できる位置となる最小集合を求める
					while (wk_ien_pred.MoveNext())
					{
						pred_dom_node = wk_ien_pred.Current as CDominatorNode;
						// Only predecessors already handled are used. In the reversed postorder
						// these come earlier, so predecessors that come later, such as back edges,
						// are ignored.
						if (pred_dom_node.isAcceptOf(_VisitSignOfDom))
						{
							if (abst_dom_node_parent == null)
							{
								abst_dom_node_parent = pred_dom_node;
							}
							else
							{
								// The candidate climbs its dominator parents until the predecessor
								// reports it dominates the candidate's number. For example, with
								// 1→2, 1→3, 2→4 and 3→4, the candidate starts at 2, pred 3 does
								// not dominate 2, so it climbs to 1, which 3 dominates.
								while (abst_dom_node_parent != null
									&& pred_dom_node.dominate(abst_dom_node_parent.getNum()) != I_SET_YOU)
								{
									abst_dom_node_parent = abst_dom_node_parent.getDomParent();
								}
							}
							// In the same example, t_x is first ANDed with {1,2} and then with
							// {1}, leaving {1}.
							CBitCalculation.and(t_x, abst_dom_node_parent.getDomClause());
						}
					}

					target_dom_node.setDomClause(t_x);	// 支配節
					// The own bit is set after the intersection so that it survives. This gives
					// {1,4} for node 4.
					target_dom_node.setDomClause(num);	// 支配節
					target_dom_node.setAccept(_VisitSignOfDom);

					target_dom_node.Dominator.setParent(abst_dom_node_parent);
					// The candidate stays null when no predecessor has been handled yet.
					if (abst_dom_node_parent != null)
					// このif文は、rootの場合にnullとなるので必須
					{
						abst_dom_node_parent.Dominator.addChild(target_dom_node);
					}
				}
			}
			catch (NullReferenceException ex)
			{
				CSBDebugger.WriteLine(ex);
			}
		}

		/// <summary> 指定したポスト支配構造節を求めるノードをキーに再帰的にポスト支配構造を求めます。 </summary>
		private void _setPostDominator(CDominatorNode target_dom_node)
		{
			// スプリットやジョインの制約はなし。合流したノードがくる順序はどうか
			const bool I_SET_YOU = true;	// どんな場合にも自分を自分で支配する
			try
			{
				int num = target_dom_node.getNum();
				System.Collections.ArrayList successors = target_dom_node.Successors;
				int successors_cnt = successors.Count;
				// A node without successors post-dominates only itself.
				if (successors_cnt == 0)
				{
					// ネットワークの末端から派生した枝では、子はいない
					target_dom_node.PostDominator.setClause(num);	// ポスト支配節
					target_dom_node.setAccept(_VisitSignOfPostDom);
				}
				else
				{
					bool b_set_clause = false;  // 全ての子が支配する判断したか
					// Every node in InAllPath is a candidate member of this node's post-dominator
					// set.
					System.Collections.ArrayList wk_post_all_path = new System.Collections.ArrayList(_dfs.InAllPath);
					for (int i = 0; i < wk_post_all_path.Count; i++)
					{
						b_set_clause = false;
						int target_num = (wk_post_all_path[i] as CDominatorNode).getNum();
						for (int j = 0; j < successors_cnt; j++)
						{
							CDominatorNode suc_node = successors[j] as CDominatorNode;
							// If any handled successor does not contain the candidate, the
							// candidate is excluded. Successors that have not been handled are
							// ignored.
							if ((suc_node.isAcceptOf(_VisitSignOfPostDom) == I_SET_YOU)
								&& suc_node.PostDominator.dominate(target_num) == false)
							{
								b_set_clause = true;
								break;
							}
						}
						// This is also true when no successor has been handled yet, and then every
						// candidate is added. For example, if node 2's only successor 4 has {4},
						// only 4 is added.
						if (b_set_clause == false)
						{
							target_dom_node.PostDominator.setClause(target_num);   // Post支配節
							// Moves the tree position down one level when the candidate is an
							// immediate child. The order of InAllPath therefore determines how
							// deep the parent ends up.
							this._moveSearchPostParent(target_num); // ポスト支配の親を動かす
						}
					}
					target_dom_node.PostDominator.setClause(num);   // Post支配節
					target_dom_node.setAccept(_VisitSignOfPostDom);

					// The parent is wherever the candidate scan left _wk_parent, not necessarily
					// the route root.
					target_dom_node.PostDominator.setParent(this._wk_parent);
					this._wk_parent.PostDominator.addChild(target_dom_node);
				}
			}
			catch (NullReferenceException ex)
			{
				CSBDebugger.WriteLine(ex);
			}
		}

		/// <summary>
		/// 指定した番号のノードの親に移動させます。
		/// （該当ノードが子に存在しなければ_wk_parentはそのまま）
		/// </summary>
		private void _moveSearchParent(int num)
		{
			try
			{
				CDominatorNode wk_n = this._wk_parent;
				// If the position already is the requested node, or no immediate child matches, it
				// stays where it is.
				if (wk_n.getNum() != num)
				{
					foreach (CDominatorNode wk_child in wk_n.Dominator.getImmediateChildren())
					{
						if (wk_child.getNum() == num)
						{
							this._wk_parent = wk_child;
							break;
						}
					}
				}
			}
			catch (NullReferenceException ex)
			{
				CSBDebugger.WriteLine(ex);
			}
		}

		/// <summary>
		/// 指定した番号のノードのPost支配の親に移動させます。
		/// （該当ノードが子に存在しなければ_wk_parentはそのまま）
		/// </summary>
		private void _moveSearchPostParent(int num)
		{
			try
			{
				CDominatorNode wk_n = this._wk_parent;
				// This matches only the immediate post-dominator children, so each call descends
				// at most one level.
				if (wk_n.getNum() != num)
				{
					foreach (CDominatorNode wk_child in wk_n.PostDominator.getImmediateChildren())
					{
						if (wk_child.getNum() == num)
						{
							this._wk_parent = wk_child;
							break;
						}
					}
				}
			}
			catch (NullReferenceException ex)
			{
				CSBDebugger.WriteLine(ex);
			}
		}
	}
}
