using System;
using System.Collections;
using System.Text;

namespace TorvaDor.Control.Flow.Data
{
public partial class CDataFlowInfo
{
#region EmitMethod
    /// <summary>
    /// 集合をビット列で出力する. Bit 0 (id 0) comes first; a space follows every OutDfBits
    /// bits, e.g. ids 0 and 9 of one element give "10000000 01000000 00000000 00000000".
    /// </summary>
    private void _print_value(ArrayList set)
    {
        StringBuilder sb = new StringBuilder();
        for (int i = 0; i < set.Count; i++)
        {
            int value = Convert.ToInt32(set[i]);
            for (int bit = 0; bit < OutDataInfoBits; bit++)
            {
                if (bit > 0 && bit % OutDfBits == 0) sb.Append(' ');
                sb.Append(((value >> bit) & 1) != 0 ? '1' : '0');
            }
            sb.Append(' ');
        }
        Console.WriteLine(sb.ToString().TrimEnd());
    }
#endregion EmitMethod
}
}
