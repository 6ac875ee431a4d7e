/*
 * Reads a class file's field table into CJadaFieldInfo entries and prints them as Java field
 * declarations. For each field, readBytes registers a field reference for this class in the
 * constant pool, reads the field's attributes by kind, and applies any generic signature to the
 * field type. It then builds a global declaration statement, with an initializer when a
 * ConstantValue attribute is present. Each entry goes into _fields and, the first time its unique
 * key is seen, into the pool's Library table. emit walks _fields in read order and lets each entry
 * print its own annotations and declaration.
 */
using System;
using System.Collections;
using System.IO;
using TorvaDor.Java.Collections;
using TorvaDor.Java.Decompiler.ClassFile.Attribute;
using TorvaDor.Java.Decompiler.Node.Expression;
using TorvaDor.Java.Decompiler.Node.Statement;
using TorvaDor.Java.Decompiler.Type;
using TorvaDor.Java.DisAssembler.ClassFile;
using TorvaDor.Java.DisAssembler.ClassFile.Attribute;
using TorvaDor.Collections;

namespace TorvaDor.Java.Decompiler.ClassFile
{
    public class CJadaField : CJavaField
    {
        public CJadaField(CJadaConstantPool constantpool)
            : base((CJavaConstantPool)constantpool)
        {
        }

        public override Object Clone()
        {
            try
            {
                
            }
            catch (NullReferenceException exception)
            {
                CJadaDebugger.WriteLine(exception);
            }
            return null;
        }

        /// <summary>
        /// フィールド宣言を Java で出力します。synthetic 解析が有効な時、synthetic なフィールドは
        /// 出力しません。ただし解析がコードから使われていると見たもの（Reference._status のビット 1）と、
        /// ByteInfo の BIT_SYNTHETIC が立っている時は出力します。
        /// </summary>
        public virtual void emit(TorvaDor.Java.IO.CJavaWriter jw)
        {
            bool written = false;
            // Entries that are not CJadaFieldInfo are passed over without output.
            foreach (object obj in this._fields)
            {
                CJadaFieldInfo info = obj as CJadaFieldInfo;
                if (info == null)
                {
                    continue;
                }
                // A synthetic field with no Reference is treated as unused and is skipped under
                // the same options.
                if (info.isSynthetic()
                    && CJavaDecompilerOption.usingAnalysisOf((int)CJavaDecompilerOption.BitKinds.eUsingAnaSynthetic) != 0
                    && CJavaDecompilerOption.outByteInfoOf((int)CJavaDecompilerOption.BitOut.BIT_SYNTHETIC) == 0
                    && (info.Reference == null || (info.Reference._status & 1) == 0))
                {
                    continue;
                }
                info.emit(jw);
                written = true;
            }
            // The blank line that separates the field block from what follows is written only when
            // at least one field was printed.
            if (written)
            {
                jw.WriteLine("");
            }
        }

        public override void readBytes(BinaryReader br)
        {
            bool adv = true;
            CJavaAttribute attr;
            CJadaFieldInfo info;
            ArrayList attrs;
            ArrayList fields;

            CJadaReference newJR;
            CJadaSignatureAttribute signature_atr;
            CGlobalDeclareStatement decl_stmt;
            Object key;
            CJavaConstValue const_attr;
            CJadaConstantPool constantpool;
            CJadaRuntimeInvisibleAnnotations invisibleAnnot;
            CJadaRuntimeVisibleAnnotations visibleAnnot;
            ISymboltable symboltbl;
            CJavaClassFileDataException e = null;
            CJavaClassFileException ex = null;
            CJavaSyntheticAttribute synthetic_attr= null;
            CJadaDeprecatedAttribute deprecated_attr;

            object objKey;
            object objValue = null;
            string sconst="";
            string str;
            CJadaDescriptor descriptor=null;
            CIJadaTypeSignature typeSignature=null;

            visibleAnnot = null;
            invisibleAnnot = null;
            e = null;
            ex = null;
            constantpool = this._constantpool as CJadaConstantPool;
            fields = this._fields;
            CSimpleHashtable library = constantpool.Library;
            symboltbl = constantpool.Symboltable;
            
            // Every field is attached to the class being read: this key supplies both the class
            // name for setField and the CObjectType stored as the reference's ClassType.
            objKey = constantpool.ThisClassKey;
            int count = readCount(br);
            for (int i = 0; i < count; i++)
            {
                info = new CJadaFieldInfo();
                info.readBytes(br);

                int name_index = info.name_index;
                int desc_index = info.descriptor_index;
                // The class name is taken in symbol table output mode 5 and used to register the
                // field reference under this class.
                str = symboltbl.getClassName(objKey, 5);
                newJR = constantpool.setField(str, name_index, desc_index);
                newJR.ClassType = new CObjectType(objKey);
                info.Reference = newJR;

                // A new list is made for each field, so attributes never carry over from one field
                // to the next; signature_atr and const_attr are reset for the same reason.
                attrs = new ArrayList();
                signature_atr = null;
                const_attr = null;
                try
                {
                    int attr_count = readAttributeCount(br);
                    for (int j = 0; j < attr_count; j++)
                    {
                        attr = new CJavaAttribute(this._constantpool);
                        // Every attribute starts with a name index and a length, and the name's
                        // key then picks the branch that reads the rest of its bytes.
                        attr.readNameIndex(br);
                        attr.readLength(br);

                        key = constantpool.getValueKey(attr.NameIndex);
                        if (key.Equals(CSymboltable.KeyAttrConstValue) == adv)
                        {
                            const_attr = new CJavaConstValue();
                            const_attr.set(attr);
                            // A ConstantValue body is a single constant pool index; it is read
                            // here and used after the loop to build the initializer.
                            const_attr.readBytesIndex(br);
                            attrs.Add(const_attr);
                            continue;
                        }
                        if (key.Equals(CSymboltable.KeyAttrSynthetic) == adv)
                        {
                            // Synthetic has an empty body, so only the header read above is
                            // consumed.
                            synthetic_attr = new CJavaSyntheticAttribute();
                            synthetic_attr.set(attr);
                            attrs.Add(synthetic_attr);
                            continue;
                        }
                        if (key.Equals(CSymboltable.KeyAttrSignature) == adv)
                        {
                            // With signature analysis turned off, the attribute's bytes are
                            // skipped and the attribute is not kept in attrs.
                            if (CJavaDecompilerOption.usingAttributeOf((int)CJavaDecompilerOption.BitKinds.eUsingAttrSignature) == 0)
                            {
                                attr.readInfo(br);
                                continue;
                            }
                            signature_atr = new CJadaSignatureAttribute();
                            signature_atr.set(attr);
                            signature_atr.readBytesIndex(br);
                            // The signature string is parsed right away into a type signature,
                            // which patch later applies to the field type.
                            sconst = constantpool.toUtf8(signature_atr._signature_index);
                            descriptor = new CJadaDescriptor(sconst);
                            typeSignature = descriptor.resolveTypeSignature(symboltbl);
                            signature_atr._signature_info = typeSignature;
                            attrs.Add(signature_atr);
                            continue;
                        }
                        if (key.Equals(CSymboltable.KeyAttrDeprecated) == adv)
                        {
                            // Deprecated has an empty body, like Synthetic.
                            deprecated_attr = new CJadaDeprecatedAttribute();
                            deprecated_attr.set(attr);
                            attrs.Add(deprecated_attr);
                            continue;
                        }
                        if (key.Equals(CSymboltable.KeyAttrRuntimeVisibleAnnotations) == adv)
                        {
                            visibleAnnot = new CJadaRuntimeVisibleAnnotations();
                            visibleAnnot.set(attr);
                            visibleAnnot.readBytesNumAnnotions(br);
                            visibleAnnot.readBytesAnnotions(br);
                            attrs.Add(visibleAnnot);
                            continue;
                        }
                        if (key.Equals(CSymboltable.KeyAttrRuntimeInvisibleAnnotations) == adv)
                        {
                            invisibleAnnot = new CJadaRuntimeInvisibleAnnotations();
                            invisibleAnnot.set(attr);
                            invisibleAnnot.readBytesNumAnnotions(br);
                            invisibleAnnot.readBytesAnnotions(br);
                            attrs.Add(invisibleAnnot);
                            continue;
                        }
                        // Any other attribute is skipped as raw bytes but kept in attrs as a plain
                        // CJavaAttribute.
                        attr.readInfo(br);
                        attrs.Add(attr);
                    }
                    info.attributes = attrs;
                }
                catch (CJavaClassFileDataException exx1)
                {
                    e = exx1;
                    int _ID = e.getErrorId();
                    // Data errors with ids 0xFB2 through 0xFB5 are reported on standard error and
                    // processing of this field goes on. In that case info.attributes is not
                    // assigned, because that assignment sits inside the try. Errors with any other
                    // id are rethrown.
                    if (_ID >= 0xFB2 && _ID <= 0xFB5)
                    {
                        Console.Error.WriteLine(e.Message);
                    }
                    else
                    {
                        throw e;
                    }
                }
                catch (CJavaClassFileException ex2)
                {
                    ex = ex2;
                    // Adds the field's name, in the configured output form, to the exception
                    // before rethrowing it.
                    ex._fieldname = newJR.toStringOfName(CJavaDecompilerOption.OutFieldName);
                    throw ex;
                }

                // Runs after the attribute loop so that the signature is known wherever it
                // appeared among the attributes. A null argument leaves the type alone.
                info.patch(signature_atr);

                CFieldExpression var_expr = new CFieldExpression(newJR);
                decl_stmt = new CGlobalDeclareStatement();
                if (const_attr != null)
                {
                    // The constant gets a clone of the field's type, so it does not share the
                    // field's CType object. The statement then becomes an assignment such as x = 5
                    // rather than a bare x.
                    objValue = constantpool.getValueKey(const_attr.ConstantValueIndex);
                    CConstantOperator rvalue = new CConstantOperator(symboltbl, newJR.Type.Clone() as CType, objValue);
                    decl_stmt.Expression = new CAssignExpression(var_expr, rvalue);
                }
                else
                {
                    decl_stmt.Expression = var_expr;
                }
                // The statement carries its own access flags, type and symbol table.
                decl_stmt.setAccessFlag(info.access_flag);
                decl_stmt.setType(newJR.Type);
                decl_stmt.setSymbolTable(symboltbl);
                info.Declare = decl_stmt;

                // Library keeps only the first info for a given unique key, while a later field
                // with the same key is still added to _fields.
                if (library.ContainsKey(newJR.UniqueKey) == false)
                {
                    library.Add(newJR.UniqueKey, info);
                }
                fields.Add(info);
            }
        }
    } // End of CJadaField class
}
