/*
 * Holds one field_info entry of a class file: an access-flag object, the name and descriptor
 * constant-pool indexes, and a list of attribute objects. readBytes parses only the fixed six-byte
 * head; attributes are added afterward through addAttribute, which keeps one attribute per
 * identifier by replacing any earlier one. The copy constructor and Clone duplicate each attribute
 * through ICloneable, while set shares the source's flag object and attribute list. emit writes a
 * commented ".field" summary line with the raw indexes, then each attribute one tab deeper.
 */
using System;
using System.Collections;
using System.IO;
using TorvaDor.IO;
using TorvaDor.Java.DisAssembler.ClassFile.Attribute;
using TorvaDor.Java.IO;

namespace TorvaDor.Java.DisAssembler.ClassFile
{
	/// <summary>
	/// Javaのフィールドクラス
	/// </summary>
	public class CJavaFieldInfo : ICloneable
	{
		/// <summary>
		/// フィールドのアクセスフラグ
		/// </summary>
		public CJavaFieldAccessflag access_flag;

		/// <summary>
		/// フィールドの名前インデックス
		/// </summary>
		public int name_index;

		/// <summary>
		/// フィールド記述子インデックス
		/// </summary>
		public int descriptor_index;

		/// <summary>
		/// フィールッド属性
		/// </summary>
		public ArrayList attributes;

		/// <summary>
		/// クラスインスタンスクローン生成
		/// </summary>
		/// <param name="org"></param>
		public CJavaFieldInfo(CJavaFieldInfo org)
		{
			// The fields get defaults first, and the copy from org then overwrites them.
			access_flag = null;
			name_index = 0;
			descriptor_index = 0;
			attributes = new ArrayList();

			int i;
			try
			{
				// The access-flag object is shared with org here, unlike in Clone, which clones
				// it.
				this.access_flag = org.access_flag;
				this.name_index = org.name_index;
				this.descriptor_index = org.descriptor_index;
				this.attributes = new ArrayList();
				// Each attribute must be ICloneable; the clones are appended in source order.
				for (i = 0; i < org.attributes.Count; i++)
				{
					this.attributes.Add(((ICloneable)org.attributes[i]).Clone());
				}
			}
			catch (System.NullReferenceException)
			{
				// A null org, a null attribute list, or a null attribute entry in it surfaces here
				// as ArgumentNullException.
				throw new System.ArgumentNullException();
			}
		}

		/// <summary>
		/// デフォルトコンストラクタ
		/// </summary>
		public CJavaFieldInfo()
		{
			access_flag = null;
			name_index = 0;
			descriptor_index = 0;
			attributes = new ArrayList();
		}

		/// <summary>
		/// 深いコピー
		/// </summary>
		/// <returns></returns>
		public virtual object Clone()
		{
			CJavaFieldInfo field = new CJavaFieldInfo();

			try
			{
				// Cloning the flag object means the copy and this field share no flag object.
				field.access_flag = this.access_flag.Clone() as CJavaFieldAccessflag;
				field.descriptor_index = this.descriptor_index;
				field.name_index = this.name_index;
				for (int i = 0; i < this.attributes.Count; i++)
				{
					ICloneable ioc = this.attributes[i] as ICloneable;
					field.attributes.Add(ioc.Clone());
				}
			}
			catch (System.NullReferenceException nre)
			{
				// A null flag, a null list, or an attribute that is not ICloneable (through the as
				// cast) is logged, and Clone returns null instead of throwing, so callers have to
				// check the result.
				CJavaDebugger.WriteLine(nre);
				return null;
			}
			return field;
		}

		/// <summary>
		/// fieldのプロパティをファイルに出力
		/// </summary>
		/// <param name="jw"></param>
		public virtual void emit(CJasminWriter jw)
		{
			// The same writer, viewed as a TextWriter, supplies the format-string overload of
			// WriteLine used below.
			TextWriter tout = (TextWriter)jw;

			// A leading ";" makes the summary a comment line in the Jasmin output.
			jw.Write(";");
			jw.WriteTab();
			jw.Write(".field ");

			// Example: flags 0x19, name 5 and descriptor 6 print "accessflag=0x19, name=#5,
			// descriptor=#6".
			tout.WriteLine("accessflag=0x{0:x}, name=#{1}, descriptor=#{2}", access_flag.AccessFlags, name_index, descriptor_index);

			// Attributes print one tab deeper, and the tab is restored before the closing blank
			// line.
			jw.Tab++;
			int i;
			for (i = 0; i < attributes.Count; i++)
			{
				((CJavaAttribute)attributes[i]).emit(jw);
			}
			jw.Tab--;
			jw.WriteLine("");
		}

		/// <summary>
		/// ファイルからjavaのフィールドを読み込む
		/// </summary>
		/// <param name="br"></param>
		public void readBytes(BinaryReader br)
		{
			try
			{
				byte[] field_info = new byte[6];
				// The six bytes are three big-endian u2 values. For example, 00 19 00 05 00 06
				// give flags 0x19, name index 5 and descriptor index 6.
				field_info = br.ReadBytes(6);
				this.access_flag = new CJavaFieldAccessflag((int)(((field_info[0] & 0xff) << 8) + ((field_info[1] & 0xff) << 0)));
				this.name_index = (int)(((field_info[2] & 0xff) << 8) + ((field_info[3] & 0xff) << 0));
				this.descriptor_index = (int)(((field_info[4] & 0xff) << 8) + ((field_info[5] & 0xff) << 0));
			}
			catch (System.IndexOutOfRangeException)
			{
				// If the stream ends early, ReadBytes returns a shorter array, the indexing above
				// throws, and the error is reported as a class-file read error with code 2031.
				throw (new CJavaClassFileReadException(2031));
			}
		}

		/// <summary>
		/// フィールドは合成されているか
		/// </summary>
		/// <returns></returns>
		public bool isSynthetic()
		{
			// A Synthetic attribute marks the field as synthetic even when the flag bit is clear;
			// without one, the flag decides.
			if (getAttribute((int)CJavaAttribute.Kinds.eSynthetic) != null)
			{
				return(true);
			}
			return(access_flag.isSynthetic());
		}

		/// <summary>
		/// フィールドの属性の追加
		/// </summary>
		/// <param name="added_attribute"></param>
		public void addAttribute(CJavaAttribute added_attribute)
		{
			// A null attribute is ignored.
			if (added_attribute != null)
			{
				int i;
				int attr_size;

				attr_size = attributes.Count;
				for (i = 0; i < attr_size; i++)
				{
					// Matching by identifier means a second attribute of the same kind replaces
					// the first at the same position instead of being appended.
					if (((CJavaAttribute)attributes[i]).getIdentifier() == added_attribute.getIdentifier())
					{
						this.attributes[i] = added_attribute;
						return;
					}
				}
				attributes.Add(added_attribute);
			}
		}

		/// <summary>
		/// 設定
		/// </summary>
		/// <param name="org"></param>
		public void set(CJavaFieldInfo org)
		{
			try
			{
				// This is a shallow copy: both fields then share the flag object and the very same
				// attribute list, so an addAttribute on either one changes both.
				this.access_flag = org.access_flag;
				this.attributes = org.attributes;
				this.descriptor_index = org.descriptor_index;
				this.name_index = org.name_index;
			}
			catch (System.NullReferenceException nre)
			{
				// A null org is only logged, and this field keeps its values.
				CJavaDebugger.WriteLine(nre);
			}
		}

		/// <summary>
		/// フィールド属性を返す
		/// </summary>
		/// <returns></returns>
		public ArrayList getAttribute()
		{
			// Returns the live list, so changes made through it affect this field.
			return(this.attributes);
		}

		/// <summary>
		/// フィールド属性を返す
		/// </summary>
		/// <param name="id">識別子</param>
		/// <returns></returns>
		public CJavaAttribute getAttribute(int id)
		{
			int i;
			CJavaAttribute attr;

			ArrayList al = this.attributes;
			// attributes is public and set copies it by reference, so it can be null here; that
			// case counts as not found.
			if (al == null)
			{
				return(null);
			}
			// The first match wins. addAttribute keeps identifiers unique, but a list filled
			// directly could hold duplicates.
			for (i = 0; i < al.Count; i++)
			{
				attr = (CJavaAttribute)attributes[i];
				if (attr.getIdentifier() == id)
				{
					return(attr);
				}
			}
			return(null);
		}

		/// <summary>
		/// フィールドの属性数を返す
		/// </summary>
		/// <returns></returns>
		public int getAttributeCount()
		{
			// A null list counts as zero attributes.
			ArrayList al = this.attributes;
			if (al != null)
			{
				return(al.Count);
			}
			return(0);
		}
	}
}
