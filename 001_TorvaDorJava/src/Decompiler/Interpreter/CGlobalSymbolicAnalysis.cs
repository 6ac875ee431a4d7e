/*
 * Rebuilds statements and expressions for one Java method by running a symbolic pass over its
 * basic-block graph. executeSymbolic creates one CLocalSymbolicAnalysis per block in a per-block
 * array, cuts off blocks with no dominator parent as unused code, and then walks the blocks in
 * depth-first order. That walk repairs blocks whose operand stack runs short by taking values, or
 * a new dummy local, from predecessors. It also merges neighbouring condition blocks into compound
 * && or || conditions and triminal expressions, re-analysing dominator parents after each merge.
 * All per-block state lives in that array: a merge nulls the absorbed block's slot, and the whole
 * array is released when the call ends.
 */
using System;
using System.Collections;

using TorvaDor.Java.Decompiler.ClassFile;
using TorvaDor.Java.Decompiler.Node;
using TorvaDor.Java.Decompiler.Node.Expression;
using TorvaDor.Java.Decompiler.Node.Statement;
using TorvaDor.Java.Decompiler.Type;
using TorvaDor.Java.Decompiler.ClassFile.Attribute;
using TorvaDor.Control.Flow;
using TorvaDor.Control.Flow.Node;
using TorvaDor.Control.Flow.Data;


namespace TorvaDor.Java.Decompiler.Interpreter {
/**
 * <PRE> CGlobalSymbolicAnalysis </PRE>
 */
public sealed class CGlobalSymbolicAnalysis {

  /// <summary>
  /// Block identifier masks, tested with isIdentifierOf or a bitwise and against getIdentifier.
  /// This class adds MARGED, CONDITION, UNUSED_EDGE and IMMIDIATE_VARIABLE to blocks itself, so the
  /// values must agree with the code that sets the other marks.
  /// </summary>
  private const int   PASSED_EDGE         = 16;
  private const int   IMMIDIATE_VARIABLE  = 32;
  private const int   CONDITION           = 64;
  /// <summary>
  /// Removed by hand from a block once its trailing goto has been folded into another statement, so
  /// later passes stop treating the block as a bare jump.
  /// </summary>
  private const int   GOTO_ONLY           = 128;
  private const int   SWITCH              = 2048;
  private const int   BRANCH_TAIL         = 36288;
  /// <summary>
  /// Added to a block absorbed by _marge; the dominator climb and the node walk use it to skip
  /// blocks that no longer stand on their own.
  /// </summary>
  private const int   MARGED              = 1048576;
  private const int   NOT_MERGE_TRIMINAL  = 1056820;
  private const int   FINAL               = 2097152;
  private const int   COLLECT_STOP        = 2195528;
  private const int   TRYMASK             = 4292620;
  private const int   GOTO_ONLY_SKIP      = 5341212;
  private const int   CLOSED_EDGE         = 8388608;
  private const int   UNUSED_EDGE         = 9437184;
  private const int   FINALLY_START       = 11534336;
  private const int   RET_ADDRESS_BLOCK   = 33554432;

  /// <summary>
  /// Masks for statements, expressions and types rather than blocks, plus a status for folded goto
  /// statements, a code kind byte and the slot value given to a new dummy local.
  /// </summary>
  private const int   GOTO_STATEMENT      = 4194324;
  private const int   CONDITION_STATEMENT = 8388618;
  private const int   OPTIMIZE_STATUS     = 2;
  /// <summary>
  /// Written into the kind byte of the last code of a goto-only block just before that block
  /// absorbs its successor.
  /// </summary>
  private const int   GOTO_PTN_KIND       = 2;
  private const int   PRIMITIVE_TYPE      = 2;
  private const int   VARIABLE_EXPRESSION = 1048597;
  private const int   LSTACK              = 512;

  /// <summary>
  /// Taken from the code attribute in _init and released in executeSymbolic's finally block, so
  /// they are only set while that call runs.
  /// </summary>
  private CJadaConstantPool                 _constantpool;
  private CTableManager                     _table_set;

  /// <summary>
  /// Supplies both block orders: Routes drives the setup loop and AllPath drives the global walk.
  /// </summary>
  private CDeepFirstSearch                  _dfs = null;
  /// <summary>
  /// Holds one CUnusedStatement per unreachable route found. It is created on first use, never
  /// reset, and returned as it stands by getUnUsedStatement, so it accumulates over repeated
  /// executeSymbolic calls on one instance.
  /// </summary>
  private ArrayList                         _unused_stmts = null;
  /// <summary>
  /// Indexed by block number. A slot is null for a block that was absorbed by a merge, found
  /// unreachable, or never visited by the setup loop.
  /// </summary>
  private CLocalSymbolicAnalysis[]          _st_matched_bb_array = null;
  /// <summary>
  /// Becomes true when any merge happens or any unreachable block is cut off, and is reset only by
  /// _init. Callers read it through Change.
  /// </summary>
  private bool                               _change       = false;
  private bool                               _save_code = false;
  
  /// <summary>
  /// Must be assigned by the caller before a lack-of-stack repair creates a dummy local, because
  /// that path registers defs and uses here.
  /// </summary>
  public CDataFlowAnalysis                  _dataflow;
  /// <summary>
  /// Also needed before dummy locals are created. It is probed with candidate table indices when a
  /// new local's index is chosen, and it maps each dummy local's hash code to the list of its def
  /// and use data flow entries.
  /// </summary>
  public Hashtable                          _local_index_set_chains = null;
  /// <summary>
  /// Visit stamp for the predecessor search; a predecessor whose accept value equals it has already
  /// been seen in the current search.
  /// </summary>
  public object                     _remain_visit = null;
  /// <summary>
  /// Source of fresh stamps. It is incremented for each search, so each search compares against a
  /// value no earlier search in this instance used.
  /// </summary>
  public int                                _remain_visit_num = 20;
    
  /// <summary>
  /// Write-only; it affects only analyses created by the next executeSymbolic call.
  /// </summary>
  public     bool      SaveCodeFlag{
    set{
      _save_code = value;
    }
  }

  
  /*--------------------------------------------------*/
  /* <PRE> _init </PRE> */
  /*--------------------------------------------------*/
  private void _init(CJadaCodeAttribute code_attr,CDeepFirstSearch dfs){

    // Clears the flag so Change reports only what this run altered.
    _change       = false;

    _dfs          = dfs;
    // One slot more than the highest node number, so every block number indexes the array
    // directly.
    _st_matched_bb_array
    = new CLocalSymbolicAnalysis[dfs.getMaxNode() + 1];

    _table_set    = code_attr.Tables;
    // The 'as' cast leaves the field null if the pool is not a CJadaConstantPool.
    _constantpool = code_attr.ConstantPool as CJadaConstantPool;

  }
  /*--------------------------------------------------*/
  private void _wk_clear(){

    _dfs               = null;
    _st_matched_bb_array   = null;
    _table_set    = null;
    _constantpool = null;
  }
  /*--------------------------------------------------*/
  /* <PRE> _excuteGlobalSymbolic </PRE> */
  /*--------------------------------------------------*/
  private bool _excuteGlobalSymbolic(){

    CJadaBasicBlock   bb;

    // Walks every block in AllPath order. A block may be handled again when its stack still runs
    // short, because the index is stepped back.
    ArrayList         allpath = _dfs.AllPath;
    int               i;
    int               i_max = allpath.Count;

    for ( i = 0 ; i < i_max ; i ++ ){
      bb = allpath[i] as CJadaBasicBlock;
      // Blocks that start a finally region are left untouched by this pass.
      if ( bb.isIdentifierOf(FINALLY_START) == true ){
        continue;
      }

      CLocalSymbolicAnalysis ls
      = _st_matched_bb_array[bb.getNum()];

      // Result 2, marked below as a lack of stack, is repaired first, starting from the deepest
      // missing position 0; any failure inside the repair is reported as error 5002 for this
      // block.
      if ( ls.getResult() == 2 ){
        /*-------------------------*/
        /* lack of stack           */
        /*-------------------------*/
        try{
          _analyzeLackOfStack(bb,0);
        }catch(Exception){
          throw new CGlobalSymbolicException(5002,bb);
        }
      }
      // Folding goto-only successors into this condition changes its shape, so the dominator
      // parent gets a chance to combine with it before the block itself is analysed.
      if ( _collectGotoOnlyBlock(bb) == true ){
        _analyzeParentBlock(bb);
      }
      _analyzeNode(bb);
      // A block still short of stack is revisited by stepping the index back. The loop ends only
      // when the repair succeeds or throws.
      if ( ls.getResult() == 2 ){
        i --;
      } else if ( bb.isIdentifierOf(MARGED) == false
           && bb.isIdentifierOf(CONDITION) == true ){
        /*-------------------------*/
        /* triminal or condition   */
        /*-------------------------*/
        if ( (bb.getLastStatement() as CConditionStatement) == null ){
          // A condition block that survived unmerged must still end in a condition statement, and
          // a switch block in a switch statement, otherwise the graph and statements disagree
          // (error 5006).
          throw new CGlobalSymbolicException(5006,bb);  
        }
        if ( bb.isIdentifierOf(SWITCH) == true 
             && (bb.getLastStatement() as CSwitchStatement)
             == null ){
          throw new CGlobalSymbolicException(5006,bb);
        }
      }
    }

    // Always true; every failure leaves this method as a CGlobalSymbolicException.
    return true;
  }
  /*------------------------------------------------------------*/
  /* <PRE> _marge </PRE> */
  /*------------------------------------------------------------*/
  private void _marge(CJadaBasicBlock marged_bb,CJadaBasicBlock marge_bb){

    CLocalSymbolicAnalysis  ls1;
    CLocalSymbolicAnalysis  ls2;
    
    // Absorbs marge_bb into marged_bb. The graph blocks are merged first, then the absorbed
    // analysis is folded into the surviving one, then the absorbed block is flagged and its slot
    // nulled. Callers move any statements they want to keep before calling.
    CLocalSymbolicAnalysis[]  arr = _st_matched_bb_array;
    int                                  m_num 
    = marged_bb.getNum();
    int                                  m_num1 
    = marge_bb.getNum(); 

    ls1 = arr[m_num];
    ls2 = arr[m_num1];

    marged_bb.marge(marge_bb);
    // The absorbed block's statements are cleared before ls1.marge runs, so none of them are
    // carried into the surviving analysis.
    ls2.Statements.Clear();
    ls1.marge(ls2);
    marge_bb.addID(MARGED);
    // The absorbed stack is emptied only after ls1.marge has run, so ls1.marge still sees its
    // values.
    ls2.getStack().Clear();
    // Any later lookup of the absorbed block's number now yields null, which is why lookups
    // elsewhere check for it or only reach live blocks.
    _st_matched_bb_array[m_num1] = null ;
    _change = true;
  }
  /*------------------------------------------------------------*/
  /* <PRE> _analyzeNode </PRE> */
  /*------------------------------------------------------------*/
  private void _analyzeNode(CJadaBasicBlock bb){

    // A null argument is allowed because _analyzeParentBlock passes a null when the dominator
    // climb runs off the top.
    if ( bb == null ){
      return;
    }

    CJadaBasicBlock   successor;

    int         sc_num;
    int         i;

    ArrayList            successors;
    CLocalSymbolicAnalysis ls;

    bool               f;

    // Tries to build a triminal expression, then tries to merge single-statement condition
    // successors into this block as one compound condition. It repeats while any merge happened,
    // because each merge changes the successor list that the next round scans.
    do{
      _makeTriminal(bb);

      if ( bb.isIdentifierOf(CONDITION) == 
              false ){
        break;
      }

      successors = bb.Successors;
      f          = false;

      // The count is read on each pass, since a merge inside the loop can shrink the list.
      for ( i = 0 ; i < successors.Count ; i ++ ){
        successor = successors[i] as CJadaBasicBlock;
        sc_num = successor.getNum();

        ls = _st_matched_bb_array[sc_num];
        // Only a condition successor that has at most one statement, a single predecessor and no
        // NOT_MERGE_TRIMINAL mark is offered to _margeCondition.
        if ( ls != null && ls.getStatementCount() <= 1 && 
             successor.isIdentifierOf(
                              CONDITION) == 
             true 
             && successor.isIdentifierOf(
                        NOT_MERGE_TRIMINAL)
             == false && successor.Predecessors.Count <= 1
             && _margeCondition(bb as CJadaBasicBlock,
                                      successor) != null){
          f = true;
          // After a merge the dominator parent is analysed again so it can combine with the new
          // compound condition. If that absorbed bb into the parent, bb no longer exists on its
          // own and the loop must stop.
          _analyzeParentBlock(bb as CJadaBasicBlock);
          if ( bb.isIdentifierOf(
                             MARGED) 
               == true ){
            return;
          }

        }
      }
    }while ( f == true );
  }
  /*--------------------------------------------------*/
  private CBasicBlock _margeCondition(
                             CJadaBasicBlock left,
                             CJadaBasicBlock right){

    // The two blocks must be joined by a direct edge in one direction or the other.
    if ( left.Predecessors.Contains(right) == false 
         && right.Predecessors.Contains(left) == false ){
      return null;
    }

    CLocalSymbolicAnalysis[]    arr      = _st_matched_bb_array;
    
    CLocalSymbolicAnalysis   ls_right = arr[right.getNum()];
    // A block still short of stack has an incomplete expression stack, so it is never combined.
    if ( arr[left.getNum()].getResult() == 2
         || (ls_right.getResult() == 2) ){
      return null;
    }
    // The cast throws if left does not end in a condition statement; callers reach here only for
    // condition blocks.
    CConditionStatement      left_cs 
    = (CConditionStatement)left.getLastStatement();
    CConditionStatement      right_cs = null;
    // With more than one statement, right qualifies only if its last enabled statement is a
    // condition and no enabled statement comes before it. For example, a disabled assignment
    // followed by a condition passes, while an enabled assignment before the condition fails.
    if ( ls_right.getStatementCount() > 1 ){
      ArrayList  lst = ls_right.RealStatements;

      bool          m = true;
      int           i = lst.Count - 1;
      while ( i >= 0 ){
        CStatement     cs = lst[i] as CStatement;
        if ( cs.isDisable() ){
          goto nextLoop;
        }
        if ( m == true ){
          if ( cs.isKindOf(CONDITION_STATEMENT) 
               != true  ){
            return null;
          }
          right_cs = cs as CConditionStatement;
          m = false;
        } else {
          return null;
        }
      nextLoop:
        i --;
      }
    }else {
      right_cs 
        = (CConditionStatement)right.getLastStatement();
    }
      
    if ( left_cs == null || right_cs == null ){
      return null;
    }
    CConditionExpression    left_cond 
    = (CConditionExpression)left_cs.Expression;
    CConditionExpression    right_cond 
    = (CConditionExpression)right_cs.Expression;
    
    // Label keys are compared with Equals and are also compared with block BeginPC values
    // elsewhere, so they act as code positions.
    object    right_else  = right_cond.ElseLabelKey; 
    object    left_then   = left_cond.ThenLabelKey; 
    object    left_else   = left_cond.ElseLabelKey; 
    object    right_then  = right_cond.ThenLabelKey; 
    
    /*-------------------------------------*/
    /* <PRE>
     * left->right   right:else
     *  +->this                   
     * </PRE>
     */
    if ( left_else.Equals(right_else) == true ){
      // Both original condition statements are dropped so that only the combined statement, built
      // from both and carrying both sets of codes, ends left.
      left.removeLastStatement();
      right.removeLastStatement();
      left.addStatement(_makeLogicCondition(left_cs,right_cs,
                                       CLogicalOperator.COND_OR));
      _marge(left,right);
      return left;
    }
    /*-------------------------------------*/
    /* <PRE>
     * left->right   right:then
     *  +->this                   
     * </PRE>
     */

    if ( left_then.Equals(right_then) == true ){
      left.removeLastStatement();
      right.removeLastStatement();
      left.addStatement(_makeLogicCondition(left_cs,right_cs,
                        CLogicalOperator.COND_AND));
      _marge(left,right);
      return left;
    }

    // When left's else label is right's then label, left's condition is reversed and the pair
    // becomes COND_AND. For example, left then 30 and else 50, right then 50 and else 70: left is
    // reversed and the result takes right's labels 50 and 70.
    if ( left_else.Equals(right_then) == true ){
      left.removeLastStatement();
      right.removeLastStatement();
      left_cond.reverse();
      left.addStatement(_makeLogicCondition(left_cs,right_cs,
                        CLogicalOperator.COND_AND));
      _marge(left,right);
      return left;
    }

    // When left's then label is right's else label, left's condition is reversed and the pair
    // becomes COND_OR.
    if ( left_then.Equals(right_else) == true ){
      left.removeLastStatement();
      right.removeLastStatement();
      left_cond.reverse(); 
      left.addStatement(_makeLogicCondition(left_cs,right_cs,
                        CLogicalOperator.COND_OR));
      _marge(left,right);
      return left;
    }
    return null;
  }
  /*-------------------------------------------------------------*/
  /*-------------------------------------------------------------*/
  /* <PRE> _makeTriminal </PRE>
   */
  /*-------------------------------------------------------------*/
  private void _makeTriminal(CJadaBasicBlock bb){

    // Only unmerged condition blocks can open a triminal shape, and only their first two
    // non-passed successors are examined as the two arms.
    if ( bb.isIdentifierOf(
                           MARGED) 
         == false 
         && bb.isIdentifierOf(CONDITION) 
         == true ){
      ArrayList          tmp_successors
      = bb.getSuccessorsWithout(
                              PASSED_EDGE);
      // A block still short of stack is not reshaped.
      if ( tmp_successors.Count > 1 
           && _st_matched_bb_array[bb.getNum()].getResult()
           != 2 ){
        CJadaBasicBlock left 
        = tmp_successors[0] as CJadaBasicBlock;
        CJadaBasicBlock right
        = tmp_successors[1] as CJadaBasicBlock;
        ArrayList   left_branches 
        = left.getSuccessorsWithout(
                                    PASSED_EDGE);
        ArrayList   right_branches
        = right.getSuccessorsWithout(
                                     PASSED_EDGE);
        
        // Both arms must lead somewhere, since the shapes below need a common target after the
        // arms.
        if ( left_branches.Count != 0 && right_branches.Count != 0 ){
          CLocalSymbolicAnalysis   ls1;
          CLocalSymbolicAnalysis   ls2;

          CLocalSymbolicAnalysis[]   arr
          = _st_matched_bb_array;
          ls1 = arr[left.getNum()];
          ls2 = arr[right.getNum()];
          // When each arm has one predecessor, result 3 and one successor, and both successors are
          // the same block, the two values are joined by _makeTriminalExprAndExpr. When only one
          // arm has that form, the goto-only merge in _checkMergeCondition is tried first, and the
          // checks below run only if it fails.
          if (left.Predecessors.Count == 1
              && ls1.getResult() == 3
              && left_branches.Count == 1){
            if (right.Predecessors.Count == 1
                && ls2.getResult() == 3
                && right_branches.Count == 1){
              if ( left_branches[0].Equals(right_branches[0]) 
                   == true ){
                _makeTriminalExprAndExpr(bb);
              }
            } else if ( _checkMergeCondition(bb) == true ){
              goto makeTriminalEnd;
            }
          } else if ( right.Predecessors.Count == 1
                      && ls2.getResult() == 3
                      && _checkMergeCondition(bb) == true ){
            goto makeTriminalEnd;
          }
          
          // An arm shared with other predecessors cannot be folded into this block.
          if ( left.Predecessors.Count > 1
               || right.Predecessors.Count > 1 ){
            goto makeTriminalEnd;
          }

          // Two condition arms are handled as a condition pair, and an expression arm next to a
          // condition arm goes to _makeTriminalExprAndCondition.
          if ( left.isIdentifierOf(CONDITION)
               == true
               && right.isIdentifierOf(
                               CONDITION) == 
               true ){
            _makeTriminalConditionAndCondition(bb);
            goto makeTriminalEnd;
          }
          
          if ( left.isIdentifierOf(
                              CONDITION) == 
               true
               || right.isIdentifierOf(
                       CONDITION) == true ){
            _makeTriminalExprAndCondition(bb);
            goto makeTriminalEnd;
          }
          return;
        makeTriminalEnd:
          return;
        }
      }
    }
  }
  /*------------------------------------------------------------*/
  /* <PRE> _collectSuccessor </PRE> */
  /*------------------------------------------------------------*/
  private bool _collectSuccessor(CJadaBasicBlock marged_bb){

    // Absorbs the chain of single successors into marged_bb while each next block has exactly one
    // predecessor and lies outside the try mask. Returns true if anything was merged, which makes
    // callers rescan.
    CLocalSymbolicAnalysis  ls1 
      = _st_matched_bb_array[marged_bb.getNum()];

    bool                     anser = false;


    ArrayList  tmp_successors
      = marged_bb.getSuccessorsWithout(PASSED_EDGE);

    if ( tmp_successors.Count == 1){
      // A block carrying COLLECT_STOP never absorbs its successor.
      while ( marged_bb.isIdentifierOf(COLLECT_STOP)
              == false ){

        CJadaBasicBlock  successor1 
          = tmp_successors[0] as CJadaBasicBlock;
       
        if ( successor1.Predecessors.Count != 1
          || successor1.isIdentifierOf(TRYMASK) == true ){
          break;
        }
        
        // A goto-only block's last code gets the goto kind and its trailing goto statement gets
        // the optimize status before the merge, since the jump now leads into the same block.
        if ( marged_bb.isIdentifierOf(
                              GOTO_ONLY) 
             == true ){
          
          ((CJadaCode)(marged_bb.Codes[marged_bb.Codes.Count - 1]))
            .kind = (byte)GOTO_PTN_KIND;

          CStatement    statement 
            = marged_bb.getLastStatement() as CStatement;
        
          if ( statement != null
               && statement.isIdentifierOf(
                GOTO_STATEMENT) == true ){
             
            statement.setStatus(
                                OPTIMIZE_STATUS);
          }
        }
        _marge(marged_bb,successor1);
        // The surviving analysis is rebuilt from the merged contents after each absorption.
        ls1.Create();
        anser = true;
        if ( tmp_successors.Count != 1 ){
          break;
        }
      }
    }
    return anser;
  }
  /*------------------------------------------------------------*/
  /* <PRE> _collectGotoOnlyBlock </PRE> */
  /*------------------------------------------------------------*/
  private bool _collectGotoOnlyBlock(CJadaBasicBlock marged_bb){

    CJadaBasicBlock   successor;
    CLocalSymbolicAnalysis        ls
      = _st_matched_bb_array[marged_bb.getNum()];
    CJadaBasicBlock   original;
    CGotoStatement     goto_stat;

    int           i;
    CConditionExpression         cond;
    
    ArrayList         successors;
    ArrayList         codes;
    CConditionStatement   statement;
        
    bool      anser = false;

    // Applies only to condition blocks. Each successor not marked GOTO_ONLY_SKIP is followed
    // through goto-only blocks that have exactly one code and one predecessor, and each one is
    // folded into the condition.
    if ( marged_bb.isIdentifierOf(
                        CONDITION) == true ){
      successors = marged_bb.Successors;

      // The casts assume the tail statement is a condition; the CONDITION mark is taken to
      // guarantee that.
      statement 
        = (CConditionStatement)ls.getTailStatement();
      cond = (CConditionExpression)statement.Expression;
      for ( i = 0 ; i < successors.Count ; i ++ ){
        successor 
          = successors[i] as CJadaBasicBlock;
        if ( successor.isIdentifierOf(
                                GOTO_ONLY_SKIP) == true ){
          continue;
        }
        while ( successor.isIdentifierOf(
                        GOTO_ONLY) == true ){
          codes = successor.Codes;

          if ( codes == null || codes.Count != 1 ){
            break;          
          }

          if ( successor.Predecessors.Count != 1 ){
            break;
          }
          
          original
            = successor;
             
          // The goto is cut from the absorbed block's analysis. Wherever the condition pointed at
          // that block's begin pc, it now points at the goto's own target. For example, a then
          // label equal to begin pc 20, with a goto to 35, becomes 35.
          goto_stat 
            =(CGotoStatement)_st_matched_bb_array[successor.getNum()]
            .cutTailStatement();
              
          if ( cond.ThenLabelKey.Equals(original.BeginPC) 
               == true ){
            cond.ThenLabelKey = goto_stat.getLabelKey();
          }
          if ( cond.ElseLabelKey.Equals(original.BeginPC) 
               == true ){
            cond.ElseLabelKey = goto_stat.getLabelKey();
          }
          goto_stat.addStatus(OPTIMIZE_STATUS);
          // The goto's codes stay with the condition statement, so the bytecode that statement
          // covers remains complete.
          statement.addCodes(goto_stat.Codes);
          _marge(marged_bb,successor);
          // After absorbing a goto-only block, the merged block must read as a condition and not
          // as a bare jump.
          marged_bb.setIdentifier((marged_bb.getIdentifier()
                                  &~GOTO_ONLY)
                                  | CONDITION);
          anser = true;
          if ( original.isIdentifierOf(
                                     GOTO_ONLY_SKIP) 
               == true ){
            break;
          }
        }
      }
      // The mark is set again even when nothing was folded.
      marged_bb.addID(CONDITION);
    }
    return anser;
  }
  /*--------------------------------------------------*/
  private bool _analyzeParentBlock(CJadaBasicBlock bb){

    // Climbs past absorbed dominator parents to the nearest live one, or to null, and analyses
    // that block. It always returns false.
    CDominatorNode        parent
    = bb.getDomParent();
    if ( parent != null ){
      /*--------------------------------*/
      while( parent.isIdentifierOf(
                 MARGED) == true){
        parent = parent.getDomParent();
        if ( parent == null ){
          break;
        }
      }
    }
    _analyzeNode(parent as CJadaBasicBlock);

    return false;
  }
  /*--------------------------------------------------*/
  private CConditionStatement _makeLogicCondition(
                              CConditionStatement left_cs,
                              CConditionStatement right_cs,
                              int      ope){
    CConditionStatement   statement;

    // Builds one condition statement joining both expressions with ope. The label table comes from
    // left, and the then and else labels from right, because control leaves through the second
    // test. Codes are appended left first, then right.
    CConditionExpression   left_cond
      = (CConditionExpression)left_cs.Expression;
    CConditionExpression   right_cond
      = (CConditionExpression)right_cs.Expression;

    statement = new CConditionStatement(
                new CConditionExpression(left_cond.LabelTable 
                    ,ope,left_cond,right_cond,
                    right_cond.ThenLabelKey,
                    right_cond.ElseLabelKey));
    statement.addCodes(left_cs.Codes);
    statement.addCodes(right_cs.Codes);
    
    return statement;
  }
  /*--------------------------------------------------*/
  private bool _checkMergeCondition(
                      CJadaBasicBlock bb){
    // Looks for a condition block bb with two arms, where one arm c has result 3, is goto-only and
    // jumps to a condition block that is short of stack and also leads to the other arm. If found,
    // c's value is joined to bb's condition with COND_AND and c is merged into bb.
    if ( (bb.getIdentifier() & CONDITION) 
         == 0 ){
      return false;
    }
    CJadaBasicBlock                     c = null;
    int                i;
    CConditionStatement               statement;
    CJadaBasicBlock                     successor = null;
    CLocalSymbolicAnalysis           ls = null;
    CJadaBasicBlock                     original = null;
    
    ArrayList         successors
      = bb.getSuccessorsWithout(
             PASSED_EDGE);

    if ( successors.Count != 2 ){
      return false;
    }
    
    // Each arm is tried in turn as c, with the other as original; i % 2 and (i+1) % 2 swap the
    // roles on the second pass.
    for ( i = 0 ; i < 2 ; i ++ ){
      c          = successors[i % 2] as CJadaBasicBlock;
      original   = successors[(i+1) % 2] as CJadaBasicBlock;

      ls         = _st_matched_bb_array[c.getNum()];
      if ( ls.getResult() == 3 ){
        ArrayList  deep_cr = c.getSuccessorsWithout(
                  PASSED_EDGE);
         
        if ( (c.getIdentifier() & GOTO_ONLY) 
             != 0 
             && deep_cr.Count == 1 ){
          successor      = deep_cr[0] as CJadaBasicBlock;
          
          if ( successor.getSuccessorsWithout(
                    PASSED_EDGE).Contains(original) == true 
               && (successor.getIdentifier() 
                    & CONDITION) != 0
               && _st_matched_bb_array[successor.getNum()].getResult() 
                    == 2 ){

            /************************/
            /* marge condition      */
            /************************/
            break;
          }
        }
      }        
    }
    // An i below 2 means the loop stopped with c, original and successor set by the matching pass.
    if ( i < 2 ){
      statement = bb.getLastStatement() as CConditionStatement;

      // The top value of c's stack becomes the second operand. The new condition goes to original
      // when true and to successor otherwise, so the stack-short successor is entered only when
      // bb's test fails.
      CExpression  exp  = ls.PopStackInfo().Expression;

      CConditionStatement              
        new_stat = new CConditionStatement(
                    new CConditionExpression(_table_set.Labeltable,
                                 CLogicalOperator.COND_AND,
                                 statement.Expression,exp,
                                 original.BeginPC,successor.BeginPC));
      new_stat.addCodes(statement.Codes);
      new_stat.addCodes(ls.getBuildingCode()); 

      // Replaces bb's condition in place instead of appending, so bb still ends with exactly one
      // condition statement.
      bb.Statements[bb.Statements.Count-1] = new_stat;
      // c's goto is removed and its codes kept on the new condition; clearing GOTO_ONLY stops c
      // being treated as a bare jump during the merge.
      if ( (c.getIdentifier() & GOTO_ONLY) 
           != 0 ){
        CGotoStatement             goto_stat 
        = c.getLastStatement() as CGotoStatement;
      
        c.removeLastStatement();
        new_stat.addCodes(goto_stat.Codes);
        c.setIdentifier(c.getIdentifier()
                        & ~GOTO_ONLY);
      }
      _marge(bb,c);

      bb.addID(CONDITION);

      // If more blocks were absorbed, bb itself is analysed again; the parent is re-examined in
      // both cases.
      if ( _collectSuccessor(bb) == true ){
        /************************/
        /* force rescan         */
        /************************/
        _analyzeParentBlock(bb);
        _analyzeNode(bb);
      } else {
        _analyzeParentBlock(bb);
      }
      return true;
    } else {
      return false;
    }
  }
  /*--------------------------------------------------*/
  private void _makeTriminalExprAndCondition(
               CJadaBasicBlock bb){

    CJadaBasicBlock           target = null;
    CLocalSymbolicAnalysis    other_ls;
    int                      pos;
    int                      j;
    CLocalSymbolicAnalysis         target_ls = null;
    CJadaBasicBlock           other = null;

    other_ls = null;
    target   = null;
    target_ls    = null;
    other    = null;

    ArrayList    tmp_successors
      = bb.getSuccessorsWithout(PASSED_EDGE);

    CLocalSymbolicAnalysis         ls
      = _st_matched_bb_array[bb.getNum()];
    CJadaBasicBlock           left 
      = tmp_successors[0] as CJadaBasicBlock;
    CJadaBasicBlock           right
      = tmp_successors[1] as CJadaBasicBlock;
    CLocalSymbolicAnalysis   ls1 
      = _st_matched_bb_array[left.getNum()];
    CLocalSymbolicAnalysis   ls2 
      = _st_matched_bb_array[right.getNum()];
    // The arm with result 3 holds the value (target) and the condition arm is other. If neither
    // arm fits that pairing, nothing changes.
    if ( left.isIdentifierOf(CONDITION) 
         == true 
         && ls2.getResult() == 3 ){
      target = right;
      other  = left; 
      target_ls = ls2;
      other_ls  = ls1;
    } else if ( right.isIdentifierOf(
                CONDITION) == true
                && ls1.getResult() == 3 ){
      target = left;
      other  = right;
      target_ls = ls1;
      other_ls  = ls2;
    } else {
      goto makeTriminalEnd;
    }
    
    // target's stack from index 1 must match other's whole stack entry by entry. For example,
    // three entries against two compares two pairs.
    if ( _compareStackForTriminal(target_ls,other_ls,1,0)
         == false ){
      goto makeTriminalEnd;
    }        
    // The value arm may only hold enabled goto statements, which are dropped when it is merged.
    if ( target_ls.getStatementCount() > 0 ){
      ArrayList  lst = target_ls.RealStatements;

      j           = lst.Count - 1;
      while ( j >= 0 ){
        CStatement     cs = lst[j] as CStatement;
        if ( cs.isDisable() 
             || cs.isIdentifierOf(GOTO_STATEMENT) == false ){
          goto makeTriminalEnd;
        }
        j --;
      }
    }

    // The condition arm may hold only one enabled statement, and it must be a condition.
    if ( other_ls.getStatementCount() > 1 ){
      ArrayList   lst = other_ls.RealStatements;
          
      bool          m = true;
      j           = lst.Count - 1;
      while ( j >= 0 ){
        CStatement     cs = lst[j] as CStatement;
        if ( cs.isDisable() ){
          goto nextLoop2;
        }
        if ( m == true ){
          if ( cs.isIdentifierOf(CONDITION_STATEMENT) 
               == false  ){

            goto makeTriminalEnd;
          }
          m = false;
        } else {
          goto makeTriminalEnd;
        }
      nextLoop2:
        j --;
      }
    }
        
    ArrayList   successors = target.getSuccessorsWithout(
                PASSED_EDGE);
    ArrayList  other_successors = 
      other.getSuccessorsWithout(
                                 PASSED_EDGE);
    // Work continues only when target has exactly one successor and other also leads there. With
    // any other number of successors the method does nothing.
    if ( successors.Count == 1 && 
         other_successors.Contains(successors[0]) == false ){
      goto makeTriminalEnd;
    } else if ( successors.Count == 1 ){  
      // Searches among the successors of that shared block for one that other also jumps to
      // directly. This is the common exit, and if none exists nothing is changed.
      CJadaBasicBlock common_bb = successors[0] 
        as CJadaBasicBlock;
      ArrayList    successors2 = common_bb.getSuccessorsWithout(
              PASSED_EDGE);
      for ( j = 0 ; j < successors2.Count ; j ++ ){
        if ( other_successors.Contains(successors2[j]) == true ){
          break;
        }
      }
      if ( j == successors2.Count ){
        goto makeTriminalEnd;
      }
      CJadaBasicBlock    common 
        = successors2[j] as CJadaBasicBlock;

      // other's direct edge to the common exit is cut, because after merging that path runs
      // through the shared block.
      common.removePredecessor(other);
      other.removeSuccessor(common);

      CConditionStatement          statement 
        = other.getLastStatement() as CConditionStatement;
      other.removeLastStatement();

      /*-------------------------------*/

      CJvmStackInfo    info = target_ls.PopStackInfo();
      
      CConditionStatement  
        st = bb.getLastStatement() as 
        CConditionStatement;

      // The then label of bb's condition decides the polarity: if it names other, the value is
      // built with true, and if it names target, with false.
      pos
        = (this._table_set.
           Labeltable.getBBNum(
                               (st.Expression as CConditionExpression).ThenLabelKey));

      if ( other.getNum() == pos ){
        ls.makePushTriminalExpression(info,
                  statement.Expression,true);
      }else if ( target.getNum() == pos ){
        ls.makePushTriminalExpression(info,
                  statement.Expression,false);
      }
      // The removed condition's codes are kept in bb's building codes so the bytecode stays
      // accounted for.
      ls.addBuildingCodes(statement.Codes);
      target_ls.Create();
      target_ls.getStack().Clear();
      _marge(bb,other);
      
      _marge(bb,target);
      // After both arms are absorbed, the search index is reset and the analysis rebuilt, so bb is
      // re-read from the start with the new stack value.
      ls.setSearchCodeIndex(-1);
      ls.Create();

      if ( _collectSuccessor(bb) == true ){
        /************************/
        /* force rescan         */
        /************************/
        _analyzeParentBlock(bb);
        _analyzeNode(bb);
      } else {
        _analyzeParentBlock(bb);
      }

    }
  makeTriminalEnd:
    return;
  }
  /*--------------------------------------------------*/
  private void _makeTriminalExprAndExpr(
               CJadaBasicBlock bb){
    CJadaBasicBlock           left = null;
    CJadaBasicBlock           right= null;
    int                      i;
    CLocalSymbolicAnalysis         left_ls;
    CLocalSymbolicAnalysis         right_ls;
    CStatement                l_stat;
    CStatement                r_stat;

    ArrayList   successors
    = bb.getSuccessorsWithout(PASSED_EDGE);
    CLocalSymbolicAnalysis         ls
    = _st_matched_bb_array[bb.getNum()];

    left  = successors[0] as CJadaBasicBlock;
    right = successors[1] as CJadaBasicBlock;

    CLocalSymbolicAnalysis[]               arr
    = _st_matched_bb_array;

    left_ls  = arr[left.getNum()];
    right_ls = arr[right.getNum()];

    // Both stacks must match from index 1 on, so only the single value each arm adds may differ.
    if ( _compareStackForTriminal(left_ls,right_ls,1,1) 
         == false ){
      goto makeTriminalEnd;
    }
    /*-------------------------------------------------*/
    if ( left_ls.getStatementCount() > 0 ){
      ArrayList  lst = left_ls.RealStatements;
          
      i           = lst.Count - 1;
      while ( i >= 0 ){
        CStatement     cs = lst[i] as CStatement;
        if ( cs.isDisable()
             || cs.isIdentifierOf(GOTO_STATEMENT) == false ){
          goto makeTriminalEnd;
        }
        i --;
      }
    }
    /*-------------------------------------------------*/
    if ( right_ls.getStatementCount() > 0 ){
      ArrayList  lst = right_ls.RealStatements;
          
      i           = lst.Count - 1;
      while ( i >= 0 ){
        CStatement     cs = lst[i] as CStatement;
        if ( cs.isDisable()
             || cs.isIdentifierOf(GOTO_STATEMENT) == false ){
          goto makeTriminalEnd;
        }
        i --;
      }
    }

    // One value is popped from each arm; these become the two operands of the expression pushed on
    // bb.
    CJvmStackInfo         left_info = left_ls.PopStackInfo();
    CJvmStackInfo         right_info = right_ls.PopStackInfo();

    // The arm at the condition's then label gives the true operand; after merges the successor
    // order need not follow the labels.
    CConditionExpression  tri_cond
      = (ls.getTailStatement() as CConditionStatement).Expression as CConditionExpression;
    if ( tri_cond.ThenLabelKey.Equals(right.BeginPC) == true ){
      ls.makePushTriminalExpression(right_info,left_info);
    } else {
      ls.makePushTriminalExpression(left_info,right_info);
    }

    // Removes each arm's trailing goto but keeps its codes as bb's building codes; a null means
    // the arm had no statement.
    l_stat 
      = (CStatement)left.removeLastStatement(); 
    r_stat 
      = (CStatement)right.removeLastStatement();

    if ( l_stat != null ){ 
      ls.addBuildingCodes(l_stat.Codes);
    }
    if ( r_stat != null ){
      ls.addBuildingCodes(r_stat.Codes);
    }
    
    // Both arm analyses are rebuilt, and left's stack is emptied before its merge so its values do
    // not reach bb. _marge empties an absorbed stack only after merging it.
    left_ls.Create();
    right_ls.Create();
    /********************************/
    left_ls.getStack().Clear();
    /*******************************/

    _marge(bb,left);
    _marge(bb,right);
    // bb no longer ends in a jump once both arms are folded in.
    bb.setIdentifier(bb.getIdentifier() 
                     & ~GOTO_ONLY);

    ls.Create();
    if ( _collectSuccessor(bb) == true ){
      /************************/
      /* force rescan         */
      /************************/
      _analyzeParentBlock(bb);
      _analyzeNode(bb);
    } else {
      _analyzeParentBlock(bb);
    }
  makeTriminalEnd:
    return;
  }
  /*--------------------------------------------------*/
  private void _makeTriminalConditionAndCondition(
               CJadaBasicBlock bb){
    int i;
    CJadaBasicBlock    left;
    CJadaBasicBlock    right;
    CLocalSymbolicAnalysis   left_ls;
    CLocalSymbolicAnalysis   right_ls;
    ArrayList         left_branches;
    ArrayList         right_branches;

    ArrayList   successors
      = bb.getSuccessorsWithout(
                                PASSED_EDGE);

    CLocalSymbolicAnalysis         ls 
      = _st_matched_bb_array[bb.getNum()];

    left  = successors[0] as CJadaBasicBlock;
    right = successors[1] as CJadaBasicBlock;

    left_branches 
      = left.getSuccessorsWithout(
                                  PASSED_EDGE);
    right_branches 
      = right.getSuccessorsWithout(
                                   PASSED_EDGE);
    CLocalSymbolicAnalysis[]     arr
      = _st_matched_bb_array;
    left_ls  = arr[left.getNum()];
    right_ls = arr[right.getNum()];

    // Both condition arms must carry identical stacks from the bottom up.
    if ( _compareStackForTriminal(left_ls,right_ls,0,0) 
         == false ){
      goto makeTriminalEnd;
    }

    // Each condition arm may hold only one enabled statement, and it must be a condition.
    if ( left_ls.getStatementCount() > 1 ){
      ArrayList  lst = left_ls.RealStatements;

      bool          m = true;
      i           = lst.Count - 1;
      while ( i >= 0 ){
        CStatement     cs = lst[i] as CStatement;
        if ( cs.isDisable() ){
          goto nextLoop1;
        }
        if ( m == true ){
          if ( cs.isIdentifierOf(CONDITION_STATEMENT) 
               != true  ){
            goto makeTriminalEnd;
          }
          m = false;
        } else {
          goto makeTriminalEnd;
        }
      nextLoop1:
        i --;
      }
    }
    /*-------------------------------------------------*/
    if ( right_ls.getStatementCount() > 1 ){
      ArrayList  lst = right_ls.RealStatements;

      bool          m = true;
      i           = lst.Count - 1;
      while ( i >= 0 ){
        CStatement     cs = lst[i] as CStatement;
        if ( cs.isDisable() ){
          goto nextLoop2;
        }
        if ( m == true ){
          if ( cs.isIdentifierOf(CONDITION_STATEMENT) 
               != true  ){
            goto makeTriminalEnd;
          }
          m = false;
        } else {
          goto makeTriminalEnd;
        }
      nextLoop2:
        i --;
      }
    }
    // Every branch target of left must also be a target of right, so both arms exit to the same
    // places.
    for ( i = 0 ; i < left_branches.Count ; i ++ ){
      if ( right_branches.Contains(left_branches[i]) 
           == false ){
        goto makeTriminalEnd;
      }
    }
    // Nothing is merged unless changeConditionTriminal accepts the two arms.
    if ( ls.changeConditionTriminal(left_ls,right_ls) 
         == true ){
      CJadaBasicBlock      tmp_bb;

      left_ls.getStack().Clear();
      _marge(bb,left);
      _marge(bb,right);
      ls.Create();

      ArrayList      tmp 
        = bb.getSuccessorsWithout(
                               PASSED_EDGE);
      // If one of the two new successors is short of stack and also leads to the other, bb's
      // condition is turned back into a value. The tail statement becomes a stack entry of its
      // type's size, its codes move to building codes, and that successor is merged so it can
      // consume the value.
      if ( tmp.Count == 2 ){
        for ( i = 0 ; i < tmp.Count ; i ++ ){
          tmp_bb = tmp[i] as CJadaBasicBlock;

          /** <bb>
           *   bb  -> sc1 -> sc1_s
           *       -> sc2 -> sc1_s
           * </bb>
           */
          if ( tmp_bb.getSuccessorsWithout(
                     PASSED_EDGE).Contains( tmp[(i+1) % 2] ) == true
               && _st_matched_bb_array[tmp_bb.getNum()].getResult() 
               == 2 ){
            CStatement      cs 
              = ls.cutTailStatement();
              
            CJvmStackInfo       info 
              = new CJvmStackInfo(cs.Expression
                                 ,cs.Expression.getType().getSize());
            ls.getStack().push(info);

            ls._addBuildingCodes(cs.Codes);
            _marge(bb,tmp_bb);
            ls.Create();
            break;
          }
        }
      }

      if ( _collectSuccessor(bb) == true ){
        /************************/
        /* force rescan         */
        /************************/
        _analyzeParentBlock(bb);
        _analyzeNode(bb);
      } else {
        _analyzeParentBlock(bb);
      }
    }
 makeTriminalEnd:
    return;
  }
  /*--------------------------------------------------*/
  private void _analyzeLackOfStack(CJadaBasicBlock bb,int pos){

    // A block on a passed edge cannot take values from its predecessors (error 5002).
    if ( (bb.getIdentifier() & PASSED_EDGE) 
         != 0 ){
      throw new CGlobalSymbolicException(5002,bb);
    }
    // Takes a fresh stamp so each predecessor is visited once in this search.
    int remain_num = _remain_visit_num;
    _remain_visit_num ++;
    _remain_visit = remain_num;

    CLocalSymbolicAnalysis  ls     = _st_matched_bb_array[bb.getNum()];
    object         store= ls.getActiveCode()[ls.getSearchCodeIndex()];

    CRemainStackResult      result;
    ArrayList     remain_bbs 
      = new ArrayList();
    // Collects the predecessor and position pairs that hold the missing value at depth pos;
    // finding none is error 5002.
    _getStackRemainBlockForLackOfStack(remain_bbs,bb,pos);

    if ( remain_bbs.Count == 0 ){
      /************************/
      /* got error            */
      /************************/
      throw new CGlobalSymbolicException(5002,bb);
    }
    result = _getStackRemainResultForLackOfStack(remain_bbs);

    // When every source is a local literal, a copy goes to the bottom of this block's stack. Each
    // source not already recorded in its dummy list moves its value there, pops its stack and
    // passes its building codes on.
    if ( result._local_stack_info != null ){
      CJvmStackInfo         info 
        = result._local_stack_info;
      ls.getStack().insertButtom(info.Clone() as CJvmStackInfo);
      
      IEnumerator              i
        = remain_bbs.GetEnumerator();
      while ( i.MoveNext() ){
        CRemainStackBlockT    elem
          = (CRemainStackBlockT)(i.Current);
        CLocalSymbolicAnalysis     stack
          = _st_matched_bb_array[elem._bb.getNum()];
        int               new_pos 
          = elem._pos;
        ArrayList         dmy_stack
          = stack._dummy_local_info;
        
        if ( dmy_stack != null ){
          if ( dmy_stack.Count > elem._pos ){
            continue;
          }
          // The position is shifted by the values already moved out. For example, a pair at
          // position 2 with one dummy entry reads stack index 1.
          new_pos = new_pos - stack._dummy_local_info.Count;
        }

        CJvmStackInfo     
          stack_info = stack.getStack().getValue(new_pos);
        
        if ( stack._dummy_local_info == null ){
          stack._dummy_local_info = new ArrayList();
        }
        stack._dummy_local_info.Add(stack_info);
        stack.getStack().pop();
        ls._addBuildingCodes(stack.getBuildingCode());

        stack._clearBuildingCodes();
      }

    } else if ( result._non_expr_stack_info != null ){
      CJvmStackInfo    info 
        = result._non_expr_stack_info;
      ls.getStack().insertButtom(info.Clone() as CJvmStackInfo);
      { 
        IEnumerator              i
          = remain_bbs.GetEnumerator();
        while ( i.MoveNext() ){
          CRemainStackBlockT    elem
            = (CRemainStackBlockT)(i.Current);
          CLocalSymbolicAnalysis     stack
            = _st_matched_bb_array[elem._bb.getNum()];
          int               new_pos 
            = elem._pos;
          ArrayList         dmy_stack
            = stack._dummy_local_info;

          if ( dmy_stack != null ){
            if ( dmy_stack.Count > elem._pos ){
              continue;
            }
            new_pos = new_pos - stack._dummy_local_info.Count;
          }
          
          CJvmStackInfo     
            stack_info = stack.getStack().getValue(new_pos);
          
          if ( stack._dummy_local_info == null ){
            stack._dummy_local_info = new ArrayList();
          }
          stack._dummy_local_info.Add(stack_info);
          stack.getStack().pop();
          ls._addBuildingCodes(stack.getBuildingCode());
          
          stack._clearBuildingCodes();
        }
      }

      ArrayList  new_result_bbs = new ArrayList();
      remain_num = _remain_visit_num;
      _remain_visit = remain_num;
      _remain_visit_num ++;
      _getStackRemainBlockForLackOfStack(new_result_bbs,bb,pos + 1);

      CJvmStackInfo info_expr = _getStackRemainResultForLackOfStack(new_result_bbs)._non_expr_stack_info;

      if ( info_expr != null 
           && info_expr.Expression.equal(result._non_expr_stack_info.Expression) ){

        ls.getStack().insertButtom(result._non_expr_stack_info.Clone() as CJvmStackInfo);
        pos ++;
        
        IEnumerator              i
          = new_result_bbs.GetEnumerator();
        while ( i.MoveNext() ){
          CRemainStackBlockT    elem
            = (CRemainStackBlockT)(i.Current);
          CLocalSymbolicAnalysis     stack
            = _st_matched_bb_array[elem._bb.getNum()];
          int               new_pos 
            = elem._pos;
          ArrayList         dmy_stack
            = stack._dummy_local_info;

          if ( dmy_stack != null ){
            if ( dmy_stack.Count > elem._pos ){
              continue;
            }
            new_pos = new_pos - stack._dummy_local_info.Count;
          }
          
          CJvmStackInfo     
            stack_info = stack.getStack().getValue(new_pos);
          
          if ( stack._dummy_local_info == null ){
            stack._dummy_local_info = new ArrayList();
          }
          stack._dummy_local_info.Add(stack_info);
          stack.getStack().pop();
          ls._addBuildingCodes(stack.getBuildingCode());
          
          stack._clearBuildingCodes();
        }
      }
    } else {
      
      // Otherwise the value is carried through a dummy local, either the one the sources already
      // share or a new one. Each predecessor stores into it and this block loads from it.
      CJadaLocalVariableInfo         local_info 
        = result._dummy_local;
      /***/
      CType       result_type  = result._type;
      bool            newflag = false;
      ArrayList       wk_lst;

      // A new local gets a null type. Its table index starts at the table's length and skips keys
      // already in the chains map; for example, length 5 with 5 and 6 taken gives 7.
      if ( local_info == null ){
        local_info 
          = new CJadaLocalVariableInfo(
                                       _table_set.Symboltable,
                                       (short)
                                       LSTACK,
                                       new CNullType(),0,
                                       _table_set.
                                       LocalVariableTable);
        int   num 
          = _table_set.LocalVariableTable.LocalVariableTableLength;

        _table_set.LocalVariableTable.add(local_info);
        if ( _local_index_set_chains.ContainsKey(num) == true ){
          do {
            num
              = num + 1;
          }while ( _local_index_set_chains.ContainsKey(num) == true );
        }
        local_info.tbl_index = num;

        wk_lst = new ArrayList();
        _local_index_set_chains.Add(local_info.GetHashCode(),
                         wk_lst); 
        newflag = true;
      }else {
        wk_lst 
          = _local_index_set_chains[local_info.GetHashCode()] as ArrayList;
      }
      /***/
      CJadaCode     assign_code;
      CJadaCode     load_code;
      int            opid;
      int            capacity;
      try{
        // Primitive non-pointer types use the int store and load codes; everything else, including
        // a null type that makes the check throw, uses the reference codes.
        if ( result_type.isKindOf(PRIMITIVE_TYPE)
             && result_type.Pointer == 0 ){
          opid = CJadaCode.ISTORE;
          capacity = CJadaCode.ILOAD;
        } else {
          opid = CJadaCode.ASTORE;
          capacity = CJadaCode.ALOAD;
        }
      }catch(NullReferenceException){
        opid = CJadaCode.ASTORE;
        capacity = CJadaCode.ALOAD;
      }

      // Template codes; each predecessor gets its own clone of the store.
      assign_code 
        = new CJadaCode(opid,1,-1,new int[]{local_info.tbl_index});
      assign_code.setLocalInfo(local_info);
      load_code 
        = new CJadaCode(capacity,1,-1,new int[]{local_info.tbl_index});
      load_code.setLocalInfo(local_info);
      IEnumerator              i
        = remain_bbs.GetEnumerator();
      while ( i.MoveNext() ){
        CRemainStackBlockT             elem
          = (CRemainStackBlockT)(i.Current);
        CJadaBasicBlock               elem_bb
          = elem._bb;
        CLocalSymbolicAnalysis        elem_ls
          = _st_matched_bb_array[elem_bb.getNum()];
        ArrayList              dmy_stack
          = elem_ls._dummy_local_info;
        
        // A predecessor that already recorded a value at this position gets an assignment to a new
        // local from that value, placed before its branch tail statement if it has one. With a
        // reused local it is skipped.
        if ( dmy_stack != null ){
          int    elem_pos 
            = elem._pos;
          if ( dmy_stack.Count > elem_pos ){
            if ( newflag == false ){
              continue;
            }            
            CJvmStackInfo             dummy_info
              = elem_ls._dummy_local_info[elem_pos] as CJvmStackInfo;
            CAssignStatement           stat
              = new CAssignStatement(new CVariableOperator(local_info),
                                     dummy_info.Expression.Clone() as 
                                     CExpression);

            if ( ( elem_bb.getIdentifier() 
                   & BRANCH_TAIL) != 0 ){
              if ( elem_bb.Statements.Count > 0 ){
                CStatement   cs 
                  = elem_bb.getLastStatement() 
                  as CStatement;
                elem_bb.Statements.RemoveAt(
                            elem_bb.Statements.Count - 1);
                elem_bb.Statements.Add(stat);
                elem_bb.Statements.Add(cs);
                continue;
              } else {
                elem_bb.Statements.Add(stat);
                continue;
              }
            } else {
              elem_bb.Statements.Add(stat);
              continue;
            } 
          }
        }
        CStatement elem_cs = null;
        // A branch tail's last statement is taken off while the store is appended and put back
        // afterwards, so the jump stays last.
        if ( (elem_bb.getIdentifier() 
              & BRANCH_TAIL) != 0 ){
          /********************************/
          if ( elem_bb.Statements.Count > 0 ){
            elem_cs = elem_bb.getLastStatement() as CStatement;
            elem_bb.Statements.RemoveAt(
            elem_bb.Statements.Count - 1);
          }
        } else {
          elem_cs = null;
        }

        CJadaCode     store_code = assign_code.Clone() as CJadaCode;

        // The store is registered as a def in the data flow and its entry is added to the local's
        // chain list.
        store_code.setDataID(
                            _dataflow.addDef(store_code
                             ,elem_bb));
        
        /***/
        CDataFlowChainInfo      dataflow_element
          = _dataflow.DataEntries[store_code.getDataID()] 
          as CDataFlowChainInfo;
        wk_lst.Add(dataflow_element);
        /****/
        

        if ( elem_bb.Data == null ){
          elem_bb.Data = new ArrayList();
        }
        elem_bb.Data.Add(store_code);

        elem_ls.getActiveCode().Add(store_code);
        
        
        // Rebuilding after adding the store lets the store consume the predecessor's stack value.
        // The dummy literal records that the value now lives in the local.
        elem_ls.Create();
        if ( elem_ls._dummy_local_info == null ){
          elem_ls._dummy_local_info = new ArrayList();
        }
                
        CJvmStackInfo          elem_info
          = new CJvmStackInfo(new CVariableOperator(local_info),
                result_type.getSize(),CJvmStackInfo.DUMMY_LITERAL);

        elem_ls._dummy_local_info.Add(elem_info);
        if ( elem_cs != null ){
          elem_bb.Statements.Add(elem_cs);
        }
        
        ls._addBuildingCodes(elem_ls.getBuildingCode());
        elem_ls._clearBuildingCodes();

      }
      // The matching load in this block is registered as a use and placed first in its building
      // codes, because the value must be on the stack before the block's own code runs.
      load_code.setDataID(_dataflow.addUse(load_code,bb));
      /***/
      CDataFlowChainInfo      tmp_info
        = _dataflow.DataEntries[load_code.getDataID()] 
        as CDataFlowChainInfo;
      wk_lst.Add(tmp_info);
      /****/

      if ( bb.Data == null ){
        bb.Data = new ArrayList();
      }
      bb.Data.Add(load_code);

      if ( ls.getBuildingCode() != null ){
        ls.getBuildingCode().Insert(0,load_code);
      }

      CJvmStackInfo           info 
        = new CJvmStackInfo(new CVariableOperator(local_info),
              result_type.getSize());
      (info.Expression as CVariableOperator).setAccept(ls.getSirialId());

      // The variable goes to the bottom of the stack, where the missing value belonged.
      ls.getStack().insertButtom(info);
    } 
   
    // The block is rebuilt and its lack count raised. If it is still short, the next deeper
    // position is repaired recursively.
    ls.Create();
    ls._lack_of_stack_cnt ++;

    if ( ls.getResult() == 2 ){
      _analyzeLackOfStack(bb,pos + 1);
    }      

    return;
  }
  /*--------------------------------------------------*/
  private CJadaLocalVariableInfo 
  _analyzePredecessorLackOfStack(CJadaBasicBlock bb,
                                                      int pos){
    return null;
  }
  /*--------------------------------------------------*/
  private void _getStackRemainBlockForLackOfStack(
                                          ArrayList remain_bbs,
                                          CJadaBasicBlock bb,
                                          int pos){

    // A FINAL block cannot be searched past (error 5002).
    if ( ( bb.getIdentifier() & FINAL )
         != 0 ){
      throw new CGlobalSymbolicException(5002,bb);
    }
    CJadaBasicBlock        bb_pred;
    IEnumerator       i 
    = bb.Predecessors.GetEnumerator();
    // Skips predecessors on a closed edge, those whose dominator says they dominate bb, and those
    // already stamped in this search.
    while ( i.MoveNext() ){
      bb_pred = i.Current as CJadaBasicBlock;
      if ( ( bb_pred.getIdentifier() 
             & CLOSED_EDGE ) 
           == 0 
           && bb_pred.Dominator.dominate(bb.getNum()) == false 
           && _remain_visit.Equals(bb_pred.getAccept()) == false ){
        bb_pred.setAccept(_remain_visit);
        
        int       remain_stack = -1;
        CLocalSymbolicAnalysis  ls
          = _st_matched_bb_array[bb_pred.getNum()];
        ArrayList dmy_stack = ls._dummy_local_info;
        // A predecessor whose dummy list already reaches pos supplies the value from there; a pair
        // is added only once.
        if ( dmy_stack != null ){
          remain_stack = dmy_stack.Count - 1;

          if ( ls._dummy_local_info.Count > pos ){

            int j;
            for ( j = 0 ; j < remain_bbs.Count ; j ++ ){
              CRemainStackBlockT   elem 
                = remain_bbs[j] as CRemainStackBlockT;
              if ( elem._bb.Equals(bb_pred) == true 
                   && elem._pos == pos ){
                break;
              }
            }
            if ( j == remain_bbs.Count ){
              remain_bbs.Add(new CRemainStackBlockT(bb_pred,pos));
            }
            continue;
          } 
        }
        // remain_stack is the highest usable index: dummy count minus one, plus the stack size
        // when the result is 3. It stays at -1 when neither applies.
        if ( ls.getResult() == 3 ){
          remain_stack
            = ls.getStack().InstructionCount + remain_stack;
        }
        // A predecessor too shallow for pos passes the search to its own predecessors with an
        // adjusted depth. For example, pos 0, remain_stack -1 and lack count 0 gives 0 - (-1) + 0
        // - 1 = 0.
        if ( remain_stack < pos ){
          _getStackRemainBlockForLackOfStack(remain_bbs,bb_pred,
                                             pos 
                                             - remain_stack
                                             + ls._lack_of_stack_cnt - 1);
        } else {
          int j;
          for ( j = 0 ; j < remain_bbs.Count ; j ++ ){
            CRemainStackBlockT   elem 
              = remain_bbs[j] as CRemainStackBlockT;
            if ( elem._bb.Equals(bb_pred) == true 
                 && elem._pos == pos ){
              break;
            }
          }
          if ( j == remain_bbs.Count ){
            remain_bbs.Add(
                           new CRemainStackBlockT(bb_pred,pos));
          }
        }
      }
    }
  }
  /*--------------------------------------------------*/
  private CRemainStackResult _getStackRemainResultForLackOfStack(
                ArrayList remain_bbs){

    // Reads each pair's value and sorts it into three kinds: a shared dummy local, a local
    // literal, or a variable expression. Any mix returns a result with only the type, which leads
    // the caller to create a new dummy local.
    IEnumerator                       i 
    = remain_bbs.GetEnumerator();

    CType                               type = null;
    int                
      local_stack_count = 0
      ,expr_stack_count  = 0;
    int                 dummy_local_count = 0;
    CJvmStackInfo            local_stack_info = null;
    CJvmStackInfo            expr_stack_info  = null;
    CJadaLocalVariableInfo   dummy_local = null;
    while ( i.MoveNext() ){
      CRemainStackBlockT      elem
        = i.Current as CRemainStackBlockT;

      int                     pos 
        = elem._pos;
      CLocalSymbolicAnalysis          ls 
        = _st_matched_bb_array[elem._bb.getNum()];

      int                    k = 0;
      ArrayList              dummy_stack 
        = ls._dummy_local_info;
      // A value already moved to the dummy list is read from there; otherwise the stack index is
      // reduced by the list's length (k).
      if ( dummy_stack != null ){
        if ( dummy_stack.Count > pos ){
          CJvmStackInfo    dmy_info 
            = dummy_stack[pos] as CJvmStackInfo;
          CExpression      dmy_exp 
            = dmy_info.Expression;
          type = dmy_exp.getType();
          if ( ( dmy_info.Kinds & CJvmStackInfo.DUMMY_LITERAL)
               != 0 ){
            if ( local_stack_count > 0 
                 || expr_stack_count > 0 ){
              return new CRemainStackResult(null,null,null,dmy_exp.getType());
            }
            if ( dmy_exp.isIdentifierOf(VARIABLE_EXPRESSION) 
                 == true ){
              CJadaLocalVariableInfo   l_info 
                = (dmy_exp as CVariableOperator).getLocalInfo() 
                  as CJadaLocalVariableInfo;
              // The first dummy local seen is remembered, and every later dummy must be the same
              // local.
              if ( dummy_local == null ){
                dummy_local_count ++;
                dummy_local = l_info;
                type = l_info.getType();
                continue;
              }
              if ( l_info.Equals(dummy_local) == true ){
                dummy_local_count ++;
                continue;
              } else {
                return new CRemainStackResult(null,null,null,l_info.getType());
              }
            }
          } else {
            if ( ( dmy_info.Kinds & CJvmStackInfo.LOCAL_LITERAL) 
                 != 0 ){
              local_stack_count ++;
              local_stack_info = dmy_info;
              continue;
            }
            if ( dummy_local_count > 0 
                 || local_stack_count > 0  ){
              return new CRemainStackResult(null,null,null,dmy_exp.getType());
            }
            if ( dmy_exp.isIdentifierOf(VARIABLE_EXPRESSION) 
                 != true ){
              return new CRemainStackResult(null,null,null,dmy_exp.getType());
            }
            expr_stack_count ++;
            expr_stack_info = dmy_info;

            continue;
          }
        } 
        k = dummy_stack.Count;
        /*----------------------------------*/
      }
      CJvmStackInfo   info 
        = ls.getStack().getValue(pos - k);
      CExpression     exp = info.Expression;
        
      type = exp.getType();
      if ( ( info.Kinds & CJvmStackInfo.LOCAL_LITERAL) != 0 ){
        local_stack_count ++;
        local_stack_info = info;
      } else {
        CVariableOperator   var_exp = exp as CVariableOperator;
        
        if ( var_exp == null ){
          return new CRemainStackResult(null,null,null,exp.getType());
        }
        if ( dummy_local_count > 0 || local_stack_count > 0 ){
          return new CRemainStackResult(null,null,null,var_exp.Type);
        }
        expr_stack_count ++;
        expr_stack_info = info;
      }
    }

    /**********************************/
    if ( expr_stack_count == remain_bbs.Count ){
      return new CRemainStackResult(null,
                                    expr_stack_info,
                                    null,type);
    } else if ( local_stack_count == remain_bbs.Count ){
      return new CRemainStackResult(null
                                    ,null
                                    ,local_stack_info
                                    ,type);
    } else {
      return new CRemainStackResult(dummy_local,null,null,type);
    }
  }
  /*--------------------------------------------------*/
  private bool _compareStackForTriminal(CLocalSymbolicAnalysis ls1,
                             CLocalSymbolicAnalysis ls2,
                             int ls1_start_index,
                             int ls2_start_index){
    // Compares stack entries pairwise from the given start indices. The counts left after the
    // starts must be equal and non-negative; for example, counts 3 and 2 with starts 1 and 0
    // compare indices (1,0) and (2,1). Empty remainders match, and any exception counts as no
    // match.
    bool        anser;

    try {
      int                                stack_num1 
        = ls1.getStack().InstructionCount;
      int                                stack_num2
        = ls2.getStack().InstructionCount;
      int                                stack_size 
        = stack_num1 - ls1_start_index;

      if ( stack_size < 0 
           || stack_size != stack_num2 - ls2_start_index ){
        return false;
      }

      if ( stack_size == 0 ){
        anser = true;
        return anser;
      }

      CJvmStack          stack1 = ls1.getStack();
      CJvmStack          stack2 = ls2.getStack();

      int                               i;
      int                               j;
      int                               k;

      j
        = ls1_start_index;
      k
        = ls2_start_index;
      for ( i = 0 ; i < stack_size ; i ++ ){
        CJvmStackInfo              info1 
          = stack1.getValue(j ++);
        CJvmStackInfo              info2 
          = stack2.getValue(k ++);

        if ( info1.Expression.equal(info2.Expression) == false ){
          anser = false;
          return anser;
        }
      }
      anser = true;
      return anser;
    }catch(Exception){
    }
    return false;
  }
  /*--------------------------------------------------*/
  /* <PRE> Change </PRE> */
  /*--------------------------------------------------*/
  public bool Change{
    // True when the last executeSymbolic merged blocks or removed unreachable ones.
    get{
      return _change;
    }
  }
  
  /*--------------------------------------------------*/
  public void executeSymbolic(CJadaCodeAttribute code_attr,
            CDeepFirstSearch dfs){

    // _init must run first: it sizes the per-block array that the setup loop below fills.
    _init(code_attr,dfs);
    
    try{

      CJadaBasicBlock    bb;
      CJadaBasicBlock    succ;
      CJadaBasicBlock    unused_bb;
      ArrayList    preds;
      ArrayList    succs;
      ArrayList   lst;
      CLocalSymbolicAnalysis   ls;
      IEnumerator      ite;
      ArrayList       data;
      int           num;
      IEnumerator      itebb;

      // Routes is a list of block lists; if it is empty, the goto leaves the try block, so the
      // finally block still releases the fields.
      lst = _dfs.Routes;
      if ( lst.Count == 0 ){
        goto dfsEmpty;
      }
      
      itebb = lst.GetEnumerator();
      while ( itebb.MoveNext() == true ){
        ite = (itebb.Current as ArrayList).GetEnumerator();
        while ( ite.MoveNext() == true ){
          bb = ite.Current as CJadaBasicBlock;

          // A passed-edge block gets fresh statements and an analysis built with its handler key.
          if ( bb.isIdentifierOf(PASSED_EDGE) 
               == true ){
            bb.Statements = new ArrayList();
            ls = new CLocalSymbolicAnalysis(_table_set,
                  _constantpool,
                  bb.getNum(),
                  bb.Statements,
                  bb.Codes,_save_code);
            _st_matched_bb_array[bb.getNum()] = ls;
            ls.Create(bb.HandlerKey);
          } else { 
            // A block without a dominator parent that is not FINAL is unreachable. Its codes and
            // those of the rest of its route are gathered into one CUnusedStatement, every block
            // is marked unused, every edge is cut, and the rest of the route's slots are nulled.
            if ( bb.getDomParent() == null ){
              /* TOP                     */
              if ( bb.isIdentifierOf(
                 FINAL) == false ){
                _change = true;
                data = new ArrayList();
                preds = bb.Codes;
                if ( preds != null ){
                  data.InsertRange(data.Count,preds);
                }
                bb.addID(UNUSED_EDGE);
                succs = bb.Successors;
                
                // Edges are removed from the end backwards, because removeSuccessor shrinks the
                // list being walked.
                for ( num = succs.Count - 1 
                      ; num >= 0 ; num -- ){
                  succ = succs[num] as CJadaBasicBlock;
                  succ.removePredecessor(bb);
                  bb.removeSuccessor(succ);
                }
                while ( ite.MoveNext() == true ){
                  unused_bb = ite.Current as CJadaBasicBlock;
                  _st_matched_bb_array[unused_bb.getNum()] = null;
                  preds = unused_bb.Codes;
                  if ( preds != null ){
                    data.InsertRange(data.Count,preds);
                  }
                  
                  unused_bb.addID(UNUSED_EDGE);
                  
                  succs = unused_bb.Successors;
                  
                  for ( num = succs.Count - 1 
                        ; num >= 0 ; num -- ){
                    succ = succs[num] as CJadaBasicBlock;
                    succ.removePredecessor(unused_bb);
                    unused_bb.removeSuccessor(succ);
                  }
                }
                if ( _unused_stmts == null ){
                  _unused_stmts = new ArrayList();
                }

                CUnusedStatement  stmt = new CUnusedStatement();
                stmt.Codes = data;
                _unused_stmts.Add(stmt);
                continue;
              } else {
                // A FINAL root keeps its existing statements, and its analysis is created without
                // Create.
                ls = new CLocalSymbolicAnalysis(_table_set,
                                                _constantpool,
                                                bb.getNum(),
                                                bb.Statements,
                                                bb.Codes,_save_code);
                _st_matched_bb_array[bb.getNum()] = ls;
                continue;
              }
            } else {
              
              // A return-address block gets a dummy jsr value pushed before Create, so code that
              // consumes that value finds it on the stack.
              if ( bb.isIdentifierOf(
                          RET_ADDRESS_BLOCK) == true ){
                bb.Statements = new ArrayList();
                ls = new CLocalSymbolicAnalysis(_table_set,
                      _constantpool,
                      bb.getNum(),
                      bb.Statements,
                      bb.Codes,_save_code);
                _st_matched_bb_array[bb.getNum()] = ls;
                ls.pushDummyJsr();
                ls.Create();
              }else {    
                bb.Statements = new ArrayList();
                ls = new CLocalSymbolicAnalysis(_table_set,
                      _constantpool,
                      bb.getNum(),
                      bb.Statements,
                      bb.Codes,_save_code);
                _st_matched_bb_array[bb.getNum()] = ls;
                ls.Create();
              }
            }
          }
          // Reached only by blocks analysed in this pass; the branches above that end in continue
          // skip it.
          if ( ls.getStatementCount() > 1 ){
            bb.addID(IMMIDIATE_VARIABLE);
          }
        }
      }

      // Runs the global pass once every live block has its analysis.
      _excuteGlobalSymbolic();
    }finally{
      // Released even when analysis throws, so the instance keeps no per-method state.
      _dfs               = null;
      _st_matched_bb_array   = null;
      _table_set    = null;
      _constantpool = null;
    }
  dfsEmpty:
    ;
  }
  /*--------------------------------------------------*/
  public ArrayList getUnUsedStatement(){
    // Null until some run finds an unreachable block.
    return _unused_stmts; 
  }
  /*--------------------------------------------------*/
  /* dbg                                              */
  /*--------------------------------------------------*/
  public void dbgPrint(){
    int       i;

    // Prints each block's number followed by the block's own dump, in AllPath order; it needs
    // _dfs, which is only set during executeSymbolic.
    ArrayList    bbs = _dfs.AllPath;
    CJadaBasicBlock              bb;
    for ( i = 0 ; i < bbs.Count ; i ++ ){
      bb = bbs[i] as CJadaBasicBlock;
      System.Console.WriteLine("{0,5}:",bb.getNum());
      bb.dbgPrint();
    }
  }
}
}
