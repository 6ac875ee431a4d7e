using System;
using System.IO;
using TorvaDor.Java.Decompiler.Type;
using TorvaDor.Java.Collections;
using TorvaDor.Java.Decompiler;
using TorvaDor.Java.IO;
using TorvaDor.Java.DisAssembler.ClassFile;

namespace TorvaDor.Java.Decompiler.ClassFile.Constant {
    using DCT = TorvaDor.Java.Decompiler.Type.CType;
    using DCO = TorvaDor.Java.Decompiler.Type.CObjectType;
    using TorvaDor.Java.DisAssembler.ClassFile.Constant;
    using TorvaDor.Java.Collections;
    using TorvaDor.Java.Decompiler.Type;

    /// <summary>
    /// After reading, the text is kept only in the symbol table, and getValue fetches it by
    /// _utf8_key. Of the other fields, only _class_type has accessors here, and dbgPrint reads the
    /// method and field name keys.
    /// </summary>
    public class CJadaConstantUtf8 : CJavaConstantUtf8, IJadaConstantClass {
        public      object  _utf8_key;
        public      DCT     _class_type;
        public      object  _method_name_key;
        public      object  _field_name_key;
        public CJadaReference _reference;
        public DCT    _type;
        public ISymboltable _symbol_tbl;
        public CJadaConstantUtf8(CJavaConstantUtf8 parent, ISymboltable symbol_tbl) : base(parent) {
            _symbol_tbl = symbol_tbl;
        }
        public CJadaConstantUtf8(ISymboltable symbol_tbl) : base() {
            _symbol_tbl = symbol_tbl;
        }
        public override object getValue(){
            return _symbol_tbl.getValue(_utf8_key);
        }
        /// <summary>
        /// Passes the decoded string to setUtf8 and then clears _utf8, so the text is held once, in
        /// the symbol table.
        /// </summary>
        public override void readBytes(BinaryReader br) {
            base.readBytes(br);
            string u = this._utf8;
            if(u != null) {
                this.setUtf8(u);
                _utf8 = null;
            }
        }
        public virtual DCT getClassType() { return _class_type; }
        public virtual void setClassType(DCT class_type) { _class_type = class_type; }
        /// <summary>
        /// Casts the writer to CJasminWriter for emit, so any other writer fails with an
        /// InvalidCastException. Each key is printed right-aligned in five columns, and only when
        /// it is set.
        /// </summary>
        public virtual void dbgPrint(TorvaDor.Java.IO.CJavaWriter jw) {
            emit((CJasminWriter)jw);
            DCT t = _class_type;
            if(t != null){
                jw.Write("< class key={0,5} >", t.getRealType());
            }
            object mkey = _method_name_key;
            if(mkey != null) {
                jw.Write("< method_key={0,5} >", mkey);
            }
            object fkey = _field_name_key;
            if(fkey != null) {
                jw.Write("< field_key={0,5} >", fkey);
            }
        }

        /// <summary>
        /// Stores the symbol-table key for the text and sets _length to its character count in
        /// UTF-16 code units.
        /// </summary>
        public override void setUtf8(string utf8) {
            _utf8_key = _symbol_tbl.Add(utf8);
            _length = utf8.Length;
        }
    }

    public class CJadaConstantClass : CJavaConstantClass, IJadaConstantClass {
        protected DCT _class_type;
        public CJadaConstantClass(CJavaConstantClass parent) : base(parent) {
        }
        public CJadaConstantClass() : base() {
        }
        public virtual DCT getClassType() { return _class_type; }
        public virtual void setClassType(DCT t) { _class_type = t; }
        public virtual void dbgPrint(TorvaDor.Java.IO.CJavaWriter jw) {
            emit((CJasminWriter)jw);
            DCT t = _class_type;
            if(t != null){
                jw.Write("< class key = {0} >", t.getRealType());
            }
        }
    }

    /* ConstantPool 上の変数など */
    public class CJadaConstantString : CJavaConstantString, IJadaConstantValue {
        /// <summary>
        /// Literal string constant whose text is reached through _value_key. Its type is the object
        /// type built from CSymboltable.KeyTypeString.
        /// </summary>
        protected object _value_key;

        public CJadaConstantString(CJavaConstantString parent) : base(parent) {
        }
        public CJadaConstantString() : base(IClassFile.ID_CONSTANT_STRING) {
        }
        public virtual void setValueKey(object key) { _value_key = key; }
        public virtual object getValueKey() { return _value_key; }
        public virtual CType getType() {
            return new CObjectType(CSymboltable.KeyTypeString);
        }
        public virtual void dbgPrint(CJavaWriter jw){
            emit((CJasminWriter)jw);
            jw.Write("< string key={0,5} >", getValueKey());
        }
    }

    /// <summary>
    /// As in the other literal constants, the value is held by _value_key, and getType builds a new
    /// basic type on every call, so callers never share one instance.
    /// </summary>
    public class CJadaConstantInteger : CJavaConstantInteger, IJadaConstantValue {
        protected object _value_key;
        public CJadaConstantInteger(CJavaConstantInteger parent) : base(parent) {}
        public CJadaConstantInteger() : base() {}
        public virtual void setValueKey(object key) { _value_key = key; }
        public virtual object getValueKey() { return _value_key; }
        public virtual DCT getType() {
            return  new CBasicType(CBasicType.ID_int);
        }
        /// <summary>
        /// Writes the Jasmin form of the entry followed by the value key, the same output used by
        /// the float, double and long constants.
        /// </summary>
        public virtual void dbgPrint(CJavaWriter jw){
            emit((CJasminWriter)jw);
            jw.Write("< value key={0,5} >", _value_key);
        }
    }

    public class CJadaConstantFloat : CJavaConstantFloat, IJadaConstantValue {
        protected object _value_key;
        public CJadaConstantFloat(CJavaConstantFloat parent) : base(parent) {}
        public CJadaConstantFloat() : base() {}
        public virtual void setValueKey(object key) { _value_key = key; }
        public virtual object getValueKey() { return _value_key; }
        public virtual DCT getType() { return new CBasicType(CBasicType.ID_float); }
        public virtual void dbgPrint(CJavaWriter jw) {
            emit((CJasminWriter)jw);
            jw.Write("< value key={0,5} >", _value_key);
        }
    }

    public class CJadaConstantDouble : CJavaConstantDouble, IJadaConstantValue {
        protected object _value_key;

        public CJadaConstantDouble(CJavaConstantDouble parent) : base(parent)  { }
        public CJadaConstantDouble() : base() {}

        public virtual void setValueKey(object key) { _value_key = key; }
        public virtual object getValueKey() { return _value_key; }
        public virtual DCT getType() { return new CBasicType(CBasicType.ID_double); }
        public virtual void dbgPrint(CJavaWriter jw){
            emit((CJasminWriter)jw);
            jw.Write("< value key={0,5} >", _value_key);
        }
    }

    public class CJadaConstantLong : CJavaConstantLong, IJadaConstantValue {
        protected object _value_key;
        public CJadaConstantLong(CJavaConstantLong parent) : base(parent) { }
        public CJadaConstantLong() : base() {}
        public virtual void setValueKey(object key) { _value_key = key; }
        public virtual object getValueKey() { return _value_key; }
        public virtual CType getType() { return new CBasicType(CBasicType.ID_long); }
        public virtual void dbgPrint(CJavaWriter jw){
            emit((CJasminWriter)jw);
            jw.Write("< value key={0,5} >", _value_key);
        }
    }

    /* クラスファイル上の参照 */
    public class CJadaConstantMethodRef : CJavaConstantMethodRef, IJadaConstantClass, IJadaConstantReference {
        /// <summary>
        /// Method reference entry whose class type lives in the attached CJadaReference rather than
        /// in the entry, so getClassType returns null until a reference is set.
        /// </summary>
        protected CJadaReference _reference;
        public CJadaConstantMethodRef(CJavaConstantMethodRef parent): base(parent) { }
        public CJadaConstantMethodRef() : base() {}
        public virtual DCT getClassType() {
            CJadaReference r = _reference;
            return (r != null) ? r.ClassType : null;
        }
        /// <summary>
        /// Keeps only object types: any other CType becomes null through the cast. With no
        /// reference the value is dropped. Assigning ClassType also recomputes the reference's
        /// unique key.
        /// </summary>
        public virtual void setClassType(CType class_type) {
            CJadaReference r = _reference;
            if(r!=null){
                r.ClassType = class_type as CObjectType;
            }
        }
        public virtual CJadaReference getReference() {
            return _reference;
        }
        public virtual void setReference(CJadaReference @ref) {
            _reference = @ref;
        }
        public virtual void dbgPrint(CJavaWriter jw){
            emit((CJasminWriter)jw);
        }
    }
    
    /// <summary>
    /// Field reference entry with the same class-type handling as the method reference entry,
    /// except that its reference field is private.
    /// </summary>
    public class CJadaConstantFieldRef : CJavaConstantFieldRef, IJadaConstantClass, IJadaConstantReference {
        private CJadaReference _reference;
        public CJadaConstantFieldRef(CJavaConstantFieldRef parent) : base(parent) {}
        public CJadaConstantFieldRef() : base() {}
        public virtual DCT getClassType() {
            CJadaReference r = _reference;
            return (r != null) ? r.ClassType : null;
        }
        public virtual void setClassType(CType class_type) {
            CJadaReference r = _reference;
            if(r!=null){
                r.ClassType = class_type as CObjectType;
            }
        }
        public virtual CJadaReference getReference() {
            return _reference;
        }
        public virtual void setReference(CJadaReference @ref) {
            _reference = @ref;
        }
        public virtual void dbgPrint(CJavaWriter jw){
            emit((CJasminWriter)jw);
        }
    }

    /// <summary>
    /// Interface method reference entry, handled the same way as the method reference entry.
    /// </summary>
    public class CJadaConstantInterfaceMethodRef : CJavaConstantInterfaceMethodRef, IJadaConstantClass, IJadaConstantReference {
        protected CJadaReference _reference;
        public CJadaConstantInterfaceMethodRef(CJavaConstantInterfaceMethodRef parent): base(parent) { }
        public CJadaConstantInterfaceMethodRef() : base() {}
        public virtual DCT getClassType() {
            CJadaReference r = _reference;
            return (r != null) ? r.ClassType : null;
        }
        public virtual void setClassType(CType class_type) {
            CJadaReference r = _reference;
            if(r!=null){
                r.ClassType = class_type as CObjectType;
            }
        }
        public virtual CJadaReference getReference() {
            return _reference;
        }
        public virtual void setReference(CJadaReference @ref) {
            _reference = @ref;
        }
        public virtual void dbgPrint(CJavaWriter jw){
            emit((CJasminWriter)jw);
        }
    }

    /// <summary>
    /// Name-and-type entry that holds only a reference; unlike the other reference entries, it has
    /// no class type accessors.
    /// </summary>
    public class CJadaConstantNameAndType : CJavaConstantNameAndType, IJadaConstantReference { 
        protected CJadaReference _reference;
        public CJadaConstantNameAndType(CJavaConstantNameAndType parent) : base(parent) { }
        public CJadaConstantNameAndType() : base() {}
        public virtual CJadaReference getReference() {
            return _reference;
        }
        public virtual void setReference(CJadaReference @ref) {
            _reference = @ref;
        }
        public virtual void dbgPrint(CJavaWriter jw){
            emit((CJasminWriter)jw);
        }
    }
}
