// Stand-in for the ICSharpCode.TextEditor package, which no registry here serves.
using ICSharpCode.TextEditor.Document;

namespace ICSharpCode.TextEditor
{
	/// <summary>A 0-based line and column.</summary>
	public struct TextLocation
	{
		readonly int column;
		readonly int line;

		internal TextLocation(int column, int line)
		{
			this.column = column;
			this.line = line;
		}

		public int Line
		{
			get { return line; }
		}

		public int Column
		{
			get { return column; }
		}
	}

	/// <summary>The caret of a TextArea. Moving it leaves the selection as it is.</summary>
	public class Caret
	{
		readonly TextArea textArea;

		internal Caret(TextArea textArea)
		{
			this.textArea = textArea;
		}

		public int Offset
		{
			get {
				textArea.ReadBox();
				return textArea.CaretOffset;
			}
		}

		public TextLocation Position
		{
			get { return textArea.Document.OffsetToPosition(Offset); }
			set {
				textArea.ReadBox();
				textArea.CaretOffset = textArea.Doc.PositionToOffset(value);
				textArea.WriteBox();
			}
		}

		/// <summary>Shows the caret (or the selection) in the box and scrolls to it.</summary>
		public void UpdateCaretPosition()
		{
			textArea.ReadBox();
			textArea.WriteBox();
			textArea.Box.ScrollToCaret();
		}
	}
}
