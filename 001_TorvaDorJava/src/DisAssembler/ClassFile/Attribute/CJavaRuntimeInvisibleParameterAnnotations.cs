/*
 * Reads and writes the RuntimeInvisibleParameterAnnotations attribute. After the common header
 * comes a one-byte parameter count, then one group of annotations per parameter, each group parsed
 * by CJavaStParemeterAnnotations. The count is stored before readBytesParameterAnnotations loops
 * on it. emit flattens the groups into one ".annotation invisibleparam" block per annotation,
 * numbering parameters from one. A parameter with no annotations prints nothing but still takes
 * its number.
 */
using System;
using System.Collections;
using System.IO;
using TorvaDor.Java.IO;

namespace TorvaDor.Java.DisAssembler.ClassFile.Attribute
{
	/// <summary>
	/// RuntimeInvisibleParameterAnnotations_attributeの構造を表す
	/// </summary>
	public class CJavaRuntimeInvisibleParameterAnnotations: CJavaAttribute
	{
		/// <summary>
		/// Annotationsの数	
		/// </summary>
		public int _num_paremeter;

		/// <summary>
		/// Holds one group per parameter, in parameter order, so list position plus one is the
		/// printed parameter number.
		/// </summary>
		public ArrayList _parameter_annotations;

		public CJavaRuntimeInvisibleParameterAnnotations() : base()
		{
			// The count stays zero until the attribute is read or copied.
			_num_paremeter = 0;
			_parameter_annotations = new ArrayList();
		}

		/// <summary>
		/// インスタンスをコピー
		/// </summary>
		/// <returns></returns>
		public override object Clone()
		{
			CJavaRuntimeInvisibleParameterAnnotations attr;
			attr = new CJavaRuntimeInvisibleParameterAnnotations();
			attr.set(this);
			return (object)attr;
		}

		/// <summary>
		/// インスタンスをコピー
		/// </summary>
		/// <param name="attr"></param>
		public override void set(CJavaAttribute attr)
		{
			CJavaRuntimeInvisibleParameterAnnotations rivpannot_attr;
			int i;
			IEnumerator ie;

			base.set(attr);
			// For other kinds of attribute, only the base fields are copied.
			if (attr is CJavaRuntimeInvisibleParameterAnnotations)
			{
				rivpannot_attr = (CJavaRuntimeInvisibleParameterAnnotations)attr;
				this._num_paremeter = rivpannot_attr._num_paremeter;
				i = 0;
				// Each per-parameter group is cloned through ICloneable and inserted at position
				// i, which keeps parameter order.
				for (ie = rivpannot_attr._parameter_annotations.GetEnumerator(); ie.MoveNext(); i++)
				{
					this._parameter_annotations.Insert(i, (ie.Current as ICloneable).Clone());
				}
			}
		}

		/// <summary>
		/// バイナリを読み込む
		/// </summary>
		/// <param name="br"></param>
		public override void readBytes(BinaryReader br)
		{
			readNameIndex(br);
			readLength(br);

			int num_paremeter;
			byte[] buf = new byte[2];
			// Consuming a single byte here leaves the stream positioned at the first group; taking
			// two would shift every group that follows.
			buf = br.ReadBytes(1);
			// num_parameters is a u1.
			num_paremeter = (int)(buf[0] & 0xff);
			_num_paremeter = num_paremeter;

			readBytesParameterAnnotations(br);
		}

		/// <summary>
		/// Jasmin の形で出力: ".annotation invisibleparam n Ltype;" (n は 1 から数えた引数の番号)
		/// </summary>
		/// <param name="jw"></param>
		public override void emit(CJasminWriter jw)
		{
			// p advances for every group, including empty ones, so the printed number keeps
			// matching the parameter's position.
			for (int p = 0; p < _parameter_annotations.Count; p++)
			{
				CJavaStParemeterAnnotations p_annot = (CJavaStParemeterAnnotations)_parameter_annotations[p];
				for (int i = 0; i < p_annot._annotations.Count; i++)
				{
					CJavaAnnotation annotation = (CJavaAnnotation)p_annot._annotations[i];
					// Example: an annotation in the second group prints as ".annotation
					// invisibleparam 2 " followed by its type string from the constant pool.
					jw.TabbedWriteLine(string.Format(".annotation invisibleparam {0} {1}", p + 1, _constantpool.toUtf8(annotation._type_index)));
					annotation.emit(_constantpool, jw);
					jw.WriteLine("");
				}
			}
		}

		/// <summary>
		/// 名前指標取得
		/// </summary>
		/// <returns></returns>
		public override int getIdentifier()
		{
			return((int)CJavaAttribute.Kinds.eRuntimeInvisibleParameterAnnotations);
		}

		/// <summary>
		/// Reads the one-byte count on its own, for parsing piece by piece before
		/// readBytesParameterAnnotations.
		/// </summary>
		public int readBytesNumParameter(BinaryReader br)
		{
			int num_paremeter;

			byte[] buf = new byte[2];
			buf = br.ReadBytes(1);
			// num_parameters is a u1.
			num_paremeter = (int)(buf[0] & 0xff);
			_num_paremeter = num_paremeter;
			return num_paremeter;
		}

		public ArrayList readBytesParameterAnnotations(BinaryReader br)
		{
			int i;
			CJavaStParemeterAnnotations p_annot;

			// Each group reads its own u2 count and its own annotations, so the groups must be
			// read back to back in order.
			for (i = 0; i < _num_paremeter; i++)
			{
				p_annot = new CJavaStParemeterAnnotations();
				p_annot.readBytes(br);
				_parameter_annotations.Add(p_annot);
			}
			return _parameter_annotations;
		}
	}
}
