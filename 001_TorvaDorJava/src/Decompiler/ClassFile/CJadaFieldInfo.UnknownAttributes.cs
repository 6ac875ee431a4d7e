/*
 * Prints a field's unknown attributes as comments by handing the field's own attribute collection
 * to the static helper that class attributes also use.
 */
using TorvaDor.Java.Decompiler.ClassFile.Attribute;
using TorvaDor.Java.IO;

namespace TorvaDor.Java.Decompiler.ClassFile
{
    public partial class CJadaFieldInfo
    {
        /// <summary>
        /// フィールドの未知の属性をコメントで出力します（HeaderInfo のビット 2）。
        /// </summary>
        public void emitUnknownAttributes(CJavaWriter jw)
        {
            CJadaClassAttribute.emitUnknownAttributes(this.attributes, jw);
        }
    }
}
