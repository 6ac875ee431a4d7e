/*
 * Represents a Java assignment "l = r" as a binary node whose children are the target and the
 * value, plus a prefix or postfix kind that emit reads. emit turns "l = l op x" back into compound
 * or ++/-- form, using _getStepOperator to spot a step of one. checkSetIncrement recognises "l = l
 * op c" or "l = c op l" through casts and hands back the operator and constant. Cloning goes
 * through set, which deep-copies both children through the base and then copies the increment
 * kind.
 */
namespace TorvaDor.Java.Decompiler.Node.Expression
{
  using System;
  using System.Collections;
  using TorvaDor.Java.Decompiler.Type;
  using TorvaDor.Java.IO;

  public class CAssignExpression : CBinaryOperator
  {
    /// <summary>
    /// Increment or decrement kind.
    /// </summary>
    private short _pre_post_increment_kind;

    /// <summary>
    /// Constructor for left expression and right expression.
    /// </summary>
    /// <param name="l_expression">
    /// Left expression.
    /// </param>
    /// <param name="r_expression">
    /// Right expression.
    /// </param>
    public CAssignExpression( CExpression l_expression , CExpression r_expression ) : base( ) {
      // The operator index stays at the -1 set by the base constructor and the increment kind at
      // 0; an assignment is recognised by its identifier, not by its operator index.
      this._l_expression = l_expression ;
      this._r_expression = r_expression ;
    }

    /// <summary>
    /// Constructor for set parent.
    /// </summary>
    /// <param name="parent">
    /// Parent node.
    /// </param>
    public CAssignExpression( CBinaryOperator parent ) : base( parent ) {
    }

    /// <summary>
    /// Standard constructor.
    /// </summary>
    public CAssignExpression( ) : base( ) {
    }

    /// <summary>
    /// emit treats 1 as prefix; 2, 0 or any other value puts the ++ or -- after the target.
    /// </summary>
    public short PrePostIncrement {
      get {
        return this._pre_post_increment_kind ;
      }
      set {
        this._pre_post_increment_kind = value ;
      }
    }

    public override Object Clone( ) {
      // set clones the children through the base, so the copy shares no subtree with this node.
      CAssignExpression copy_expression = new CAssignExpression( ) ;
      copy_expression.set( this ) ;
      return copy_expression ;
    }

    public override int getIdentifier( ) {
      return CExpressionIdentifier.AssignExpression ;
    }

    public override bool equal( CExpression expr ) {
      // Only the children are compared, by the base; the increment kind takes no part, so a prefix
      // and a postfix form of the same assignment compare equal.
      return base.equal( expr ) ;
    }

    public override CType getType( ) {
      return this._r_expression.getType( ) ;
    }


    public override void update( CExpression expr , CExpression update_expr ) {
      bool bool_value ;

      // Left is checked before right. A child equal to expr is replaced by update_expr itself, not
      // a clone, and is not searched further; otherwise the search recurses into that child.
      CExpression l_expr = this._l_expression ;
      if( l_expr != null ) {
        bool_value = l_expr.equal( expr ) ;
        if( bool_value == true ) {
          this._l_expression = update_expr ;
        }
        else {
          this._l_expression.update( expr , update_expr ) ;
        }
      }

      CExpression r_expr = this._r_expression ;
      if( r_expr != null ) {
        bool_value = r_expr.equal( expr ) ;
        if( bool_value == true ) {
          this._r_expression = update_expr ;
        }
        else {
          this._r_expression.update( expr , update_expr ) ;
        }
      }
    }

    public override bool contain( CExpression expr ) {
      bool bool_value ;

      // Direct children are compared first, then each subtree is searched; both children must be
      // non-null here.
      bool_value = this._l_expression.equal( expr ) ;
      if( bool_value == true ) {
        return true ;
      }

      bool_value = this._r_expression.equal( expr ) ;
      if( bool_value == true ) {
        return true ;
      }

      bool_value = this._l_expression.contain( expr ) ;
      if( bool_value == true ) {
        return true ;
      }

      bool_value = this._r_expression.contain( expr ) ;
      return bool_value ;
    }

    public override void setExpression( System.Collections.ArrayList expr_list , int added_expr_id ) {
      bool bool_value = this.isIdentifierOf( added_expr_id ) ;
      if( bool_value == true ) {
        // Collected in pre-order: this node, then everything under the target, then everything
        // under the value.
        expr_list.Add( this ) ;
      }
      this._l_expression.setExpression( expr_list , added_expr_id ) ;
      this._r_expression.setExpression( expr_list , added_expr_id ) ;
    }

    /// <summary>
    /// Prefix and postfix kinds (the interpreter's PREFIX_INCREMENT and POSTFIX_INCREMENT).
    /// </summary>
    const short PREFIX_INCREMENT = 1 ;
    const short POSTFIX_INCREMENT = 2 ;

    /// <summary>
    /// Writes "l = r". When r is "l op x", it is written as "l op= x", or as "l++" / "l--" for an
    /// integral 1; a prefix or postfix increment puts the "++" / "--" before or after l. (A
    /// declared variable cannot appear in its own initializer, so a declaration never matches.)
    /// </summary>
    public override void emit( CJavaWriter jw ) {
      CExpression lexpr = this._l_expression ;
      CExpression rexpr = this._r_expression ;
      CBinaryOperator binary_operator = null ;
      // Compound form is tried only when the value is a binary node with a valid operator index,
      // both operands, and a left operand equal to the target, as in "i = i + 2"; "i = 2 + i" and
      // "i = j + 2" fall through to plain "l = r".
      if( rexpr != null && rexpr.isIdentifierOf( CExpressionIdentifier.BinaryOperator ) == true ) {
        binary_operator = rexpr as CBinaryOperator ;
        if( binary_operator.Operator < 0 || binary_operator.LeftExpression == null || binary_operator.RightExpression == null
         || binary_operator.LeftExpression.equal( lexpr ) == false ) {
          binary_operator = null ;
        }
      }
      if( binary_operator == null ) {
        lexpr.emit( jw ) ;
        if( rexpr != null ) {
          jw.Write( " = " ) ;
          rexpr.emit( jw ) ;
        }
        return ;
      }
      string op = CJavaSymbol.IDS_OPERATORS[binary_operator.Operator] ;
      // Trace for "i = i + 1" with an int 1: step is "++", so kind 1 writes "++i" and any other
      // kind "i++"; for "i = i - 5" step is null and "i -= 5" is written.
      string step = this._getStepOperator( op , binary_operator.RightExpression ) ;
      if( step != null && this._pre_post_increment_kind == PREFIX_INCREMENT ) {
        jw.Write( step ) ;
        lexpr.emit( jw ) ;
      }
      else if( step != null ) {
        lexpr.emit( jw ) ;
        jw.Write( step ) ;
      }
      else {
        lexpr.emit( jw ) ;
        jw.Write( " " + op + "= " ) ;
        binary_operator.RightExpression.emit( jw ) ;
      }
    }

    /// <summary>
    /// "++" or "--" when the operator adds or subtracts an integral constant 1 or -1, else null.
    /// </summary>
    string _getStepOperator( string op , CExpression operand ) {
      // Only a basic-type, non-floating constant can give a step; an operand that is not a
      // constant or has no type gives null.
      CConstantOperator constant_operator = operand as CConstantOperator ;
      if( constant_operator == null || constant_operator.Type == null || constant_operator.Type.isKindOf( CType.BasicType ) == false ) {
        return null ;
      }
      if( ( constant_operator.Type.getExtendTypeKind( ) & ( int )( CBasicType.BitKinds.eFloat | CBasicType.BitKinds.eDouble ) ) != 0 ) {
        return null ;
      }
      long value ;
      // The value is read back through its text, so text that is not a whole number in the Int64
      // range gives null.
      if( Int64.TryParse( Convert.ToString( constant_operator.Value ) , out value ) == false ) {
        return null ;
      }
      // Subtraction is folded into adding the negation: "i - 1" becomes -1 and gives "--", "i -
      // (-1)" becomes 1 and gives "++"; any operator other than + or - gives null.
      if( op == "-" ) {
        value = -value ;
      }
      else if( op != "+" ) {
        return null ;
      }
      if( value == 1 ) {
        return "++" ;
      }
      if( value == -1 ) {
        return "--" ;
      }
      return null ;
    }

    public override void set( CExpression expr ) {
      CAssignExpression assign_expr = ( CAssignExpression )expr ;
      base.set( assign_expr ) ;
      this._pre_post_increment_kind = assign_expr._pre_post_increment_kind ;
    }

    /// <summary>
    /// Check the statement of "i = i + n" or "i = n + i".
    /// </summary>
    /// <param name="operand_id">
    /// Binary operator ID.
    /// </param>
    /// <param name="value">
    /// Constant operand value.
    /// </param>
    /// <returns>
    /// True if substitution statement of definitive of loop counter.
    /// </returns>
    public unsafe bool checkSetIncrement( int* operand_id , int* value ) {
      // value and operand_id are written only when true is returned; on false they keep what the
      // caller put there.
      if( this.RightExpression == null || this.LeftExpression == null ) {
        return false ;
      }
      try {
        // It skips the type cast node.
        CExpression rexpr = this._r_expression ;
        // Casts around the value are peeled off one by one, so "i = (int)(i + 1)" matches like "i
        // = i + 1"; only the value side is unwrapped.
        for( ; ; ) {
          CCastExpression cast_expression = rexpr as CCastExpression ;
          if( cast_expression == null ) {
            break ;
          }
          rexpr = cast_expression.Variable ;
        }

        // Check the statement.
        if( rexpr.isIdentifierOf( CExpressionIdentifier.BinaryOperator ) == true ) {
          CBinaryOperator binary_operator = rexpr as CBinaryOperator ;
          CExpression lexpr1 = binary_operator.LeftExpression ;
          if( lexpr1 == null ) {
            return false ;
          }
          // Two shapes match: target op constant, and constant op target. The operator itself is
          // not checked here; its index goes back through operand_id for the caller to judge.
          if( lexpr1.equal( this.LeftExpression ) == true ) {
            if( binary_operator.RightExpression.isIdentifierOf( CExpressionIdentifier.ConstantOperator ) == true ) {
              CConstantOperator constant_operator = ( CConstantOperator )binary_operator.RightExpression ;
              object value1 = constant_operator.Value ;
              if( constant_operator.Type.isKindOf( CType.BasicType ) == false ) {
                return false ;
              }
              try {
                // Numeric values and numeric text convert; text that is not a number, or a value
                // outside the Int32 range, is caught and leads to false.
                int value2 = Convert.ToInt32( value1 ) ;
                *value = value2 ;
                *operand_id = binary_operator.Operator ;
                return true ;
              }
              catch( FormatException ) {
              }
              catch( OverflowException ) {
              }
            }
          }
          else if( binary_operator.RightExpression.equal( this.LeftExpression ) == true && binary_operator.LeftExpression.isIdentifierOf( CExpressionIdentifier.ConstantOperator ) == true ) {
            CConstantOperator constant_operator = ( CConstantOperator )binary_operator.LeftExpression ;
            object value1 = constant_operator.Value ;
            if( constant_operator.Type.isKindOf( CType.BasicType ) == true ) {
              try {
                int value2 = Convert.ToInt32( value1 ) ;
                *value = value2 ;
                *operand_id = binary_operator.Operator ;
                return true ;
              }
              catch( FormatException ) {
              }
              catch( OverflowException ) {
              }
            }
          }
        }
      }
      catch( Exception ) {
      }
      return false ;
    }
  }
}
