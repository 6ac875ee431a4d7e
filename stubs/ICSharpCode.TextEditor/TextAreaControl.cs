// Stand-in for the ICSharpCode.TextEditor package, which no registry here serves.
using System.Windows.Forms;
using ICSharpCode.TextEditor.Document;

namespace ICSharpCode.TextEditor
{
	/// <summary>The view part of a TextEditorControl.</summary>
	public class TextAreaControl
	{
		readonly TextArea textArea;

		internal TextAreaControl(TextArea textArea)
		{
			this.textArea = textArea;
		}

		public TextArea TextArea
		{
			get { return textArea; }
		}

		public SelectionManager SelectionManager
		{
			get { return textArea.SelectionManager; }
		}

		public Caret Caret
		{
			get { return textArea.Caret; }
		}

		/// <summary>Scrolls the box so that the line and column are visible.</summary>
		public void ScrollTo(int line, int column)
		{
			textArea.ReadBox();
			textArea.Box.Select(textArea.Doc.PositionToOffset(new TextLocation(column, line)), 0);
			textArea.Box.ScrollToCaret();
			textArea.WriteBox();
		}
	}

	/// <summary>
	/// Caret, selection and editing of a TextEditorControl. The box shows the selection, or the caret
	/// when nothing is selected; a selection made in the box by the user is taken over when the
	/// caret or the selection is next read.
	/// </summary>
	public class TextArea
	{
		readonly DefaultDocument document;
		readonly TextBox box;
		readonly SelectionManager selectionManager;
		readonly Caret caret;
		int caretOffset;
		int shownStart = -1;
		int shownLength = -1;

		internal TextArea(DefaultDocument document, TextBox box)
		{
			this.document = document;
			this.box = box;
			selectionManager = new SelectionManager(this);
			caret = new Caret(this);
			document.Replaced += delegate(int offset) {
				selectionManager.SetOffsets(-1, -1);
				caretOffset = offset;
				WriteBox();
			};
			document.Typed += delegate() {
				shownStart = -1;
			};
		}

		public IDocument Document
		{
			get { return document; }
		}

		internal DefaultDocument Doc
		{
			get { return document; }
		}

		internal TextBox Box
		{
			get { return box; }
		}

		public SelectionManager SelectionManager
		{
			get { return selectionManager; }
		}

		public Caret Caret
		{
			get { return caret; }
		}

		/// <summary>False: an edit action leaves the selection as it is.</summary>
		public bool AutoClearSelection
		{
			get { return false; }
		}

		internal int CaretOffset
		{
			get { return caretOffset; }
			set { caretOffset = value; }
		}

		/// <summary>Replaces the selection by str, or inserts it at the caret; the caret goes after it.</summary>
		public void InsertString(string str)
		{
			ReadBox();
			if (selectionManager.Start >= 0) {
				document.Replace(selectionManager.Start, selectionManager.End - selectionManager.Start, str, true);
			} else {
				document.Replace(caretOffset, 0, str, true);
			}
		}

		/// <summary>Takes over the box's selection if the user changed it since WriteBox.</summary>
		internal void ReadBox()
		{
			int start = box.SelectionStart;
			int length = box.SelectionLength;
			if (start != shownStart || length != shownLength) {
				selectionManager.SetOffsets(start, start + length);
				caretOffset = start + length;
				shownStart = start;
				shownLength = length;
			}
		}

		/// <summary>Shows the selection, or the caret, in the box.</summary>
		internal void WriteBox()
		{
			int length = document.TextLength;
			caretOffset = System.Math.Min(caretOffset, length);
			if (selectionManager.Start >= 0) {
				int end = System.Math.Min(selectionManager.End, length);
				selectionManager.SetOffsets(System.Math.Min(selectionManager.Start, end), end);
			}
			if (selectionManager.Start >= 0) {
				box.Select(selectionManager.Start, selectionManager.End - selectionManager.Start);
			} else {
				box.Select(caretOffset, 0);
			}
			shownStart = box.SelectionStart;
			shownLength = box.SelectionLength;
		}
	}
}
