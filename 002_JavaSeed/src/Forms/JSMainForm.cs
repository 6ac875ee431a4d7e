using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Text;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;
using JavaSeed.Util;

namespace JavaSeed.Forms
{
    /// <summary>
    /// メインフォーム
    /// </summary>
    internal partial class JSMainForm : Form
    {
        // デコンパイラの処理の種類
        private enum Jobs
        {
            Decompile,      // クラスファイル
            ExtractZip,     // 圧縮ファイル内のクラスファイル
            ExtractZipAll,  // 圧縮ファイルの解凍
        }

        private JSClassfileExplorerDockForm m_frmExplorer;
        private JSDecompiler m_decompiler = new JSDecompiler();
        private Jobs m_job = Jobs.Decompile;
        // デコンパイル後に移動する行 (0 は移動しない)
        private int m_lineOfJump;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public JSMainForm()
        {
            InitializeComponent();

            // クラスファイルエクスプローラ
            m_frmExplorer = new JSClassfileExplorerDockForm();
            // The explorer raises these events for file opens, deletes and archive extraction;
            // each handler routes through the same methods used by the menus.
            m_frmExplorer.FileOpen += new JSClassfileExplorerDockForm.FileOpenEventHandler(explorer_FileOpen);
            m_frmExplorer.FileDelete += new JSClassfileExplorerDockForm.FileDeleteEventHandler(explorer_FileDelete);
            m_frmExplorer.ZipExtract += new JSClassfileExplorerDockForm.ZipExtractEventHandler(explorer_ZipExtract);
            m_frmExplorer.ZipExtractAll += new JSClassfileExplorerDockForm.ZipExtractAllEventHandler(explorer_ZipExtractAll);

            // デコンパイラ (イベントは作業スレッドから呼ばれる)
            m_decompiler.BeginProcess += new JSDecompiler.BeginProcessEventHandler(decompiler_BeginProcess);
            m_decompiler.ProcessCallback += new JSDecompiler.CallbackProcessEventHandler(decompiler_ProcessCallback);
            m_decompiler.EndProcess += new JSDecompiler.EndProcessEventHandler(decompiler_EndProcess);
        }

        #region H7・テスト向けのメンバ
        internal DockPanel DockPanel
        {
            get { return dockPanel; }
        }

        internal JSClassfileExplorerDockForm Explorer
        {
            get { return m_frmExplorer; }
        }

        internal JSDecompiler Decompiler
        {
            get { return m_decompiler; }
        }

        /// <summary>
        /// アクティブなドキュメント (無ければ null)
        /// </summary>
        internal JSDocumentForm ActiveDocument
        {
            get { return dockPanel.ActiveDocument as JSDocumentForm; }
        }

        /// <summary>
        /// 開いているドキュメント
        /// </summary>
        internal JSDocumentForm[] GetDocuments()
        {
            // The documents are copied into an array, so callers can close documents while looping
            // over the result without changing the collection being enumerated.
            List<JSDocumentForm> list = new List<JSDocumentForm>();
            foreach (IDockContent content in dockPanel.Documents)
            {
                if (content is JSDocumentForm)
                {
                    list.Add((JSDocumentForm)content);
                }
            }
            return list.ToArray();
        }

        /// <summary>
        /// ステータスバーの進捗を開始する (どのスレッドからでも呼べる)
        /// </summary>
        internal void BeginProgress(int count)
        {
            // Called from another thread, the method posts itself to the UI thread with
            // BeginInvoke and returns without waiting. Explorer controls stay disabled until
            // EndProgress turns them back on.
            if (InvokeRequired)
            {
                BeginInvoke(new Action<int>(BeginProgress), count);
                return;
            }
            m_frmExplorer.EnableControls(false);
            // A count of zero or less becomes a maximum of 1.
            toolStripProgressBar1.Maximum = Math.Max(count, 1);
            toolStripProgressBar1.Value = 0;
        }

        /// <summary>
        /// ステータスバーの進捗を進める (どのスレッドからでも呼べる)
        /// </summary>
        internal void SetProgress(string path, int count, int number)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Action<string, int, int>(SetProgress), path, count, number);
                return;
            }
            toolStripProgressBar1.Maximum = Math.Max(count, 1);
            // Value is clamped because the progress bar throws when Value exceeds Maximum; for
            // example, count 10 with number 12 shows 10.
            toolStripProgressBar1.Value = Math.Min(number, toolStripProgressBar1.Maximum);
            if (!string.IsNullOrEmpty(path))
            {
                toolStripStatusLabel1.Text = JSDefines.IDS_OUTPUT_FILE_PREFIX + path;
            }
        }

        /// <summary>
        /// ステータスバーの進捗を終了する (どのスレッドからでも呼べる)
        /// </summary>
        internal void EndProgress()
        {
            if (InvokeRequired)
            {
                BeginInvoke(new MethodInvoker(EndProgress));
                return;
            }
            toolStripProgressBar1.Value = 0;
            m_frmExplorer.EnableControls(true);
        }

        /// <summary>
        /// ステータスバーの文字列
        /// </summary>
        internal string StatusText
        {
            get { return toolStripStatusLabel1.Text; }
            set { toolStripStatusLabel1.Text = value; }
        }

        /// <summary>
        /// ファイルを開く: .class はデコンパイル、.jar/.zip はエクスプローラに展開、それ以外はテキスト
        /// </summary>
        internal void OpenFiles(string[] paths)
        {
            List<string> classes = new List<string>();
            foreach (string path in paths)
            {
                // The comparisons use the lower-cased extension, so case differences in the file
                // name do not matter.
                string ext = Path.GetExtension(path).ToLower();
                if (ext == JSDefines.EXT_NAME_CLASS)
                {
                    m_frmExplorer.AddFile(path);
                    classes.Add(path);
                }
                else if (ext == JSDefines.EXT_NAME_JAR || ext == JSDefines.EXT_NAME_ZIP)
                {
                    m_frmExplorer.Extention(path);
                }
                else
                {
                    ShowDocument(new JSDocumentForm(path, File.ReadAllText(path, Encoding.Default), true), 0);
                }
            }
            if (classes.Count > 0)
            {
                DecompileFiles(classes.ToArray(), 0);
            }
        }

        /// <summary>
        /// パス (クラスファイル、"圧縮ファイル/エントリ"、テキスト) をドキュメントで開き、行 (1～) に移動する。
        /// クラスファイルはデコンパイルが終わってから開く。
        /// </summary>
        internal void OpenDocument(string path, int line)
        {
            string pathOfZip = GetZipPath(path);
            string ext = Path.GetExtension(path).ToLower();
            // A class file's document is named with the .java extension, so "C:\a\Foo.class"
            // matches an open "C:\a\Foo.java"; a match is only shown and moved to the line, not
            // opened again.
            string name = (ext == JSDefines.EXT_NAME_CLASS) ? Path.ChangeExtension(path, JSDefines.EXT_NAME_JAVA) : path;
            foreach (JSDocumentForm doc in GetDocuments())
            {
                if (doc.FileName == name)
                {
                    ShowDocument(doc, line);
                    return;
                }
            }
            if (pathOfZip != null)
            {
                // The entry name is the part after the archive path and its slash:
                // "C:\x\lib.jar/com/a/B.class" gives "C:\x\lib.jar" and "com/a/B.class". No node
                // is passed, so a password entered here is not kept in the explorer.
                ExtractZip(null, pathOfZip, path.Substring(pathOfZip.Length + 1), null, line);
            }
            else if (ext == JSDefines.EXT_NAME_CLASS)
            {
                DecompileFiles(new string[] { path }, line);
            }
            else
            {
                ShowDocument(new JSDocumentForm(path, File.ReadAllText(path, Encoding.Default), true), line);
            }
        }

        /// <summary>
        /// ドキュメントを表示して、行 (1～) に移動する
        /// </summary>
        internal void ShowDocument(JSDocumentForm doc, int line)
        {
            // Handlers are attached only while the document is not yet in a panel, so showing an
            // open document again does not subscribe them twice.
            if (doc.DockPanel == null)
            {
                doc.PageAllClose += new JSDocumentForm.PageAllCloseEventHandler(document_PageAllClose);
                doc.PageAllCloseWithoutThis += new JSDocumentForm.PageAllCloseWithoutThisEventHandler(document_PageAllCloseWithoutThis);
            }
            doc.Show(dockPanel, DockState.Document);
            if (line > 0)
            {
                string text = doc.EditCtrl.Text;
                int offset = 0;
                for (int i = 1; i < line && offset >= 0; i++)
                {
                    offset = text.IndexOf('\n', offset);
                    offset = (offset < 0) ? -1 : offset + 1;
                }
                if (offset >= 0)
                {
                    doc.EditCtrl.ActiveTextAreaControl.Caret.Position = doc.EditCtrl.Document.OffsetToPosition(offset);
                    // ScrollTo takes a zero-based line, hence line - 1.
                    doc.EditCtrl.ActiveTextAreaControl.ScrollTo(line - 1, 0);
                }
            }
            doc.EditCtrl.Focus();
        }

        /// <summary>
        /// クラスファイルをデコンパイルし、終わったらドキュメントで開く
        /// </summary>
        internal bool DecompileFiles(string[] paths, int line)
        {
            if (m_decompiler.Active)
            {
                return false;
            }
            m_job = Jobs.Decompile;
            m_lineOfJump = line;
            return m_decompiler.ThdDecompileFiles(paths) == 0;
        }

        /// <summary>
        /// 圧縮ファイル内のファイルを開く (クラスファイルはデコンパイル後)。node はパスワードを覚えるエクスプローラのノード (null 可)
        /// </summary>
        internal void ExtractZip(TreeNode node, string pathOfZip, string nameOfFile, string password, int line)
        {
            if (Path.GetExtension(nameOfFile).ToLower() == JSDefines.EXT_NAME_CLASS)
            {
                if (m_decompiler.Active)
                {
                    return;
                }
                m_job = Jobs.ExtractZip;
                m_lineOfJump = line;
                m_decompiler.Tag = node;
                m_decompiler.ThdExtractZip(pathOfZip, nameOfFile, password);
                return;
            }
            SimpleZip zip = new SimpleZip();
            zip.OwnerForm = this;
            string pw = password;
            // pw is passed by ref; when ExtractZip returns a different value and a node was given,
            // the explorer saves it on that node.
            if (zip.ExtractZip(pathOfZip, nameOfFile, ref pw))
            {
                if (node != null && pw != password)
                {
                    m_frmExplorer.SetPassword(node, pw);
                }
                ShowDocument(new JSDocumentForm(pathOfZip + JSDefines.IDS_SLASH + nameOfFile, zip.Text, false), line);
            }
            else if (!string.IsNullOrEmpty(zip.Error))
            {
                MessageBox.Show(this, zip.Error, JSDefines.CAPTION_ERROR);
            }
            // Free runs after both success and failure.
            zip.Free();
        }

        /// <summary>
        /// 圧縮ファイルを dirOfDst に解凍し、クラスファイルは .java も書く
        /// </summary>
        internal bool ExtractZipAll(TreeNode node, string pathOfZip, string password, string dirOfDst)
        {
            if (m_decompiler.Active)
            {
                return false;
            }
            m_job = Jobs.ExtractZipAll;
            m_decompiler.Tag = node;
            // Files are written to a folder named after the archive without its extension, inside
            // dirOfDst: "lib.jar" into "D:\out" goes to "D:\out\lib". True means only that the job
            // started.
            m_decompiler.ThdExtractZipAll(Path.Combine(dirOfDst, Path.GetFileNameWithoutExtension(pathOfZip)), pathOfZip, password);
            return true;
        }
        #endregion

        // "圧縮ファイル/エントリ" の圧縮ファイルのパス (そうでなければ null)
        private static string GetZipPath(string path)
        {
            // Each prefix that ends before a '/' is tested, from shortest to longest, for a .jar
            // or .zip extension and an existing file. For "C:\x\lib.jar/com/B.class" the first
            // prefix is "C:\x\lib.jar", which is returned. A path with no '/' after its first
            // character returns null.
            for (int i = path.IndexOf('/', 1); i > 0; i = path.IndexOf('/', i + 1))
            {
                string ext = Path.GetExtension(path.Substring(0, i)).ToLower();
                if ((ext == JSDefines.EXT_NAME_JAR || ext == JSDefines.EXT_NAME_ZIP) && File.Exists(path.Substring(0, i)))
                {
                    return path.Substring(0, i);
                }
            }
            return null;
        }

        private void JSMainForm_Load(object sender, EventArgs e)
        {
            // Settings load first, so an explorer already docked by the saved layout is not shown
            // a second time.
            LoadSettings();
            // 設定でドッキングされていなければ右に表示する
            if (m_frmExplorer.DockPanel == null)
            {
                m_frmExplorer.Show(dockPanel);
            }
            // Mono は自動非表示のストリップ (DockPanel 全体) を Region で切り抜かないので、
            // 背面に回さないとその下のツールウィンドウが隠れる
            foreach (Control c in dockPanel.Controls)
            {
                if (c is AutoHideStripBase)
                {
                    c.SendToBack();
                }
            }
        }

        private void JSMainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Settings are saved before documents close, so they are written even when closing is
            // then cancelled.
            SaveSettings();
            // ドキュメントを閉じる (保存の確認でキャンセルされたら終了しない)
            foreach (JSDocumentForm doc in GetDocuments())
            {
                doc.Close();
                // A document that is not disposed after Close stayed open; exit is cancelled and
                // the remaining documents are not asked to close.
                if (!doc.IsDisposed)
                {
                    e.Cancel = true;
                    return;
                }
            }
            if (m_decompiler.Active)
            {
                // The worker is killed only after every document has closed.
                m_decompiler.ForceKill();
            }
        }

        #region デコンパイラのイベント (作業スレッド)
        /// <summary>
        /// These handlers run on the worker thread; BeginProgress and SetProgress move their work
        /// to the UI thread themselves.
        /// </summary>
        private void decompiler_BeginProcess(object sender, int count)
        {
            BeginProgress(count);
        }

        private void decompiler_ProcessCallback(object sender, string path, int count, int number)
        {
            SetProgress(path, count, number);
        }

        private void decompiler_EndProcess(object sender)
        {
            BeginInvoke(new MethodInvoker(endDecompile));
        }

        // デコンパイル終了 (UIスレッド)
        private void endDecompile()
        {
            EndProgress();
            TreeNode node = m_decompiler.Tag as TreeNode;
            if (m_job != Jobs.Decompile && node != null && m_decompiler.UpdatedPassword)
            {
                m_frmExplorer.SetPassword(node, m_decompiler.Password);
            }
            // Extract-all writes files only and opens no documents.
            if (m_job == Jobs.ExtractZipAll)
            {
                return;
            }
            StringBuilder errors = new StringBuilder();
            string[] paths = m_decompiler.FileNames;
            // FileNames, ProgramTexts and ErrorTexts are indexed in parallel; one file can yield
            // both text and an error, and every opened document jumps to the same m_lineOfJump.
            for (int i = 0; i < paths.Length; i++)
            {
                if (!string.IsNullOrEmpty(m_decompiler.ProgramTexts[i]))
                {
                    ShowDocument(new JSDocumentForm(Path.ChangeExtension(paths[i], JSDefines.EXT_NAME_JAVA), m_decompiler.ProgramTexts[i], false), m_lineOfJump);
                }
                if (!string.IsNullOrEmpty(m_decompiler.ErrorTexts[i]))
                {
                    errors.Append(m_decompiler.ErrorTexts[i]);
                }
            }
            if (errors.Length > 0)
            {
                MessageBox.Show(this, errors.ToString(), JSDefines.CAPTION_ERROR);
            }
        }
        #endregion

        #region エクスプローラのイベント
        private void explorer_FileOpen(object sender, string path)
        {
            DecompileFiles(new string[] { path }, 0);
        }

        private void explorer_FileDelete(object sender, string path, ref bool cancel)
        {
            // 処理中は削除しない
            cancel = m_decompiler.Active;
        }

        private void explorer_ZipExtract(object sender, string path, string nameOfFile, string password)
        {
            ExtractZip(sender as TreeNode, path, nameOfFile, password, 0);
        }

        private void explorer_ZipExtractAll(object sender, string path, string password)
        {
            FolderBrowserDialog dlg = new FolderBrowserDialog();
            // The folder dialog starts in the archive's own folder.
            dlg.SelectedPath = Path.GetDirectoryName(path);
            if (dlg.ShowDialog(this) == DialogResult.OK)
            {
                ExtractZipAll(sender as TreeNode, path, password, dlg.SelectedPath);
            }
            dlg.Dispose();
        }
        #endregion

        #region ドキュメントのイベント
        private void document_PageAllClose(object sender)
        {
            foreach (JSDocumentForm doc in GetDocuments())
            {
                doc.Close();
            }
        }

        private void document_PageAllCloseWithoutThis(object sender, IDockContent dockPane)
        {
            foreach (JSDocumentForm doc in GetDocuments())
            {
                // Compared by reference, so only the document that raised the event stays open.
                if (doc != dockPane)
                {
                    doc.Close();
                }
            }
        }
        #endregion

        #region メニュー
        private void menuItemNew_Click(object sender, EventArgs e)
        {
            JSDocumentForm doc = new JSDocumentForm();
            doc.Text = JSDefines.NAME_NEW_DOCUMENT;
            ShowDocument(doc, 0);
        }

        private void menuItemOpen_Click(object sender, EventArgs e)
        {
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Title = JSDefines.TITLE_FILEDLG_OPEN;
            dlg.Filter = JSDefines.FILTER_FILEDLG_CLASS;
            // All selected files go through OpenFiles, which sorts them by extension.
            dlg.Multiselect = true;
            if (dlg.ShowDialog(this) == DialogResult.OK)
            {
                OpenFiles(dlg.FileNames);
            }
            dlg.Dispose();
        }

        private void menuItemSave_Click(object sender, EventArgs e)
        {
            // This and the other file and edit handlers act only on the active document and do
            // nothing when there is none.
            if (ActiveDocument != null)
            {
                ActiveDocument.DoSave();
            }
        }

        private void menuItemSaveAs_Click(object sender, EventArgs e)
        {
            if (ActiveDocument != null)
            {
                ActiveDocument.DoSaveAsFile();
            }
        }

        private void menuItemClose_Click(object sender, EventArgs e)
        {
            if (ActiveDocument != null)
            {
                ActiveDocument.Close();
            }
        }

        private void menuItemExit_Click(object sender, EventArgs e)
        {
            // Close raises FormClosing, which saves settings and may cancel the exit.
            this.Close();
        }

        private void menuItemUndo_Click(object sender, EventArgs e)
        {
            if (ActiveDocument != null)
            {
                ActiveDocument.EditUndo();
            }
        }

        private void menuItemRedo_Click(object sender, EventArgs e)
        {
            if (ActiveDocument != null)
            {
                ActiveDocument.EditRedo();
            }
        }

        private void menuItemCut_Click(object sender, EventArgs e)
        {
            if (ActiveDocument != null)
            {
                ActiveDocument.EditCut();
            }
        }

        private void menuItemCopy_Click(object sender, EventArgs e)
        {
            if (ActiveDocument != null)
            {
                ActiveDocument.EditCopy();
            }
        }

        private void menuItemPaste_Click(object sender, EventArgs e)
        {
            if (ActiveDocument != null)
            {
                ActiveDocument.EditPaste();
            }
        }

        private void menuItemDelete_Click(object sender, EventArgs e)
        {
            if (ActiveDocument != null)
            {
                ActiveDocument.EditDelete();
            }
        }

        private void menuItemClassExplorer_Click(object sender, EventArgs e)
        {
            // Shows the explorer again in the panel, for example after it was closed.
            m_frmExplorer.Show(dockPanel);
        }
        #endregion
    }
}
