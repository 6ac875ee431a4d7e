/*
 * Renders a method signature in a fixed order: formal type parameters, the parenthesized parameter
 * type list, the return type, then the throws part. Each part is skipped when its field is null.
 * This method writes no separator between the parts. The parameter types form a linked chain
 * rendered as "( A, B )", with spaces inside the parentheses. toString runs emit into a string
 * writer.
 */
using TorvaDor.Java.Collections;
using TorvaDor.Java.Decompiler.Type;
using TorvaDor.Java.IO;

namespace TorvaDor.Java.Decompiler.ClassFile
{
    public class CJadaMethodTypeSignature : ITypeSignature
    {
        /// <summary>
        /// オーバーライド不要なメンバー
        /// </summary>
        public CJadaFormalTypeParameters _parameters_opt; //Optional
        /// <summary>
        /// Head of the parameter type chain, linked through _next; when it is null, no parentheses
        /// are written at all.
        /// </summary>
        public CJadaTypeSignatures _type_signatures;      //Null pointer
        public CJadaReturnTypeSignature _return_type;     //Possible of VOID
        public CJadaThrowsSignature _throws_signatures_opt; //Optional

        /// <summary>
        /// default constructor
        /// </summary>
        public CJadaMethodTypeSignature()
        {
        }
        public virtual void emit(CJavaWriter jw, ISymboltable isymbol_tbl)
        {
            CJadaFormalTypeParameters r_params = _parameters_opt;
            if (r_params != null)
                r_params.emit(jw, isymbol_tbl);

            CJadaTypeSignatures r_types = _type_signatures;
            if (r_types != null)
            { //Null Check

                CJadaTypeSignatures jj = r_types;

                // A one-parameter method renders as "( A )", and a two-parameter method as "( A, B
                // )".
                jw.Write("( ");

                // The head node's type is emitted directly, so the head must carry one. A later
                // node with a null type adds only ", ".
                jj._type_signature.emit(jw, isymbol_tbl);

                CJadaTypeSignatures j = jj._next;
                if (j != null)
                {
                    do
                    {
                        jw.Write(", ");

                        CIJadaTypeSignature item_type =
                            j._type_signature;

                        if (item_type != null)
                            item_type.emit(jw, isymbol_tbl);

                        j = j._next;

                    } while (j != null);
                }
                jw.Write(" )");
            }

            // The return type is written directly after the closing parenthesis, or after the type
            // parameters when there is no parameter chain.
            CJadaReturnTypeSignature ret_type = _return_type;
            if (ret_type != null)
                ret_type.emit(jw, isymbol_tbl);

            CJadaThrowsSignature c_exp = _throws_signatures_opt;
            if (c_exp != null)
                c_exp.emit(jw, isymbol_tbl);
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
    }
}
