/*
 * An immutable search span over a text. The search runs from Offset up to Length as an end
 * position, so Offset 5 with Length 20 ends at 20, not 25.
 */
namespace JavaSeed.Util
{
	/// <summary>
	/// 検索範囲クラス。LengthはTextの中の終了位置です(Offset から Length までを検索します)。
	/// </summary>
	public class SimpleGrepRange
	{
		private string m_text;
		private int    m_offset;
		private int    m_length;

		public SimpleGrepRange(string text, int offset, int length)
		{
			m_text   = text;
			m_offset = offset;
			m_length = length;
		}

		public string Text
		{
			get
			{
				return m_text;
			}
		}

		public int Offset
		{
			get
			{
				return m_offset;
			}
		}

		public int Length
		{
			get
			{
				return m_length;
			}
		}
	}
}
