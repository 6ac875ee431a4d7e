/*
 * A password prompt for encrypted archives. The caller sets FileName, calls ShowDialog and reads
 * Password when the result is OK. ShowDialog may be called from a worker thread; it then re-runs
 * itself on the owner's UI thread and hands the result back.
 */
using System;
using System.Windows.Forms;

namespace JavaSeed.Util
{
	/// <summary>
	/// 暗号化された圧縮ファイルのパスワードを入力するダイアログです
	/// </summary>
	internal class JSPasswordForm : Form {
		/// <summary>
		/// パスワードを求めるファイル名です
		/// </summary>
		public string FileName {
			get {return labelFileName.Text;}
			set {labelFileName.Text = value;}
		}

		/// <summary>
		/// 入力されたパスワードです
		/// </summary>
		public string Password {
			get {return textBoxPassword.Text;}
		}

		public JSPasswordForm() {
			InitializeComponent();
		}

		public void Clear() {
			labelFileName.Text = String.Empty;
			textBoxPassword.Text = String.Empty;
		}

		/// <summary>
		/// JSDecompiler と SimpleZip は作業スレッドから呼ぶので、そのときは
		/// オーナー(無ければメインフォーム)のスレッドでダイアログを表示します
		/// </summary>
		public new DialogResult ShowDialog() {
			// Without an Owner, the first open form becomes the parent. With no forms open, the
			// dialog is shown unowned and the thread check is skipped.
			Form owner = (this.Owner != null) ? this.Owner : (Application.OpenForms.Count > 0 ? Application.OpenForms[0] : null);
			if (owner != null && owner.InvokeRequired) {
				return (DialogResult)owner.Invoke(new Func<DialogResult>(this.ShowDialog));
			}
			// Emptied on each showing, so an earlier entry is not offered again.
			textBoxPassword.Text = String.Empty;
			return base.ShowDialog(owner);
		}

		#region Windows フォーム デザイナで生成されたコード
		private System.Windows.Forms.Label labelFileName;
		private System.Windows.Forms.Label labelPassword;
		private System.Windows.Forms.TextBox textBoxPassword;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonCancel;

		private void InitializeComponent() {
			this.labelFileName = new System.Windows.Forms.Label();
			this.labelPassword = new System.Windows.Forms.Label();
			this.textBoxPassword = new System.Windows.Forms.TextBox();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// labelFileName
			// 
			this.labelFileName.AutoEllipsis = true;
			this.labelFileName.Location = new System.Drawing.Point(12, 9);
			this.labelFileName.Name = "labelFileName";
			this.labelFileName.Size = new System.Drawing.Size(268, 12);
			this.labelFileName.TabIndex = 0;
			// 
			// labelPassword
			// 
			this.labelPassword.AutoSize = true;
			this.labelPassword.Location = new System.Drawing.Point(12, 30);
			this.labelPassword.Name = "labelPassword";
			this.labelPassword.Size = new System.Drawing.Size(52, 12);
			this.labelPassword.TabIndex = 1;
			this.labelPassword.Text = "パスワード";
			// 
			// textBoxPassword
			// 
			this.textBoxPassword.Location = new System.Drawing.Point(12, 47);
			this.textBoxPassword.Name = "textBoxPassword";
			this.textBoxPassword.PasswordChar = '*';
			this.textBoxPassword.Size = new System.Drawing.Size(268, 19);
			this.textBoxPassword.TabIndex = 2;
			// 
			// buttonOK
			// 
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.Location = new System.Drawing.Point(124, 76);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(75, 23);
			this.buttonOK.TabIndex = 3;
			this.buttonOK.Text = "OK";
			this.buttonOK.UseVisualStyleBackColor = true;
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(205, 76);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(75, 23);
			this.buttonCancel.TabIndex = 4;
			this.buttonCancel.Text = "キャンセル";
			this.buttonCancel.UseVisualStyleBackColor = true;
			// 
			// JSPasswordForm
			// 
			this.AcceptButton = this.buttonOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(292, 111);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.textBoxPassword);
			this.Controls.Add(this.labelPassword);
			this.Controls.Add(this.labelFileName);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "JSPasswordForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "パスワード";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
