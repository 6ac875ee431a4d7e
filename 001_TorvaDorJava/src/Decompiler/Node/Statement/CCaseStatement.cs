/*
 * Represents one case arm of a switch: a key expression plus the block inherited from
 * CDefaultStatement, written as "case <key>:" and then the block.
 */
namespace TorvaDor.Java.Decompiler.Node.Statement
{
	using System;
	using CExpression = TorvaDor.Java.Decompiler.Node.Expression.CExpression;
	using CConstantOperator = TorvaDor.Java.Decompiler.Node.Expression.CConstantOperator;
	using CJavaWriter = TorvaDor.Java.IO.CJavaWriter;
	public class CCaseStatement : CDefaultStatement
	{
		private CExpression _key_expr;

		public CCaseStatement(CExpression key_expr, CBlockStatement block) : base(block)
		{
			_key_expr = key_expr;
		}
		public CCaseStatement(CDefaultStatement parent) : base((CStatement)parent)
		{
		}
		public CCaseStatement() : base()
		{
			_key_expr = new CExpression();
		}

		public override object Clone()
		{
			CCaseStatement clone = new CCaseStatement();
			clone.set(this);
			// The inherited set already clones the block; the key is cloned here so the copy owns
			// its own key.
			CExpression src_key = _key_expr;
			if (src_key != null)
			{
				clone._key_expr = src_key.Clone() as CExpression;
			}
			return clone;
		}

		public override int getIdentifier()
		{
			return (int)eID.eSwitchCase;
		}

		public override void sort_code()
		{
			if (_block != null)
			{
				_block.sort_code();
			}
		}

		public override void emit(CJavaWriter jw)
		{
			bool truth = true;
			object obj = null;
			jw.WriteTab();
			jw.Write(CJavaSymbol.IDS_Case + " ");
			try
			{
				// A constant key is written by its value. When that value converts to an int in
				// 32–126 a character hint follows, e.g. 65 gives "case 65:  // 'A'". A
				// non-constant key goes to the InvalidCastException handler and is emitted as an
				// expression.
				obj = ((CConstantOperator)(object)_key_expr).Value;
				jw.Write(obj + ": ");
				int code = System.Convert.ToInt32(obj);
				if (code >= 32 && code <= 126)
				{
					char ch = System.Convert.ToChar(code);
					jw.Write(" // '" + ch + "'");
				}
			}
			catch (InvalidCastException)
			{
				_key_expr.emit(jw);
				jw.Write(":");
			}
			catch (FormatException)
			{
			}
			jw.WriteLine("");

			// Nothing follows the label when the block has no enabled statements; the tab depth is
			// restored after the block is emitted.
			if (_block != null && _block.CountWithoutDisable != 0)
			{
				int tmp = jw.Tab;
				if (_block.WriteBrace == truth)
				{
					jw.Tab++;
				}

				_block.emit(jw);

				jw.Tab = tmp;
			}
		}

		/*
			set functions
		*/
		public CExpression Key
		{
			get
			{
				return _key_expr;
			}
			set
			{
				_key_expr = value;
			}
		}
	}
}
