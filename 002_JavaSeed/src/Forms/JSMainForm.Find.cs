/*
 * Connects the find-and-replace dialog and the find-result window to the main form. Each is built
 * on first use by its property, which also hooks its events. Find-all and folder/ZIP results go to
 * the result window, and progress events go to the status-bar progress helpers. Opening a result
 * either shows the document that was searched again or opens the file by path. The dialog follows
 * the active document's editor through ActiveDocumentChanged and again before Find Next.
 */
using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;

using JavaSeed.Util;

namespace JavaSeed.Forms
{
    partial class JSMainForm
    {
        // 検索・置換ダイアログ (1つをメインフォームが所有する)
        private JSFindAndReplaceForm m_frmFind;
        // 検索結果ウィンドウ
        private JSFindResultDockForm m_frmFindResult;

        /// <summary>
        /// 検索・置換ダイアログ (最初に使うときに作る)
        /// </summary>
        internal JSFindAndReplaceForm FindAndReplaceForm
        {
            get
            {
                // The dialog is created once and reused. ActiveDocumentChanged is subscribed only
                // here, so dockPanel_ActiveDocumentChanged never runs while m_frmFind is null.
                if (m_frmFind == null)
                {
                    m_frmFind = new JSFindAndReplaceForm();
                    // Owner makes the dialog belong to the main form, so it stays in front of it
                    // and is minimized and closed with it.
                    m_frmFind.Owner = this;
                    m_frmFind.DecompilerOption = m_decompiler.Option;
                    m_frmFind.FindAllAdded += new JSFindAndReplaceForm.FindAllAddedEventHandler(findForm_FindAllAdded);
                    m_frmFind.FindFolderTextAdded += new JSFindAndReplaceForm.FindFolderTextAddedEventHandler(findForm_FindFolderTextAdded);
                    // 以下は検索スレッドから呼ばれる
                    m_frmFind.BeginProcess += new JSFindAndReplaceForm.BeginProcessEventHandler(findForm_BeginProcess);
                    m_frmFind.ProcessCallback += new JSFindAndReplaceForm.CallbackProcessEventHandler(findForm_ProcessCallback);
                    m_frmFind.EndProcess += new JSFindAndReplaceForm.EndProcessEventHandler(findForm_EndProcess);
                    // 検索・置換はアクティブなドキュメントに対して行う
                    dockPanel.ActiveDocumentChanged += new EventHandler(dockPanel_ActiveDocumentChanged);
                }
                return m_frmFind;
            }
        }

        /// <summary>
        /// 検索結果ウィンドウ (最初に使うときに作る)
        /// </summary>
        internal JSFindResultDockForm FindResult
        {
            get
            {
                // Created once; the window hides on close instead of being disposed, so each Show
                // reuses the same instance and its ResultOpen handler.
                if (m_frmFindResult == null)
                {
                    m_frmFindResult = new JSFindResultDockForm();
                    m_frmFindResult.ResultOpen += new JSFindResultDockForm.ResultOpenEventHandler(findResult_ResultOpen);
                }
                return m_frmFindResult;
            }
        }

        private void dockPanel_ActiveDocumentChanged(object sender, EventArgs e)
        {
            // With no active document the dialog gets a null editor.
            m_frmFind.Editor = (ActiveDocument != null) ? ActiveDocument.EditCtrl : null;
        }

        // 検索・置換ダイアログを表示する (検索・置換はドキュメントが必要)
        private void showFindForm(JSFindAndReplaceForm.Mode mode, bool needDocument)
        {
            JSDocumentForm doc = ActiveDocument;
            // Find and Replace do nothing without a document; folder and ZIP search pass false and
            // open with a null editor.
            if (doc == null && needDocument)
            {
                return;
            }
            FindAndReplaceForm.Show(doc != null ? doc.EditCtrl : null, mode);
        }

        // 編集 > 検索
        private void menuItemFind_Click(object sender, EventArgs e)
        {
            showFindForm(JSFindAndReplaceForm.Mode.ModeFind, true);
        }

        // 編集 > 置換
        private void menuItemReplace_Click(object sender, EventArgs e)
        {
            showFindForm(JSFindAndReplaceForm.Mode.ModeReplace, true);
        }

        // 編集 > 次を検索
        private void menuItemFindNext_Click(object sender, EventArgs e)
        {
            JSDocumentForm doc = ActiveDocument;
            if (doc == null)
            {
                return;
            }
            // まだ検索文字列がなければダイアログを開く
            if (string.IsNullOrEmpty(FindAndReplaceForm.FindText))
            {
                showFindForm(JSFindAndReplaceForm.Mode.ModeFind, true);
                return;
            }
            // Points the dialog at the active document's editor, then repeats the last search.
            FindAndReplaceForm.Editor = doc.EditCtrl;
            FindAndReplaceForm.FindNext(true);
        }

        // 編集 > フォルダ内検索
        private void menuItemFolderFind_Click(object sender, EventArgs e)
        {
            showFindForm(JSFindAndReplaceForm.Mode.ModeFolderFind, false);
        }

        // 編集 > 圧縮ファイル内検索
        private void menuItemZipFind_Click(object sender, EventArgs e)
        {
            showFindForm(JSFindAndReplaceForm.Mode.ModeZipFind, false);
        }

        // すべて検索の結果 (sender は検索したエディタ)
        private void findForm_FindAllAdded(object sender, ArrayList arrayText)
        {
            // エディタのファイル名は保存先なので、ドキュメントの名前を場所にする
            foreach (JSDocumentForm doc in GetDocuments())
            {
                if (doc.EditCtrl == sender)
                {
                    foreach (SimpleGrepInfo info in arrayText)
                    {
                        info.FileName = doc.FileName;
                    }
                }
            }
            // The editor is passed as the source, so findResult_ResultOpen can bring that document
            // back instead of opening its file by path.
            FindResult.SetResult(sender, FindAndReplaceForm.FindText, arrayText);
            FindResult.Show(dockPanel);
        }

        // フォルダ内・圧縮ファイル内検索の結果 (UIスレッド)
        private void findForm_FindFolderTextAdded(object sender, ArrayList arrayText)
        {
            // A null source makes findResult_ResultOpen open each result by its path.
            FindResult.SetResult(null, FindAndReplaceForm.FindText, arrayText);
            FindResult.Show(dockPanel);
        }

        private void findForm_BeginProcess(object sender, int count)
        {
            // These three handlers pass the dialog's begin, step and end progress on to the main
            // form's progress helpers.
            BeginProgress(count);
        }

        private void findForm_ProcessCallback(object sender, string path, int count, int number)
        {
            SetProgress(path, count, number);
        }

        private void findForm_EndProcess(object sender)
        {
            EndProgress();
        }

        // 検索結果をダブルクリックしたときに、そのファイルのその行を開く
        private void findResult_ResultOpen(object sender, object source, string path, int line)
        {
            // すべて検索の結果は、検索したドキュメントを表示する
            foreach (JSDocumentForm doc in GetDocuments())
            {
                // A find-all hit goes back to the open document it came from, at the hit's line.
                if (source != null && doc.EditCtrl == source)
                {
                    ShowDocument(doc, line);
                    return;
                }
            }
            // Otherwise the path must be an existing file or something GetZipPath resolves, and
            // other results are ignored. This is also the fallback when the searched document has
            // since been closed.
            if (!string.IsNullOrEmpty(path) && (File.Exists(path) || GetZipPath(path) != null))
            {
                OpenDocument(path, line);
            }
        }
    }
}
