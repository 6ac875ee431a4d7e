/*
 * Models one LocalVariableTable entry: ten bytes read as five big-endian u2 values in field order.
 * It supports copying through the copy constructor and Clone, printing on one line, and comparing
 * entries with equal.
 */
using System;
using System.IO;

using TorvaDor;
using TorvaDor.IO;
using TorvaDor.Java;
using TorvaDor.Java.IO;
using TorvaDor.Java.Collections;

using TorvaDor.Java.DisAssembler;
using TorvaDor.Java.DisAssembler.ClassFile;


namespace TorvaDor.Java.DisAssembler.ClassFile.Attribute
{
    public class CJavaLocalVariableInfo : System.ICloneable
    {
        public int start_pc;
        public int length;
        public int name_index;
        public int descriptor_index;
        public int tbl_index;

        /// <summary>
        /// A null original leads to a NullReferenceException, which is rethrown as
        /// ArgumentNullException.
        /// </summary>
        public CJavaLocalVariableInfo(CJavaLocalVariableInfo org)
        {
            try
            {
                this.length = org.length;
                this.descriptor_index = org.descriptor_index;
                this.name_index = org.name_index;
                this.start_pc = org.start_pc;
                this.tbl_index = org.tbl_index;
            }
            catch (System.NullReferenceException)
            {
                throw new System.ArgumentNullException();
            }
        }


        public CJavaLocalVariableInfo()
        {
            this.start_pc = 0;
            this.length = 0;
            this.name_index = 0;
            this.descriptor_index = 0;
            this.tbl_index = 0;
        }

        public virtual System.Object Clone()
        {
            CJavaLocalVariableInfo newvar = new CJavaLocalVariableInfo();

            newvar.start_pc = start_pc;
            newvar.length = length;
            newvar.name_index = name_index;
            newvar.descriptor_index = descriptor_index;
            newvar.tbl_index = tbl_index;
            return newvar;
        }

        /// <summary>
        /// Writes five space-separated values. The name and descriptor get a "#" prefix because
        /// they are constant-pool indexes.
        /// </summary>
        public virtual void emit(CJasminWriter jw)
        {
            jw.Write("{0}", start_pc);
            jw.Write(" {0}", length);
            jw.Write(" #{0}", name_index);
            jw.Write(" #{0}", descriptor_index);
            jw.Write(" {0}", tbl_index);
        }

        /// <summary>
        /// Bytes 0-1 give start_pc, 2-3 give length, 4-5 give name_index, 6-7 give descriptor_index
        /// and 8-9 give tbl_index. A short read throws IndexOutOfRangeException here, because there
        /// is no catch.
        /// </summary>
        public void readBytes(BinaryReader br)
        {
            byte[] compbytes = br.ReadBytes(10);

            this.start_pc = compbytes[0] << 8 | compbytes[1];
            this.length = compbytes[2] << 8 | compbytes[3];
            this.name_index = compbytes[4] << 8 | compbytes[5];
            this.descriptor_index = compbytes[6] << 8 | compbytes[7];
            this.tbl_index = compbytes[8] << 8 | compbytes[9];
        }

        /// <summary>
        /// name_index is not compared, so two entries that differ only in that field count as
        /// equal. Anything that is not a CJavaLocalVariableInfo gives false.
        /// </summary>
        public virtual bool equal(System.Object obj)
        {
            CJavaLocalVariableInfo info = obj as CJavaLocalVariableInfo;
            if (info == null)
            {
                return false;
            }
            if ((((this.descriptor_index == info.descriptor_index) && (this.length == info.length)) && (this.start_pc == info.start_pc)) && (this.tbl_index == info.tbl_index))
            {
                return true;
            }
            return false;
        }
    }
}
