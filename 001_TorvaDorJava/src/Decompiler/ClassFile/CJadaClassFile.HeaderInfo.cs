/*
 * Writes comment lines that appear before a class declaration: the class file version with a JDK
 * name for top-level classes, then any unknown class attributes.
 */
using TorvaDor.Java.IO;
using TorvaDor.Java.Decompiler.ClassFile.Attribute;

namespace TorvaDor.Java.Decompiler.ClassFile
{
public partial class CJadaClassFile
{
    /// <summary>
    /// クラス宣言の前に付ける情報をコメントで出力する。
    /// HeaderInfo のビット 1 でコンパイラのバージョン（内部クラスでは外側のクラスと同じなので書かない）、
    /// ビット 2 で未知の属性。
    /// </summary>
    /// <param name="jw">出力ストリーム</param>
    public void emitHeaderInfo(CJavaWriter jw)
    {
        if (CJavaDecompilerOption.outHeaderInfoOf((int)CJavaDecompilerOption.BitKinds.eHeaderVersion) != 0
            && _outer_class == null && _major_version != null && _minor_version != null)
        {
            // Each version is stored as two big-endian bytes, so {0x00, 0x34} gives 52, printed
            // with minor 0 as "52.0 (Java SE 8)".
            int major = (_major_version[0] << 8) | _major_version[1];
            int minor = (_minor_version[0] << 8) | _minor_version[1];
            jw.TabbedWriteLine("// Compiler Version : " + major + "." + minor + " (" + _toStringOfJdk(major, minor) + ")");
        }

        CJadaClassAttribute ca = _class_attributes as CJadaClassAttribute;
        if (ca != null)
        {
            ca.emitUnknownAttributes(jw);
        }
    }

    /// <summary>
    /// クラスファイルのバージョンから JDK の名前を返す（45.3 → JDK 1.1、49 → J2SE 5.0、51 → Java SE 7）
    /// </summary>
    private static string _toStringOfJdk(int major, int minor)
    {
        if (major < 45) return "unknown";
        if (major == 45) return (minor < 3) ? "JDK 1.0.2" : "JDK 1.1";
        // For example major 46 gives "J2SE 1.2" and major 48 gives "J2SE 1.4".
        if (major < 49) return "J2SE 1." + (major - 44);
        if (major < 50) return "J2SE 5.0";
        return "Java SE " + (major - 44);
    }
}
}
