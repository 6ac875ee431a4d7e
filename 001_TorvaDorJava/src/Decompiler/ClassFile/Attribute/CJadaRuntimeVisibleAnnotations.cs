/*
 * Reads a RuntimeVisibleAnnotations attribute into CJadaAnnotation objects and writes them back as
 * Java annotations. readBytes reads the name index, length and count, and readBytesAnnotions then
 * builds each annotation, resolving its type through the constant pool. emit prints the
 * annotations in stored order using the pool's symbol table. Both steps need _constantpool to be a
 * CJadaConstantPool, because the as cast otherwise yields null.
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
    public class CJadaRuntimeVisibleAnnotations : CJavaRuntimeVisibleAnnotations, IJadaAttribute
    {
        #region Constructor

        public CJadaRuntimeVisibleAnnotations()
            : base()
            { }
        #endregion
        #region Override method

        public override Object Clone()
        {
            CJadaRuntimeVisibleAnnotations obj = new CJadaRuntimeVisibleAnnotations();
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
                CJadaAnnotation annotation = (CJadaAnnotation)this._annotations[i];
                // @Deprecated は Deprecated 属性（CJadaDeprecatedAttribute）が出力するので二重に書かない
                if (annotation._type_index_type != null
                    && symboltbl.getClassName(annotation._type_index_type.getRealType(), (int)CSymboltable.eOutputClass.eNameRawFull).CompareTo("java/lang/Deprecated") == 0)
                {
                    continue;
                }
                annotation.emit(jw, symboltbl);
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
                // Resolved here so that emit can test the type without going back to the constant
                // pool index.
                annotation._type_index_type = constantpool.getValueType(annotation._type_index);
                annotation.readBytesNumElementValuePairs(br);
                // Element value pairs are read only when the count is positive.
                if (annotation._num_element_value_pairs > 0)
                {
                    annotation.readBytesElementValuePairs(constantpool, br);
                }
                // Appends to the list, so reading twice into one instance doubles the entries.
                this._annotations.Add(annotation);
            }
            return this._annotations;
        }
        #endregion

    } // End of CJadaRuntimeVisibleAnnotations class
}
