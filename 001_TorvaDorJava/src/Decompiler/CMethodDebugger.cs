using System;
using TorvaDor.IO;
using System.IO;
using TorvaDor.Java.IO;
using TorvaDor.Control.Flow.Node;
using TorvaDor.Java.Decompiler.Node.Expression;
using System.Text;
using System.Collections;
using TorvaDor.Node;
using TorvaDor.Java.Decompiler.Node.Statement;

namespace TorvaDor.Java.Decompiler
{
	public class CMethodDebugger
	{
		public CMethodDebugger() {
			
		}
		public static void WritePath()
		{
			if(null != _sw) {
				_sw.WriteLine(_filepath);
			}
		}
		#region Writer
			#region Write
		public static void Write(CExpression expr) {
			if(null != _sw) {
				_sw.WriteLine("FILE: {0}", _filepath);
				_sw.Flush();
				// _sw is flushed first so that its buffered header reaches the stream before the
				// second writer writes to the same stream directly. jw is flushed afterwards so
				// that the node text is written before _sw writes again.
				CJavaWriter jw = new CJavaWriter(_sw.BaseStream);
				expr.emit(jw);
				jw.Flush();
			}
		}
		public static void Write(CStatement stmt) {
			if(null != _sw) {
				_sw.WriteLine("FILE: {0}", _filepath);
				_sw.Flush();
				CJavaWriter jw = new CJavaWriter(_sw.BaseStream);
				stmt.emit(jw);
				jw.Flush();
			}
		}
		public static void Write(CBasicBlock bb) {
			if(null != _sw) {
				_sw.WriteLine("FILE: {0}", _filepath);
				_sw.Flush();
				CTabbedWriter jw = new CTabbedWriter(_sw.BaseStream);
				bb.emit(jw);
				jw.Flush();
			}
		}
		public static void Write(IOpecodeEmitter opecode) {
			if(null != _sw) {
				_sw.WriteLine("FILE: {0}", _filepath);
				_sw.Flush();
				CTabbedWriter jw = new CTabbedWriter(_sw.BaseStream);
				opecode.emit(jw);
				jw.Flush();
			}
		}
		public static void Write(Exception ex) {
			if(null != _sw) {
				_sw.WriteLine("FILE: {0}", _filepath);
				_sw.Write(ex);
				_sw.Flush();
			}
		}
		public static void Write(string str) {
			if(null != _sw) {
				_sw.WriteLine("FILE: {0}", _filepath);
				_sw.Write(str);
				_sw.Flush();
			}
		}
			#endregion
			#region WriteLine
		public static void WriteLine(CExpression expr) {
			if(null != _sw) {
				_sw.WriteLine("FILE: {0}", _filepath);
				_sw.Flush();
				CJavaWriter jw = new CJavaWriter(_sw.BaseStream);
				expr.emit(jw);
				jw.Flush();
				// Ends the node text with a line break, which the Write overloads leave out.
				_sw.WriteLine("");
			}
		}
		public static void WriteLine(CStatement stmt) {
			if(null != _sw) {
				_sw.WriteLine("FILE: {0}", _filepath);
				_sw.Flush();
				CJavaWriter jw = new CJavaWriter(_sw.BaseStream);
				stmt.emit(jw);
				jw.Flush();
				_sw.WriteLine("");
			}
		}
		public static void WriteLine(CBasicBlock bb) {
			if(null != _sw) {
				_sw.WriteLine("FILE: {0}", _filepath);
				_sw.Flush();
				CTabbedWriter jw = new CTabbedWriter(_sw.BaseStream);
				bb.emit(jw);
				jw.Flush();
				_sw.WriteLine("");
			}
		}
		public static void WriteLine(IOpecodeEmitter opecode) {
			if(null != _sw) {
				_sw.WriteLine("FILE: {0}", _filepath);
				_sw.Flush();
				CTabbedWriter jw = new CTabbedWriter(_sw.BaseStream);
				opecode.emit(jw);
				jw.Flush();
				_sw.WriteLine("");
			}
		}
		public static void WriteLine(Exception ex) {
			if(null != _sw) {
				_sw.WriteLine("FILE: {0}", _filepath);
				_sw.WriteLine(ex);
				_sw.Flush();
			}
		}
		public static void WriteLine(string str) {
			if(null != _sw) {
				_sw.WriteLine("FILE: {0}", _filepath);
				_sw.WriteLine(str);
				_sw.Flush();
			}
		}
			#endregion
		#endregion
		#region StreamFunc
		public static void open(string path, bool append, Encoding encoding)
		{
			// Any file already open is closed first, so calling open twice switches files without
			// leaving the old writer open.
			close();
			_sw = new StreamWriter(path, append, encoding);
		}
		public static void close()
		{
			if(null != _sw) {
				_sw.Close();
				// Clearing the field turns every later write into a no-op until open is called
				// again.
				_sw = null;
			}
		}
		public static void flush() {
			if(null != _sw) {
				_sw.Flush();
			}
		}
		#endregion
		#region StatementFunc
		public static ArrayList dumpNodeNum(ArrayList node_list)
		{
			for(int i = 0; i < node_list.Count; ++i) {
				// Prints each node's number, followed by a space, on one line of standard error;
				// every element must be a CNode.
				System.Console.Error.Write("{0} ", (node_list[i] as CNode).getNum());
			}
			System.Console.Error.WriteLine("");
			return null;
		}
		public static void dumpStmt(ArrayList stmts)
		{
			for(int i = 0; i < stmts.Count; ++i) {
				(stmts[i] as CStatement).println();
			}
			System.Console.Error.WriteLine("");
		}
		#endregion
		public static StreamWriter	_sw = null;
		public static string		_filepath = "";
	}
}
