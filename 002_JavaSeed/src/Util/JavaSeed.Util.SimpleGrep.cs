/*
 * Searches text for a literal string line by line, either across the files of a directory or in
 * text passed in directly, and collects each matching line as a SimpleGrepInfo. SetRegex turns the
 * search text and Mode flags into a cached regex that GrepText and FindNext reuse. The directory
 * grep collects files, raises BeginProcess with the file count, and greps each file through
 * GrepFile and GrepText. It reports progress through ProcessCallBack and ends by raising
 * EndProcess with the hit list. The threaded variant raises both events on its worker thread.
 */
using System;
using System.IO;
using System.Collections;
using System.Text.RegularExpressions;
using System.Text;
using System.Threading;
using System.Runtime.CompilerServices;

using JavaSeed.Util;

namespace JavaSeed.Util
{
	public class SimpleGrep
	{
		public delegate string  ReadFileDelegate(string pathOfFile);
		public delegate void    BeginProcessEventHandler(object sender, int count);
		public delegate bool    CallBackProcess(string pathOfFile, int max, int count);
		public delegate void    EndProcessEventHandler(object sender, Object result);

		/// <summary>
		/// The compiled pattern is cached; each directory grep sets it anew, and GrepText builds it
		/// only when none exists, so a later direct call with a different pattern or mode reuses
		/// the old regex unless SetRegex is called first.
		/// </summary>
		private Regex           m_regex;

		/// <summary>
		/// Flags combine with |. SubDirectory affects only file collection, Reversed and MatchCase
		/// shape the regex, and Reversed, WholeWord and Around steer FindNext.
		/// </summary>
		public enum             Mode
		{
			None			= 0,
			Reversed		= 1 << 0,
			WholeWord		= 1 << 1,
			Around			= 1 << 2,
			MatchCase		= 1 << 3,
			SubDirectory	= 1 << 4
		}

		/// <summary>
		/// Characters that count as word boundaries for WholeWord; null or empty makes every match
		/// count as a whole word.
		/// </summary>
		private string          m_delimiters    = (String)JSDefines.IDS_JAVA_DELIMITERS;

		/// <summary>
		/// When set, GrepFile searches the text this returns instead of reading the file itself.
		/// </summary>
		public ReadFileDelegate ReadFile;
		/// <summary>
		/// Called after each file; returning false stops the directory grep early and keeps the
		/// hits found so far.
		/// </summary>
		public CallBackProcess  ProcessCallBack;

		private BeginProcessEventHandler  onBeginProcessEventHandler;
		private EndProcessEventHandler    onEndProcessEventHandler;

		public string Delimiters
		{
			set 
			{			
				m_delimiters = value; 
			}
			get 
			{			
				return m_delimiters; 
			}
		}

		/// <summary>
		/// Escapes the search text so it matches literally, adds RightToLeft for Reversed and
		/// IgnoreCase unless MatchCase is set, then replaces the cached regex. Example: "a.b"
		/// becomes "a\.b", which no longer matches "axb".
		/// </summary>
		public void     SetRegex(string textPattern, Mode mode)
		{
			RegexOptions ropt = RegexOptions.None;

			if ((mode & Mode.Reversed) != 0)
			{
				ropt |= RegexOptions.RightToLeft;
			}

			if ((mode & Mode.MatchCase) == 0)
			{
				ropt |= RegexOptions.IgnoreCase;
			}
			
			String pattern = createFindTextPattern(textPattern, mode);

			m_regex = new Regex(pattern, ropt);
		}

		/// <summary>
		/// Runs the same work as GrepDirectory on a new thread and returns the started thread. The
		/// hit list reaches the caller only through EndProcess, which is raised on that thread.
		/// </summary>
		public Thread      ThdGrepDirectory(string dirPath, string textPattern, string fileWildcards, Mode mode)
		{
			SimpleGrepArgs args = new SimpleGrepArgs();
			if (args != null)
			{
				args.Path					= dirPath;
				args.TextPattern			= textPattern;
				args.FileWildCards			= fileWildcards;
				args.GrepMode				= mode;

				Thread	thdGrep		= new Thread(new ParameterizedThreadStart(grepDirectory));
				thdGrep.Start(args);

				return thdGrep; 
			}
			else
			{
				return null;
			}
		}
		/// <summary>
		/// Synchronous form: the calling thread runs the grep and raises both events, and the
		/// method returns the list grepDirectory stored in args.Tag.
		/// </summary>
		public ArrayList   GrepDirectory(string dirPath, string textPattern, string fileWildcards, Mode mode)
		{
			SimpleGrepArgs args = new SimpleGrepArgs();
			if (args != null)
			{
				args.Path					= dirPath;
				args.TextPattern			= textPattern;
				args.FileWildCards			= fileWildcards;
				args.GrepMode				= mode;

				grepDirectory(args);

				return args.Tag as ArrayList; 
			}
			else
			{
				return new ArrayList();
			}
		}
		/// <summary>
		/// Shared worker for both entry points; it takes object so it can serve as a
		/// ParameterizedThreadStart. The regex is built once before the loop, so every file is
		/// searched with the same pattern. EndProcess is still raised, with an empty list, when
		/// args is not a SimpleGrepArgs.
		/// </summary>
		private void       grepDirectory(object args)
		{
			ArrayList listGrepInfo = new ArrayList();

			SimpleGrepArgs argsGrepDirectory = args as SimpleGrepArgs;

			if (argsGrepDirectory != null)
			{
				string	dirPath			= argsGrepDirectory.Path;
				string	textPattern		= argsGrepDirectory.TextPattern;
				string	fileWildcards	= argsGrepDirectory.FileWildCards;
				Mode	mode			= argsGrepDirectory.GrepMode;

                ArrayList listFileInfo = new ArrayList();
                new SimpleDirectory().CollectFile(dirPath, (Mode.SubDirectory & mode) != Mode.None, fileWildcards, listFileInfo);

				SetRegex(textPattern, mode);
				beginProcess(listFileInfo.Count);
				int id = 0;
				foreach (System.IO.FileInfo fi in listFileInfo)
				{
					// id is incremented before the callback, so the count passed to the callback
					// is one-based: after the first file it is 1. A file that can't be read is
					// skipped.
					try
					{
						GrepFile(id++, fi.FullName, textPattern, mode, listGrepInfo);
					}
					catch (IOException) {}
					catch (UnauthorizedAccessException) {}
					if (ProcessCallBack != null && ProcessCallBack(fi.FullName, listFileInfo.Count, id) == false) break;
				}
				argsGrepDirectory.Tag		= listGrepInfo;
			}
			endProcess(listGrepInfo);
		}
		/// <summary>
		/// Reads one file and adds its hits to the list. Read errors propagate, and the directory
		/// grep skips only IOException and UnauthorizedAccessException. Without ReadFile, the text
		/// is decoded by its byte-order mark when one is present, otherwise with Encoding.Default.
		/// </summary>
		public void        GrepFile(int id, string pathOfFile, string textPattern, Mode mode, ArrayList arryListOfGrepInfo)
		{
			string  text;

			if (ReadFile != null)
			{
				text = ReadFile(pathOfFile);
				GrepText(id, pathOfFile, text, textPattern, mode, arryListOfGrepInfo);
			}
			else
			{
				StreamReader	reader = null;
				string			text1 = "";
				try
				{
					reader = new StreamReader(pathOfFile, System.Text.Encoding.Default, true);
					text1 =	reader.ReadToEnd();
					GrepText(id, pathOfFile, text1, textPattern, mode, arryListOfGrepInfo);
				}
				finally
				{
					if (reader != null)
					{
						reader.Close();
					}
				}
			}
		}
		/// <summary>
		/// Lines are split on '\n' and numbered from 1. A line keeps any trailing '\r' while it is
		/// searched; only the stored text has it removed. textPattern and mode are used only when
		/// no regex is cached yet; otherwise the cached one wins.
		/// </summary>
		public void        GrepText(int id, string pathOfFile, string text, string textPattern, Mode mode, ArrayList arryListOfGrepInfo)
		{
			if (m_regex == null)
			{
				SetRegex(textPattern, mode);
			}

			String[] texts = text.Split('\n');

			int	lineNumber = 1;
			foreach (string s in texts)
			{
			    SimpleGrepRange range = new SimpleGrepRange(s, (mode & Mode.Reversed) != 0 ? s.Length : 0, s.Length);
				if (FindNext(range, m_regex, mode) != -1)
				{
					string text1;
					if (s.Length > 0 && s[s.Length - 1] == '\r')
					{
						text1 = s.Substring(0, s.Length - 1);
					}
					else
					{
						text1 = s;
					}

					arryListOfGrepInfo.Insert(0, new SimpleGrepInfo(id, pathOfFile, lineNumber, text1));
				}
				lineNumber++;
			}
		}
		/// <summary>
		/// Returns the index of an accepted match in range.Text, or -1. A forward search covers
		/// Offset up to Length, which acts as an end index. A reversed search covers 0 up to Offset
		/// and scans backward with the RightToLeft regex. With Around, a miss is retried once more:
		/// forward over 0 to Length, reversed over Offset to Length.
		/// </summary>
		public int         FindNext(SimpleGrepRange range, Regex reg, Mode mode)
		{
			int offset  = range.Offset;
			int len     = range.Length - range.Offset;
			if ((mode & Mode.Reversed) != 0)
			{
				offset  = 0;
				len     = range.Offset;
			}
			Match	m		= reg.Match(range.Text, offset, len);

			int		pos		= -1;
			while (m.Success)
			{
				// A match rejected as a partial word narrows the span so it is not found again.
				// Forward, a rejected match at index 4 restarts the search at 5. Reversed from
				// offset 0, a rejected match at index 10 of length 3 cuts the span to length 12,
				// dropping its last character.
				if ((mode & Mode.WholeWord) != 0)
				{
					if (checkWholeWord(range.Text, m.Value, m))
					{
						pos = m.Index;
						break;
					}
					else
					{
						// 続けて探索(逆方向は見つかった位置より前を探す)
						if ((mode & Mode.Reversed) != 0)
						{
							len     = m.Index + m.Length - 1 - offset;
						}
						else
						{
							offset  = m.Index + 1;
							len     = range.Length - offset;
						}
						m       = reg.Match(range.Text, offset, len);
						continue;
					}
				}
				pos = m.Index;
				break;
			}

			// m is unsuccessful here only when the first pass accepted nothing, so the wrap-around
			// search runs only in that case.
			if (!m.Success && (mode & Mode.Around) != 0)
			{
				if ((mode & Mode.Reversed) != 0)
				{
					offset  = range.Offset;
					len     = range.Length - range.Offset;
				}
				else
				{
					offset  = 0;
					len     = range.Length;
				}

				m = reg.Match(range.Text, offset, len);
				while (m.Success)
				{
					if ((mode & Mode.WholeWord) != 0)
					{
						if (checkWholeWord(range.Text, m.Value, m))
						{
							pos = m.Index;
							break;
						}
						else
						{
							// 続けて探索(逆方向は見つかった位置より前を探す)
							if ((mode & Mode.Reversed) != 0)
							{
								len     = m.Index + m.Length - 1 - offset;
							}
							else
							{
								offset  = m.Index + 1;
								len     = range.Length - offset;
							}
							m       = reg.Match(range.Text, offset, len);
							continue;
						}
					}
					pos = m.Index;
					break;
				}
			}
			return pos;
		}

		/// <summary>
		/// Rebuilds the cached regex on every call, so later GrepText calls keep using this pattern
		/// and mode.
		/// </summary>
		public int         FindNext(SimpleGrepRange range, string textPattern, Mode mode)
		{
			SetRegex(textPattern, mode);

			return FindNext(range, m_regex, mode);
		}

		/// <summary>
		/// textPattern receives the matched text. A match fails when its first character and the
		/// character before it are both non-delimiters, or likewise for its last character and the
		/// one after. The start and end of the text count as boundaries. Example, if space were a
		/// delimiter: "foo" passes in "a foo" and fails in "afoo".
		/// </summary>
		private bool       checkWholeWord(string text, string textPattern, Match match)
		{
			bool bWholeWord = true;

			if (!String.IsNullOrEmpty(m_delimiters))
			{
				if (m_delimiters.IndexOf(textPattern[0]) == -1 && match.Index > 0 && m_delimiters.IndexOf(text[match.Index - 1]) == -1)
				{
					bWholeWord = false;
				}
				else
				if (m_delimiters.IndexOf(textPattern[textPattern.Length - 1]) == -1 && match.Index + match.Length < text.Length && m_delimiters.IndexOf(text[match.Index + match.Length]) == -1)
				{
					bWholeWord = false;
				}
			}
			return bWholeWord;
		}
		private String     createFindTextPattern(String text, Mode mode)
		{
			string	ret	= Regex.Escape(text);
			return ret;
		}
		/// <summary>
		/// The accessors lock on the instance, so concurrent add and remove calls do not lose
		/// subscribers.
		/// </summary>
		public event BeginProcessEventHandler BeginProcess
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				this.onBeginProcessEventHandler	+= value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				this.onBeginProcessEventHandler	-= value;
			}
		}

		public event EndProcessEventHandler EndProcess
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				this.onEndProcessEventHandler	+= value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				this.onEndProcessEventHandler	-= value;
			}
		}

		/// <summary>
		/// Raised once with the number of collected files, before the first file is searched.
		/// </summary>
		private void		beginProcess(int count)
		{
			if (this.onBeginProcessEventHandler != null)
			{
				this.onBeginProcessEventHandler(this, count);
			}
		}
		private void		endProcess(Object objResult)
		{
			if (this.onEndProcessEventHandler != null)
			{
				this.onEndProcessEventHandler(this, objResult);
			}
		}
		public void Clear()
		{
		}
	}
}
