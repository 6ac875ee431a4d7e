/*
 * Adds a source-style toString for class access flags, joining CJavaSymbol keywords with spaces,
 * and overrides Clone so a copy keeps the subclass type.
 */
using System.Text;

namespace TorvaDor.Java
{
	public class CJavaClassAccessflag : CJavaAccessflag
	{
		public CJavaClassAccessflag(int bit_accessflag) : base(bit_accessflag)
		{
		}

		public CJavaClassAccessflag()
		{
		}

		public override object Clone()
		{
			return new CJavaClassAccessflag(this._accessflags);
		}

		public override string toString()
		{
			bool flag = true;
			StringBuilder stringBuilder = new StringBuilder();
			// Only the first set bit among public, private and protected is written, checked in
			// that order.
			if (this.isPublic() == flag)
			{
				stringBuilder.Append(string.Concat(CJavaSymbol.IDS_Public, " "));
			}
			else if (this.isPrivate() == flag)
			{
				stringBuilder.Append(string.Concat(CJavaSymbol.IDS_Private, " "));
			}
			else if (this.isProtected() == flag)
			{
				stringBuilder.Append(string.Concat(CJavaSymbol.IDS_Protected, " "));
			}
			if (this.isFinal() == flag)
			{
				stringBuilder.Append(string.Concat(CJavaSymbol.IDS_Final, " "));
			}
			if (this.isStatic() == flag)
			{
				stringBuilder.Append(string.Concat(CJavaSymbol.IDS_Static, " "));
			}
			if (this.isInterface() == flag)
			{
				// An interface that also has the annotation bit set is written with an @ in front
				// of the interface keyword.
				if (this.isAnnotation() == flag)
				{
					stringBuilder.Append(string.Concat("@", CJavaSymbol.IDS_Interface, " "));
				}
				else
				{
					stringBuilder.Append(string.Concat(CJavaSymbol.IDS_Interface, " "));
				}
			}
			if (this.isAbstract() == flag)
			{
				stringBuilder.Append(string.Concat(CJavaSymbol.IDS_Abstract, " "));
			}
			// Drops the trailing space; flags 1537 (public, interface, abstract) yield the three
			// keywords separated by single spaces, and flags 0 yield an empty string.
			if (stringBuilder.Length > 0)
			{
				stringBuilder.Remove(stringBuilder.Length - 1, 1);
			}
			return stringBuilder.ToString();
		}
	}
}
