/*
 * Represents the try part of a try statement: the keyword followed by a body block. Every walker
 * forwards to the block, and does nothing or answers false or null when there is none. Catch
 * clauses are separate statements with the same block-holding shape.
 */
namespace TorvaDor.Java.Decompiler.Node.Statement
{
  using System.Collections;
  using System.Runtime.InteropServices;

  using TorvaDor.IO;
  using TorvaDor.Java.Collections;
  using TorvaDor.Java.IO;
  using TorvaDor.Java.Decompiler.Node.Expression;

  public class CTryStatement : CStatement, IBlockStatement
  {
    private CBlockStatement _block  = null;
    private IStatement _parent = null;

    /// <summary>
    /// The given block is used as is and may be null, unlike the other constructors, which start
    /// with an empty block.
    /// </summary>
    public  CTryStatement(CBlockStatement block)
    {
      _block = block;
    }

    public  CTryStatement(CStatement parent) : base(parent)
    {
      _block = new CBlockStatement();
    }

    public  CTryStatement()
    {
      _block = new CBlockStatement();
    }

    public override object Clone()
    {
      // The body is cloned separately after set, so the clone gets its own block.
      CTryStatement clone = new CTryStatement();

      clone.set(this);

      CBlockStatement block = _block;
      if (block != null)
      {
        clone._block = block.Clone() as CBlockStatement;
      }

      return clone;
    }

    public override void emit(CJavaWriter jw)
    {
      jw.WriteTab();
      jw.WriteLine(CJavaSymbol.IDS_Try);

      // The body is written without a null check, so a try built with a null block needs one
      // before emit. Unlike a catch clause, braces are left to the block's own WriteBrace setting.
      _block.emit(jw);
      base.writeCode((CTabbedWriter)jw);
    }

    public override int getIdentifier()
    {
      return (int)eID.eTry;
    }

    public override void setExpression(ArrayList expr_list, int added_expr_id)
    {
      CBlockStatement block = _block;
      if (block != null)
      {
        block.setExpression(expr_list, added_expr_id);
      }
    }

    [return: MarshalAs(UnmanagedType.U1)] 
    public override bool contain(CExpression expr)
    {
      // With no block, nothing can match and the answer is false.
      CBlockStatement block = _block;
      if (block != null)
        return block.contain(expr);
      else
        return false;
    }

    public override void update(CExpression expr,  CExpression update_expr)
    {
      CBlockStatement block = _block;
      if (block != null)
      {
        block.update(expr, update_expr);
      }
    }

    public override void sort_code()
    {
      CBlockStatement block = _block;
      if (block != null)
      {
        block.sort_code();
      }
    }

    public override void setStatement(ArrayList stmt_list, int collect_stmt_id)
    {
      CBlockStatement block = _block;
      if (block != null)
      {
        block.setStatement(stmt_list, collect_stmt_id);
      }
    }

    [return: MarshalAs(UnmanagedType.U1)] 
    public virtual bool contains(int stmt_id)
    {
      bool	contain = true;

      // True when this statement has the identifier itself or any statement in the body does.
      if (isIdentifierOf(stmt_id) == contain)
        return true;

      CBlockStatement block = _block;
      if (block != null)
      {
        return block.contains(stmt_id);
      }

      return false;
    }

    [return: MarshalAs(UnmanagedType.U1)] 
    public override bool lastStatementIs(int bit_kind)
    {
      CBlockStatement block = _block;
      // Answers for the body's last statement, and gives false when there is no body.
      return (block == null) ? false : block.lastStatementIs(bit_kind);
    }

    public virtual IStatement Parent
    {
      get
      {
        return this._parent;
      }
      set
      {
        this._parent = value;
      }
    }

    public virtual ArrayList Body
    {
      // Setting a list reuses the existing block or wraps the list in a new one. Reading with no
      // block gives null.
      set
      {
        CBlockStatement block = _block;
        if (block != null)
        {
          block.Body = value;
        }
        else
        {
          _block = new CBlockStatement(value);
        }
      }
      get
      {
        CBlockStatement block = _block;
        return (block == null) ? null : block.Body;
      }
    }

    public virtual CBlockStatement Block
    {
	  get
	  {
        return this._block;
	  }
	  set
	  {
        this._block = value;
      }
    }
  };
}
