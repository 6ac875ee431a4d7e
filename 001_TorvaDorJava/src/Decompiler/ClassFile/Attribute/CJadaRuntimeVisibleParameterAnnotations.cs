using System;
using System.IO;
using TorvaDor.Java.Decompiler.ClassFile.Attribute;
using TorvaDor.Java.DisAssembler.ClassFile.Attribute;
using TorvaDor.Java.IO;

namespace TorvaDor.Java.Decompiler.ClassFile.Attribute
{
    /**
        * At this time, this attribute is ignored.
        */
    public class CJadaRuntimeVisibleParameterAnnotations : CJavaRuntimeVisibleParameterAnnotations, IJadaAttribute
    {
        #region Constructor

        public CJadaRuntimeVisibleParameterAnnotations()
            : base()
            { }
        #endregion

        #region Override method

        public override Object Clone()
        {
            CJadaRuntimeVisibleParameterAnnotations obj = new CJadaRuntimeVisibleParameterAnnotations();
            obj.set((CJavaAttribute)this);
            return obj;
        }

        /// <summary>
        /// Consumes no bytes, so a caller must skip this attribute's body itself or the stream will
        /// fall out of step.
        /// </summary>
        public override void readBytes(BinaryReader br)
        {
        }

        /// <summary>
        /// Prints nothing for parameter annotations.
        /// </summary>
        public override void emit(CJavaWriter jw)
        {
        }
        #endregion
    } // End of CJadaRuntimeVisibleParameterAnnotations class
}
