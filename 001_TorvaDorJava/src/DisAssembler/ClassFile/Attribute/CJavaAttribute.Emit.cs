using System;
using System.Text;

using TorvaDor.Java.IO;

namespace TorvaDor.Java.DisAssembler.ClassFile.Attribute
{
	public partial class CJavaAttribute
	{
		/// <summary>
		/// Jasmin にない属性の出力. The attribute is written as a comment with its name, length and
		/// the bytes read by readInfo, e.g. "; attribute Foo length=2 : 00 0C".
		/// </summary>
		public virtual void emit(CJasminWriter jw)
		{
			StringBuilder sb = new StringBuilder();
			string name = toStringOfName();
			sb.AppendFormat("; attribute {0} length={1}", (name != null) ? name : "#" + _name_index, _length);
			byte[] info = _byte_info;
			if( info != null && info.Length > 0 )
			{
				sb.Append(" :");
				for( int i = 0; i < info.Length; i++ )
				{
					sb.AppendFormat(" {0:X2}", info[i]);
				}
			}
			jw.TabbedWriteLine(sb.ToString());
		}

		/// <summary>
		/// Java ソースへの出力. Attributes of the class file have no Java form, so nothing is
		/// written; the decompiler's attributes override this.
		/// </summary>
		public virtual void emit(CJavaWriter jw)
		{
		}
	}
}
