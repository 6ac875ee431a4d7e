using System;
using TorvaDor.Java.Decompiler;
using TorvaDor.Java.Decompiler.Type;
using TorvaDor.Java.Decompiler.ClassFile.Attribute;
using TorvaDor.Java.DisAssembler.ClassFile.Attribute;
using TorvaDor.Java.IO;
using TorvaDor.Java.Collections;

namespace TorvaDor.Java.Decompiler.ClassFile.Attribute
{
	///--------------------------------------------------------------
	/// <summary>
	/// コンストラクタ・メソッド・フィールドに付属する属性情報を保存。
	/// </summary>
	///--------------------------------------------------------------
	public class CJadaDeprecatedAttribute : CJavaDeprecatedAttribute,IJadaAttribute
	{
		///--------------------------------------------------------------
		/// <summary>
        /// ICloneable.Clone の実装.
        /// オブジェクトをの複製が作成して返します。
		/// </summary>
		/// <returns></returns>
		///--------------------------------------------------------------
		public override System.Object Clone(){
			CJadaDeprecatedAttribute clone=new CJadaDeprecatedAttribute();
			// set comes from the base attribute class and copies its fields into the new object.
			clone.set(this);
			return clone;
		}

		///--------------------------------------------------------------
		/// <summary>
		/// src をemitする。
		/// </summary>
		/// <param name="jw">CJavaWriter</param>
		///--------------------------------------------------------------
		public override void emit(CJavaWriter jw)
		{
			// TabbedWriteLine indents at the writer's current tab level and ends the line, so the
			// annotation stands on its own line.
			jw.TabbedWriteLine("@Deprecated");
		}
	}


	///--------------------------------------------------------------
	/// <summary>
	/// コンストラクタ・メソッド・フィールドに付属する属性情報を保存。
	/// </summary>
	///--------------------------------------------------------------
	public class CJadaSignatureAttribute : CJavaSignatureAttribute
	{
		/// <summary>
		/// シグネチャ
		/// </summary>
		public ITypeSignature	_signature_info;

		///--------------------------------------------------------------
		/// <summary>
		/// ICloneable.Clone の実装.
		/// オブジェクトをの複製が作成して返します。
		/// </summary>
		/// <returns></returns>
		///--------------------------------------------------------------
		public override System.Object Clone(){
			CJadaSignatureAttribute clone=new CJadaSignatureAttribute();
			clone.set(this);
			return clone;
		}

		///--------------------------------------------------------------
		/// <summary>
		/// オブジェクトの内容をコピーします。
		/// </summary>
		/// <param name="attr"></param>
		///--------------------------------------------------------------
		public override void set(CJavaAttribute attr)
		{
			// Base fields are copied first. The signature index and the parsed signature are taken
			// only when attr has the matching type; otherwise they stay unchanged.
			base.set(attr);
			CJavaSignatureAttribute signature_attr=attr as CJavaSignatureAttribute;
			if(signature_attr!=null){
				_signature_index=signature_attr._signature_index;
			}
			CJadaSignatureAttribute jada_signature_attr=attr as CJadaSignatureAttribute;
			if(jada_signature_attr!=null){
				// The parsed signature is deep-copied through ICloneable, so the clone owns a
				// separate signature object.
				_signature_info=(jada_signature_attr._signature_info as System.ICloneable).Clone() as ITypeSignature ;
			}
		}
	}
}
