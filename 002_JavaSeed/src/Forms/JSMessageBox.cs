/*
 * Wraps MessageBox.Show so each message box gets this form's Owner as its parent window and
 * appears over it.
 */
using System;
using System.Windows.Forms;

namespace JavaSeed.Forms
{
	/// <summary>
	/// オーナーを指定して表示するメッセージボックスです。
	/// </summary>
	internal class JSMessageBox : Form {
		/// <summary>
		/// Ownerの上にメッセージボックスを表示します。
		/// </summary>
		public DialogResult Show(string text, string caption, MessageBoxButtons buttons) {
			return MessageBox.Show(this.Owner, text, caption, buttons);
		}
	}
}
