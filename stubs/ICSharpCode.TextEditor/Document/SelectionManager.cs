// Stand-in for the ICSharpCode.TextEditor package, which no registry here serves.
using System.Collections.Generic;

namespace ICSharpCode.TextEditor.Document
{
	public interface ISelection
	{
		TextLocation StartPosition { get; }
		TextLocation EndPosition { get; }
		int Offset { get; }
	}

	internal sealed class DefaultSelection : ISelection
	{
		readonly IDocument document;
		readonly int offset;
		readonly int endOffset;

		internal DefaultSelection(IDocument document, int offset, int endOffset)
		{
			this.document = document;
			this.offset = offset;
			this.endOffset = endOffset;
		}

		public TextLocation StartPosition
		{
			get { return document.OffsetToPosition(offset); }
		}

		public TextLocation EndPosition
		{
			get { return document.OffsetToPosition(endOffset); }
		}

		public int Offset
		{
			get { return offset; }
		}
	}

	/// <summary>The selection of a TextArea: none or one range, shown as the box's selection.</summary>
	public class SelectionManager
	{
		readonly TextArea textArea;
		int start = -1;
		int end = -1;

		internal SelectionManager(TextArea textArea)
		{
			this.textArea = textArea;
		}

		/// <summary>Start offset, or -1 when nothing is selected (no reading of the box).</summary>
		internal int Start
		{
			get { return start; }
		}

		internal int End
		{
			get { return end; }
		}

		internal void SetOffsets(int start, int end)
		{
			if (start == end) {
				start = end = -1;
			}
			this.start = start < end ? start : end;
			this.end = start < end ? end : start;
		}

		public bool HasSomethingSelected
		{
			get {
				textArea.ReadBox();
				return start >= 0;
			}
		}

		public string SelectedText
		{
			get {
				return HasSomethingSelected ? textArea.Document.GetText(start, end - start) : string.Empty;
			}
		}

		/// <summary>A new list each time, with the one selection or empty.</summary>
		public List<ISelection> SelectionCollection
		{
			get {
				List<ISelection> list = new List<ISelection>();
				if (HasSomethingSelected) {
					list.Add(new DefaultSelection(textArea.Document, start, end));
				}
				return list;
			}
		}

		/// <summary>Selects from startPosition to endPosition; the caret does not move.</summary>
		public void SetSelection(TextLocation startPosition, TextLocation endPosition)
		{
			textArea.ReadBox();
			SetOffsets(textArea.Doc.PositionToOffset(startPosition), textArea.Doc.PositionToOffset(endPosition));
			textArea.WriteBox();
		}

		public void ClearSelection()
		{
			textArea.ReadBox();
			SetOffsets(-1, -1);
			textArea.WriteBox();
		}

		/// <summary>Deletes the selected text; the caret goes to where it was.</summary>
		public void RemoveSelectedText()
		{
			if (HasSomethingSelected) {
				textArea.Doc.Replace(start, end - start, string.Empty, true);
			}
		}
	}
}
