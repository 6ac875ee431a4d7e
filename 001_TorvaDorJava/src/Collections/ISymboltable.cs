/*
 * Contract for a symbol table that gives out keys for plain names, class names, method names and
 * field names. It turns keys back into strings by an integer kind and answers membership questions
 * about keys and reserved words.
 */
using System;
using System.Runtime.InteropServices;

namespace TorvaDor.Java.Collections
{
    	public
	interface ISymboltable
	{
		object Add(string name);
		/// <summary>
		/// Lets an implementation record how org_name is printed relative to the current class and
		/// its outer class, which is what CSymboltableWrapper does.
		/// </summary>
		object AddClassName(object this_classname_key, object this_outerclassname_key, string org_name, string outer_class, string class_name);
		object AddClassName(string org_name);
		object AddMethodName(string class_name, string method_name);
		object AddFieldName(string class_name, string field_name);
		object getValue(object key);
		/// <summary>
		/// The kind selects the output form of the name.
		/// </summary>
		string getClassName(object key, int kind);
		string getMethodName(object key, int kind);
		string getFieldName(object key, int kind);

        [return: MarshalAs(UnmanagedType.U1)]
        bool ContainsClassKey(object key);

        [return: MarshalAs(UnmanagedType.U1)]
        bool ContainsMethodKey(object key);

        [return: MarshalAs(UnmanagedType.U1)]
        bool ContainsFieldKey(object key);

        [return: MarshalAs(UnmanagedType.U1)]
        bool ContainsReservedWordKey(object key);

        [return: MarshalAs(UnmanagedType.U1)]
        bool ContainsReservedWord(String str);
	}
}
