/*
 * Stores a Java access-flag word as an int and answers each modifier query by testing one bit, at
 * the positions of the CJavaModifier.ACC masks (isAbstract shifts by 10, which matches 1024).
 * Callers set the word through a constructor, add or AccessFlags, then query it; subclasses
 * override Clone and toString.
 */
using System;

namespace TorvaDor.Java
{
	public class CJavaAccessflag : ICloneable
	{
		protected int _accessflags;

		public int AccessFlags
		{
			get
			{
				return this._accessflags;
			}
			set
			{
				this._accessflags = value;
			}
		}

		public CJavaAccessflag(int bit_accessflag)
		{
			this._accessflags = bit_accessflag;
		}

		public CJavaAccessflag()
		{
			this._accessflags = 0;
		}

		/// <summary>
		/// ORs bits in; no method here clears a bit, so removing one means assigning AccessFlags.
		/// </summary>
		public void add(int bit_kind)
		{
			this._accessflags = this._accessflags | bit_kind;
		}

		/// <summary>
		/// True when any of the given bits is set, not all of them: check(3) is true when only the
		/// private bit 2 is set.
		/// </summary>
		public bool check(int bit_accessflag)
		{
			return (this._accessflags & bit_accessflag) != 0;
		}

		public virtual object Clone()
		{
			return new CJavaAccessflag(this._accessflags);
		}

		public virtual bool isAbstract()
		{
			return (this._accessflags >> 10 & 1) != 0;
		}

		public virtual bool isAnnotation()
		{
			return (this._accessflags >> 13 & 1) != 0;
		}

		public virtual bool isDeprecated()
		{
			return (this._accessflags >> 17 & 1) != 0;
		}

		public virtual bool isEnum()
		{
			return (this._accessflags >> 14 & 1) != 0;
		}

		public virtual bool isFinal()
		{
			return (this._accessflags >> 4 & 1) != 0;
		}

		public virtual bool isInterface()
		{
			return (this._accessflags >> 9 & 1) != 0;
		}

		public virtual bool isNative()
		{
			return (this._accessflags >> 8 & 1) != 0;
		}

		public virtual bool isPrivate()
		{
			return (this._accessflags >> 1 & 1) != 0;
		}

		public virtual bool isProtected()
		{
			return (this._accessflags >> 2 & 1) != 0;
		}

		public virtual bool isPublic()
		{
			return (this._accessflags & 1) != 0;
		}

		public virtual bool isStatic()
		{
			return (this._accessflags >> 3 & 1) != 0;
		}

		public virtual bool isStrict()
		{
			return (this._accessflags >> 11 & 1) != 0;
		}

		/// <summary>
		/// isSuper and isSynchronized share bit 5 (32), and isTransient and isVarargs share bit 7
		/// (128); which reading applies depends on whether the flags belong to a class, method or
		/// field.
		/// </summary>
		public virtual bool isSuper()
		{
			return (this._accessflags >> 5 & 1) != 0;
		}

		public virtual bool isSynchronized()
		{
			return (this._accessflags >> 5 & 1) != 0;
		}

		public virtual bool isSynthetic()
		{
			return (this._accessflags >> 12 & 1) != 0;
		}

		public virtual bool isTransient()
		{
			return (this._accessflags >> 7 & 1) != 0;
		}

		public virtual bool isVarargs()
		{
			return (this._accessflags >> 7 & 1) != 0;
		}

		public virtual bool isVolatile()
		{
			return (this._accessflags >> 6 & 1) != 0;
		}

		/// <summary>
		/// The name is lower case, so object.ToString is not overridden; flags 9 give "ACCESSFLAG
		/// BIT(9)".
		/// </summary>
		public virtual string toString()
		{
			return string.Concat("ACCESSFLAG BIT(", this._accessflags, ")");
		}
	}
}
