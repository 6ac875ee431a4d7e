/*
 * Small System.Xml helpers. One builds an element that carries a single attribute. The lookups
 * return null instead of throwing when the parent, node or name is missing.
 */
using System;
using System.Xml;

namespace JavaSeed.Util
{
	/// <summary>
	/// 簡易版XMLクラス
	/// </summary>
	class SimpleXml
	{
		/// <summary>
		/// 属性を１つ持つ要素を作成します。
		/// </summary>
		public XmlElement CreateXmlElementAndAttribute(XmlDocument doc, string elementName, string attrName, string attrValue)
		{
			XmlElement element = doc.CreateElement(elementName);
			element.Attributes.Append(CreateXmlAttribute(doc, attrName, attrValue));
			return element;
		}

		/// <summary>
		/// 値を設定した属性を作成します。
		/// </summary>
		public XmlAttribute CreateXmlAttribute(XmlDocument doc, string name, string value)
		{
			XmlAttribute attr = doc.CreateAttribute(name);
			attr.Value = value;
			return attr;
		}

		/// <summary>
		/// 指定した名前の最初の子要素を返します。なければnullです。
		/// </summary>
		public XmlNode GetElement(XmlNode parent, string name)
		{
			if (parent == null)
			{
				return null;
			}
			foreach (XmlNode node in parent.ChildNodes)
			{
				// Only direct children are checked, and the Name match is exact and
				// case-sensitive, prefix included.
				if (node.NodeType == XmlNodeType.Element && node.Name == name)
				{
					return node;
				}
			}
			return null;
		}

		/// <summary>
		/// 指定した名前の属性を返します。なければnullです。
		/// </summary>
		public XmlAttribute GetAttribute(XmlNode node, string name)
		{
			// Attributes is null for nodes that are not elements, so those also give null.
			if (node == null || node.Attributes == null)
			{
				return null;
			}
			return node.Attributes[name];
		}
	}
}
