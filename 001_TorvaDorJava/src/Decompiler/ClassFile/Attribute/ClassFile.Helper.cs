/*
 * Holds an integer index paired with a symbol-table key object, as two public fields with no
 * logic.
 */
using System;

using TorvaDor.Java.Collections;
using TorvaDor.Java.DisAssembler.ClassFile.Attribute;

namespace TorvaDor.Java.Decompiler.ClassFile.Attribute {
	/// <summary>
	/// CJadaIndexAndKeyPairs
	/// </summary>
	public class CJadaIndexAndKeyPairs {
		public int		_index;
		public object	_key;

		/**
		 * コンストラクタ
		 */
		public CJadaIndexAndKeyPairs() {
		}
	}
}
