/*
 * Keeps one record per label, keyed by bytecode offset or by any other object, and builds the
 * label names printed in the disassembled output. Append adds a label or merges an extra kind bit
 * into an existing one. The two renumbering methods then give enabled labels the low numbers and
 * disabled labels the numbers after them. The getters return a sentinel value instead of throwing
 * when a key is missing, except getLabelName and setBBNum, which expect the key to be present.
 */
using System;
using System.Collections;
using System.IO;

namespace TorvaDor.Java.Collections
{
	/// <summary>
	/// One label record. kinds is an OR of Kinds bits, number is the value printed after "LABEL",
	/// pc is the bytecode offset or -1 for a label that is not an offset, and bb_num is set
	/// separately through setBBNum.
	/// </summary>
	public class CLabelInfo 
	{
		public bool disable;
		public int kinds;
		public int number;
		public int pc;
		public int bb_num;

		public CLabelInfo()
		{
			// A new label starts out disabled. The renumbering passes number disabled labels only
			// after every enabled one.
			this.disable = true;
			this.kinds = 0x00;
			this.number = 0;
			this.pc = 0;
			this.bb_num = 0;
		}

	}

    /// <summary>
    /// A Hashtable whose keys are boxed int offsets or other label keys and whose values are
    /// CLabelInfo records. Both getLabelInfo overloads look up the same table, so an int key and
    /// that same int boxed as an object find the same entry.
    /// </summary>
    public class CLabeltable : Hashtable
    {
        /// <summary>
        /// Each kind is a separate bit, so one label can carry several kinds at once and
        /// getLabelName picks one of them by a fixed order of checks.
        /// </summary>
        public enum Kinds
        {
            eGoto = 0x02000,   /*  8192 */
            eAnonymous = 0x01000,   /*  4096 */
            eSynchronized = 0x00800,   /*  2048 */
            eException = 0x00400,   /*  1024 */
            eIf = 0x00200,   /*   512 */
            eSwitch = 0x00100,   /*   256 */
            eLoop = 0x00080,   /*   128 */
            eSynchronizedEnd = 0x00040,   /*   64 */
            eSynchronizedStart = 0x00020,   /*   32 */
            eHandler = 0x00010,   /*   16 */
            eExceptionEnd = 0x00008,   /*    8 */
            eExceptionStart = 0x00004,   /*    4 */
            eCase = 0x00002,   /*    2 */
            eCodeGoto = 0x00001,   /*    1 */
            eUnknown = 0x00000
        };

        /// <summary>
        /// Kinds given to labels that name a block. Garbage marks the target of a goto that stays
        /// a goto, so that its begin label is printed.
        /// </summary>
        public const int ID_OF_ANONYMOUS = (int)Kinds.eAnonymous;
        public const int ID_OF_IFTHENELSE = (int)Kinds.eIf;
        public const int ID_OF_LOOP = (int)Kinds.eLoop;
        public const int ID_OF_SWITCH = (int)Kinds.eSwitch;
        public const int ID_OF_TRY_CATCH = (int)Kinds.eException;
        /// <summary>
        /// This constant maps to the eSynchronized bit, so a label with this kind is named with the
        /// "_SYNC" suffix.
        /// </summary>
        public const int ID_OF_TRY_FINALLY = (int)Kinds.eSynchronized;
        public const int ID_OF_GARBAGE = (int)Kinds.eGoto;


        public CLabeltable()
        {
        }

        /// <summary>
        /// On first sight of a pc, the label gets kinds = id and a provisional number of Count+1,
        /// which reflects insertion order. Later calls only OR in more kind bits. For example,
        /// Append(eIf, 10) followed by Append(eLoop, 10) leaves kinds at 0x280 and keeps the first
        /// number. The return value is the pc boxed as a key.
        /// </summary>
        public object Append(int id, int pc)
        {
            if (!base.ContainsKey(pc))
            {
                CLabelInfo info = new CLabelInfo();
                info.kinds = info.kinds | id;
                info.pc = pc;
                info.number = base.Count + 1;
                base.Add(pc, info);
            }
            else
            {
                CLabelInfo label = this.getLabelInfo(pc);
                label.kinds = label.kinds | id;
            }
            return pc;
        }

        /// <summary>
        /// Same merge rule as the pc overload, but pc is set to -1 because the key is not a
        /// bytecode offset.
        /// </summary>
        public object Append(int id, object label_key)
        {
            if (!base.ContainsKey(label_key))
            {
                CLabelInfo info = new CLabelInfo();
                info.kinds = info.kinds | id;
                info.pc = -1;
                info.number = base.Count + 1;
                base.Add(label_key, info);
            }
            else
            {
                CLabelInfo label = this.getLabelInfo(label_key);
                label.kinds = label.kinds | id;
            }
            return label_key;
        }

        public object Append(int pc)
        {
            // An id of 1 is the eCodeGoto bit.
            this.Append(1, pc);
            return pc;
        }

        /// <summary>
        /// The key must already be in the table, because getLabelInfo returns null for an unknown
        /// key.
        /// </summary>
        public void setBBNum(object key, int num)
        {
            this.getLabelInfo(key).bb_num = num;
        }

        /// <summary>
        /// Two passes over the table. The first gives enabled labels the numbers 1, 2 and so on,
        /// and the second continues the count for disabled labels. With three labels of which two
        /// are enabled, the enabled ones get 1 and 2 and the disabled one gets 3. Within each
        /// group, the order follows Hashtable enumeration, not insertion order or pc.
        /// </summary>
        public void reset_LabelNum()
        {
            bool disableON = true;
            int num;
            IDictionaryEnumerator em;
            IDictionaryEnumerator em2 = base.GetEnumerator();
            num = 1;
            if (em2.MoveNext())
            {
                do
                {
                    CLabelInfo info = em2.Value as CLabelInfo;
                    if (info.disable == false)
                    {
                        info.number = num;
                        num++;
                    }
                }
                while (em2.MoveNext());
            }
            em = base.GetEnumerator();
            if (em.MoveNext())
            {
                do
                {
                    CLabelInfo label = em.Value as CLabelInfo;
                    if (label.disable == disableON)
                    {
                        label.number = num;
                        num++;
                    }
                }
                while (em.MoveNext());
            }
        }

        /// <summary>
        /// Returns -1 when the key is missing, as getPc does below.
        /// </summary>
        public int getLabelNum(object key)
        {
            if (base.ContainsKey(key))
            {
                return ((CLabelInfo)base[key]).number;
            }
            return -1;
        }

        public int getPc(int key)
        {
            if (base.ContainsKey(key))
            {
                return ((CLabelInfo)base[key]).pc;
            }
            return -1;
        }

        public CLabelInfo getLabelInfo(object key)
        {

            if (base.ContainsKey(key))
			{
				return (CLabelInfo)base[key];
			}
			return null;
        }

        public CLabelInfo getLabelInfo(int key)
        {

            if (base.ContainsKey(key))
			{
				return base[key] as CLabelInfo;
			}
			return null;
        }

        /// <summary>
        /// A missing key gives 0, which is the same value as eUnknown.
        /// </summary>
        public int getKind(object key)
        {
            if (base.ContainsKey(key))
            {
                return ((CLabelInfo)base[key]).kinds;
            }
            return 0;
        }

        public int getBBNum(object key)
        {
            if (base.ContainsKey(key))
            {
                return ((CLabelInfo)base[key]).bb_num;
            }
            // A missing key is reported on the console and gives -1.
            Console.WriteLine("CLabeltable::getBBNum : not contain KEY: {0}", key);
            return -1;
        }

        /// <summary>
        /// Gives the name followed by ":" only when the label carries at least one of the requested
        /// kind bits, and an empty string otherwise.
        /// </summary>
        public string getLabelName(object label_key, int label_kind)
        {
            if (base.ContainsKey(label_key) && ((((CLabelInfo)base[label_key]).kinds & label_kind) != 0))
            {
                return (this.getLabelName(label_key) + ":");
            }
            return "";
        }

        /// <summary>
        /// The first matching bit decides the suffix, checked in this order: switch, loop, if,
        /// exception, sync, anonymous, code goto, exception start, exception end, handler. For
        /// example, kinds 0x280 (loop plus if) gives "LABEL&lt;n&gt;_LOOP". A label carrying only
        /// eGoto, eCase or the synchronized start or end bits falls through to "_MISSING". The key
        /// must be present.
        /// </summary>
        public string getLabelName(object label_key)
        {
            CLabelInfo labelinfo = this.getLabelInfo(label_key);
            int kind = labelinfo.kinds;

            if ((kind & 0x0100) != 0)
            {
                return ("LABEL" + labelinfo.number + "_SWITCH");
            }
            if ((kind & 0x0080) != 0)
            {
                return ("LABEL" + labelinfo.number + "_LOOP");
            }
            if ((kind & 0x0200) != 0)
            {
                return ("LABEL" + labelinfo.number + "_IF");
            }
            if ((kind & 0x0400) != 0)
            {
                return ("LABEL" + labelinfo.number + "_EXCEPT");
            }
            if ((kind & 0x0800) != 0)
            {
                return ("LABEL" + labelinfo.number + "_SYNC");
            }
            if ((kind & 0x1000) != 0)
            {
                return ("LABEL" + labelinfo.number);
            }
            if ((kind & 0x0001) != 0)
            {
                return ("LABEL" + labelinfo.number);
            }
            if ((kind & 0x0004) != 0)
            {
                return ("LABEL" + labelinfo.number + "_EXCEPT_START");
            }
            if ((kind & 0x0008) != 0)
            {
                return ("LABEL" + labelinfo.number + "_EXCEPT_END");
            }
            if ((kind & 0x0010) != 0)
            {
                return ("LABEL" + labelinfo.number + "_HANDLER");
            }
            return ("LABEL" + labelinfo.number + "_MISSING");
        }

        public bool check_disable(object key)
        {
            if (base.ContainsKey(key))
            {
                return ((CLabelInfo)base[key]).disable;
            }
            // A missing key reads as enabled, which is the opposite of the default a newly
            // appended label gets.
            return false;
        }

        /// <summary>
        /// Writes "name:" with no newline, and only when the label carries one of the requested
        /// kind bits.
        /// </summary>
        public void emitLabelInfo(TextWriter tw, int label_kind, int key)
        {
            if (base.ContainsKey(key) && ((((CLabelInfo)base[key]).kinds & label_kind) != 0))
            {
                tw.Write("{0}:", this.getLabelName(key));
            }
        }

        /// <summary>
        /// Produces the same numbering as reset_LabelNum, but in a single enumeration. Disabled
        /// labels are collected in a list and numbered after the enabled ones.
        /// </summary>
        public void renameLabel()
        {
            int num;
            int i;
            ArrayList neverCallList_Labels;
            CLabelInfo info;

            IDictionaryEnumerator em = base.GetEnumerator();
            num = 1;

            neverCallList_Labels = new ArrayList();

            if (em.MoveNext())
            {
                do
                {
                    info = (CLabelInfo)em.Value;
                    if (info.disable == false)
                    {
                        info.number = num;
                        num++;
                    }
                    else
                    {
                        neverCallList_Labels.Add(info);
                    }
                }
                while (em.MoveNext());
            }

            i = 0;
            if (0 < neverCallList_Labels.Count)
            {
                do
                {
                    ((CLabelInfo)neverCallList_Labels[i]).number = num;
                    num++;
                    i++;
                } while (i < neverCallList_Labels.Count);
            }
        }

    }
}
