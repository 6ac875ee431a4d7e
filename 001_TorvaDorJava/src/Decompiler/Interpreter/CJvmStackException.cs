/*
 * Exception thrown by CJvmStack operations, holding an int error id beside the message; CJvmStack
 * fills it from CInterpreterDefine.Errors.
 */
using System;
using TorvaDor.Java.Decompiler;

namespace TorvaDor.Java.Decompiler.Interpreter
{
	public class CJvmStackException : System.Exception
	{
		protected int _err_id;

		public CJvmStackException(string str, int err_id) : base( str )
		{
			this._err_id = err_id;
		}

		public int getErrorId()
		{return this._err_id;}
	}   
}
