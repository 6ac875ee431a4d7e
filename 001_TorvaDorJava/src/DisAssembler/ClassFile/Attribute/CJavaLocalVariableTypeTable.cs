/*
 * Holds a local variable type table attribute. readBytes consumes the attribute header, the u2
 * entry count and then the entries, in that order. set and Clone copy the count and clone each
 * entry, so a copy owns its entries. emit writes the count and each entry as Jasmin comment lines
 * one tab deeper.
 */
namespace TorvaDor.Java.DisAssembler.ClassFile.Attribute
{
    using System;
    using System.IO;
    using System.Collections;
    using TorvaDor.IO;
    using TorvaDor.Java.IO;
    using TorvaDor.Java.DisAssembler.ClassFile;

    public partial class CJavaLocalVariableTypeTable : CJavaAttribute
    {
        public int				_local_variable_type_table_length;
        public ArrayList		_local_variable_type_table;

        public CJavaLocalVariableTypeTable() : base() { _local_variable_type_table = new ArrayList(); }

        /**
         *	override
         */
        public override		object	Clone()
        {
            CJavaLocalVariableTypeTable	o = new CJavaLocalVariableTypeTable();
            o.set(this);
            return o;
        }

        public override		void	set(CJavaAttribute attr)
        {
            base.set(attr);
            //複製対象の存在チェック
            CJavaLocalVariableTypeTable		c = attr as CJavaLocalVariableTypeTable;
            if(c != null) {
                _local_variable_type_table_length = c._local_variable_type_table_length;
                IEnumerator		e = c._local_variable_type_table.GetEnumerator();
                int		i = 0;
                // Cloned entries are inserted at positions 0, 1, 2 and so on, keeping source order
                // ahead of any entries already present. Every source entry must implement
                // ICloneable.
                if(e.MoveNext()) { do { _local_variable_type_table.Insert(i, (e.Current as ICloneable).Clone()); i++; } while(e.MoveNext()); }
            }
        }

        public override		void	readBytes(BinaryReader br)
        {
            readNameIndex(br);
            readLength(br);
            readBytesLocalVariableTypeTableLength(br);
            readBytesLocalVariableTypeTable(br);
        }

        public override		void	emit(CJasminWriter jw)
        {
            jw.TabbedWriteLine(String.Format("; local_variable_type_table length={0}", _local_variable_type_table_length));
            {
                CJavaLocalVariableType	xobj;
                // The loop runs to the stored count rather than the list size. Entries that are
                // not CJavaLocalVariableType are logged and skipped, and the tab level is restored
                // afterwards.
                int		length = _local_variable_type_table_length;
                int		i;
                jw.Tab++;
                i	= 0;
                if(i<length) { do {
                    try{
                        xobj = (CJavaLocalVariableType) _local_variable_type_table[i];
                        jw.WriteTab();
                        jw.Write("; ");
                        xobj.emit(jw);
                        jw.WriteLine("");
                    }catch(InvalidCastException e) { CJavaDebugger.WriteLine(e); }
                } while(++i<length); }
                jw.Tab--;
            }
        }

        public override		Int32	getIdentifier()
        { return (int)CJavaAttribute.Kinds.eLocalVariableTypeTable; }

        public virtual		Int32	readBytesLocalVariableTypeTableLength(BinaryReader br)
        {
            try{
                // Stores a big-endian u2 count in _local_variable_type_table_length. A short read
                // raises IndexOutOfRangeException, which is turned into a read error.
                byte[]	xbytes = br.ReadBytes(2);
                int		xinteger = (xbytes[0]<<8) + xbytes[1];
                _local_variable_type_table_length = xinteger;
                return xinteger;
            }
            catch(IndexOutOfRangeException) { throw new CJavaClassFileReadException(2057); }
        }
    }
}
