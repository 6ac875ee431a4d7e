/*
 * Wraps a CSymboltable and passes most calls through to it unchanged. It also keeps its own map
 * from a class-name key to the key whose name is printed in its place. The five-argument
 * AddClassName fills that map the first time it sees each class name. It maps the name either to a
 * new key for class_name or to itself, depending on how the class relates to the current class,
 * its outer class and its package. getClassName then reads that map for kind 0, and reads the
 * recorded outer class for kinds 6 and 7.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections;

namespace TorvaDor.Java.Collections
{
	public class CSymboltableWrapper : ISymboltable
	{
		/// <summary>
		/// Never null once constructed, because the constructor throws ArgumentNullException for a
		/// null table.
		/// </summary>
		private CSymboltable _symbol_tbl;
		/// <summary>
		/// Set by the first three rename cases of AddClassName and read by getClassName for kinds 6
		/// and 7; while it is null, those kinds return an empty string.
		/// </summary>
		private object _this_outer_classname_key;
		/// <summary>
		/// An entry is added at most once per key, so later AddClassName calls for the same
		/// org_name never change the output name chosen first.
		/// </summary>
		private Hashtable _output_classname_tbl;

		public CSymboltableWrapper(CSymboltable symbol_tbl)
		{
			if (symbol_tbl == null)
				{
					throw new ArgumentNullException();
				}
			this._symbol_tbl = (CSymboltable) symbol_tbl;
			this._output_classname_tbl = new Hashtable();
			this._this_outer_classname_key = null;
                    }

		public virtual object Add(string name)
		{
			return _symbol_tbl.Add(name);
		}

		/// <summary>
		/// Returns the key for org_name in every case; the work below only decides what that key is
		/// printed as.
		/// </summary>
		public virtual object AddClassName(object this_classname_key, object this_outerclassname_key, string org_name, string outer_class, string class_name)
		{
			bool is_true = true;
			object key = _symbol_tbl.AddClassName(org_name);
			if (!_output_classname_tbl.ContainsKey(key))
			{
				object outer_key = _symbol_tbl.AddClassName(outer_class);
				// Case one: outer_class resolves to the current class's key, so org_name is nested
				// in the current class and gets the key of class_name.
				if (this_classname_key.Equals(outer_key).Equals(is_true))
				{
					object new_key = _symbol_tbl.AddClassName(class_name);
					_output_classname_tbl.Add(key, new_key);
					_this_outer_classname_key = this_outerclassname_key;
				}
				else if ((this_outerclassname_key != null) && this_outerclassname_key.Equals(outer_key).Equals(is_true))
				{
					object new_key = _symbol_tbl.AddClassName(class_name);
					_output_classname_tbl.Add(key, new_key);
					_this_outer_classname_key = this_outerclassname_key;
				}
				else if (this_classname_key.Equals(key).Equals(is_true))
				{
					object new_key = _symbol_tbl.AddClassName(class_name);
					_output_classname_tbl.Add(key, new_key);
					_this_outer_classname_key = this_outerclassname_key;
				}
				else if (comparePacakge(this_classname_key, key).Equals(is_true))
				{
					ArrayList class_keys = this._symbol_tbl._getClassNameKeys(key);
					ArrayList this_class_keys = this._symbol_tbl._getClassNameKeys(this_classname_key);
					int count = class_keys.Count;
					int this_count = this_class_keys.Count;
					int index = 0;
					if (0 < count)
					{
						// Counts the leading entries whose Name matches, stopping at the end of
						// either list; key list [A,B,C] against this class's [A,B] gives index 2.
						while (index < this_count)
						{
							CNameInfo info = class_keys[index] as CNameInfo;
							CNameInfo this_info = this_class_keys[index] as CNameInfo;
							if (!info.Name.Equals(this_info.Name))
							{
								break;
							}
							index++;
							if (index >= count)
							{
								break;
							}
						}
					}
					// Renamed when every entry of this class matched and the other list is exactly
					// one longer (2 == 2 and 3 == 3 in the example above), or when the lengths are
					// equal and all entries match, or when the other list is shorter and at least
					// its first entry matches.
					bool rename;
					if (count > this_count)
					{
						rename = this_count == index && count == this_count + 1;
					}
					else if (count == this_count)
					{
						rename = this_count == index;
					}
					else
					{
						rename = index > 0;
					}
					if (rename)
					{
						object new_key = _symbol_tbl.AddClassName(class_name);
						_output_classname_tbl.Add(key, new_key);
					}
					else
					{
						// Not on the nesting path, so the name maps to itself and prints
						// unchanged; case four leaves _this_outer_classname_key as it was.
						_output_classname_tbl.Add(key, key);
					}
				}
				else
				{
					_output_classname_tbl.Add(key, key);
				}
			}
			return key;
		}

		public virtual object AddClassName(string org_name)
		{
			return _symbol_tbl.AddClassName(org_name);
		}

		public virtual object AddMethodName(string class_name, string method_name)
		{
			return _symbol_tbl.AddMethodName(class_name, method_name);
		}

		public virtual object AddFieldName(string class_name, string field_name)
		{
			return _symbol_tbl.AddFieldName(class_name, field_name);
		}

		public virtual object getValue(object key)
		{
			return _symbol_tbl.getValue(key);
		}

		public virtual string getClassName(object key, int kind)
		{
			if (_output_classname_tbl.ContainsKey(key))
			{
				// Kinds 6 and 7 ignore the key and return the recorded outer class, in forms 0 and
				// 5 respectively; kind 0 prints the mapped key.
				switch (kind)
				{
					case 0:
					{
						object output_key = _output_classname_tbl[key];
						return _symbol_tbl.getClassName(output_key, 0);
					}
					case 6:
					{
						object outer_key = _this_outer_classname_key;
						if (outer_key == null)
						{
							return "";
						}
						return _symbol_tbl.getClassName(outer_key, 0);
					}
					case 7:
					{
						object outer_key = _this_outer_classname_key;
						if (outer_key == null)
						{
							return "";
						}
						return _symbol_tbl.getClassName(outer_key, 5);
					}
				}
				// Other kinds, and keys never passed to the five-argument AddClassName, use the
				// table directly.
				return _symbol_tbl.getClassName(key, kind);
			}
			return _symbol_tbl.getClassName(key, kind);
		}

		public virtual string getMethodName(object key, int kind)
		{
			return _symbol_tbl.getMethodName(key, kind);
		}

		public virtual string getFieldName(object key, int kind)
		{
			return _symbol_tbl.getFieldName(key, kind);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public virtual bool ContainsClassKey(object key)
		{
			return _symbol_tbl.ContainsClassKey(key);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public virtual bool ContainsMethodKey(object key)
		{
			return _symbol_tbl.ContainsMethodKey(key);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public virtual bool ContainsFieldKey(object key)
		{
			return _symbol_tbl.ContainsFieldKey(key);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public virtual bool ContainsReservedWordKey(object key)
		{
			return _symbol_tbl.ContainsReservedWordKey(key);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public virtual bool ContainsReservedWord(string str)
		{
			return _symbol_tbl.ContainsReservedWord(str);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		private bool comparePacakge(object key1, object key2)
		{
			// Returns true only when both package-key lists have the same length and equal
			// elements in order; two empty lists count as the same package.
			ArrayList keys1 = _symbol_tbl._getPackageNameKeys(key1);
			ArrayList keys2 = _symbol_tbl._getPackageNameKeys(key2);
			int count = keys1.Count;
			if (count != keys2.Count)
			{
				return false;
			}
			int index = 0;
			if (0 < count)
			{
				while (true)
				{
					if (!keys1[index].Equals(keys2[index]))
					{
						return false;
					}
					index++;
					if (index >= count)
						break;
				}
			}
			return true;
		}

		/// <summary>
		/// Calls made through this property bypass the rename map.
		/// </summary>
		public CSymboltable Symboltable
		{
			get
			{
				return _symbol_tbl;
			}
		}
	}
}
