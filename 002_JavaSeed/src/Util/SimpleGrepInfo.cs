/*
 * One grep match: an identifier, the file path, the line number and the matched text. All values
 * are set through the constructor.
 */
using System.Windows.Forms;

namespace JavaSeed.Util
{
    /// <summary>
    /// 簡易版Grep情報クラス
    /// </summary>
    class SimpleGrepInfo
    {
        public SimpleGrepInfo(int id, string path, int line, string text)
        {
            m_id         = id;
            m_pathOfFile = path;
            m_nLine      = line;
            m_text       = text;
        }

        public int Identifier
        {
            get
            {
                return m_id;
            }
        }
        public string FileName
        {
            get
            {
                return m_pathOfFile;
            }
            // The file path is the only value that can be changed after construction.
            set
            {
                m_pathOfFile = value;
            }
        }
        public int Line
        {
            get
            {
                return m_nLine;
            }
        }
        public string Text
        {
            get
            {
                return m_text;
            }
        }

        private int    m_id;
        private int    m_nLine;
        private string m_pathOfFile = string.Empty;
        private string m_text = string.Empty;

    }
}
