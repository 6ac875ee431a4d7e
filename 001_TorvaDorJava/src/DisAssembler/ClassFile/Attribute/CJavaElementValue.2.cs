using System;
using System.IO;
using TorvaDor.IO;

namespace TorvaDor.Java.DisAssembler.ClassFile.Attribute
{
	/// <summary>
	/// CJavaElementValue の概要の説明です。
	/// </summary>
	public class CJavaElementValue
	{
		public const sbyte IDC_TypeString = (sbyte)'s';
		public const sbyte IDC_TypeEnum = (sbyte)'e';
		public const sbyte IDC_TypeClass = (sbyte)'c';
		public const sbyte IDC_TypeAnnotation = (sbyte)'@';
		public const sbyte IDC_TypeArray = (sbyte)'[';

		public sbyte _tag;

		/// <summary>
		/// 指す先
		/// </summary>
		public IJavaElementValue _value;

		public CJavaElementValue()
		{
			_value = null;
		}

		/// <summary>
		/// バイナリを読み込む
		/// </summary>
		/// <param name="br"></param>
		public void readBytes(BinaryReader br)
		{
			_tag = (sbyte)br.ReadByte();

			readBytesElementValue(br);
		}

		/// <summary>
		/// バイナリのtagを読み込む
		/// </summary>
		/// <param name="br"></param>
		public sbyte readBytesTag(BinaryReader br)
		{
			sbyte tag;
			tag = (sbyte)br.ReadByte();

			_tag = tag;
			return tag;
		}

		/// <summary>
		/// バイナリのElementValueを読み込む
		/// </summary>
		/// <param name="br"></param>
		public IJavaElementValue readBytesElementValue(BinaryReader br)
		{
			switch (_tag)
			{
				case IDC_TypeAnnotation:
					_value = new CJavaEVAnnotation();
					break;
				case (sbyte)'B':
				case (sbyte)'C':
				case (sbyte)'D':
				case (sbyte)'F':
				case (sbyte)'I':
				case (sbyte)'J':
				case (sbyte)'S':
				case (sbyte)'Z':
				case IDC_TypeString:
					_value = new CJavaEVConstValue();
					break;
				case IDC_TypeArray:
					_value = new CJavaEVArrayValue();
					break;
				case IDC_TypeClass:
					_value = new CJavaEVClassInfo();
					break;
				case IDC_TypeEnum:
					_value = new CJavaEVEnumConstValue();
					break;
				default:
					return null;
			}

			_value.readBytes(br);
			return _value;
		}
	}
}
