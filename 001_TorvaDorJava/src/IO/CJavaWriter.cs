/*
 * Java-source writer built on the Jasmin writer, with a Permits number stored without checks and
 * its own static IDS_Comment "//", which hides the inherited ";" when the field is named through
 * CJavaWriter.
 */
using System.IO;
using System.Text;
using TorvaDor.IO;

namespace TorvaDor.Java.IO
{
	public class CJavaWriter : CJasminWriter
	{
		public static string IDS_Comment;

		private int _permits;

		static CJavaWriter()
		{
			CJavaWriter.IDS_Comment = "//";
		}

		public int Permits
		{
			get
			{
				return this._permits;
			}
			set
			{
				this._permits = value;
			}
		}

		public CJavaWriter(string file_name, bool append, Encoding encoding) : base(file_name, append, encoding)
		{
		}

		public CJavaWriter(Stream s) : base(s)
		{
		}

		public CJavaWriter()
		{
		}
	}
}
