/*
 * Reads text files out of a zip archive: either one named entry through ExtractZip, or every entry
 * through a grep that offers the same events and progress callback as SimpleGrep. Each entry is
 * extracted to a temporary file, which is deleted once it has been read as text. Encrypted entries
 * go through extract, which prompts for a password in a modal dialog when the current one is
 * rejected and keeps the accepted one for later entries. Entry names are decoded as Shift_JIS.
 * ExtractZip reports through Text and Error, the grep through its returned list or EndProcess.
 */
using System;
using System.Collections;

using JavaSeed.Forms;
using JavaSeed.Util;
using TorvaDor.Java.Decompiler;
using System.IO;
using Ionic.Zip;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
namespace JavaSeed.Util
{
	class SimpleZip
	{
		public delegate string ReadFileDelegate(string pathOfFile);
		public delegate void   BeginProcessEventHandler(object sender, int count);
		public delegate bool   CallBackProcess(string pathOfFile, int max, int count);
		public delegate void   EndProcessEventHandler(object sender, Object result);

		/// <summary>
		/// Optional reader for the extracted temporary file during a grep; readFile is used without
		/// it. ExtractZip does not use it.
		/// </summary>
		public ReadFileDelegate       ReadFile;
		public CallBackProcess        ProcessCallBack;

		private BeginProcessEventHandler  m_onBeginProcessEventHandler;
		private EndProcessEventHandler    m_onEndProcessEventHandler;

		string          m_text 			= String.Empty;
		string          m_error 		= String.Empty;

		/// <summary>
		/// One password dialog serves every prompt for this instance's lifetime.
		/// </summary>
		JSPasswordForm  m_frmPassword   = new JSPasswordForm();

		/// <summary>
		/// Call only after the last extraction, since any later password prompt would show a
		/// disposed form.
		/// </summary>
		public void Free()
		{
			m_frmPassword.Dispose();
		}

		public string Text
		{
			get 
			{
				return m_text;
			}
		}

		public string Error
		{
			get 
			{
				return m_error;
			}
		}

		public Form OwnerForm
		{
			set
			{
				m_frmPassword.Owner = value;
			}
		}

		/// <summary>
		/// Returns empty text when SimpleFileChecker.CheckEncoding returns null; otherwise decodes
		/// with Encoding.Default, whatever encoding was detected.
		/// </summary>
		private string readFile(string pathOfFile)
		{
			string	strText	= String.Empty;

			Encoding enc = SimpleFileChecker.CheckEncoding(pathOfFile);

			if (enc != null)
			{
				using(StreamReader reader = new StreamReader(pathOfFile, Encoding.Default)) 
				{
					strText = reader.ReadToEnd();
				}
			}
			return strText;
		}

		/// <summary>
		/// Extracts one entry into fs and loops while the password is rejected: each
		/// BadPasswordException shows the dialog, OK retries with the typed password, and Cancel
		/// gives up. It returns true only when a password typed into the dialog led to a successful
		/// extraction. An entry that extracts on the first try also returns false, so callers must
		/// tell that apart from a cancel. password is updated in place, and any other exception
		/// propagates.
		/// </summary>
		private bool  extract(FileStream fs, ZipEntry entry, ref string password)
		{
			bool	bExtract = false;
			while (true)
			{
				try
				{
					if (entry.UsesEncryption && password != null)
					{
						entry.Password = password;
					}
					entry.Extract(fs);
					break;
				}
				catch (BadPasswordException)
				{
					//  パスワードダイアログを表示、OKなら、次のループへ
					m_frmPassword.FileName = Path.GetFileName(entry.FileName);
					if (m_frmPassword.ShowDialog() == System.Windows.Forms.DialogResult.OK)
					{
						//  パスワードOK
						bExtract    = true;
						password    = m_frmPassword.Password;
					}
					else
					{
						//  キャンセルを押された
						bExtract    = false;
						break;
					}
				}
			}
			return bExtract;
		}

		/// <summary>
		/// Zipファイルを解凍する
		/// </summary>
		/// <param name="pathOfZip">ZipFileのパス</param>
		/// <param name="pathOfFile">解凍するファイル名</param>
		/// <returns></returns>
		public bool ExtractZip(string pathOfZip, string pathOfFile, ref string password_arg)
		{
			bool bOK = false;
            try
            {
				bool	bExtract	= false;
				string	password	= password_arg;
                using (ZipFile zip = ZipFile.Read(pathOfZip, new ReadOptions { Encoding = Encoding.GetEncoding("shift_jis") }))
                {
                    zip.ExtractExistingFile = ExtractExistingFileAction.OverwriteSilently;

					foreach (ZipEntry entry in zip) 
					{
                        if (entry.IsDirectory == false && entry.FileName.CompareTo(pathOfFile) == 0) 
						{
							StringBuilder	sbText			= new StringBuilder();
							string			strPathOfDir	= JSDefines.GetTemporaryDirectory();

							if (!Directory.Exists(strPathOfDir))
							{
								Directory.CreateDirectory(strPathOfDir);
							}
							// Only the bare file name is used for the temporary copy, so the
							// entry's folders are not recreated.
							string			strPathOfExtractFile = Path.Combine(strPathOfDir, Path.GetFileName(entry.FileName));
							//  一時ディレクトリに解凍する
							using (FileStream fs = new FileStream(strPathOfExtractFile, FileMode.Create, FileAccess.Write, FileShare.Write))
							{
								bExtract = extract(fs, entry, ref password);
								// False means either no prompt was needed or the prompt was
								// cancelled. For an encrypted entry, a written length different
								// from UncompressedSize is taken as the cancel and stops with no
								// text. An unencrypted entry returns false here and still goes on
								// to be read.
								if (bExtract)
								{
									password_arg = password;
								}
								else if (entry.UsesEncryption && fs.Length != entry.UncompressedSize)
								{
									m_text	= String.Empty;
									break;
								}
							}

							Encoding	enc		= SimpleFileChecker.CheckEncoding(strPathOfExtractFile);
							if (enc == null)
							{
								m_text	= String.Empty;
								m_error	= JSDefines.IDS_ERR_CANNOT_OPEN_FILE + pathOfZip + JSDefines.IDS_SLASH + pathOfFile + System.Environment.NewLine;

								break;
							}

							using (StreamReader reader = new StreamReader(strPathOfExtractFile, Encoding.Default)) 
							{
								sbText.Append(reader.ReadToEnd());
							}
							System.IO.File.Delete(strPathOfExtractFile);

							m_text	= sbText.ToString();
							bOK		= true;
							break;
						}
					}
				}
            }
			catch (Exception)
			{
				bOK		= false;
				m_text	= String.Empty;
			}
			return bOK;
		}

		/// <summary>
		/// Zipファイルのエントリ数を返す
		/// </summary>
		/// <param name="pathOfZip">ZipFileのパス</param>
		/// <returns>Zipファイルのエントリ数</returns>
        public int ZipEntryCount(string pathOfZip)
		{
		   	// Counts every entry, directories included; any failure to read the archive yields 0.
		   	try
		   	{
                using (ZipFile zip = ZipFile.Read(pathOfZip, new ReadOptions { Encoding = Encoding.GetEncoding("shift_jis") }))
                {
				    return zip.Entries.Count;
			    }
		    }
		    catch
		   	{
		    }
		    return 0;
		}

		/// <summary>
		/// Grep worker behind Grep and ThdGrep. BeginProcess receives the total entry count,
		/// directories included. A fresh SimpleGrep builds its regex on the first GrepText call and
		/// keeps it for every later entry. Any exception stops the scan but keeps the hits found so
		/// far in Tag, with Success false. EndProcess is raised in every case.
		/// </summary>
		private void grepZip(Object objArgs)
		{
		    bool	bOK		= false;
		    ArrayList arryListOfGrepInfo = new ArrayList();

		    SimpleGrepArgs args = objArgs as SimpleGrepArgs;

		    if (args != null)
		    {
			    string			pathOfZip		= args.Path;
			    string			textPattern		= args.TextPattern;
			    SimpleGrep.Mode	mode			= args.GrepMode;
			    try
			    {
				    beginProcess(ZipEntryCount(pathOfZip));

				    SimpleGrep	grep			= new SimpleGrep();
           	    	string		password		= null;
           	        using (ZipFile zip = ZipFile.Read(pathOfZip, new ReadOptions { Encoding = Encoding.GetEncoding("shift_jis") }))
                    {
                        zip.ExtractExistingFile = ExtractExistingFileAction.OverwriteSilently;

						// id numbers only the entries that produced text, while countOfCallBack
						// counts every entry. If not stopped early, the callback's count therefore
						// ends at zip.Entries.Count.
						int    id        = 0;
						int    countOfCallBack = 0;
						foreach (ZipEntry entry in zip) 
						{
							countOfCallBack++;
                            if (entry.IsDirectory == false)
							{
								string text = String.Empty;

								string			strPathOfDir	= JSDefines.GetTemporaryDirectory();
								if (!Directory.Exists(strPathOfDir))
								{
									Directory.CreateDirectory(strPathOfDir);
								}
								string			strPathOfExtractFile = Path.Combine(strPathOfDir, Path.GetFileName(entry.FileName));
								//  一時ディレクトリに解凍する
								using (FileStream fs = new FileStream(strPathOfExtractFile, FileMode.Create, FileAccess.Write, FileShare.Write))
								{
									// password carries over, so one accepted password is tried
									// first on every later encrypted entry.
									extract(fs, entry, ref password);
								}
								
								if (ReadFile != null)
								{
									text = ReadFile(strPathOfExtractFile);
								}
								else
								{
									text = readFile(strPathOfExtractFile);
								}

								if (!String.IsNullOrEmpty(text))
								{
									// Each hit is labeled with the archive path and the entry's
									// full name inside it.
									grep.GrepText(id++, pathOfZip + JSDefines.IDS_SLASH + entry.FileName, text, textPattern, mode, arryListOfGrepInfo);
								}
								System.IO.File.Delete(strPathOfExtractFile);
							}
							// Returning false from the callback stops the scan; the hits so far
							// are kept and Success is still true.
							if (ProcessCallBack != null && ProcessCallBack(entry.FileName, zip.Entries.Count, countOfCallBack) == false) break;
					    }
				    }
				    bOK = true;
			    }
			    catch (Exception)
			    {
				    m_text	= String.Empty;
			    }
			    args.Tag		= arryListOfGrepInfo;
			    args.Success	= bOK;
		    }
		    endProcess(arryListOfGrepInfo);
		}

		private void beginProcess(int count)
		{
			if (m_onBeginProcessEventHandler != null)
			{
				m_onBeginProcessEventHandler(this, count);
			}
		}
		private void endProcess(Object objResult)
		{
			if (m_onEndProcessEventHandler != null)
			{
				m_onEndProcessEventHandler(this, objResult);
			}
		}

		/// <summary>
		/// Synchronous form: the calling thread raises both events and may show the password
		/// dialog, and the hit list is returned.
		/// </summary>
		public ArrayList Grep(string pathOfZip, string textPattern, string fileWildcards, SimpleGrep.Mode mode)
		{
			SimpleGrepArgs args = new SimpleGrepArgs();
			if (args != null)
			{
				args.Path					= pathOfZip;
				args.TextPattern			= textPattern;
				args.GrepMode				= mode;
				args.FileWildCards			= fileWildcards;
				grepZip(args);

				return args.Tag as ArrayList; 
			}
			else
			{
				return new ArrayList();
			}

		}

		/// <summary>
		/// Starts grepZip on a new thread and returns it; the hit list reaches the caller only
		/// through EndProcess, raised on that thread.
		/// </summary>
		public Thread ThdGrep(string pathOfZip, string textPattern, string fileWildcards, SimpleGrep.Mode mode)
		{
			SimpleGrepArgs args = new SimpleGrepArgs();
			if (args != null)
			{
				args.Path					= pathOfZip;
				args.TextPattern			= textPattern;
				args.GrepMode				= mode;
				args.FileWildCards			= fileWildcards;

				Thread	thdGrep		= new Thread(new ParameterizedThreadStart(grepZip));
				thdGrep.Start(args);

				return thdGrep; 
			}
			else
			{
				return null;
			}
		}

		/// <summary>
		/// The accessors lock on the instance, as in SimpleGrep.
		/// </summary>
		public event BeginProcessEventHandler BeginProcess
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				m_onBeginProcessEventHandler	+= value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				m_onBeginProcessEventHandler	-= value;
			}
		}

		public event EndProcessEventHandler EndProcess
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				m_onEndProcessEventHandler	+= value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				m_onEndProcessEventHandler	-= value;
			}
		}
		public void Clear()
		{
		}
	}
}
