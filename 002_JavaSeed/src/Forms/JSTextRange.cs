/*
 * A text segment whose offset and length are set once, through the constructor.
 */
using ICSharpCode.TextEditor.Document;

namespace JavaSeed.Forms
{
    /// <summary>
    /// ドキュメントエリアの指定をしやすくするクラス
    /// </summary>
	public class JSTextRange : AbstractSegment 
    {
		public JSTextRange(int offset, int length)
        {
			this.offset = offset;
			this.length = length;
		}
	}
}
