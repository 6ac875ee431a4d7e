/*
 * Dockable editor tab that wraps a syntax-highlighting TextEditorControl and handles one
 * document's editing, saving and close confirmation. The modified state is kept only as a trailing
 * "*" on the form's title: DocumentChanged adds it, and a successful save removes it. When the
 * form closes, Closing calls CheckClose, which may run DoSave or DoSaveAsFile. A Cancel result
 * from either keeps the tab open. The tab menu's close-all items do not close anything here; they
 * only raise PageAllClose or PageAllCloseWithoutThis for the host window to act on.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;
using ICSharpCode.TextEditor;
using ICSharpCode.TextEditor.Actions;
using ICSharpCode.TextEditor.Document;
using ICSharpCode.TextEditor.Gui.CompletionWindow;

namespace JavaSeed.Forms
{
    /// <summary>
    /// ドキュメントフォーム
    /// </summary>
    internal partial class JSDocumentForm : DockContent
    {
        /// <summary>
        /// Full path remembered for this document, written through the FileName property. It stays
        /// empty for a new untitled document and is kept apart from the editor control's own
        /// FileName.
        /// </summary>
        private string m_nameOfFile = string.Empty;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public JSDocumentForm()
        {
            // InitializeComponent must run first because InitDocument and InitContextMenu both use
            // richTextBox. An empty extension is passed because there is no file yet to choose a
            // highlighter by.
            InitializeComponent();

            // 初期化
            InitDocument(string.Empty);
            InitContextMenu();
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="path"></param>
        /// <param name="text"></param>
        /// <param name="overwrite"></param>
        public JSDocumentForm(string path, string text, bool overwrite)
        {
            // Assigning the text below fires DocumentChanged, which InitDocument has already
            // hooked, so the title becomes e.g. "Main.java*". The final SetModifiedFlag(false)
            // strips that "*" so a freshly opened file shows as unmodified.
            InitializeComponent();
            // The extension is lowercased before the highlighter lookup, e.g. "Main.JAVA" gives
            // ".java".
            InitDocument(Path.GetExtension(path).ToLower());
            InitContextMenu();

            // ファイル名を覚えておく
            this.FileName = path;

            // ドキュメントフォームのタイトルに入れる
            this.Text = Path.GetFileName(path);

            // 引数で受け取ったテキストをドキュメントエリアに入れる
            this.richTextBox.Text = text;

            // 現在のファイルに上書きするフラグ
            if (overwrite)
            {
                // Only with overwrite does the editor get the path, so DoSave can write straight
                // back to it. Otherwise the editor's FileName stays empty and the first save goes
                // through the Save As dialog.
                this.richTextBox.FileName = path;
            }

            // 一旦falseにして更新していない状態にしておく
            this.SetModifiedFlag(this.richTextBox, false);
        }

        /// <summary>
        /// ファイル名を設定する
        /// </summary>
        public string FileName
        {
            get
            {
                return m_nameOfFile;
            }
            set
            {
                m_nameOfFile = value;
                // Copying the path into ToolTipText makes the tab's tooltip show the full path
                // while the title shows only the file name.
                this.ToolTipText = value;
            }
        }

        /// <summary>
        /// 編集に使用するエディタコントロール
        /// </summary>
        public TextEditorControl EditCtrl
        {
            get
            {
                // Edits made through this control still raise DocumentChanged, so they also set
                // the "*" marker.
                return this.richTextBox;
            }
        }

        /// <summary>
        /// 初期化ルーチン
        /// </summary>
        /// <param name="ext">拡張子</param>
        private void InitDocument(string ext)
        {
            //Document Event
            richTextBox.Document.DocumentChanged += new DocumentEventHandler(Document_DocumentChanged);

            //Document 更新情報
            SetModifiedFlag(richTextBox, false);

            //Syntax Highlight
            try
            {
                // The highlighter is looked up by extension. Any exception is swallowed, leaving
                // the document's existing highlighting strategy in place.
                richTextBox.Document.HighlightingStrategy = HighlightingManager.Manager.FindHighlighterForFile(ext);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// 編集機能：切り取り
        /// </summary>
        /// <returns></returns>
        public bool EditCut()
        {
            // Each of the edit methods returns true whatever the action did, so callers cannot use
            // the result to detect a failure.
            DoEditAction(this.richTextBox, new Cut());
            return true;
        }

        /// <summary>
        /// 編集機能：コピー
        /// </summary>
        /// <returns></returns>
        public bool EditCopy()
        {
            DoEditAction(this.richTextBox, new Copy());
            return true;
        }

        /// <summary>
        /// 編集機能：貼り付け
        /// </summary>
        /// <returns></returns>
		public bool EditPaste()
        {
            DoEditAction(this.richTextBox, new Paste());
            return true;
        }

        /// <summary>
        /// 編集機能：削除
        /// </summary>
        /// <returns></returns>
		public bool EditDelete()
        {
            DoEditAction(this.richTextBox, new Delete());
            return true;
        }

        /// <summary>
        /// Undo
        /// </summary>
        /// <returns></returns>
        public bool EditUndo()
        {
            // Undo and Redo call the control directly and do not go through DoEditAction's lock
            // and update bracket.
            this.richTextBox.Undo();
            return true;
        }

        /// <summary>
        /// Redo
        /// </summary>
        /// <returns></returns>
        public bool EditRedo()
        {
            this.richTextBox.Redo();
            return true;
        }

        /// <summary>
        /// アクションを実行する
        /// </summary>
        /// <param name="editor">対象となるエディタ</param>
        /// <param name="action">アクション</param>
        public void DoEditAction(TextEditorControl editor, IEditAction action)
        {
            // A null editor or a null action makes the call do nothing.
            if (editor != null && action != null)
            {
                //edit
                TextArea textArea = editor.ActiveTextAreaControl.TextArea;
                // BeginUpdate holds back repainting during the action. EndUpdate sits in the
                // finally block so painting resumes even if the action throws.
                editor.BeginUpdate();
                try
                {
                    // Locking the Document object serialises the action with any other code that
                    // locks the same document.
                    lock (editor.Document)
                    {
                        action.Execute(textArea);
                        // The selection is cleared afterwards only when something is selected, the
                        // area auto-clears selections, and the editor is in normal rather than
                        // block selection mode.
                        if (textArea.SelectionManager.HasSomethingSelected && textArea.AutoClearSelection &&
                          textArea.Document.TextEditorProperties.DocumentSelectionMode == DocumentSelectionMode.Normal)
                        {
                            textArea.SelectionManager.ClearSelection();
                        }
                    }
                }
                finally
                {
                    editor.EndUpdate();
                    // The caret is refreshed after EndUpdate so its position matches the changed
                    // text.
                    textArea.Caret.UpdateCaretPosition();
                }
            }
        }

        /// <summary>
        /// 表示する際の名前
        /// </summary>
        public string DockName
        {
            get
            {
                // When the title carries the "*" marker, its last character is dropped. For
                // example, "Main.java*" gives "Main.java".
                if (IsModified(richTextBox))
                {
                    return this.Text.Substring(0, this.Text.Length - 1);
                }
                else
                {
                    return this.Text;
                }
            }
        }

        /// <summary>
        /// タブページコンテキストメニューの処理
        /// </summary>
        private void InitContextMenu()
        {
            // Resources embedded for this form type, used only to look up the menu icons.
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(JSDocumentForm));

            // アイテム作成未生成用配列
            ToolStripItem[] items = new ToolStripItem[]{
	        		new ToolStripMenuItem(JSDefines.IDS_CONTEXT_MENU_CUT),
	        		new ToolStripMenuItem(JSDefines.IDS_CONTEXT_MENU_COPY),
	        		new ToolStripMenuItem(JSDefines.IDS_CONTEXT_MENU_PASTE),
	        		new ToolStripMenuItem(JSDefines.IDS_CONTEXT_MENU_DELETE)};
            // The icons are optional. If a resource is missing, the exception is swallowed and the
            // items are still added without images.
            try
            {
                items[0].Image = ((System.Drawing.Image)(resources.GetObject("CutHS")));
                items[1].Image = ((System.Drawing.Image)(resources.GetObject("CopyHS")));
                items[2].Image = ((System.Drawing.Image)(resources.GetObject("PasteHS")));
                items[3].Image = ((System.Drawing.Image)(resources.GetObject("DeleteHS")));
            }
            catch
            {
            }

            // The indexes must follow the order of the array above: cut, copy, paste, delete.
            items[0].Click += new System.EventHandler(this.JSDocumentForm_MenuItemEditCutClick);
            items[1].Click += new System.EventHandler(this.JSDocumentForm_MenuItemEditCopyClick);
            items[2].Click += new System.EventHandler(this.JSDocumentForm_MenuItemEditPasteClick);
            items[3].Click += new System.EventHandler(this.JSDocumentForm_MenuItemEditDeleteClick);

            //編集コントロールのコンテキストメニューの初期化
            richTextBox.ContextMenuStrip = new ContextMenuStrip();
            // A new menu replaces any earlier one, so each call builds the editor's right-click
            // menu from scratch.
            richTextBox.ContextMenuStrip.Items.AddRange(items);
        }

        /// <summary>
        /// エディタの機能を有効にする また Fontも変更する
        /// </summary>
        public void SetEditorOption(TextEditorOption src)
        {
           
            // Each display option is copied onto the control. ShowHighLight is not applied, and
            // the vertical ruler is always switched on whatever the options say.
            richTextBox.Font = src.Font;

            //--スペース表示
            richTextBox.ShowSpaces = src.ShowSpace;

            //--タブ表示
            richTextBox.ShowTabs = src.ShowTab;

            //--1Tabあたりのスペース数
            richTextBox.TabIndent = src.TabNumber;

            //--行番号表示
            richTextBox.ShowLineNumbers = src.ShowLineNumber;

            //--改行表示
            richTextBox.ShowEOLMarkers = src.ShowNewLine;

            //--水平ルーラ
            richTextBox.ShowHRuler = src.ShowHRuler;

            //--無効な行
            richTextBox.ShowInvalidLines = src.ShowInvalidLines;

            //--縦線
            richTextBox.ShowVRuler = true;
        }

        /// <summary>
        /// 切り取りルーチンを実行させる
        /// </summary>
        private void JSDocumentForm_MenuItemEditCutClick(object sender, EventArgs e)
        {
            this.EditCut();
        }

        /// <summary>
        /// コピールーチンを実行させる
        /// </summary>
        private void JSDocumentForm_MenuItemEditCopyClick(object sender, EventArgs e)
        {
            this.EditCopy();
        }

        /// <summary>
        /// 貼り付けルーチンを実行させる
        /// </summary>
        private void JSDocumentForm_MenuItemEditPasteClick(object sender, EventArgs e)
        {
            this.EditPaste();
        }

        /// <summary>
        /// 削除ルーチンを実行させる
        /// </summary>
        private void JSDocumentForm_MenuItemEditDeleteClick(object sender, EventArgs e)
        {
            this.EditDelete();
        }

        /// <summary>
        /// タブページが閉じられる時、ドキュメントが保存されているかを確認する
        /// </summary>
        private void JSDocumentForm2_Closing(object sender, CancelEventArgs e)
        {
            // Returning false from CheckClose cancels the close, which also keeps the tab open.
            e.Cancel = !CheckClose();
        }

        /// <summary>
        /// TabPageの保存メニュー処理
        /// </summary>
        private void ToolStripMenuItemTabPageSave_Click_1(object sender, EventArgs e)
        {
            // The DialogResult from DoSave is ignored here, since a failed save already showed its
            // own message.
            this.DoSave();
        }

        /// <summary>
        /// TabPageの閉じるメニュー処理
        /// </summary>
        private void ToolStripMenuItemTabPageClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// TabPageのこのウィンドウ以外を閉じるメニュー処理
        /// </summary>
        private void ToolStripMenuItemTabPageCloseOtherPage_Click_1(object sender, EventArgs e)
        {
            if (PageAllCloseWithoutThis != null)
            {
                // The form is passed both as sender and as the document to keep open.
                PageAllCloseWithoutThis(this, this);
            }
        }

        /// <summary>
        ///  TabPageのすべてのウィンドウを閉じるメニュー処理
        /// </summary>
        private void ToolStripMenuItemTabPageAllClose_Click_1(object sender, EventArgs e)
        {
            if (PageAllClose != null)
            {
                PageAllClose(this);
            }
        }

        //event
        //全開放のイベント
        public delegate void PageAllCloseEventHandler(object sender);
        /// <summary>
        /// Raised with this form as sender. Closing the pages is left entirely to subscribers.
        /// </summary>
        public event PageAllCloseEventHandler PageAllClose;
        //このドキュメント以外を閉じる
        public delegate void PageAllCloseWithoutThisEventHandler(object sender, IDockContent dockPane);
        public event PageAllCloseWithoutThisEventHandler PageAllCloseWithoutThis;

        /// <summary>
        /// 名前を付けて保存
        /// </summary>
        /// <returns></returns>
        public DialogResult DoSaveAsFile()
        {
            JSDocumentForm myDoc = this;
            SaveFileDialog dlg = new SaveFileDialog();

            //名前を付けて保存のダイアログウィンドウを表示
            dlg.Title = JSDefines.TITLE_FILEDLG_SAVE_AS;
            // With a known path, the dialog opens in that folder and suggests DockName, which is
            // the title without the "*" marker.
            if (myDoc.FileName != string.Empty)
            {
                dlg.InitialDirectory = System.IO.Path.GetDirectoryName(myDoc.FileName);
                dlg.FileName = this.DockName;
            }
            dlg.Filter = JSDefines.FILTER_FILEDLG_SAVE_AS;
            dlg.FilterIndex = 2; //テキストファイルを初期表示
            dlg.RestoreDirectory = true; //フォルダの状態を復元する

            DialogResult result;
            // Only OK goes on to write the file.
            result = dlg.ShowDialog();
            //OKボタンが押されたら、選択されたファイル名を表示
            if (result == DialogResult.OK)
            {
                myDoc.FileName = dlg.FileName;
                // The title is replaced before saving and keeps any "*", so a failed save still
                // shows the document as modified.
                myDoc.Text = Path.GetFileName(dlg.FileName) + (IsModified(richTextBox) ? "*" : string.Empty);

                //テキストエディタ等に保存
                try
                {
                    // The editor's contents are written to the path chosen in the dialog.
                    this.richTextBox.SaveFile(myDoc.FileName);
                    // Rebuilding the title from the file name drops the "*", so the following
                    // SetModifiedFlag(false) finds nothing to remove.
                    this.richTextBox.Parent.Text = Path.GetFileName(this.richTextBox.FileName);
                    this.SetModifiedFlag(richTextBox, false);

                    //ハイライトも変更
                    this.richTextBox.Document.HighlightingStrategy = HighlightingStrategyFactory.CreateHighlightingStrategyForFile(this.richTextBox.FileName);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, ex.GetType().Name);
                    // A failed write returns Cancel, so CheckClose keeps the tab open.
                    result = DialogResult.Cancel;
                }
            }
            else
            {
                // A cancelled dialog returns at once, leaving FileName and the title unchanged.
                return result;
            }

            dlg.Dispose();
            // The result is OK after a successful write, or Cancel after a failed one.
            return result;
        }

        /// <summary>
        /// 名前を付けて保存
        /// </summary>
        /// <param name="editor">エディタ</param>
		public bool SaveAsFile(TextEditorControl editor)
        {
            // No dialog is shown here: the editor is saved to its own FileName. The method returns
            // false, after showing the exception text, when the write fails.
            try
            {
                editor.SaveFile(editor.FileName);
                editor.Parent.Text = Path.GetFileName(editor.FileName);
                this.SetModifiedFlag(editor, false);

                editor.Document.HighlightingStrategy = HighlightingStrategyFactory.CreateHighlightingStrategyForFile(editor.FileName);
                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, ex.GetType().Name);
            }
            return false;
        }

        /// <summary>
        /// 保存処理
        /// </summary>
        public DialogResult DoSave()
        {
            // With no path on the editor, saving falls back to the Save As dialog and returns that
            // dialog's result.
            if (string.IsNullOrEmpty(richTextBox.FileName))
            {
                return DoSaveAsFile();
            }
            else
            {
                try
                {
                    this.richTextBox.SaveFile(this.richTextBox.FileName);
                    this.SetModifiedFlag(richTextBox, false);
                    return DialogResult.OK;
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, ex.GetType().Name);
                }
            }
            // Reached only after a failed write, so callers such as CheckClose keep the document
            // open.
            return DialogResult.Cancel;
        }

        /// <summary>
        /// クローズをチェックする処理
        /// </summary>
        public bool CheckClose()
        {
            //テキストエディタで更新があったら
            bool ret = true;
            // An unmodified document closes without any prompt.
            if (IsModified(richTextBox))
            {
                string message;
                // The prompt names the full path, or the title without "*" when the editor has no
                // path yet.
                if (string.IsNullOrEmpty(this.richTextBox.FileName))
                {
                    message = this.DockName + Environment.NewLine + JSDefines.MSG_COFIRM_FILE_SAVE;
                }
                else
                {
                    message = this.richTextBox.FileName + Environment.NewLine + JSDefines.MSG_COFIRM_FILE_SAVE;
                }
                DialogResult confirm = MessageBox.Show(message, JSDefines.CAPTION_CONFIRM, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                // Answering No leaves ret true, so the document closes and its edits are
                // discarded.
                switch (confirm)
                {
                    case DialogResult.Yes:
                        // This test uses the form's FileName, not the editor's. An empty value or
                        // one containing "/" forces the Save As dialog. Otherwise DoSave runs,
                        // which still falls back to Save As when the editor itself has no path.
                        if (string.IsNullOrEmpty(FileName) || FileName.Contains("/"))
                        {
                            if (this.DoSaveAsFile() == DialogResult.Cancel)
                            {
                                ret = false;
                            }
                        }
                        else
                        {
                            if (this.DoSave() == DialogResult.Cancel)
                            {
                                ret = false;
                            }
                        }
                        break;
                    case DialogResult.Cancel:
                        //アプリを閉じるのをキャンセル
                        ret = false;
                        break;
                }
            }
            return ret;
        }

        /// <summary>
        /// ドキュメント変更の取得、設定
        /// </summary>
        public bool Modified
        {
            get
            {
                return this.IsModified(this.richTextBox);
            }
            set
            {
                this.SetModifiedFlag(this.richTextBox, value);
            }
        }

        /// <summary>
        /// ドキュメント変更の取得
        /// </summary>
        /// <param name="editor"></param>
        /// <returns></returns>
        private bool IsModified(Control editor)
        {
            // The modified state lives only in the parent's title, which is this form, so the
            // editor must already have a parent.
            return editor.Parent.Text.EndsWith("*");
        }

        /// <summary>
        /// ドキュメント変更の設定
        /// </summary>
        /// <param name="editor"></param>
        /// <param name="flag"></param>
        private void SetModifiedFlag(Control editor, bool flag)
        {
            // Nothing changes when the state already matches, so repeated change events add only
            // one "*". For example, "Main.java" becomes "Main.java*" on the first edit and stays
            // that way after later edits.
            if (IsModified(editor) != flag)
            {
                Control parent = editor.Parent;
                if (IsModified(editor))
                {
                    //更新フラグ削除
                    parent.Text = parent.Text.Substring(0, parent.Text.Length - 1);
                }
                else
                {
                    //更新フラグ追加
                    parent.Text = parent.Text + '*';
                }
            }
        }

        /// <summary>
        /// TextAreaが更新された時
        /// </summary>
        private void Document_DocumentChanged(object sender, DocumentEventArgs e)
        {
            // Every document change, including assigning Text in code, marks the document as
            // modified.
            this.SetModifiedFlag(this.richTextBox, true);
        }
    }
}
