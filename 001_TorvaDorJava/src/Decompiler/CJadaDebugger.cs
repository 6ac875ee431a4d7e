/*
 * Keeps one static log writer shared by all callers: open creates it, and close flushes and
 * releases it through StreamWriter.Close. Each Write or WriteLine first puts the current _filepath
 * on its own line and then writes the payload. While no writer is open, every write call does
 * nothing.
 */
using System;
using System.IO;
using System.Text;

using TorvaDor.IO;

namespace TorvaDor.Java.Decompiler
{
/// <summary>
/// Class containing debug tools for Jada.
/// </summary>
public class CJadaDebugger : CSBDebugger
{
	public CJadaDebugger()
	{
	}

    /// <summary>
    /// A null value means no log is open, and every write method then returns without output.
    /// </summary>
    protected static StreamWriter _sw = null;

    public static string _filepath = "";

    public static void open(string path, bool append, Encoding encoding)
    {
        _sw = new StreamWriter(path, append, encoding);
    }

    public static void close()
    {
        if (_sw != null)
        {
            _sw.Close();
            _sw = null;
        }
    }

    public static void flush()
    {
        if (_sw != null)
        {
            _sw.Flush();
        }
    }

    public static void Write(IOpecodeEmitter opecode)
    {
        if (_sw != null)
        {
            _sw.WriteLine(_filepath);
            _sw.Flush();
            // _sw is flushed first because the tabbed writer writes to the same base stream, so
            // the path line reaches the stream ahead of the emitted text.
            CTabbedWriter tw = new CTabbedWriter(_sw.BaseStream);
            opecode.emit(tw);
            tw.Flush();
        }
    }

    public static void Write(System.Exception ex)
    {
        if (_sw != null)
        {
            _sw.WriteLine(_filepath);
            _sw.Write(ex);
        }
    }

    public static void Write(System.String str)
    {
        if (_sw != null)
        {
            _sw.WriteLine(_filepath);
            _sw.Write(str);
        }
    }

    public static void WriteLine(IOpecodeEmitter opecode)
    {
        if (_sw != null)
        {
            _sw.WriteLine(_filepath);
            _sw.Flush();
            CTabbedWriter tw = new CTabbedWriter(_sw.BaseStream);
            opecode.emit(tw);
            tw.Flush();
            // Only the WriteLine overloads end the payload with a line break; Write(ex) and
            // Write(str) leave it open.
            _sw.WriteLine("");
        }
    }

    public static void WriteLine(System.Exception ex)
    {
        if (_sw != null)
        {
            _sw.WriteLine(_filepath);
            _sw.WriteLine(ex);
        }
    }

    public static void WriteLine(System.String str)
    {
        if (_sw != null)
        {
            _sw.WriteLine(_filepath);
            _sw.WriteLine(str);
        }
    }
}}
