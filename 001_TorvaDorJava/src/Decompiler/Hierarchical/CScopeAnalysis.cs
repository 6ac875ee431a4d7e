using System;
using System.Collections;

using TorvaDor.Java.Decompiler.Node;
using TorvaDor.Control.Flow;
using TorvaDor.Control.Flow.Data;

namespace TorvaDor.Java.Decompiler.Hierarchical
{
    /// <summary>
    /// スコープを分析するクラスです。
    /// </summary>
	public sealed class CScopeAnalysis
	{
		/// <summary>
		/// 宣言を置かないローカル (this・引数・catch の引数) の種別です。
		/// </summary>
		private static class ELocalInfoIndex
		{
			/// <summary>
			/// Combined bit mask that analyze passes to isKind so that locals needing no
			/// declaration statement are skipped.
			/// </summary>
			public const int ORIGINAL = (int)(TorvaDor.Java.Decompiler.ClassFile.Attribute.CJadaLocalVariableInfo.BitKinds.eThis
				| TorvaDor.Java.Decompiler.ClassFile.Attribute.CJadaLocalVariableInfo.BitKinds.eArgument
				| TorvaDor.Java.Decompiler.ClassFile.Attribute.CJadaLocalVariableInfo.BitKinds.eCatchArgument);
		}

		/// <summary>
		/// ブロック種別 (CBlockIdentifier.ID) です。
		/// </summary>
		private static class EBlockKind
		{
			public const int FOR = (int)CBlockIdentifier.ID.ForBlock;
		}

		/// <summary>
		/// Stored against each handled local in _declaration_status_tbl, but only the presence of
		/// the key is ever checked.
		/// </summary>
		private object _VisitSign;

		/// <summary>
		/// VisitSignを設定をします。
		/// </summary>
		public object VisitSign
		{
			set{ _VisitSign = value; }
		}

		/// <summary>
		/// Indexed by data ID and filled by _init; _wk_clear drops it, so it is only valid inside
		/// analyze.
		/// </summary>
		private TorvaDor.Control.Flow.Node.CBasicBlock[]	_bb_has_data_array;
		/// <summary>
		/// Maps a local's hash key to its list of CDataFlowChainInfo definitions; the first entry
		/// supplies the local info to declare.
		/// </summary>
		private Hashtable			_marge_data_info_set;
		private Stack				_parent_block_stack;
		/// <summary>
		/// Holds the keys of locals already handled in this call, so each variable is placed once,
		/// at its first occurrence in node_list order.
		/// </summary>
		private Hashtable			_declaration_status_tbl;

		/// <summary>
		/// CScopeAnalysisクラスの新しいインスタンスを初期化します。
		/// </summary>
		public CScopeAnalysis()
		{
			this._VisitSign				= 0;
			_bb_has_data_array			= null;
			_marge_data_info_set		= null;
			_parent_block_stack			= new Stack();
			_declaration_status_tbl		= new Hashtable();
		}

		/// <summary>
		/// 分析を行います。
		/// </summary>
		/// <param name="_marge_data_info_set"></param>
		/// <param name="dataflow"></param>
		/// <param name="node_list"></param>
		/// <param name="block"></param>
		public void analyze( Hashtable _marge_data_info_set, CDataFlowAnalysis dataflow, ArrayList node_list, IBlock block )
		{
			try
			{
				_init( _marge_data_info_set, dataflow, node_list );
				foreach( CJadaBasicBlock bb in node_list )
				{
					ArrayList data_has = bb.Data as ArrayList;
					if ( data_has == null ) continue;
					foreach( IData data in data_has )
					{
						ILocalInfo info = data.getLocalInfo() as ILocalInfo;
						// The hash code stands for the variable: the table lookups and the for
						// init and update comparisons all use it.
						int key = info.GetHashCode();
						if( _declaration_status_tbl.ContainsKey( key ) == true ) continue;
						_declaration_status_tbl.Add( key, _VisitSign );
						if ( info.isKind( ELocalInfoIndex.ORIGINAL ) ) continue;
						ArrayList defdata_array = _marge_data_info_set[ key ] as ArrayList;
						// A variable with no recorded definitions gets no declaration.
						if ( defdata_array.Count == 0 ) continue;
						ILocalInfo def_info = ( (CDataFlowChainInfo)defdata_array[ 0 ] ).getData().getLocalInfo() as ILocalInfo;
						CJadaBasicBlock block_bgn = _bb_has_data_array[ data.getDataID() ] as CJadaBasicBlock;
						IEnumerator enumerator = defdata_array.GetEnumerator();
						// Skips the first definition, so only the later ones move block_bgn.
						enumerator.MoveNext();
						while( enumerator.MoveNext() )
						{
							CDataFlowChainInfo def_chain_next = enumerator.Current as CDataFlowChainInfo;
							CJadaBasicBlock bb_next = _bb_has_data_array[ def_chain_next.getData().getDataID() ] as CJadaBasicBlock;
							// block_bgn climbs through Dominator.getParent() until
							// bb_next.Dominator.dominate accepts its number, so the block that
							// results satisfies every later definition.
							while ( bb_next.Dominator.dominate( block_bgn.getNum() ) == false )
							{
                                block_bgn = block_bgn.Dominator.getParent() as CJadaBasicBlock;
							}
						}

						// Walks from the inside outward; because block_exit_target is overwritten,
						// the outermost block whose exit node passes the check for any definition
						// wins.
						IBlock block_wk = block_bgn.ParentBlock;
						IBlock block_exit_target = null;
						while( block_wk != null )
						{
							CJadaBasicBlock exit_bb = block_wk.ExitNode as CJadaBasicBlock;
							if ( exit_bb != null )
							{
								// Reset lets every definition, the first included, be tested
								// against this exit node.
								enumerator.Reset();
								while( enumerator.MoveNext() )
								{
									CDataFlowChainInfo def_chain_next = enumerator.Current as CDataFlowChainInfo;
									CJadaBasicBlock bb_next = _bb_has_data_array[ def_chain_next.getData().getDataID() ] as CJadaBasicBlock;
									if ( bb_next.Dominator.dominate( exit_bb.getNum() ) == true )
									{
										block_exit_target = block_wk;
									}
								}
							}
							if ( block_wk.isBlockIdentifierOf( EBlockKind.FOR ) == true )
							{
								// A for block that is already the target needs no further check.
								if ( ( block_exit_target == null ) || ( block_exit_target.Equals( block_wk ) == false ) )
								{
									IForBlock for_block = (IForBlock)block_wk;
									bool is_init = false;
									ArrayList dt_array = for_block.InitBlock.Data;
									if ( dt_array != null )
									{
										foreach( IData dt in dt_array )
										{
											if ( dt.getLocalInfo().GetHashCode() == key )
											{
												is_init = true;
												break;
											}
										}
										if ( is_init == true )
										{
											// A variable defined in the initializer belongs to the
											// loop, so the walk jumps to the parent directly.
											block_wk = block_wk.ParentBlock;
											continue;
										}
									}
                                    dt_array = for_block.UpdateBlock.Data;
									if ( dt_array != null )
									{
										foreach( IData dt in dt_array )
										{
											if ( dt.getLocalInfo().GetHashCode() == key )
											{
												// A variable written in the update clause must
												// outlive each iteration, so the for block itself
												// becomes the target.
												block_exit_target = block_wk;
												break;
											}
										}
									}
								}
							}
							block_wk = block_wk.ParentBlock;
						}

						// With no enclosing target, the declaration stays on the
						// dominator-adjusted block_bgn.
						if ( block_exit_target != null )
						{
							block_exit_target.addLocalInfo( def_info );
						}
						else
						{
							block_bgn.addLocalInfo( def_info );
						}
					}
				}
			}
			catch( Exception  )
			{
				// Any exception ends the analysis silently; declarations added so far remain, and
				// finally still clears the work state.
				;
			}
			finally
			{
				_wk_clear();
			}
		}

        private void _init( Hashtable _marge_data_info_set, CDataFlowAnalysis dataflow, ArrayList node_list )
        {
			this._parent_block_stack.Clear();
			this._declaration_status_tbl.Clear();
			this._marge_data_info_set = _marge_data_info_set;
			// Sized one past the largest data ID so that IDs index it directly; when getMaxData()
			// returns 5, the array has six slots, 0 to 5.
			_bb_has_data_array = new CJadaBasicBlock[ dataflow.getMaxData() + 1 ];

			//データに対応するブロックを求める
			IEnumerator enumerator1 = node_list.GetEnumerator();
			if( enumerator1.MoveNext() == true )
			{
				do
				{
					ArrayList dt_array;
					CJadaBasicBlock bb = enumerator1.Current as CJadaBasicBlock;
					dt_array = bb.Data;
					if ( dt_array != null )
					{
						IEnumerator enumerator = dt_array.GetEnumerator();
						if( enumerator.MoveNext() == true )
						{
							do
							{
								IData data = enumerator.Current as IData;
								// A data ID found in several blocks keeps the last of them in
								// node_list order.
								_bb_has_data_array[ data.getDataID() ] = bb;
							}while( enumerator.MoveNext() == true );
						}
					}
				}while( enumerator1.MoveNext() == true );
			}
		}

		/// <summary>
		/// Drops the per-call state built by _init so that none of it carries into the next analyze
		/// call.
		/// </summary>
		private void _wk_clear()
		{
			_bb_has_data_array	= null;
			_parent_block_stack.Clear();
			_marge_data_info_set = null;
			_declaration_status_tbl.Clear();
		}
	}
}
