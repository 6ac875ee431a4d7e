/*
 * StreamWriter that caches an indentation string of tab characters: setting Tab rebuilds it
 * through getTab, and WriteTab, TabbedWrite and TabbedWriteLine prefix their output with it.
 * NO_TAB silences only WriteTab.
 */
using System;
using System.IO;
using System.Text;

namespace TorvaDor.IO
{
	public class CTabbedWriter : StreamWriter
	{
		protected string _now_tab;

		protected int _tab_cnt;

		public bool DECLARE;

		public int PAD;

		public bool NO_TAB;

		public string TopString;

		protected static string IDS_Tab20;

		static CTabbedWriter()
		{
			CTabbedWriter.IDS_Tab20 = "\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t";
		}

		public CTabbedWriter(string file_name, bool append, Encoding encoding) : base(file_name, append, encoding)
		{
			this._now_tab = "";
			this._tab_cnt = 0;
			this.DECLARE = false;
			this.NO_TAB = false;
		}

		public CTabbedWriter(Stream s) : base(s)
		{
			this._now_tab = "";
			this._tab_cnt = 0;
			this.DECLARE = false;
			this.NO_TAB = false;
		}

		/// <summary>
		/// Without arguments the writer goes to standard output with Encoding.Default.
		/// </summary>
		public CTabbedWriter() : base(Console.OpenStandardOutput(), Encoding.Default)
		{
			this._now_tab = "";
			this._tab_cnt = 0;
			this.DECLARE = false;
			this.NO_TAB = false;
		}

		public static string Tab20
		{
			get
			{
				return CTabbedWriter.IDS_Tab20;
			}
		}

		public int Tab
		{
			get
			{
				return this._tab_cnt;
			}
			// Setting Tab is the public way to change the indentation, because output uses the
			// cached string and not the count.
			set
			{
				this._tab_cnt = value;
				this._now_tab = this.getTab(value);
			}
		}

		public string getTab()
		{
			return this._now_tab;
		}

		public string getTab(int tab)
		{
			int num = tab;
			string str = "";
			if (tab > 0)
			{
				do
				{
					// num1 is num modulo 20, so 45 tabs come out as pieces of 5, then 20, then 20;
					// a zero or negative count gives an empty string.
					int num1 = num - num / 20 * 20;
					if (num1 != 0)
					{
						str = string.Concat(str, CTabbedWriter.IDS_Tab20.Substring(0, num1));
						num = num - num1;
					}
					else
					{
						str = string.Concat(str, CTabbedWriter.IDS_Tab20);
						num = num - 20;
					}
				}
				while (num > 0);
			}
			return str;
		}

		public override void Write(string str)
		{
			base.Write(str);
		}

		public override void WriteLine(string str)
		{
			base.WriteLine(str);
		}

		public virtual void WriteTab()
		{
			if (!this.NO_TAB)
			{
				base.Write(this._now_tab);
				return;
			}
		}

		/// <summary>
		/// Prefixes the tabs even when NO_TAB is set.
		/// </summary>
		public virtual void TabbedWrite(string str)
		{
			base.Write(string.Concat(this._now_tab, str));
		}

		public virtual void TabbedWriteLine(string str)
		{
			base.WriteLine(string.Concat(this._now_tab, str));
		}
	}
}
