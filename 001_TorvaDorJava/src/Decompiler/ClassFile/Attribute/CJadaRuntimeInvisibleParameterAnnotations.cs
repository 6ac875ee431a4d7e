using System;
using System.IO;
using TorvaDor.Java.DisAssembler.ClassFile.Attribute;
using TorvaDor.Java.IO;

namespace TorvaDor.Java.Decompiler.ClassFile.Attribute
{
    /**
        * At this time, this attribute is ignored.
        */
    public class CJadaRuntimeInvisibleParameterAnnotations : CJavaRuntimeInvisibleParameterAnnotations, IJadaAttribute
    {
        #region Constructor

        public CJadaRuntimeInvisibleParameterAnnotations()
            : base()
            { }
        #endregion

        #region Override method

        public override Object Clone()
        {
            CJadaRuntimeInvisibleParameterAnnotations obj = new CJadaRuntimeInvisibleParameterAnnotations();
            obj.set((CJavaAttribute)this);
            return obj;
        }

        /// <summary>
        /// The reader's position is left unchanged.
        /// </summary>
        public override void readBytes(BinaryReader br)
        {
        }

        public override void emit(CJavaWriter jw)
        {
        }
        #endregion
    } // End of CJadaRuntimeInvisibleParameterAnnotations class
}
