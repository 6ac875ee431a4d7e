/*
 * Bundles the inputs of one grep run into a single object, because a thread start routine takes
 * one argument, and carries the results back in Tag. SimpleGrep and SimpleZip fill in the inputs
 * and their workers store the hit list in Tag. The zip worker also records Success.
 */
namespace JavaSeed.Util
{
	class SimpleGrepArgs
	{
		string			m_path					= string.Empty;
		string			m_textPattern			= string.Empty;
		string			m_fileWildcards			= string.Empty;
		SimpleGrep.Mode m_modeGrep;
		object			m_tag;
		bool			m_bSuccess;
		public bool Success
		{
			get 
			{ 
				return m_bSuccess; 
			}
			set 
			{ 
				m_bSuccess = value; 
			}
		}
		public string Path
		{
			get 
			{ 
				return m_path;
			}
			set 
			{
				m_path = value;
			}
		}
		public string TextPattern
		{
			get 
			{ 
				return m_textPattern;
			}
			set 
			{
				m_textPattern = value;
			}
		}
		public string FileWildCards
		{
			get 
			{ 
				return m_fileWildcards;
			}
			set 
			{
				m_fileWildcards = value;
			}
		}
		public SimpleGrep.Mode GrepMode
		{
			get 
			{ 
				return m_modeGrep;
			}
			set 
			{
				m_modeGrep = value;
			}
		}
		public object Tag
		{
			get 
			{ 
				return m_tag;
			}
			set 
			{
				m_tag = value;
			}
		}
	}
}
