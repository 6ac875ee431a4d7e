/*
 * Captures Java writer output in a StringBuilder instead of a stream: the string Write and
 * WriteLine methods and the tab methods append to _string_buffer, and toString returns the text
 * collected so far.
 */
using System;
using System.Text;

namespace TorvaDor.Java.IO
{
	public class CJavaStringWriter : CJavaWriter
	{
		public StringBuilder _string_buffer;

		/// <summary>
		/// The base chain's parameterless constructor still opens a StreamWriter on standard
		/// output.
		/// </summary>
		public CJavaStringWriter()
		{
			this._string_buffer = new StringBuilder();
		}

		public override void Write(string str)
		{
			this._string_buffer.Append(str);
		}

		public override void WriteLine(string str)
		{
			this._string_buffer.Append(str);
			this._string_buffer.Append(Console.Out.NewLine);
		}

		public override void WriteTab()
		{
			if (!this.NO_TAB)
			{
				this._string_buffer.Append(this._now_tab);
				return;
			}
		}

		public override void TabbedWrite(string str)
		{
			this._string_buffer.Append(string.Concat(this._now_tab, str));
		}

		public override void TabbedWriteLine(string str)
		{
			this._string_buffer.Append(string.Concat(this._now_tab, str));
			this._string_buffer.Append(Console.Out.NewLine);
		}

		/// <summary>
		/// Empties the buffer but keeps the current tab level.
		/// </summary>
		public void clear()
		{
			this._string_buffer.Remove(0, this._string_buffer.Length);
		}

		public string toString()
		{
			return this._string_buffer.ToString();
		}
	}
}
