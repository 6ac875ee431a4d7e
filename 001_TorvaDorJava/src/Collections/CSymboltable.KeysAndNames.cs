/*
 * Part of CSymboltable. The static constructor precomputes the keys of frequently used type,
 * method, value and attribute names through CSimpleHashtable.getHashKey. Because getHashKey gives
 * the same int for the same string everywhere, these fields can be compared with keys taken from
 * any table. checkGetName decides whether a name must be rewritten to compile as Java. It returns
 * null for a valid, non-reserved name, and otherwise returns format, then "_", then the name with
 * each illegal char replaced.
 */
using System;
using System.Globalization;
using System.Text;
using TorvaDor.Collections;

namespace TorvaDor.Java.Collections
{
	public partial class CSymboltable
	{
		/// <summary>
		/// 予約語テーブルにない Java の予約語
		/// </summary>
		private static string[] IDS_ReservedWordEx = { @"enum", @"assert", @"strictfp" };

		/// <summary>
		/// デフォルトキー表を設定します。キーは CSimpleHashtable.getHashKey で，どのテーブルとも共通です。
		/// </summary>
		static CSymboltable()
		{
			// Java.Lang
			KeyTypeVoid				= CSimpleHashtable.getHashKey(CJavaSymbol.IDS_TypeVoid);
			KeyTypeInteger			= CSimpleHashtable.getHashKey(CJavaSymbol.IDS_TypeInteger);
			KeyTypeDouble			= CSimpleHashtable.getHashKey(CJavaSymbol.IDS_TypeDouble);
			KeyTypeLong				= CSimpleHashtable.getHashKey(CJavaSymbol.IDS_TypeLong);
			KeyTypeChar				= CSimpleHashtable.getHashKey(CJavaSymbol.IDS_TypeChar);
			KeyTypeBoolean			= CSimpleHashtable.getHashKey(CJavaSymbol.IDS_TypeBoolean);
			KeyTypeByte				= CSimpleHashtable.getHashKey(CJavaSymbol.IDS_TypeByte);
			KeyTypeFloat			= CSimpleHashtable.getHashKey(CJavaSymbol.IDS_TypeFloat);
			KeyTypeShort			= CSimpleHashtable.getHashKey(CJavaSymbol.IDS_TypeShort);
			KeyTypeString			= CSimpleHashtable.getHashKey(CJavaSymbol.IDS_TypeString);
			KeyTypeObject			= CSimpleHashtable.getHashKey(CJavaSymbol.IDS_TypeObject);
			// Internal names with slashes, matching the form read from the constant pool.
			KeyTypeStringBuffer		= CSimpleHashtable.getHashKey(@"java/lang/StringBuffer");
			KeyTypeStringBuilder	= CSimpleHashtable.getHashKey(@"java/lang/StringBuilder");
			KeyTypeWildIndicator	= CSimpleHashtable.getHashKey(CJavaSymbol.IDS_TypeWildIndicator);
			KeyTypeUnknown			= CSimpleHashtable.getHashKey(IDS_TypeUnknown);
			KeyTypeRet				= CSimpleHashtable.getHashKey(IDS_TypeRet);
			KeyTypeAnyCatch			= CSimpleHashtable.getHashKey(IDS_TypeAnyCatch);
			KeyNameThis				= CSimpleHashtable.getHashKey(CJavaSymbol.IDS_This);
			KeyNameInitMethod		= CSimpleHashtable.getHashKey(CJavaSymbol.IDS_NameInitMethod);
			KeyNameCLInitMethod		= CSimpleHashtable.getHashKey(CJavaSymbol.IDS_NameCLInitMethod);
			KeyNamePrintMethod		= CSimpleHashtable.getHashKey(@"print");
			KeyNamePrintlnMethod	= CSimpleHashtable.getHashKey(@"println");
			KeyNameToStringMethod	= CSimpleHashtable.getHashKey(CJavaSymbol.IDS_NameToStringMethod);

			// Java.Lang.Value
			KeyValueTrue			= CSimpleHashtable.getHashKey(CJavaSymbol.IDS_ValueTrue);
			KeyValueFalse			= CSimpleHashtable.getHashKey(CJavaSymbol.IDS_ValueFalse);
			KeyValueNull			= CSimpleHashtable.getHashKey(CJavaSymbol.IDS_ValueNull);

			// Java.Lang.Attr
			KeyAttrSynthetic			= CSimpleHashtable.getHashKey(CJavaSymbol.IDS_AttrSynthetic);
			KeyAttrLineNumberTable		= CSimpleHashtable.getHashKey(CJavaSymbol.IDS_AttrLineNumberTable);
			KeyAttrLocalVariableTable	= CSimpleHashtable.getHashKey(CJavaSymbol.IDS_AttrLocalVariableTable);
			KeyAttrConstValue			= CSimpleHashtable.getHashKey(CJavaSymbol.IDS_AttrConstValue);
			KeyAttrCode					= CSimpleHashtable.getHashKey(CJavaSymbol.IDS_AttrCode);
			KeyAttrExceptions			= CSimpleHashtable.getHashKey(CJavaSymbol.IDS_AttrExceptions);
			KeyAttrSourceFile			= CSimpleHashtable.getHashKey(CJavaSymbol.IDS_AttrSourceFile);
			KeyAttrInnerClass			= CSimpleHashtable.getHashKey(CJavaSymbol.IDS_AttrInnerClass);
			KeyAttrSignature			= CSimpleHashtable.getHashKey(CJavaSymbol.IDS_AttrSignature);
			KeyAttrDeprecated			= CSimpleHashtable.getHashKey(CJavaSymbol.IDS_AttrDeprecated);
			KeyAttrRuntimeVisibleAnnotations			= CSimpleHashtable.getHashKey(CJavaSymbol.IDS_AttrRuntimeVisibleAnnotations);
			KeyAttrRuntimeInvisibleAnnotations			= CSimpleHashtable.getHashKey(CJavaSymbol.IDS_AttrRuntimeInvisibleAnnotations);
			KeyAttrRuntimeVisibleParameterAnnotations	= CSimpleHashtable.getHashKey(CJavaSymbol.IDS_AttrRuntimeVisibleParameterAnnotation);
			// The literal equals CJavaSymbol.IDS_AttrRuntimeInvisibleParameterAnnotation, so the
			// key is the same as with the constant.
			KeyAttrRuntimeInvisibleParameterAnnotations	= CSimpleHashtable.getHashKey(@"RuntimeInvisibleParameterAnnotations");
			KeyAttrLocalVariableTypeTable	= CSimpleHashtable.getHashKey(CJavaSymbol.IDS_AttrLocalVariableTypeTable);
			KeyAttrEnclosingMethod		= CSimpleHashtable.getHashKey(CJavaSymbol.IDS_AttrEnclosingMethod);
			KeyAttrAnnotationDefault	= CSimpleHashtable.getHashKey(CJavaSymbol.IDS_AttrAnnotationDefault);
		}

		/// <summary>
		/// 名前がそのままではコンパイルできない(Java の識別子でない，または予約語)とき，
		/// format を頭につけたコンパイル可能な名前を返します。変換不要なら null を返します。
		/// 例: "if" → "dummy_if"，"1" → "dummy_1"，"a-b" → "dummy_a_002Db"
		/// </summary>
		protected virtual string checkGetName(string name, string format)
		{
			bool valid;
			StringBuilder s;

			// 変換フォーマットがなければ変換しない
			if (name == null || name.Length == 0 || format == null || format.Length == 0)
				return null;

			// name[0] exists because empty names returned earlier. The first char must be an
			// identifier start, so "1" is invalid even though digits are allowed later.
			valid = _isIdentifierStart(name[0]);
			for (int i = 1 ; valid && i < name.Length ; i++)
				valid = _isIdentifierPart(name[i]);

			// A syntactically valid name is still rewritten when it is reserved, either by
			// ContainsReservedWord or by the extra list: "enum" with format "dummy" becomes
			// "dummy_enum".
			if (valid && ContainsReservedWord(name) == false && Array.IndexOf(IDS_ReservedWordEx , name) < 0)
				return null;

			// 識別子に使えない文字は "_" + 16進4桁 に置き換える
			s = new StringBuilder(format);
			s.Append('_');
			foreach (char c in name)
			{
				// Digits and other part chars are kept, because the format prefix now comes first.
				if (_isIdentifierPart(c))
					s.Append(c);
				else
					s.Append('_').Append(((int)c).ToString("X4"));
			}
			return s.ToString();
		}

		/// <summary>
		/// Approximates the Java identifier-start rule by Unicode category: letters, letter
		/// numbers, currency symbols and connector punctuation.
		/// </summary>
		private static bool _isIdentifierStart(char c)
		{
			switch (Char.GetUnicodeCategory(c))
			{
				case UnicodeCategory.UppercaseLetter:
				case UnicodeCategory.LowercaseLetter:
				case UnicodeCategory.TitlecaseLetter:
				case UnicodeCategory.ModifierLetter:
				case UnicodeCategory.OtherLetter:
				case UnicodeCategory.LetterNumber:
				case UnicodeCategory.CurrencySymbol:		// '$' を含む
				case UnicodeCategory.ConnectorPunctuation:	// '_' を含む
					return true;
			}
			return false;
		}

		/// <summary>
		/// Part chars also allow decimal digits and combining marks.
		/// </summary>
		private static bool _isIdentifierPart(char c)
		{
			if (_isIdentifierStart(c))
				return true;

			switch (Char.GetUnicodeCategory(c))
			{
				case UnicodeCategory.DecimalDigitNumber:
				case UnicodeCategory.NonSpacingMark:
				case UnicodeCategory.SpacingCombiningMark:
					return true;
			}
			return false;
		}
	}
}
