/*
 * Shows the licence text of each bundled component. The list gets the IDS_DLLS names plus the
 * GUI's own name, the first row starts selected, and each selection change looks up the text by
 * display name in getDetail.
 */
using System;
using System.Windows.Forms;

namespace JavaSeed.Forms
{
	/// <summary>
	/// 使用しているソフトウェアの著作権を表示するダイアログです。
	/// </summary>
	internal class JSLicenseForm : Form {
		public JSLicenseForm() {
			InitializeComponent();

			foreach (string name in JSDefines.IDS_DLLS) {
				listViewSoft.Items.Add(name);
			}
			listViewSoft.Items.Add(JSDefines.LICENSE_NAME_JAVA_SEED_GUI);
			// Items[0] always exists, because the GUI's own name is added even when IDS_DLLS is
			// empty.
			listViewSoft.Items[0].Selected = true;
			textBoxDetail.Text = getDetail(listViewSoft.Items[0].Text);
		}

		//ソフトウェア名から著作権情報を取得します。
		private string getDetail(string name) {
			// Names are matched exactly, and any name without a branch here shows an empty text.
			if (name == JSDefines.LICENSE_NAME_JAVA_SEED) {
				return JSDefines.LICENSE_DETAIL_JAVA_SEED;
			} else if (name == JSDefines.LICENSE_NAME_JAVA_SEED_GUI) {
				return JSDefines.LICENSE_DETAIL_JAVA_SEED_GUI;
			} else if (name == JSDefines.LICENSE_NAME_IONICZIP) {
				return JSDefines.LICENSE_DETAIL_IONICZIP;
			} else if (name == JSDefines.LICENSE_NAME_WEIFENLUO_WINFORMSUI_DOCKING) {
				return JSDefines.LICENSE_DETAIL_WEIFENLUO_WINFORMSUI_DOCKING;
			} else if (name == JSDefines.LICENSE_NAME_ICSHARPCODE_TEXTEDITOR) {
				return JSDefines.LICENSE_DETAIL_ICSHARPCODE_TEXTEDITOR;
			}
			return String.Empty;
		}

		private void listViewSoft_SelectedIndexChanged(object sender, EventArgs e) {
			// SelectedIndexChanged also fires when the selection is cleared, so with no selection
			// the previous text stays.
			if (listViewSoft.SelectedItems.Count > 0) {
				textBoxDetail.Text = getDetail(listViewSoft.SelectedItems[0].Text);
			}
		}

		#region Windows フォーム デザイナで生成されたコード
		private ListView     listViewSoft;
		private ColumnHeader columnHeaderSoftName;
		private TextBox      textBoxDetail;
		private Button       buttonOK;

		private void InitializeComponent() {
			this.listViewSoft = new ListView();
			this.columnHeaderSoftName = new ColumnHeader();
			this.textBoxDetail = new TextBox();
			this.buttonOK = new Button();
			this.SuspendLayout();
			// 
			// listViewSoft
			// 
			this.listViewSoft.Columns.Add(this.columnHeaderSoftName);
			this.listViewSoft.FullRowSelect = true;
			this.listViewSoft.HideSelection = false;
			this.listViewSoft.Location = new System.Drawing.Point(12, 12);
			this.listViewSoft.MultiSelect = false;
			this.listViewSoft.Name = "listViewSoft";
			this.listViewSoft.Size = new System.Drawing.Size(220, 240);
			this.listViewSoft.View = View.Details;
			this.listViewSoft.SelectedIndexChanged += new EventHandler(this.listViewSoft_SelectedIndexChanged);
			this.columnHeaderSoftName.Text = JSDefines.LICENSE_COLUMN_SOFT_NAME;
			this.columnHeaderSoftName.Width = 200;
			// 
			// textBoxDetail
			// 
			this.textBoxDetail.Location = new System.Drawing.Point(240, 12);
			this.textBoxDetail.Multiline = true;
			this.textBoxDetail.Name = "textBoxDetail";
			this.textBoxDetail.ReadOnly = true;
			this.textBoxDetail.ScrollBars = ScrollBars.Vertical;
			this.textBoxDetail.Size = new System.Drawing.Size(340, 240);
			// 
			// buttonOK
			// 
			this.buttonOK.DialogResult = DialogResult.OK;
			this.buttonOK.Location = new System.Drawing.Point(480, 262);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(100, 24);
			this.buttonOK.Text = "OK";
			// 
			// JSLicenseForm
			// 
			this.AcceptButton = this.buttonOK;
			this.CancelButton = this.buttonOK;
			this.ClientSize = new System.Drawing.Size(592, 298);
			this.Controls.Add(this.listViewSoft);
			this.Controls.Add(this.textBoxDetail);
			this.Controls.Add(this.buttonOK);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "JSLicenseForm";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = JSDefines.LICENSE_NAME;
			this.ResumeLayout(false);
		}
		#endregion
	}
}
