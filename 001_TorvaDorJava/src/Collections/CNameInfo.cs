/*
 * Pairs an original name key with an optional converted key. getName returns the converted one
 * only when the edited name is asked for and one exists. CFixNameInfo passes null as the converted
 * key, so it always yields the original.
 */
using System;

namespace TorvaDor.Java.Collections
{
	/// <summary>
	/// 元の名前と変換後の名前(キー)の組です。
	/// </summary>
	public class CNameInfo
	{
		protected object _org_name_key;
		protected object _converted_name_key;

		public CNameInfo(object org_name_key, object converted_name_key)
		{
			_org_name_key = org_name_key;
			_converted_name_key = converted_name_key;
		}

		/// <summary>
		/// edited_name が true で変換名があれば変換名を，それ以外は元の名前を返します。
		/// </summary>
		public object getName(bool edited_name)
		{
			if (edited_name && _converted_name_key != null)
				return _converted_name_key;

			return _org_name_key;
		}

		/// <summary>
		/// 元の名前
		/// </summary>
		public object Name
		{
			get { return _org_name_key; }
		}
	}

	/// <summary>
	/// 変換しない名前です。
	/// </summary>
	public class CFixNameInfo : CNameInfo
	{
		public CFixNameInfo(object name_key) : base(name_key, null) { }
	}
}
