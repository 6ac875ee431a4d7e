// Stand-in for the ICSharpCode.TextEditor package, which no registry here serves.
namespace ICSharpCode.TextEditor.Document
{
	public static class TextUtilities
	{
		/// <summary>The start of the identifier (letters, digits, '_') that ends at or runs through offset, within its line.</summary>
		public static int FindWordStart(IDocument document, int offset)
		{
			LineSegment line = document.GetLineSegmentForOffset(offset);
			string text = document.GetText(line.Offset, line.Length);
			int i = offset - line.Offset;
			while (i > 0 && IsWordPart(text[i - 1])) {
				i--;
			}
			return line.Offset + i;
		}

		/// <summary>The end of the identifier that starts at or runs through offset, within its line.</summary>
		public static int FindWordEnd(IDocument document, int offset)
		{
			LineSegment line = document.GetLineSegmentForOffset(offset);
			string text = document.GetText(line.Offset, line.Length);
			int i = offset - line.Offset;
			while (i < text.Length && IsWordPart(text[i])) {
				i++;
			}
			return line.Offset + i;
		}

		static bool IsWordPart(char c)
		{
			return char.IsLetterOrDigit(c) || c == '_';
		}
	}
}
