using System;
using TorvaDor.Java.Decompiler.Node;
using TorvaDor.Java.Decompiler.Node.Expression;

namespace TorvaDor.Java.Decompiler.Interpreter
{
	public class CJvmStackInfo : ICloneable
	{
		/// <summary>
		/// Kinds bits: an entry that is not an expression yet (the object of new before its
		/// constructor call), and a dummy entry standing for a value left by a predecessor.
		/// </summary>
		public const int LOCAL_LITERAL = (int)CInterpreterDefine.StackKinds.eNonExpr;
		public const int DUMMY_LITERAL = (int)CInterpreterDefine.StackKinds.eDummyInfo;

		private CExpression	_expression;
		private int			_size;
		private int			_kinds;

		public CJvmStackInfo(CExpression expr, int size, int kinds)
		{
			this._expression = expr;
			this._size = size;
			this._kinds = kinds;
		}

		/// <summary>
		/// Kinds is left at 0 here, which equals StackKinds.eDefault.
		/// </summary>
		public CJvmStackInfo(CExpression expr, int size)
		{
			this._expression = expr;
			this._size = size;
		}

		public CExpression Expression 
		{
			get {return _expression;}
			set {_expression = value;}
		}	//一応プロパティ
		public int StackSize 
		{
			get {return _size;}
			set {_size = value;}
		}
		public int Kinds
		{
			get {return _kinds;}
			set {_kinds = value;}
		}

		/// <summary>
		/// Deep copy: the expression is cloned too, so the copy can be edited without touching the
		/// original.
		/// </summary>
		public virtual object Clone()
		{
			CExpression expr = (_expression) as CExpression;
			if(expr == null)
				return new CJvmStackInfo(null, this._size, this._kinds);
			return new CJvmStackInfo(expr.Clone() as CExpression, this._size, this._kinds);
		}
	}

}
