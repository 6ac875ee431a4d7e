/*
 * Extends the disassembler's exception-table entry with handler_key, an extra key the base entry
 * does not carry. Clone builds the base part through the copy constructor and then copies
 * handler_key by reference, so both copies refer to the same key object.
 */
using System;
using TorvaDor.Java.DisAssembler.ClassFile.Attribute;

namespace TorvaDor.Java.Decompiler.ClassFile.Attribute
{
    //--------------------------------------------
    // CJadaCodeException Class
    //--------------------------------------------
    public class CJadaCodeException : CJavaCodeException
    {
        #region member variables
        /// <summary>
        /// Starts null from both constructors; within this class only Clone assigns it.
        /// </summary>
        public object handler_key;
        #endregion
        #region Constructor

        public CJadaCodeException(CJavaCodeException parent) 
            : base(parent)
        {
            this.handler_key = null;
        }

        public CJadaCodeException()
            : base()
        {
            this.handler_key = null;
        }
#endregion

#region Override methods
        public override Object Clone()
        {
            CJadaCodeException e = new CJadaCodeException(new CJavaCodeException(this));
            e.handler_key = this.handler_key;
            return e;
        }
#endregion
    } // End of CJadaCodeException class

}
