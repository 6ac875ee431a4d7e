/*
 * Base for class-file errors; it adds public fields naming the file, class, method and field
 * involved, and an ErrorMessage hook that returns an empty string here and is overridden by
 * subclasses.
 */
namespace TorvaDor.Java
{
	public class CJavaClassFileException : CJavaException
	{
		public string _filepath;

		public string _this_classname;

		public string _methodname;

		public string _fieldname;

		public virtual string ErrorMessage
		{
			get
			{
				return "";
			}
		}

		public CJavaClassFileException(int error_id, string message, CJavaException inner_exception) : base(error_id, message, inner_exception)
		{
		}

		public CJavaClassFileException(int error_id, string message) : base(error_id, message)
		{
		}

		public CJavaClassFileException(int error_id) : base(error_id)
		{
		}

		public CJavaClassFileException()
		{
		}
	}
}
