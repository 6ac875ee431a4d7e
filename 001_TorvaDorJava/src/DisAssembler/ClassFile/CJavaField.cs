/*
 * Reads a class file's field table and prints it as Jasmin ".field" blocks. readBytes reads the u2
 * field count first. readFieldInfo then reads each field followed by its attributes, turning known
 * attribute names into typed attribute objects and keeping any other attribute in raw form. emit
 * looks up names, descriptors and constant values in the shared constant pool. It writes each
 * field's header line, its printable attributes one indent deeper, and ".end field".
 */
using System;
using System.IO;
using System.Collections;

using TorvaDor;
using TorvaDor.IO;
using TorvaDor.Java;
using TorvaDor.Java.IO;
using TorvaDor.Java.Collections;

using TorvaDor.Java.DisAssembler;
using TorvaDor.Java.DisAssembler.ClassFile;

using TorvaDor.Java.DisAssembler.ClassFile.Attribute;

using Log = System.Console;
using System.Text;


namespace TorvaDor.Java.DisAssembler.ClassFile
{
    /// <summary>
    /// The constant pool is passed in and shared, and every name and value lookup goes through it.
    /// _count and _attribute_count hold the most recently read counts and drive the read loops.
    /// </summary>
    public class CJavaField : System.ICloneable
	{
		protected CJavaConstantPool _constantpool;
		protected int _count;
		protected int _attribute_count;
		protected System.Collections.ArrayList _fields;

		/// <summary>
		/// Shares both the pool and the same field list object with the original, so changes made
		/// through one instance are visible through the other. A null original becomes
		/// ArgumentNullException.
		/// </summary>
		public CJavaField(CJavaField org)
		{
			_constantpool = null;
			_fields = null;

			try 
			{
                CJavaConstantPool constantpool = org._constantpool;
				this._constantpool = constantpool;
				System.Collections.ArrayList fields = org._fields;
				this._fields = fields;
			} 
			catch(System.NullReferenceException)
			{
				throw new System.ArgumentNullException();
			}
		}

		public CJavaField(CJavaConstantPool constantpool)
		{
			this._constantpool = constantpool;
			_fields = new System.Collections.ArrayList();
		}

		/// <summary>
		/// Shares the pool but builds a new list of cloned fields. If an element is null or not
		/// cloneable, the error is logged and the returned instance keeps the empty list from its
		/// constructor.
		/// </summary>
		public virtual System.Object Clone()
		{
			System.Collections.IEnumerator fieldenum;
			System.Collections.ArrayList fields;
			System.ICloneable cloneable;
			CJavaField newfield = new CJavaField(this._constantpool);

			try
			{
				fields = new System.Collections.ArrayList();
				fieldenum = this._fields.GetEnumerator();

				while(fieldenum.MoveNext())
				{
					cloneable = fieldenum.Current as System.ICloneable;
					fields.Add(cloneable.Clone());
				}

				newfield._fields = fields;
			}
			catch(System.NullReferenceException ex)
			{
				CJavaDebugger.WriteLine(ex);
			}

			return newfield;
		}

		/// <summary>
		/// Handles each field in list order. The field header comes from the flags, name and
		/// descriptor, plus " = value" for a constant field. If a constant-pool lookup throws
		/// CJavaClassFileException, a fallback line with the raw hex flags and indexes is written
		/// and the field's attributes are still printed. A NullReferenceException stops the
		/// remaining fields and is only logged.
		/// </summary>
		public virtual void emit(CJasminWriter jw)
		{

			CJavaFieldInfo fieldinfo;
			System.Collections.IEnumerator list;
			System.NullReferenceException emitException = null;
			CJavaClassFileException classfileException = null;
			try
			{
				list = _fields.GetEnumerator();
				
				while(list.MoveNext())
				{
					fieldinfo = list.Current as CJavaFieldInfo;

				try
				{
					string name = fieldinfo.access_flag.toString();
					string name_index = this._constantpool.toUtf8(fieldinfo.name_index);
					string descriptor_index = this._constantpool.toUtf8(fieldinfo.descriptor_index);
						
					System.Text.StringBuilder builder = new System.Text.StringBuilder();
					builder.Append(name);
					// When there are no modifiers, the name is written without a leading space.
					if( builder.Length == 0)
					{
						builder.Append(name_index);
					}
					else
					{
						builder.Append(string.Concat(" ", name_index));
					}

					builder.Append(string.Concat(" ", descriptor_index));
					// A constant field carries its value, e.g. ".field public static final X I = 7".
					CJavaConstValue constvalue = fieldinfo.getAttribute((int)CJavaAttribute.Kinds.eConstValue) as CJavaConstValue;
					if( constvalue != null )
					{
						int value_index = constvalue.ConstantValueIndex;
						string value = this._constantpool.toLdc(value_index);
						// Only string constants are quoted. Any other constant is printed as toLdc
						// returns it.
						if( this._constantpool.get_Tag(value_index) == (int)TorvaDor.Java.DisAssembler.ClassFile.Constant.CJavaConstant.Tags.eString )
						{
							value = CJavaElementValue.quote(value);
						}
						builder.Append(string.Concat(" = ", value));
					}
					jw.TabbedWrite(string.Format(".field {0}", builder.ToString()));
					// With the index option set, the raw flags and the name and descriptor indexes
					// are appended as a trailing comment.
					if( (CJavaDisAssemblerOption.BitBehavior & (int)CJavaDisAssemblerOption.BitKinds.eBehaviorIndex) != 0 )
					{
						jw.Write(string.Format(" ; 0x{0:x}, #{1}, #{2}", fieldinfo.access_flag.AccessFlags, fieldinfo.name_index, fieldinfo.descriptor_index));
					}
					jw.WriteLine("");
				} 
				catch(CJavaClassFileException ex)
				{
					classfileException = ex;
					System.Console.Error.WriteLine(classfileException.Message);
					jw.TabbedWriteLine(string.Format(".field 0x{0:x}, #{1}, #{2}", fieldinfo.access_flag.AccessFlags, fieldinfo.name_index, fieldinfo.descriptor_index));
				}
					
					// Attributes are printed one indent deeper, and the indent is restored before
					// ".end field".
					jw.Tab = jw.Tab + 1;
					System.Collections.ArrayList attrlist = fieldinfo.attributes;
					emitAttribute(jw, attrlist);
					
					jw.Tab = jw.Tab - 1;
					jw.TabbedWriteLine(".end field");
					
				}
			}
			catch(System.NullReferenceException ex)
			{
				emitException = ex;
				CJavaDebugger.WriteLine(emitException);
			}
			
		}

		public virtual void readBytes(BinaryReader br)
		{
    		// The count has to be read first, because readFieldInfo loops on the stored _count.
    		readCount(br);
			readFieldInfo(br);
		}

		public int readCount(BinaryReader br)
		{
			int count;
			byte[] compbytes;

			try
			{
                compbytes = br.ReadBytes(2);

				count = compbytes[0]<<8 | compbytes[1];
				this._count = count;
			}
			catch(System.IndexOutOfRangeException)
			{
				throw new CJavaClassFileReadException(2030);
			}

			return count;
		}

		/// <summary>
		/// Each field's fixed part and its attributes are read before the field is added, so a
		/// failing field is never added. The read exception is tagged with the field's position and
		/// rethrown.
		/// </summary>
		public void readFieldInfo(BinaryReader br)
		{
			int pos = 0;

			while(pos < _count)
			{
				CJavaFieldInfo fieldinfo = new CJavaFieldInfo();
				
				try
				{
					fieldinfo.readBytes(br);
					readAttribute(br, fieldinfo);
					_fields.Add(fieldinfo);
				}
				catch(CJavaClassFileReadException ex)
				{
					ex._methodname = string.Format("field pos=#{0}", pos);
					throw ex;
				}
			    pos++;
			}
		}

        public int readAttributeCount(BinaryReader br)
        {
            int count;
            byte[] compbytes;

            try
            {
                compbytes = br.ReadBytes(2);
                count = compbytes[0] << 8 | compbytes[1];
                this._attribute_count = count;
            }
            catch (System.IndexOutOfRangeException)
            {
                throw new CJavaClassFileReadException(2032);
            }
            return count;
        }

        /// <summary>
        /// For each attribute, the name index and length are read first. The name is resolved
        /// through the constant pool and compared with the known attribute names. A known attribute
        /// copies the header through set and then reads its own body, while an unknown one is read
        /// raw through readInfo. An attribute whose name index is 0 is counted but neither read
        /// further nor added. field.attributes is assigned only after every attribute has been
        /// read.
        /// </summary>
        public void readAttribute(BinaryReader br, CJavaFieldInfo field)
        {
            CJavaAttribute attr;
            CJavaClassFileReadException readexception = null;
            CJavaClassFileDataException dataexception = null;
            string attributename;
            CJavaConstValue attr_constvalue = null;
            CJavaSyntheticAttribute attr_synthetic = null;
            CJavaSignatureAttribute attr_signature = null;
            CJavaDeprecatedAttribute attr_deprecated = null;
            CJavaRuntimeVisibleAnnotations attr_visan = null;
            CJavaRuntimeInvisibleAnnotations attr_invisan = null;
            CJavaRuntimeVisibleParameterAnnotations attr_visparan = null;
            CJavaRuntimeInvisibleParameterAnnotations attr_invisparan = null;
            CJavaAnnotationDefaultAttribute attr_anndefattr = null;

            System.Collections.ArrayList attributelist;

            int pos = 0;

            try
            {
                this.readAttributeCount(br); 

                attributelist = new System.Collections.ArrayList();
                while (pos < _attribute_count)
                {
                    attr = new CJavaAttribute(this._constantpool);
                    attr.readNameIndex(br);
                    attr.readLength(br);
                    if (attr.NameIndex != 0)
                    {
                        attributename = this._constantpool.toUtf8(attr.NameIndex);

                        if (attributename.CompareTo(CJavaSymbol.IDS_AttrConstValue) == 0)
                        {
                            attr_constvalue = new CJavaConstValue();
                            attr_constvalue.set(attr);
                            attr_constvalue.readBytesIndex(br);
                            attributelist.Add(attr_constvalue);
                        }
                        else if (attributename.CompareTo(CJavaSymbol.IDS_AttrSynthetic) == 0)
                        {
                            attr_synthetic = new CJavaSyntheticAttribute();
                            attr_synthetic.set(attr);
                            attributelist.Add(attr_synthetic);
                        }
                        else if (attributename.CompareTo(CJavaSymbol.IDS_AttrSignature) == 0)
                        {
                            attr_signature = new CJavaSignatureAttribute();
                            attr_signature.set(attr);
                            attr_signature.readBytesIndex(br);
                            attributelist.Add(attr_signature);
                        }
                        else if (attributename.CompareTo(CJavaSymbol.IDS_AttrDeprecated) == 0)
                        {
                            attr_deprecated = new CJavaDeprecatedAttribute();
                            attr_deprecated.set(attr);
                            attributelist.Add(attr_deprecated);
                        }
                        else if (attributename.CompareTo(CJavaSymbol.IDS_AttrRuntimeVisibleAnnotations) == 0)
                        {
                            attr_visan = new CJavaRuntimeVisibleAnnotations();
                            attr_visan.set(attr);
                            attr_visan.readBytesNumAnnotions(br);
                            attr_visan.readBytesAnnotions(br);
                            attributelist.Add(attr_visan);
                        }
                        else if (attributename.CompareTo(CJavaSymbol.IDS_AttrRuntimeInvisibleAnnotations) == 0)
                        {
                            attr_invisan = new CJavaRuntimeInvisibleAnnotations();
                            attr_invisan.set(attr);
                            attr_invisan.readBytesNumAnnotions(br);
                            attr_invisan.readBytesAnnotions(br);
                            attributelist.Add(attr_invisan);
                        }
                        else if (attributename.CompareTo(CJavaSymbol.IDS_AttrRuntimeVisibleParameterAnnotation) == 0)
                        {
                            attr_visparan = new CJavaRuntimeVisibleParameterAnnotations();
                            attr_visparan.set(attr);
                            attr_visparan.readBytesNumParameter(br);
                            attr_visparan.readBytesParameterAnnotations(br);
                            attributelist.Add(attr_visparan);
                        }
                        else if (attributename.CompareTo(CJavaSymbol.IDS_AttrRuntimeInvisibleParameterAnnotation) == 0)
                        {
                            attr_invisparan = new CJavaRuntimeInvisibleParameterAnnotations();
                            attr_invisparan.set(attr);
                            attr_invisparan.readBytesNumParameter(br);
                            attr_invisparan.readBytesParameterAnnotations(br);
                            attributelist.Add(attr_invisparan);
                        }
                        else if (attributename.CompareTo(CJavaSymbol.IDS_AttrAnnotationDefault) == 0)
                        {
                            attr_anndefattr = new CJavaAnnotationDefaultAttribute();
                            attr_anndefattr.set(attr);
                            attr_anndefattr.readBytesDefaultValue(br);
                            attributelist.Add(attr_anndefattr);
                        }
                        else
                        {
                            CJavaDebugger.WriteLine("dis fieldinfo " + attributename);
                            attr.readInfo(br);
                            attributelist.Add(attr);
                        }
                    }
                    pos++;
                }
                field.attributes = attributelist;
            }
            catch (CJavaClassFileReadException ex)
            {
                readexception = ex;
                try
                {
                    readexception._fieldname = this._constantpool.toUtf8(field.name_index);
                }
                catch (CJavaClassFileDataException dataex)
                {
                    dataexception = dataex;
                    readexception._fieldname = string.Format("fieldname=#{0}", field.name_index);
                    dataexception._fieldname = string.Format("fieldname=#{0}", field.name_index);
                    readexception.addError(dataexception);
                }
                throw readexception;
            }
        }

        public CJavaConstantPool ConstantPool
        {
            get
            {
                return _constantpool;
            }
        }

        /// <summary>
        /// Returns 0 when the list is null, which can happen through the Fields setter.
        /// </summary>
        public int Count
        {
            get
            {
                System.Collections.ArrayList list = this._fields;
                if (list != null)
                {
                    return list.Count;
                }
                return 0;
            }
        }

        public System.Collections.ArrayList Fields
        {
            get
            {
                return this._fields;
            }
            set
            {
                this._fields = value;
            }
        }

        [System.Runtime.CompilerServices.IndexerName("Field")]
        public CJavaFieldInfo this[int index]
        {
            get
            {
                return (CJavaFieldInfo)this._fields[index];
            }
        }

        /// <summary>
        /// Prints only the attributes whose identifier, masked with 0xfff00000, equals 0x400000.
        /// For example, 0x400003 is printed and 0x800001 is not. The count check before the do loop
        /// keeps an empty list from being indexed.
        /// </summary>
        public virtual void emitAttribute(CJasminWriter jw, System.Collections.ArrayList attributes)
        {
            CJavaAttribute attribute;

            int count = 0;

            if (0 < attributes.Count)
            {
                do
                {
                    attribute = (CJavaAttribute)attributes[count];

                    byte flag = (byte)(((attribute.getIdentifier() & 0xfff00000) == 0x400000) ? 1 : 0);
                    if (flag == 1)
                    {
                        attribute.emit(jw);
                    }
                    else
                    {
                        attribute.getIdentifier();
                    }
                    count++;
                } while (count < attributes.Count);
            }
        }
	}
}
