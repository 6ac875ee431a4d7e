/*
 * Represents a jsr subroutine call from bytecode, printed as "jsr" followed by the target label's
 * name and number, both looked up in a label table. set copies the label table and key, and Clone
 * relies on it to do so. Every constructor sets the value-2 bit of _bit_status.
 */
namespace TorvaDor.Java.Decompiler.Node.Statement
{
  using System;
  using TorvaDor.IO;
  using TorvaDor.Java.Collections;
  using TorvaDor.Java.IO;
  using TorvaDor.Java.Decompiler.Node.Expression;

  public class CJsrStatement : CStatement
  {
    /// <summary>
    /// Label table that resolves _jsr_label_key into a name and number. Only the two-argument
    /// constructor and setLabelTable set it.
    /// </summary>
    private CLabeltable _label_tbl = null;

    private object _jsr_label_key = null;

    public  CJsrStatement(CLabeltable label_tbl, object jsr_label_key)
    {
      _label_tbl     = label_tbl;
      _jsr_label_key = jsr_label_key;

      _bit_status |= 2;
    }

    public  CJsrStatement(CStatement parent) : base(parent)
    {
      _jsr_label_key = null;

      _bit_status |= 2;
    }

    public  CJsrStatement()
    {
      _jsr_label_key = null;

      _bit_status |= 2;
    }

    public override object Clone()
    {
      CJsrStatement clone = new CJsrStatement();

      clone.set(this);

      return clone;
    }

    public override int getIdentifier()
    {
      return (int)eID.eJsr;
    }

    public override void set(CStatement stmt)
    {
      // The cast throws InvalidCastException when stmt is not a CJsrStatement.
      CJsrStatement this_stmt = (CJsrStatement)stmt;

      base.set(stmt);

      // The label table is shared with the source statement, not copied.
      _label_tbl     = this_stmt._label_tbl;
      _jsr_label_key = this_stmt._jsr_label_key;
    }

    public override void emit(CJavaWriter jw)
    {
      String emit_text = toString(jw.Tab);
      if (emit_text.Length > 0)
      {
        jw.TabbedWriteLine(emit_text + ";");
      }

      base.writeCode((CTabbedWriter)jw);
    }

    public override string toString(int tab)
    {
      int bit_s = _bit_status;

      // Text is produced only when neither the read-only bit nor the disabled bit is set.
      // Otherwise "" is returned and emit writes only the writeCode output.
      if ((bit_s & (IBID_ReadOnly | IBID_DisableDecompile)) == 0)
      {
        if ((bit_s & IBID_ReadOnly) != 0)
        {
          if (CJavaDecompilerOption.outByteInfoOf(CJavaDecompilerOption.IDR_ReadOnlyIgnore) == CJavaDecompilerOption.BIT_ON)
          {
            return "";
          }
        }

        object jsr_label_key = _jsr_label_key;

             // Name and number are joined with no separator, so a name "L" and number 3 give "jsr
             // L3".
             return "jsr "
             + _label_tbl.getLabelName(jsr_label_key)
             + _label_tbl.getLabelNum(jsr_label_key);
      }

      return "";
    }

    public CLabeltable getLabelTable()
    {
      return _label_tbl;
    }

    public object getJsrLabelKey()
    {
      return _jsr_label_key;
    }

    public void setLabelTable(CLabeltable label_tbl)
    {
      _label_tbl = label_tbl;
    }

    public void setJsrLabelKey(object jsr_label_key)
    {
      _jsr_label_key = jsr_label_key;
    }
  };
}
