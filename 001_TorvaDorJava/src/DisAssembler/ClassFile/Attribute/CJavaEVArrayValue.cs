using System;
using System.Collections;
using System.IO;
using TorvaDor.IO;
using TorvaDor.Java.IO;

namespace TorvaDor.Java.DisAssembler.ClassFile.Attribute
{
	/// <summary>
	/// 配列要素の構造を表す
	/// </summary>
	public class CJavaEVArrayValue: IJavaElementValue
	{
		/// <summary>
		/// 要素
		/// </summary>
		public int _num_values;

		public ArrayList _element_values;

		public CJavaEVArrayValue() : base()
		{
			_element_values = new ArrayList();
		}

		public virtual void readBytes(BinaryReader br)
		{
			int i;
			CJavaElementValue value;
			int num_values;

			byte[] buf = new byte[2];
			buf = br.ReadBytes(2);
			// A big-endian u2 count, so at most 65535 values. Each value is a full tagged element
			// value and may itself be an array.
			num_values = (int)(((buf[0] & 0xff) << 8) + ((buf[1] & 0xff) << 0));
			_num_values = num_values;
			for (i = 0; i < num_values; i++)
			{
				value = new CJavaElementValue();
				value.readBytesTag(br);
				value.readBytesElementValue(br);
				_element_values.Add(value);
			}
		}

		/// <summary>
		/// The values separated by spaces; the element type is written with the tag by
		/// CJavaElementValue.
		/// </summary>
		public virtual void emit(CJavaConstantPool constantpool, CJasminWriter jw)
		{
			for (int i = 0; i < _element_values.Count; i++)
			{
				// Spaces go only between values. An empty array writes nothing at all.
				if (i > 0) jw.Write(" ");
				((CJavaElementValue)_element_values[i]).emitValue(constantpool, jw);
			}
		}

		/// <summary>
		/// ファイルに出力
		/// </summary>
		/// <param name="jw"></param>
		public virtual void emit(CJasminWriter jw)
		{
			int i;

			for (i = 0; i < _num_values; i++)
			{
		    ((CJavaElementValue)_element_values[i]).emit(jw);
			}
		}
	}
}
