using System;
using System.IO;
using System.Collections;
using System.Windows.Forms;
using System.Text;
using System.Threading;
using System.Runtime.CompilerServices;
using JavaSeed.Decompiler;
using Ionic.Zip;

namespace JavaSeed.Util
{
    internal class JSDecompiler
    {
        public delegate void BeginProcessEventHandler(object sender, int count);
        public delegate void EndProcessEventHandler(object sender);
        public delegate void CallbackProcessEventHandler(object sender, string path, int count, int number);

        private JavaDecompiler m_JavaDecompiler = new JavaDecompiler();
        /// <summary>
        /// The same dialog is reused for every entry that needs a password; Clear resets it.
        /// </summary>
        private JSPasswordForm m_frmPassword = new JSPasswordForm();
        /// <summary>
        /// Input paths. extractZip rewrites element 0 to the zip path plus IDS_SLASH plus the entry
        /// name.
        /// </summary>
        private String[] m_pathOfFiles;
        /// <summary>
        /// m_textOfPrograms and m_textOfErrors are always allocated together with the same length,
        /// and their indexes match m_pathOfFiles.
        /// </summary>
        private String[] m_textOfPrograms;
        private String[] m_textOfErrors;
        /// <summary>
        /// Starts as the caller's password and is replaced only when the dialog supplied a new one
        /// during a zip run.
        /// </summary>
        private String m_password;
        private bool m_flgUpdatedPassword;
        private int m_nProcessCount;
        private int m_nProcessNumber;
        private String m_pathOfSrc = String.Empty;
        private String m_pathOfDst = String.Empty;
        /// <summary>
        /// Holds the most recently started worker; ForceKill aborts and joins it.
        /// </summary>
        private Thread m_thread;
        private bool m_bActive;
        /// <summary>
        /// Only the Kill setter changes this flag, so once set it stays true until a caller sets it
        /// back to false.
        /// </summary>
        private bool m_bKill;
        /// <summary>
        /// Opaque caller data that this class never reads; Clear sets it back to null.
        /// </summary>
        private object m_tag;

        public JSDecompiler()
        {
        }

        public JavaDecompilerOption Option
        {
            get
            {
                return m_JavaDecompiler.Option;
            }
            set
            {
                m_JavaDecompiler.Option = value;
            }
        }

        public bool Active
        {
            get
            {
                return m_bActive;
            }
        }

        /// <summary>
        /// A cooperative stop request. Workers check it before each file or entry, so the item in
        /// progress still finishes.
        /// </summary>
        public bool Kill
        {
            set
            {
                m_bKill = value;
            }
        }

        public String TextProgram
        {
            get
            {
                return m_JavaDecompiler.TextProgram;
            }
        }

        public String TextError
        {
            get
            {
                return m_JavaDecompiler.TextError;
            }
        }

        public String[] FileNames
        {
            get
            {
                return m_pathOfFiles;
            }
        }

        public String[] ProgramTexts
        {
            get
            {
                return m_textOfPrograms;
            }
        }

        public String[] ErrorTexts
        {
            get
            {
                return m_textOfErrors;
            }
        }

        /// <summary>
        /// endProcess resets Number and Count to 0 after raising EndProcess, so handlers of that
        /// event still see the final values.
        /// </summary>
        public int Number
        {
            get
            {
                return m_nProcessNumber;
            }
        }

        public int Count
        {
            get
            {
                return m_nProcessCount;
            }
        }

        /// <summary>
        /// After a zip run, this is true once the user pressed OK in the dialog; in extractZipAll a
        /// later cancel clears it again.
        /// </summary>
        public bool UpdatedPassword
        {
            get
            {
                return m_flgUpdatedPassword;
            }
        }

        public String Password
        {
            get
            {
                return m_password;
            }
        }

        public object Tag
        {
            get 
            {
                return m_tag;
            }
            set
            {
                m_tag = value;
            }
        }

        /// <summary>
        /// BeginProcess runs on the caller's thread for ThdExtractZip and on the worker thread
        /// otherwise. EndProcess and ProcessCallback run only on the worker, so handlers that touch
        /// controls must marshal to the UI thread.
        /// </summary>
        public event BeginProcessEventHandler BeginProcess;
        public event EndProcessEventHandler EndProcess;
        public event CallbackProcessEventHandler ProcessCallback;

        /// <summary>
        /// Resets inputs, results, password and tag. It does not touch m_bActive, m_bKill, the
        /// counters or the thread.
        /// </summary>
        public void Clear()
        {
            m_pathOfDst = String.Empty;
            m_pathOfSrc = String.Empty;
            m_pathOfFiles = null;
            m_textOfPrograms = null;
            m_textOfErrors = null;
            m_password = null;
            m_flgUpdatedPassword = false;
            m_tag = null;
            m_frmPassword.Clear();
        }

        /// <summary>
        /// Abort followed by Join blocks until the worker has finished. EndProcess is not raised on
        /// this path, so listeners get no end notification.
        /// </summary>
        public void ForceKill()
        {
            if (m_thread != null)
            {
                m_thread.Abort();
                m_thread.Join();
                m_bActive = false;
                Clear();
            }
        }

        /// <summary>
        /// Blanks any existing result strings to empty, so entries skipped after a Kill read as
        /// empty rather than null. It assumes m_textOfPrograms is at least as long as
        /// m_textOfErrors.
        /// </summary>
        private void beginProcess(int count)
        {
            m_bActive = true;
            m_nProcessCount = count;
            m_nProcessNumber = 0;
            if (m_textOfErrors != null)
            {
                for (int i = 0; i < m_textOfErrors.Length; i++)
                {
                    m_textOfErrors[i] = String.Empty;
                    m_textOfPrograms[i] = String.Empty;
                }
            }
            if (BeginProcess != null)
            {
                BeginProcess(this, count);
            }
        }

        /// <summary>
        /// EndProcess is raised before the state is reset, so handlers still see Active as true and
        /// the final Count and Number.
        /// </summary>
        private void endProcess()
        {
            if (EndProcess != null)
            {
                EndProcess(this);
            }
            m_bActive = false;
            m_nProcessCount = 0;
            m_nProcessNumber = 0;
        }

        private void endDecompile(String pathOfFile, int count, int number)
        {
            if (ProcessCallback != null)
            {
                ProcessCallback(this, pathOfFile, count, number);
            }
        }

        private void extractZipAll()
        {
            String pathOfDir = m_pathOfDst;
            String pathOfZip = m_pathOfSrc;
            int nDirNum = 1;

            // Picks an unused folder name. For example, if "out" and "out(1)" both exist, the
            // files go to "out(2)".
            while (Directory.Exists(pathOfDir) == true)
            {
                pathOfDir = String.Format("{0}({1})", m_pathOfDst, nDirNum);
                ++nDirNum;
            }
            try
            {
                bool flgUpdatedPassword = false;
                bool flgCanceled = false;
                String password = m_password;

                // Entry names are decoded as shift_jis.
                using (ZipFile zipFile = ZipFile.Read(pathOfZip, new ReadOptions { Encoding = Encoding.GetEncoding("shift_jis") }))
                {
                    beginProcess(zipFile.Count);
                    zipFile.ExtractExistingFile = ExtractExistingFileAction.OverwriteSilently;
                    // flgExportClass is never changed, so an existing source file at the target
                    // path is always overwritten.
                    bool flgExportClass = true;
                    ArrayList listFile = new ArrayList();

                    foreach (ZipEntry e in zipFile)
                    {
                        if (m_bKill == true)
                        {
                            break;
                        }

                        if (e.IsDirectory == false)
                        {
                            string extName = Path.GetExtension(e.FileName).ToLower();
                            if (extName.CompareTo(JSDefines.EXT_NAME_CLASS) == 0)
                            {
                                // Retry loop. It applies the current password to encrypted entries
                                // and extracts. On a bad password it prompts the user: OK retries
                                // with the new password, and Cancel stops all further prompting
                                // for the archive, so later bad passwords skip their entry
                                // immediately.
                                while (true)
                                {
                                    try
                                    {
                                        if (e.UsesEncryption == true && password != null)
                                        {
                                            e.Password = password;
                                        }
                                        e.Extract(pathOfDir, ExtractExistingFileAction.OverwriteSilently);

                                        break;
                                    }
                                    catch (BadPasswordException)
                                    {
                                        if (flgCanceled == true)
                                        {
                                            break;
                                        }
                                        m_frmPassword.FileName = Path.GetFileName(e.FileName);
                                        if (m_frmPassword.ShowDialog() == DialogResult.OK)
                                        {
                                            flgUpdatedPassword = true;
                                            password = m_frmPassword.Password;
                                        }
                                        else
                                        {
                                            flgCanceled = true;
                                            flgUpdatedPassword = false;
                                            break;
                                        }
                                    }
                                }
                                // Mirrors the entry's relative folder under pathOfDir. For
                                // example, entry "a/b/C.class" maps to pathOfDir\a\b\C.class.
                                String pathOfSubDir = Path.Combine(pathOfDir, Path.GetDirectoryName(e.FileName));
                                String pathOfClass = Path.Combine(pathOfSubDir, Path.GetFileName(e.FileName));
                                listFile.Add(pathOfClass);
                                continue;
                            }
                            while (true)
                            {
                                try
                                {
                                    if (e.UsesEncryption == true && password != null)
                                    {
                                        e.Password = password;
                                    }
                                    e.Extract(pathOfDir, ExtractExistingFileAction.OverwriteSilently);

                                    break;
                                }
                                catch (BadPasswordException)
                                {
                                    if (flgCanceled == true)
                                    {
                                        break;
                                    }
                                    m_frmPassword.FileName = Path.GetFileName(e.FileName);
                                    if (m_frmPassword.ShowDialog() == DialogResult.OK)
                                    {
                                        flgUpdatedPassword = true;
                                        password = m_frmPassword.Password;
                                    }
                                    else
                                    {
                                        flgCanceled = true;
                                        flgUpdatedPassword = false;
                                        break;
                                    }
                                }
                            }
                        }
                        endDecompile(String.Empty, m_nProcessCount, ++m_nProcessNumber);
                    }

                    // The password is published only after every entry has been handled.
                    if (flgUpdatedPassword == true)
                    {
                        m_flgUpdatedPassword = true;
                        m_password = password;
                    }

                    foreach (string pathOfClass in listFile)
                    {
                        m_JavaDecompiler.Decompile(pathOfClass);

                        // Swaps the class extension for EXT_NAME_JAVA in the same folder; for
                        // example, …\C.class becomes …\C plus that extension.
                        String newPath = Path.Combine(Path.GetDirectoryName(pathOfClass), Path.GetFileNameWithoutExtension(pathOfClass) + JSDefines.EXT_NAME_JAVA);
                        String newText = m_JavaDecompiler.TextProgram;
                        if (File.Exists(newPath) == true)
                        {
                            if (flgExportClass == true)
                            {
                                using (StreamWriter sw = new StreamWriter(newPath, false, Encoding.Default))
                                {
                                    sw.Write(newText);
                                }
                            }
                        }
                        else
                        {
                            using (StreamWriter sw = new StreamWriter(newPath, false, Encoding.Default))
                            {
                                sw.Write(newText);
                            }
                        }

                        endDecompile(String.Empty, m_nProcessCount, ++m_nProcessNumber);
                    }
                }
            }
            catch (Exception)
            {
            }
            endProcess();
        }

        /// <summary>
        /// Always returns 0. Unlike the other Thd methods it does not check Active, and
        /// beginProcess runs on the worker thread.
        /// </summary>
        public int ThdExtractZipAll(String dirOfDst, String pathOfZip, String password)
        {
            m_pathOfSrc = pathOfZip;
            m_pathOfDst = dirOfDst;
            m_password = password;
            
            ThreadStart ts = new ThreadStart(extractZipAll);
            m_thread = new Thread(ts);
            m_thread.Start();
            
            return 0;
        }

        private void extractZip()
        {
            String pathOfZip = m_pathOfSrc;
            String pathOfClass = m_pathOfFiles[0];
            // For example, zip "C:\x.jar" and entry "a/B.class" give "C:\x.jar" + IDS_SLASH +
            // "a/B.class".
            m_pathOfFiles[0] = pathOfZip + JSDefines.IDS_SLASH + pathOfClass;
            // Entries whose folder matches this one exactly are the only ones extracted.
            String pathOfDir = Path.GetDirectoryName(pathOfClass);

            try
            {
                bool flgUpdatedPassword = false;
                String password = m_password;
                String dirOfTemp = JSDefines.GetTemporaryDirectory();

                Directory.CreateDirectory(dirOfTemp);
                String pathOfTempClass = Path.Combine(dirOfTemp, Path.GetFileName(pathOfClass));
                // This check is case-sensitive on the requested name, whereas entry extensions are
                // lowercased before comparison.
                bool checkedClass = (Path.GetExtension(pathOfClass).CompareTo(JSDefines.EXT_NAME_CLASS) == 0);

                using (ZipFile zipFile = ZipFile.Read(pathOfZip, new ReadOptions { Encoding = Encoding.GetEncoding("shift_jis") }))
                {
                    zipFile.ExtractExistingFile = ExtractExistingFileAction.OverwriteSilently;

                    foreach (ZipEntry e in zipFile)
                    {
                        if (m_bKill == true)
                        {
                            break;
                        }
                        if (pathOfDir.CompareTo(Path.GetDirectoryName(e.FileName)) == 0 && e.IsDirectory == false)
                        {
                            string extName = Path.GetExtension(e.FileName).ToLower();
                            if (checkedClass == true && extName.CompareTo(JSDefines.EXT_NAME_CLASS) == 0)
                            {
                                try
                                {
                                    String pathOfTempEntry = Path.Combine(dirOfTemp, Path.GetFileName(e.FileName));
                                    using (FileStream fsTemp = new FileStream(pathOfTempEntry, FileMode.Create, FileAccess.Write, FileShare.Write))
                                    {
                                        // There is no cancel memory here: each encrypted sibling
                                        // that fails prompts the user again, and Cancel abandons
                                        // only that entry.
                                        while (true)
                                        {
                                            try
                                            {
                                                if (e.UsesEncryption == true && password != null)
                                                {
                                                    e.Password = password;
                                                }
                                                e.Extract(fsTemp);
                                                break;
                                            }
                                            catch (BadPasswordException)
                                            {
                                                m_frmPassword.FileName = Path.GetFileName(e.FileName);
                                                if (m_frmPassword.ShowDialog() == DialogResult.OK)
                                                {
                                                    flgUpdatedPassword = true;
                                                    password = m_frmPassword.Password;
                                                }
                                                else
                                                {
                                                    flgUpdatedPassword = false;
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                }
                                catch (IOException)
                                {
                                    // break leaves the whole foreach, so an IO error stops
                                    // extraction of all remaining siblings.
                                    break;
                                }
                            }
                            if (flgUpdatedPassword == true)
                            {
                                m_flgUpdatedPassword = true;
                                m_password = password;
                            }
                        }
                    }

                    if (checkedClass == true)
                    {
                        m_JavaDecompiler.Decompile(pathOfTempClass);
                        m_textOfErrors[0] = m_JavaDecompiler.TextError;
                        String textOfProgram = m_JavaDecompiler.TextProgram;

                        int nIDS_HEADER_NAME = 0;
                        int nPos = textOfProgram.IndexOf(JSDefines.IDS_DECOMPILER_HEADER_NAME);
                        nIDS_HEADER_NAME = nPos;
                        if (nPos != -1 && nIDS_HEADER_NAME == 0)
                        {
                            int nIdxStart = textOfProgram.IndexOf('\n');
                            if (nIdxStart > 0)
                            {
                                nIdxStart++;
                                if (nIdxStart == textOfProgram.IndexOf(JSDefines.IDS_DECOMPILER_PATH_NAME, nIdxStart))
                                {
                                    int nIdxEnd = textOfProgram.IndexOf('\n', nIdxStart);
                                    if (nIdxEnd > 0)
                                    {
                                        nIdxEnd++;
                                        textOfProgram = textOfProgram.Remove(nIdxStart, nIdxEnd - nIdxStart).Insert(nIdxStart, JSDefines.IDS_DECOMPILER_PATH_NAME + Path.Combine(pathOfZip.Replace('\\', '/'), pathOfClass) + "\r\n");
                                    }
                                }
                            }
                        }

                        m_textOfPrograms[0] = textOfProgram;
                    }
                    // The temporary folder is deleted recursively, but only when no exception came
                    // earlier.
                    Directory.Delete(dirOfTemp, true);
                }
            }
            catch (Exception)
            {
            }
            endProcess();
        }

        private void decompileFile()
        {
            beginProcess(m_pathOfFiles.Length);

            int number = 0;
            foreach (String path in m_pathOfFiles)
            {
                if (m_bKill == true)
                {
                    break;
                }

                m_JavaDecompiler.Decompile(path);

                m_textOfPrograms[number] = m_JavaDecompiler.TextProgram;
                m_textOfErrors[number] = m_JavaDecompiler.TextError;

                endDecompile(path, m_nProcessCount, ++m_nProcessNumber);
                number++;
            }
            endProcess();
        }

        /// <summary>
        /// Returns 0 when the worker starts and -1 while a run is active. beginProcess runs here on
        /// the caller's thread, so Active is already true when this returns.
        /// </summary>
        public int ThdExtractZip(String pathOfZip, String nameOfFile, String password)
        {
            if (m_bActive == false)
            {
                m_pathOfFiles = new String[1];
                m_textOfErrors = new String[1];
                m_textOfPrograms = new String[1];
                m_pathOfFiles[0] = nameOfFile;
                m_pathOfSrc = pathOfZip;
                m_password = password;

                beginProcess(1);

                ThreadStart ts = new ThreadStart(extractZip);
                m_thread = new Thread(ts);
                m_thread.Start();

                return 0;
            }
            return -1;
        }

        public int ThdDecompileFile(String pathOfFile)
        {
            if (m_bActive == false)
            {
                m_pathOfFiles = new String[1];
                m_textOfErrors = new String[1];
                m_textOfPrograms = new String[1];
                m_pathOfFiles[0] = pathOfFile;

                ThreadStart ts = new ThreadStart(decompileFile);
                m_thread = new Thread(ts);
                m_thread.Start();

                return 0;
            }
            return -1;
        }

        /// <summary>
        /// The caller's array itself becomes FileNames, and extractZip never modifies it here.
        /// </summary>
        public int ThdDecompileFiles(String[] pathOfFiles)
        {
            if (m_bActive == false)
            {
                m_pathOfFiles = pathOfFiles;
                m_textOfErrors = new String[pathOfFiles.Length];
                m_textOfPrograms = new String[pathOfFiles.Length];

                ThreadStart ts = new ThreadStart(decompileFile);
                m_thread = new Thread(ts);
                m_thread.Start();

                return 0;
            }
            return -1;
        }
    }
}
