/*
 * Holds the default value of an annotation element method. readBytesDefaultValue reads one tagged
 * element value through the attribute's constant pool and stores it in _default_value, and emit
 * later writes that value inline after the header's default keyword.
 */
using System;
using System.IO;

using TorvaDor.Java.Decompiler.Type;
using TorvaDor.Java.DisAssembler.ClassFile.Attribute;
using TorvaDor.Java.Collections;
using TorvaDor.Java.IO;

namespace TorvaDor.Java.Decompiler.ClassFile.Attribute
{
	// メソッドレベルの属性
	public class CJadaAnnotationDefaultAttribute : CJavaAnnotationDefaultAttribute
	{
		public CJadaAnnotationDefaultAttribute() { }

		public override System.Object Clone()
		{
			CJadaAnnotationDefaultAttribute attr = new CJadaAnnotationDefaultAttribute();
			((CJavaAnnotationDefaultAttribute) attr).set((CJavaAttribute) this);
			return attr;
		}

		public virtual void emit(CJavaWriter jw)
		{
			// Writes nothing when no default value has been read or it is not a CJadaElementValue.
			CJadaElementValue value = this._default_value as CJadaElementValue;
			if (value != null)
			{
				// Assumes the attribute's constant pool is a CJadaConstantPool.
				// 注釈の値も同じ行に書くので、その間は字下げと改行をしない。
				bool no_tab = jw.NO_TAB;
				jw.NO_TAB = true;
				value.emit(jw, (this._constantpool as CJadaConstantPool).Symboltable);
				jw.NO_TAB = no_tab;
			}
		}

		public override CJavaElementValue readBytesDefaultValue(BinaryReader br)
		{
			CJadaConstantPool constantpool = this._constantpool as CJadaConstantPool;
			CJadaElementValue default_value = new CJadaElementValue();
			// The tag is read first because readBytesElementValue uses it to choose the kind of
			// value to read.
			default_value.readBytesTag(br);
			default_value.readBytesElementValue(constantpool, br);
			this._default_value = default_value;
			return default_value;
		}
	}
}
