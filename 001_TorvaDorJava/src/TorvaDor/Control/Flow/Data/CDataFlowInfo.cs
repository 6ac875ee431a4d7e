/*
 * Keeps the four bit sets of a data-flow analysis, gen, kill, in and out, each as a list of 32-bit
 * words in which item id is bit id%32 of word id/32. The constructors size the lists, the Contain
 * methods test single bits, and each dbg method passes one list to _print_value.
 */
using System;
using System.Collections;

namespace TorvaDor.Control.Flow.Data
{
/// <summary>
/// Byte命令列のData-Flow属性を扱うクラス
/// </summary>
public partial class CDataFlowInfo
{
#region Class_Variable
    public static int OutDataInfoBits=32;
    public static int OutDfBits = 8;
#endregion Class_Variable

#region Variable   
    /// <summary>
    /// Elements are read through Convert.ToInt32, so words stored as other numeric types are read
    /// too.
    /// </summary>
    public ArrayList gen;
    public ArrayList kill;
    public ArrayList @in;
    public ArrayList @out;
#endregion Variable

#region Constructor
    public CDataFlowInfo(int capacity)
    {
        gen = new ArrayList();
        kill = new ArrayList();
        @in = new ArrayList();
        @out = new ArrayList();
        // capacity counts words, not bits: capacity 3 adds three zero words to each list, enough
        // for ids 0 to 95, as cp goes 3, 2, 1 and stops at 0. Zero or less leaves the lists empty,
        // like the parameterless constructor.
        if (0<capacity)
        {
            uint cp = (uint)capacity;
            do
            {
                gen.Add(0);
                kill.Add(0);
                @in.Add(0);
                @out.Add(0);
            }while((cp-=1)>0);
        }
    }

    public CDataFlowInfo()
    {
        gen = new ArrayList();
        kill = new ArrayList();
        @in = new ArrayList();
        @out = new ArrayList();
    }
#endregion Constructor

#region AccessMethod
    /// <summary>
    /// gen集合に指定した番号があるかどうかチェックする
    /// </summary>
    /// <param name="id">注目位置</param>
    /// <returns>Ture or False</returns>
    public bool ContainGEN(int id)
    {
        // Example: id 37 reads word 1 and tests mask 1<<5 = 32. An id past the last word makes the
        // ArrayList indexer throw ArgumentOutOfRangeException.
        return !((Convert.ToInt32(gen[id/32])&(1<<(id%32)))==0);
    }

    /// <summary>
    /// kill集合に指定した番号があるかどうかチェックする
    /// </summary>
    /// <param name="id">注目位置</param>
    /// <returns>Ture or False</returns>
    public bool ContainKILL(int id)
    {
        return !((Convert.ToInt32(kill[id/32])&(1<<(id%32)))==0);
    }

    /// <summary>
    /// in集合に指定した番号があるかどうかチェックする
    /// </summary>
    /// <param name="id">注目位置</param>
    /// <returns>Ture or False</returns>
    public bool ContainIN(int id)
    {
        return !((Convert.ToInt32(@in[id/32])&(1<<(id%32))) == 0);
    }

    /// <summary>
    /// out集合に指定した番号があるかどうかチェックする
    /// </summary>
    /// <param name="id">注目位置</param>
    /// <returns>Ture or False</returns>
    public bool ContainOUT(int id)
    {
        return !((Convert.ToInt32(@out[id/32])&(1<<(id%32)))==0);
    }
#endregion AccessMethod

#region EmitMethod
    /// <summary>
    /// 指定値を出力する
    /// </summary>
    public void dbgGen()
    {
        _print_value(this.gen);
    }

    /// <summary>
    /// 指定値を出力する
    /// </summary>
    public void dbgKill()
    {
        _print_value(this.kill);
    }

    /// <summary>
    /// 指定値を出力する
    /// </summary>
    public void dbgIn()
    {
        _print_value(this.@in);
    }

    /// <summary>
    /// 指定値を出力する
    /// </summary>
    public void dbgOut()
    {
        _print_value(this.@out);
    }
#endregion EmitMethod
}
}
