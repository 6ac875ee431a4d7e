/*
 * Wraps a single handler value of any type, usually a boxed constant-pool index. A copy refers to
 * the same value object, and emit prints it through Convert.ToString. The default value is 0, and
 * a null original passed to the copy constructor becomes ArgumentNullException.
 */
using System;

using TorvaDor;
using TorvaDor.IO;
using TorvaDor.Java;
using TorvaDor.Java.IO;
using TorvaDor.Java.Collections;

using TorvaDor.Java.DisAssembler;
using TorvaDor.Java.DisAssembler.ClassFile;

using Log = System.Console;

namespace TorvaDor.Java.DisAssembler.ClassFile
{
    public class CJavaHandlerInfo : System.ICloneable
	{
		public object _handler;

		public CJavaHandlerInfo(CJavaHandlerInfo org)
		{
			_handler = 0;

			try 
			{
				this._handler = org._handler;
			} 
			catch(System.NullReferenceException)
			{
				throw new System.ArgumentNullException();
			}
		}

		public CJavaHandlerInfo(object handler)
		{
			_handler = handler;
		}

		public CJavaHandlerInfo()
		{
			this._handler = 0;
		}

		public virtual System.Object Clone()
		{
			return new CJavaHandlerInfo(this);
		}

		public virtual void emit(CJasminWriter jw)
		{
			jw.Write(System.Convert.ToString(_handler));
		}
	}
}
