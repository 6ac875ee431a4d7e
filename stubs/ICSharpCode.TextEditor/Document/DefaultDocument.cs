// Stand-in for the ICSharpCode.TextEditor package, which no registry here serves.
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ICSharpCode.TextEditor.Document
{
	/// <summary>
	/// The document of a TextEditorControl. It keeps a copy of the text of the control's TextBox:
	/// changes made here are written to the box, and typing in the box is read back (TextChanged).
	/// Line breaks are "\r\n", "\n" or "\r", as in the text.
	/// </summary>
	internal sealed class DefaultDocument : IDocument
	{
		readonly TextBox box;
		readonly UndoStack undoStack;
		readonly ITextEditorProperties properties = new DefaultTextEditorProperties();
		string text = string.Empty;
		int[] lineStarts;
		bool writing;

		public event DocumentEventHandler DocumentChanged;

		/// <summary>After a change made through Replace or TextContent, with the offset where the caret goes.</summary>
		internal event Action<int> Replaced;

		/// <summary>After the text was changed in the box by the user.</summary>
		internal event Action Typed;

		internal DefaultDocument(TextBox box)
		{
			this.box = box;
			undoStack = new UndoStack(this);
			HighlightingStrategy = HighlightingManager.Manager.FindHighlighterForFile(null);
			box.TextChanged += new EventHandler(BoxTextChanged);
		}

		public IHighlightingStrategy HighlightingStrategy { get; set; }

		public ITextEditorProperties TextEditorProperties
		{
			get { return properties; }
		}

		public UndoStack UndoStack
		{
			get { return undoStack; }
		}

		/// <summary>Setting it clears the undo stack.</summary>
		internal string TextContent
		{
			get { return text; }
			set {
				text = value ?? string.Empty;
				lineStarts = null;
				writing = true;
				try {
					box.Text = text;
				} finally {
					writing = false;
				}
				undoStack.Clear();
				if (Replaced != null) {
					Replaced(0);
				}
				OnDocumentChanged();
			}
		}

		internal int TextLength
		{
			get { return text.Length; }
		}

		public string GetText(int offset, int length)
		{
			return text.Substring(offset, length);
		}

		/// <summary>Replaces length characters at offset by newText, in the box too; record puts it on the undo stack.</summary>
		internal void Replace(int offset, int length, string newText, bool record)
		{
			string removed = text.Substring(offset, length);
			text = text.Substring(0, offset) + newText + text.Substring(offset + length);
			lineStarts = null;
			writing = true;
			try {
				box.Select(offset, length);
				box.SelectedText = newText;
			} finally {
				writing = false;
			}
			if (record) {
				undoStack.Push(offset, removed, newText);
			}
			if (Replaced != null) {
				Replaced(offset + newText.Length);
			}
			OnDocumentChanged();
		}

		/// <summary>Typing, pasting or deleting in the box: the change is found by comparing with the old text.</summary>
		void BoxTextChanged(object sender, EventArgs e)
		{
			if (writing) {
				return;
			}
			string now = box.Text;
			int start = 0;
			int max = Math.Min(now.Length, text.Length);
			while (start < max && now[start] == text[start]) {
				start++;
			}
			int end = 0;
			while (end < max - start && now[now.Length - 1 - end] == text[text.Length - 1 - end]) {
				end++;
			}
			if (start == now.Length && start == text.Length) {
				return;
			}
			string removed = text.Substring(start, text.Length - end - start);
			string inserted = now.Substring(start, now.Length - end - start);
			text = now;
			lineStarts = null;
			undoStack.Push(start, removed, inserted);
			if (Typed != null) {
				Typed();
			}
			OnDocumentChanged();
		}

		void OnDocumentChanged()
		{
			if (DocumentChanged != null) {
				DocumentChanged(this, new DocumentEventArgs());
			}
		}

		int[] LineStarts
		{
			get {
				if (lineStarts == null) {
					List<int> starts = new List<int>();
					starts.Add(0);
					for (int i = 0; i < text.Length; i++) {
						char c = text[i];
						if (c == '\r' && i + 1 < text.Length && text[i + 1] == '\n') {
							i++;
						}
						if (c == '\r' || c == '\n') {
							starts.Add(i + 1);
						}
					}
					lineStarts = starts.ToArray();
				}
				return lineStarts;
			}
		}

		int LineOfOffset(int offset)
		{
			int line = Array.BinarySearch(LineStarts, offset);
			return line >= 0 ? line : ~line - 1;
		}

		/// <summary>Length of a line without its line break.</summary>
		int LineLength(int line)
		{
			int[] starts = LineStarts;
			if (line + 1 == starts.Length) {
				return text.Length - starts[line];
			}
			int next = starts[line + 1];
			int breakLength = (text[next - 1] == '\n' && next - 2 >= starts[line] && text[next - 2] == '\r') ? 2 : 1;
			return next - breakLength - starts[line];
		}

		int Clamp(int offset)
		{
			return Math.Max(0, Math.Min(offset, text.Length));
		}

		public TextLocation OffsetToPosition(int offset)
		{
			offset = Clamp(offset);
			int line = LineOfOffset(offset);
			return new TextLocation(offset - LineStarts[line], line);
		}

		/// <summary>The offset of a line and column; they are clamped to the text.</summary>
		internal int PositionToOffset(TextLocation position)
		{
			int line = Math.Max(0, Math.Min(position.Line, LineStarts.Length - 1));
			return LineStarts[line] + Math.Max(0, Math.Min(position.Column, LineLength(line)));
		}

		public LineSegment GetLineSegmentForOffset(int offset)
		{
			int line = LineOfOffset(Clamp(offset));
			return new LineSegment(line, LineStarts[line], LineLength(line));
		}
	}

	internal sealed class DefaultTextEditorProperties : ITextEditorProperties
	{
		/// <summary>Only normal (stream) selection exists here.</summary>
		public DocumentSelectionMode DocumentSelectionMode
		{
			get { return DocumentSelectionMode.Normal; }
		}
	}
}
