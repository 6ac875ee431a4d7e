using System;
using System.Collections;
using System.IO;
using TorvaDor.Java.IO;
using TorvaDor.IO;

namespace TorvaDor.Java.DisAssembler.ClassFile.Attribute
{
	/// <summary>
	/// ParemeterAnnotationの構造を表す
	/// </summary>
	public class CJavaStParemeterAnnotations : ICloneable
	{
		/// <summary>
		/// Annotationsの数	
		/// </summary>
		public int _num_annotations;

		/// <summary>
		/// Annotation構造体
		/// </summary>
		public ArrayList _annotations;

		public CJavaStParemeterAnnotations() : base()
		{
			_num_annotations = 0;
			_annotations = new ArrayList();
		}

		/// <summary>
		/// インスタンスをコピー (the list is copied; the annotations, read-only once read, are shared)
		/// </summary>
		/// <returns></returns>
		public object Clone()
		{
			CJavaStParemeterAnnotations copy = (CJavaStParemeterAnnotations)MemberwiseClone();
			copy._annotations = new ArrayList(_annotations);
			return copy;
		}

		/// <summary>
		/// バイナリを読み込む
		/// </summary>
		/// <param name="br"></param>
		public void readBytes(BinaryReader br)
		{
			int i, num_annotations;
			CJavaAnnotation annotation;

			byte[] buf = new byte[2];
			buf = br.ReadBytes(2);
			num_annotations = (int)(((buf[0] & 0xff) << 8) + ((buf[1] & 0xff) << 0));
			_num_annotations = num_annotations;
			for (i = 0; i < num_annotations; i++)
			{
				annotation = new CJavaAnnotation();
				annotation.readBytes(br);
				_annotations.Add(annotation);
			}
		}

		/// <summary>
		/// ファイルに出力
		/// </summary>
		/// <param name="jw"></param>
		public virtual void emit(CTabbedWriter jw)
		{
		}

		/// <summary>
		/// ファイルに出力
		/// </summary>
		/// <param name="jw"></param>
		public void emitJasmin(CJavaConstantPool constantpool, CJasminWriter jw)
		{
		}
	}
}
