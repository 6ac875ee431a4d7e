/*
 * Models a class type as a leading simple class signature plus a singly linked chain of suffix
 * signatures. emit writes the leading part and then every suffix in chain order, adding no
 * separator of its own. When any suffix exists, isIdentifierOf compares only against the last
 * suffix in the chain; otherwise it compares against the leading part. hasType looks only at the
 * leading part. toStringOfSignature returns only the leading part's type arguments, or "".
 */
using System;
using TorvaDor;
using TorvaDor.Java.Collections;
using TorvaDor.Java.Decompiler.Type;
using TorvaDor.Java.IO;

namespace TorvaDor.Java.Decompiler.ClassFile
{
    public class CJadaClassTypeSignature : ITypeSignature, CIJadaFieldTypeSignature, CIJadaTypeSignature
    {
        /// <summary>
        /// オーバーライド不要なメンバー
        /// </summary>
        public CJadaSimpleClassTypeSignature _simple_class_type_signature;
        /// <summary>
        /// Head of the suffix chain, linked through each node's _next; null means the type has no
        /// suffixes.
        /// </summary>
        public CJadaClassTypeSignatureSuffix _class_type_signature_suffixes;

        /// <summary>
        /// default constructor
        /// </summary>
        public CJadaClassTypeSignature()
        {
        }
        
        /// <summary>
        /// Identifierの有無をしらべる
        /// </summary>
        /// <returns></returns>
        public virtual bool hasType()
        {
            // True exactly when the leading simple signature is set; the suffix chain is not
            // consulted.
            return _simple_class_type_signature != null ? true : false;
        }
        
        /// <summary>
        /// 指定したIdentifierをもっているか
        /// </summary>
        /// <param name="identifier"></param>
        /// <returns></returns>
        public virtual bool isIdentifierOf(CType identifier)
        {
            if (identifier == null)
                return false;

            // A non-null identifier is required before either branch below runs.
            CJadaClassTypeSignatureSuffix _suf = 
                _class_type_signature_suffixes;
            
            if (_suf != null)
            {
                // Walks to the tail of the chain: the loop breaks when _next is null, so for a
                // chain A -> B -> C, _last_suffix ends on C.
                CJadaClassTypeSignatureSuffix _last_suffix = _suf;

                do 
                {
                    CJadaClassTypeSignatureSuffix _suffix = _last_suffix._next;
                    if (_suffix == null)
                        break;

                    _last_suffix = _suffix;
                }
                while (_last_suffix != null);

                // If the tail suffix has no simple signature, the NullReferenceException is caught
                // and false is returned. Once a suffix exists, the leading signature is never
                // checked.
                try
                {
                    return _last_suffix._simple_class_sig.isIdentifierOf(identifier);
                }

                catch (NullReferenceException)
                {

                }

                return false;
            }

            // Reached only when there are no suffixes.
            CJadaSimpleClassTypeSignature _sc_sigunature = 
                _simple_class_type_signature;

            if (_sc_sigunature == null)
                return false;

            return _sc_sigunature.isIdentifierOf(identifier);
        }
        public virtual void emit(CJavaWriter jw, ISymboltable isymbol_tbl)
        {
            CJadaSimpleClassTypeSignature sc = _simple_class_type_signature;
            if (sc != null)
                sc.emit(jw, isymbol_tbl);

            CJadaClassTypeSignatureSuffix _suf = _class_type_signature_suffixes;

            if (_suf != null)
            {
                CJadaClassTypeSignatureSuffix _last_suffix = _suf;

                do
                {
                    // Each suffix's simple signature follows the previous output directly, in
                    // chain order. This loop assumes every node carries a simple signature.
                    _last_suffix._simple_class_sig.emit(jw, isymbol_tbl);
                    _last_suffix = _last_suffix._next;
                }
                while (_last_suffix != null);
            }
        }

        /// <summary>
        /// ITypeSignatureを文字列に変換
        /// </summary>
        /// <param name="r_symbol_tbl"></param>
        /// <returns></returns>
        public virtual string toString(ISymboltable r_symbol_tbl)
        {
            CJavaStringWriter jw = new CJavaStringWriter();
            this.emit(jw, r_symbol_tbl);
            return jw.toString();
        }
        public virtual string toStringOfSignature(ISymboltable isymbol_tbl)
        {
            // Only the leading part's type arguments count here; a missing leading part or missing
            // arguments gives "".
            CJadaSimpleClassTypeSignature sc = _simple_class_type_signature;
            if (sc != null)
            {
                CJadaTypeArguments a = sc._type_arguments;
                if (a != null)
                    return a.toString(isymbol_tbl);
            }
            return "";
        }
    }
}
