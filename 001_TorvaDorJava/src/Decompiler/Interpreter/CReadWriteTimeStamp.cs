/*
 * Holds a read time and a write time as ints, both 0 by default, and compares them.
 */
namespace TorvaDor.Java.Decompiler.Interpreter
{
	public sealed class CReadWriteTimeStamp
	{
		private int	_read_t, _write_t;

		public CReadWriteTimeStamp(int read_t, int write_t)
		{
			this._read_t = read_t;
			this._write_t = write_t;
		}

		public CReadWriteTimeStamp(){this._read_t = this._write_t = 0;}

		public void set(int read_t, int write_t)	// timestampをセットする
		{
			this._read_t = read_t;
			this._write_t = write_t;
		}

		public int ReadTime
		{
			get {return this._read_t;}
			set {this._read_t = value;}
		}

		public int WriteTime
		{
			get {return this._write_t;}
			set {this._write_t = value;}
		}

		/// <summary>
		/// Returns 1 when the write time is later than the read time, 0 when they are equal, and -1
		/// when it is earlier (~0 is -1). Read 3 with write 5 gives 1; read 5 with write 3 gives
		/// -1.
		/// </summary>
		public short compare()
		{
			int		value; 

			value = this._write_t;
			int read_t = this._read_t;
			if(value > read_t)
				return 1; 

			int result = 0;
			if(value != read_t)
				result = ~result;
			return (short)result;
		}
	}
}
