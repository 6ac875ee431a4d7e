/*
 * Exception raised during symbolic interpretation that keeps the basic block where the error
 * arose. Its message joins the base text with a table entry chosen by the error id and, when
 * known, the method name.
 */
using TorvaDor.Control.Flow.Node;
using TorvaDor.Java.Decompiler;
using TorvaDor.Java.Decompiler.Node;
using System;
using System.Text;

namespace TorvaDor.Java.Decompiler.Interpreter
{
    public class CGlobalSymbolicException : CJavaException
    {
        public CBasicBlock _err_bb;

        public CGlobalSymbolicException(int err_id, CJadaBasicBlock bb)
            : base(err_id)
        {
            _err_bb = bb;
        }

        public override string Message
        {
            get
            {
                StringBuilder msg = new StringBuilder();
                msg.Append("error* ");
                msg.Append(base.Message);
                msg.Append(" ");
                try
                {
                    // Ids are offset by 5000 into the table, so id 5003 reads entry 3; on an
                    // out-of-range index the catch returns the text built so far.
                    msg.Append((string)CInterpreterDefine.ErrorMessages[this.getErrorId() - 5000]);
                    // The method line is added only when _classname is not empty.
                    if (this._classname.CompareTo("") != 0)
                    {
                        msg.Append(Console.Out.NewLine);
                        msg.Append(string.Format("\tMethod: {0}", this._classname));
                    }
                }
                catch (IndexOutOfRangeException)
                {
                }
                return msg.ToString();
            }
        }
    }
}
