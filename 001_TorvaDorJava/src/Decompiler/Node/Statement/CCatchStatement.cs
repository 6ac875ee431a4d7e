namespace TorvaDor.Java.Decompiler.Node.Statement
{
  using System; 
  using System.Collections;
  using System.Runtime.InteropServices;
  using TorvaDor.IO;
  using TorvaDor.Java.Collections;
  using TorvaDor.Java.IO;
  using TorvaDor.Java.Decompiler.Node.Expression;

  public class CCatchStatement : CStatement, IBlockStatement
  {
    /// <summary>
    /// Body of the clause. It may stay null, in which case the walkers skip it and emit prints an
    /// empty braced block.
    /// </summary>
    private CBlockStatement _block  = null;
    /// <summary>
    /// Enclosing statement as seen through IStatement. It is set only through Parent and never by
    /// the constructors.
    /// </summary>
    private IStatement _parent = null;
    private CDeclareStatement _declare_stmt;

    /// <summary>
    /// Only this constructor sets the declaration, which emit, Clone, contain, update, addCatchType
    /// and isFinallyCatch all read.
    /// </summary>
    public  CCatchStatement(CDeclareStatement declare_stmt)
    {
      _declare_stmt = declare_stmt;
    }

    public  CCatchStatement(CStatement parent) : base(parent)
    {
    }

    public  CCatchStatement()
    {
    }

    public override object Clone()
    {
      CCatchStatement clone = new CCatchStatement();
      clone.set(this);
      // The declaration and body are cloned, but the multi-catch list is shared by reference, so
      // once the list exists an addCatchType on either copy changes both.
      clone._declare_stmt = (_declare_stmt.Clone()) as CDeclareStatement;
      clone._catch_types = _catch_types;
      CBlockStatement block = _block;
      if (block != null)
      {
        clone._block = block.Clone() as CBlockStatement;
      }

      return clone;
    }

    public override int getIdentifier()
    {
      return (int)eID.eCatch;
    }

    /// <summary>
    /// Writes "catch(Type name)" and the body. A catch that only rethrows what a finally left
    /// (isFinallyCatch) is not written; a catch-any is written as Throwable.
    /// </summary>
    public override void emit(CJavaWriter jw)
    {
      if (isDisplay() && isFinallyCatch() == false)
      {
        TorvaDor.Control.Flow.Data.ILocalInfo local_info = _declare_stmt.getLocalInfo();
        string type_name;
        // A catch-any entry has no printable class, so Throwable is used as the header type.
        if (local_info.getType().getRealType().Equals(CSymboltable.KeyTypeAnyCatch))
        {
          type_name = IDS_TypeThrowable;
        }
        else
        {
          type_name = local_info.toStringOfType(CJavaDecompilerOption.OutClassName);
        }
        // Walks the extra types from last to first and prepends each one. With extras [A, B] and
        // declared type C, i=1 gives "B | C" and i=0 gives "A | B | C".
        for (int i = (_catch_types == null) ? -1 : _catch_types.Count - 1; i >= 0; i--)
        {
          type_name = ((TorvaDor.Control.Flow.Data.ILocalInfo)_catch_types[i]).toStringOfType(CJavaDecompilerOption.OutClassName) + " | " + type_name;
        }
        jw.WriteTab();
        jw.WriteLine(CJavaSymbol.IDS_Catch + "(" + type_name + " " + local_info.toStringOfName() + ")");
        CBlockStatement block = _block;
        if (block == null)
        {
          block = new CBlockStatement();
        }
        // Braces are forced even for a one-statement body, since Java requires them on a catch
        // clause.
        block.WriteBrace = true;
        block.emit(jw);
      }
      // Runs even when the clause itself is hidden, so whatever writeCode adds for this statement
      // is still written.
      base.writeCode((CTabbedWriter)jw);
    }

    private const string IDS_TypeThrowable = "Throwable";

    /// <summary>
    /// Extra caught types of a multi-catch. Each is a clone of the declaration's local info with
    /// its type replaced, and the list stays null until the first addCatchType that adds something.
    /// </summary>
    private ArrayList _catch_types = null;

    /// <summary>
    /// Adds another caught type of a multi-catch (entries of the exception table that share this
    /// handler). emit writes them before the declared type, joined by "|".
    /// </summary>
    public void addCatchType(object type_key)
    {
      TorvaDor.Java.Decompiler.ClassFile.Attribute.CJadaLocalVariableInfo info = _declare_stmt.getLocalInfo() as TorvaDor.Java.Decompiler.ClassFile.Attribute.CJadaLocalVariableInfo;
      // Nothing is added when the declaration's local info is not a CJadaLocalVariableInfo, or
      // when the key is the declared type itself.
      if (info == null || info.getType().getRealType().Equals(type_key))
      {
        return;
      }
      if (_catch_types == null)
      {
        _catch_types = new ArrayList();
      }
      // A duplicate key is dropped, so adding the same type twice leaves one entry.
      foreach (TorvaDor.Java.Decompiler.ClassFile.Attribute.CJadaLocalVariableInfo t in _catch_types)
      {
        if (t.getType().getRealType().Equals(type_key))
        {
          return;
        }
      }
      // Cloning keeps the variable's name and other info while only the type changes; emit uses
      // just the type string of these entries.
      info = info.Clone() as TorvaDor.Java.Decompiler.ClassFile.Attribute.CJadaLocalVariableInfo;
      info.setType(new TorvaDor.Java.Decompiler.Type.CObjectType(type_key));
      _catch_types.Add(info);
    }

    /// <summary>
    /// Only the body is passed to the collector; the declaration's expression is not.
    /// </summary>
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
      bool is_ = true;

      // The declaration is checked first, so a match on the caught variable returns without
      // visiting the body.
      if (_declare_stmt.contain(expr) == is_)
      {
        return true;
      }

      CBlockStatement block = _block;
      if (block != null)
      {
        return block.contain(expr);
      }
      else
      {
        return false;
      }
    }

    /// <summary>
    /// Replacement reaches both the declaration and the body, the same two places contain searches.
    /// </summary>
    public override void update(CExpression expr, CExpression update_expr)
    {
      _declare_stmt.update(expr, update_expr);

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

    /// <summary>
    /// True when this clause itself has the identifier or the body holds a statement with it; the
    /// declaration is not checked.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)] 
    public virtual bool contains(int stmt_id)
    {
      bool	contain = true;

      if (isIdentifierOf(stmt_id) == contain)
      {
        return true;
      }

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

    /// <summary>
    /// Setting a list reuses the existing block or wraps the list in a new one. Reading with no
    /// block gives null, not an empty list.
    /// </summary>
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

    /// <summary>
    /// True for a catch-any clause whose first statement, after skipping invalid, deleted, jsr and
    /// ret statements, is a throw of the caught variable itself, the pattern a finally block leaves in
    /// bytecode. A body that is empty or has only skipped statements gives false.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)] 
    public bool isFinallyCatch()
    {
      bool is_ = true;
      CStatement stmt;


      try
      {
        // Only catch-any clauses qualify; a typed catch falls through to the final return false.
        if (_declare_stmt.getLocalInfo().getType().getRealType().Equals(CSymboltable.KeyTypeAnyCatch)
         )
        {
          ArrayList body;
          CVariableOperator opr;
          int		i;
          CThrowStatement		throw_stmt = null;

          stmt = null;
          opr = null;

          CBlockStatement block = _block;
          if (block != null && block.Count > 0)
          {
            body = _block.Body;
            // Stops at the first statement that is not invalid, deleted, jsr or ret. If that
            // statement is not a throw, throw_stmt stays null and the result is false.
            for (i = 0; i < body.Count; i++)
            {
              stmt = (CStatement)body[i];

              if (stmt.isIdentifierOf(IDS_Invalid) == is_ || stmt.isStatusOf(DELETE) == is_)
              {
                continue;
              }
              if (stmt.isIdentifierOf(IDS_Jsr) == is_)
              {
                continue;
              }
              if (stmt.isIdentifierOf(IDS_Ret) == is_)
              {
                continue;
              }
              throw_stmt = stmt as CThrowStatement;
              break;
            }
            if (null == throw_stmt)
            {
              return false;
            }

            opr = throw_stmt.Expression as CVariableOperator;
            // The thrown expression must be a plain variable whose local info equals the caught
            // variable's. A body of [jsr, throw t], with t the caught variable, gives true; [throw
            // new X()] gives false.
            if (opr != null && opr.getLocalInfo().equal(_declare_stmt.getLocalInfo()) == is_)
            {
              return true;
            }
          }
          return false;
        }
      }
      catch (Exception e)
      {
        // Any exception while inspecting the clause is logged and counted as a finally catch, so
        // emit then hides the clause instead of failing.
        CJadaDebugger.WriteLine(e);
        return true;
      }

      return false;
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
