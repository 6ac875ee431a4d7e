/*
 * Picks a naming list for a local variable from its type, then asks _makeReservedName for an
 * unused name built from that list plus an array suffix, and returns the name's key.
 */
using System;
using TorvaDor.Java.Decompiler.Type;
using TorvaDor.Java.Collections;

namespace TorvaDor.Java.Decompiler.ClassFile.Attribute
{
    public partial class CJadaLocalVariableTable
    {
        /// <summary>
        /// 型から命名標準を選び、未使用の名前を作ってそのキーを返します。
        /// 配列は次元の数だけ IDS_NamingArray を後ろに付けます。
        /// </summary>
        private object _generate_name(CJadaLocalVariableInfo info)
        {
            CType type = info.getType();
            string pointer_str = "";
            // 型が分からない変数も Object と同じ命名標準にします。
            string[] name_list = CSymboltable.IDS_NamingObject;

            if (type != null)
            {
                // One suffix per array dimension: Pointer 2 appends IDS_NamingArray twice, and
                // Pointer 0 appends none.
                for (int i = 0; i < type.Pointer; i++)
                {
                    pointer_str += CSymboltable.IDS_NamingArray;
                }
                if (type.isKindOf((short)CType.Kinds.eData))
                {
                    // 候補が複数残っている型は int を優先します。
                    int bits = Convert.ToInt32(type.Type);
                    // The bits are tested in a fixed order and the first set bit wins, so a type
                    // with both the long and double bits gets the long list.
                    if ((bits & (int)CBasicType.BitKinds.eInteger) != 0) name_list = CSymboltable.IDS_NamingInteger;
                    else if ((bits & (int)CBasicType.BitKinds.eLong) != 0) name_list = CSymboltable.IDS_NamingLong;
                    else if ((bits & (int)CBasicType.BitKinds.eDouble) != 0) name_list = CSymboltable.IDS_NamingDouble;
                    else if ((bits & (int)CBasicType.BitKinds.eFloat) != 0) name_list = CSymboltable.IDS_NamingFloat;
                    else if ((bits & (int)CBasicType.BitKinds.eBoolean) != 0) name_list = CSymboltable.IDS_NamingBoolean;
                    else if ((bits & (int)CBasicType.BitKinds.eChar) != 0) name_list = CSymboltable.IDS_NamingChar;
                    else if ((bits & (int)CBasicType.BitKinds.eShort) != 0) name_list = CSymboltable.IDS_NamingShort;
                    else if ((bits & (int)CBasicType.BitKinds.eByte) != 0) name_list = CSymboltable.IDS_NamingByte;
                }
                else if (type.getRealType().Equals(CSymboltable.KeyTypeString))
                {
                    // A reference type gets this list only when its real type equals the String
                    // key; any other class keeps the Object list.
                    name_list = CSymboltable.IDS_NamingString;
                }
            }
            // The array suffix and the chosen list are passed together, and the key that
            // _makeReservedName returns is this method's result.
            return _makeReservedName(pointer_str, name_list);
        }
    }
}
