/*
 * A static debug log. open creates the one shared StreamWriter, the Write methods append to it
 * while it exists, and close releases it and returns to the silent state.
 */
using System;
using System.IO;
using System.Text;

using TorvaDor.IO;

namespace TorvaDor
{
/// <summary>
/// Debug log shared by the flow analysis; every Write call does nothing until open is called.
/// </summary>
public class CSBDebugger
{
    protected static StreamWriter _sb_sw = null;

    public static void open(string path, bool append, Encoding encoding)
    {
        _sb_sw = new StreamWriter(path, append, encoding);
    }

    public static void close()
    {
        if (_sb_sw != null)
        {
            _sb_sw.Close();
            // Resetting to null makes later writes do nothing and lets close be called again.
            _sb_sw = null;
        }
    }

    public static void flush()
    {
        if (_sb_sw != null)
        {
            _sb_sw.Flush();
        }
    }

    public static void Write(IOpecodeEmitter opecode)
    {
        if (_sb_sw != null)
        {
            // The emitter writes straight to the base stream, so buffered text is flushed first to
            // stay ahead of the opcode.
            _sb_sw.Flush();
            CTabbedWriter tw = new CTabbedWriter(_sb_sw.BaseStream);
            opecode.emit(tw);
            // This pushes the opcode text out before later writes go through _sb_sw again.
            tw.Flush();
        }
    }

    public static void Write(System.Exception ex)
    {
        if (_sb_sw != null) _sb_sw.Write(ex);
    }

    public static void Write(System.String str)
    {
        if (_sb_sw != null) _sb_sw.Write(str);
    }

    public static void WriteLine(IOpecodeEmitter opecode)
    {
        Write(opecode);
        WriteLine("");
    }

    public static void WriteLine(System.Exception ex)
    {
        if (_sb_sw != null) _sb_sw.WriteLine(ex);
    }

    public static void WriteLine(System.String str)
    {
        if (_sb_sw != null) _sb_sw.WriteLine(str);
    }
}
}
