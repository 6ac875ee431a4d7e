// Stand-in for the ICSharpCode.TextEditor package, which no registry here serves.
using System.Windows.Forms;

namespace ICSharpCode.TextEditor.Actions
{
	public interface IEditAction
	{
		void Execute(TextArea textArea);
	}

	/// <summary>Moves the selected text to the clipboard.</summary>
	public class Cut : IEditAction
	{
		public void Execute(TextArea textArea)
		{
			if (textArea.SelectionManager.HasSomethingSelected) {
				Clipboard.SetText(textArea.SelectionManager.SelectedText);
				textArea.SelectionManager.RemoveSelectedText();
			}
		}
	}

	/// <summary>Copies the selected text to the clipboard.</summary>
	public class Copy : IEditAction
	{
		public void Execute(TextArea textArea)
		{
			if (textArea.SelectionManager.HasSomethingSelected) {
				Clipboard.SetText(textArea.SelectionManager.SelectedText);
			}
		}
	}

	/// <summary>Puts the clipboard's text in place of the selection, or at the caret.</summary>
	public class Paste : IEditAction
	{
		public void Execute(TextArea textArea)
		{
			if (Clipboard.ContainsText()) {
				textArea.InsertString(Clipboard.GetText());
			}
		}
	}

	/// <summary>Deletes the selection, or the character (or line break) after the caret.</summary>
	public class Delete : IEditAction
	{
		public void Execute(TextArea textArea)
		{
			if (textArea.SelectionManager.HasSomethingSelected) {
				textArea.SelectionManager.RemoveSelectedText();
				return;
			}
			int offset = textArea.Caret.Offset;
			int length = textArea.Doc.TextLength - offset;
			if (length > 0) {
				length = (length > 1 && textArea.Doc.GetText(offset, 2) == "\r\n") ? 2 : 1;
				textArea.Doc.Replace(offset, length, string.Empty, true);
			}
		}
	}
}
