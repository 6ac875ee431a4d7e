/*
 * Models an array creation with initializer, "new T[]... { ... }", as a tree of values: each list
 * holds CExpression entries, nested initializer nodes among them, or nested ArrayLists for inner
 * dimensions. addInitValue grows the tree, using _work_tbl to send values with the same sink
 * accept key into the same inner list. emit writes "new", the class name and array suffix, then
 * _emit writes the brace lists recursively. Clone, equal, update, contain and setExpression each
 * recurse through the nested lists, handling expression entries and list entries separately.
 */
namespace TorvaDor.Java.Decompiler.Node.Expression
{
  using System;
  using System.Collections;
  using TorvaDor.IO;
  using TorvaDor.Java.Collections;
  using TorvaDor.Java.Decompiler.Type;
  using TorvaDor.Java.IO;

  /// <summary>
  ///  Expression to initialize array.
  /// </summary>
  public class CInitArrayExpression : CExpression
  {
    /// <summary>
    /// Symbol table.
    /// </summary>
    private ISymboltable _symbol_tbl;
    /// <summary>
    /// Type.
    /// </summary>
    private CType _type;
    /// <summary>
    ///  Initializing value for array.
    /// </summary>
    private System.Collections.ArrayList _root_init_value;
    /// <summary>
    /// Work area for initialize.
    /// </summary>
    private System.Collections.Hashtable _work_tbl;

    /// <summary>
    /// Number of items to output line feed.
    /// </summary>
    public static int NewLinePos = 1 ;

    /// <summary>
    /// Constructor for set parent node.
    /// </summary>
    /// <param name="parent">
    /// Parent node.
    /// </param>
    public CInitArrayExpression( CExpression parent ) : base( parent ) {
      // This form has no symbol table, which emit needs for the class name; Clone fills it in
      // afterwards.
      this._symbol_tbl = null ;
      this._root_init_value = null ;
      // Each instance gets its own grouping table; Clone does not copy it, so a clone starts new
      // groups on its next addInitValue.
      this._work_tbl = new System.Collections.Hashtable( ) ;
      this._type = new CType( ) ;
    }

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="symbol_tbl">
    /// Symbol table.
    /// </param>
    /// <param name="type">
    /// Type.
    /// </param>
    public CInitArrayExpression( ISymboltable symbol_tbl , CType type ) {
      this._symbol_tbl = symbol_tbl ;
      this._root_init_value = null ;
      this._work_tbl = new System.Collections.Hashtable( ) ;
      this._type = type ;
    }

    public override Object Clone( ) {
      // A plain CExpression filled from this node carries the base fields into the parent
      // constructor. The symbol table is shared, the type cloned and the value tree deep-copied;
      // with no values yet the copy gets an empty list instead of null, and emit then writes no
      // braces.
      CExpression expr = new CExpression( ) ;
      expr.set( this ) ;

      CInitArrayExpression copy_initialize_expression = new CInitArrayExpression( expr as CExpression ) ;
      copy_initialize_expression._symbol_tbl = this._symbol_tbl ;
      copy_initialize_expression._type = this._type.Clone( ) as CType ;
      System.Collections.ArrayList init_val_list = new System.Collections.ArrayList( ) ;
      this._copy_init_node( this._root_init_value , init_val_list ) ;
      copy_initialize_expression._root_init_value = init_val_list ;
      return copy_initialize_expression ;
    }

    public override int getIdentifier( ) {
      return CExpressionIdentifier.InitArrayExpression ;
    }

    public override bool equal( CExpression expr ) {
      CInitArrayExpression type_expression = expr as CInitArrayExpression ;
      if( type_expression != null ) {
        // Types are compared first, then the value trees entry by entry in order.
        if( this._type.equal( type_expression.getType( ) ) == true ) {
          System.Collections.ArrayList init_values = type_expression._root_init_value ;
          if( this._equal( this._root_init_value , init_values ) == true ) {
            return true ;
          }
        }
      }
      return false ;
    }

    public override CType getType( ) {
      return this._type.Clone( ) as CType ;
    }

    public override void update( CExpression expr , CExpression update_expr ) {
      // Needs a value tree; an entry equal to expr is replaced by a clone of update_expr, but the
      // insides of an entry are not searched.
      this._updateExpression( this._root_init_value , expr , update_expr ) ;
    }

    public override bool contain( CExpression expr ) {
      // Entries are matched with equal only, so an expression inside an entry, or inside a nested
      // initializer's values, is not found.
      return this._containExpression( this._root_init_value , expr ) ;
    }

    public override void setExpression( ArrayList expr_list , int added_expr_id ) {
      // Unlike contain, this descends into each entry through its own setExpression, so
      // subexpressions are collected too.
      bool bool_value = this.isIdentifierOf( added_expr_id ) ;
      if( bool_value == true ) {
        expr_list.Add( this ) ;
      }
      System.Collections.ArrayList val_list_tmp = this._root_init_value ;
      if( val_list_tmp != null ) {
        System.Collections.IEnumerator enumerator = val_list_tmp.GetEnumerator( ) ;
        if( enumerator.MoveNext( ) ) {
          do {
            CExpression expr = enumerator.Current as CExpression ;
            if( expr != null ) {
              expr.setExpression( expr_list , added_expr_id ) ;
            }
            else {
              System.Collections.ArrayList init_node = enumerator.Current as System.Collections.ArrayList ;
              if( init_node != null ) {
                this._setExpression( init_node , expr_list , added_expr_id ) ;
              }
            }
          }
          while( enumerator.MoveNext( ) ) ;
        }
      }
    }

    public override void emit( CJavaWriter jw ) {
      // getType returns a clone, so nothing here changes this node's type.
      CType expr_type = this.getType( ) ;
      string type_name = this._symbol_tbl.getClassName( expr_type.getRealType( ) , CJavaDecompilerOption.OutClassName ) ;
      // The type's Pointer count gives the array suffix; the brace list follows only when values
      // exist.
      jw.Write( CJavaSymbol.IDS_New + " " + type_name + TorvaDor.Java.Decompiler.Type.CType.getArrayString( expr_type.Pointer ) ) ;

      System.Collections.ArrayList vec = this._root_init_value ;
      this._emit( jw , expr_type , vec ) ;
    }

    public override void set( CExpression expr ) {
    }

    private void _copy_init_node( System.Collections.ArrayList org_list , System.Collections.ArrayList copy_list ) {
      if( org_list != null ) {
        System.Collections.IEnumerator itr = org_list.GetEnumerator( ) ;
        if( itr.MoveNext( ) ) {
          do {
            // Expression entries, nested initializers included, are cloned; list entries are
            // copied recursively into new lists; any other entry is dropped.
            CExpression child = itr.Current as CExpression ;
            if( child != null ) {
              copy_list.Add( child.Clone( ) ) ;
            }
            else {
              System.Collections.ArrayList init_node = itr.Current as System.Collections.ArrayList ;
              if( init_node != null ) {
                System.Collections.ArrayList tmp = new System.Collections.ArrayList( ) ;
                this._copy_init_node( init_node , tmp ) ;
                copy_list.Add( tmp ) ;
              }
            }
          }
          while( itr.MoveNext( ) ) ;
        }
      }
    }

    /// <summary>
    /// Lists of different lengths differ. An entry that is neither an expression nor a list is
    /// skipped.
    /// </summary>
    private bool _equal( System.Collections.ArrayList this_list , System.Collections.ArrayList target ) {
      int index ;
      if( this_list.Count != target.Count ) {
        return false ;
      }
      for( index = 0 ; index < this_list.Count ; index ++ ) {
        CExpression lexpr = this_list[index] as CExpression ;
        if( lexpr != null ) {
          CExpression rexpr = target[index] as CExpression ;
          if( rexpr != null ) {
            if( lexpr.equal( rexpr ) == false ) {
              return false ;
            }
            continue ;
          }
        }
        // Reached when either entry is not an expression; two lists are then compared recursively.
        System.Collections.ArrayList value1 = this_list[index] as System.Collections.ArrayList ;
        {
          if( value1 != null ) {
            System.Collections.ArrayList value2 = target[index] as System.Collections.ArrayList ;
            {
              if( value2 != null ) {
                if( this._equal( value1 , value2 ) == false ) {
                  return false ;
                }
                continue ;
              }
            }
          }
        }
      }
      return true ;
    }

    private void _setExpression( System.Collections.ArrayList initialize_list , System.Collections.ArrayList lv_list , int added_id ) {
      if( initialize_list != null ) {
        System.Collections.IEnumerator itr = initialize_list.GetEnumerator( ) ;
        if( itr.MoveNext( ) ) {
          do {
            CExpression expret = itr.Current as CExpression ;
            if( expret != null ) {
              expret.setExpression( lv_list , added_id ) ;
            }
            else {
              System.Collections.ArrayList init_node = itr.Current as System.Collections.ArrayList ;
              if( init_node != null ) {
                this._setExpression( init_node , lv_list , added_id ) ;
              }
            }
          }
          while( itr.MoveNext( ) ) ;
        }
      }
    }

    private void _updateExpression( System.Collections.ArrayList initialize_list , CExpression expr , CExpression update_expr ) {
      bool bool_value ;

      int index ;
      for( index = 0 ; index < initialize_list.Count ; index ++ ) {
        CExpression tmp = initialize_list[index] as CExpression ;
        if( tmp != null ) {
          bool_value = tmp.equal( expr ) ;
          if( bool_value == true ) {
            // Replacement happens in place in the list being walked, and each site gets its own
            // clone.
            initialize_list[index] = ( CExpression )update_expr.Clone( ) ;
          }
          continue ;
        }
        System.Collections.ArrayList initialize_node = initialize_list[index] as System.Collections.ArrayList ;
        {
          if( initialize_node != null ) {
            this._updateExpression( initialize_node , expr , update_expr ) ;
          }
        }
      }
    }

    private bool _containExpression( System.Collections.ArrayList initialize_list , CExpression expr ) {
      bool bool_value ;

      System.Collections.IEnumerator itr = initialize_list.GetEnumerator( ) ;
      if( itr.MoveNext( ) ) {
        do {
          CExpression tmp = itr.Current as CExpression ;
          if( tmp != null ) {
            bool_value = tmp.equal( expr ) ;
            if( bool_value == true ) {
              return true ;
            }
            continue ;
          }
          System.Collections.ArrayList init_node = itr.Current as System.Collections.ArrayList ;

          if( init_node != null ) {
            bool_value = this._containExpression( init_node , expr ) ;
            if( bool_value == true ) {
              return true ;
            }
          }
        }
        while( itr.MoveNext( ) ) ;
      }
      return false ;
    }

    private void _emit( CJavaWriter wr , CType type , System.Collections.ArrayList initialize_list ) {
      int comma_pos ;
      CInitArrayExpression init_arr ;

      // A null or empty list writes nothing, not even braces.
      if( initialize_list != null && initialize_list.Count != 0 ) {

        wr.Write( "{" ) ;
        System.Collections.IEnumerator vec_enumerator = initialize_list.GetEnumerator( ) ;
        // The indentation is captured before Tab is raised, so the closing brace lines up with the
        // level where the list started.
        string tab_buffer = wr.getTab( wr.Tab ) ;
        wr.WriteLine( "" ) ;
        wr.Tab ++ ;
        // The first entry gets no leading comma; the loop below writes the rest comma-first.
        wr.TabbedWrite( "" ) ;
        vec_enumerator.MoveNext( ) ;
        init_arr = vec_enumerator.Current as CInitArrayExpression ;
        if( init_arr != null ) {
          // A nested initializer of the same real type is written as a bare brace list; otherwise
          // new, its own class and array suffix are written before it.
          if( type.getRealType( ).Equals( init_arr.getType( ).getRealType( ) ) == true ) {
            // The outer type is passed down, not the nested node's own.
            init_arr._emit( wr , type , init_arr._root_init_value ) ;
          }
          else {
            // Force set class information from ambiguous type.

            wr.Write( " " ) ;
            CType etype = init_arr.getType( ) ;
            string init_type_class = this._symbol_tbl.getClassName( etype.getRealType( ) , CJavaDecompilerOption.OutClassName ) ;
            init_type_class = init_type_class + TorvaDor.Java.Decompiler.Type.CType.getArrayString( etype.Pointer ) ;
            wr.Write( CJavaSymbol.IDS_New + " " + init_type_class ) ;
            init_arr._emit( wr , etype , init_arr._root_init_value ) ;
            wr.Write( " " ) ;
          }
        }
        else {
          CExpression cstnt = vec_enumerator.Current as CExpression ;
          if( cstnt != null ) {
            wr.Write( " " ) ;
            cstnt.emit( wr ) ;
            wr.Write( " " ) ;
          }
          else {
            System.Collections.ArrayList val_vec = vec_enumerator.Current as System.Collections.ArrayList ;
            if( val_vec != null ) {
              // A bare nested list is written one tab level deeper, and the level is restored
              // afterwards.
              wr.Tab ++ ;
              this._emit( wr , type , val_vec ) ;
              wr.Tab -- ;
            }
          }
        }

        // comma_pos counts entries already written, and NewLinePos must not be 0 since it is the
        // divisor. With NewLinePos 1 every later entry starts a new line, so 1, 2, 3 print as "{",
        // " 1 ", ",2 ", ",3 ", "}" on separate lines; with NewLinePos 3 the breaks fall before the
        // 4th, 7th and so on.
        comma_pos = 1 ;
        if( vec_enumerator.MoveNext( ) ) {
          do {
            if( comma_pos % NewLinePos == 0 ) {
              wr.WriteLine( "" ) ;
              wr.TabbedWrite( "" ) ;
            }
            comma_pos ++ ;
            wr.Write( "," ) ;
            init_arr = vec_enumerator.Current as CInitArrayExpression ;
            if( init_arr != null ) {    //  Array type.
              if( type.getRealType( ).Equals( init_arr.getType( ).getRealType( ) ) == true ) {
                init_arr._emit( wr , type , init_arr._root_init_value ) ;
              }
              else {
                // Class force extraction from an ambiguous type.
                wr.Write( " " ) ;
                CType enew = init_arr.getType( ) ;
                string init_type_class = this._symbol_tbl.getClassName( enew.getRealType( ) , CJavaDecompilerOption.OutClassName ) ;
                init_type_class = init_type_class + TorvaDor.Java.Decompiler.Type.CType.getArrayString( enew.Pointer ) ;
                wr.Write( CJavaSymbol.IDS_New + " " + init_type_class ) ;
                init_arr._emit( wr , enew , init_arr._root_init_value ) ;
                wr.Write( " " ) ;
              }
            }
            else {
              CExpression cstnt = vec_enumerator.Current as CExpression ;
              if( cstnt != null ) {
                // Later scalar entries get only a trailing space, since the comma goes right
                // before them.
                cstnt.emit( wr ) ;
                wr.Write( " " ) ;
              }
              else {
                System.Collections.ArrayList val_vec = vec_enumerator.Current as System.Collections.ArrayList ;
                if( val_vec != null ) {
                  // A later nested list also starts on a new line before its brace.
                  wr.Tab ++ ;
                  wr.WriteLine( "" ) ;
                  wr.WriteTab( ) ;
                  this._emit( wr , type , val_vec ) ;
                  wr.Tab -- ;
                }
              }
            }
          }
          while( vec_enumerator.MoveNext( ) ) ;
        }
        // Undoes the Tab increase made after the opening brace.
        wr.Tab -- ;
        wr.WriteLine( "" ) ;
        wr.Write( tab_buffer ) ;
        wr.Write( "}" ) ;
      }
    }

    /// <summary>
    /// Set initial value list.
    /// </summary>
    /// <param name="initialize_list">
    /// Initialize value list.
    /// </param>
    public void setInitList( System.Collections.ArrayList initialize_list ) {
      // The list is kept by reference, so later changes by the caller show in this node and in
      // emit.
      this._root_init_value = initialize_list ;
    }

    /// <summary>
    /// Get initial value list.
    /// </summary>
    /// <returns>
    /// Get initialization value list.
    /// </returns>
    public System.Collections.ArrayList getInitList( ) {
      // Returns the live list, not a copy.
      return _root_init_value ;
    }

    /// <summary>
    /// Add initial value type.
    /// </summary>
    /// <param name="sink">
    /// Expression whose accept key groups the value.
    /// </param>
    /// <param name="source">
    /// Initial value expression.
    /// </param>
    public void addInitValue( CExpression sink , CExpression source ) {
      // Add initial value.
      if( this._root_init_value == null ) {
        this._root_init_value = new System.Collections.ArrayList( ) ;
      }

      // type_ptr is how many array levels the value already carries; a nested initializer counts
      // one more.
      int type_ptr = source.getType( ).Pointer ;
      System.Collections.ArrayList value_vec = this._root_init_value ;
      {
        if( source.isIdentifierOf( CExpressionIdentifier.InitArrayExpression ) == true ) {
          type_ptr ++ ;
        }
        // The first value for a sink's accept key opens its group: the gap between arr_lvl and
        // type_ptr is filled with new lists, each inside the previous one, and the innermost, or
        // the root when there is no gap, is stored under the key. Trace for Pointer 2 and scalar
        // values: v under key A gives [[v]], w under A gives [[v, w]], x under key B gives [[v,
        // w], [x]].
        if( this._work_tbl.ContainsKey( sink.getAccept( ) ) == false ) {
          int arr_lvl = _type.Pointer - 1 ;
          if( arr_lvl > type_ptr ) {
            uint top_pystr_indx ;
            for( top_pystr_indx = ( uint )( arr_lvl - type_ptr ) ; top_pystr_indx > 0 ; top_pystr_indx -- ) {
              System.Collections.ArrayList tmp = new System.Collections.ArrayList( ) ;
              value_vec.Add( tmp ) ;
              value_vec = tmp ;
            }
          }
          this._work_tbl.Add( sink.getAccept( ) , value_vec ) ;
        }
        else {
          // Later values for a known key go straight to that group's list, whatever their own
          // level.
          value_vec = this._work_tbl[sink.getAccept( )] as System.Collections.ArrayList ;
        }
        if( source.isIdentifierOf( CExpressionIdentifier.InitArrayExpression ) == true ) {
          value_vec.Add( source as CInitArrayExpression ) ;
        }
        else {
          value_vec.Add( source ) ;
        }
      }
    }
  }
}
