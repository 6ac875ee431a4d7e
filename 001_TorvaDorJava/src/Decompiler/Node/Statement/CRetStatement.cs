/*
 * Represents a ret instruction, which returns from a jsr subroutine, printed as "ret" followed by
 * its CRetExpression. The walkers act directly on that expression, and update replaces it outright
 * when it is the target. Every constructor sets the value-2 bit of _bit_status, as CJsrStatement's
 * constructors do.
 */
namespace TorvaDor.Java.Decompiler.Node.Statement
{
  using System;
  using System.Collections;
  using System.Runtime.InteropServices;

  using TorvaDor.IO;
  using TorvaDor.Java.Collections;
  using TorvaDor.Java.IO;
  using TorvaDor.Java.Decompiler.Node.Expression;

  public class CRetStatement : CStatement
  {
    public  CRetStatement(CRetExpression ret_expr) : base(ret_expr)
    {
      _bit_status |= 2;
    }

    public  CRetStatement(CStatement parent) : base(parent)
    {
      _bit_status |= 2;
    }

    public  CRetStatement()
    {
      _bit_status |= 2;
    }

    public override object Clone()
    {
      CRetStatement clone = new CRetStatement();

      clone.set(this);

      return clone;
    }

    public override int getIdentifier()
    {
      return (int)eID.eRet;
    }

    public override void setExpression(ArrayList expr_list, int added_expr_id)
    {
      // The expression is used without a null check, so it must be set before any walk; the
      // Expression setter is the shown way to set it.
      _expression.setExpression(expr_list, added_expr_id);
    }

    [return: MarshalAs(UnmanagedType.U1)] 
    public override bool contain(CExpression expr)
    {
      return _expression.contain(expr);
    }

    public override void update(CExpression expr,
      CExpression update_expr)
    {
      bool	is_replace = true;

      if (_expression.equal(expr) == is_replace)
      {
        // The replacement is cloned and cast to CRetExpression, so update_expr must be one; any
        // other type throws InvalidCastException.
        _expression = (CRetExpression)update_expr.Clone();
      }
      else
      {
        _expression.update(expr,update_expr);
      }
    }

    public override void emit(CJavaWriter jw)
    {
      String emit_text = toString(jw.Tab);
      if (emit_text.Length > 0)
      {
        // The text and the semicolon go on the same tabbed line, and writeCode output follows it.
        jw.TabbedWrite(emit_text);
        jw.WriteLine(";");
      }

      base.writeCode((CTabbedWriter)jw);
    }

    public override string toString(int tab)
    {
      CJavaStringWriter emit_writer;

      int bit_s = _bit_status;

      // Returns "" when either the read-only bit or the disabled bit is set.
      if ((bit_s & (IBID_ReadOnly | IBID_DisableDecompile)) == 0)
      {
        if ((bit_s & IBID_ReadOnly) != 0)
        {
          if (CJavaDecompilerOption.outByteInfoOf(CJavaDecompilerOption.IDR_ReadOnlyIgnore) == CJavaDecompilerOption.BIT_ON)
          {
            return "";
          }
        }

        emit_writer = new CJavaStringWriter();
        emit_writer.Tab = tab;

        emit_writer.Write("ret ");
        // The writer carries the caller's tab level, so the expression's output is indented
        // consistently with the statement.
        _expression.emit(emit_writer);

        return emit_writer.toString();
      }

      return "";
    }

    public override CExpression Expression
    {
      set
      {
        // Only a CRetExpression is accepted; anything else, including null, throws
        // ArgumentException.
        if ((value is CRetExpression) == false)
        {
          throw new ArgumentException();
        }

        _expression = value;
      } 
    }
  };
}
