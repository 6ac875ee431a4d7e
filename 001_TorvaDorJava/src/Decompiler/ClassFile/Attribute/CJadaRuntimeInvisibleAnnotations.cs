/*
 * Reads a RuntimeInvisibleAnnotations attribute into CJadaAnnotation objects and writes them out
 * as Java source. readBytes reads the name index, length and annotation count in that order.
 * readBytesAnnotions then reads each annotation and resolves its type through the constant pool.
 * Both reading and emitting need _constantpool to be a CJadaConstantPool; with any other pool the
 * as cast yields null and the first use throws NullReferenceException.
 */
using System;
using System.Collections;
using System.IO;
using TorvaDor.Java.Collections;
using TorvaDor.Java.Decompiler.ClassFile.Attribute;
using TorvaDor.Java.DisAssembler.ClassFile.Attribute;
using TorvaDor.Java.IO;

namespace TorvaDor.Java.Decompiler.ClassFile.Attribute
{
    public class CJadaRuntimeInvisibleAnnotations : CJavaRuntimeInvisibleAnnotations, IJadaAttribute
    {
        #region Constructor

        public CJadaRuntimeInvisibleAnnotations()
            : base()
            { }
        #endregion

        #region Override method

        public override Object Clone()
        {
            CJadaRuntimeInvisibleAnnotations obj = new CJadaRuntimeInvisibleAnnotations();
            obj.set((CJavaAttribute)this);
            return obj;
        }

        public override void readBytes(BinaryReader br)
        {
            base.readNameIndex(br);
            base.readLength(br);
            this.readBytesNumAnnotions(br);
            this.readBytesAnnotions(br);
        }

        public override void emit(CJavaWriter jw)
        {
            int i;
            ISymboltable symboltbl = (this._constantpool as CJadaConstantPool).Symboltable;
            for (i = 0; i < this._num_annotations; i++)
            {
                ((CJadaAnnotation)this._annotations[i]).emit(jw, symboltbl);
            }
        }

        public ArrayList readBytesAnnotions(BinaryReader br)
        {
            CJadaAnnotation annotation;
            int i;
            CJadaConstantPool constantpool = this._constantpool as CJadaConstantPool;
            for (i = 0; i < this._num_annotations; i++)
            {
                annotation = new CJadaAnnotation();
                annotation.readBytesTypeIndex(br);
                // The type is resolved once at read time, so emit only needs the symbol table.
                annotation._type_index_type = constantpool.getValueType(annotation._type_index);
                annotation.readBytesNumElementValuePairs(br);
                // Pairs are read only when the count is positive; a zero count leaves the
                // annotation without element values.
                if (annotation._num_element_value_pairs > 0)
                {
                    annotation.readBytesElementValuePairs(constantpool, br);
                }
                // Appends to the existing list, so reading into the same instance a second time
                // adds the annotations again.
                this._annotations.Add(annotation);
            }
            return this._annotations;
        }
        #endregion
    }   // End of CJadaRuntimeInvisibleAnnotations class

}
