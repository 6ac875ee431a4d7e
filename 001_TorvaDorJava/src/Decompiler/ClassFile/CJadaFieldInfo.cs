/*
 * Extends a field table entry with the field's CJadaReference and the declaration statement built
 * while reading, and prints the field from them. CJadaField.readBytes fills Reference, calls patch
 * with the field's Signature attribute and then sets Declare. emit later writes the unknown
 * attributes, the annotations and the declaration, in that order.
 */
using System;
using System.Collections;
using TorvaDor.Java.Decompiler.ClassFile.Attribute;
using TorvaDor.Java.Decompiler.Node.Expression;
using TorvaDor.Java.Decompiler.Node.Statement;
using TorvaDor.Java.Decompiler.Type;
using TorvaDor.Java.DisAssembler.ClassFile;
using TorvaDor.Java.DisAssembler.ClassFile.Attribute;
using TorvaDor.Java.IO;
using TorvaDor.Java.Collections;

namespace TorvaDor.Java.Decompiler.ClassFile
{
    public partial class CJadaFieldInfo : CJavaFieldInfo
    {
        #region member variables

        protected CJadaReference _field_ref;
        protected CStatement _declare_stmt;
        #endregion

        #region Constructors

        public CJadaFieldInfo(CJavaFieldInfo parent) 
            : base(parent) {
        	// The copy constructor leaves the reference null, and the declaration is left unset as
        	// well; Clone assigns cloned ones afterwards.
        	_field_ref = null;
        }
        
        public CJadaFieldInfo() 
            : base() { }
        #endregion
        
        #region Override method

        public override Object Clone()
        {
            CJadaFieldInfo obj;
            CStatement decl_stmt;
            CJadaReference field_ref;
            try
            {
                // The base clone is wrapped through the copy constructor, and the reference and
                // declaration are then each cloned, so the copy holds neither of the original's
                // objects.
                obj = new CJadaFieldInfo(base.Clone() as CJavaFieldInfo);
                field_ref = _field_ref;
                if (field_ref != null)
                {
                    CJadaReference ref2 = field_ref.Clone() as CJadaReference;
                    obj._field_ref = ref2;
                }
                decl_stmt = this._declare_stmt;
                if (decl_stmt != null)
                {
                    CStatement stmt = (CStatement) decl_stmt.Clone();
                    obj._declare_stmt = stmt;
                }
                return obj;
            }
            catch (NullReferenceException exception)
            {
                // A NullReferenceException during cloning is logged and the method returns null
                // instead of a partial copy.
                CJadaDebugger.WriteLine(exception);
            }
            return null;
        }
        #endregion

        #region Public method

        public CJadaReference Reference
        {
            get
            {
                return this._field_ref;
            }
            set
            {
                this._field_ref = value;
            }
        }
        
        public CStatement Declare
        {
            get { return this._declare_stmt; }
            set { this._declare_stmt = value; }
        }

        public virtual void emit(CJavaWriter jw)
        {
            try
            {
                // If Declare was never set, the NullReferenceException from the last call is
                // logged, and the attributes and annotations written before it stay in the output.
                this.emitUnknownAttributes(jw);

                this.emitAnnotations(jw);
                
                this._declare_stmt.emit(jw);
            }
            catch (NullReferenceException exception)
            {
                CJadaDebugger.WriteLine(exception);
            }
        }

        public void emitAnnotations(CJavaWriter jw)
        {
            int annot_count;
            IJadaAttribute ijada_attribute;
            int i;
            // Annotations print only when the annotate attribute option is on; attributes of the
            // annotate kind that do not implement IJadaAttribute are passed over.
            if (CJavaDecompilerOption.usingAttributeOf((int)CJavaDecompilerOption.BitKinds.eUsingAttrAnnotate) != 0)
            {
                ArrayList annot_attributes = CJavaAttribute.getAttributeByKind(this.attributes, (int)CJavaAttribute.Kinds.eKindAnnotate);
                annot_count = annot_attributes.Count;
                for (i = 0; i < annot_count; i++)
                {
                    ijada_attribute = annot_attributes[i] as IJadaAttribute;
                    if (ijada_attribute != null)
                    {
                        ijada_attribute.emit(jw);
                    }
                }
            }
        }

        public void patch(CJadaSignatureAttribute signature_attr)
        {
            bool _bool = true;
            if (signature_attr != null)
            {
                try
                {
                    CIJadaTypeSignature info = (CIJadaTypeSignature)(object)signature_attr._signature_info;
                    CType type = this._field_ref.Type;
                    // The signature is applied only when info.hasType() is false or
                    // info.isIdentifierOf(type) holds, and only to a type of the CType.ObjectType
                    // kind; otherwise the type is left unchanged.
                    if ((info != null) && (!info.hasType() || info.isIdentifierOf(type)))
                    {
                        if (type.isKindOf(CType.ObjectType)==_bool)
                        {
                            ((CObjectType)type).setSignature(info);
                        }
                    }
                }
                catch (NullReferenceException exception)
                {
                    CJadaDebugger.WriteLine(exception);
                }
                catch (InvalidCastException exception2)
                {
                    CJadaDebugger.WriteLine(exception2);
                }
            }
        }
        #endregion
    } // End of CJadaFieldInfo class
}
