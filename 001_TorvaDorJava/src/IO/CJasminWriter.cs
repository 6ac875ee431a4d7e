/*
 * Tabbed writer for Jasmin-style output; it adds ";" as the comment marker and a WRITE_PC switch
 * that starts false in every constructor, either explicitly or by default.
 */
using System.IO;
using System.Text;
using TorvaDor.IO;

namespace TorvaDor.Java.IO
{
	public class CJasminWriter : CTabbedWriter
	{
		public static string IDS_Comment;

		public bool WRITE_PC;

		static CJasminWriter()
		{
			CJasminWriter.IDS_Comment = ";";
		}

		public CJasminWriter(string file_name, bool append, Encoding encoding) : base(file_name, append, encoding)
		{
			this.WRITE_PC = false;
		}

		public CJasminWriter(Stream s) : base(s)
		{
		}

		public CJasminWriter()
		{
		}
	}
}
