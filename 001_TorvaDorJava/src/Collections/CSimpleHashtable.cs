/*
 * Maps strings to int keys shared by every instance. getHashKey hashes a string FNV-1a style,
 * probes upward until the value is unused, and records it in two static tables under a lock.
 * Instance Add stores the string under that key, and getValue reads it back.
 */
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
		/// Reverse map from issued key to string, used to reject a hash value that is already
		/// taken.
		/// </summary>
		private static Hashtable _used_key_tbl = new Hashtable();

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
					// 文字列から散らばった値を作り，他の文字列と重なれば次の値にします。
					// 小さな連番だとキーの XOR（CJadaReference.UniqueKey）が他のキーと重なるためです。
					int h = unchecked((int)2166136261);
					foreach (char c in s)
						h = unchecked((h ^ c) * 16777619);
					h &= 0x7fffffff;
					// Zero and taken values are skipped by probing upward with wraparound:
					// 0x7fffffff + 1 masks to 0, which is skipped again to 1.
					while (h == 0 || _used_key_tbl.ContainsKey(h))
						h = (h + 1) & 0x7fffffff;
					_used_key_tbl.Add(h , s);
					key = h;
					_key_tbl.Add(s , key);
				}
				return (int)key;
			}
		}
	}
}
