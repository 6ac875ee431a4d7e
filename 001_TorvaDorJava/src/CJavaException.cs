/*
 * Exception carrying a numeric error id and an optional Stack of further errors, with Message
 * built from a shared static prefix and the id.
 */
using System;
using System.Collections;

namespace TorvaDor.Java
{
	public class CJavaException : Exception
	{
		public static string ErrorMessages;

		protected int _error_id;

		protected Stack _err_stack;

		public string _classname;

		static CJavaException()
		{
			CJavaException.ErrorMessages = "";
		}

		/// <summary>
		/// When wrapping, the inner exception's id and error stack move to the new one, replacing
		/// error_id, and the inner one is left with -1 and null, so only the outermost exception
		/// reports them.
		/// </summary>
		public CJavaException(int error_id, string message, CJavaException inner_exception) : base(message, inner_exception)
		{
			this._error_id = error_id;
			if (inner_exception != null)
			{
				this._error_id = inner_exception._error_id;
				inner_exception._error_id = -1;
				Stack stacks = inner_exception._err_stack;
				if (stacks != null)
				{
					this._err_stack = stacks;
					inner_exception._err_stack = null;
				}
			}
		}

		public CJavaException(int error_id, string message) : base(message)
		{
			this._error_id = error_id;
		}

		public CJavaException(int error_id)
		{
			this._error_id = error_id;
		}

		public CJavaException()
		{
		}

		public void addError(CJavaException error)
		{
			if (this._err_stack == null)
			{
				// The stack is created on first use, and entries come back last-pushed first.
				this._err_stack = new Stack();
			}
			this._err_stack.Push(error);
		}

		public int getErrorId()
		{
			return this._error_id;
		}

		public override string Message
		{
			get
			{
				// With the default empty prefix, id 4003 gives "4003:".
				return string.Format("{0}{1}:", CJavaException.ErrorMessages, this._error_id);
			}
		}
	}
}
