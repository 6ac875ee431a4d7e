/*
 * Keeps one process-wide debug log in a static StreamWriter and hides the same-named statics of
 * CSBDebugger. open creates the writer. Every write, flush and close does nothing while no writer
 * has been opened.
 */
using System;
using System.Runtime.InteropServices;
using TorvaDor.IO;

namespace TorvaDor.Java.DisAssembler
{
	public class CJavaDebugger : CSBDebugger
	{
		protected static System.IO.StreamWriter _sw = null;
		public CJavaDebugger()
		{
		}

		public
		new
        static
        void
		open( string path, 
			[MarshalAs(UnmanagedType.U1)]
			Boolean append, 
			System.Text.Encoding encoding )
		{
			// With append false, an existing file at path is overwritten; a second call replaces
			// the shared writer.
			_sw = new System.IO.StreamWriter(path, append, encoding);
		}

		public
		new
        static
        void
		close()
		{
			if(_sw != null)
			{
				_sw.Close();
			}
		}

		public
		new
        static
        void
		flush()
		{
			if(_sw != null)
			{
				_sw.Flush();
			}
		}
		public
		new
        static
        void
		Write(IOpecodeEmitter opecode)
		{
			if(_sw != null)
			{
				// Opcode text goes through a new CTabbedWriter over the writer's underlying stream
				// and is flushed at once.
				CTabbedWriter tw = new CTabbedWriter(_sw.BaseStream);
				opecode.emit(tw);
				tw.Flush();
			}
		}

		public
		new
        static
        void
		Write(Exception ex)
		{
			if(_sw != null)
			{
				_sw.Write(ex);
			}
		}

		public
		new
        static
        void
		Write(String str)
		{
			if(_sw != null)
			{
				_sw.Write(str);
			}
		}

		public
		new
        static
        void
		WriteLine(IOpecodeEmitter opecode)
		{
			if(_sw != null)
			{
				CTabbedWriter tw = new CTabbedWriter(_sw.BaseStream);
				opecode.emit(tw);
				tw.Flush();
				// The line ending is written through _sw itself, after the opcode text.
				_sw.WriteLine("");
			}
		}

		public
		new
        static
        void
		WriteLine(Exception ex)
		{
			if(_sw != null)
			{
				_sw.WriteLine(ex);
			}
		}

		public
		new
        static
        void
		WriteLine(String str)
		{
			if(_sw != null)
			{
				_sw.WriteLine(str);
			}
		}
	}
}
