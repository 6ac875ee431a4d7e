using System;
using TorvaDor.Java.Collections;

namespace TorvaDor.Java.Decompiler.Type
{
	public class CType : System.ICloneable
	{
		/// <summary>
		/// isKindOf compares against these: the base class answers true only for eDefault, and
		/// CBasicType only for eData.
		/// </summary>
		public enum Kinds
		{
			eWildIndicator = 5,
			eSystemRet = 4,
			eNull = 3,
			eData = 2 ,
			eObject = 1 ,
			eDefault = 0
		}	

		// isKindOf に渡す種類
		public const short BasicType = (short)Kinds.eData;
		public const short ObjectType = (short)Kinds.eObject;

		// void のビットテンプレート
		public const int ID_void = (int)CBasicType.BitKinds.eVoid;

		// [...][...]...[...] というような配列文字列を返す最大値
		protected const int ID_ArrayMax = 20;

		// クラス名KEY，ベーシック型のビットマップ
		// Object : KEY
		// Basic  : BitTemplate
		// Array  : Element
		//        : KEY
		protected Object _type;

		/// <summary>
		/// Compared by equal. CBasicType.getSize counts any value above 0 as size 1.
		/// </summary>
		protected int _pointer_cnt;

		protected static string IDS_Array20 = "[][][][][][][][][][][][][][][][][][][][]";

		// Copy Constructor専用
		public CType(CType org)
		{
			this.@set(org);
		}

		public CType()
		{
		}

		public virtual Object Clone()
		{
			return new CType(this);
		}
        
		/// <summary>
		/// Adds the remainder below 20 first, then whole blocks of 20 pairs. For 25: 25 % 20 = 5
		/// adds five pairs and leaves 20, which adds the full block, giving 25 pairs. Zero or
		/// negative counts give "".
		/// </summary>
		public static string getArrayString(int array_cnt)
		{
			int n1;
			string array_suffix;


			n1 = array_cnt;

			array_suffix = "";
			if (array_cnt > 0)
				do
				{
					int n2;


					n2 = n1 - ((n1 / ID_ArrayMax) * ID_ArrayMax);
					if (n2 == 0)
					{
						array_suffix = array_suffix + IDS_Array20;
						n1 -= ID_ArrayMax;
					}
					else
					{
						array_suffix = array_suffix + IDS_Array20.Substring(0 , n2 * 2);
						n1 -= n2;
					}
				}
				while(n1 > 0);

			return array_suffix;
		}


		public virtual bool isKindOf(System.Int16 kind)
		{
			return kind == (short)(Kinds.eDefault);
		}

        
		public virtual int getSize()
		{
			return 1;
		}

		/// <summary>
		/// 基本型ならビットテンプレート(CBasicType.ID_*)を、それ以外は 0 を返します。
		/// </summary>
		public virtual int getExtendTypeKind()
		{
			return 0;
		}

		// クラス名を取得
		public virtual Object getRealType()
		{
			// A type with no key returns the IDS_TypeUnknown string itself rather than a table
			// key.
			Object obj = _type;

			if (obj == null)
				return CSymboltable.IDS_TypeUnknown;

			return obj;
		}

		// クラス名が同じか返す
		public virtual bool equal(Object obj)
		{
			CType align;

			align = obj as CType;
			if (align == null)
				return false;


			// Equality needs the same count and a non-null, equal _type, so two types with null
			// _type are never equal.
			if ((_pointer_cnt == align.Pointer) && (_type != null) && _type.Equals(align.Type))
				return true;

			return false;
		}
	
		public virtual Object Type
		{
			set
			{
				_type = value;
			}

			get
			{
				return _type;
			}
		}

		public virtual int Pointer
		{
			set
			{
				_pointer_cnt = value;
			}

			get
			{
				return _pointer_cnt;
			}
		}
        
		#region ヘルパー関数
		public virtual void set(CType org)
		{
			_pointer_cnt = org._pointer_cnt;
			_type = org._type;
		}

		public virtual ITypeSignature getSignature()
		{
			return null;
		}
		#endregion
	}


	public class CBasicType : CType
	{
		#region ビットテンプレが格納されている

		public enum BitKinds
		{
			eHex = 512 ,

			/// <summary>
			/// 511 is the sum of the nine type bits below; eHex lies above them.
			/// </summary>
			eAll = 511,

			eLong = 32,
			eShort = 8,
			eChar = 4,
			eByte = 2,
			eVoid = 256,
			eDouble = 128,
			eFloat = 64,
			eInteger = 16,
			eBoolean = 1
		}

		public const int ID_boolean = (int)BitKinds.eBoolean;
		public const int ID_byte = (int)BitKinds.eByte;
		public const int ID_char = (int)BitKinds.eChar;
		public const int ID_short = (int)BitKinds.eShort;
		public const int ID_int = (int)BitKinds.eInteger;
		public const int ID_long = (int)BitKinds.eLong;
		public const int ID_float = (int)BitKinds.eFloat;
		public const int ID_double = (int)BitKinds.eDouble;

		#endregion

		public CBasicType(int bit_template)
		{
			// The template is boxed into _type; getRealType, getSize, isType and getExtendTypeKind
			// read it back with Convert.ToInt32.
			this.Type = bit_template;
		}
			
		public CBasicType(CType parent , int bit_template):
			base(parent)
		{
			this.Type = bit_template;
		}

		public CBasicType(CType parent):
			base(parent)
		{
		}

		public override Object Clone()
		{
			return new CBasicType(this);
 		}

		public override  bool isKindOf(System.Int16 kind)
		{
			return kind == (short)(Kinds.eData);
		}

		// クラス名が同じか返す
		public override  bool equal(Object obj)
		{
			CBasicType align;

			align = obj as CBasicType;
			if (align == null)
				return false;

			// Unlike the base check, a CType that is not a CBasicType never matches, even with the
			// same key.
			if (_type.Equals(align.Type) == true && (_pointer_cnt == align.Pointer))
				return true;

			return false;
		}

		// クラス名を取得
		public override  Object getRealType()
		{
			int n1;


			n1 = System.Convert.ToInt32(_type);

			// Bits are tested in a fixed order and the first match wins: a template of 16 | 32
			// returns KeyTypeInteger. With no known bit set, KeyTypeUnknown is returned.
			if ((n1 & (int)BitKinds.eBoolean) != 0)
				return CSymboltable.KeyTypeBoolean;

			if ((n1 & (int)BitKinds.eByte) != 0)
				return CSymboltable.KeyTypeByte;

			if ((n1 & (int)BitKinds.eChar) != 0)
				return CSymboltable.KeyTypeChar ;

			if ((n1 & (int)BitKinds.eShort) != 0)
				return CSymboltable.KeyTypeShort;

			if ((n1 & (int)BitKinds.eInteger) != 0)
				return CSymboltable.KeyTypeInteger;

			if ((n1 & (int)BitKinds.eFloat) != 0)
				return CSymboltable.KeyTypeFloat;

			if ((n1 & (int)BitKinds.eLong) != 0)
				return CSymboltable.KeyTypeLong;

			if ((n1 & (int)BitKinds.eDouble) != 0)
				return CSymboltable.KeyTypeDouble;

			if ((n1 & (int)BitKinds.eVoid) != 0)
				return CSymboltable.KeyTypeVoid;

			return CSymboltable.KeyTypeUnknown;
		}

		public override int getSize()
		{
			int n1;

			// Arrays count as 1. long and double count as 2, matching their two-slot width in the
			// JVM, but a template that also has a one-slot bit counts as 1.
			if (this.Pointer > 0)
				return 1;

			n1 = System.Convert.ToInt32(_type);

			if ((n1 & (int)(BitKinds.eBoolean | BitKinds.eByte | BitKinds.eChar | BitKinds.eShort | BitKinds.eInteger | BitKinds.eFloat)) != 0)
				return 1;

			if ((n1 & (int)(BitKinds.eDouble | BitKinds.eLong)) != 0)
				return 2;

			return 1;
		}

		public override int getExtendTypeKind()
		{
			return System.Convert.ToInt32(_type);
		}

		// 指定した型ビットを含むか返す
		virtual public  bool isType(int bit_kind)
		{
			int n1;


			n1 = System.Convert.ToInt32(_type);

			if ((n1 & bit_kind) != 0)
				return true;

			return false;
		}

		public static CType createInstance(Object type_key)
		{
			CType type;

			// Only primitive and void keys give a CBasicType. Any other key, such as String or
			// Object, returns null, so callers must build those types another way.
			if (type_key.Equals(CSymboltable.KeyTypeInteger))
				type = new CBasicType((int)BitKinds.eInteger);
			else if (type_key.Equals(CSymboltable.KeyTypeDouble))
				type = new CBasicType((int)BitKinds.eDouble);
			else if (type_key.Equals(CSymboltable.KeyTypeLong))
				type = new CBasicType((int)BitKinds.eLong);
			else if (type_key.Equals(CSymboltable.KeyTypeFloat))
				type = new CBasicType((int)BitKinds.eFloat);
			else if (type_key.Equals(CSymboltable.KeyTypeChar))
				type = new CBasicType((int)BitKinds.eChar);
			else if (type_key.Equals(CSymboltable.KeyTypeBoolean))
				type = new CBasicType((int)BitKinds.eBoolean);
			else if (type_key.Equals(CSymboltable.KeyTypeByte))
				type = new CBasicType((int)BitKinds.eByte);
			else if (type_key.Equals(CSymboltable.KeyTypeShort))
				type = new CBasicType((int)BitKinds.eShort);
			else if (type_key.Equals(CSymboltable.KeyTypeVoid))
				type = new CBasicType((int)BitKinds.eVoid);
			else
				return null;

			return type;
		}
	}
}
