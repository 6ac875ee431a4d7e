// Stand-in for the ICSharpCode.TextEditor package, which no registry here serves.
// A UserControl holding a multi-line TextBox; the text is not coloured and the display flags are
// plain settings.
using System;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using ICSharpCode.TextEditor.Document;

namespace ICSharpCode.TextEditor
{
	public class TextEditorControl : UserControl
	{
		readonly EditorBox box;
		readonly DefaultDocument document;
		readonly TextAreaControl textAreaControl;
		int updateLevel;

		public TextEditorControl()
		{
			box = new EditorBox(this);
			document = new DefaultDocument(box);
			textAreaControl = new TextAreaControl(new TextArea(document, box));
			TabIndent = 4;
			// Mono's TextBox lays out a monospace font several times faster than a proportional one.
			Font = new Font(FontFamily.GenericMonospace, 10f);
			Controls.Add(box);
		}

		public IDocument Document
		{
			get { return document; }
		}

		/// <summary>The file the text belongs to; SaveFile sets it.</summary>
		public string FileName { get; set; }

		public TextAreaControl ActiveTextAreaControl
		{
			get { return textAreaControl; }
		}

		/// <summary>The document's text; setting it clears the undo stack.</summary>
		public override string Text
		{
			get { return document == null ? string.Empty : document.TextContent; }
			set {
				if (document != null) {
					document.TextContent = value;
				}
			}
		}

		public bool ShowSpaces { get; set; }

		public bool ShowTabs { get; set; }

		public int TabIndent { get; set; }

		public bool ShowLineNumbers { get; set; }

		public bool ShowEOLMarkers { get; set; }

		public bool ShowHRuler { get; set; }

		public bool ShowInvalidLines { get; set; }

		public bool ShowVRuler { get; set; }

		public void Undo()
		{
			document.UndoStack.Undo();
			textAreaControl.Caret.UpdateCaretPosition();
		}

		public void Redo()
		{
			document.UndoStack.Redo();
			textAreaControl.Caret.UpdateCaretPosition();
		}

		public void BeginUpdate()
		{
			updateLevel++;
		}

		/// <summary>Repaints when the outermost BeginUpdate ends.</summary>
		public void EndUpdate()
		{
			if (updateLevel > 0 && --updateLevel == 0) {
				box.Invalidate();
			}
		}

		/// <summary>Writes the text as UTF-8 (without a byte order mark) and remembers the file name.</summary>
		public void SaveFile(string fileName)
		{
			File.WriteAllText(fileName, document.TextContent, new UTF8Encoding(false));
			FileName = fileName;
		}

		protected override void OnGotFocus(EventArgs e)
		{
			base.OnGotFocus(e);
			box.Focus();
		}

		protected override void OnContextMenuStripChanged(EventArgs e)
		{
			base.OnContextMenuStripChanged(e);
			box.ContextMenuStrip = ContextMenuStrip;
		}

		/// <summary>The box; Ctrl+Z and Ctrl+Y go to the document's undo stack instead of the box's own.</summary>
		sealed class EditorBox : TextBox
		{
			readonly TextEditorControl editor;

			internal EditorBox(TextEditorControl editor)
			{
				this.editor = editor;
				Multiline = true;
				WordWrap = false;
				AcceptsReturn = true;
				AcceptsTab = true;
				HideSelection = false;
				MaxLength = int.MaxValue;
				ScrollBars = ScrollBars.Both;
				Dock = DockStyle.Fill;
			}

			protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
			{
				if (keyData == (Keys.Control | Keys.Z)) {
					editor.Undo();
					return true;
				}
				if (keyData == (Keys.Control | Keys.Y)) {
					editor.Redo();
					return true;
				}
				return base.ProcessCmdKey(ref msg, keyData);
			}

			/// <summary>Mono's TextBox would show its own menu instead of ContextMenuStrip.</summary>
			protected override void WndProc(ref Message m)
			{
				const int WM_CONTEXTMENU = 0x007B;
				if (m.Msg == WM_CONTEXTMENU && ContextMenuStrip != null) {
					ContextMenuStrip.Show(this, PointToClient(Cursor.Position));
					return;
				}
				base.WndProc(ref m);
			}
		}
	}
}
