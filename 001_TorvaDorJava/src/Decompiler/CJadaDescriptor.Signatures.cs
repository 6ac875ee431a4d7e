/*
 * Parses JVM field and method descriptors and generic Signature attribute strings by moving the
 * shared cursor _offset over _chars and _descriptor_string, peeking with getChar, which gives
 * ID_End once the input runs out. The public resolve methods are entry points, and the private
 * ones form a recursive-descent parser with one method per grammar rule, each consuming its own
 * text so the next rule starts on the right character. Results are CType objects made through
 * _createType, or signature nodes chained into singly linked lists through _next, using a running
 * last pointer. Unreadable input sends _offset to the end, so every loop, which also stops on
 * ID_End, finishes.
 */
using System;
using System.Collections;


namespace TorvaDor.Java.Decompiler {
    using TorvaDor.Java.DisAssembler;
    using TorvaDor.Java.Collections;
    using TorvaDor.Java.Decompiler.ClassFile;
    using TorvaDor.Java.Decompiler.Type;

    /// <summary>
    /// ディスクリプタとシグネチャ属性(JVMS 4.7.9.1)の解析。_offset を読み進めながら解析する。
    /// </summary>
    public partial class CJadaDescriptor {
        // getChar が返す終端
        private const char ID_End = (char)0xFFFF;

        /// <summary>
        /// 型を１つ読んで CType を返す。メソッドディスクリプタの '(' 上なら引数を読み飛ばし，戻り値の型を返す。
        /// ディスクリプタでない単なるクラス名("java/lang/String" など)はそのままクラス名として扱う。
        /// </summary>
        unsafe public CType resolveType(ISymboltable isymbol_tbl){
            int pointer_cnt = 0;
            // Receives the array depth that nextType reports, which is ignored because the depth
            // was already taken from nextPointerCount.
            int dummy_cnt = 0;
            string ident;

            // On a method descriptor the whole argument list is skipped: _offset jumps to just
            // after the first ')' found, or to the end when there is none, so only the return type
            // is read.
            if(getChar() == '('){
                int end_pos = _getEndCharPos((sbyte)')');
                _offset = (end_pos == -1) ? _chars.Length : end_pos + 1;
            }

            pointer_cnt = nextPointerCount();
            if(pointer_cnt < 0)
                pointer_cnt = 0;

            char c = getChar();
            // 基本型は最後の１文字，参照型は ';' で終わるときだけディスクリプタとして読む
            if((c == (char)Apostrophe.Refer && _getEndCharPos(_refer_end_char) != -1)
                || (c != (char)Apostrophe.Refer && c != ID_End && _offset == _chars.Length - 1)){
                // For example "I" has _offset 0, which equals Length - 1, so nextType reads it.
                // "java/lang/String" fails both tests and falls to the else branch as a plain
                // class name.
                ident = nextType(&dummy_cnt);
            }else{
                // Substring throws when its start is past Length, so _offset is clamped first. At
                // exactly Length the class name comes out as an empty string.
                if(_offset > _chars.Length)
                    _offset = _chars.Length;
                ident = _descriptor_string.Substring(_offset);
                _offset = _chars.Length;
            }
            return _createType(isymbol_tbl, ident, pointer_cnt);
        }

        /// <summary>
        /// メソッドディスクリプタの引数の型(CType)のリストを返す。')' の次まで読み進める。
        /// </summary>
        unsafe public ArrayList resolveInvokeArguments(ISymboltable isymbol_tbl){
            ArrayList args = new ArrayList();
            int pointer_cnt;
            string ident;
            char c;

            // The '(' is optional, so reading can also start inside the argument list.
            if(getChar() == '(')
                ++_offset;

            while((c = getChar()) != ')' && c != ID_End){
                pointer_cnt = 0;
                ident = nextType(&pointer_cnt);
                if(pointer_cnt < 0)
                    pointer_cnt = 0;
                // 終端のない参照型は最後まで読んだことにする
                if(_offset > _chars.Length)
                    _offset = _chars.Length;
                // Each argument becomes its own CType carrying its array depth, added in
                // descriptor order.
                args.Add(_createType(isymbol_tbl, ident, pointer_cnt));
            }
            // Consuming ')' leaves _offset on the return type, so resolveType can be called next
            // to read it.
            if(c == ')')
                ++_offset;

            return args;
        }

        /// <summary>
        /// TypeSignature (FieldTypeSignature か BaseType) を読む。
        /// </summary>
        public CIJadaTypeSignature resolveTypeSignature(ISymboltable isymbol_tbl){
            // Starts at depth zero; depth builds up only through the '[' case of the private
            // parser.
            return _resolveTypeSignature(isymbol_tbl, 0);
        }

        /// <summary>
        /// ClassTypeSignature: 'L' PackageSpecifier_opt SimpleClassTypeSignature ClassTypeSignatureSuffix* ';'
        /// </summary>
        public CJadaClassTypeSignature resolveClassTypeSignature(ISymboltable isymbol_tbl){
            return _resolveClassTypeSignature(isymbol_tbl, 0);
        }

        /// <summary>
        /// ClassSignature: FormalTypeParameters_opt SuperclassSignature SuperinterfaceSignature*
        /// </summary>
        public CJadaClassSignature resolveClassSignature(ISymboltable isymbol_tbl){
            CJadaClassSignature ret = new CJadaClassSignature();
            CJadaSuperinterfaceSignature last = null;

            // Order matters: formal type parameters first, then exactly one superclass, then
            // interfaces for as long as the next character is the reference marker.
            ret._parameters_opt = _resolveFormalTypeParameters(isymbol_tbl);
            ret._super_class_signature = resolveSuperclassSignature(isymbol_tbl);

            while(getChar() == (char)Apostrophe.Refer){
                CJadaSuperinterfaceSignature work = resolveSuperinterfaceSignature(isymbol_tbl);
                // The first interface becomes the list head and later ones hang off the previous
                // one, which keeps source order. The argument, throws, bound and type-argument
                // lists below are built the same way.
                if(last == null)
                    ret._super_interface_signatures = work;
                else
                    last._next = work;
                last = work;
            }
            return ret;
        }

        /// <summary>
        /// MethodTypeSignature: FormalTypeParameters_opt '(' TypeSignature* ')' ReturnType ThrowsSignature*
        /// 引数がなければ _type_signatures は null。
        /// </summary>
        public CJadaMethodTypeSignature resolveMethodTypeSignature(ISymboltable isymbol_tbl){
            CJadaMethodTypeSignature ret = new CJadaMethodTypeSignature();
            CJadaTypeSignatures last_arg = null;
            CJadaThrowsSignature last_throws = null;
            char c;

            ret._parameters_opt = _resolveFormalTypeParameters(isymbol_tbl);

            if(getChar() == '(')
                ++_offset;
            // A null type signature from unreadable input moves _offset to the end, so this loop
            // then stops on ID_End instead of spinning.
            while((c = getChar()) != ')' && c != ID_End){
                CJadaTypeSignatures work = new CJadaTypeSignatures();
                work._type_signature = resolveTypeSignature(isymbol_tbl);
                if(last_arg == null)
                    ret._type_signatures = work;
                else
                    last_arg._next = work;
                last_arg = work;
            }
            if(c == ')')
                ++_offset;

            ret._return_type = resolveReturnTypeSignature(isymbol_tbl);

            // ThrowsSignature: '^' ClassTypeSignature | '^' TypeVariableSignature
            while(getChar() == '^'){
                // Skips '^'. The thrown type is read at depth zero and kept only if it is a
                // CIJadaFieldTypeSignature; otherwise the entry holds null.
                ++_offset;
                CJadaThrowsSignature work = new CJadaThrowsSignature();
                work._type_signature = _resolveTypeSignature(isymbol_tbl, 0) as CIJadaFieldTypeSignature;
                if(last_throws == null)
                    ret._throws_signatures_opt = work;
                else
                    last_throws._next = work;
                last_throws = work;
            }
            return ret;
        }

        /// <summary>
        /// 配列の次元 pointer_cnt は要素の識別子の Pointer に持たせる(出力時に "[]" になる)。
        /// 解析できない文字なら最後まで読み飛ばして null を返す。
        /// </summary>
        private CIJadaTypeSignature _resolveTypeSignature(ISymboltable isymbol_tbl, int pointer_cnt){
            char c = getChar();

            switch(c){
              case '[': {
                // ArrayTypeSignature: '[' TypeSignature
                int bracket = nextPointerCount();
                // The bracket count is added to pointer_cnt before recursing, so nested array
                // levels add up and the element's identifier carries the total depth, while each
                // array node keeps its own count.
                return new CJadaArrayTypeSignature(bracket, _resolveTypeSignature(isymbol_tbl, pointer_cnt + bracket));
              }
              case (char)Apostrophe.Refer:
                return _resolveClassTypeSignature(isymbol_tbl, pointer_cnt);

              case 'T': {
                // TypeVariableSignature: 'T' Identifier ';'
                CJadaTypeVariableSignature ret = new CJadaTypeVariableSignature();
                // Skips 'T'. The name runs up to ';', and the trailing ';' is consumed only if it
                // is present.
                ++_offset;
                ret._identifier = _createType(isymbol_tbl, _nextSignatureIdentifier(), pointer_cnt);
                if(getChar() == ';')
                    ++_offset;
                return ret;
              }
            }

            // Any other character is tried as a one-character base type; _resolveBaseTypeSignature
            // gives null for characters it does not know.
            CType base_type = _resolveBaseTypeSignature(c);
            if(base_type != null){
                CJadaTypeSignature ret = new CJadaTypeSignature();
                base_type.Pointer = pointer_cnt;
                ret._identifier = base_type;
                ++_offset;
                return ret;
            }

            // For an unknown character the rest of the input is abandoned so the callers' loops
            // end; callers that cast with as then store null.
            _offset = _chars.Length;
            return null;
        }

        /// <summary>
        /// 内部クラスの接尾部('.' SimpleClassTypeSignature)は "外側$内側" のクラス名で登録し，
        /// 配列の次元は最後の SimpleClassTypeSignature の識別子に持たせる。
        /// </summary>
        private CJadaClassTypeSignature _resolveClassTypeSignature(ISymboltable isymbol_tbl, int pointer_cnt){
            CJadaClassTypeSignature ret = new CJadaClassTypeSignature();
            CJadaClassTypeSignatureSuffix last = null;
            CJadaSimpleClassTypeSignature simple;
            string class_name;

            if(getChar() == (char)Apostrophe.Refer)
                ++_offset;

            // Reads the outer name and stops before '<', '.' or ';', so type arguments and inner
            // suffixes are parsed separately.
            class_name = _nextSignatureIdentifier();
            simple = _resolveSimpleClassTypeSignature(isymbol_tbl, class_name);
            ret._simple_class_type_signature = simple;

            while(getChar() == '.'){
                ++_offset;
                // Example: "Ljava/util/Map<TK;TV;>.Entry<TK;TV;>;" yields java/util/Map and then
                // java/util/Map$Entry, each with its own type arguments.
                class_name = class_name + "$" + _nextSignatureIdentifier();
                simple = _resolveSimpleClassTypeSignature(isymbol_tbl, class_name);

                CJadaClassTypeSignatureSuffix work = new CJadaClassTypeSignatureSuffix();
                work._simple_class_sig = simple;
                if(last == null)
                    ret._class_type_signature_suffixes = work;
                else
                    last._next = work;
                last = work;
            }
            // simple now refers to the last simple signature read, which is the outer one when
            // there is no suffix.
            simple._identifier.Pointer = pointer_cnt;

            // The closing ';' is optional here, so a truncated signature still yields a result.
            if(getChar() == ';')
                ++_offset;

            return ret;
        }

        /// <summary>
        /// SimpleClassTypeSignature: Identifier TypeArguments_opt (Identifier は読み終えたもの)
        /// </summary>
        private CJadaSimpleClassTypeSignature _resolveSimpleClassTypeSignature(ISymboltable isymbol_tbl, string class_name){
            CJadaSimpleClassTypeSignature ret = new CJadaSimpleClassTypeSignature();

            // Depth is zero here; _resolveClassTypeSignature later sets the depth on the last
            // simple signature only.
            ret._identifier = _createType(isymbol_tbl, class_name, 0);
            if(getChar() == '<')
                ret._type_arguments = _resolveTypeArguments(isymbol_tbl);

            return ret;
        }

        /// <summary>
        /// TypeArguments: '&lt;' TypeArgument+ '&gt;'
        /// TypeArgument: WildcardIndicator_opt FieldTypeSignature | '*'
        /// </summary>
        private CJadaTypeArguments _resolveTypeArguments(ISymboltable isymbol_tbl){
            CJadaTypeArguments ret = new CJadaTypeArguments();
            CJadaTypeArgument last = null;
            char c;

            // Precondition: _offset is on '<', which this skips.
            ++_offset;
            while((c = getChar()) != '>' && c != ID_End){
                CJadaTypeArgument work = new CJadaTypeArgument();

                // '*' stands alone with no type signature, while '+' and '-' prefix a signature
                // that is read next.
                if(c == (char)CJadaWildcardIndicator.eWildcard.eAsterisk){
                    work._wildcard_opt = new CJadaWildcardIndicator((short)c);
                    ++_offset;
                }else{
                    if(c == (char)CJadaWildcardIndicator.eWildcard.ePlus || c == (char)CJadaWildcardIndicator.eWildcard.eMinus){
                        work._wildcard_opt = new CJadaWildcardIndicator((short)c);
                        ++_offset;
                    }
                    work._type_sig = _resolveTypeSignature(isymbol_tbl, 0);
                }

                if(last == null)
                    ret._type_args = work;
                else
                    last._next = work;
                last = work;
            }
            if(c == '>')
                ++_offset;

            // 引数のない "<>" は型引数なしとする
            return (ret._type_args != null) ? ret : null;
        }

        /// <summary>
        /// FormalTypeParameters: '&lt;' FormalTypeParameter+ '&gt;' がなければ null。
        /// FormalTypeParameter: Identifier ClassBound InterfaceBound*
        /// ClassBound: ':' FieldTypeSignature_opt,  InterfaceBound: ':' FieldTypeSignature
        /// </summary>
        private CJadaFormalTypeParameters _resolveFormalTypeParameters(ISymboltable isymbol_tbl){
            CJadaFormalTypeParameters ret = null;
            CJadaFormalTypeParameters last = null;
            char c;

            if(getChar() != '<')
                return null;

            ++_offset;
            while((c = getChar()) != '>' && c != ID_End){
                CJadaFormalTypeParameter param = new CJadaFormalTypeParameter();
                CJadaInterfaceBound last_bound = null;

                // The identifier is everything up to the next ':'. Without one it runs to the end,
                // which also ends the loop.
                int end_pos = _getEndCharPos((sbyte)':');
                if(end_pos == -1)
                    end_pos = _chars.Length;
                param._identifier = _createType(isymbol_tbl, _descriptor_string.Substring(_offset, end_pos - _offset), 0);
                _offset = end_pos;

                // ClassBound
                param._class_bound = new CJadaClassBound();
                if(getChar() == ':'){
                    ++_offset;
                    // The class bound may be empty, as in "T::Ljava/lang/Comparable;", where the
                    // second ':' starts an interface bound; _field_type_signature then stays null.
                    if(getChar() != ':' && getChar() != '>' && getChar() != ID_End)
                        param._class_bound._field_type_signature = _resolveTypeSignature(isymbol_tbl, 0) as CIJadaFieldTypeSignature;
                }

                // InterfaceBound*
                while(getChar() == ':'){
                    ++_offset;
                    CJadaInterfaceBound bound = new CJadaInterfaceBound();
                    bound._field_type_signature = _resolveTypeSignature(isymbol_tbl, 0) as CIJadaFieldTypeSignature;
                    if(last_bound == null)
                        param._interface_bounds = bound;
                    else
                        last_bound._next = bound;
                    last_bound = bound;
                }

                CJadaFormalTypeParameters work = new CJadaFormalTypeParameters();
                work._param_signature = param;
                if(last == null)
                    ret = work;
                else
                    last._next = work;
                last = work;
            }
            if(c == '>')
                ++_offset;

            // Also null when '<' is followed directly by '>', since no parameter was added.
            return ret;
        }

        /// <summary>
        /// シグネチャ中の識別子(パッケージ名の '/' を含む)を '&lt;' '.' ';' の手前まで読む。
        /// </summary>
        private string _nextSignatureIdentifier(){
            int start = _offset;
            char c;

            // The stop character is left for the caller to consume. A stop character right at the
            // start gives an empty string.
            while((c = getChar()) != '<' && c != '.' && c != ';' && c != ID_End)
                ++_offset;

            return _descriptor_string.Substring(start, _offset - start);
        }
    }
}
