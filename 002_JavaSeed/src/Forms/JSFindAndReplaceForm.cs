/*
 * Provides a modeless dialog that finds and replaces text in a TextEditorControl, and that starts
 * background text searches over a folder or a ZIP file. The current Mode, set by Show or by the
 * tool strip buttons, decides which controls are visible and which path the button and Enter-key
 * handlers take. Searches in the editor go through FindNext: it combines the check box flags with
 * a caller's mask, runs SimpleGrep.FindNext over the editor text from an offset, and selects the
 * hit. FindAll and Replace All call it in a loop from offset 0. Folder and ZIP searches give
 * ReadFile to SimpleGrep or SimpleZip, get back a thread, and pass its begin, progress and end
 * notices on as this form's own events, with m_bKillThread able to stop the work. The combo box
 * histories keep up to 10 recent entries and, together with the check box states, are written to
 * XML by SaveAs and read back by LoadXml.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Threading;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections;

using ICSharpCode.TextEditor;
using ICSharpCode.TextEditor.Document;

using JavaSeed.Util;
using JavaSeed.Forms;
using JavaSeed.Decompiler;

namespace JavaSeed.Forms
{
	/// <summary>
	/// （新）検索・置換ダイアログフォームクラスです
	/// </summary>
	internal class JSFindAndReplaceForm : Form {
		/// <summary>処理モードを示す列挙型です</summary>
		public enum Mode {
			/// <summary>
			/// ModeUnknown is the starting value of m_mode; with it, the switches in the button and
			/// key handlers match no case and do nothing.
			/// </summary>
			ModeUnknown = 0
			,ModeFind = 1
			,ModeReplace = 2
			,ModeFolderFind = 3
			,ModeZipFind = 4
		}

		#region メンバ変数
		//参照用エディタ
		private TextEditorControl	m_editor         = null;
		//処理モード
		private JSFindAndReplaceForm.Mode m_mode         = JSFindAndReplaceForm.Mode.ModeUnknown;
		/// <summary>
		/// Committed search text, copied from comboBoxFind by addFindText; FindNext searches for
		/// this field and not the live combo text, so it must be refreshed before each search.
		/// </summary>
		private string m_textFindString    = String.Empty;
		private string m_textReplaceString = String.Empty;
		/// <summary>
		/// Committed folder and ZIP paths, copied from their combo boxes by addFindFolderText and
		/// addFindZipText; FindFolder and FindZip test and use these fields.
		/// </summary>
		private string m_textFindFolderString = String.Empty;
		private string m_textFindZipString    = String.Empty;
		//処理スレッド
		private Thread m_thread = null;
		/// <summary>
		/// Polled by eventCallbackProcess to ask the grep to stop; it is only changed through the
		/// Kill property.
		/// </summary>
		private bool m_bKillThread = false;
		/// <summary>
		/// True from eventBeginProcess until eventEndProcess or ForceKill; exposed read-only as
		/// Active.
		/// </summary>
		private bool m_bActivateThread = false;
		//検索時のデコンパイルオプション
		private JavaDecompilerOption m_option = null;
		#endregion
		#region イベント
		public delegate void FindTextAddedEventHandler    (object sender, string text);
		public delegate void FindFolderTextAddedEventHandler(object sender, ArrayList arrayText);
		public delegate void FindZipAddedEventHandler     (object sender, string pathOfZip);
		public delegate void FindAllAddedEventHandler     (object sender, ArrayList arrayText);
		public delegate void BeginProcessEventHandler     (object sender, int count);
		public delegate void EndProcessEventHandler       (object sender);
		/// <summary>
		/// eventCallbackProcess fills path, count and number from the grep's filename, max and
		/// count, in that order.
		/// </summary>
		public delegate void CallbackProcessEventHandler  (object sender, string path, int count, int number);
		/// <summary>検索文字列が追加されたときのイベントハンドラです</summary>
		public event FindTextAddedEventHandler     FindTextAdded;
		/// <summary>フォルダ内検索フォルダ文字列が追加されたときのイベントハンドラです</summary>
		public event FindFolderTextAddedEventHandler FindFolderTextAdded;
		/// <summary>ZIP内検索ZIP文字列が追加されたときのイベントハンドラです</summary>
		public event FindZipAddedEventHandler      FindZipTextAdded;
		/// <summary>すべて検索文字列が追加されたときのイベントハンドラです</summary>
		public event FindAllAddedEventHandler      FindAllAdded;
		/// <summary>処理スレッドが処理を開始したときのイベントハンドラです</summary>
		public event BeginProcessEventHandler      BeginProcess;
		/// <summary>処理スレッドが処理を終了したときのイベントハンドラです</summary>
		public event EndProcessEventHandler        EndProcess;
		/// <summary>処理スレッドが処理をコールバックするときのイベントハンドラです</summary>
		public event CallbackProcessEventHandler   ProcessCallback;
		#endregion

		/// <summary>
		/// コンストラクタです。
		/// </summary>
		public JSFindAndReplaceForm() {
			// Closing is routed through FindAndReplaceForm2_FormClosing, which turns most closes
			// into a hide.
			InitializeComponent();

			// Forms.FormClosing Event (FormClosingEventArgs)
			this.FormClosing += new FormClosingEventHandler(this.FindAndReplaceForm2_FormClosing);
		}

		/// <summary>
		/// エディタのプロパティです。
		/// </summary>
		public TextEditorControl Editor {
			get {return m_editor;}
			set {
				m_editor = value;
			}
		}

		/// <summary>
		/// 検索時のデコンパイルオプションのプロパティです。
		/// </summary>
		public JavaDecompilerOption DecompilerOption {
			get {return m_option;}
			set {m_option = value;}
		}

		/// <summary>
		/// 検索文字列のプロパティです。
		/// </summary>
		public string FindText {
			get {return m_textFindString;}
			set {
				// Besides storing the value, the setter moves it to the top of the search history
				// and raises FindTextAdded; it does not change the text shown in comboBoxFind.
				m_textFindString = (string)value;
				AddFindText(m_textFindString);
			}
		}

		/// <summary>
		/// 検索文字列のプロパティです。
		/// </summary>
		public string[] FindTexts {
			// Returns the history most recent first, as AddFindText keeps it; an empty history
			// gives null, not an empty array.
			get {
				if (comboBoxFind.Items.Count > 0) {
					string[] strFindArray = new string[comboBoxFind.Items.Count];
					for(int nIndex = 0; nIndex < comboBoxFind.Items.Count; nIndex++) {
						strFindArray[nIndex] = comboBoxFind.Items[nIndex].ToString();
					}
					return strFindArray;
				}
				return null;
			}
		}

		//フォルダ内検索プロパティです。
		public string FindFolderText {
			get {return m_textFindFolderString;}
			set {
				// Writes the combo box first and then commits it, so the getter returns the new
				// path only after addFindFolderText has copied it back.
				comboBoxFolder.Text = (string)value;
				addFindFolderText();
			}
		}

		//ZIP内検索プロパティです。
		public string FindZipText {
			get {return m_textFindZipString;}
			set {
				// Same pattern as FindFolderText: set the combo text, then commit it to
				// m_textFindZipString and the history.
				comboBoxZip.Text = (string)value;
				addFindZipText();
			}
		}

		/// <summary>
		/// フォームがクローズされるときに呼び出されます。
		/// </summary>
		private void FindAndReplaceForm2_FormClosing(object sender, FormClosingEventArgs e) {
			// Any close not caused by the owner closing is cancelled and the form is hidden, so
			// the same instance, its history and its options are reused the next time it is shown.
			// Focus goes back to the owner, and the editor is refreshed so it redraws its
			// selection.
			if (e.CloseReason != CloseReason.FormOwnerClosing) {
				if (this.Owner != null) {
					this.Owner.Select();
				}
				e.Cancel = true;
				this.Hide();
				if (this.m_editor != null) {
					this.m_editor.Refresh();
				}
			}
		}

		/// <summary>
		/// 検索コンボボックスにテキストを追加します
		/// </summary>
		public void AddFindText(string text) {
			// Remove followed by Insert at 0 moves a repeated entry to the top instead of adding a
			// duplicate. With 10 distinct items and a new text the count becomes 11 and the oldest
			// is dropped; if the text was already present the count stays at 10 and nothing is
			// removed.
			comboBoxFind.Items.Remove(text);
			comboBoxFind.Items.Insert(0, text);
			int nCount = comboBoxFind.Items.Count;
			if (nCount > 10) {
				comboBoxFind.Items.RemoveAt(nCount - 1);
			}
			if (null != this.FindTextAdded) {
				this.FindTextAdded(this, text);
			}
		}

		/// <summary>
		/// 検索コンボボックスにテキストを追加します
		/// </summary>
		private void addFindText() {
			// The text is copied before the items are rearranged and written back afterwards, so
			// the edit box still shows the search text.
			this.m_textFindString = comboBoxFind.Text;
			AddFindText(m_textFindString);
			comboBoxFind.Text = m_textFindString;
		}

		//フォルダ内検索コンボボックスにテキストを追加します
		private void addFindFolderText() {
			// Same history rule as AddFindText, capped at 10 entries, but no event is raised here;
			// FindFolderTextAdded fires only when the grep ends.
			m_textFindFolderString = comboBoxFolder.Text;
			comboBoxFolder.Items.Remove(m_textFindFolderString);
			comboBoxFolder.Items.Insert(0, m_textFindFolderString);
			comboBoxFolder.Text = m_textFindFolderString;
			int nCount = comboBoxFolder.Items.Count;
			if (nCount > 10) {
				comboBoxFolder.Items.RemoveAt(nCount - 1);
			}
		}

		//ZIP内検索コンボボックスにテキストを追加します
		private void addFindZipText() {
			// ZIP path history, capped at 10 entries like the others.
			m_textFindZipString = comboBoxZip.Text;
			comboBoxZip.Items.Remove(m_textFindZipString);
			comboBoxZip.Items.Insert(0, m_textFindZipString);
			comboBoxZip.Text = m_textFindZipString;
			int nCount = comboBoxZip.Items.Count;
			if (nCount > 10) {
				comboBoxZip.Items.RemoveAt(nCount - 1);
			}
		}

		/// <summary>
		/// 置換コンボボックスにテキストを追加します
		/// </summary>
		private void addReplaceText() {
			// The replace text is saved in the field before the items change and written back to
			// the edit box afterwards.
			m_textReplaceString = comboBoxReplace.Text;
			comboBoxReplace.Items.Remove(comboBoxReplace.Text);
			comboBoxReplace.Items.Insert(0, comboBoxReplace.Text);
			comboBoxReplace.Text = m_textReplaceString;
			int nCount = comboBoxReplace.Items.Count;
			if (nCount > 10) {
				comboBoxReplace.Items.RemoveAt(nCount - 1);
			}
		}

		//検索モードに変更します。
		private void changeFindMode() {
			// Controls are stacked 10 px below the one above, and the form height is the bottom of
			// the last button plus 50. With the designer sizes: comboBoxFind bottom 69, check
			// boxes at 79, whole word at 105 (bottom 121), buttons at 131 (bottom 152), form
			// height 202.
			m_mode = Mode.ModeFind;
			labelReplace.Hide();
			comboBoxReplace.Hide();
			labelFolder.Hide();
			comboBoxFolder.Hide();
			comboBoxZip.Hide();
			buttonFolder.Hide();
			checkBoxMatchCase.Top    = comboBoxFind.Bottom + 10;
			checkBoxReverse.Top      = comboBoxFind.Bottom + 10;
			checkBoxWholeWord.Top    = checkBoxMatchCase.Bottom + 10;
			checkBoxReverse.Show();
			checkBoxWholeWord.Show();
			checkBoxSubDirectory.Hide();
			buttonFindAll.Show();
			buttonFindNext.Show();
			buttonReplace.Hide();
			buttonReplaceAll.Hide();
			buttonFindAll.Top    = checkBoxWholeWord.Bottom + 10;
			buttonFindNext.Top   = checkBoxWholeWord.Bottom + 10;
			this.Height = buttonFindAll.Bottom + 50;
			this.comboBoxFind.SelectAll();
			toolStripFindAndReplace.Show();
			toolStripFolderFind.Hide();
		}

		//置換モードに変更します。
		private void changeReplaceMode() {
			// Same stacking as find mode, but starting under comboBoxReplace (bottom 116), with
			// the two replace buttons in a further row below Find Next.
			m_mode = Mode.ModeReplace;
			labelReplace.Show();
			comboBoxReplace.Show();
			labelFolder.Hide();
			comboBoxFolder.Hide();
			comboBoxZip.Hide();
			buttonFolder.Hide();
			checkBoxMatchCase.Top  = comboBoxReplace.Bottom + 10;
			checkBoxReverse.Top    = comboBoxReplace.Bottom + 10;
			checkBoxWholeWord.Top  = checkBoxMatchCase.Bottom + 10;
			checkBoxReverse.Show();
			checkBoxWholeWord.Show();
			checkBoxSubDirectory.Hide();
			buttonFindAll.Show();
			buttonFindNext.Show();
			buttonReplace.Show();
			buttonReplaceAll.Show();
			buttonFindNext.Top   = checkBoxWholeWord.Bottom + 10;
			buttonFindAll.Top    = checkBoxWholeWord.Bottom + 10;
			buttonReplace.Top    = buttonFindNext.Bottom + 10;
			buttonReplaceAll.Top = buttonFindNext.Bottom + 10;
			this.Height = buttonReplaceAll.Bottom + 50;
			comboBoxFind.SelectAll();
			comboBoxReplace.SelectAll();
			toolStripFindAndReplace.Show();
			toolStripFolderFind.Hide();
		}

		//フォルダ内検索モードに変更します。
		private void changeFolderFind() {
			// Positions are taken from comboBoxReplace even though it is hidden, because
			// comboBoxFolder and comboBoxZip share its location and size. Find Next and Search Up
			// are hidden, so Find All is the only search action; Reversed is also masked off in
			// FindFolder.
			m_mode = Mode.ModeFolderFind;
			labelReplace.Hide();
			comboBoxReplace.Hide();
			buttonFindNext.Hide();
			labelFolder.Show();
			comboBoxFolder.Show();
			comboBoxZip.Hide();
			buttonFolder.Show();
			checkBoxMatchCase.Top  = comboBoxReplace.Bottom + 10;
			checkBoxReverse.Top    = comboBoxReplace.Bottom + 10;
			checkBoxWholeWord.Top  = checkBoxMatchCase.Bottom + 10;
			checkBoxSubDirectory.Top = checkBoxWholeWord.Bottom + 10;
			checkBoxReverse.Hide();
			checkBoxWholeWord.Show();
			checkBoxSubDirectory.Show();
			buttonReplace.Hide();
			buttonReplaceAll.Hide();
			buttonFindAll.Top  = checkBoxSubDirectory.Bottom + 10;
			this.Height = buttonFindAll.Bottom + 50;
			comboBoxFind.SelectAll();
			comboBoxFolder.SelectAll();
			this.labelFolder.Text = JSDefines.IDS_FIND_FOLDER;
			toolStripFindAndReplace.Hide();
			toolStripFolderFind.Show();
		}

		//ZIP内検索モードに変更します
		private void changeZipFind() {
			// Like folder mode but with the ZIP path box shown, the sub-folder option hidden and
			// the label text switched to the ZIP wording.
			m_mode = Mode.ModeZipFind;
			labelReplace.Hide();
			comboBoxReplace.Hide();
			buttonFindNext.Hide();
			labelFolder.Show();
			comboBoxFolder.Show();
			comboBoxZip.Show();
			buttonFolder.Show();
			checkBoxMatchCase.Top  = comboBoxReplace.Bottom + 10;
			checkBoxReverse.Top    = comboBoxReplace.Bottom + 10;
			checkBoxWholeWord.Top  = checkBoxMatchCase.Bottom + 10;
			checkBoxReverse.Hide();
			checkBoxWholeWord.Show();
			checkBoxSubDirectory.Hide();
			buttonReplace.Hide();
			buttonReplaceAll.Hide();
			buttonFindAll.Top    = checkBoxMatchCase.Bottom + 10;
			this.Height = buttonFindAll.Bottom + 50;
			comboBoxFind.SelectAll();
			comboBoxZip.SelectAll();
			this.labelFolder.Text = JSDefines.IDS_FIND_ZIP;
			toolStripFindAndReplace.Hide();
			toolStripFolderFind.Show();
		}

		//１つ置換処理を行います。
		private void replaceNext() {
			// エディタがなければ何もしない
			if (m_editor == null) return;
			// Replaces only when the current selection equals the committed search text, compared
			// ordinally without regard to case. It then searches again with every option bit
			// allowed, so a first click on an unmatched selection just finds the next hit.
			SelectionManager selectionManager = m_editor.ActiveTextAreaControl.SelectionManager;
			if (String.Compare(selectionManager.SelectedText, m_textFindString, StringComparison.OrdinalIgnoreCase) == 0) {
				InsertText(m_textReplaceString);
			}
			// もう一回検索
			FindNext((SimpleGrep.Mode)(~(int)SimpleGrep.Mode.None), true);
		}

		//次を検索するボタンをクリックしたときに呼び出されます。
		private void buttonFindNext_Click(object sender, System.EventArgs e) {
			// 検索
			addFindText();
			// In folder and ZIP mode Find Next starts the same background search as Find All, but
			// the dialog stays open.
			switch (m_mode) {
			case Mode.ModeFind:
			case Mode.ModeReplace:
				this.FindNext(true);
				break;
			case Mode.ModeFolderFind:
				// Find All is disabled only for the length of the FindFolder call and enabled
				// again right after it returns.
				this.buttonFindAll.Enabled     = false;
				addFindFolderText();
				this.FindFolder();
				this.buttonFindAll.Enabled     = true;
				break;
			case Mode.ModeZipFind:
				this.buttonFindAll.Enabled     = false;
				addFindZipText();
				this.FindZip();
				this.buttonFindAll.Enabled     = true;
				break;
			}
		}

		//すべて検索ボタンをクリックしたときに呼び出されます。
		private void buttonFindAll_Click(object sender, System.EventArgs e) {
			// 検索
			addFindText();
			// In folder and ZIP mode the dialog closes after starting the search; FormClosing
			// turns this into a hide.
			switch (m_mode) {
			case Mode.ModeFind:
			case Mode.ModeReplace:
				this.FindAll();
				break;
			case Mode.ModeFolderFind:
				this.buttonFindAll.Enabled     = false;
				addFindFolderText();
				this.FindFolder();
				this.buttonFindAll.Enabled     = true;
				this.Close();
				break;
			case Mode.ModeZipFind:
				this.buttonFindAll.Enabled     = false;
				addFindZipText();
				this.FindZip();
				this.buttonFindAll.Enabled     = true;
				this.Close();
				break;
			}
		}

		//置換ボタンをクリックしたときに呼び出されます。
		private void buttonReplace_Click(object sender, System.EventArgs e) {
			//エディタ情報の取得
			addFindText();
			// Both histories are committed first, because replaceNext reads m_textFindString and
			// m_textReplaceString.
			addReplaceText();
			replaceNext();
		}

		//すべて置換ボタンをクリックしたときに呼び出されます。
		private void buttonReplaceAll_Click(object sender, System.EventArgs e) {
			// Without an editor there is nothing to replace, and even the histories stay
			// unchanged.
			if (m_editor == null) return;
			//エディタ情報の取得
			addFindText();
			addReplaceText();

			// とりあえず置換処理前のオフセットを保存
			int oldOffset = m_editor.ActiveTextAreaControl.Caret.Offset;
			// Every replacement starts from the top of the document; the caret offset is saved so
			// the view can be put back afterwards.
			m_editor.ActiveTextAreaControl.Caret.Position = m_editor.Document.OffsetToPosition(0);

			int replaceCount = 0;
			// The outer undo group wraps the nested groups opened by InsertText, so a single undo
			// reverts every replacement.
			m_editor.Document.UndoStack.StartUndoGroup();
			// Reversed and Around are removed so the loop runs forward once and ends at the end of
			// the text instead of wrapping.
			SimpleGrep.Mode mask = (SimpleGrep.Mode)(~(int)(SimpleGrep.Mode.Reversed | SimpleGrep.Mode.Around));
			try {
				// FindNext starts from the caret, so where InsertText leaves the caret decides
				// where the next search begins; flagMessage false keeps the final miss silent.
				while (FindNext(mask, false) != null) {
					replaceCount++;
					InsertText(this.m_textReplaceString);
				}
			} finally {
				m_editor.Document.UndoStack.EndUndoGroup();
			}
			// 置換処理前のオフセットに画面を戻す
			m_editor.ActiveTextAreaControl.Caret.Position = m_editor.Document.OffsetToPosition(oldOffset);

			// 置換が０件の場合はダイアログを表示して処理を終了する
			if (replaceCount == 0) {
				string strMessage =
					JSDefines.IDS_FIND_REPLACE_NOT_FOUND_TEXT + Environment.NewLine +
					Environment.NewLine +
					this.m_textFindString;
				JSMessageBox jmb = new JSMessageBox();
				jmb.Owner = this.Owner;
				jmb.Show(strMessage, JSDefines.CAPTION_CONFIRM, MessageBoxButtons.OK);
				jmb.Dispose();
				return;
			}

			// The replacement count is formatted into the resource string.
			string sMessage = String.Format(JSDefines.IDS_FIND_REPLACE_ALL_REPLACE, replaceCount);
			JSMessageBox jmb2 = new JSMessageBox();
			jmb2.Owner = this.Owner;
			jmb2.Show(sMessage, JSDefines.CAPTION_CONFIRM, MessageBoxButtons.OK);
			jmb2.Dispose();
			return;
		}

		//ハイライトボタンをクリックしたときに呼び出されます。
		private void buttonHighrightAll_Click(object sender, EventArgs e) {
		}

		//フォルダボタンをクリックしたときに呼び出されます。
		private void buttonFolder_Click(object sender, EventArgs e) {
			// The folder picker starts at the typed path only if that directory exists. A chosen
			// folder is written to the combo box but is committed to the history only when a
			// search runs, whereas a chosen ZIP file is committed at once.
			switch (m_mode) {
			case Mode.ModeFolderFind:
				FolderBrowserDialog fbd = new FolderBrowserDialog();
				fbd.Description = JSDefines.IDS_FIND_DIRECTORY;
				if (Directory.Exists(this.comboBoxFolder.Text)) {
					fbd.SelectedPath = this.comboBoxFolder.Text;
				}
				if (fbd.ShowDialog() == DialogResult.OK) {
					this.comboBoxFolder.Text = fbd.SelectedPath;
				}
				fbd.Dispose();
				break;
			case Mode.ModeZipFind:
				OpenFileDialog ofd = new OpenFileDialog();
				ofd.Title = JSDefines.TITLE_FILEDLG_OPEN;
				ofd.FileName = String.Empty;
				ofd.Filter = JSDefines.FILTER_FILEDLG_ZIP;
				ofd.RestoreDirectory = true;
				if (ofd.ShowDialog() == DialogResult.OK) {
					this.comboBoxZip.Text = ofd.FileName;
					addFindZipText();
				}
				ofd.Dispose();
				break;
			}
		}

		//検索コンボボックスでキーが押されたときに呼び出されます
		private void comboBoxFind_KeyPress(object sender, KeyPressEventArgs e) {
			// Enter with a non-empty search text starts a search for the current mode; marking the
			// key as handled keeps the combo box from also processing the Enter.
			if (!String.IsNullOrEmpty(comboBoxFind.Text) && e.KeyChar == '\r') {
				e.Handled = true;
				addFindText();
				switch (m_mode) {
				case Mode.ModeFind:
				case Mode.ModeReplace:
					// All option bits are allowed, so wrap-around and search direction follow the
					// check boxes, and a miss shows a message.
					FindNext((SimpleGrep.Mode)(~(int)SimpleGrep.Mode.None), true);
					break;
				case Mode.ModeFolderFind:
					addFindFolderText();
					this.FindFolder();
					break;
				case Mode.ModeZipFind:
					addFindZipText();
					this.FindZip();
					break;
				}
			}
		}

		//置換コンボボックスでキーが押されたときに呼び出されます
		private void comboBoxReplace_KeyPress(object sender, KeyPressEventArgs e) {
			// Enter in the replace box runs a single replace, even when the replacement text is
			// empty.
			if (e.KeyChar == '\r') {
				e.Handled = true;
				//エディタ情報の取得
				addFindText();
				addReplaceText();
				replaceNext();
			}
		}

		//検索コンボボックスのテキストが変更されたときに呼び出されます。
		private void comboBoxFind_TextChanged(object sender, System.EventArgs e) {
			// buttonFindAll.Enabled serves as the flag for all four buttons, so they are switched
			// together and only when the search text goes from empty to non-empty or back.
			if (!String.IsNullOrEmpty(comboBoxFind.Text)) {
				if (!this.buttonFindAll.Enabled) {
					this.buttonFindNext.Enabled   = true;
					this.buttonFindAll.Enabled    = true;
					this.buttonReplace.Enabled    = true;
					this.buttonReplaceAll.Enabled = true;
				}
			} else {
				if (this.buttonFindAll.Enabled) {
					this.buttonFindNext.Enabled   = false;
					this.buttonFindAll.Enabled    = false;
					this.buttonReplace.Enabled    = false;
					this.buttonReplaceAll.Enabled = false;
				}
			}
		}

		//テキスト検索ボタンをクリックしたときに呼び出されます
		private void toolStripButtonFind_Click(object sender, System.EventArgs e) {
			changeFindMode();
		}

		//テキスト置換ボタンをクリックしたときに呼び出されます
		private void toolStripButtonReplace_Click(object sender, System.EventArgs e) {
			changeReplaceMode();
		}

		/// <summary>
		/// コントロール要素からXML要素を作成します。
		/// </summary>
		private XmlElement createControlXmlElement(XmlDocument xmlDoc, XmlNode xmlControls, Control ctrl) {
			// Only check boxes and combo boxes produce an element; any other control type returns
			// null and SaveAs skips it. Each combo box item becomes a child element that carries
			// its text in an attribute.
			SimpleControlCollector scc = new SimpleControlCollector();
			SimpleXml sx = new SimpleXml();
			XmlElement xeCtrl;

			string strType = scc.GetControlType(ctrl);
			if (strType.CompareTo(JSDefines.XML_NAME_CONTROL_CHECKBOX) == 0) {
				CheckBox cb = (CheckBox)ctrl;
				xeCtrl = sx.CreateXmlElementAndAttribute(xmlDoc, strType, "name", ctrl.Name);
				xeCtrl.Attributes.Append(sx.CreateXmlAttribute(xmlDoc, JSDefines.XML_NAME_CONTROL_CHECKED, cb.Checked.ToString()));
				return xeCtrl;
			} else if (strType.CompareTo(JSDefines.XML_NAME_CONTROL_COMBOBOX) == 0) {
				ComboBox cob = (ComboBox)ctrl;
				xeCtrl = sx.CreateXmlElementAndAttribute(xmlDoc, strType, "name", ctrl.Name);
				foreach(string strItem in cob.Items) {
					XmlElement xeItem = xmlDoc.CreateElement(JSDefines.XML_NAME_CONTROL_ITEM);
					XmlAttribute xaText = xmlDoc.CreateAttribute(JSDefines.XML_NAME_CONTROL_TEXT);
					xaText.Value = strItem;
					xeItem.Attributes.Append(xaText);
					xeCtrl.AppendChild(xeItem);
				}
				return xeCtrl;
			}
			return null;
		}

		/// <summary>
		/// XML文書にフォームの情報を追加します。
		/// </summary>
		public void SaveAs(XmlDocument xmlDoc, XmlNode xmlRoot) {
			try {
				// The Form element is attached to the root before its attributes are filled, and
				// every exception is swallowed, so a failure can leave a partly written element in
				// the document.
				XmlElement xml = xmlDoc.CreateElement("Form");
				xmlRoot.AppendChild(xml);

				XmlAttribute xmlAttributeName = xmlDoc.CreateAttribute("name");
				xmlAttributeName.Value = this.Name;

				XmlAttribute xmlAttributeBounds = xmlDoc.CreateAttribute("bounds");
				if (this.WindowState == FormWindowState.Normal) {
					// Bounds are saved as left, top, width and height joined by IDS_COMMA. When
					// the form is minimized or maximized, RestoreBounds is used instead so that
					// the normal size is what gets stored.
					xmlAttributeBounds.Value = this.Left + JSDefines.IDS_COMMA + this.Top + JSDefines.IDS_COMMA + this.Width + JSDefines.IDS_COMMA + this.Height;
				} else {
					xmlAttributeBounds.Value = this.RestoreBounds.Left + JSDefines.IDS_COMMA + this.RestoreBounds.Top + JSDefines.IDS_COMMA + this.RestoreBounds.Width + JSDefines.IDS_COMMA + this.RestoreBounds.Height;
				}

				XmlAttribute xmlAttributeState = xmlDoc.CreateAttribute("window_state");
				xmlAttributeState.Value = this.WindowState.ToString();

				xml.Attributes.Append(xmlAttributeName);
				xml.Attributes.Append(xmlAttributeBounds);
				xml.Attributes.Append(xmlAttributeState);

				// Controlを保存する
				XmlElement xmlControls = xmlDoc.CreateElement(JSDefines.XML_NAME_CONTROL_CONTROLS);
				xml.AppendChild(xmlControls);
				// 全コントロールを収集する
				SimpleControlCollector scc = new SimpleControlCollector();
				// SimpleControlCollector gathers the form's controls, and createControlXmlElement
				// keeps only the check boxes and combo boxes among them.
				Control[] ctrls = scc.GetAllControls(this);
				foreach(Control ctrl in ctrls) {
					XmlElement xeControl = createControlXmlElement(xmlDoc, xmlControls, ctrl);
					if (xeControl != null) {
						xmlControls.AppendChild(xeControl);
					}
				}
			} catch {
			}
		}

		/// <summary>
		/// XML文書からフォームの情報を読み込みます。
		/// </summary>
		public void LoadXml(XmlNode xmlRoot) {
			// Only the Controls element is read here; bounds and window_state are not restored by
			// this method. Any exception, including a child node that is not an element, ends
			// loading silently and keeps whatever was already applied.
			try {
				SimpleXml sx = new SimpleXml();
				XmlNode xnControls = sx.GetElement(xmlRoot, JSDefines.XML_NAME_CONTROL_CONTROLS);
				if (xnControls == null) {
					return;
				}
				foreach(XmlElement xeControl in xnControls.ChildNodes) {
					// ComboBoxを読み込む
					if (xeControl.Name.CompareTo(JSDefines.XML_NAME_CONTROL_COMBOBOX) == 0) {
						XmlAttribute xaName = sx.GetAttribute(xeControl, "name");
						if (xaName != null) {
							ComboBox cbSet = null;
							// Saved entries are matched to controls by Name; unknown names are
							// skipped.
							if (xaName.Value.CompareTo(this.comboBoxFind.Name) == 0) {
								cbSet = this.comboBoxFind;
							} else if (xaName.Value.CompareTo(this.comboBoxReplace.Name) == 0) {
								cbSet = this.comboBoxReplace;
							} else if (xaName.Value.CompareTo(this.comboBoxFolder.Name) == 0) {
								cbSet = this.comboBoxFolder;
							} else if (xaName.Value.CompareTo(this.comboBoxZip.Name) == 0) {
								cbSet = this.comboBoxZip;
							} else {
								continue;
							}
							foreach (XmlElement xe in xeControl.ChildNodes) {
								XmlAttribute xaText = sx.GetAttribute(xe, JSDefines.XML_NAME_CONTROL_TEXT);
								if (xaText != null) {
									// Items are added after any that already exist, and selecting
									// index 0 puts the first saved entry, the most recent one,
									// into the edit box.
									cbSet.Items.Add(xaText.Value);
								}
							}
							if (cbSet.Items.Count > 0) {
								cbSet.SelectedIndex = 0;
							}
						}
					} else if (xeControl.Name.CompareTo(JSDefines.XML_NAME_CONTROL_CHECKBOX) == 0) {
						XmlAttribute xaName = sx.GetAttribute(xeControl, "name");
						if (xaName != null) {
							CheckBox chbSet = null;
							if (xaName.Value.CompareTo(this.checkBoxMatchCase.Name) == 0) {
								chbSet = this.checkBoxMatchCase;
							} else if (xaName.Value.CompareTo(this.checkBoxReverse.Name) == 0) {
								chbSet = this.checkBoxReverse;
							} else if (xaName.Value.CompareTo(this.checkBoxWholeWord.Name) == 0) {
								chbSet = this.checkBoxWholeWord;
							} else if (xaName.Value.CompareTo(this.checkBoxSubDirectory.Name) == 0) {
								chbSet = this.checkBoxSubDirectory;
							} else {
								continue;
							}
							XmlAttribute xaChecked = sx.GetAttribute(xeControl, JSDefines.XML_NAME_CONTROL_CHECKED);
							if (xaChecked != null) {
								// The value is compared with "True", the text that bool.ToString
								// writes in SaveAs; any other value unchecks the box.
								chbSet.Checked = (xaChecked.Value.CompareTo("True") == 0) ? true : false;
							}
						}
					}
				}
			} catch {
			}
		}

		//フォルダ内検索のキーが押されたときに呼ばれます。
		private void toolStripComboBoxFolderFind_KeyPress(object sender, KeyPressEventArgs e) {
			// Every key is marked as handled.
			e.Handled = true;
		}

		//フォルダ内検索ボタンをクリックしたときに呼び出されます
		private void toolStripButtonFolderFind_Click(object sender, EventArgs e) {
			changeFolderFind();
		}

		//ZIP内検索ボタンをクリックしたときに呼び出されます
		private void toolStripButtonZipFind_Click(object sender, EventArgs e) {
			changeZipFind();
		}

		/// <summary>
		/// ダイアログで指定されている検索オプションを取得します。
		/// </summary>
		/// <returns>検索オプションの列挙体</returns>
		public SimpleGrep.Mode GetGrepMode() {
			// Around is always set, and callers remove bits with a mask. Example: with Match Case
			// and Search Up checked this gives MatchCase|Reversed|Around; FindAll's mask then
			// leaves only MatchCase.
			return  (SimpleGrep.Mode)(
				  (this.checkBoxWholeWord.Checked  ? SimpleGrep.Mode.WholeWord     : 0)
				| (this.checkBoxReverse.Checked    ? SimpleGrep.Mode.Reversed       : 0)
				| (this.checkBoxSubDirectory.Checked ? SimpleGrep.Mode.SubDirectory  : 0)
				| (this.checkBoxMatchCase.Checked  ? SimpleGrep.Mode.MatchCase      : 0)
				| SimpleGrep.Mode.Around
			);
		}

		/// <summary>
		/// 逆コンパイルして検索するための、ファイル読み込みメソッドです。
		/// </summary>
		/// <param name="pathOfFile">ファイルのパス</param>
		/// <returns>ファイルの読み込み文字列</returns>
		public string ReadFile(string pathOfFile) {
			string strResult = String.Empty;
			if (Path.GetExtension(pathOfFile).CompareTo(JSDefines.EXT_NAME_CLASS) == 0) {  
				JavaDecompiler jd = new JavaDecompiler();
				if (m_option != null) {
					jd.Option = m_option;
				}
				jd.Decompile(pathOfFile);
				strResult = jd.TextProgram;
			} else if (SimpleFileChecker.CheckEncoding(pathOfFile) != null) {
				using(StreamReader sr = new StreamReader(pathOfFile, System.Text.Encoding.Default)) {
				    strResult = sr.ReadToEnd();
				}
			} else {
				strResult = String.Empty;
			}
			return strResult;
		}

		//フォルダに対して文字列を検索します。
		public void FindFolder() {
			// Nothing happens, and no message is shown, unless the committed search text is
			// non-empty and the committed folder exists. Reversed and Around are stripped, while
			// SubDirectory is kept from the check box.
			if (!String.IsNullOrEmpty(this.m_textFindString) && Directory.Exists(this.m_textFindFolderString)) {
				SimpleGrep sg = new SimpleGrep();
				sg.ReadFile = new SimpleGrep.ReadFileDelegate(this.ReadFile);
				SimpleGrep.Mode menuMode 
					= this.GetGrepMode() & (SimpleGrep.Mode)(~(int)(SimpleGrep.Mode.Reversed | SimpleGrep.Mode.Around));
				sg.BeginProcess += new SimpleGrep.BeginProcessEventHandler(this.eventBeginProcess);
				sg.EndProcess += new SimpleGrep.EndProcessEventHandler(this.eventEndProcess);
				sg.ProcessCallBack = new SimpleGrep.CallBackProcess(this.eventCallbackProcess);
				this.m_thread = sg.ThdGrepDirectory(
									this.m_textFindFolderString, m_textFindString, JSDefines.WILDCARD_ALL_FILE,
									menuMode
				);
			}
		}

		//ZIPファイルに対して文字列を検索します。
		public void FindZip() {
			// Same preconditions and mask as FindFolder, but the path must be an existing file,
			// which SimpleZip then searches.
			if (!String.IsNullOrEmpty(this.m_textFindString) && File.Exists(this.m_textFindZipString)) {
				SimpleZip sz = new SimpleZip();
				sz.ReadFile = new SimpleZip.ReadFileDelegate(this.ReadFile);
				SimpleGrep.Mode menuMode 
					= this.GetGrepMode() & (SimpleGrep.Mode)(~(int)(SimpleGrep.Mode.Reversed | SimpleGrep.Mode.Around));
				sz.BeginProcess  += new SimpleZip.BeginProcessEventHandler(this.eventBeginProcess);
				sz.EndProcess    += new SimpleZip.EndProcessEventHandler(this.eventEndProcess);
				sz.ProcessCallBack = new SimpleZip.CallBackProcess(this.eventCallbackProcess);
				this.m_thread = sz.ThdGrep(
									this.m_textFindZipString, m_textFindString, JSDefines.WILDCARD_ALL_FILE,
									menuMode
				);
			}
		}

		//すべて検索
		public void FindAll() {
			// Returns without a message when there is no editor or the search text is empty.
			if (m_editor == null) return;
			// 検索
			addFindText();
			if (String.IsNullOrEmpty(this.m_textFindString)) {
				return;
			}
			int nCount = 0;
			ArrayList arrayFindText = new ArrayList();
			
			int oldOffset = m_editor.ActiveTextAreaControl.Caret.Offset;
			// The search starts at offset 0, and the old caret offset is put back once the loop
			// ends.
			m_editor.ActiveTextAreaControl.Caret.Position = m_editor.Document.OffsetToPosition(0);
			
			SimpleGrep.Mode mask = (SimpleGrep.Mode)(~(int)(SimpleGrep.Mode.Reversed | SimpleGrep.Mode.Around));
			while (true) {
				JSTextRange found = FindNext(mask, false);
				if (found == null) break;
				nCount++;
				LineSegment lineSegment = this.Editor.Document.GetLineSegmentForOffset(found.Offset);
				string strLineText = this.Editor.Text.Substring(lineSegment.Offset, lineSegment.Length);
				// Each hit adds one entry with its 1-based line number and the full line text; two
				// hits on one line give two entries. Inserting at 0 leaves the list in reverse
				// document order, with the last hit first.
				arrayFindText.Insert(0,
					new SimpleGrepInfo(0,
						this.Editor.FileName,
						lineSegment.LineNumber + 1,
						strLineText)
				);
			}
			m_editor.ActiveTextAreaControl.Caret.Position = m_editor.Document.OffsetToPosition(oldOffset);
			
			// The event is raised even when nothing was found, and its sender is the editor rather
			// than this form.
			if (null != this.FindAllAdded) {
				this.FindAllAdded(this.Editor, arrayFindText);
			}
			if (nCount == 0) {
				string strMessage =
					JSDefines.IDS_FIND_REPLACE_NOT_FOUND_TEXT + Environment.NewLine +
					Environment.NewLine +
					this.m_textFindString;
				JSMessageBox jmb = new JSMessageBox();
				jmb.Owner = this.Owner;
				jmb.Show(strMessage, JSDefines.CAPTION_CONFIRM, MessageBoxButtons.OK);
				jmb.Dispose();
				return;
			}
			string sMessage = String.Format(
				JSDefines.IDS_FIND_REPLACE_ALL_FIND,
				nCount
			);
			JSMessageBox jmb2 = new JSMessageBox();
			jmb2.Owner = this.Owner;
			jmb2.Show(sMessage, JSDefines.CAPTION_CONFIRM, MessageBoxButtons.OK);
			jmb2.Dispose();
		}

		/// <summary>
		/// 指定したエディタの使用とモードで、検索・置換ダイアログを表示します。
		/// </summary>
		/// <param name="editor">エディタ</param>
		/// <param name="mode">モード</param>
		public void Show(TextEditorControl editor, JSFindAndReplaceForm.Mode mode) {
			// The search box is seeded from a single selection that lies on one line, or else from
			// the word around the caret; a selection that spans lines leaves the previous text in
			// place.
			this.Editor = editor;
			if (this.Editor != null) {
				SelectionManager selectionManager = editor.ActiveTextAreaControl.SelectionManager;
				if (selectionManager.HasSomethingSelected && selectionManager.SelectionCollection.Count == 1) {
					ISelection selection = selectionManager.SelectionCollection[0];
					if (selection.StartPosition.Line == selection.EndPosition.Line) {
						comboBoxFind.Text = selectionManager.SelectedText;
					}
				} else {
					Caret caret = editor.ActiveTextAreaControl.Caret;
					int nIndex0  = TextUtilities.FindWordStart(editor.Document, caret.Offset); 
					int nIndex1  = TextUtilities.FindWordEnd(editor.Document, caret.Offset); 
					comboBoxFind.Text = editor.Document.GetText(nIndex0, nIndex1 -  nIndex0);
				}
				// The owner becomes the editor's top-level window, which must be a Form for this
				// cast to succeed.
				this.Owner = (Form)this.Editor.TopLevelControl;
			}
			comboBoxFind.SelectAll();
			comboBoxFind.Focus();
			// Buttons are only enabled here; clearing them again is left to
			// comboBoxFind_TextChanged.
			if (!string.IsNullOrEmpty(comboBoxFind.Text)) {
				buttonFindNext.Enabled      = true;
				buttonFindAll.Enabled       = true;
				buttonReplace.Enabled       = true;
				buttonReplaceAll.Enabled    = true;
			}
			switch (mode) {
			case Mode.ModeFind:
				changeFindMode();
				break;
			case Mode.ModeReplace:
				changeReplaceMode();
				break;
			case Mode.ModeFolderFind:
				changeFolderFind();
				break;
			case Mode.ModeZipFind:
				changeZipFind();
				break;
			}
			// Calls the parameterless Form.Show after the layout for the chosen mode has been
			// applied.
			this.Show();
		}
	
		/// <summary>
		/// Passing false removes Around from the mask, so the search stops at the end of the text
		/// instead of wrapping; a miss always shows a message.
		/// </summary>
		public JSTextRange FindNext(bool flagAround) {
			SimpleGrep.Mode deny = SimpleGrep.Mode.None;
			if (!flagAround) {
				deny |= SimpleGrep.Mode.Around;
			}
			return FindNext((SimpleGrep.Mode)(~(int)deny), true);
		}

		/// <summary>
		/// 次を検索する処理を行います。
		/// </summary>
		public JSTextRange FindNext(SimpleGrep.Mode mask, bool flagMessage) {
			if (m_editor == null) return null;
			Caret caret = this.m_editor.ActiveTextAreaControl.Caret;
			int nOffset;
			SimpleGrep.Mode menuMode = this.GetGrepMode() & mask;
			// A reverse search starts at the start of a single-line selection, so the current hit
			// is not found again; without one it starts at 0. A forward search starts at the
			// caret, which SelectResult leaves after the previous hit.
			if ((menuMode & SimpleGrep.Mode.Reversed) != 0) {
				nOffset = 0;
				SelectionManager selectionManager = this.Editor.ActiveTextAreaControl.SelectionManager;
				if (selectionManager.SelectionCollection.Count == 1) {
					ISelection selection = selectionManager.SelectionCollection[0];
					if (selection.StartPosition.Line == selection.EndPosition.Line) {
						nOffset = selection.Offset;
					}
				}
			} else {
				nOffset = caret.Offset;
			}
			SimpleGrep sg = new SimpleGrep();
			// SimpleGrep returns the offset of the match, or -1 when there is none; the match
			// length is taken as the search text length.
			int nContact = sg.FindNext(
				new SimpleGrepRange(this.Editor.Text, nOffset, this.Editor.Text.Length),
				m_textFindString,
				menuMode
			);
			JSTextRange found = null;
			if (nContact != -1) {
				found = new JSTextRange(nContact, m_textFindString.Length);
				SelectResult(found);
				comboBoxFind.SelectAll();
			} else if (flagMessage) {
				string strMessage = JSDefines.IDS_FIND_REPLACE_NOT_FOUND_TEXT   + Environment.NewLine +
									Environment.NewLine +
									this.m_textFindString;
				JSMessageBox jmb = new JSMessageBox();
				jmb.Owner = this.Owner;
				jmb.Show(strMessage, JSDefines.CAPTION_CONFIRM, MessageBoxButtons.OK);
				jmb.Dispose();
			}
			return found;
		}

		//見つかったテキストを選択する処理を行います。
		private void SelectResult(JSTextRange range) {
			// Selects the hit and scrolls to its start, then leaves the caret at its end, which is
			// where the next forward search begins.
			TextLocation p1 = m_editor.Document.OffsetToPosition(range.Offset);
			TextLocation p2 = m_editor.Document.OffsetToPosition(range.Offset + range.Length);
			this.m_editor.ActiveTextAreaControl.SelectionManager.SetSelection(p1, p2);
			this.m_editor.ActiveTextAreaControl.ScrollTo(p1.Line, p1.Column);
			// 動作確認できていないため変更しないこと。
			this.m_editor.ActiveTextAreaControl.Caret.Position = m_editor.Document.OffsetToPosition(range.Offset + range.Length);
		}

		//エディタに文字を挿入します。
		private void InsertText(string text) {
			// Replaces the first selection, if there is one, by moving the caret to its start and
			// deleting it before inserting; the undo group makes each replacement a single undo
			// step.
			TextArea textArea = m_editor.ActiveTextAreaControl.TextArea;
			textArea.Document.UndoStack.StartUndoGroup();
			try {
				if (textArea.SelectionManager.HasSomethingSelected) {
					textArea.Caret.Position = textArea.SelectionManager.SelectionCollection[0].StartPosition;
					textArea.SelectionManager.RemoveSelectedText();
				}
				textArea.InsertString(text);
			} finally {
				textArea.Document.UndoStack.EndUndoGroup();
			}
		}

		#region スレッドの共通実装
		#region プロパティ
		// バッチジョブの停止を指示する
		public bool Kill {
			get {return this.m_bKillThread;}
			set {this.m_bKillThread = (bool)value;}
		}

		//バッチジョブが実行中かどうかを調べる（trueなら実行中）
		public bool Active {
			get {return this.m_bActivateThread;}
		}
		#endregion
		/// <summary>
		/// スレッドの停止をシステム的に停止させる
		/// </summary>
		public void ForceKill() {
			// Aborts the thread and waits for it to finish; EndProcess is not raised on this path.
			if (this.m_thread != null) {
				this.m_thread.Abort();
				this.m_thread.Join();
				this.m_bActivateThread = false;
				this.m_thread = null;
			}
		}
		//スレッド終了時の処理を実行する
		private delegate void ThisDelegate(object obj);
		/// <summary>
		/// Raises FindZipTextAdded with the current ZIP path and FindFolderTextAdded with the
		/// result, whichever kind of search has just ended.
		/// </summary>
		private void endGrepProcess(object obj) {
			if (null != this.FindZipTextAdded) {
				this.FindZipTextAdded(this, m_textFindZipString);
			}
			if (null != this.FindFolderTextAdded) {
				this.FindFolderTextAdded(this, obj as ArrayList);
			}
		}

		/* grep処理終了時の処理です。*/
		private void eventEndProcess(object sender, object result) {
			// The grep can report from another thread, so the work is marshalled to the UI thread
			// with a blocking Invoke. EndProcess is then raised on the calling thread, and the
			// state is cleared.
			if (this.InvokeRequired) {
				this.Invoke(new ThisDelegate(this.endGrepProcess),new object[] {result});
			} else {
				this.endGrepProcess(new object[] {result});
			}
			if (null != this.EndProcess) {
				this.EndProcess(this);
			}
			this.m_bActivateThread = false;
			this.m_thread = null;
		}

		/* grep処理開始: */
		private void eventBeginProcess(object sender, int count) {
			// Marks the job as active before passing the total on through BeginProcess.
			this.m_bActivateThread = true;
			if (null != this.BeginProcess) {
				this.BeginProcess(this, count);
			}
		}
		/// <summary>
		/// Returning false tells the grep to stop; the file name and both counters are forwarded
		/// unchanged.
		/// </summary>
		private bool eventCallbackProcess(string filename, int max, int count) {
			if (null != this.ProcessCallback) {
				this.ProcessCallback(this, filename, max, count);
			}
			if (this.m_bKillThread) {
				// システムに停止を通知する
				return false;
			}
			return true;
		}
		#endregion

		#region Windows フォーム デザイナで生成されたコード
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.ToolStrip toolStripFindAndReplace;
		private System.Windows.Forms.ToolStripButton toolStripButtonFind;
		private System.Windows.Forms.ToolStripButton toolStripButtonReplace;
		private System.Windows.Forms.Button buttonFindAll;
		private System.Windows.Forms.Button buttonReplace;
		private System.Windows.Forms.Button buttonReplaceAll;
		private System.Windows.Forms.Label labelFind;
		private System.Windows.Forms.Label labelReplace;
		private System.Windows.Forms.ComboBox comboBoxFind;
		private System.Windows.Forms.ComboBox comboBoxReplace;
		private System.Windows.Forms.CheckBox checkBoxMatchCase;
		private System.Windows.Forms.CheckBox checkBoxWholeWord;
		private System.Windows.Forms.CheckBox checkBoxReverse;
		private System.Windows.Forms.Button buttonHighrightAll;
		private System.Windows.Forms.ComboBox comboBoxFolder;
		private System.Windows.Forms.Label labelFolder;
		private System.Windows.Forms.Button buttonFolder;
		private System.Windows.Forms.ToolStrip toolStripFolderFind;
		private System.Windows.Forms.Button buttonFindNext;
		private System.Windows.Forms.ComboBox comboBoxZip;
		private System.Windows.Forms.ToolStripButton toolStripButtonFolderFind;
		private System.Windows.Forms.ToolStripButton toolStripButtonZipFind;
		private System.Windows.Forms.CheckBox checkBoxSubDirectory;

		/// <summary>
		/// 使用中のリソースをすべてクリーンアップします。
		/// </summary>
		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// All four action buttons start disabled, and buttonHighrightAll and buttonFolder start
		/// hidden. comboBoxReplace, comboBoxFolder and comboBoxZip share one location and size, and
		/// the two labels share another, so the mode methods choose which one is visible.
		/// </summary>
		private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(JSFindAndReplaceForm));
			this.toolStripFindAndReplace = new System.Windows.Forms.ToolStrip();
			this.toolStripButtonFind = new System.Windows.Forms.ToolStripButton();
			this.toolStripButtonReplace = new System.Windows.Forms.ToolStripButton();
			this.buttonFindAll = new System.Windows.Forms.Button();
			this.buttonReplace = new System.Windows.Forms.Button();
			this.buttonReplaceAll = new System.Windows.Forms.Button();
			this.labelFind = new System.Windows.Forms.Label();
			this.labelReplace = new System.Windows.Forms.Label();
			this.comboBoxFind = new System.Windows.Forms.ComboBox();
			this.comboBoxReplace = new System.Windows.Forms.ComboBox();
			this.checkBoxMatchCase = new System.Windows.Forms.CheckBox();
			this.checkBoxWholeWord = new System.Windows.Forms.CheckBox();
			this.checkBoxReverse = new System.Windows.Forms.CheckBox();
			this.buttonHighrightAll = new System.Windows.Forms.Button();
			this.comboBoxFolder = new System.Windows.Forms.ComboBox();
			this.labelFolder = new System.Windows.Forms.Label();
			this.buttonFolder = new System.Windows.Forms.Button();
			this.toolStripFolderFind = new System.Windows.Forms.ToolStrip();
			this.toolStripButtonFolderFind = new System.Windows.Forms.ToolStripButton();
			this.toolStripButtonZipFind = new System.Windows.Forms.ToolStripButton();
			this.buttonFindNext = new System.Windows.Forms.Button();
			this.comboBoxZip = new System.Windows.Forms.ComboBox();
			this.checkBoxSubDirectory = new System.Windows.Forms.CheckBox();
			this.toolStripFindAndReplace.SuspendLayout();
			this.toolStripFolderFind.SuspendLayout();
			this.SuspendLayout();
			// 
			// toolStripFindAndReplace
			// 
			this.toolStripFindAndReplace.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.toolStripButtonFind,
				this.toolStripButtonReplace});
			this.toolStripFindAndReplace.Location = new System.Drawing.Point(0, 0);
			this.toolStripFindAndReplace.Name = "toolStripFindAndReplace";
			this.toolStripFindAndReplace.Size = new System.Drawing.Size(292, 25);
			this.toolStripFindAndReplace.TabIndex = 1;
			this.toolStripFindAndReplace.Text = "toolStrip1";
			// 
			// toolStripButtonFind
			// 
			this.toolStripButtonFind.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.toolStripButtonFind.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonFind.Image")));
			this.toolStripButtonFind.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButtonFind.Name = "toolStripButtonFind";
			this.toolStripButtonFind.Size = new System.Drawing.Size(33, 22);
			this.toolStripButtonFind.Text = "検索";
			this.toolStripButtonFind.ToolTipText = "検索";
			this.toolStripButtonFind.Click += new System.EventHandler(this.toolStripButtonFind_Click);
			// 
			// toolStripButtonReplace
			// 
			this.toolStripButtonReplace.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.toolStripButtonReplace.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonReplace.Image")));
			this.toolStripButtonReplace.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButtonReplace.Name = "toolStripButtonReplace";
			this.toolStripButtonReplace.Size = new System.Drawing.Size(33, 22);
			this.toolStripButtonReplace.Text = "置換";
			this.toolStripButtonReplace.Click += new System.EventHandler(this.toolStripButtonReplace_Click);
			// 
			// buttonFindAll
			// 
			this.buttonFindAll.Enabled = false;
			this.buttonFindAll.Location = new System.Drawing.Point(164, 203);
			this.buttonFindAll.Name = "buttonFindAll";
			this.buttonFindAll.Size = new System.Drawing.Size(115, 21);
			this.buttonFindAll.TabIndex = 2;
			this.buttonFindAll.Text = "すべて検索(&A)";
			this.buttonFindAll.UseVisualStyleBackColor = true;
			this.buttonFindAll.Click += new System.EventHandler(this.buttonFindAll_Click);
			// 
			// buttonReplace
			// 
			this.buttonReplace.Enabled = false;
			this.buttonReplace.Location = new System.Drawing.Point(19, 237);
			this.buttonReplace.Name = "buttonReplace";
			this.buttonReplace.Size = new System.Drawing.Size(115, 21);
			this.buttonReplace.TabIndex = 3;
			this.buttonReplace.Text = "置換(&R)";
			this.buttonReplace.UseVisualStyleBackColor = true;
			this.buttonReplace.Click += new System.EventHandler(this.buttonReplace_Click);
			// 
			// buttonReplaceAll
			// 
			this.buttonReplaceAll.Enabled = false;
			this.buttonReplaceAll.Location = new System.Drawing.Point(164, 237);
			this.buttonReplaceAll.Name = "buttonReplaceAll";
			this.buttonReplaceAll.Size = new System.Drawing.Size(115, 21);
			this.buttonReplaceAll.TabIndex = 4;
			this.buttonReplaceAll.Text = "すべて置換(&B)";
			this.buttonReplaceAll.UseVisualStyleBackColor = true;
			this.buttonReplaceAll.Click += new System.EventHandler(this.buttonReplaceAll_Click);
			// 
			// labelFind
			// 
			this.labelFind.AutoSize = true;
			this.labelFind.Location = new System.Drawing.Point(18, 32);
			this.labelFind.Name = "labelFind";
			this.labelFind.Size = new System.Drawing.Size(84, 12);
			this.labelFind.TabIndex = 5;
			this.labelFind.Text = "検索する文字列";
			// 
			// labelReplace
			// 
			this.labelReplace.AutoSize = true;
			this.labelReplace.Location = new System.Drawing.Point(18, 78);
			this.labelReplace.Name = "labelReplace";
			this.labelReplace.Size = new System.Drawing.Size(84, 12);
			this.labelReplace.TabIndex = 6;
			this.labelReplace.Text = "置換する文字列";
			// 
			// comboBoxFind
			// 
			this.comboBoxFind.FormattingEnabled = true;
			this.comboBoxFind.Location = new System.Drawing.Point(19, 49);
			this.comboBoxFind.Name = "comboBoxFind";
			this.comboBoxFind.Size = new System.Drawing.Size(227, 20);
			this.comboBoxFind.TabIndex = 7;
			this.comboBoxFind.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.comboBoxFind_KeyPress);
			this.comboBoxFind.TextChanged += new System.EventHandler(this.comboBoxFind_TextChanged);
			// 履歴の選択でもボタンを更新する (Mono では履歴を選んだとき TextChanged が来ないことがある)
			this.comboBoxFind.SelectedIndexChanged += new System.EventHandler(this.comboBoxFind_TextChanged);
			// 
			// comboBoxReplace
			// 
			this.comboBoxReplace.FormattingEnabled = true;
			this.comboBoxReplace.Location = new System.Drawing.Point(19, 96);
			this.comboBoxReplace.Name = "comboBoxReplace";
			this.comboBoxReplace.Size = new System.Drawing.Size(227, 20);
			this.comboBoxReplace.TabIndex = 8;
			this.comboBoxReplace.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.comboBoxReplace_KeyPress);
			// 
			// checkBoxMatchCase
			// 
			this.checkBoxMatchCase.AutoSize = true;
			this.checkBoxMatchCase.Location = new System.Drawing.Point(19, 132);
			this.checkBoxMatchCase.Name = "checkBoxMatchCase";
			this.checkBoxMatchCase.Size = new System.Drawing.Size(137, 16);
			this.checkBoxMatchCase.TabIndex = 9;
			this.checkBoxMatchCase.Text = "大文字と小文字を区別";
			this.checkBoxMatchCase.UseVisualStyleBackColor = true;
			// 
			// checkBoxWholeWord
			// 
			this.checkBoxWholeWord.AutoSize = true;
			this.checkBoxWholeWord.Location = new System.Drawing.Point(19, 154);
			this.checkBoxWholeWord.Name = "checkBoxWholeWord";
			this.checkBoxWholeWord.Size = new System.Drawing.Size(72, 16);
			this.checkBoxWholeWord.TabIndex = 10;
			this.checkBoxWholeWord.Text = "完全一致";
			this.checkBoxWholeWord.UseVisualStyleBackColor = true;
			// 
			// checkBoxReverse
			// 
			this.checkBoxReverse.AutoSize = true;
			this.checkBoxReverse.Location = new System.Drawing.Point(164, 132);
			this.checkBoxReverse.Name = "checkBoxReverse";
			this.checkBoxReverse.Size = new System.Drawing.Size(70, 16);
			this.checkBoxReverse.TabIndex = 11;
			this.checkBoxReverse.Text = "上へ検索";
			this.checkBoxReverse.UseVisualStyleBackColor = true;
			// 
			// buttonHighrightAll
			// 
			this.buttonHighrightAll.Location = new System.Drawing.Point(20, 264);
			this.buttonHighrightAll.Name = "buttonHighrightAll";
			this.buttonHighrightAll.Size = new System.Drawing.Size(115, 21);
			this.buttonHighrightAll.TabIndex = 12;
			this.buttonHighrightAll.Text = "ハイライト(&H)";
			this.buttonHighrightAll.UseVisualStyleBackColor = true;
			this.buttonHighrightAll.Visible = false;
			this.buttonHighrightAll.Click += new System.EventHandler(this.buttonHighrightAll_Click);
			// 
			// comboBoxFolder
			// 
			this.comboBoxFolder.FormattingEnabled = true;
			this.comboBoxFolder.Location = new System.Drawing.Point(19, 96);
			this.comboBoxFolder.Name = "comboBoxFolder";
			this.comboBoxFolder.Size = new System.Drawing.Size(227, 20);
			this.comboBoxFolder.TabIndex = 13;
			// 
			// labelFolder
			// 
			this.labelFolder.AutoSize = true;
			this.labelFolder.Location = new System.Drawing.Point(18, 78);
			this.labelFolder.Name = "labelFolder";
			this.labelFolder.Size = new System.Drawing.Size(83, 12);
			this.labelFolder.TabIndex = 14;
			this.labelFolder.Text = "検索するフォルダ";
			// 
			// buttonFolder
			// 
			this.buttonFolder.Location = new System.Drawing.Point(252, 95);
			this.buttonFolder.Name = "buttonFolder";
			this.buttonFolder.Size = new System.Drawing.Size(27, 21);
			this.buttonFolder.TabIndex = 15;
			this.buttonFolder.Text = "...";
			this.buttonFolder.UseVisualStyleBackColor = true;
			this.buttonFolder.Visible = false;
			this.buttonFolder.Click += new System.EventHandler(this.buttonFolder_Click);
			// 
			// toolStripFolderFind
			// 
			this.toolStripFolderFind.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.toolStripButtonFolderFind,
				this.toolStripButtonZipFind});
			this.toolStripFolderFind.Location = new System.Drawing.Point(0, 25);
			this.toolStripFolderFind.Name = "toolStripFolderFind";
			this.toolStripFolderFind.Size = new System.Drawing.Size(292, 25);
			this.toolStripFolderFind.TabIndex = 16;
			this.toolStripFolderFind.Text = "toolStrip1";
			// 
			// toolStripButtonFolderFind
			// 
			this.toolStripButtonFolderFind.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.toolStripButtonFolderFind.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonFolderFind.Image")));
			this.toolStripButtonFolderFind.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButtonFolderFind.Name = "toolStripButtonFolderFind";
			this.toolStripButtonFolderFind.Size = new System.Drawing.Size(78, 22);
			this.toolStripButtonFolderFind.Text = "フォルダの検索";
			this.toolStripButtonFolderFind.Click += new System.EventHandler(this.toolStripButtonFolderFind_Click);
			// 
			// toolStripButtonZipFind
			// 
			this.toolStripButtonZipFind.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.toolStripButtonZipFind.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonZipFind.Image")));
			this.toolStripButtonZipFind.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButtonZipFind.Name = "toolStripButtonZipFind";
			this.toolStripButtonZipFind.Size = new System.Drawing.Size(101, 22);
			this.toolStripButtonZipFind.Text = "圧縮ファイルの検索";
			this.toolStripButtonZipFind.Click += new System.EventHandler(this.toolStripButtonZipFind_Click);
			// 
			// buttonFindNext
			// 
			this.buttonFindNext.Enabled = false;
			this.buttonFindNext.Location = new System.Drawing.Point(19, 203);
			this.buttonFindNext.Name = "buttonFindNext";
			this.buttonFindNext.Size = new System.Drawing.Size(115, 21);
			this.buttonFindNext.TabIndex = 17;
			this.buttonFindNext.Text = "次を検索(&F)";
			this.buttonFindNext.UseVisualStyleBackColor = true;
			this.buttonFindNext.Click += new System.EventHandler(this.buttonFindNext_Click);
			// 
			// comboBoxZip
			// 
			this.comboBoxZip.FormattingEnabled = true;
			this.comboBoxZip.Location = new System.Drawing.Point(19, 96);
			this.comboBoxZip.Name = "comboBoxZip";
			this.comboBoxZip.Size = new System.Drawing.Size(227, 20);
			this.comboBoxZip.TabIndex = 18;
			// 
			// checkBoxSubDirectory
			// 
			this.checkBoxSubDirectory.AutoSize = true;
			this.checkBoxSubDirectory.Location = new System.Drawing.Point(19, 154);
			this.checkBoxSubDirectory.Name = "checkBoxSubDirectory";
			this.checkBoxSubDirectory.Size = new System.Drawing.Size(109, 16);
			this.checkBoxSubDirectory.TabIndex = 19;
			this.checkBoxSubDirectory.Text = "サブフォルダを含む";
			this.checkBoxSubDirectory.UseVisualStyleBackColor = true;
			// 
			// JSFindAndReplaceForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(292, 297);
			this.Controls.Add(this.checkBoxSubDirectory);
			this.Controls.Add(this.comboBoxZip);
			this.Controls.Add(this.buttonFindNext);
			this.Controls.Add(this.toolStripFolderFind);
			this.Controls.Add(this.buttonFolder);
			this.Controls.Add(this.labelFolder);
			this.Controls.Add(this.comboBoxFolder);
			this.Controls.Add(this.buttonHighrightAll);
			this.Controls.Add(this.checkBoxReverse);
			this.Controls.Add(this.checkBoxWholeWord);
			this.Controls.Add(this.checkBoxMatchCase);
			this.Controls.Add(this.comboBoxReplace);
			this.Controls.Add(this.comboBoxFind);
			this.Controls.Add(this.labelReplace);
			this.Controls.Add(this.labelFind);
			this.Controls.Add(this.buttonReplaceAll);
			this.Controls.Add(this.buttonReplace);
			this.Controls.Add(this.buttonFindAll);
			this.Controls.Add(this.toolStripFindAndReplace);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Name = "JSFindAndReplaceForm";
			this.ShowInTaskbar = false;
			this.Text = "検索&置換";
			this.toolStripFindAndReplace.ResumeLayout(false);
			this.toolStripFindAndReplace.PerformLayout();
			this.toolStripFolderFind.ResumeLayout(false);
			this.toolStripFolderFind.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
