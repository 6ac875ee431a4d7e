/*
 * Builds a local variable type table from an attribute whose name and length were already read. It
 * then reads the entries one at a time into a list, in file order.
 */
namespace TorvaDor.Java.DisAssembler.ClassFile.Attribute
{
    using System;
    using System.IO;
    using System.Collections;

    public partial class CJavaLocalVariableTypeTable
    {
        /// <summary>
        /// 名前と長さを読み込み済みの属性から作る. The entries are read afterwards.
        /// </summary>
        public CJavaLocalVariableTypeTable(CJavaAttribute attr) : base(attr) { _local_variable_type_table = new ArrayList(); }

        /// <summary>
        /// readBytesLocalVariableTypeTableLength で読んだ数だけ、10 バイトの要素を読み込む.
        /// </summary>
        public virtual void readBytesLocalVariableTypeTable(BinaryReader br)
        {
            // The count is _local_variable_type_table_length, so that length must be read before
            // this call. A count of zero leaves the list empty.
            for(int i = 0; i < _local_variable_type_table_length; i++) {
                CJavaLocalVariableType xobj = new CJavaLocalVariableType();
                xobj.readBytes(br);
                _local_variable_type_table.Add(xobj);
            }
        }
    }
}
