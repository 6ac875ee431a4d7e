using System;
using System.Text;
using System.Collections;

using TorvaDor.Java.Decompiler.ClassFile.Attribute;
using TorvaDor.Java.Decompiler.Node.Expression;
using TorvaDor.Java.Decompiler.Node.Statement;
using TorvaDor.Java.Decompiler.Type;
using TorvaDor.Java.DisAssembler.ClassFile;
using TorvaDor.Java.DisAssembler.ClassFile.Attribute;
using TorvaDor.Java.Collections;
using TorvaDor.Java.IO;
using TorvaDor.IO;

namespace TorvaDor.Java.Decompiler.ClassFile
{
    public class CJadaMethodInfo : DisAssembler.ClassFile.CJavaMethodInfo
    {
        private const int ACC_ABSTRACT = 1024;
        private const int KIND_OF_CODE = 2;
        private const int KIND_OF_THIS = 16;
        private const int ANALYSIS_ARGUMENT = 1;
        private const int ONLY_CLASS_NAME = 1;
        private const int ATTRIBUTE_RUNTIME_ANNOTATIONS = 64;
        private const int ATTRIBUTE_METHOD_RUNTIME_ANNOTATIONS_RVPA = 4194304;
        private const int ATTRIBUTE_SIGNATURE = 2097162;
        private const int ATTRIBUTE_ANNOTATION_DEFAULT = 4194311;
        private const int KIND_OF_OBJECT = 1;
        private const int MODIFY_RETURN_TYPE = 1;
        private const int MODIFY_ARGUMENT_TYPES = 2;

        /// <summary>
        /// A null block statement makes emit write ";" in place of a body.
        /// </summary>
        public CJadaMethodInfo()
        {
            this._block_stmt = null;
        }

        /// <summary>
        /// Copies the base fields and the invoke reference only; the block statement, arguments and
        /// class keys of the new object keep their own values.
        /// </summary>
        public void set(CJadaMethodInfo org)
        {
            base.set(((CJavaMethodInfo) org));
            this._invoke_ref = org._invoke_ref;
        }

        /// <summary>
        /// Supplies the method's name, return type, argument types, class and symbol table; most
        /// emit paths dereference it, so it must be set before writing.
        /// </summary>
        protected CJadaInvokeReference _invoke_ref;
        public CJadaInvokeReference Reference
        {
            get
            {
                return this._invoke_ref;
            }          
            set
            {
            	this._invoke_ref = value;
            }

        }
        
        protected IStatement _block_stmt;
        public IStatement BlockStatement
        {
            get
            {
                return this._block_stmt;
            }          
            set
            {
            	this._block_stmt = value;
            }
            
        }
        
        protected Object _super_class_key;
        protected Object _this_class_key;
        
        public System.Object ThisClass
        {
            get
            {
                return _this_class_key;
            }
            
            set
            {
                this._this_class_key = value;
            }
        }
        
        public System.Object SuperClass
        {
            get
            {
                return _super_class_key;
            }
            
            set
            {
                this._super_class_key = value;
            }
        }
        
        /// <summary>
        /// When null, _emitArguments writes only type names taken from the invoke reference, and
        /// patch cannot walk arguments.
        /// </summary>
        protected ArrayList _arguments;
        public ArrayList Arguments
        {
            get
            {
                return this._arguments;
            }          
            set
            {
            	this._arguments = value;
            }
            
        }
                
        /// <summary>
        /// The order here is the order of the output: unknown attributes, annotations and the
        /// header come before the body, and a null reference anywhere stops the rest of this
        /// method.
        /// </summary>
        public virtual void emit(CJavaWriter jw)
        {
            try
            {
                this.emitUnknownAttributes(jw);
                this.emitAnnotations(jw);
                this.emitHeaderInfo(jw);

                if (!this.access_flag.check(ACC_ABSTRACT) && this._block_stmt != null)
                {
                    jw.WriteLine("");
                    // The unknown attributes of the Code attribute are written only when the CODE
                    // bit of the header-info option is set.
                    if (CJavaDecompilerOption.outHeaderInfoOf(KIND_OF_CODE) != 0)
                    {
                        CJadaCodeAttribute code = (CJadaCodeAttribute) this._code_attr;
                        if (code != null)
                        {
                            code.emitUnknownAttributes(jw);
                        }
                    }

                    // When the byte-info option asks for it, the exception table is written as a
                    // block comment whose lines begin with " *\t".
                    if (CJavaDecompilerOption.outByteInfoOf(KIND_OF_CODE) != 0)
                    {
                        CJavaCodeAttribute code = (CJavaCodeAttribute) this._code_attr;
                        if (code != null)
                        {
                            ArrayList excepttion_table = code.CodeExceptions;
                            int count = excepttion_table.Count;
                            if (count > 0)
                            {
                                jw.TopString = " *\t";
                                try
                                {
                                    int index;
                                    jw.TabbedWriteLine("/*");
                                    jw.TabbedWriteLine(" * CodeExcepitions:");
                                    jw.TabbedWriteLine(" *\t<start_pc,end_pc,handler_pc,handler_index,handler_name>");
                                    for (index=0; index < count; index++)
                                    {
                                        CJadaCodeException except = (CJadaCodeException) excepttion_table[index];
                                        except.emit(jw);
                                        // Each entry is followed by the short class name of its
                                        // handler type, looked up through the invoke reference's
                                        // symbol table.
                                        jw.WriteLine(" <" + this._invoke_ref.Symboltable.getClassName(except.handler_key, ONLY_CLASS_NAME) + ">");
                                    }
                                    jw.TabbedWriteLine(" */");
                                }
                                catch (InvalidCastException) { }
                                // The prefix is reset even when a cast failed, so the body is not
                                // written with the comment prefix.
                                jw.TopString = "";
                            }
                        }
                    }

                    this._block_stmt.emit(jw);
                    jw.WriteLine("");
                }
                else
                {
                    jw.WriteLine(";");
                }
            }
            catch (NullReferenceException npe)
            {
                CJadaDebugger.WriteLine(npe);
            }
        }

        private void _emitArguments(CJavaWriter jw)
        {
            bool bool_first;
            jw.Write("(");
            ArrayList arguments = this._arguments;
            // With no argument variables only the types are written, separated by "," without a
            // space, for example (int,String).
            if (arguments == null)
            {
                IEnumerator e = this._invoke_ref.Arguments.GetEnumerator();
                CType type;
                ISymboltable r_symbol_tbl = this._invoke_ref.Symboltable;
                bool_first = false;
                if (e.MoveNext())
                {
                    do
                    {
                        if (true == bool_first)
                        {
                            jw.Write(",");
                        }
                        else
                        {
                            bool_first = true;
                        }
                        type = e.Current as CType;
                        jw.Write(r_symbol_tbl.getClassName(type.getRealType(), CJavaDecompilerOption.OutClassName));
                    } while (e.MoveNext());
                }
            }
            else
            {
                int size = arguments.Count;
                int index = 0;
                bool_first = false;
                if (0 < size)
                {
                    do
                    {
                        CJadaLocalVariableInfo argument = arguments[index] as CJadaLocalVariableInfo;
                        // When argument analysis is on, the implicit this variable is skipped;
                        // otherwise every entry is written.
                        if (CJavaDecompilerOption.usingAnalysisOf(ANALYSIS_ARGUMENT) == 0 || !argument.isKind(KIND_OF_THIS))
                        {
                            if (true == bool_first)
                            {
                                jw.Write(", ");
                            }
                            else
                            {
                                bool_first = true;
                            }
                            CJavaAccessflag access_flag = argument.getAccessFlag();
                            if (access_flag != null)
                            {
                                jw.Write(access_flag.toString() + " ");
                            }
                            string type_name = argument.toStringOfType(CJavaDecompilerOption.OutClassName);
                            // 可変長引数のメソッドは最後の配列を "..." で書く
                            if (index == size - 1 && this.access_flag.check((int)CJavaModifier.ACC.eVARARGS) && type_name.EndsWith("[]"))
                            {
                                type_name = type_name.Substring(0, type_name.Length - 2) + "...";
                            }
                            jw.Write(type_name + " " + argument.toStringOfName());
                        }
                        index++;
                    } while (index < size);
                }
            }
            jw.Write(")");
        }

        /// <summary>
        /// Writes the throws clause after the argument list. Non-abstract methods put it on a new
        /// indented line, and abstract ones keep it on the header line.
        /// </summary>
        private void _emitJavaExceptions(CJavaWriter jw)
        {            
            CJavaExceptionAttribute exceptions = this._exceptions as CJavaExceptionAttribute;
            if (exceptions != null && exceptions._exception_index_table.Count > 0)
            {
                ISymboltable r_symbol_tbl = this._invoke_ref.Symboltable;
                if (!this.access_flag.check(ACC_ABSTRACT))
                {
                    jw.WriteLine("");
                    jw.TabbedWrite("\t");
                }
                // A throws list in the Signature attribute ("^TE;") has every thrown type, type variables included.
                CJadaSignatureAttribute signature_attr = this.getAttribute(ATTRIBUTE_SIGNATURE) as CJadaSignatureAttribute;
                CJadaMethodTypeSignature method_sig = (signature_attr != null) ? signature_attr._signature_info as CJadaMethodTypeSignature : null;
                // When the Signature attribute has a throws list it is written in place of the
                // Exceptions table, and the method returns.
                if (method_sig != null && method_sig._throws_signatures_opt != null && method_sig._throws_signatures_opt._type_signature != null)
                {
                    jw.Write(" " + method_sig._throws_signatures_opt.toString(r_symbol_tbl));
                    return;
                }
                ArrayList exit = exceptions._exception_index_table;
                jw.Write(" " + CJavaSymbol.IDS_Throws + " ");
                int size = exit.Count;                
                int index = 0;
                // Names are written as all but the last with ", ", then the last alone: three
                // entries loop over indexes 0 and 1, then write index 2; with one entry the loop
                // is skipped and index 0 is written.
                int count = size -1;
                if (0 < count)
                {
                    do
                    {
                        CJadaHandlerInfo handler = exit[index] as CJadaHandlerInfo;

                        jw.Write(r_symbol_tbl.getClassName(handler._key, CJavaDecompilerOption.OutClassName) + ", ");
                        index++;
                    } while (index < count);
                }
                CJadaHandlerInfo last_handler = exit[index] as CJadaHandlerInfo;
                jw.Write(r_symbol_tbl.getClassName(last_handler._key, CJavaDecompilerOption.OutClassName));
            }
        }

        /// <summary>
        /// True when the reference's method name equals the instance-initializer name.
        /// </summary>
        public Boolean isConstructor()
        {
            Boolean bool_retval = this._invoke_ref.toStringOfName(CJavaDecompilerOption.OutMethodName).CompareTo(CJavaSymbol.IDS_NameInitMethod) == 0;
            return bool_retval;
        }

        /// <summary>
        /// メソッドの未知の属性をコメントで出力します（HeaderInfo のビット 2）。
        /// </summary>
        public void emitUnknownAttributes(CJavaWriter jw)
        {
            CJadaClassAttribute.emitUnknownAttributes(this.attributes, jw);
        }

        /// <summary>
        /// Writes runtime annotations only when that attribute option is on; attributes of the
        /// requested kind that are not IJadaAttribute are passed over.
        /// </summary>
        public void emitAnnotations(CJavaWriter jw)
        {
            if (CJavaDecompilerOption.usingAttributeOf(ATTRIBUTE_RUNTIME_ANNOTATIONS) != 0)
            {
                int size;
                int index = 0;

                ArrayList annotations = CJavaAttribute.getAttributeByKind(this.attributes, ATTRIBUTE_METHOD_RUNTIME_ANNOTATIONS_RVPA);
                size = annotations.Count;

                if (0 < size)
                {
                    do
                    {
                        IJadaAttribute attribute = annotations[index] as IJadaAttribute;
                        if (attribute != null)
                        {
                            attribute.emit(jw);
                        }
                        index++;
                    } while (index < size);
                }
            }
        }

        /// <summary>
        /// Writes the header line: modifiers, type parameters, return type, name, arguments,
        /// default value and throws, in that order. A null reference stops the header wherever it
        /// occurs, and the error is logged.
        /// </summary>
        public void emitHeaderInfo(CJavaWriter tw)
        {
            CJadaInvokeReference reference = this._invoke_ref;
            CJadaSignatureAttribute signature_attr = null;
            CJadaMethodTypeSignature method_type_signature = null;
            CJadaReturnTypeSignature return_type_signature = null;
            CJadaAnnotationDefaultAttribute default_attr = null;
            NullReferenceException error = null;

            try
            {
                String str_access_flag = "";

                // 識別子
                String str_name = reference.toStringOfName(CJavaDecompilerOption.OutMethodName);

                // クラスファイルの型
                CType type = null;

                // JLS に従いコンストラクタならばクラス名を出力する。
                tw.WriteTab();
                // For a constructor the class name replaces the method name, and type stays null,
                // so no return type is written.
                if (str_name.CompareTo(CJavaSymbol.IDS_NameInitMethod) == 0)
                {
                    str_name = reference.toStringOfClass(0);
                }
                else if (str_name.CompareTo(CJavaSymbol.IDS_NameCLInitMethod) == 0)
                {
                    // 静的初期化子は "static" だけ。
                    tw.Write(CJavaSymbol.IDS_Static);
                    // A static initializer writes only the static keyword; modifiers, arguments
                    // and throws are not written.
                    return;
                }
                else
                {
                    type = reference.Type;
                }

                // 修飾子
                str_access_flag = this.access_flag.toString();
                if (str_access_flag.CompareTo("") != 0)
                {
                    tw.Write(str_access_flag + " ");
                }

                // シグネチャ
                signature_attr = this.getAttribute(ATTRIBUTE_SIGNATURE) as CJadaSignatureAttribute;
                if (signature_attr != null)
                {
                    try
                    {
                        // If the signature is not a method type signature, the
                        // NullReferenceException below skips the type parameters and the header
                        // goes on.
                        method_type_signature = signature_attr._signature_info as CJadaMethodTypeSignature;

                        // <int a = 1> などの型変数システムの出力
                        if(method_type_signature._parameters_opt != null)
                            tw.Write(method_type_signature._parameters_opt.toString(reference.Symboltable) + " ");
                    }
                    catch (NullReferenceException) { }

                }

                // 戻り値
                if (type != null)
                {
                    /*　結果から String を得る。
                    　　例） public Object testSignature(Object a, Object c) throws Exception  
                        　　との結果を返す。
                    */
                    return_type_signature = type.getSignature() as CJadaReturnTypeSignature;
                    // A signature attached to the return type (for example by patch) is printed
                    // with its generic arguments; otherwise the plain type name is written.
                    if (return_type_signature != null && return_type_signature._type_signature != null)
                    {
                        tw.Write(return_type_signature._type_signature.toString(reference.Symboltable));
                    }
                    else
                    {
                        tw.Write(reference.toStringOfType(CJavaDecompilerOption.OutClassName) + "");
                    }
                    tw.Write(" ");
                }
                tw.Write(str_name);

                // 引数
                this._emitArguments(tw);

                // annotation 定義
                default_attr = this.getAttribute(ATTRIBUTE_ANNOTATION_DEFAULT) as CJadaAnnotationDefaultAttribute;
                // Only annotation element methods carry this attribute, so only their headers gain
                // "default" and the value.
                if (default_attr != null)
                {
                    tw.Write(" " + CJavaSymbol.IDS_Default + " ");
                    default_attr.emit(tw);
                }

                // 例外情報
                this._emitJavaExceptions(tw);
            }
            catch (NullReferenceException npe)
            {
                error = npe;
                CJadaDebugger.WriteLine(error);
            }
        }

        /// <summary>
        /// Copies generic signatures from the Signature attribute onto the method's object types;
        /// bit MODIFY_RETURN_TYPE selects the return type and bit MODIFY_ARGUMENT_TYPES the
        /// argument types. It runs before emitHeaderInfo if the header is to show them.
        /// </summary>
        public void patch(CJadaSignatureAttribute signature_attr, int bits)
        {
            if (signature_attr != null)
            {
                try
                {
                    StringBuilder builder = null;

                    CJadaTypeSignatures type_signatures;
                    int index;
                    Boolean bool_found_error;
                    ArrayList arguments;
                    CJadaReturnTypeSignature return_type_signature;
                    CType type;
                    CIJadaTypeSignature type_signature;
                    CType type_signature_type;
                    CJadaMethodTypeSignature signature_info = (CJadaMethodTypeSignature) signature_attr._signature_info;
                    CJadaLocalVariableInfo current;
                    ISymboltable symboltable;
                    CJadaLocalVariableInfo var_info;
                    Boolean bool_true = true;

                    // 戻り値の型を上書きする。
                    if ((bits & MODIFY_RETURN_TYPE) != 0)
                    {
                        try
                        {
                            type = this._invoke_ref.Type;
                            // Only object types take a signature; primitive return types are left
                            // alone.
                            if (type.isKindOf(KIND_OF_OBJECT) == bool_true)
                            {
                                bool_found_error = false;
                                return_type_signature = signature_info._return_type;
                                try
                                {
                                    // A signature naming a different type from the return type is
                                    // a mismatch and is not attached. A signature without a type
                                    // is attached as it is.
                                    if (return_type_signature._type_signature.hasType() == bool_true && !return_type_signature.isIdentifierOf(type))
                                    {
                                        bool_found_error = true;
                                    }
                                    else
                                    {
                                        ((CObjectType) type).setSignature(return_type_signature);
                                    }
                                }
                                catch (NullReferenceException)
                                {
                                    // If the check itself hits a null, that does not count as a
                                    // mismatch, but no signature is attached.
                                    bool_found_error = false;
                                }

                                if (bool_found_error == bool_true)
                                {
                                    String str_out = "Signature   : " + return_type_signature.toString(this._invoke_ref.Symboltable) + System.Console.Out.NewLine
                                                    + "Return Type : " + this._invoke_ref.Symboltable.getClassName(type.getRealType(), ONLY_CLASS_NAME) + System.Console.Out.NewLine;
                                }
                            }
                        }
                        catch (NullReferenceException)
                        {
                        }
                    }

                    // 引数の型を上書きする。
                    if ((bits & MODIFY_ARGUMENT_TYPES) != 0)
                    {

                        index = 0;
                        bool_found_error = false;
                        type_signatures = signature_info._type_signatures;
                        arguments = this._arguments;
                        // Walks arguments and the linked signature list together and stops when
                        // either runs out. With arguments [this, a, b] and signatures [S1, S2],
                        // this is skipped, a gets S1 and b gets S2.
                        while (type_signatures != null && index < arguments.Count)
                        {
                            Boolean bool_is_this = false;
                            try
                            {
                                current = (CJadaLocalVariableInfo) arguments[index];
                                if (current.isKind(KIND_OF_THIS) == bool_true)
                                {
                                    bool_is_this = true;
                                }
                                else
                                {
                                    type_signature_type = current.getType();
                                    type_signature = type_signatures._type_signature;
                                    // A primitive argument still uses up its signature entry,
                                    // though nothing is attached to it.
                                    if (type_signature_type.isKindOf(KIND_OF_OBJECT) == bool_true)
                                    {
                                        if (type_signature.hasType() == bool_true && !type_signature.isIdentifierOf(type_signature_type))
                                        {
                                            // The walk stops at the first mismatch; signatures
                                            // already attached to earlier arguments stay in place.
                                            bool_found_error = true;
                                            break;
                                        }
                                        else
                                        {
                                            ((CObjectType) type_signature_type).setSignature(type_signature);
                                        }
                                    }
                                }
                            }
                            catch (NullReferenceException)
                            {
                                bool_found_error = true;
                                break;
                            }
                            // The implicit this has no entry in the signature list, so the list
                            // advances only for real parameters.
                            if (!bool_is_this)
                            {
                                type_signatures = type_signatures._next;
                            }
                            index++;
                        }

                        // On a mismatch a text listing of all signatures and all argument types is
                        // built, with "." marking the this argument.
                        if (bool_found_error == bool_true)
                        {
                            if (builder == null)
                            {
                                builder = new StringBuilder();
                            }
                            else
                            {
                                builder.Remove(0, builder.Length);
                            }

                            symboltable = this._invoke_ref.Symboltable;
                            type_signatures = signature_info._type_signatures;
                            builder.Append("Signatures    : ");
                            while (type_signatures != null)
                            {
                                try
                                {
                                    builder.Append(type_signatures._type_signature.toString(symboltable) + " ");
                                }
                                catch (NullReferenceException)
                                {
                                }

                                type_signatures = type_signatures._next;
                            }
                            builder.Append(System.Console.Out.NewLine);

                            builder.Append("Argument Types: ");
                            index = 0;
                            while (index < arguments.Count)
                            {
                                try
                                {
                                    var_info = (CJadaLocalVariableInfo) arguments[index];
                                    if (var_info.isKind(KIND_OF_THIS) == bool_true)
                                    {
                                        builder.Append(".");
                                    }
                                    builder.Append(symboltable.getClassName(var_info.getType().getRealType(), ONLY_CLASS_NAME) + " ");
                                }
                                catch (NullReferenceException)
                                {
                                }
                                index++;
                            }           
                        }
                    }
                }
                catch (NullReferenceException npe)
                {
                    // Any other null reference inside patch, such as a null argument list, is
                    // logged and leaves the signatures attached so far.
                    CJadaDebugger.WriteLine(npe);
                }
            }
        }
    }
}
