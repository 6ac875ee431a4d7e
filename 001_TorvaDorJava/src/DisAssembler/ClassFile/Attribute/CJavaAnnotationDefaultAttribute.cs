/*
 * Holds the AnnotationDefault attribute, a single element value that gives a default. readBytes
 * reads the common attribute header and then fills the value object the constructor created. emit
 * writes that value as a Jasmin ".annotation default" block, resolving it through the constant
 * pool held by the base attribute.
 */
using System;
using System.IO;

namespace TorvaDor.Java.DisAssembler.ClassFile.Attribute
{
	/// <summary>
	/// annotation_default_attributeの構造を表す
	/// </summary>
	public class CJavaAnnotationDefaultAttribute: CJavaAttribute
	{
		protected CJavaElementValue _default_value;
        
		public CJavaAnnotationDefaultAttribute()
		{
			_default_value = new CJavaElementValue();
		}

		public virtual CJavaElementValue DefaultValue
		{
			get
			{
				return _default_value;
			}
			set
			{
				_default_value = value;
			}
		}
        
		/// <summary>
		/// Copies through set, which clones the default value instead of sharing it.
		/// </summary>
		public override object Clone()
		{
			CJavaAnnotationDefaultAttribute attr;
			attr = new CJavaAnnotationDefaultAttribute();
			attr.set(this);
			return attr;
		}

		public override void set(CJavaAttribute attr)
		{
			base.set(attr);
			// If attr is another kind of attribute, only the base fields are copied and this
			// instance keeps its current default value.
			CJavaAnnotationDefaultAttribute ad_attr = attr as CJavaAnnotationDefaultAttribute;
			if (ad_attr != null)
			{
				this._default_value = ad_attr._default_value.Clone() as CJavaElementValue;
			}
		}

		/// <summary>
		/// The order follows the file: u2 name index, u4 length, then the tagged value.
		/// </summary>
		public override void readBytes(BinaryReader br)
		{
			readNameIndex(br);
			readLength(br);
			readBytesDefaultValue(br);
		}
        
		/// <summary>
		/// Jasmin の形で出力: ".annotation default"、"type = value"、".end annotation"
		/// </summary>
		public override void emit(TorvaDor.Java.IO.CJasminWriter jw)
		{
			jw.TabbedWriteLine(".annotation default");
			jw.Tab++;
			jw.WriteTab();
			_default_value.emit(_constantpool, jw);
			jw.WriteLine("");
			jw.Tab--;
			jw.TabbedWriteLine(".end annotation");
		}

		public override int getIdentifier()
		{
			return ((int)CJavaAttribute.Kinds.eAnnotationDefault);
		}

		public virtual CJavaElementValue readBytesDefaultValue(BinaryReader br)
		{
			// Fills the existing value object in place, so any reference already obtained through
			// DefaultValue sees the newly read data.
			CJavaElementValue ev = _default_value;
			ev.readBytesTag(br);
			ev.readBytesElementValue(br);
			return _default_value;
		}
	}
}
