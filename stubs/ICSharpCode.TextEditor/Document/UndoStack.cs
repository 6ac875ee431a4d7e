// Stand-in for the ICSharpCode.TextEditor package, which no registry here serves.
using System.Collections.Generic;

namespace ICSharpCode.TextEditor.Document
{
	/// <summary>Undo/redo of the document's changes; a group undoes as one step.</summary>
	public class UndoStack
	{
		/// <summary>One change: at offset, removed was replaced by inserted.</summary>
		sealed class Change
		{
			internal int Offset;
			internal string Removed;
			internal string Inserted;
		}

		readonly DefaultDocument document;
		readonly Stack<List<Change>> undo = new Stack<List<Change>>();
		readonly Stack<List<Change>> redo = new Stack<List<Change>>();
		List<Change> group;
		int groupDepth;

		internal UndoStack(DefaultDocument document)
		{
			this.document = document;
		}

		public void StartUndoGroup()
		{
			if (groupDepth++ == 0) {
				group = new List<Change>();
			}
		}

		public void EndUndoGroup()
		{
			if (groupDepth > 0 && --groupDepth == 0) {
				if (group.Count > 0) {
					undo.Push(group);
				}
				group = null;
			}
		}

		internal void Push(int offset, string removed, string inserted)
		{
			Change change = new Change { Offset = offset, Removed = removed, Inserted = inserted };
			redo.Clear();
			if (group != null) {
				group.Add(change);
			} else {
				undo.Push(new List<Change> { change });
			}
		}

		internal void Undo()
		{
			if (undo.Count > 0) {
				List<Change> changes = undo.Pop();
				for (int i = changes.Count - 1; i >= 0; i--) {
					Change c = changes[i];
					document.Replace(c.Offset, c.Inserted.Length, c.Removed, false);
				}
				redo.Push(changes);
			}
		}

		internal void Redo()
		{
			if (redo.Count > 0) {
				List<Change> changes = redo.Pop();
				foreach (Change c in changes) {
					document.Replace(c.Offset, c.Removed.Length, c.Inserted, false);
				}
				undo.Push(changes);
			}
		}

		internal void Clear()
		{
			undo.Clear();
			redo.Clear();
		}
	}
}
