/*
 * Models a field or method reference from a class file as symbol-table keys, plus the owning class
 * type and the referenced type. Setting the descriptor, name or class type recomputes an integer
 * unique key from those three parts; the type is not part of the key. Copies can come from the
 * copy constructor, set or Clone, and these differ in what they duplicate. CJadaInvokeReference
 * adds an argument list and resolves its name as a method name instead of a field name.
 */
using System;
using System.Collections;

namespace TorvaDor.Java.Decompiler.ClassFile {
    using DCT = TorvaDor.Java.Decompiler.Type.CType;
    using DCO = TorvaDor.Java.Decompiler.Type.CObjectType;
    using TorvaDor.Java.Decompiler.Type;

    public class CJadaReference : System.ICloneable {

        public const int ID_BitSynthetic = 0x0001;

        /// <summary>
        /// Cached XOR of the class, name and descriptor keys, refreshed by _makeSetUniqueKey; equal
        /// does not use it.
        /// </summary>
        protected int _unique_key;

        protected TorvaDor.Java.Collections.ISymboltable _symbol_tbl;
        protected object     _descriptor_key;
        protected object     _name_key;
        protected DCT        _type;
        protected DCT        _class_type;
        /// <summary>
        /// _reference and _status are copied by neither set nor Clone.
        /// </summary>
        public    object     _reference;
        public    int        _status;
        public int _bit_attribute;


        /// <summary>
        /// Clears the fields, then copies from org through set. With a null org the reference stays
        /// empty, and _reference, _status and _bit_attribute keep their default values.
        /// </summary>
        public CJadaReference(CJadaReference org) {
            _symbol_tbl     = null;
            _descriptor_key = null;
            _name_key       = null;
            _type           = null;
            _class_type     = null;
            set(org);
        }
        public CJadaReference(TorvaDor.Java.Collections.ISymboltable tbl){
            _symbol_tbl     = tbl;
            _descriptor_key = null;
            _name_key       = null;
            _type           = null;
            _class_type     = null;
        }
        /// <summary>
        /// The only constructor that starts with a CNullType as the type instead of null.
        /// </summary>
        public CJadaReference(){
            _symbol_tbl     = null;
            _descriptor_key = null;
            _name_key       = null;
            _type           = new CNullType();
            _class_type     = null;
        }
        /// <summary>
        /// Each part is converted to int when possible and replaced by its hash code when the
        /// conversion throws; a missing part counts as 0. With class key 4, name key 2 and
        /// descriptor key 1, the result is 1 ^ 2 ^ 4 = 7. XOR ignores order and cancels equal
        /// values, so different references can end up with the same key.
        /// </summary>
        protected void _makeSetUniqueKey() {
            int class_key;
            int name_key;
            int descriptor_key;

            class_key      = 0;
            name_key       = 0;
            descriptor_key = 0;

            try {
                DCT t = _class_type;
                if(t != null){
                    class_key = Convert.ToInt32(t.getRealType());
                }
            }catch(Exception) {
                class_key = _class_type.GetHashCode();
            }
            
            try {
                if(_name_key!=null){
                    name_key = Convert.ToInt32(Name);
                }
            }catch(Exception){
                name_key = _name_key.GetHashCode();
            }

            try {
                if(_descriptor_key!=null){
                    descriptor_key = Convert.ToInt32(Descriptor);
                }
            }catch(Exception){
                descriptor_key = _descriptor_key.GetHashCode();
            }
            _unique_key = descriptor_key ^ name_key ^ class_key;
        }
        /// <summary>
        /// Replaces all bits, while addAttribute ORs new bits in.
        /// </summary>
        public void setAttribute(int bit) {
            _bit_attribute = bit;
        }
        public void addAttribute(int bit){
            _bit_attribute |= bit;
        }
        public bool isSynthetic(){
            return ((_bit_attribute & ID_BitSynthetic)!=0);
        }
        /// <summary>
        /// Shares the symbol table and the keys but clones the class type and the type, so changing
        /// either in the copy leaves this object untouched. If this object has no type, the copy
        /// keeps the CNullType from the parameterless constructor.
        /// </summary>
        public virtual object Clone(){
            CJadaReference ret = new CJadaReference();
            ret._symbol_tbl     = _symbol_tbl;

            ret._descriptor_key = _descriptor_key;
            // The class type's Clone may return any kind of type, so it is kept as a general
            // type here.
            ret._class_type     = (_class_type != null) ? (DCT)_class_type.Clone() : null;
            ret._name_key       = _name_key;  
            DCT clone_type = _type;
            if(clone_type != null){
                ret._type = (CType)clone_type.Clone();
            }
            ret._unique_key     = _unique_key;

            return ret;
        }
        public virtual string toStringOfName(int output_kind){
            return _symbol_tbl.getFieldName(_name_key, output_kind);
        }
        public virtual string toStringOfDescriptor(){
            return _symbol_tbl.getValue(_descriptor_key).ToString();
        }
        /// <summary>
        /// Requires a class type. The array suffix comes from its Pointer count and is appended to
        /// the class name from the symbol table.
        /// </summary>
        public virtual string toStringOfClass(int out_put_kind){
            return _symbol_tbl.getClassName(_class_type.getRealType(), out_put_kind)
                    + CType.getArrayString(_class_type.Pointer);
        }
        public virtual string toStringOfType(int output_kind){
            return _symbol_tbl.getClassName(_type.getRealType(), output_kind)
                    + CType.getArrayString(_type.Pointer);
        }
        /// <summary>
        /// Compares class type, descriptor, name and type, in that order; a null on one side
        /// matches only a null on the other. The unique key and the attribute bits play no part.
        /// </summary>
        public virtual bool equal(object obj){
            if(obj == null) return false;
            CJadaReference refer = obj as CJadaReference;
            if(refer == null) return false;

            if(_class_type == null){
                if(refer.ClassType != null){
                    return false;
                }
            }else if(!_class_type.equal(refer.ClassType)){
                return false;
            }

            if(_descriptor_key == null){
                if(refer.Descriptor != null) return false;
            }else if(!_descriptor_key.Equals(refer.Descriptor)){
                return false;
            }

            if(_name_key == null){
                if(refer.Name != null) return false;
            }else if(!_name_key.Equals(refer.Name)){
                return false;
            }

            if(_type == null){
                if(refer.Type != null) return false;
            }else if(!_type.equal(refer.Type)){
                return false;
            }
            return true;
        }

        public virtual object UniqueKey {
            get { return _unique_key; }
        }
        public virtual TorvaDor.Java.Collections.ISymboltable Symboltable {
            get { return _symbol_tbl; }
            set { _symbol_tbl = value; }
        }
        /// <summary>
        /// The Descriptor, Name and ClassType setters recalculate the unique key, which writing the
        /// fields directly does not.
        /// </summary>
        public virtual object Descriptor {
            get {
                return _descriptor_key;
            }
            set {
                _descriptor_key = value;
                _makeSetUniqueKey();
            }
        }
        /// <summary>
        /// Reads the class type's real type, so ClassType must be set first.
        /// </summary>
        public virtual object Class {
            get { return _class_type.getRealType(); }
        }
        public virtual object Name {
            get {
                return _name_key;
            }
            set {
                _name_key       = value;
                _makeSetUniqueKey();
            }
        }
        /// <summary>
        /// Unlike the other setters, this one leaves the unique key unchanged, because the type is
        /// not part of the key.
        /// </summary>
        public virtual DCT Type {
            get { return _type; }
            set { _type = value; }
        }
        public virtual DCT ClassType {
            get { return _class_type; }
            set { 
                _class_type = value;
                _makeSetUniqueKey();
            }
        }
        /// <summary>
        /// Unlike Clone, this shares org's class type object and clones only the type. A null org
        /// leaves this object unchanged.
        /// </summary>
        public void set(CJadaReference org){
            if(org != null){
                _symbol_tbl     = org._symbol_tbl;
                _descriptor_key = org._descriptor_key;
                _class_type     = org._class_type;
                _name_key       = org._name_key;
                _type           = (org._type != null) ? (org._type.Clone()) as CType : null;
                _unique_key     = org._unique_key;
            }
        }
        /// <summary>
        /// Only an object class type can carry a signature; for any other type, or none, the call
        /// does nothing.
        /// </summary>
        public void setClassTypeSignature(TorvaDor.Java.Decompiler.Type.ITypeSignature sig){
            CObjectType class_type = _class_type as CObjectType;
            if(class_type != null){
                class_type.setSignature(sig);
            }
        }
        public TorvaDor.Java.Decompiler.Type.ITypeSignature getClassTypeSignature(){
            DCT class_type = _class_type;
            if(class_type != null){
                return class_type.getSignature();
            }
            return null;
        }
    }

    public class CJadaInvokeReference : CJadaReference {
        protected ArrayList _arguments;

        /// <summary>
        /// Requires a non-null org. The base constructor and base.set both copy the base fields.
        /// The argument list becomes a new ArrayList holding the same elements as org's list.
        /// </summary>
        public CJadaInvokeReference(CJadaInvokeReference org) : base(org) {
            _arguments = null;
            base.set(org);
            if(org.Arguments!=null) {
                _arguments = new ArrayList(org.Arguments);
            }
        }
        public CJadaInvokeReference(TorvaDor.Java.Collections.ISymboltable symbol_tbl) : base(symbol_tbl) {
            _arguments = new ArrayList();
        }
        public CJadaInvokeReference() : base(){
            _arguments = new ArrayList();
        }
        /// <summary>
        /// The copy constructor's shallow list is replaced by one in which every argument is
        /// cloned, so each element must implement ICloneable. An empty list gives an empty new
        /// list.
        /// </summary>
        public override object Clone(){
            CJadaInvokeReference ret = new CJadaInvokeReference(this);
            ArrayList org_args = _arguments;
            if(org_args!=null){
                IEnumerator senum = org_args.GetEnumerator();
                ArrayList new_args = new ArrayList();
                if(senum.MoveNext()){
                    do{
                        new_args.Add((senum.Current as System.ICloneable).Clone());
                    }while(senum.MoveNext());
                }
                ret.Arguments = new_args;
            }
            return ret;
        }
        public override string toStringOfName(int output_kind){
            return _symbol_tbl.getMethodName(_name_key, output_kind);
        }
        public virtual ArrayList Arguments {
            get { return _arguments; }
            set { _arguments = value; }
        }
        /// <summary>
        /// When org has no argument list, the current list is kept rather than cleared.
        /// </summary>
        public void set(CJadaInvokeReference org) {
            base.set(org);
            if(org.Arguments != null) {
                _arguments = new ArrayList(org.Arguments);
            }
        }
    }
}
