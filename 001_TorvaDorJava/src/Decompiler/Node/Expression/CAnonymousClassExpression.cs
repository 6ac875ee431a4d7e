/*
 * Models a constructor call that creates an anonymous class, and carries the class file whose body
 * is printed inline. Its type and printed name come from the class's single interface when it has
 * exactly one, otherwise from its superclass. Emitting writes the new-expression header with its
 * arguments, then the class's unknown attributes, fields, methods and non-synthetic inner classes
 * one tab deeper. It restores the writer's NO_TAB setting at the end. The class file must be set,
 * by the constructor or setClassFile, before getType or emit is called.
 */
using System;
using System.IO.Compression;     
using System.Collections;
using TorvaDor;
using TorvaDor.IO;
using TorvaDor.Java;
using TorvaDor.Java.Collections;
using TorvaDor.Java.Decompiler;
using TorvaDor.Java.Decompiler.Type;
using TorvaDor.Java.IO;
using TorvaDor.Java.Decompiler.ClassFile;
using TorvaDor.Java.Decompiler.ClassFile.Constant;
using TorvaDor.Java.Decompiler.ClassFile.Attribute;


namespace TorvaDor.Java.Decompiler.Node.Expression
{
	public class CAnonymousClassExpression : CCtorCallExpression
	{
		#region Field
		private CJadaClassFile _class_file = null;
		#endregion

		#region Constructor
		public CAnonymousClassExpression(CCtorCallExpression parent, CJadaClassFile class_file)
			:base(parent)
		{
			_class_file = class_file;
		}
		public CAnonymousClassExpression()
		{
		}
		#endregion

		#region Override CExpression
		/// <summary>
		/// Returns the same instance rather than a copy, so every holder of the result shares this
		/// object's class file and reference.
		/// </summary>
		public override Object Clone()
		{
			return this;
		}

		public override int getIdentifier()
		{
			return (int)CDefineExpression.IDS_AnonymousClassExpression;
		}

		/// <summary>
		/// Two anonymous class expressions match when their invoke references match; their class
		/// files are not compared.
		/// </summary>
		public override bool equal(CExpression expr)
		{
			bool t = true;

			CAnonymousClassExpression expr_class = expr as CAnonymousClassExpression;
			if (null == expr_class)
			{
				return false;
			}
			else if (_invoke_ref.equal(expr_class.Reference) == t)
			{
				return true;
			}
			else
			{
				return false;
			}
		}

		/// <summary>
		/// With exactly one interface the type is a clone of that interface's type; with zero or
		/// several interfaces it is an object type built from the superclass.
		/// </summary>
		public override CType getType()
		{
			CJadaInterface jada_interface = (CJadaInterface)_class_file.Interface;
			if (jada_interface.Count == 1)
			{
				CJadaInterfaceInfo jada_interface_info = (CJadaInterfaceInfo)jada_interface[0];
				return (CType)jada_interface_info._type.Clone();
			}
			return new CObjectType(_class_file.SuperClassType.getRealType());
		}

		public override void emit(CJavaWriter jw)
		{
			string class_name = null;
			CJadaInterface jada_interface = _class_file.Interface as CJadaInterface;
			if (jada_interface.Count == 1)
			{
				CJadaInterfaceInfo jada_interface_info = jada_interface[0] as CJadaInterfaceInfo;
				class_name = _invoke_ref.Symboltable.getClassName(jada_interface_info._type.getRealType(), CJavaDecompilerOption.OutClassName);
			}
			else
			{
				class_name = _invoke_ref.Symboltable.getClassName(_class_file.SuperClassType.getRealType(), CJavaDecompilerOption.OutClassName);
			}
			jw.Write(CJavaSymbol.IDS_New + " " + class_name);
			jw.Write("(");
			_emitArgument(jw);
			jw.Write(")");

			// NO_TAB is saved and cleared so the body lines are indented, then put back at the end
			// so the enclosing expression continues as it was.
			bool keep_tab = jw.NO_TAB;
			jw.NO_TAB = false;
			jw.WriteLine(" {");

			CJadaClassAttribute jada_class_attribute = _class_file.ClassAttribute as CJadaClassAttribute;
			if (null != jada_class_attribute)
			{
				jada_class_attribute.emitUnknownAttributes(jw);
			}

			jw.Tab += 1;
			CJadaField jada_field = _class_file.Field as CJadaField;
			jada_field.emit(jw);

			CJadaMethod jada_method = _class_file.Method as CJadaMethod;
			jada_method.emit(jw);

			// Inner classes whose class attribute has the synthetic flag are skipped; the rest are
			// emitted in enumeration order inside the body.
			IEnumerator it = _class_file.InnerClassFile.GetEnumerator();
			if (it.MoveNext())
			{
				do
				{
					CJadaClassFile inner_class_file = it.Current as CJadaClassFile;
					if (null != inner_class_file.ClassAttribute)
					{
						if (true == inner_class_file.ClassAttribute.hasAttribute((int)CAccessFlagUtility.IDC_ACC_SYNTHETIC))
						{
							continue;
						}
					}
					inner_class_file.emit(jw);
				}
				while (it.MoveNext());
			}
			// The closing brace is written at the outer tab level with no newline, so the caller
			// can follow it with more expression text or a semicolon.
			jw.Tab -= 1;

			// 닫아준다.
			jw.WriteTab();
			jw.Write("}");
			jw.NO_TAB = keep_tab;
		}

		/// <summary>
		/// Copies nothing from expr, so this object keeps its own class file and reference.
		/// </summary>
		public override void set(CExpression expr)
		{
			
		}
		#endregion

		#region Method
		public void setClassFile(CJadaClassFile class_file)
		{
			_class_file = class_file;
		}

		public CJadaClassFile getClassFile()
		{
			return _class_file;
		}
		#endregion
	}
}
