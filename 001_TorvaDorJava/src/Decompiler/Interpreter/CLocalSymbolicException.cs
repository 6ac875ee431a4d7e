/*
 * Exception for symbolic execution failures, carrying an int error id, a CJadaCode and an object
 * array. The code and the array can also be set after construction; the getters return them, and
 * each stays null until set.
 */
using System;
using TorvaDor.Java.Decompiler;
using TorvaDor.Java.Decompiler.ClassFile.Attribute;

namespace TorvaDor.Java.Decompiler.Interpreter
{
	public class CLocalSymbolicException : Exception
	{
		protected int _err_id;
		protected CJadaCode			_code;
		protected object [] _building_code_array = null;

		public CLocalSymbolicException(string str, int err_id, CJadaCode code) : base( str )
		{
			this._err_id = err_id;
			this._code = code;
			
		}

		public CLocalSymbolicException(string str, int err_id) : base( str )
		{
			this._err_id = err_id;
		}

		public void setErrorCode(CJadaCode code)
		{this._code = code;}

		public void setBuildingCodeArray(object [] array)
		{this._building_code_array = array;}

		public object [] getBuildingCodeArray()
		{return this._building_code_array;}

		public CJadaCode getErrorCode()
		{return this._code;}
	}

}
