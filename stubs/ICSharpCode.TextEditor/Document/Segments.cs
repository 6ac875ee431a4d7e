// Stand-in for the ICSharpCode.TextEditor package, which no registry here serves.
namespace ICSharpCode.TextEditor.Document
{
	/// <summary>A range of the text: offset and length.</summary>
	public class AbstractSegment
	{
		protected int offset = -1;
		protected int length = -1;

		public int Offset
		{
			get { return offset; }
		}

		public int Length
		{
			get { return length; }
		}
	}

	/// <summary>A line of the text; Length does not count the line break.</summary>
	public sealed class LineSegment : AbstractSegment
	{
		readonly int lineNumber;

		internal LineSegment(int lineNumber, int offset, int length)
		{
			this.lineNumber = lineNumber;
			this.offset = offset;
			this.length = length;
		}

		/// <summary>0-based.</summary>
		public int LineNumber
		{
			get { return lineNumber; }
		}
	}
}
