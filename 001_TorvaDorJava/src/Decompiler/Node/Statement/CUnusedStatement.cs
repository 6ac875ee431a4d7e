/*
 * Marks a statement with the eUnused id; otherwise it behaves as a plain CStatement and prints
 * only its bytecode listing when that option is on.
 */
using TorvaDor.Java.Decompiler;
using TorvaDor.Java.Decompiler.Type;
using TorvaDor.Java.Decompiler.Node;
using TorvaDor.Java.Decompiler.Node.Expression;
using TorvaDor.Java.Decompiler.Node.Statement;
using TorvaDor.Java.Decompiler.ClassFile.Attribute;

namespace TorvaDor.Java.Decompiler.Node.Statement
{
	public class CUnusedStatement : CStatement
	{
		///--------------------------------------------------------------
		/// <summary>
		/// コンストラクタ
		/// </summary>
		///--------------------------------------------------------------
		public CUnusedStatement()
		{
		}

		///--------------------------------------------------------------
		/// <summary>
		/// IDを取得します。
		/// </summary>
		/// <returns></returns>
		///--------------------------------------------------------------
		public override int getIdentifier(){
			// eUnused (0x100001) carries only the default kind bit.
			return (int)eID.eUnused;
		}
	}
}
