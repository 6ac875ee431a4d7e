/*
 * A binary node whose type is always a new String object type from the symbol table and whose
 * identifier marks it as a string operator; children, printing and traversal come from the base
 * class.
 */
namespace TorvaDor.Java.Decompiler.Node.Expression
{
  using TorvaDor.Java.Collections;
  using TorvaDor.Java.Decompiler.Type;

  public class CBinaryStringOperator : CBinaryOperator {

    public CBinaryStringOperator( CExpression l_expression , CExpression r_expression ) : base( -1 , l_expression , r_expression ) {
    }

    public CBinaryStringOperator( ) : base( ) {
      this._operator = 0 ;
    }

    public override int getIdentifier( ) {
      return CExpressionIdentifier.BinaryStringOperator ;
    }

    public override CType getType( ) {
      return new CObjectType( CSymboltable.KeyTypeString ) ;
    }
  }
}
