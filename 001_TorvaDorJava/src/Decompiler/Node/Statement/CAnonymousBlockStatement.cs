/*
 * Prints a labelled block. The body always gets braces, and the closing brace is followed on the
 * same line by a comment holding the label's name from _label_tbl.
 */
using System.Collections;
using TorvaDor.Java.Collections;
using TorvaDor.Java.IO;

namespace TorvaDor.Java.Decompiler.Node.Statement
{
    public class CAnonymousBlockStatement : CBlockStatement
    {
        #region member variables

        public CLabeltable _label_tbl;
        public object _label_key;
        
        #endregion
        
        #region Constructors
        public CAnonymousBlockStatement(ArrayList block)
            : base(block)
        {
        }

        public CAnonymousBlockStatement(CBlockStatement parent) : base(parent) 
        {
        }

        public CAnonymousBlockStatement()
            : base()
        {
        }
        #endregion

        #region Over ride method
        public override object Clone()
        {
            // The label table and key are shared with the original, not cloned.
            CAnonymousBlockStatement stmt = new CAnonymousBlockStatement(base.Clone() as CBlockStatement);

            stmt._label_key = this._label_key;
            stmt._label_tbl = this._label_tbl;

            return stmt;
        }

        public override void emit(CJavaWriter jw)
        {
            base.WriteBrace = true;
            base.emitBody(jw);
            // _label_tbl must be set before emit. emitBody leaves the line open after the closing
            // brace, so this comment lands right after it and ends the line.
            jw.WriteLine(" // " + this._label_tbl.getLabelName(this._label_key));
        }

        public override int getIdentifier()
        {
            return (int)eID.eAnonymousBlock;
        }
        #endregion

    }  // End of CAnonymousBlockStatement Class
}
