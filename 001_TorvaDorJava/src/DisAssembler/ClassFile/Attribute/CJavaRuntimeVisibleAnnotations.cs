/*
 * Reads and writes the RuntimeVisibleAnnotations attribute. After the shared name-index and length
 * header comes a u2 annotation count, then that many annotation structures, which CJavaAnnotation
 * parses. readBytes sets the count before readBytesAnnotions uses it as the loop bound. emit
 * prints an ".annotation visible" line with the type string from the constant pool for each
 * annotation, then lets the annotation write its pairs and closing line.
 */
using System;
using System.Collections;
using System.IO;
using TorvaDor.Java.IO;

namespace TorvaDor.Java.DisAssembler.ClassFile.Attribute
{
	/// <summary>
	/// RuntimeVisibleAnnotations_attributeの構造を表す
	/// </summary>
	public class CJavaRuntimeVisibleAnnotations: CJavaAttribute
	{
		/// <summary>
		/// Annotationsの数	
		/// </summary>
		public int _num_annotations;

		/// <summary>
		/// Annotation構造体
		/// </summary>
		public ArrayList _annotations;

		/// <summary>
		/// The list starts empty and the count at zero; an attribute that is never read emits
		/// nothing.
		/// </summary>
		public CJavaRuntimeVisibleAnnotations() : base()
		{
			_annotations = new ArrayList();
		}

		/// <summary>
		/// インスタンスをコピー
		/// </summary>
		/// <returns></returns>
		public override object Clone()
		{
			CJavaRuntimeVisibleAnnotations attr;
			attr = new CJavaRuntimeVisibleAnnotations();
			attr.set(this);
			return (object)attr;
		}

		/// <summary>
		/// インスタンスをコピー
		/// </summary>
		/// <param name="attr"></param>
		public override void set(CJavaAttribute attr)
		{
			CJavaRuntimeVisibleAnnotations rvannot_attr;
			int i;
			IEnumerator ie;

			// The base class copies the shared header fields before the kind check decides whether
			// the annotation list is copied too.
			base.set(attr);
			if (attr is CJavaRuntimeVisibleAnnotations)
			{
				rvannot_attr = (CJavaRuntimeVisibleAnnotations)attr;
				this._num_annotations = rvannot_attr._num_annotations;
				i = 0;
				// Copies are made through ICloneable and inserted in source order, at the front of
				// whatever this list already contains.
				for (ie = rvannot_attr._annotations.GetEnumerator(); ie.MoveNext(); i++)
				{
					this._annotations.Insert(i, (ie.Current as ICloneable).Clone());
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

			int num_annotations;
			byte[] buf = new byte[2];
			buf = br.ReadBytes(2);
			// Example: the bytes 0x00 0x02 decode to 2, so two annotations are parsed next.
			num_annotations = (int)(((buf[0] & 0xff) << 8) + ((buf[1] & 0xff) << 0));
			_num_annotations = num_annotations;

			readBytesAnnotions(br);
		}

		/// <summary>
		/// Jasmin の形で出力: ".annotation visible Ltype;" と要素、".end annotation"
		/// </summary>
		/// <param name="jw"></param>
		public override void emit(CJasminWriter jw)
		{
			// Driven by the list's actual size, so annotations added after reading are printed as
			// well.
			for (int i = 0; i < _annotations.Count; i++)
			{
				CJavaAnnotation annotation = (CJavaAnnotation)_annotations[i];
				jw.TabbedWriteLine(".annotation visible " + _constantpool.toUtf8(annotation._type_index));
				annotation.emit(_constantpool, jw);
				// Adds the line break after ".end annotation", which the annotation leaves open.
				jw.WriteLine("");
			}
		}

		/// <summary>
		/// 名前指標取得
		/// </summary>
		/// <returns></returns>
		public override int getIdentifier()
		{
			return((int)CJavaAttribute.Kinds.eRuntimeVisibleAnnotations);
		}

		/// <summary>
		/// A standalone read of the u2 count that also stores it, so readBytesAnnotions can run
		/// next.
		/// </summary>
		public int readBytesNumAnnotions(BinaryReader br)
		{
			int num_annotations;

			byte[] buf = new byte[2];
			buf = br.ReadBytes(2);
			num_annotations = (int)(((buf[0] & 0xff) << 8) + ((buf[1] & 0xff) << 0));
			_num_annotations = num_annotations;
			return num_annotations;
		}

		public ArrayList readBytesAnnotions(BinaryReader br)
		{
			int i;
			CJavaAnnotation annotation;

			// Annotations have no fixed size, so each one has to finish reading before the next
			// can begin.
			for (i = 0; i < _num_annotations; i++)
			{
				annotation = new CJavaAnnotation();
				annotation.readBytes(br);
				_annotations.Add(annotation);
			}
			return _annotations;
		}
	}
}
