/*
 * Lists search hits in a docked tool window. SetResult fills one row per SimpleGrepInfo, keeps
 * that info in the row's Tag and remembers the source editor. Activating a row raises ResultOpen
 * with that source and the row's file name and line, so the owner can jump to the hit.
 */
using System;
using System.Collections;
using System.Windows.Forms;

using JavaSeed.Util;

namespace JavaSeed.Forms
{
	/// <summary>
	/// 検索結果を一覧表示するツールウィンドウです。
	/// </summary>
	internal class JSFindResultDockForm : JSToolDockForm {
		// 結果を開くイベントです。sourceは「すべて検索」したエディタ(フォルダ・ZIP内検索ではnull)です。
		public delegate void ResultOpenEventHandler(object sender, object source, string path, int line);
		public event ResultOpenEventHandler ResultOpen;

		// 結果の出所(「すべて検索」のエディタ)
		private object m_source = null;

		public JSFindResultDockForm() {
			InitializeComponent();
			this.listViewResult.DoubleBuffer = true;
		}

		/// <summary>
		/// 検索結果を表示します。arrayTextはSimpleGrepInfoの一覧(後ろから前の順)です。
		/// </summary>
		public void SetResult(object source, string textFind, ArrayList arrayText) {
			m_source = source;
			int lineMin = 0;
			int lineMax = 0;
			listViewResult.BeginUpdate();
			listViewResult.Items.Clear();
			if (arrayText != null) {
				// 一覧は見つかった順の逆なので、後ろから追加する
				for (int i = arrayText.Count - 1; i >= 0; i--) {
					SimpleGrepInfo info = (SimpleGrepInfo)arrayText[i];
					ListViewItem item = new ListViewItem(new string[] {
						info.FileName, info.Line.ToString(), textFind, info.Text});
					item.Tag = info;
					listViewResult.Items.Add(item);
					if (lineMin == 0 || info.Line < lineMin) lineMin = info.Line;
					if (info.Line > lineMax) lineMax = info.Line;
				}
			}
			columnHeaderLine.Text = String.Format(JSDefines.IDS_LINE_NUMBER, lineMin, lineMax);
			listViewResult.EndUpdate();
		}

		//結果がダブルクリック(Enter)されたときに呼び出されます。
		private void listViewResult_ItemActivate(object sender, EventArgs e) {
			// Nothing happens with no selection or no subscriber; MultiSelect is off, so the first
			// selected item is the only one.
			if (listViewResult.SelectedItems.Count == 0 || ResultOpen == null) {
				return;
			}
			SimpleGrepInfo info = (SimpleGrepInfo)listViewResult.SelectedItems[0].Tag;
			ResultOpen(this, m_source, info.FileName, info.Line);
		}

		#region Windows フォーム デザイナで生成されたコード
		private DoubleBufferedListView listViewResult;
		private ColumnHeader columnHeaderPlace;
		private ColumnHeader columnHeaderLine;
		private ColumnHeader columnHeaderString;
		private ColumnHeader columnHeaderMatchLine;

		private void InitializeComponent() {
			this.listViewResult = new DoubleBufferedListView();
			this.columnHeaderPlace = new ColumnHeader();
			this.columnHeaderLine = new ColumnHeader();
			this.columnHeaderString = new ColumnHeader();
			this.columnHeaderMatchLine = new ColumnHeader();
			this.SuspendLayout();
			// 
			// listViewResult
			// 
			this.listViewResult.Columns.AddRange(new ColumnHeader[] {
				this.columnHeaderPlace,
				this.columnHeaderLine,
				this.columnHeaderString,
				this.columnHeaderMatchLine});
			this.listViewResult.Dock = DockStyle.Fill;
			this.listViewResult.FullRowSelect = true;
			this.listViewResult.HideSelection = false;
			this.listViewResult.MultiSelect = false;
			this.listViewResult.Name = "listViewResult";
			this.listViewResult.View = View.Details;
			this.listViewResult.ItemActivate += new EventHandler(this.listViewResult_ItemActivate);
			this.columnHeaderPlace.Text = JSDefines.IDS_FIND_PLACE;
			this.columnHeaderPlace.Width = 250;
			this.columnHeaderLine.Text = String.Format(JSDefines.IDS_LINE_NUMBER, 0, 0);
			this.columnHeaderLine.Width = 100;
			this.columnHeaderString.Text = JSDefines.IDS_FIND_STRING;
			this.columnHeaderString.Width = 100;
			this.columnHeaderMatchLine.Text = JSDefines.IDS_FIND_MATCH_LINE;
			this.columnHeaderMatchLine.Width = 400;
			// 
			// JSFindResultDockForm
			// 
			this.ClientSize = new System.Drawing.Size(600, 160);
			this.Controls.Add(this.listViewResult);
			this.HideOnClose = true;
			this.Name = "JSFindResultDockForm";
			this.ShowHint = WeifenLuo.WinFormsUI.Docking.DockState.DockBottom;
			this.TabText = "検索結果";
			this.Text = "検索結果";
			this.ResumeLayout(false);
		}
		#endregion
	}
}
