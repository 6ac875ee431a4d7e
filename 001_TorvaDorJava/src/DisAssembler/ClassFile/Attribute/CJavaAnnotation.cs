/*
 * Parses one annotation structure from a Java class file and writes it back out, either as a raw
 * dump or in Jasmin syntax. The structure is a big-endian u2 type index, a u2 pair count, and then
 * that many pairs of a name index and an element value. readBytes stores the count before
 * readBytesElementValuePairs loops over it, so the loop depends on that order. Name indexes and
 * values go into two parallel lists at matching positions. The Jasmin emitter walks both lists
 * together and resolves each name through the constant pool.
 */
using System;
using System.Collections;
using System.IO;
using TorvaDor.IO;
using TorvaDor.Java.IO;

namespace TorvaDor.Java.DisAssembler.ClassFile.Attribute
{
	/// <summary>
	/// Annotationの構造を表す
	/// </summary>
	public class CJavaAnnotation
	{
		/// <summary>
		/// 型
		/// </summary>
		public int _type_index;

		/// <summary>
		/// Element要素数
		/// </summary>
		public int _num_element_value_pairs;

		/// <summary>
		/// 名前のインデックス
		/// </summary>
		public ArrayList _element_name_indexs;

		/// <summary>
		/// 要素
		/// </summary>
		public ArrayList _element_value_pairs;

		/// <summary>
		/// Both lists start empty and only grow. Every read method appends to them, so reading into
		/// the same instance twice puts a second set of pairs after the first.
		/// </summary>
		public CJavaAnnotation() : base()
		{
			_element_name_indexs = new ArrayList();
			_element_value_pairs = new ArrayList();
		}

		/// <summary>
		/// ファイルに出力
		/// </summary>
		/// <param name="jw"></param>
		public virtual void emit(CJasminWriter jw)
		{
			// The raw form writes the type index as a number, then each value's own dump; no names
			// are written here.
			jw.Write(string.Format("type={0}", _type_index));

			int i;

			// The loop runs to the stored count, not the list size, so the list must already hold
			// that many values, as readBytes leaves it.
			for (i = 0; i < _num_element_value_pairs; i++)
			{
				((CJavaElementValue)_element_value_pairs[i]).emit(jw);
			}
		}

		/// <summary>
		/// Jasmin の形で出力する. The ".annotation ..." line is written by the caller; this writes
		/// one "name type = value" line per element, one tab deeper, then ".end annotation" with no
		/// line break after it.
		/// </summary>
		/// <param name="constantpool"></param>
		/// <param name="jw"></param>
		public virtual void emit(CJavaConstantPool constantpool, CJasminWriter jw)
		{
			// Pairs sit one tab deeper than the ".annotation" header that the caller has already
			// written.
			jw.Tab++;
			for (int i = 0; i < _num_element_value_pairs; i++)
			{
				jw.WriteTab();
				// Name index i and value i were appended in the same loop step of
				// readBytesElementValuePairs, so one position pairs them.
				jw.Write(constantpool.toUtf8((int)_element_name_indexs[i]) + " ");
				((CJavaElementValue)_element_value_pairs[i]).emit(constantpool, jw);
				jw.WriteLine("");
			}
			// Restoring the tab first puts ".end annotation" at the header's level; the caller
			// adds the line break after it.
			jw.Tab--;
			jw.TabbedWrite(".end annotation");
		}

		/// <summary>
		/// バイナリを読み込む
		/// </summary>
		/// <param name="br"></param>
		public void readBytes(BinaryReader br)
		{
			int type_index, num_element_value_pairs;

			byte[] buf = new byte[2];
			buf = br.ReadBytes(2);
			// Big-endian u2: the bytes 0x00 0x2A give (0<<8)+42 = 42.
			type_index = (int)(((buf[0] & 0xff) << 8) + ((buf[1] & 0xff) << 0));
			_type_index = type_index;

			buf = br.ReadBytes(2);
			num_element_value_pairs = (int)(((buf[0] & 0xff) << 8) + ((buf[1] & 0xff) << 0));
			_num_element_value_pairs = num_element_value_pairs;

			// With zero pairs nothing more is read, and both lists stay empty.
			if (num_element_value_pairs > 0)
			{
				readBytesElementValuePairs(br);
			}
		}

		/// <summary>
		/// Reads only the type index, for callers that parse the structure step by step instead of
		/// through readBytes.
		/// </summary>
		public int readBytesTypeIndex(BinaryReader br)
		{
			int type_index;

			byte[] buf = new byte[2];
			buf = br.ReadBytes(2);
			type_index = (int)(((buf[0] & 0xff) << 8) + ((buf[1] & 0xff) << 0));
			_type_index = type_index;
			return type_index;
		}

		public int readBytesNumElementValuePairs(BinaryReader br)
		{
			int num_element_value_pairs;

			byte[] buf = new byte[2];
			buf = br.ReadBytes(2);
			num_element_value_pairs = (int)(((buf[0] & 0xff) << 8) + ((buf[1] & 0xff) << 0));
			_num_element_value_pairs = num_element_value_pairs;
			return num_element_value_pairs;
		}

		/// <summary>
		/// Appends a name index with no matching value, so the two lists stay aligned only if the
		/// caller also appends a value.
		/// </summary>
		public void readBytesElementNameIndex(BinaryReader br)
		{
			int element_name_index;

			byte[] buf = new byte[2];
			buf = br.ReadBytes(2);
			element_name_index = (int)(((buf[0] & 0xff) << 8) + ((buf[1] & 0xff) << 0));
			_element_name_indexs.Add(element_name_index);
		}

		/// <summary>
		/// バイナリを読み込む
		/// </summary>
		/// <param name="br"></param>
		public ArrayList readBytesElementValuePairs(BinaryReader br)
		{
			int i;
			CJavaElementValue value;
			int element_name_index;

			// Each pair is a u2 name index followed by a tagged value. The value object reads its
			// tag first and then the value itself, in the file's byte order.
			for (i = 0; i < _num_element_value_pairs; i++)
			{
				value = new CJavaElementValue();
				byte[] buf = new byte[2];
				buf = br.ReadBytes(2);
				element_name_index = (int)(((buf[0] & 0xff) << 8) + ((buf[1] & 0xff) << 0));
				_element_name_indexs.Add(element_name_index);

				value.readBytesTag(br);
				value.readBytesElementValue(br);
				_element_value_pairs.Add(value);
			}
			// Returns the instance's own list, not a copy.
			return _element_value_pairs;
		}
	}
}
