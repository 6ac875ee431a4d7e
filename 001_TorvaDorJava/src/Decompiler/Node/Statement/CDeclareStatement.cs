/*
 * Represents a local variable declaration whose expression is either a bare variable operator or
 * an assignment to one. toString builds the text from the local info's access flags and type,
 * followed by the expression's own output. emit adds the semicolon and any writeCode output.
 * getLocalInfo extracts the variable's info from either form, which is how a catch clause names
 * its caught variable.
 */
namespace TorvaDor.Java.Decompiler.Node.Statement
{
  using System;
  using System.Collections;
  using TorvaDor.Control.Flow.Data;
  using TorvaDor.Java.Decompiler.Node.Expression;
  using TorvaDor.Java.Decompiler.ClassFile.Attribute;
  using TorvaDor.Java.IO;
  using TorvaDor.IO;

  public class CDeclareStatement : CStatement
  {
    /// <summary>
    /// Takes over the assignment's expression, so the declaration prints as an initialised
    /// variable. A null argument leads to ArgumentException.
    /// </summary>
    public  CDeclareStatement(CAssignStatement assign_statement) : base(assign_statement)
    {
      if(assign_statement == null)
        throw new ArgumentException();

      _expression = assign_statement.Expression;
    }

    public  CDeclareStatement(ILocalInfo local_info)
    {
      if(local_info == null)
        throw new ArgumentException();

      // Wraps the local info in a variable operator, giving a declaration with no initialiser.
      _expression = new CVariableOperator((object)local_info as CJadaLocalVariableInfo);
    }

    public  CDeclareStatement(CDeclareStatement org) : base(org)
    {
      if(org == null)
        throw new ArgumentNullException();
      _expression = org.Expression;
    }

    public  CDeclareStatement()
    {
    }

    public override object Clone()
    {
      CDeclareStatement clone = new CDeclareStatement();

      clone.set(this);

      return clone;
    }

    public override int getIdentifier()
    {
      return (int)eID.eDeclare;
    }

    /// <summary>
    /// Empty text means the declaration is hidden; only the writeCode output then appears.
    /// </summary>
    public override void emit(CJavaWriter jw)
    {
      String emit_text = toString(jw.Tab);
      if (emit_text.Length > 0)
      {
        jw.TabbedWriteLine(emit_text + ";");
      }
      base.writeCode((CTabbedWriter)jw);
    }

    public override void setExpression(ArrayList expr_list, int added_expr_id)
    {
      CExpression expr = _expression;
      if (expr != null)
      {
        expr.setExpression(expr_list, added_expr_id);
      }
    }

	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] 
    public override bool contain(CExpression expr)
    {
      CExpression expression = _expression;
      if (expression != null)
      {
        return expression.contain(expr); 
      }

      return false;
    }

    public override void update(CExpression expr, CExpression update_expr)
    {
      bool		is_replace = true;

      CExpression expression = _expression;
      if (expression != null)
      { 
        // When the whole expression is the target, it is replaced by a clone of the new one, so
        // this declaration never shares that node with the caller. Otherwise the replacement is
        // pushed down into the expression.
        if (expression.equal(expr) == is_replace)
        {
          _expression = (CExpression)update_expr.Clone();
        }
        else
        {
          _expression.update(expr, update_expr);
        }
      }
    }

    public override String toString(int tab)
    {
      bool is_contain = true;

      int bit_s = _bit_status;

      if ((bit_s & IBID_DisableDecompile) == 0)
      {
        if ((bit_s & IBID_ReadOnly) != 0)
        {
          if (CJavaDecompilerOption.outByteInfoOf(CJavaDecompilerOption.IDR_ReadOnlyIgnore) == CJavaDecompilerOption.BIT_ON)
          {
            return "";
          }
        }

        CExpression expression = _expression;
        if (expression != null && expression.isDisplay() == is_contain &&
          this.isDisplay() == is_contain)
        {
          CJavaStringWriter emit_writer = new CJavaStringWriter();
          emit_writer.Tab = tab;
         
          // The writer's DECLARE flag is on only while the type and expression are written, and it
          // is reset before the text is returned.
          emit_writer.DECLARE = true;
          ILocalInfo local_info = getLocalInfo();
          String accFlag = local_info.getAccessFlagString();
          // The access flag string and its trailing space are written only when the string is
          // non-empty.
          if (accFlag.CompareTo("") != 0)
            emit_writer.Write(accFlag + " ");

          emit_writer.Write(local_info.toStringOfType(CJavaDecompilerOption.OutClassName)+ " ");
        
          CExpression expr = _expression;
          if (expr != null)
          {
            expr.emit(emit_writer);
          }
        
          emit_writer.DECLARE = false;

          return emit_writer.toString();
        }
      }

      return "";
    }

    public override CExpression Expression
    {
      set
      {
        if(value == null)
          throw new ArgumentException();

        // Only an assignment or a variable operator is accepted, the two forms getLocalInfo
        // understands. Anything else, or null, throws ArgumentException.
        if((value.isIdentifierOf(IDS_AssignExpr)) ||
            (value.isIdentifierOf(IDS_VarOpe)))
        {
          _expression = value;
          return;
        }
        throw new ArgumentException();
      } 
    }

    /// <summary>
    /// Returns null when there is no expression, or when it is an assignment whose left side is not
    /// a plain variable.
    /// </summary>
    public ILocalInfo getLocalInfo()
    {
      CVariableOperator operand = _expression as CVariableOperator;
      if (operand != null)
      {
        return operand.getLocalInfo();
      }
      else
      {
        CAssignExpression assign_expr = _expression as CAssignExpression;
        if (assign_expr != null)
        {
          operand = assign_expr.LeftExpression as CVariableOperator;
          if (operand != null)
          {
            return operand.getLocalInfo();
          }
        }
      }
      return null;
    }
  };
}
