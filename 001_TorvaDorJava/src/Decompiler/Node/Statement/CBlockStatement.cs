/*
 * Holds an ordered list of statements and passes most operations on to each of them.
 * setExpression, update, sort_code, contain and writeCode call each child in turn, while contains
 * and setStatement test only the direct children's identifiers. emit writes the statements
 * indented one level, inside braces unless WriteBrace is off. A statement whose _bit_status has
 * any of its low three bits set counts as disabled for CountWithoutDisable, the NoDisable getters
 * and lastStatementIs.
 */
using System.Collections;

using TorvaDor.IO;
using TorvaDor.Java.Collections;
using TorvaDor.Java.Decompiler.Node.Expression;
using TorvaDor.Java.IO;

namespace TorvaDor.Java.Decompiler.Node.Statement
{
    public class CBlockStatement : CStatement, IBlockStatement
    {
#region member variables
        /// <summary>
        /// Shared with whoever supplied it: the list constructor and the copy constructor keep the
        /// given list rather than copying it.
        /// </summary>
        ArrayList _block;
        IStatement _parent;
        /// <summary>
        /// True from every constructor. When false, emit sets permit bit 1 and emitBody omits the
        /// braces.
        /// </summary>
        bool _write_brace;
#endregion
#region Constructor
        public CBlockStatement(ArrayList block)
        {
            this._block = block;
            this._write_brace = true;
        }

        public CBlockStatement(CBlockStatement org)
            : base(org)
        {
            this._write_brace = true;
            // The copy shares org's statement list, so a change to one body shows in the other;
            // Clone builds a new list instead.
            this._block = org.Body;
            this._parent = org._parent;
        }

        /// <summary>
        /// Leaves _block null. Count then returns 0, but the loops in this class need Body assigned
        /// first.
        /// </summary>
        public CBlockStatement(CStatement parent)
            : base(parent)
        {
            this._write_brace = true;
        }

        public CBlockStatement()
        {
            this._block = new ArrayList();
            this._write_brace = true;
        }
#endregion
#region Existing source code
        public override object Clone()
        {
            IEnumerator enumerator;
            // The copy starts with braces on and no parent, takes the base state through set, and
            // gets a new list holding a clone of each child.
            CBlockStatement obj2 = new CBlockStatement();
            obj2.set(this);
            ArrayList list = new ArrayList();
            for (enumerator = this._block.GetEnumerator(); enumerator.MoveNext(); )
            {
                list.Add(((CStatement)enumerator.Current).Clone());
            }
            obj2._block = list;
            return obj2;
        }

        public override int getIdentifier()
        {
            return (int)eID.eBlock;
        }

        public override void emit(CJavaWriter jw)
        {
            // A loop body without braces must stay one statement, so permit bit 1 keeps an if in
            // it from writing its else part outdented after it.
            int permit_backup = jw.Permits;
            if (this._write_brace == false)
            {
                jw.Permits = jw.Permits | 1;
            }
            this.emitBody(jw);
            jw.Permits = permit_backup;
            // Ends the closing brace's line, which emitBody leaves open. Without braces the last
            // statement has ended its own line already.
            if (this._write_brace)
            {
                jw.WriteLine("");
            }
        }
#endregion
#region Depend on method setExpression
        public override void setExpression(ArrayList expr_list, int added_expr_id)
        {
            int i;
            for (i = 0; i < this._block.Count; i++)
            {
                ((CStatement)this._block[i]).setExpression(expr_list, added_expr_id);
            }
        }
#endregion
#region Depend on method contain
        public override bool contain(CExpression expr)
        {
            bool _bool = true;
            int i;
            for (i = 0; i < this._block.Count; i++)
            {
                if (((CStatement)this._block[i]).contain(expr) == _bool)
                {
                    return _bool;
                }
            }
            return false;
        }
#endregion
#region Depend on method update

        public override void update(CExpression expr, CExpression update_expr)
        {
            int i;
            for (i = 0; i < this._block.Count; i++)
            {
                ((CStatement)this._block[i]).update(expr, update_expr);
            }
        }
#endregion
#region Depend on method writeCode
        public override void writeCode(CTabbedWriter jw)
        {
            // Bytecode is written only when the BIT_BYTECODE output option is on; otherwise
            // nothing from this block reaches the writer.
            if (CJavaDecompilerOption.outByteInfoOf((int)CJavaDecompilerOption.BitOut.BIT_BYTECODE) != 0)
            {
                for (IEnumerator enumerator = this._block.GetEnumerator(); enumerator.MoveNext(); )
                {
                    ((CStatement)enumerator.Current).writeCode(jw);
                }
            }
        }
#endregion
#region Depend on sort_code method
        public override void sort_code()
        {
            for (int i = 0; i < this._block.Count; i++)
            {
                ((CStatement)this._block[i]).sort_code();
            }
        }
#endregion for sort_code method
#region Depend on method setStatement
        /// <summary>
        /// Not recursive: only direct children whose identifier matches collect_stmt_id are
        /// appended to stmt_list, in body order.
        /// </summary>
        public override void setStatement(ArrayList stmt_list, int collect_stmt_id)
        {
            bool is_collect = true;
            int i;
            for (i = 0; i < this._block.Count; i++)
            {
                CStatement stmt = (CStatement)this._block[i];
                if (stmt.isIdentifierOf(collect_stmt_id) == is_collect)
                {
                    stmt_list.Add(stmt);
                }
            }
        }
#endregion


        public virtual bool contains(int stmt_id)
        {
            bool _bool = true;
            int i;
            for (i = 0; i < this._block.Count; i++)
            {
                // Uses an exact identifier match on direct children only, unlike lastStatementIs,
                // which uses bit masks and descends into blocks.
                if (((this._block[i] as CStatement)).getIdentifier() == stmt_id)
                {
                    return _bool;
                }
            }
            return false;
        }

        public override bool lastStatementIs(int bit_kind)
        {
            CStatement stmt_tmp;
            bool is_goto;
            // Looks only at the last statement that is not disabled. If its identifier shares a
            // kind bit with bit_kind, the result is true unless that statement is a
            // CGotoStatement. Otherwise a block-kind statement is searched the same way, so nested
            // blocks are followed down to their last statement. An empty block, or one holding
            // only disabled statements, gives false.
            stmt_tmp = getLastStatementNoDisable();
            if (stmt_tmp != null)
            {
                if ((stmt_tmp.getIdentifier() & bit_kind & (int)eID.eKindMask) != 0)
                {
                    is_goto = ((stmt_tmp as CGotoStatement) == null) ? true : false;
                    return is_goto;
                }
                if ((stmt_tmp.getIdentifier() & (int)eID.eKindBlock) != 0)
                {
                    return stmt_tmp.lastStatementIs(bit_kind);
                }
            }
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
            get
            {
                return this._block;
            }
            set
            {
                this._block = value;
            }
        }

        public bool WriteBrace
        {
            get { return this._write_brace; }
            set { this._write_brace = value; }
        }

        public int Count
        {
            get
            {
                ArrayList block = this._block;
                // Tolerates a null list, unlike the other members, which assume _block is set.
                return ((block != null)) ? block.Count : 0;
            }
        }

        public int CountWithoutDisable
        {
            get
            {
                int _count = 0;
                for (int i = 0; i < this._block.Count; i++)
                {
                    // A status with any of bits 0 to 2 set, for example 4, marks the statement
                    // disabled and leaves it out of the count.
                    if ((((CStatement)this._block[i])._bit_status & 7) == 0)
                    {
                        _count++;
                    }
                }
                return _count;
            }
        }

        public CStatement getStatementAt(int index)
        {
            // Indexes the full list, disabled statements included; an index outside the list
            // throws ArgumentOutOfRangeException.
            return (CStatement)this._block[index];
        }

        public CStatement getFirstStatementNoDisable()
        {
            for (int i = 0; i < this._block.Count; i++)
            {
                if ((((CStatement)this._block[i])._bit_status & 7) == 0)
                {
                    return (CStatement)this._block[i];
                }
            }
            return null;
        }

        public CStatement getLastStatementNoDisable()
        {
            for (int i = this._block.Count - 1; i >= 0; i--)
            {
                if ((((CStatement)this._block[i])._bit_status & 7) == 0)
                {
                    return (CStatement)this._block[i];
                }
            }
            return null;
        }

        public void emitBody(CJavaWriter jw)
        {
            bool is_write = true;

            if (this._write_brace == is_write)
            {
                // The opening brace goes on its own line at the current indent, and the children
                // are written one tab deeper.
                jw.TabbedWriteLine("{");
            }
            jw.Tab = jw.Tab + 1;
            IEnumerator enumerator = this._block.GetEnumerator();
            
            // Every statement is passed to emit, disabled ones included.
            if (enumerator.MoveNext())
            {
                do 
                {
                    ((CStatement)enumerator.Current).emit(jw);
                }while (enumerator.MoveNext());
            }
            jw.Tab = jw.Tab - 1;
            if (this._write_brace == is_write)
            {
                // The closing brace is written without a line end; emit or the subclass's emit
                // finishes that line.
                jw.TabbedWrite("}");
            }
        }
    }
}
