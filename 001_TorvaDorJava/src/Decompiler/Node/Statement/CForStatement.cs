/*
 * Represents a for loop with an init statement, a condition held in the inherited _expression, a
 * body block and a block of update statements. emit chooses between plain Java and a form that
 * follows each header part with its writeCode output, depending on the bytecode output option.
 * Most walkers visit the condition, init, body and update block, so a search or replacement
 * reaches the header as well as the body. The body's count of non-disabled statements decides
 * whether a loop prints as an empty ";", an unbraced statement or a braced block.
 */
namespace TorvaDor.Java.Decompiler.Node.Statement
{
  using System;
  using System.Collections;
  using System.Runtime.InteropServices;
  using TorvaDor;
  using TorvaDor.Control.Flow;
  using TorvaDor.IO;
  using TorvaDor.Java.IO;
  using TorvaDor.Java.Collections;
  using TorvaDor.Java.Decompiler.Node.Expression;

  public class CForStatement : CConditionStatement, IBlockStatement
  {

    private IStatement _parent = null;

    /// <summary>
    /// Loop body; the number of its non-disabled statements picks among the three output shapes in
    /// _emit and _emitJavaAndCode.
    /// </summary>
    public CBlockStatement _block = null;

    /// <summary>
    /// Init part. Both constructors start it as an empty CStatement, and the header prints it
    /// through toString.
    /// </summary>
    public CStatement _init_stmt = null;

    /// <summary>
    /// Update part, printed comma-separated between the condition and the closing parenthesis.
    /// </summary>
    public CBlockStatement _update_block = null;

    public  CForStatement(CConditionStatement parent) : base(parent)
    {
      _init_stmt  = new CStatement();
      _update_block = new CBlockStatement();
    }

    public  CForStatement()
    {
      _init_stmt  = new CStatement();
      _update_block = new CBlockStatement();
    }

    public override object Clone()
    {
      // The init and update parts are cloned here; the body is not copied in this method.
      CForStatement clone = new CForStatement();

      clone.set(this);

      CStatement stmt = _init_stmt;
      if (stmt != null)
      {
        clone._init_stmt = (CStatement)stmt.Clone();
      }

      CBlockStatement update_stmt = _update_block;
      if (update_stmt != null)
      {
        clone._update_block  = (CBlockStatement)update_stmt.Clone();
      }

      return clone;
    }
    public override void emit(CJavaWriter jw)
    {
      // When the bytecode bit of the output option is off, plain Java is written; otherwise each
      // header part is followed by its attached code.
      if (CJavaDecompilerOption.outByteInfoOf((int)CJavaDecompilerOption.BitOut.BIT_BYTECODE) == 0)
      {
        _emit(jw);
      }
      else
      {
        _emitJavaAndCode(jw);
      }
    }

    public override int getIdentifier()
    {
      return (int)eID.eFor;
    }

    public override void setExpression(ArrayList expr_list, int added_expr_id)
    {
      // The condition is visited without a null check, so it must be set. The other three parts
      // are skipped when null.
      _expression.setExpression(expr_list, added_expr_id);
      CStatement stmt = _init_stmt;
      if (stmt != null)
      {
        stmt.setExpression(expr_list, added_expr_id);
      }
      CBlockStatement block = _block;
      if (block != null)
      {
        block.setExpression(expr_list, added_expr_id);
      }
      CBlockStatement update_block = _update_block;
      if (update_block != null)
      {
        update_block.setExpression(expr_list, added_expr_id);
      }
    }

    [return: MarshalAs(UnmanagedType.U1)] 
    public override bool contain(CExpression expr)
    {
      bool	is_contain = true;

      if (_expression.contain(expr) == is_contain)
        return true;

      CStatement init_stmt = _init_stmt;
      if (init_stmt != null && init_stmt.contain(expr) == is_contain)
      {
        return true;
      }

      CBlockStatement block = _block;
      if (block != null && block.contain(expr) == is_contain)
      {
        return true;
      }

      CBlockStatement update_block = _update_block;
      if (update_block != null)
      {
        return update_block.contain(expr);
      }

      return false;
    }

    public override void update(CExpression expr,  CExpression update_expr)
    {
      base.update(expr, update_expr);

      CStatement init_stmt = _init_stmt;
      if (init_stmt != null)
      {
        init_stmt.update(expr, update_expr);
      }
      CBlockStatement block = _block;
      if (block != null)
      {
        block.update(expr, update_expr);
      }
      CBlockStatement update_block = _update_block;
      if (update_block != null)
      {
        update_block.update(expr, update_expr);
      }
    }

    public override void sort_code()
    {
      base.sort_code();

      // Unlike the other walkers, this one uses init, body and update without null checks, so all
      // three must be set before sorting.
      _init_stmt.sort_code();

      _block.sort_code();

      _update_block.sort_code();
    }

    public override void setStatement(ArrayList stmt_list, int collect_stmt_id)
    {
      bool	contain = true;

      // Only the init statement itself is tested against the identifier, while the body and update
      // blocks are searched recursively.
      if (_init_stmt.isIdentifierOf(collect_stmt_id) == contain)
        stmt_list.Add(_init_stmt);

      CBlockStatement block = _block;
      if (block != null)
      {
        block.setStatement(stmt_list, collect_stmt_id);
      }
      CBlockStatement update_block = _update_block;
      if (update_block != null)
      {
        update_block.setStatement(stmt_list,collect_stmt_id);
      }
    }

    [return: MarshalAs(UnmanagedType.U1)] 
    public virtual bool contains(int stmt_id)
    {
      // Only this loop and its body are searched; the init and update statements are not.
      bool	contain = true;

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
      // A for loop reports no last statement kind, whatever its body ends with.
      return false;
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

    private void	_emit(CJavaWriter jw)
    {
      bool	is_contain = true;

      jw.TabbedWrite("for");
      jw.Write("( ");
      // NO_TAB stays on while the header pieces are written inline, so nested output does not
      // indent. It is cleared before the closing parenthesis.
      jw.NO_TAB = true;
      jw.Write(_init_stmt.toString(jw.Tab));
      jw.Write("; ");
      _expression.emit(jw);
      jw.Write("; ");

      bool	is_newline = false;

      CBlockStatement update_block = _update_block;
      if (update_block != null)
      {
        ArrayList  update_list = update_block.Body;
        if (0 < update_list.Count)
        {
          bool	is_ = false;

          String  indent = jw.getTab(jw.Tab + 1);

          // More than one non-disabled update puts each update on its own line. With updates a and
          // b, a newline follows "; ", then a line of indent plus "  a", then a line of indent
          // plus " ,b".
          if (_update_block.CountWithoutDisable > 1)
          {
            is_newline = true;
            jw.WriteLine("");
          }
          else
          {
            is_newline = false;
          }

          for (int i=0; i<update_list.Count; i++)
          {
            CStatement stmt = (CStatement)update_list[i];
            // Hidden updates are skipped and get no separator, because is_ is set only after a
            // statement has been written.
            if (stmt.isDisplay() == is_contain)
            {
              if (is_newline == is_contain)
              {
                jw.Write(indent);
                if (is_ == is_contain)
                  jw.Write(" ,");
                else
                  jw.Write("  ");
                jw.WriteLine(stmt.toString(jw.Tab));
              }
              else
              {
                // A single update is written inline, giving "for( init; cond; upd )".
                if (is_ == is_contain)
                  jw.Write(",");
                jw.Write(stmt.toString(jw.Tab));
              }
              is_ = true;
            }
          }
        }
      }

      jw.NO_TAB = false;
      // After multi-line updates the parenthesis goes on its own tabbed line; otherwise it follows
      // the update after a space.
      if (is_newline == is_contain)
      {
        jw.TabbedWrite(")");
      }
      else
      {
        jw.Write(" )");
      }

      switch (_block.CountWithoutDisable)
      {
        // An empty body prints as "for(...);" followed by the init statement's writeCode output.
        case 0	:
          jw.WriteLine(";");
          _init_stmt.writeCode((CTabbedWriter)jw);
        break;
        // One statement is written without braces.
        case 1	:
          jw.WriteLine("");
          _block.WriteBrace = false;
          _block.emit(jw);
        break;
        // Two or more statements get braces and a trailing blank line.
        default:
          jw.WriteLine("");
          _block.WriteBrace = true;
          _block.emit(jw);
          jw.WriteLine("");
        break;
      }
    }

    private	void	_emitJavaAndCode(CJavaWriter jw)
    {
      bool	is_contain = true;

      jw.TabbedWrite(CJavaSymbol.IDS_For);
      jw.Write("( ");
      jw.NO_TAB = true;
      jw.Write("	");
      jw.Write(_init_stmt.toString(jw.Tab));
      jw.WriteLine("");

      // Header lines after the first are indented one extra level; the indent is undone just
      // before the closing parenthesis.
      jw.Tab++;
      jw.NO_TAB = false;
      _init_stmt.writeCode((CTabbedWriter)jw);
      jw.TabbedWrite("; ");
      jw.NO_TAB = true;

      _expression.emit(jw);
      jw.WriteLine("");
      jw.NO_TAB = false;

      // Code attached to the loop itself is written after the condition line.
      base.writeCode(jw);
      jw.TabbedWrite("; ");

      CBlockStatement update_block = _update_block;
      if (update_block != null)
      {
        ArrayList  decl_list = update_block.Body;
        if (0 < decl_list.Count)
        {
          bool	is_ = false;

          for (int i=0; i<decl_list.Count; i++)
          {
            CStatement stmt = (CStatement)decl_list[i];
            int bit_s = stmt._bit_status;
            // Disabled updates are skipped, and so are read-only ones when the read-only-ignore
            // option is on.
            if ((bit_s & CStatement.IBID_DisableDecompile) != 0)
            {
              continue;
            }

            if ((bit_s & CStatement.IBID_ReadOnly) != 0)
            {
              if (CJavaDecompilerOption.outByteInfoOf(CJavaDecompilerOption.IDR_ReadOnlyIgnore) == CJavaDecompilerOption.BIT_ON)
              {
                continue;
              }
            }

            // The first written update gets no prefix if it is first in the list, and two spaces
            // if earlier ones were skipped; later ones get " ,". For example, [disabled, a, b]
            // writes "  a" and then " ,b".
            if (is_ == is_contain)
            {
              jw.TabbedWrite(" ,");
            }
            else if (i > 0)
            {
              jw.TabbedWrite("  ");
            }
            is_ = true;
            jw.WriteLine(stmt.toString(jw.Tab));
            stmt.writeCode((CTabbedWriter)jw);
          }
        }
        else {
          // With no updates, the line after "; " is simply ended.
          jw.WriteLine("");
        }
      }
      else {
        jw.WriteLine("");
      }
      jw.NO_TAB = false;

      jw.Tab--;
      jw.TabbedWrite(")");

      // An empty body writes only ";" here, because the init statement's code was already written
      // after the init line.
      switch (_block.CountWithoutDisable)
      {
        case 0	:
          jw.WriteLine(";");
        break;
        case 1	:
          jw.WriteLine("");
          _block.WriteBrace = false;
          _block.emit(jw);
        break;
        default:
          jw.WriteLine("");
          _block.WriteBrace = true;
          _block.emit(jw);
          jw.WriteLine("");
        break;
      }
    }

    public CStatement getInitStatement()
    {
      return _init_stmt;
    }

    public CBlockStatement getUpdateStatements()
    {
      return _update_block;
    }

    public void setInitStatement(CStatement init_stmt)
    {
      _init_stmt = init_stmt;
    }

    public void setUpdateStatements(CBlockStatement update_stmts)
    {
      _update_block = update_stmts;
    }
  };
}
