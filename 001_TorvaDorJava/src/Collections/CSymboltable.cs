/*
 * Keeps the names of a Java class file in several lookup tables: class and package names split
 * into segments, method and field names keyed by their class, and a set of reserved words.
 * AddClassName strips the package with add_package and splits the rest on '$'. For each segment it
 * stores a CNameInfo holding the key of the original name and, when checkGetName gives one, the
 * key of a converted name. The package segments are filed in _package_map under both the package
 * key and the full class key. getClassName, getMethodName and getFieldName read these entries
 * back, choosing original or converted names by kind and UsingProcessedName. The constructor fills
 * the reserved words and built-in types, and clearClass puts the built-ins back.
 */
using System;
using System.Collections;
using System.Text;
using TorvaDor.Collections;

namespace TorvaDor.Java.Collections
{
	/// <summary>
	/// 表名テーブルを対象としたハッシュテーブルクラスです。
	/// </summary>
	public partial class CSymboltable : CSimpleHashtable , ISymboltable
	{
		/// <summary>
		///  文字列の区切り文字
		/// </summary>
		public static string IDS_StringSeparate = "::";

		// クラス名に関するID

		/// <summary>
		/// クラス名変換テーブルのフォーマットを定めます。        
		/// </summary>
		public static string IDS_ConvClassName = @"dummy";


		// メソッド名に関するID

		/// <summary>
		/// メソッド名変換テーブルのフォーマットを定めます。        
		/// </summary>
		public static string IDS_ConvMethodName = @"dummy";

		// フィールド名に関するID

		/// <summary>
		/// フィールド名変換テーブルのフォーマットを定めます。        
		/// </summary>
		public static string IDS_ConvFieldName = @"dummy";

		/// <summary>
		/// 返値の型指定用
		/// </summary>
		public static string IDS_TypeUnknown = @"!unknown";

		/// <summary>
		/// 返値の型指定用
		/// </summary>
		public static string IDS_TypeRet = @"!return";

		/// <summary>
		/// 返値の型指定用
		/// </summary>
		public static string IDS_TypeAnyCatch = @"!anycatch";

    
		///////////////////////////////////////////////////////
		// JAVA SEED 標準で付加するデフォルトキー表

		// Java.Lang
		public static object KeyTypeVoid;
		/// <summary>
		/// These type keys are what CBasicType.createInstance compares against and what
		/// CBasicType.getRealType returns for each bit of its template.
		/// </summary>
		public static object KeyTypeInteger;
		public static object KeyTypeDouble;
		public static object KeyTypeLong;
		public static object KeyTypeChar;
		public static object KeyTypeBoolean;
		public static object KeyTypeByte;
		public static object KeyTypeFloat;
		public static object KeyTypeShort;
		public static object KeyTypeString;
		public static object KeyTypeObject;
		public static object KeyTypeStringBuffer;
		public static object KeyTypeStringBuilder;
		public static object KeyTypeWildIndicator;
		public static object KeyTypeUnknown;
		public static object KeyTypeRet;
		public static object KeyTypeAnyCatch;
		public static object KeyNameThis;
		public static object KeyNameInitMethod;
		public static object KeyNameCLInitMethod;
		public static object KeyNamePrintMethod;
		public static object KeyNamePrintlnMethod;
		public static object KeyNameToStringMethod;

		// Java.Lang.Value
		public static object KeyValueTrue;
		public static object KeyValueFalse;
		public static object KeyValueNull;

		// Java.Lang.Attr
		public static object KeyAttrSynthetic;
		public static object KeyAttrLineNumberTable;
		public static object KeyAttrLocalVariableTable;
		public static object KeyAttrConstValue;
		public static object KeyAttrCode;
		public static object KeyAttrExceptions;
		public static object KeyAttrSourceFile;
		public static object KeyAttrInnerClass;
		public static object KeyAttrClass;
		public static object KeyAttrSignature;
		public static object KeyAttrDeprecated;
		public static object KeyAttrRuntimeVisibleAnnotations;
		public static object KeyAttrRuntimeInvisibleAnnotations;
		public static object KeyAttrRuntimeVisibleParameterAnnotations;
		public static object KeyAttrRuntimeInvisibleParameterAnnotations;
		public static object KeyAttrLocalVariableTypeTable;
		public static object KeyAttrEnclosingMethod;
		public static object KeyAttrAnnotationDefault;

		///////////////////////////////////////////////////////
		// Naming 標準
		public static string IDS_NamingLocalModifier = @"¥dX";

		public static string IDS_NamingArray = @"a";
		public static string[] IDS_NamingInteger = {@"i",@"I"};
		public static string[] IDS_NamingDouble = {@"d",@"D"};
		public static string[] IDS_NamingLong = {@"l",@"L"};
		public static string[] IDS_NamingChar = {@"c",@"C"};
		public static string[] IDS_NamingBoolean = {@"b",@"B"};
		public static string[] IDS_NamingByte = {@"ch",@"Ch"};
		public static string[] IDS_NamingFloat = {@"fp",@"Fp"};
		public static string[] IDS_NamingShort = {@"n",@"N"};
		public static string[] IDS_NamingString = {@"s",@"S"};
		public static string[] IDS_NamingObject = {@"r",@"R",@"o",@"O"};

		/// <summary>
		/// Static initializers run in textual order, so this array must stay below the fields it
		/// reads; placed above them, it would index arrays that are still null.
		/// </summary>
		protected static string[] IDS_NamingDefault = {	IDS_NamingLocalModifier , 
															 IDS_NamingArray,
															 IDS_NamingInteger[0],IDS_NamingInteger[1],
															 IDS_NamingDouble[0],IDS_NamingDouble[1],
															 IDS_NamingLong[0],IDS_NamingLong[1],
															 IDS_NamingChar[0],IDS_NamingChar[1],
															 IDS_NamingBoolean[0],IDS_NamingBoolean[1],
															 IDS_NamingByte[0],IDS_NamingByte[1],
															 IDS_NamingFloat[0],IDS_NamingFloat[1],
															 IDS_NamingShort[0],IDS_NamingShort[1],
															 IDS_NamingString[0],IDS_NamingString[1],
															 IDS_NamingObject[0],IDS_NamingObject[1],
															 IDS_NamingObject[2],IDS_NamingObject[3]};


		// プライベート変数＆メソッドワーク
		private Hashtable _class_name_map;
		/// <summary>
		/// Maps a package key, and also each class key whose name has a package, to one shared
		/// ArrayList of CNameInfo segments.
		/// </summary>
		private Hashtable _package_map;

		/// <summary>
		/// Holds the text of every class and package segment, original and converted. The CNameInfo
		/// objects in the two maps carry only keys into this table.
		/// </summary>
		private CSimpleHashtable _class_name_tbl;
		/// <summary>
		/// Maps the hash key of "class::method", or of the bare method name when the class is
		/// empty, to a CNameInfo.
		/// </summary>
		private CSimpleHashtable _method_name_tbl;
		/// <summary>
		/// Keyed the same way as the method table, from "class::field".
		/// </summary>
		private CSimpleHashtable _field_name_tbl;
		private CSimpleHashtable _reserved_word_tbl;

		/// <summary>
		/// 変換テーブルをよみだすとき，
		/// エディットフィールドの値を参照にするかの属性
		/// True - エディットフィールドの値を参照する。変換名.
		/// False- エディットフィールドを参照しない。オリジナル名.
		/// </summary>
		public bool UsingProcessedName = true;


		#region コンストラクタ

		/// <summary>
		/// Java Seed 標準の変換テーブルを使用するインスタンスを生成します。
		/// </summary>
		public CSymboltable() 
		{
			// All tables must exist before appendDefaultClass runs at the end, since it writes to
			// _class_name_map, _package_map and _class_name_tbl.
			_class_name_map = new Hashtable();
			_package_map = new Hashtable();
			
			_class_name_tbl = new CSimpleHashtable();
			_method_name_tbl = new CSimpleHashtable();
			_field_name_tbl = new CSimpleHashtable();
			_reserved_word_tbl = new CSimpleHashtable();


			// 予約語の登録

			// Java 標準
			_reserved_word_tbl.Add(CJavaSymbol.IDS_ValueTrue);
			// Words stored here are what getValue falls back to when the base table holds an empty
			// string for a key, and what the ContainsReservedWord checks test.
			_reserved_word_tbl.Add(CJavaSymbol.IDS_ValueFalse);
			_reserved_word_tbl.Add(CJavaSymbol.IDS_ValueNull);

			_reserved_word_tbl.Add(CJavaSymbol.IDS_This	);
			_reserved_word_tbl.Add(CJavaSymbol.IDS_Super);

			_reserved_word_tbl.Add(CJavaSymbol.IDS_Package);
			_reserved_word_tbl.Add(CJavaSymbol.IDS_Import);
			_reserved_word_tbl.Add(CJavaSymbol.IDS_Extends);
			_reserved_word_tbl.Add(CJavaSymbol.IDS_Implements);
    	
			_reserved_word_tbl.Add(CJavaSymbol.IDS_Public);
			_reserved_word_tbl.Add(CJavaSymbol.IDS_Protected);
			_reserved_word_tbl.Add(CJavaSymbol.IDS_Private);
			_reserved_word_tbl.Add(CJavaSymbol.IDS_Static);
			_reserved_word_tbl.Add(CJavaSymbol.IDS_Final);
			_reserved_word_tbl.Add(CJavaSymbol.IDS_Super);
			_reserved_word_tbl.Add(CJavaSymbol.IDS_Synchronized);
			_reserved_word_tbl.Add(CJavaSymbol.IDS_Volatile);
			_reserved_word_tbl.Add(CJavaSymbol.IDS_Native);
			_reserved_word_tbl.Add(CJavaSymbol.IDS_Interface);
			_reserved_word_tbl.Add(CJavaSymbol.IDS_Abstract);
			_reserved_word_tbl.Add(CJavaSymbol.IDS_Transient);

			_reserved_word_tbl.Add(CJavaSymbol.IDS_Switch);
			_reserved_word_tbl.Add(CJavaSymbol.IDS_Case);
			_reserved_word_tbl.Add(CJavaSymbol.IDS_Default);
			_reserved_word_tbl.Add(CJavaSymbol.IDS_Break);
			_reserved_word_tbl.Add(CJavaSymbol.IDS_Continue);
			_reserved_word_tbl.Add(CJavaSymbol.IDS_Goto);
			_reserved_word_tbl.Add(CJavaSymbol.IDS_If);
			_reserved_word_tbl.Add(CJavaSymbol.IDS_Else);
			_reserved_word_tbl.Add(CJavaSymbol.IDS_Do);
			_reserved_word_tbl.Add(CJavaSymbol.IDS_While);
			_reserved_word_tbl.Add(CJavaSymbol.IDS_For);
			_reserved_word_tbl.Add(CJavaSymbol.IDS_Const);

			_reserved_word_tbl.Add(CJavaSymbol.IDS_Instanceof);
			_reserved_word_tbl.Add(CJavaSymbol.IDS_Throw);
			_reserved_word_tbl.Add(CJavaSymbol.IDS_Throws);
			_reserved_word_tbl.Add(CJavaSymbol.IDS_Return);
			_reserved_word_tbl.Add(CJavaSymbol.IDS_Try	);
			_reserved_word_tbl.Add(CJavaSymbol.IDS_Catch);
			_reserved_word_tbl.Add(CJavaSymbol.IDS_Finally);
			_reserved_word_tbl.Add(CJavaSymbol.IDS_New);
			_reserved_word_tbl.Add(CJavaSymbol.IDS_Class);
			_reserved_word_tbl.Add(CJavaSymbol.IDS_Interface);

			//　論理的には予約後ではないが，デフォルトクラス名を入れて置く。
			_reserved_word_tbl.Add(CJavaSymbol.IDS_TypeVoid			);        
			// The primitive type names are reserved here as well as being registered as fixed
			// class names by appendDefaultClass.
			_reserved_word_tbl.Add(CJavaSymbol.IDS_TypeInteger		);
			_reserved_word_tbl.Add(CJavaSymbol.IDS_TypeDouble		);
			_reserved_word_tbl.Add(CJavaSymbol.IDS_TypeLong			);
			_reserved_word_tbl.Add(CJavaSymbol.IDS_TypeChar			);        
			_reserved_word_tbl.Add(CJavaSymbol.IDS_TypeBoolean		);       
			_reserved_word_tbl.Add(CJavaSymbol.IDS_TypeByte			);         
			_reserved_word_tbl.Add(CJavaSymbol.IDS_TypeFloat		);        
			_reserved_word_tbl.Add(CJavaSymbol.IDS_TypeShort		);         


			appendDefaultClass();
		}

		#endregion

		#region Naming標準取り出し

		/// <summary>
		/// 命名標準リストを取得します。
		/// </summary>
		/// <returns>配列による命名標準リストが返されます。</returns>
		public static Array getNamingDefaultList()
		{
			Array array;

			// Returns a new array, so callers that write into it leave IDS_NamingDefault
			// unchanged.
			array = Array.CreateInstance(typeof(string), IDS_NamingDefault.Length);
			Array.Copy(IDS_NamingDefault, 0, array, 0, IDS_NamingDefault.Length);

			return array;
		}
		#endregion

		#region 文字列リスト取り出し

		/// <summary>
		/// Returns the stored list itself, so changes to it show in _package_map. For a class key
		/// this is the list shared with its package key. An unknown key gives a fresh empty list
		/// that is not stored.
		/// </summary>
		public ArrayList _getPackageNameKeys(Object packagename_key)
		{
			ArrayList list;

			list = _package_map[packagename_key] as ArrayList;
			if (list == null)
				return new ArrayList();
			else
				return list;
		}

		/// <summary>
		/// Same contract as _getPackageNameKeys, over the nested-class segment lists.
		/// </summary>
		public ArrayList _getClassNameKeys(Object classname_key)
		{
			ArrayList list;

			list = _class_name_map[classname_key] as ArrayList;
			if (list == null)
				return new ArrayList();
			else
				return list;
		}


		#endregion

		#region ヘルパーフィールド＆メソッド

		/// <summary>
		/// Joins the segment names with separate, fetching each segment's original or converted
		/// text from _class_name_tbl; segments Map and Entry joined with '.' give "Map.Entry". A
		/// null list gives "". If any lookup yields null, the exception is caught and the whole
		/// result is "" rather than a partial name.
		/// </summary>
		private string _get_class_name(ArrayList name_list, string separate, bool edited_name)
		{
			StringBuilder s;
			int i;


			if (name_list == null)
				return ("");

			try
			{
				CNameInfo info;

				s = new StringBuilder();

				// 最後のキーの直前までのループ
				for(i = 0 ; i < (name_list.Count-1) ; i++)
				{
					info = ((CNameInfo) name_list[i]);
					// 最後の記号はつけない
					s.Append(_class_name_tbl.getValue(info.getName(edited_name)).ToString() + separate);
				}

				// 最後のキーのみ文字列だけ追加
				info = ((CNameInfo) name_list[i]);
				s.Append(_class_name_tbl.getValue(info.getName(edited_name)).ToString());

				return s.ToString();
			}
			catch(NullReferenceException)
			{
			}
		
			return("");
		}

		#endregion

		/// <summary>
		/// 区切り文字列が指定できる split です。
		/// </summary>
		private ArrayList _split(string @string, string split_str)
		{
			// Splits only on the first character of split_str, so split_str must not be empty.
			// "java/lang/String" with "/" gives java, lang, String, and a leading separator yields
			// a leading empty item. An empty or null string gives one empty item.
			ArrayList list = new ArrayList();
			int last, i,count;
			char[] c;

			try 
			{
				if (@string.Length == 0)
				{
					list.Add("");
					return list;
				}

				char separate = split_str[0];
				c  = @string.ToCharArray();
			
				count = c.Length;

				for(last=0 , i= 0 ; i < count ; i++)
				{
					if (c[i] ==separate)
					{
						list.Add(@string.Substring(last , i - last));
						last = i + 1;
					}
				}

				// Adds the text after the last separator. Because last equals i when the string
				// ends with a separator, a trailing separator adds no empty item.
				if (last != i)
				{
					list.Add(@string.Substring(last , i - last));
				}

				c = null;
			}
			catch(NullReferenceException )
			{
				list.Add("");
				return(list);
			}

			return(list);
		}

		/// <summary>
		/// クラス名情報クラスを返します。
		/// </summary>
		private CNameInfo _getClassNameInfo(string name)
		{
			Object org_name_key;
			string converted_str;
			Object converted_name_key;


			// Both the original segment and, when checkGetName returns one, the converted segment
			// are stored in the class table. CNameInfo keeps the two keys; with no conversion the
			// second key stays null.
			org_name_key = _class_name_tbl.Add(name);

			converted_name_key = null;
			converted_str = checkGetName(name , CSymboltable.IDS_ConvClassName);
			if (converted_str != null)
			{
				converted_name_key = _class_name_tbl.Add(converted_str);
			}

			return new CNameInfo(org_name_key , converted_name_key);
		}


		/// <summary>
		/// メソッド名情報クラスを返します。
		/// </summary>
		private CNameInfo _getMethodNameInfo(string name)
		{
			string converted_str = null;
			
			// Empty names and the two initializer names are never passed to checkGetName, so their
			// converted name stays null. Unlike class segments, method and field CNameInfo objects
			// hold the strings themselves, not table keys.
			if (   (name.Length >= 1) 
				&& (name.CompareTo(CJavaSymbol.IDS_NameInitMethod) != 0)
				&& (name.CompareTo(CJavaSymbol.IDS_NameCLInitMethod) != 0))
				converted_str = checkGetName(name ,CSymboltable.IDS_ConvMethodName);

			return new CNameInfo(name ,converted_str);
		}


		/// <summary>
		/// フィールド名情報クラスを返します。
		/// </summary>
		private CNameInfo _getFieldNameInfo(string name)
		{
			string converted_str;

			converted_str = checkGetName(name , CSymboltable.IDS_ConvFieldName);
			return new CNameInfo(name , converted_str);
		}

		/// <summary>
		/// Builds one CNameInfo per segment, in order, and stores the list under register_key.
		/// Hashtable.Add throws on an existing key, so callers check ContainsKey first. The
		/// returned list is the stored one, which add_package also files under the class key.
		/// </summary>
		private Object _registerClassNameMap(object register_key , ArrayList classnames , Hashtable registered_map)
		{
			IEnumerator enums;
			ArrayList list = new ArrayList();

			enums = classnames.GetEnumerator();
			if(enums.MoveNext())
			{
				do
				{
					list.Add(_getClassNameInfo(enums.Current.ToString()));
				}
				while(enums.MoveNext());
			}
			registered_map.Add(register_key , list);

			return list;
		}

		/// <summary>
		/// Performs the same join as _get_class_name, over an array; it gives "" for null input or
		/// when a lookup returns null.
		/// </summary>
		private string _covClassName(CNameInfo[] name_keys , string separate ,bool edited_name)
		{
			StringBuilder s;
			int i;


			if (name_keys == null)
				return ("");

			try
			{
				s = new StringBuilder();

				// 最後のキーの直前までのループ
				for(i = 0 ; i < (name_keys.Length-1) ; i++)
				{
					// 最後の記号はつけない
					s.Append(_class_name_tbl.getValue(name_keys[i].getName(edited_name)).ToString() + separate);
				}

				// 最後のキーのみ文字列だけ追加
				s.Append(_class_name_tbl.getValue(name_keys[i].getName(edited_name)).ToString());

				return s.ToString();
			}
			catch(NullReferenceException)
			{
			}
		
			return("");

		}

		/// <summary>
		/// パッケージ名を分解して，パッケージテーブルに追加します。
		/// </summary>
		public virtual Object add_package(string org_name)
		{
			int i;
			object org_name_key , packagename_key;
			Object list;
			string pkg_name;
			int length;
			Object value;
			char[] chars;

			length  = org_name.Length;
			chars = org_name.ToCharArray();

			// Scans backward for the last '/'. For "java/util/Map$Entry" the package is
			// "java/util" and "Map$Entry" is returned. A name with no '/', or an empty name,
			// registers nothing and comes back unchanged.
			i = length - 1;
			if (i >= 0)
			{
				for(; i >= 0 ; i--)
				{
					if (chars[i] == '/')
					{
						pkg_name = org_name.Substring(0 , i);
						value = org_name.Substring(i + 1 , length - i - 1);

						org_name_key = CSimpleHashtable.getHashKey(org_name);
						packagename_key = CSimpleHashtable.getHashKey(pkg_name);

						// The first class seen in a package builds the package list; later classes
						// in the same package map their own key to that existing list instead of
						// splitting again.
						if (_package_map.ContainsKey(packagename_key) == false)
						{
							list = _registerClassNameMap(packagename_key , _split(pkg_name , "/") , _package_map);
							if (_package_map.ContainsKey(org_name_key) == false)
								_package_map.Add(org_name_key , list);
						}
						else if (_package_map.ContainsKey(org_name_key) == false)
							_package_map.Add(org_name_key , _package_map[packagename_key]);

						return value;
					}
				}
			}

			return (org_name);
		}

		/// <summary>
		/// クラス名テーブルに文字列を加えます。
		/// </summary>
		public virtual Object AddClassName(
			Object this_classname_key ,
			Object this_outerclassname_key ,
			string org_name ,
			string outer_class ,
			string class_name)
		{
			Object org_key;

			// Only the key of org_name is returned. outer_class and class_name are registered for
			// their side effect, and the two key arguments are not read.
			org_key = AddClassName(org_name);
			AddClassName(outer_class);
			AddClassName(class_name);

			return org_key;
		}

		public virtual Object AddClassName(string org_name)
		{
			Object org_name_key;
			string packagename;


			org_name_key = CSimpleHashtable.getHashKey(org_name);

			// A name already in _class_name_map is not registered again, though its key is still
			// returned. "java/util/Map$Entry" gets the class list Map, Entry and the package list
			// java, util.
			if (_class_name_map.ContainsKey(org_name_key) == false)
			{
				packagename = add_package(org_name).ToString();
				_registerClassNameMap(org_name_key , _split(packagename , "$") , _class_name_map);
			}
			return org_name_key;
		}

		/// <summary>
		/// クラス名から単純にクラス名リストをつくる。
		/// </summary>
		public virtual Object AddFixClassName(string org_name)
		{
			IEnumerator enums;
			Object org_name_key;
			Object name_key;
			ArrayList array;
			string package_name;

			org_name_key = CSimpleHashtable.getHashKey(org_name);

			// Works like AddClassName, except each segment gets a CFixNameInfo built from its
			// original key alone; checkGetName is not called, so no converted name is stored.
			if (_class_name_map.ContainsKey(org_name_key) == false)
			{
				package_name = add_package(org_name).ToString();
				enums = _split(package_name , "$").GetEnumerator();
				array = new ArrayList();
				if(enums.MoveNext())
				{
					do
					{
						name_key = _class_name_tbl.Add(enums.Current.ToString());
						array.Add(new CFixNameInfo(name_key));
					}
					while(enums.MoveNext());
				}
				_class_name_map.Add(org_name_key , array);
			}
			return org_name_key;
		}

		/// <summary>
		/// メソッド名テーブルに文字列を加え，クラス名に関連付けます。
		/// </summary>
		public virtual Object AddMethodName(string class_name , string method_name)
		{
			Object org_method_name_key;

			Object key;
			string fullname;
			bool existed;


			existed = true;
			// "Foo" and "bar" are hashed as "Foo::bar", and as "bar" alone when the class is
			// empty. A key already present is returned as it is, so the first CNameInfo stored for
			// a name is kept.
			if (class_name.Length == 0)
				fullname = method_name;
			else
				fullname = class_name + "::" + method_name;
         
			key = CSimpleHashtable.getHashKey(fullname);
			if (_method_name_tbl.ContainsKey(key) == existed)
				return(org_method_name_key = key);

			_method_name_tbl.Add(key , _getMethodNameInfo(method_name));
			return key;
		}

		/// <summary>
		/// フィールド名テーブルに文字列を加え，クラス名と関連付けます。
		/// </summary>
		public virtual Object AddFieldName(string class_name ,string field_name)
		{
			Object org_field_name_key;

			Object key;
			string fullname;
			bool existed;


			existed = true;
			// Uses the same keying and first-wins rule as AddMethodName.
			if (class_name.Length == 0)
				fullname = field_name;
			else
				fullname = class_name + "::" + field_name;
         
			key = CSimpleHashtable.getHashKey(fullname);
			if (_field_name_tbl.ContainsKey(key) == existed)
				return(org_field_name_key = key);

			_field_name_tbl.Add(key , _getFieldNameInfo(field_name));
			return key;
		}


		/// <summary>
		///	クラス名置き場を返します。
		/// </summary>
		public CSimpleHashtable getClassTable()
		{
			return _class_name_tbl;
		}

		/// <summary>
		///	メソッド名置き場を返します。
		/// </summary>
		public CSimpleHashtable getMethodTable()
		{
			return _method_name_tbl;
		}

		/// <summary>
		///	フィールド名置き場を返します。
		/// </summary>
		public CSimpleHashtable getFieldTable()
		{
			return _field_name_tbl;
		}

		/// <summary>
		/// シンボルテーブルから文字列を返します。
		/// </summary>
		public override Object getValue(Object key)
		{
			String s;

			// An empty string from the base table sends the lookup to the reserved word table with
			// the same key.
			s = base.getValue(key).ToString();
			if (s.Length == 0)
			{
				return(_reserved_word_tbl.getValue(key).ToString());
			}

			return s;
		}


		/// <summary>
		/// シンボルテーブルからクラス名を返します。
		/// </summary>
		public virtual string getClassName(Object key , int kind)
		{
			// By default, char 46 ('.') joins both package and class segments. The raw kinds use
			// '/' (47) for the package and '$' (36) between nested classes, and they read original
			// names whatever UsingProcessedName says.
			try
			{
				string separate = System.Convert.ToString(System.Convert.ToChar(46));
				string separate2 =	System.Convert.ToString(System.Convert.ToChar(46));

				bool edited_name = UsingProcessedName;
				ArrayList package_list = null;

				string inner = null, outer = null;
				ArrayList inner_list = _class_name_map[key] as ArrayList;


				// For "java/util/Map$Entry": eNameFull gives "java.util.Map.Entry", eNameRawFull
				// gives "java/util/Map$Entry", eNamePackage gives "java.util", eNameRaw gives
				// "Map$Entry" and eNameTailClass gives "Entry". eNameOnly and eNameFullNonPackage
				// fall to the default branch and give "Map.Entry".
				switch(kind)
				{
					case(int)eOutputClass.eNameFull:
						package_list = _package_map[key] as ArrayList;
						inner = _get_class_name(package_list , separate , edited_name);
						outer = _get_class_name(inner_list , separate2 , edited_name);
						break;

					case(int)eOutputClass.eNameRawFull:
						separate = System.Convert.ToString(System.Convert.ToChar(47));
						separate2 =	System.Convert.ToString(System.Convert.ToChar(36));

						edited_name = false;

						package_list = _package_map[key] as ArrayList;
						inner = _get_class_name(package_list , separate , edited_name);
						outer = _get_class_name(inner_list , separate2 , edited_name);
						break;

					case(int)eOutputClass.eNamePackage:
						package_list = _package_map[key] as ArrayList;
						inner = "";
						outer = _get_class_name(package_list , separate , edited_name);
						break;

					case(int)eOutputClass.eNameRaw:
						separate2 =	System.Convert.ToString(System.Convert.ToChar(36));

						edited_name = false;

						inner = "";
						outer = _get_class_name(inner_list , separate2 , edited_name);
						break;

					// Both of these kinds give an empty string.
					case(int)eOutputClass.eNameOuterOnly:
					case(int)eOutputClass.eNameRawOuterFull:
						inner = "";
						outer = "";
						break;

					case(int)eOutputClass.eNameTailClass:
						CNameInfo info;

						// An unknown key leaves inner_list null; the resulting exception is caught
						// and "" is returned.
						info = (CNameInfo) inner_list[inner_list.Count - 1];

						inner = "";
						outer = _class_name_tbl.getValue(info.getName(edited_name)).ToString();
						break;

					default:
						inner = "";
						outer = _get_class_name(inner_list , separate2 , edited_name);
						break;
				}

				// A class with no package has a null package list, so inner is empty and no
				// leading separator is added. separate, not separate2, joins the package to the
				// class part.
				if (inner.Length != 0)
					outer = inner + separate + outer;

				return outer;
			}
			catch(NullReferenceException)
			{
			}

			return("");
		}


		/// <summary>
		/// シンボルテーブルからメソッド名を返します。
		/// </summary>
		public virtual String getMethodName(Object key , int kind)
		{
			CNameInfo info;
         
			// The key must be in the method table for the two handled kinds. eNameProcessed
			// follows UsingProcessedName, eNameRaw always gives the original name, and any other
			// kind gives "".
			info = (_method_name_tbl.getValue(key) as CNameInfo);

			switch(kind)
			{
				case(int)eOutputMethod.eNameProcessed:
					return info.getName(UsingProcessedName).ToString();

				case(int)eOutputMethod.eNameRaw:
					return info.getName(false).ToString();
			}

			return "";
		}


		
		/// <summary>
		/// シンボルテーブルからフィールド名を返します。
		/// </summary>
		public virtual String getFieldName(Object key , int kind)
		{
			CNameInfo info;
         
			// Applies the same kind rules as getMethodName, over the field table.
			info = (_field_name_tbl.getValue(key) as CNameInfo);

			switch(kind)
			{
				case(int)eOutputField.eNameProcessed:
					return info.getName(UsingProcessedName).ToString();

				case(int)eOutputField.eNameRaw:
					return info.getName(false).ToString();
			}

			return "";
		}
		#region Contains
		// シンボルテーブルにキーが含まれるか返します。(クラス名)
		public virtual bool ContainsClassKey(Object key)
		{
			return _class_name_tbl.ContainsKey(key);
		}

		// シンボルテーブルにキーが含まれるか返します。(メソッド名)
		public virtual bool ContainsMethodKey(Object key)
		{
			return _method_name_tbl.ContainsKey(key);
		}

		// シンボルテーブルにキーが含まれるか返します。(フィールド名)
		public virtual bool ContainsFieldKey(Object key)
		{
			return _field_name_tbl.ContainsKey(key);
		}

		// シンボルテーブルにキー、もしくは文字列が予約後ハッシュテーブルに含まれるか返します。
		public virtual bool ContainsReservedWordKey(Object key)
		{
			return _reserved_word_tbl.ContainsKey(key);
		}

		// シンボルテーブルに文字列が予約後ハッシュテーブルに含まれるか返します。
		public virtual bool ContainsReservedWord(string str)
		{
			// Hashes the text with getHashKey, as AddClassName and AddMethodName do for their
			// keys, and tests that key.
			int key;
			key = CSimpleHashtable.getHashKey(str);

			return _reserved_word_tbl.ContainsKey(key);
		}

		#endregion
	
		public void clearClass()
		{
			// The three class structures are cleared together because both maps hold keys into
			// _class_name_tbl. appendDefaultClass then restores the built-in types.
			_class_name_map.Clear();
			_class_name_tbl.Clear();
			_package_map.Clear();
			appendDefaultClass();
		}

		public void clearMethod()
		{
			_method_name_tbl.Clear();
			
		}

		public void clearField()
		{
			_field_name_tbl.Clear();

		}

		public void clearValue()
		{
			// Clears this object's own base table, not the name tables.
			Clear();
		}

		public void clearReservedWord()
		{
			// After this, getValue has no fallback and ContainsReservedWord is false for every
			// word; unlike clearClass, nothing refills it.
			_reserved_word_tbl.Clear();
		}


		/// <summary>
		/// 単純にクラス名リストを追加します。
		/// </summary>
		public virtual void appendDefaultClass()
		{
			// Registers the primitives, String, Object, the wildcard and the three "!"
			// pseudo-types as fixed names, so they resolve in getClassName after clearClass.
			// AddFixClassName skips names already registered.
			AddFixClassName(CJavaSymbol.IDS_TypeVoid			);       
			AddFixClassName(CJavaSymbol.IDS_TypeInteger		);
			AddFixClassName(CJavaSymbol.IDS_TypeDouble		);
			AddFixClassName(CJavaSymbol.IDS_TypeLong			);
			AddFixClassName(CJavaSymbol.IDS_TypeChar			);        
			AddFixClassName(CJavaSymbol.IDS_TypeBoolean		);       
			AddFixClassName(CJavaSymbol.IDS_TypeByte			);         
			AddFixClassName(CJavaSymbol.IDS_TypeFloat		);        
			AddFixClassName(CJavaSymbol.IDS_TypeShort		);         
			AddFixClassName(CJavaSymbol.IDS_TypeString		);        
			AddFixClassName(CJavaSymbol.IDS_TypeObject		);          
			AddFixClassName(CJavaSymbol.IDS_TypeWildIndicator);
			AddFixClassName(IDS_TypeUnknown);
			AddFixClassName(IDS_TypeRet);
			AddFixClassName(IDS_TypeAnyCatch);
		}

		/// <summary>
		/// Passed as int to getClassName. eNameOnly and eNameFullNonPackage have no branch of their
		/// own and use its default.
		/// </summary>
		public enum eOutputClass
		{
			eNameOnly = 0 ,
			eNameFull = 1 ,
			eNameFullNonPackage = 2 ,
			eNameRawFull = 3 ,
			eNamePackage = 4 ,
			eNameRaw = 5 ,
			eNameOuterOnly = 6 ,
			eNameRawOuterFull = 7 , 
			eNameTailClass = 8

		};
                        

		public enum eOutputField
		{
			eNameRaw = 0 , 
			eNameProcessed = 1
		};
                        

		public enum eOutputMethod
		{
			eNameRaw = 0 , 
			eNameProcessed = 1
		};


        #region ヘルパー関数
		void _dbg_class_name(string org_str , object key)
		{
			// Writes the key and original string, then the name in six getClassName formats, one
			// per line.
			Console.WriteLine("{0,20} {1}" , key , org_str);
			Console.WriteLine("{0,50}" , getClassName(key , (int)eOutputClass.eNamePackage));
			Console.WriteLine("{0,50}" , getClassName(key , (int)eOutputClass.eNameFull));
			Console.WriteLine("{0,50}" , getClassName(key , (int)eOutputClass.eNameRawFull));
			Console.WriteLine("{0,50}" , getClassName(key , (int)eOutputClass.eNameFullNonPackage));
			Console.WriteLine("{0,50}" , getClassName(key , (int)eOutputClass.eNameOnly));
			Console.WriteLine("{0,50}" , getClassName(key , (int)eOutputClass.eNameRaw));
		}
		#endregion
	}
}
