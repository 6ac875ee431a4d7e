namespace TorvaDor.Java.Decompiler.Node.Expression
{
  using System;
  using System.Collections;
  using TorvaDor.IO;
  using TorvaDor.Java.Collections;
  using TorvaDor.Java.Decompiler.Type;
  using TorvaDor.Java.IO;

  /// <summary>
  /// Provide expression for decompiling expression operator.
  /// </summary>
  public class CConstantOperator : CExpression
  {
    /// <summary>
    /// Symbol table with symbol table.
    /// </summary>
    protected ISymboltable _symbol_tbl;
    /// <summary>
    /// Constant type information.
    /// </summary>
    protected CType _type;
    /// <summary>
    /// Constant value key.
    /// </summary>
    protected object _constant_key;

    /// <summary>
    /// Constructor without parameter.<br/>
    /// This constructor is used only default constructor.
    /// </summary>
    public CConstantOperator() {
      this._symbol_tbl = null ;
      this._type = null ;
      this._constant_key = null ;
    }

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="symbol_tbl">
    /// Symbol table.
    /// </param>
    /// <param name="type">
    /// Constant type.
    /// </param>
    /// <param name="constant_key">
    /// Constant value key.
    /// </param>
    public CConstantOperator( ISymboltable symbol_tbl , CType type , object constant_key ) {
      this._symbol_tbl = symbol_tbl ;
      this._type = type ;
      this._constant_key = constant_key ;
    }

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="parent">
    /// Parent node of this expression.
    /// </param>
    /// <param name="tbl">
    /// Symbol table.
    /// </param>
    /// <param name="type">
    /// Constant type.
    /// </param>
    /// <param name="key">
    /// Constant key.
    /// </param>
    public CConstantOperator( CExpression parent , ISymboltable tbl , CType type , object key ) : base( parent ) {
      this._symbol_tbl = tbl ;
      this._type = type ;
      this._constant_key = key ;
    }

    public override Object Clone( ) {
      CConstantOperator expr = new CConstantOperator( ) ;
      expr.set( this ) ;
      return expr ;
    }

    public override int getIdentifier( ) {
      return CExpressionIdentifier.ConstantOperator ;
    }

    public override bool equal( CExpression expr ) {
      CConstantOperator operator_ = expr as CConstantOperator ;
      if( operator_ == null ) {
        return false ;
      }
      // Types match by category only: any two object types, or any two basic types, count as equal
      // here; exact comparison applies only to other kinds.
      CType     operator_type = operator_._type ;
      try {
        if( this._type == null ) {
          if( operator_type != null ) {
            return false ;
          }
        }
        else if( this._type.isKindOf( CType.ObjectType ) == true ) {
          if( operator_type.isKindOf( CType.ObjectType ) == false ) {
            return false ;
          }
        }
        else if( this._type.isKindOf( CType.BasicType ) == true ) {
          if( operator_type.isKindOf( CType.BasicType ) == false ) {
            return false ;
          }
        }
        else if( this._type.equal( operator_type ) == false ) {
          return false ;
        }
      }
      catch( NullReferenceException ) {
        return false ;
      }

      // A null ConstantKey on this node throws here; the catch above does not cover this call.
      if( this.ConstantKey.Equals( operator_.ConstantKey ) == true ) {
        return true ;
      }
      return false ;
    }

    /// <summary>
    /// Get data type.
    /// </summary>
    /// <returns>
    /// Type information of expression.
    /// </returns>
    public override CType getType( ) {
      // Returns a copy so callers can change the result without altering this node's type.
      return this._type.Clone( ) as CType ;
    }

    public override bool contain( CExpression expr ) {
      return this.equal( expr ) ;
    }

    /// <summary>
    /// Writes the constant as a Java literal. The symbol table holds the value as text: a number
    /// in decimal, a string or class name as it is in the constant pool. The type decides the
    /// form: strings are quoted, other object types are class literals, boolean and char values
    /// are spelled out, and long, float and double get their suffixes.
    /// </summary>
    public override void emit( CJavaWriter jw ) {
      jw.Write( this._toLiteral( ) ) ;
    }

    string _toLiteral( ) {
      object value = this.Value ;
      string text = Convert.ToString( value ) ;
      CType type = this._type ;
      if( type == null ) {
        return text ;
      }
      if( type.isKindOf( ( short )CType.Kinds.eNull ) == true ) {
        return CJavaSymbol.IDS_ValueNull ;
      }
      if( type.isKindOf( CType.ObjectType ) == true ) {
        object real_type = type.getRealType( ) ;
        if( type.Pointer == 0 && real_type != null && real_type.Equals( CSymboltable.KeyTypeString ) == true ) {
          return "\"" + _escape( text , '"' ) + "\"" ;
        }
        // ldc of a class entry: the type is the class itself.
        return this._symbol_tbl.getClassName( real_type , CJavaDecompilerOption.OutClassName ) + CType.getArrayString( type.Pointer ) + ".class" ;
      }
      if( type.isKindOf( CType.BasicType ) == false ) {
        return text ;
      }
      int bits = type.getExtendTypeKind( ) ;
      if( bits == ( int )CBasicType.BitKinds.eBoolean ) {
        if( text == CJavaSymbol.IDS_ValueTrue || text == CJavaSymbol.IDS_ValueFalse ) {
          return text ;
        }
        return ( text == CJavaSymbol.IDS_ValueConst0 ) ? CJavaSymbol.IDS_ValueFalse : CJavaSymbol.IDS_ValueTrue ;
      }
      if( bits == ( int )CBasicType.BitKinds.eChar ) {
        int code ;
        if( Int32.TryParse( text , out code ) == true && code >= 0 && code <= 0xFFFF ) {
          // A char value comes from a number, so its backslash is never escaped already.
          return ( code == '\\' ) ? "'\\\\'" : "'" + _escape( ( ( char )code ).ToString( ) , '\'' ) + "'" ;
        }
        return text ;
      }
      if( ( bits & ( int )CBasicType.BitKinds.eLong ) != 0 && ( bits & ( int )CBasicType.BitKinds.eInteger ) == 0 ) {
        return text + "L" ;
      }
      if( ( bits & ( int )( CBasicType.BitKinds.eFloat | CBasicType.BitKinds.eDouble ) ) != 0 ) {
        bool is_float = ( bits & ( int )CBasicType.BitKinds.eDouble ) == 0 ;
        double d ;
        if( Double.TryParse( text , System.Globalization.NumberStyles.Float , System.Globalization.CultureInfo.CurrentCulture , out d ) == false
         && Double.TryParse( text , System.Globalization.NumberStyles.Float , System.Globalization.CultureInfo.InvariantCulture , out d ) == false ) {
          return text ;
        }
        string class_name = is_float ? "Float" : "Double" ;
        if( Double.IsNaN( d ) == true ) {
          return class_name + ".NaN" ;
        }
        if( Double.IsInfinity( d ) == true ) {
          return class_name + ( ( d > 0 ) ? ".POSITIVE_INFINITY" : ".NEGATIVE_INFINITY" ) ;
        }
        string r = is_float ? ( ( float )d ).ToString( "R" , System.Globalization.CultureInfo.InvariantCulture )
                            : d.ToString( "R" , System.Globalization.CultureInfo.InvariantCulture ) ;
        if( r.IndexOf( '.' ) < 0 && r.IndexOf( 'E' ) < 0 ) {
          r += ".0" ;
        }
        return is_float ? r + "F" : r ;
      }
      return text ;
    }

    /// <summary>
    /// Escapes a string or char literal body for Java source.
    /// </summary>
    static string _escape( string text , char quote ) {
      System.Text.StringBuilder sb = new System.Text.StringBuilder( ) ;
      foreach( char c in text ) {
        switch( c ) {
        // With Utf8Output 1 the reader has already escaped backslashes and characters outside ASCII.
        case '\\' : sb.Append( TorvaDor.Java.DisAssembler.CJavaDisAssemblerOption.Utf8Output == 0 ? "\\\\" : "\\" ) ; break ;
        case '\n' : sb.Append( "\\n" ) ; break ;
        case '\r' : sb.Append( "\\r" ) ; break ;
        case '\t' : sb.Append( "\\t" ) ; break ;
        case '\b' : sb.Append( "\\b" ) ; break ;
        case '\f' : sb.Append( "\\f" ) ; break ;
        default :
          if( c == quote ) {
            sb.Append( '\\' ).Append( c ) ;
          }
          else if( c < 0x20 || c == 0x7F ) {
            sb.Append( String.Format( "\\u{0:x4}" , ( int )c ) ) ;
          }
          else {
            sb.Append( c ) ;
          }
          break ;
        }
      }
      return sb.ToString( ) ;
    }

    public override void setExpression( System.Collections.ArrayList expr_list , int added_expr_id ) {
      if( this.isIdentifierOf( added_expr_id ) == true ) {
        expr_list.Add( this ) ;
      }
    }

    public override void set( CExpression expr ) {
      // Throws InvalidCastException if the source is not a CConstantOperator, and
      // NullReferenceException if its type is null.
      CConstantOperator expr_operator = ( CConstantOperator )expr ;
      this._acceptable      = expr_operator._acceptable ;
      this._bit_kind        = expr_operator._bit_kind ;
      this._constant_key    = expr_operator._constant_key ;
      // The symbol table is shared with the source, not copied; only the type is cloned.
      this._symbol_tbl      = expr_operator._symbol_tbl ;
      this._type            = expr_operator._type.Clone( ) as CType ;
    }

    /// <summary>
    /// Symbol table.
    /// </summary>
    public virtual ISymboltable SymbolTable {
      get {
        return this._symbol_tbl ;
      }
      set {
        this._symbol_tbl = value ;
      }
    }

    /// <summary>
    /// Constant value key.
    /// </summary>
    public virtual object ConstantKey {
      get {
        return this._constant_key ;
      }
      set {
        this._constant_key = value ;
      }
    }

    /// <summary>
    /// Constant value.
    /// </summary>
    public virtual object Value {
      get {
        // Resolved on each read through the symbol table, so a null table throws here.
        return this._symbol_tbl.getValue( this.ConstantKey ) ;
      }
    }

    public CType Type {
      get {
        return this._type ;
      }
      set {
        // Every assignment writes the new type to the console.
        Console.WriteLine( value ) ;
        this._type = value ;
      }
    }
  }
}
