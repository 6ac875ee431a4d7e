/*
 * Models a Java expression node with an operator index into CJavaSymbol.IDS_OPERATORS and left and
 * right children; a missing left child marks the unary negation form, and an index of -1 means no
 * operator. emit prints the children around the operator text and uses a precedence table to
 * decide when a child needs parentheses. update, contain and setExpression walk the children.
 * Clone builds an empty node and fills it through set, which clones both children. getType merges
 * the two operand types.
 */
namespace TorvaDor.Java.Decompiler.Node.Expression
{
  using System;
  using System.Collections;
  using TorvaDor.IO;
  using TorvaDor.Java.Decompiler.Type;
  using TorvaDor.Java.IO;

  /// <summary>
  /// Binary operator node for JAVA decompiler.
  /// </summary>
  public class CBinaryOperator : CExpression
  {
    /// <summary>
    /// Indent of binary operator.
    /// </summary>
    protected int _operator;
    /// <summary>
    /// Right hand expression.
    /// </summary>
    protected CExpression _r_expression;
    /// <summary>
    /// Left hand expression.
    /// </summary>
    protected CExpression _l_expression;

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="operator_index">
    /// Binary operator indent.
    /// </param>
    /// <param name="l_expression">
    /// Left hand expression.
    /// </param>
    /// <param name="r_expression">
    /// Right hand expression.
    /// </param>
    public CBinaryOperator( int operator_index , CExpression l_expression , CExpression r_expression ) {
      // Children are stored as given, not cloned.
      this._operator = operator_index ;
      this._r_expression = r_expression ;
      this._l_expression = l_expression ;
    }

    /// <summary>
    /// Constructor for copy constructor.
    /// </summary>
    /// <param name="org">
    /// Original instance.
    /// </param>
    public CBinaryOperator( CBinaryOperator org ) : base( org ) {
      // Fields are reset first so the node is in a known state if reading org fails. Children are
      // shared with org, not cloned; on a NullReferenceException the error is logged and the
      // children become new empty expressions.
      this._operator = 0 ;
      this._r_expression = null ;
      this._l_expression = null ;
      try {
        this._operator = org._operator ;
        this._l_expression = org._l_expression ;
        this._r_expression = org._r_expression ;
      }
      catch( NullReferenceException e ) {
        CMethodDebugger.WriteLine( e ) ;
        this._l_expression = new CExpression( ) ;
        this._r_expression = new CExpression( ) ;
      }
    }

    /// <summary>
    /// Constructor for set parent node.
    /// </summary>
    /// <param name="parent">
    /// Parent node.
    /// </param>
    public CBinaryOperator( CExpression parent ) : base( parent ) {
      // With -1, emit writes only the left child and _getPrecedence gives 0, so this node decides
      // no parentheses.
      this._operator = -1 ;
      this._r_expression = null ;
      this._l_expression = null ;
    }

    /// <summary>
    /// Constructor.
    /// </summary>
    public CBinaryOperator( ) : base( ) {
      this._operator       = -1 ;
      this._r_expression   = null ;
      this._l_expression   = null ;
    }

    /// <summary>
    /// Check left expression.
    /// </summary>
    /// <param name="child_expr">
    /// Left expression.
    /// </param>
    /// <returns>
    /// True if left expression may to add parentheses.
    /// </returns>
    bool _checkParentheses( CExpression child_expr ) {
      // Parentheses are added when a signed-shift child sits under an operator that is not a
      // signed shift, and when the child binds more loosely than this operator.
      CBinaryOperator binary_operator = child_expr as CBinaryOperator ;
      if( binary_operator != null ) {
        if( binary_operator.Operator == CJavaSymbol.LeftSignedShift || binary_operator.Operator == CJavaSymbol.RightSignedShift ) {
          switch( this._operator ) {
          case CJavaSymbol.LeftSignedShift :
          case CJavaSymbol.RightSignedShift :
            break ;
          default :
            return true ;
          }
        }
      }
      return this._checkParentheses( child_expr , false ) ;
    }

    /// <summary>
    /// True when child_expr binds more loosely than this operator, or, as the right operand,
    /// equally loosely: "(a + b) % 3", "a - (b - c)".
    /// </summary>
    bool _checkParentheses( CExpression child_expr , bool right_side ) {
      // A level of 0 means unknown, so no parentheses are added. Trace: under "-" (level 4) the
      // right child "b - c" gets them because 4 >= 4, while a left child "a - b" does not, since 4
      // > 4 is false.
      int child_level = _getPrecedence( child_expr ) ;
      int this_level = _getPrecedence( this ) ;
      if( child_level == 0 || this_level == 0 ) {
        return false ;
      }
      return right_side ? child_level >= this_level : child_level > this_level ;
    }

    /// <summary>
    /// Java binding level of a binary node, smaller binds tighter: negation 2, * / % 3, + - 4,
    /// shifts 5, conditions 7, &amp; 8, ^ 9, | 10, assignment 14; 0 for any other node.
    /// </summary>
    static int _getPrecedence( CExpression expr ) {
      CBinaryOperator binary_operator = expr as CBinaryOperator ;
      // Terminal and non-binary nodes rank 0. Assignment and condition are checked before the
      // operator index is read, because they are ranked by kind; an assignment built from two
      // children has index -1.
      if( binary_operator == null || expr.isIdentifierOf( ( int )eID.eTriminal ) == true ) {
        return 0 ;
      }
      if( expr.isIdentifierOf( CExpressionIdentifier.AssignExpression ) == true ) {
        return 14 ;
      }
      if( expr.isIdentifierOf( ( int )eID.eCondition ) == true ) {
        return 7 ;
      }
      int op = binary_operator._operator ;
      if( op < 0 || op >= CJavaSymbol.IDS_OPERATORS.Length ) {
        return 0 ;
      }
      // The negation index ranks 2 only in its unary form, with no left child; otherwise it goes
      // through the operator-text table.
      if( op == CJavaSymbol.LogicalNegation && binary_operator._l_expression == null ) {
        return 2 ;
      }
      switch( CJavaSymbol.IDS_OPERATORS[op] ) {
      case "*" :
      case "/" :
      case "%" :
        return 3 ;
      case "+" :
      case "-" :
        return 4 ;
      case "<<" :
      case ">>" :
      case ">>>" :
        return 5 ;
      case "&" :
        return 8 ;
      case "^" :
        return 9 ;
      case "|" :
        return 10 ;
      }
      // Operator texts not listed above rank 0 and never cause parentheses from this rule.
      return 0 ;
    }

    public override Object Clone( ) {
      CBinaryOperator factor = new CBinaryOperator( ) ;
      factor.set( this ) ;
      return factor ;
    }

    public override int getIdentifier( ) {
      return CExpressionIdentifier.BinaryOperator ;
    }

    public override bool equal( CExpression expr ) {
      // Only the children are compared, not the operator index. When this node has no left child
      // the left comparison is skipped; the right child is always compared and must not be null.
      CBinaryOperator operator_ = expr as CBinaryOperator ;
      if( operator_ == null ) {
        return false ;
      }
      if( this._l_expression != null ) {
        if( this._l_expression.equal( operator_._l_expression ) == false ) {
          return false ;
        }
      }
      if( this._r_expression.equal( operator_._r_expression ) == false ) {
        return false ;
      }
      return true ;
    }

    public override CType getType( ) {
      // With one child missing, or one side's type unknown, the other side's type is returned
      // unchanged.
      if( this._l_expression == null ) {
        return this._r_expression.getType( ) ;
      }
      else if( this._r_expression == null ) {
        return this._l_expression.getType( ) ;
      }
      CType r_type = this._r_expression.getType( ) ;
      CType l_type = this._l_expression.getType( ) ;
      if( r_type == null ) {
        return l_type ;
      }
      else if( l_type == null ) {
        return r_type ;
      }
      // Base type checked.
      if( r_type.isKindOf( CType.BasicType ) == true && l_type.isKindOf( CType.BasicType ) == true ) {
        // Both types are cloned so the operands' own type objects are not changed when Type is
        // overwritten below.
        CBasicType bt = r_type.Clone( ) as CBasicType ;   // Right side.
        CBasicType bt1 = l_type.Clone( ) as CBasicType ;   // Left side.

        int right_type_indent = Convert.ToInt32( bt.Type ) ;
        int left_type_indent = Convert.ToInt32( bt1.Type ) ;
        int shiftop = this._operator == 7 || this._operator == 8 ? 319 : 510 ;
        // The result is the bitwise AND of both operand type values with a constant picked by
        // whether the operator index is 7 or 8 (319) or not (510). Trace: left 6, right 4, index 0
        // gives 510 & 6 & 4 = 4, returned on the right side's clone.
        int type_indent = shiftop & left_type_indent & right_type_indent ;
        bt.Type = type_indent ;
        return bt ;
      }
      // For any pair that is not both basic, the right side's type is returned.
      return r_type ;
    }

    public override void update( CExpression expr , CExpression update_expr ) {
      bool bool_value ;

      // Right is checked before left. A matching child is replaced by its own clone of
      // update_expr, so replaced sites never share one instance, and it is not searched further.
      CExpression r_expr = this._r_expression ;
      if( r_expr != null ) {
        bool_value = r_expr.equal( expr ) ;
        if( bool_value == true ) {
          this._r_expression = (CExpression)update_expr.Clone( ) ;
        }
        else {
          this._r_expression.update( expr , update_expr ) ;
        }
      }

      CExpression l_expr = this._l_expression ;
      if( l_expr != null ) {
        bool_value = l_expr.equal( expr ) ;
        if( bool_value == true ) {
          this._l_expression = (CExpression)update_expr.Clone( ) ;
        }
        else {
          this._l_expression.update( expr , update_expr ) ;
        }
      }
    }

    public override bool contain( CExpression expr ) {
      bool bool_value ;

      // Only the two direct children are compared; deeper nodes are not searched here, unlike the
      // assignment override.
      CExpression r_expr = this._r_expression ;
      if( r_expr != null ) {
        bool_value = r_expr.equal( expr ) ;
        if( bool_value ) {
          return true ;
        }
      }

      CExpression l_expr = this._l_expression ;
      if( l_expr != null ) {
        bool_value = l_expr.equal( expr ) ;
        if( bool_value ) {
          return true ;
        }
      }

      return false ;
    }

    /// <summary>
    /// Pre-order: this node first, then the right subtree before the left.
    /// </summary>
    public override void setExpression( System.Collections.ArrayList expr_list , int added_expr_id ) {
      bool bool_value = this.isIdentifierOf( added_expr_id ) ;
      if( bool_value == true ) {
        expr_list.Add( this ) ;
      }
      CExpression r_expr = this._r_expression ;
      if( r_expr != null ) {
        r_expr.setExpression( expr_list , added_expr_id ) ;
      }
      CExpression l_expr = this._l_expression ;
      if( l_expr != null ) {
        l_expr.setExpression( expr_list , added_expr_id ) ;
      }
    }

    public override void emit( CJavaWriter jw ) {
      int val_tmp ;
      CExpression expr_tmp ;

      // The unary negation form prints as " op x": the symbol is written here, the missing left
      // child prints nothing, and the operator text below is skipped because it needs both
      // children.
      if( this._operator == CJavaSymbol.LogicalNegation ) {
        jw.Write( " " + CJavaSymbol.IDS_OPERATORS[CJavaSymbol.LogicalNegation] + " " ) ;
      }

      CExpression lexpr = this._l_expression ;
      if( lexpr != null ) {
        if( this._checkParentheses( lexpr ) == true ) {
          jw.Write( "(" ) ;
          this._l_expression.emit( jw ) ;
          jw.Write( ")" ) ;
        }
        else {
          this._l_expression.emit( jw ) ;
        }
      }
      val_tmp = this._operator ;
      // With index -1 the right child is never written, so such a node prints only its left child.
      if( val_tmp != -1 ) {
        if( this._l_expression != null && this._r_expression != null ) {
          jw.Write( " " + CJavaSymbol.IDS_OPERATORS[val_tmp] + " " ) ;
        }
        expr_tmp = this._r_expression ;
        if( expr_tmp != null ) {
          // The right child also takes the stricter equal-precedence rule, since "a - (b - c)" and
          // "a - b - c" differ in Java.
          if( this._checkParentheses( expr_tmp ) == true || this._checkParentheses( expr_tmp , true ) == true ) {
            jw.Write( "(" ) ;
            this._r_expression.emit( jw ) ;
            jw.Write( ")" ) ;
          }
          else {
            this._r_expression.emit( jw ) ;
          }
        }
      }
    }

    public override void set( CExpression expr ) {
      // Copies the base fields and deep-copies both children; expr must be a CBinaryOperator.
      // Clone relies on this for an independent tree.
      this._acceptable = expr._acceptable ;
      this._bit_kind = expr._bit_kind ;
      CBinaryOperator operator_ = expr as CBinaryOperator ;

      CExpression l_expr = operator_._l_expression ;
      if( l_expr != null ) {
        this._l_expression = l_expr.Clone( ) as CExpression ;
      }
      else {
        this._l_expression = null ;
      }

      CExpression r_expr = operator_._r_expression ;
      if( r_expr != null ) {
        this._r_expression = r_expr.Clone( ) as CExpression ;
      }
      else {
        this._r_expression = null ;
      }
      this._operator = operator_._operator ;
    }

    /// <summary>
    /// Operator index.
    /// </summary>
    public virtual int Operator {
      // Index into CJavaSymbol.IDS_OPERATORS; -1 means none.
      get {
        return this._operator ;
      }
      set {
        this._operator = value ;
      }
    }

    /// <summary>
    /// Left hand expression.
    /// </summary>
    public virtual CExpression LeftExpression {
      // Null in the unary negation form.
      get {
        return this._l_expression ;
      }
      set {
        this._l_expression = value ;
      }
    }

    /// <summary>
    /// Right hand expression.
    /// </summary>
    public virtual CExpression RightExpression {
      get {
        return this._r_expression ;
      }
      set {
        this._r_expression = value ;
      }
    }
  }
}
