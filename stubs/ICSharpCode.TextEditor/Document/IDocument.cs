// Stand-in for the ICSharpCode.TextEditor package, which no registry here serves.
using System;

namespace ICSharpCode.TextEditor.Document
{
	/// <summary>The text of an editor, with line/offset arithmetic and an undo stack.</summary>
	public interface IDocument
	{
		/// <summary>Raised after every change of the text (typing, InsertString, Text set, undo/redo).</summary>
		event DocumentEventHandler DocumentChanged;

		/// <summary>Kept as a setting only; the stand-in does not colour the text.</summary>
		IHighlightingStrategy HighlightingStrategy { get; set; }

		ITextEditorProperties TextEditorProperties { get; }

		UndoStack UndoStack { get; }

		/// <summary>The 0-based line and column of an offset.</summary>
		TextLocation OffsetToPosition(int offset);

		/// <summary>The line holding an offset.</summary>
		LineSegment GetLineSegmentForOffset(int offset);

		string GetText(int offset, int length);
	}

	public delegate void DocumentEventHandler(object sender, DocumentEventArgs e);

	public class DocumentEventArgs : EventArgs
	{
	}

	public enum DocumentSelectionMode
	{
		Normal,
	}

	public interface ITextEditorProperties
	{
		DocumentSelectionMode DocumentSelectionMode { get; }
	}
}
