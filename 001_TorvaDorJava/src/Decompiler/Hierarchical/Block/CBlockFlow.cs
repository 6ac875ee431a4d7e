//
//	<startDate>2005/12/01</startDate>
//	<completionDate>2005/12/01</completionDate>
//
using System;
using System.Collections;
using TorvaDor.Java.Decompiler.Node;
using TorvaDor.Java.Decompiler.Node.Statement;

namespace TorvaDor.Java.Decompiler.Hierarchical.Block
{
    /// <summary>
    /// Models the nested control-flow structure built from basic blocks. A base block holds an
    /// ordered body list whose items are either basic blocks or further blocks, plus parent and
    /// next links. Each subclass adds the parts of one construct: if, switch and its cases, while,
    /// do-while, for, try with handlers and finally, synchronized, goto, or a plain block. Callers
    /// classify a block by passing a bit-coded id to isBlockIdentifierOf, and each subclass tests
    /// its own bits. HeaderNode gives the first basic block of a structure, either by descending
    /// into the first body item or from the construct's own header field. Several
    /// PreviousStatements getters return a copy of a header block's statements minus the
    /// construct's own statement, so changing the copy leaves the block untouched.
    /// </summary>
    public class CBlockFlow : TorvaDor.Node.CNode, IBlock
    {
		/// <summary>
		/// Each item is either a CJadaBasicBlock or an IBlock; HeaderNode relies on this when it
		/// inspects the first item.
		/// </summary>
		protected ArrayList                  _block_body;			//!  ブロックを構成するノードが保持されている.
		protected ArrayList					 _block_body_bits;		//!	ブロックの種類を保持しているビット列が格納されている.
		protected CJadaBasicBlock            _exit_node; 			//!  後続のノードが保持されている.
		protected IBlock                     _parent_block;			//!  親（包含関係）のブロック
		/// <summary>
		/// Backing field for LabelKey; nothing else in these classes reads it.
		/// </summary>
		protected object					 adg;
		protected IBlock                     _next_block;			//!  次（フロー）のブロック
		/// <summary>
		/// Stays null until the first addLocalInfo call creates it.
		/// </summary>
		protected ArrayList					 _local_info;			//!  停止したノードの情報

		public CBlockFlow(ArrayList body_list, CJadaBasicBlock exit_bb)
		{
			_block_body = body_list;
			_exit_node  = exit_bb;
			_parent_block = null;

			adg = null;
			_local_info = null;
		}

		public CBlockFlow(ArrayList body_list)
		{
			_block_body = body_list;
			_exit_node  = null;
			_parent_block = null;

			adg = null;
			_local_info = null;
		}

		public CBlockFlow( CJadaBasicBlock exit_node )
		{
			_block_body = null;
			_exit_node  = exit_node;
			_parent_block = null;

			adg = null;
			_local_info = null;
		}

		/// <summary>
		/// Every constructor leaves _next_block and _block_body_bits at null.
		/// </summary>
		public CBlockFlow()
		{
			_block_body = null;
			_exit_node  = null;
			_parent_block = null;

			adg = null;
			_local_info = null;
		}



		/*
         * Method: isBlockIdentifierOf
		 * @param id - ブロック間のグラフ構造を判別するためのコード
         * @return
         */
		public virtual bool isBlockIdentifierOf( int id )
		{
			// Default for plain blocks: no bit matches, so a bare CBlockFlow answers false for
			// every id.
			return false;
		}


		public virtual ArrayList BlockBody
		{
			set{ _block_body = value; }

			get{ return _block_body; }
		}


		public virtual ArrayList BlockBodyBits
		{
			set{_block_body_bits = value;}

			get{return _block_body_bits;}
		}


		/*
		 * ブロック集合が指定したブロックを含のか判定する
         * @param block 判定対象のブロック
         * @return
         */
		public virtual bool hasBlock( object block ){
			// Checks only direct members, so a block nested inside a child block is not found; a
			// null body yields false.
			ArrayList blocks = _block_body;
			if( blocks != null ){
				if( blocks.Contains( block ) )
					return true;
			}
			return false;

		}

		public virtual IBlock ParentBlock
		{
			set{_parent_block = value;}

			get{return _parent_block;}
		}


		public virtual IBlock NextBlock
		{
			set{_next_block = value;}

			get{return _next_block;}
		}

		public virtual CJadaBasicBlock HeaderNode
		{
			get{
				// Descends recursively. If the first item is itself a block, that block's
				// HeaderNode is used, so a body [ifBlock, bb7] whose if block starts at bb3 yields
				// bb3. An empty or null body gives null. A first item that is neither a basic
				// block nor an IBlock makes the `as` cast null, and the call then throws.
				if( _block_body != null && _block_body.Count != 0 ){
					if( _block_body[0] is CJadaBasicBlock ){
						return (CJadaBasicBlock)_block_body[0];
					} else {
						return (_block_body[0] as IBlock).HeaderNode;
					}
				}
				return null;
			}
		}

		public virtual CJadaBasicBlock ExitNode
		{
			set{_exit_node = value;}

			get{
				// The getter derives the exit from the next block's header instead of reading the
				// stored exit node; with no next block it returns null.
				IBlock node = _next_block;
				if( node != null ){
					return node.HeaderNode;
				} ;
				return null;
			}
		}

		public virtual object LabelKey
		{
			set{adg  = value;}

			get{return adg;}
		}

		// 局所情報1-3
        public virtual ArrayList LocalInfoList
		{
			get{return _local_info;}
		}

		public virtual void addLocalInfo( object obj )
		{
			// Created lazily, so LocalInfoList stays null for a block that never received any
			// info.
			if( _local_info == null ){
				_local_info = new ArrayList();
			}
			_local_info.Add( obj );
		}
    }



	// ********
	public class CAnonymousBlockFlow : CBlockFlow
	{
		public CAnonymousBlockFlow()
		{
		}

		/*
         * Method: isBlockIdentifierOf
		 * @param id - ブロック間のグラフ構造を判別するためのコード
         * @return
         */
		public override bool isBlockIdentifierOf( int id )
		{
			// Tests bit 1 (value 2): ids 2 and 6 match, id 4 does not.
			return ( (id >> 1 ) & 1 ) != 0;
		}

	}



	// ********
	public class CGotoBlockFlow : CBlockFlow, IGotoBlock
	{
			/// <summary>
			/// The statement this goto block stands for; GotoLabelKey reads its label key.
			/// </summary>
			protected CGotoStatement _goto_stmt;
			protected CJadaBasicBlock  _goto_bb;

            public CGotoBlockFlow(CGotoStatement goto_stmt, CJadaBasicBlock goto_bb )
			{
				_goto_stmt = goto_stmt;
				_goto_bb = goto_bb;
			}

			/*
         * Method: isBlockIdentifierOf
		 * @param id - ブロック間のグラフ構造を判別するためのコード
         * @return
         */
			public override bool isBlockIdentifierOf( int id )
			{
				// Tests bit 11 (value 2048).
				return ( ( id >> 11 ) & 1 ) != 0;
			}


			public override CJadaBasicBlock HeaderNode
			{
				// The header is the goto target block, not the first body item.
				get{return _goto_bb;}
			}

			public virtual IStatement GotoStatement
			{
					// The `as` cast turns any statement that is not a CGotoStatement into null.
					set{ _goto_stmt = value as CGotoStatement; }
					get{ return _goto_stmt; }
			}

			public virtual object GotoLabelKey
			{
				get{
					CGotoStatement goto_stmt = _goto_stmt;
					// Null when no goto statement has been set.
					return goto_stmt != null ? goto_stmt.getLabelKey() : null;
				}
			}
	}


	// ********

	/*
	 * class: CIfBlockFlow
	 * 概要  : IfThenElse構文に対応したブロック構造を生成するクラス.
	 */
	public class CIfBlockFlow : CBlockFlow,  IIfThenElseBlock
	{
		/// <summary>
		/// Its last statement is the condition; any earlier statements run before it.
		/// </summary>
		private CJadaBasicBlock _bb;	// If文の開始ノード(Condition) *
		private IBlock _then_blockflow;	// Then-Part部分のブロック構造
		private IBlock _else_blockflow;	// Else-Part部分のブロック構造


		public CIfBlockFlow( CJadaBasicBlock bb, IBlock then_blockflow, IBlock else_blockflow, CJadaBasicBlock exit_node ):
			base( exit_node )
		{
			_bb = bb;
			_then_blockflow = then_blockflow;
			_else_blockflow = else_blockflow;
		}


		public CIfBlockFlow()
		{
			_bb = null;
			_then_blockflow = _else_blockflow = null;
		}



		public virtual IBlock ThenBlock
		{
			set{ _then_blockflow = value; }
			get{ return _then_blockflow; }
		}
		
		public virtual IBlock ElseBlock
		{
			set{ _else_blockflow = value; }
			get{ return _else_blockflow; }
		}
		
		public virtual IStatement ConditionStatement
		{
			// Throws when _bb is null, and yields null when the last statement is not an
			// IStatement.
			get{ return _bb.getLastStatement() as IStatement;}
		}
		
		public virtual ArrayList PreviousStatements
		{
			get{
				// Copies the condition block's statements and drops the last one, the condition
				// itself, so [a, b, cond] gives [a, b]. Requires _bb to be set and to hold at
				// least one statement, or RemoveAt fails.
				ArrayList stmts = new ArrayList(_bb.Statements);
				stmts.RemoveAt(stmts.Count-1);
				return stmts;
			}
		}


		/*
         * Method: isBlockIdentifierOf
		 * @param id - ブロック間のグラフ構造を判別するためのコード
         * @return
         */
		public override bool isBlockIdentifierOf( int id )
		{
			// Tests bit 3 (value 8).
			return ( (id >> 3) & 1 ) != 0;
		}


		public override CJadaBasicBlock HeaderNode
		{
			get { return _bb; }
		}

		public CJadaBasicBlock ConditionBlock
		{
			set{ _bb = value; }
		}
	}




	// ********
	public class CCaseBlockFlow : CBlockFlow, ICaseBlock
	{

		// 固有情報
		private object _label_key;              // javaネイティブのラベルキー.
        private object _case_key;               // 対応するcase文のラベルキー.
		/// <summary>
		/// Only read back through getGotoMakeFlag.
		/// </summary>
		private bool _make_goto_stmt;	// BreakStmt作成のための情報.
        private CJadaBasicBlock _next_case_header_node; // 次の文の先頭ノード.

		public CCaseBlockFlow(ArrayList body_list,  object label_key, object case_key,
			CJadaBasicBlock next_case_header_node, bool make_goto_flag):
			base( body_list )
        {
            _label_key = label_key;
			_case_key = case_key;
			_make_goto_stmt = make_goto_flag;
			_next_case_header_node = next_case_header_node;
			// The next case's header node is also stored as the flow successor. When it is not
			// null it must implement IBlock, or the cast throws; ExitNode then returns that
			// object's HeaderNode.
			base.NextBlock = (IBlock)next_case_header_node;
		}



		// getter
		public virtual object CaseLabelKey
		{
			get{return _label_key;}
		}

		public virtual object CaseValueKey
		{
			get{return _case_key;}
		}

		public virtual CJadaBasicBlock NextCaseHeaderNode
		{
			set{_next_case_header_node  = value;}
			get{ return _next_case_header_node; }
		}

		// クラスに非公開情報取得メソッド
		public bool getGotoMakeFlag()
		{
			return _make_goto_stmt;
		}
	}


	/*
	 * class: CSwitchBlockFlow
	 * 概要  : Switch構文に対応したブロック構造を生成するクラス.
	 */
	public class CSwitchBlockFlow : CBlockFlow, ISwitchBlock
	{
		// 固有情報
		private CJadaBasicBlock _bb;	    // Switch構文の開始ノード
		/// <summary>
		/// Case and default blocks, kept in the order given to the constructor or setter.
		/// </summary>
		private ArrayList _case_list;       // Switch構文の持つ複数のCase,Default文


		public CSwitchBlockFlow( CJadaBasicBlock bb, ArrayList case_list, CJadaBasicBlock exit_node ):
		  base( exit_node )
		{ 
			_bb = bb;
			_case_list = case_list;
		}

		public CSwitchBlockFlow()
		{
			_bb = null;
			_case_list = null;
		}
		

		public virtual ArrayList CaseBlocks
		{
			set{ _case_list = value; }
			get{ return _case_list; }
		}

		public virtual IStatement SwitchStatement
		{
			// Null when there is no header block, or when its last statement is not a
			// CSwitchStatement.
			get{ return _bb != null ? _bb.getLastStatement() as CSwitchStatement: null; }
		}

		public virtual ArrayList PreviousStatements
		{
			get{
				ArrayList stmts = new ArrayList();
				CJadaBasicBlock bb = _bb;
				if( bb != null ){
					// Drops the last statement, the switch itself. With no header, the empty list
					// created above is returned; a header with no statements makes RemoveAt(-1)
					// throw.
					stmts = new ArrayList( bb.Statements );
					stmts.RemoveAt(stmts.Count-1);
				}
				return stmts;
			}
		}



		/*
         * Method: isBlockIdentifierOf
		 * @param id - ブロック間のグラフ構造を判別するためのコード
         * @return
         */
		public override bool isBlockIdentifierOf( int id )
		{
			// Tests bit 2 (value 4).
			return ( (id >> 2 ) & 1 ) != 0;
		}

		public override CJadaBasicBlock HeaderNode
		{
			get{ return _bb;}
		}

		public CJadaBasicBlock SwitchBlock
		{
			set{ _bb = value; }
		}

	}






	// ********

	/*
	 * CWhileBlockFlow *
	 * 概要  : While構文に対応したブロック構造を生成するクラス.
	 */
	public class CWhileBlockFlow : CBlockFlow, IWhileBlock
	{
		private CJadaBasicBlock _bb;                // While構文の開始ノード
		/// <summary>
		/// Both argument constructors seed the list with one entry and addBackEdgeNode appends
		/// more, so getBackEdgeCount is at least 1 after either of them.
		/// </summary>
		private ArrayList _backedge_bb_list;        // _bb(開始ノード)に対するBackedgeノードのリスト


		public CWhileBlockFlow( ArrayList body_list, CJadaBasicBlock exit_bb, CJadaBasicBlock condition_bb, CJadaBasicBlock backedge_bb ):
			base( body_list, exit_bb )
        {	
			// 固有情報の設定
			_bb = condition_bb;
			_backedge_bb_list = new ArrayList();
			_backedge_bb_list.Add( backedge_bb );
		}

		public CWhileBlockFlow( CJadaBasicBlock condition_bb, CJadaBasicBlock backedge_bb, CJadaBasicBlock exit_bb ):
			base( exit_bb )
		{	
			// 固有情報の設定
			_bb = condition_bb;
			_backedge_bb_list = new ArrayList();
			_backedge_bb_list.Add( backedge_bb );
		}

		// headerブロックのコピーが必要になるケースがある
		public CWhileBlockFlow( CWhileBlockFlow set_info ):
			base( set_info.ExitNode )
		{
			_bb = set_info._bb;
			_backedge_bb_list = set_info.Backedges;
		}

		public CWhileBlockFlow()
		{
			_bb = null;
			// Starts empty so that addBackEdgeNode works without a constructor argument.
			_backedge_bb_list = new ArrayList();
		}

		//*** Hierarchical関連 ***
		// While文の条件式
		public virtual IStatement ConditionStatement
		{
			get{ return _bb != null ? _bb.getLastStatement() as IStatement: null; }
		}
		
		public virtual ArrayList PreviousStatements
		{
			get{
				ArrayList stmts = new ArrayList();
				CJadaBasicBlock bb = _bb;
				// Returns statements only when the header is marked as an if-kind basic block;
				// otherwise the result is an empty list.
				if( bb != null && bb.isIdentifierOf( (int)CBasicBlockIdentifier.BitKinds.eIf ) ){
					stmts = new ArrayList( _bb.Statements );
					stmts.RemoveAt(stmts.Count-1);
				}
				return stmts;
			}
		}

		//  Backedge情報の取得
		public virtual ArrayList Backedges
		{
			get{return _backedge_bb_list;}
		}




		/*
         * Method: isBlockIdentifierOf
		 * @param id - ブロック間のグラフ構造を判別するためのコード
         * @return
         */
		public override bool isBlockIdentifierOf( int id )
		{
			// Bit 4 (value 16) matches unconditionally. Bits 5 and 6 (values 32 and 64) depend on
			// whether a header exists: id 64 matches only with a condition block and id 32 only
			// without one. For example, id 96 with _bb set tests bit 6 and returns true.
			if( ( id & 16 ) != 0 ) //while, dowhile, forに共通

				return true;
			else if( ( id & 96 ) != 0 ) {

				if( _bb != null ) { // headerを持つ場合
					return ( ( id >> 6 ) & 1 ) != 0;
				} else { // headerを持た無い場合
				    return ( ( id >> 5 ) & 1 ) != 0;
				}
			}
			return false;
		}

		//****
		public override CJadaBasicBlock HeaderNode
		{
			get{
				// Without a condition block, the header falls back to the first body item.
				return _bb != null ? _bb : base.HeaderNode;
			}
		}
		
		public CJadaBasicBlock ConditionBlock
		{
			set{_bb = value;}
			get{return _bb;}
		}


		public void addBackEdgeNode( CJadaBasicBlock backedge )
		{
			_backedge_bb_list.Add(backedge);
		}



		public int getBackEdgeCount()
		{
			return _backedge_bb_list.Count;
		}
	}



	public class CDoWhileBlockFlow : CBlockFlow, IDoWhileBlock
	{
		// 固有の情報
		public CJadaBasicBlock _no_body_bb;
		private CJadaBasicBlock _bb;


		public CDoWhileBlockFlow( ArrayList body_list, CJadaBasicBlock exit_bb , CJadaBasicBlock condition_bb ):
			base( body_list, exit_bb )
		{
			// 固有情報の設定
			_bb = condition_bb;
			_no_body_bb = exit_bb;
		}

		public CDoWhileBlockFlow( CJadaBasicBlock condition_bb ,CJadaBasicBlock exit_bb ):
			base( exit_bb )
		{
			// 固有情報の設定
			_bb = condition_bb;
			_no_body_bb = exit_bb;
		}

		
		public CDoWhileBlockFlow()
		{
			_bb = null;
		}

		public virtual CJadaBasicBlock ConditionBlock
		{
			set{_bb = value;}
			get{return _bb;}
		}

		// do-while文の条件式
		public virtual IStatement ConditionStatement
		{
			// Null when there is no condition block, or when its last statement is not a
			// CConditionStatement.
			get{ return _bb != null ? _bb.getLastStatement() as CConditionStatement: null; }
		}
		
		public virtual ArrayList PreviousStatements
		{
			get{
				ArrayList stmts = new ArrayList();
				CJadaBasicBlock bb = _bb;
				if( bb != null ){
					stmts = new ArrayList( bb.Statements );
					// Drops the trailing condition statement; a header with no statements makes
					// this throw.
					stmts.RemoveAt( stmts.Count - 1 );
				}
				return stmts;
			}
		}


		/*
         * Method: isBlockIdentifierOf
		 * @param id - ブロック間のグラフ構造を判別するためのコード
         * @return
         */
		public override bool isBlockIdentifierOf( int id )
		{
			// 144 is 16 + 128, so bit 4 (shared with while and for) or bit 7 matches; id 128
			// matches only here.
			int and = id & 144;
			return and != 0;
		}


		public override CJadaBasicBlock HeaderNode
		{
			get{
				// The condition block is the header only when the body is empty. Otherwise the
				// first body item's header is used, because the body runs before the condition.
				if( _bb != null && ( _block_body == null || _block_body.Count == 0 ) ) {
					return _bb;
				} else {
					return base.HeaderNode;
				}
			}
		}
	}



	public class CForBlockFlow : CBlockFlow, IForBlock
	{
		// For文のループ部分を構成するためのブロック
		private IStatement _init_stmt; // Initステートメント
		private CJadaBasicBlock _init_bb; // Initステートメントを含むブロック
		private CJadaBasicBlock _condition_bb; // 終了条件ステートメントを含むブロック
		private CJadaBasicBlock _update_bb;  // Forループの最後のブロック
		private ArrayList _update_stmts; // Forループの最後のブロックに含まれるステートメント
		private CJadaBasicBlock _backedge_bb; // Forループの1周後に実行されるブロック


		public CForBlockFlow()
		{}
		
		// For文の構成ブロック
		public virtual CJadaBasicBlock ConditionBlock
		{
			set{_condition_bb = value;}
			get{return _condition_bb;}
		}

		public virtual CJadaBasicBlock InitBlock
		{
			set{_init_bb = value;}
			get{return _init_bb;}
		}

		public virtual CJadaBasicBlock UpdateBlock
		{
			set{_update_bb = value;}
			get{return _backedge_bb;}
		}

		// For文の構成要素
		public virtual IStatement InitStatement
		{
			set{ _init_stmt = value; }
			get{ return _init_stmt; }
		}

		public virtual ArrayList UpdateStatements
		{
			set{ _update_stmts = value; }
			get{ return _update_stmts; }
		}

		// for文の条件式
		public virtual IStatement ConditionStatement
		{
			// Null when there is no condition block, or when its last statement is not a
			// CConditionStatement.
			get{ return _condition_bb != null ? _condition_bb.getLastStatement() as CConditionStatement : null; }
		}
		
		public virtual ArrayList PreviousStatements
		{
			get{
				bool loop_flag = true;
				// Copies the init block's statements and removes every entry equal to the init
				// statement. The index steps back after each removal so that the element shifted
				// into that slot is checked too. Requires _init_bb to be set.
				ArrayList prev_list = new ArrayList( _init_bb.Statements ); // init_bbのステートメントリストのコピー
				for( int i = 0; i < prev_list.Count; i++ ){
					if( prev_list[i].Equals(_init_stmt) == loop_flag ){
						prev_list.RemoveAt( i );
						i -= 1;
					}
				}
				return prev_list;
			}
		}

		public override bool isBlockIdentifierOf( int id )
		{
			// 272 is 16 + 256, so bit 4 or bit 8 matches.
			return ( ( id & 272 ) != 0 ) ? true : false;
		}
		
		public override CJadaBasicBlock HeaderNode
		{
			// The init block is the header, so a for block without InitBlock set has a null
			// header.
			get{ return _init_bb; }
		}

		public CJadaBasicBlock BackedgeBlock
		{
			set{ _backedge_bb = value; }
			get{ return _backedge_bb; }
		}
	}



	// ********
	/*
	 * class: CFinallyBlockFlow
	 * 概要  : Finally構文に対応したブロック構造を生成するクラス.
	 */
	public class CFinallyBlockFlow : CBlockFlow, IFinallyBlock
	{

		/// <summary>
		/// getDefaultHandlerBlock reads only the first entry.
		/// </summary>
		private ArrayList _default_handler_list;

		public CFinallyBlockFlow( ArrayList body_list , CBlockFlow default_handler_block):
			base( body_list )
		{
			_default_handler_list = new ArrayList();
			_default_handler_list.Add( default_handler_block );
		}

		public CFinallyBlockFlow( ArrayList body_list ):
			base( body_list )
		{
			_default_handler_list = new ArrayList();
		}

		public CFinallyBlockFlow()
		{
			_default_handler_list = new ArrayList();
		}

		public virtual ArrayList DefaultHandlerBlocks
		{
			get{return _default_handler_list;}
		}


		public virtual IBlock getDefaultHandlerBlock()
		{
			// On an empty list, index 0 throws and the catch turns that into a null result.
			try{ return (IBlock)_default_handler_list[0]; }
			catch(ArgumentOutOfRangeException) {}
			return null;
		}


		public void addDefaultHandlerBlock( CBlockFlow default_handler_block )
		{
			_default_handler_list.Add( default_handler_block );
		}
	}



	// ********
	public class CHandlerBlockFlow : CBlockFlow, IHandlerBlock
	{
			private CJadaBasicBlock _handler_top_bb; // Handlerブロック内の先頭CBasicBlock

		public CHandlerBlockFlow( ArrayList body_list, CJadaBasicBlock handler_top_bb):
			base( body_list )
		{
			_handler_top_bb = handler_top_bb;
		}

		public CHandlerBlockFlow()
		{}

		// Catch文の取得
		public virtual IStatement CatchStatement
		{
			get{
				try{
					CJadaBasicBlock bb = _handler_top_bb;			// handler全体のコードブロック
					if( bb != null ) {
						// The explicit cast throws InvalidCastException when the first statement
						// is not a catch statement; the handler below logs the block and returns
						// null.
						CCatchStatement catch_stmt = (CCatchStatement)_handler_top_bb.getTopStatement() as CCatchStatement; // bb内のcatchStmt
						_handler_top_bb.Statements.RemoveAt( 0 );
						return catch_stmt;
					}
				} catch( InvalidCastException err) {
					CMethodDebugger.WriteLine( err );
					CMethodDebugger.WriteLine( _handler_top_bb );
					CMethodDebugger.WriteLine( _handler_top_bb.getTopStatement() as CStatement );
				}
				return null;
			}
		}
		
		// handler文の前の情報(catch文を除く)を取得する
		public virtual ArrayList PreviousStatements
		{
			get{
				CJadaBasicBlock bb = _handler_top_bb;
				if( bb != null ) {
					ArrayList stmts = new ArrayList( bb.Statements );
					// Copies the statements minus the first one, the catch. Returns null, not an
					// empty list, when no handler block is set; a handler block with no statements
					// makes RemoveAt throw.
					stmts.RemoveAt(0);
					return stmts;
				}
				return null;
			}
		}
		
		public CJadaBasicBlock HandlerBlock
		{
			set { _handler_top_bb = value; }
			get { return _handler_top_bb; }
		}

	}


	/*
	 * class: CExceptionBlockFlow
	 * 概要  : 例外構文に対応したブロック構造を生成するクラス.
	 */
	public class CExceptionBlockFlow : CBlockFlow, IExceptionBlock
	{
		public CJadaBasicBlock _exit_bb_test;
		public ArrayList _code_exceptions_ts; // tryブロックの範囲を指定する

		// 固有情報
		protected int _start_pc;					//! Try Startアドレス *
		/// <summary>
		/// Written by setRange and compared by checkRangeEqual.
		/// </summary>
		protected int _end_pc;						//! Try Endアドレス *
		protected CBlockFlow _try_block;					//! Try Start - Endのブロック *
		protected CFinallyBlockFlow _finally_block;				//! Tryブロック脱出時に実行されるブロック *
		protected ArrayList _handler_list;           //! 例外時に実行されるブロック(複数) *
		
		protected object _exit_label_key;


		public CExceptionBlockFlow( CBlockFlow try_block, CFinallyBlockFlow finally_block, ArrayList handler_list, CJadaBasicBlock exit_node ): 
			base( exit_node )
		{
			_try_block = try_block;
			_finally_block = finally_block;
			_handler_list = handler_list;
		}


		// 上位の例外ブロックのオブジェクトからの上書きに使う
		public CExceptionBlockFlow( CExceptionBlockFlow org )
		{
			// Copies references only, so the try, finally and handler objects are shared with org.
			// The exit node, range and exit label key are not copied.
			_try_block = org._try_block;                    // 実体はいじらず参照のみ
			_finally_block = org._finally_block;
			_handler_list= org._handler_list;
		}

		public CExceptionBlockFlow()
		{
			// Starts empty so that addHandlerBlock works; the argument constructors store the
			// caller's list as given.
			_handler_list = new ArrayList();
		}


		public virtual IBlock TryBlock
		{
			// The cast throws InvalidCastException unless the value is a CBlockFlow; the
			// FinallyBlock setter likewise requires a CFinallyBlockFlow.
			set{_try_block = (CBlockFlow)value;}
			get{return _try_block;}
		}

		public virtual IBlock FinallyBlock
		{
			set{_finally_block = (CFinallyBlockFlow)value;}
			get{return _finally_block;}
		}

		public virtual ArrayList HandlerBlocks
		{
			set{_handler_list = (ArrayList)value;}
			get{return _handler_list;}
		}




		/*
         * Method: isBlockIdentifierOf
		 * @param id - ブロック間のグラフ構造を判別するためのコード
         * @return
         */
		public override bool isBlockIdentifierOf( int id )
		{
			// Tests bit 9 (value 512). The synchronized subclass replaces this test with bit 10,
			// so a synchronized block answers false for 512.
			return ( (id >> 9) & 1 ) != 0;
		}

		public override CJadaBasicBlock HeaderNode
		{
			// Throws when no try block has been set.
			get{ return _try_block.HeaderNode; }
		}



		public void setRange( int start_pc, int end_pc )
		{
			_start_pc = start_pc;
			_end_pc = end_pc;
		}


		public void setExitLabelKey( object exit_label_key )
		{
			_exit_label_key = exit_label_key;
		}



		public void addHandlerBlock( CHandlerBlockFlow handler_block )
		{
			_handler_list.Add( handler_block );
		}


		public int getStartPc()
		{
			return _start_pc;
		}


		public int getEndPc()
		{
			return _end_pc;
		}


		public bool checkRangeEqual( int start_pc, int end_pc )
		{
			// True only when both bounds match exactly.
			if( _start_pc == start_pc && _end_pc == end_pc ){
				return true;
			} else {
				return false;
			}
		}


		public bool hasFinallyBlock()
		{
			return (_finally_block != null) ? true: false;
		}
	}



	// ********
	public class CSynchronizedBlockFlow : CExceptionBlockFlow, ISynchronizedBlock
	{
		// 固有情報
		private CJadaBasicBlock _bb;


		public CSynchronizedBlockFlow( CExceptionBlockFlow parent ):
			base( parent )
		{
			// null を代入.
			_bb = null;
		}

		public CSynchronizedBlockFlow()
		{
			_bb = null;
		}


		/*
         * Method: isBlockIdentifierOf
		 * @param id - ブロック間のグラフ構造を判別するためのコード
         * @return
         */
		public override bool isBlockIdentifierOf( int id )
		{
			// Tests bit 10 (value 1024).
			return ( (id >> 10) & 1 ) != 0;
		}


		public override ArrayList BlockBody
		{
			// The body comes from the try block, which must be set.
			get{ return _try_block.BlockBody; }
		}

		public override CJadaBasicBlock HeaderNode
		{
			// Null until SynchronizedBasicBlock is assigned.
			get{ return _bb; }
		}


		public virtual ArrayList PreviousStatements
		{
			get{
				ArrayList stmts = new ArrayList();
				CJadaBasicBlock bb = _bb;
				if( bb != null ) {
					stmts = new ArrayList( bb.Statements );
					// Drops the last statement, the one SynchronizedStatement returns.
					stmts.RemoveAt( stmts.Count - 1 );
				}
				return stmts;
			}
		}

		public virtual IStatement SynchronizedStatement
		{
			get{
				CJadaBasicBlock bb = _bb;
				if( bb != null ) {
					ArrayList stmts = bb.Statements;
					if( stmts != null ){
						int num = stmts.Count;
						if( num > 0 ){
							// Returns the last statement, or null when it is not a
							// CSynchronizedStatement.
							return stmts[num-1] as CSynchronizedStatement;
						}
					}
				}
				return null;
			}
		}

		public CJadaBasicBlock SynchronizedBasicBlock
		{
			set{ _bb = value; }
		}
	}
}
