using System;
using System.Collections;

namespace TorvaDor.Collections
{
	/// <summary>
	/// 文字列をキーで管理する単純なハッシュテーブルです。
	/// キーは getHashKey が文字列ごとに割り当てる int で、どのテーブルでも同じ文字列には同じキーになります。
	/// </summary>
	public class CSimpleHashtable : Hashtable
	{
		// 全テーブル共通の 文字列 → キー 表
		private static Hashtable _key_tbl = new Hashtable();

		/// <summary>
		/// 文字列を登録し，そのキーを返します。登録済みならそのままキーを返します。
		/// </summary>
		public virtual object Add(string s)
		{
			object key = getHashKey(s);

			if (ContainsKey(key) == false)
				Add(key , s == null ? "" : s);

			return key;
		}

		/// <summary>
		/// キーに対応する値を返します。未登録のキーには空文字列を返します。
		/// </summary>
		public virtual object getValue(object key)
		{
			if (key == null || ContainsKey(key) == false)
				return "";

			return this[key];
		}

		/// <summary>
		/// 文字列のキーを返します。異なる文字列が同じキーになることはありません。
		/// </summary>
		public static int getHashKey(string s)
		{
			if (s == null)
				s = "";

			lock (_key_tbl.SyncRoot)
			{
				object key = _key_tbl[s];
				if (key == null)
				{
					key = _key_tbl.Count + 1;
					_key_tbl.Add(s , key);
				}
				return (int)key;
			}
		}
	}
}
