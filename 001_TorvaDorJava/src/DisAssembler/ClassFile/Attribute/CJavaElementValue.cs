using System;
using System.IO;
using System.Collections;
using System.Text;
using TorvaDor.IO;
using TorvaDor.Java.IO;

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

		/// <summary>
		/// 複製. The value read from the file is never changed afterwards, so it is shared.
		/// </summary>
		public object Clone()
		{
			CJavaElementValue ev = new CJavaElementValue();
			ev._tag = _tag;
			ev._value = _value;
			return ev;
		}

		/// <summary>
		/// インデックスのまま出力する: " tag=value".
		/// </summary>
		public void emit(CJasminWriter jw)
		{
			jw.Write(" {0}=", (char)_tag);
			if (_value != null) _value.emit(jw);
		}

		/// <summary>
		/// Jasmin の形で出力する: "I = 5", "s = \"text\"", "e Lpkg/E; = A", "[I = 1 2",
		/// "@ Lpkg/A; = .annotation ... .end annotation".
		/// </summary>
		public void emit(CJavaConstantPool constantpool, CJasminWriter jw)
		{
			jw.Write(getTypeString(constantpool) + " = ");
			emitValue(constantpool, jw);
		}

		/// <summary>
		/// 値だけを出力する. A nested annotation starts with ".annotation" on the same line.
		/// </summary>
		public void emitValue(CJavaConstantPool constantpool, CJasminWriter jw)
		{
			if (_value == null) return;
			if (_tag == IDC_TypeAnnotation) jw.WriteLine(".annotation");
			_value.emit(constantpool, jw);
		}

		/// <summary>
		/// 値の型の表記. An enum or annotation carries its type; an array gives "[" and the type of
		/// its first element ("[" alone when it is empty).
		/// </summary>
		public string getTypeString(CJavaConstantPool constantpool)
		{
			switch (_tag)
			{
				case IDC_TypeEnum:
					return "e " + constantpool.toUtf8(((CJavaEVEnumConstValue)_value)._type_name_index);
				case IDC_TypeAnnotation:
					return "@ " + constantpool.toUtf8(((CJavaEVAnnotation)_value)._annotation._type_index);
				case IDC_TypeArray:
					ArrayList values = ((CJavaEVArrayValue)_value)._element_values;
					if (values.Count == 0) return "[";
					return "[" + ((CJavaElementValue)values[0]).getTypeString(constantpool);
			}
			return ((char)_tag).ToString();
		}

		/// <summary>
		/// 文字列を引用符で囲み、制御文字などをエスケープする.
		/// </summary>
		public static string quote(string text)
		{
			StringBuilder sb = new StringBuilder("\"");
			foreach (char c in text)
			{
				switch (c)
				{
					case '"':	sb.Append("\\\""); break;
					case '\\':	sb.Append("\\\\"); break;
					case '\n':	sb.Append("\\n"); break;
					case '\r':	sb.Append("\\r"); break;
					case '\t':	sb.Append("\\t"); break;
					default:
						if (c < 0x20 || c >= 0x7f) sb.AppendFormat("\\u{0:x4}", (int)c);
						else sb.Append(c);
						break;
				}
			}
			sb.Append('"');
			return sb.ToString();
		}
	}
}
