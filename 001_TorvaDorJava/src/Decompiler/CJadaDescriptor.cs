using System;


namespace TorvaDor.Java.Decompiler {
    using TorvaDor.Java.DisAssembler;
    using TorvaDor.Java.Collections;
    using TorvaDor.Java.Decompiler.ClassFile;
    using TorvaDor.Java.Decompiler.Type;
    using DCT = TorvaDor.Java.Decompiler.Type;

    public partial class CJadaDescriptor : CJavaDescriptor {
        public CJadaDescriptor(string signature_string) : base(signature_string){ }
        
        /// <summary>
        /// Builds a singly linked list through _next. The first signature is parsed even for an
        /// empty string. The loop keeps appending nodes until _offset reaches the string length, so
        /// it ends only if each parse moves _offset forward.
        /// </summary>
        public CJadaTypeSignatures resolveTypeSignatures(ISymboltable isymbol_tbl){
            CJadaTypeSignatures result;
            CJadaTypeSignatures next;

            int str_len = _descriptor_string.Length;
            result = new CJadaTypeSignatures();
            result._type_signature = resolveTypeSignature(isymbol_tbl);
            next = result;

            if(_offset < str_len){
                do{
                    CJadaTypeSignatures work = new CJadaTypeSignatures();
                    next._next = work;
                    next = work;
                    next._type_signature = resolveTypeSignature(isymbol_tbl);
                }while(_offset < str_len);
            }
            return result;
        }

        public CJadaReturnTypeSignature resolveReturnTypeSignature(ISymboltable isymbol_tbl){
            CJadaReturnTypeSignature ret = new CJadaReturnTypeSignature();

            // 'V' occurs only as a return type, so it gets its own void type, and its single
            // character is consumed here by hand.
            if(getChar()=='V'){
                CJadaTypeSignature tmp = new CJadaTypeSignature();
                ret._type_signature = tmp;
                tmp._identifier = new CBasicType(CType.ID_void);
                ++_offset;
            }else{
                ret._type_signature = resolveTypeSignature(isymbol_tbl);
            }

            return ret;
        }
        public CJadaSimpleClassTypeSignature resovleSimpleClassTypeSignature(ISymboltable isymbol_tbl){
            return null;
        }
        public CJadaSuperinterfaceSignature resolveSuperinterfaceSignature(ISymboltable isymbol_tbl){
            CJadaSuperinterfaceSignature ret = new CJadaSuperinterfaceSignature();
            ret._class_type_signature = resolveClassTypeSignature(isymbol_tbl);
            return ret;
        }
        public CJadaSuperclassSignature resolveSuperclassSignature(ISymboltable isymbol_tbl){
            CJadaSuperclassSignature ret = new CJadaSuperclassSignature();
            ret._class_type_signature = resolveClassTypeSignature(isymbol_tbl);
            return ret;
        }

        /// <summary>
        /// Maps a one-character primitive descriptor code to its basic type; every other character,
        /// such as 'L' or '[', gives null.
        /// </summary>
        private CType _resolveBaseTypeSignature(char @base){
            switch(@base){
              case 'B': return new CBasicType(CBasicType.ID_byte);
              case 'C': return new CBasicType(CBasicType.ID_char);
              case 'D': return new CBasicType(CBasicType.ID_double);
              case 'F': return new CBasicType(CBasicType.ID_float);
              case 'I': return new CBasicType(CBasicType.ID_int);
              case 'J': return new CBasicType(CBasicType.ID_long);
              case 'S': return new CBasicType(CBasicType.ID_short);
              case 'Z': return new CBasicType(CBasicType.ID_boolean);
            }
            return null;
        }
        /// <summary>
        /// Registers ident as a class name and builds the type from the returned key: a key that
        /// CBasicType recognises gives a basic type, anything else an object type. Pointer receives
        /// pointer_cnt, the count other code passes to CType.getArrayString.
        /// </summary>
        private CType _createType(ISymboltable isymbol_tbl, string ident, int pointer_cnt) {
            CType ret_type;
            object type_key = isymbol_tbl.AddClassName(ident);
            ret_type = CBasicType.createInstance(type_key);
            if(ret_type == null){
                ret_type = new CObjectType(type_key);
            }
            ret_type.Pointer = pointer_cnt;
            return ret_type;
        }
    }
}
