/*
 * Models the JVM operand stack during symbolic execution, storing each value as one slot per word
 * it occupies. push lays out StackSize slots whose StackSize runs from 1 upward, so the top slot
 * of a two-word value carries 2 and the slot beneath it carries 1. pop, getValue and insert step
 * over that many slots from the top. _inst_count separately counts whole values, rising as values
 * are added and falling on pop. The DUP and SWAP methods check slot widths, re-place clones
 * through insert or push, and return CInterpreterDefine.Results codes, throwing CJvmStackException
 * for layouts they reject.
 */
using System;
using System.Collections;
using TorvaDor.Java.Decompiler.Node;
using TorvaDor.Java.Decompiler.Node.Expression;

namespace TorvaDor.Java.Decompiler.Interpreter
{
	public class CJvmStack : ICloneable
	{
		/// <summary>
		/// CJvmStackInfo slots ordered bottom to top; index Count-1 is the top.
		/// </summary>
		private ArrayList	_stack;
		/// <summary>
		/// Number of whole values held, not slots; insert checks against it.
		/// </summary>
		private int			_inst_count;

		/// <summary>
		/// instruction_count is taken as given, so the caller must make it match the values in
		/// collection.
		/// </summary>
		public CJvmStack(int instruction_count, ICollection collection)
		{
			this._stack = new ArrayList(collection);
			this._inst_count = instruction_count;
		}

		public CJvmStack()
		{
			this._stack = new ArrayList();
			this._inst_count = 0;
		}

		/// <summary>
		/// Clones every slot on its own, so the two slots of a two-word value become separate
		/// objects in the copy.
		/// </summary>
		public virtual object Clone()
		{
			int				index;
			ArrayList		tmp = new ArrayList();

			index = 0;
			if(index < this._stack.Count)
			{		
				do {
					tmp.Add((this._stack[index] as ICloneable).Clone());
					index++;
				}while(index < this._stack.Count) ;
			}	
			CJvmStack stack = new CJvmStack(_inst_count, tmp);
			// The new stack's ArrayList already holds its own copy of the references, so clearing
			// tmp leaves it intact.
			tmp.Clear();
			return stack;
		}

		/// <summary>
		/// Concatenates array1 then array2 into an array typed CJvmStackInfo; for lengths 2 and 3
		/// the result has 5 elements, with array2 starting at 2.
		/// </summary>
		private Array _margeArray(object [] array1, object [] array2)
		{
			if(array1 != null && array2 != null)
			{
				Array		dest;
				int			array1_size, array2_size;

				array1_size = array1.Length;
				array2_size = array2.Length;

				dest = Array.CreateInstance(typeof(CJvmStackInfo), array2_size + array1_size);
				Array.Copy(array1,0, dest, 0, array1_size);
				Array.Copy(array2,0, dest, array1_size, array2_size);
				return dest;
			}
			else
				throw new ArgumentNullException();	// どちらかの配列がnull
		}

		public int InstructionCount
		{get {return _inst_count;}}

		public int Count
		{get {return this._stack.Count;}}

		public object [] toArray()				// スタック情報配列を返す
		{return this._stack.ToArray();}

		/// <summary>
		/// Raw slot access by position from the bottom, ignoring value widths; an out-of-range
		/// position gives null, which the DUP methods read as a stack shortage.
		/// </summary>
		public CJvmStackInfo getRealValue(int index)	// index番目のメンバを返す
		{
			if(index >= 0 && index < this._stack.Count)
				return this._stack[index] as CJvmStackInfo;
			return null;
		}

		/// <summary>
		/// Walks whole values from the top, with index 0 as the top value, and returns the upper
		/// slot of the value asked for. For slots a(1), b(1), b(2) bottom to top: index 0 gives
		/// b(2), the walk then steps back 2 slots, so index 1 gives a and index 2 gives null.
		/// </summary>
		public CJvmStackInfo getValue(int index)	// 配列中のindex番目のインスタンスを返す
		{
			int				i, s, c;
			CJvmStackInfo	d; 

			c = this._stack.Count - 1;
			i = 0;
			if(c >= 0)
			{
				do {
					d = (CJvmStackInfo)this._stack[c];
					if(i == index)
						return d;

					s = d.StackSize;
					if(s > 0)
						c -= s;
					i++;

				}while(c >= 0);
			}
			return null;
		}
		
		/// <summary>
		/// Adds the same instance StackSize times at the bottom, so both slots share one object and
		/// one StackSize, unlike the layout push builds.
		/// </summary>
		public void insertButtom(CJvmStackInfo stack_info)
		{
			int	index, size;

			size = stack_info.StackSize;
			index = 0;
			if(index < size)
			{
				do{
					this._stack.Insert(index, stack_info);
					index++;
				}while(index < size);
			}
			this._inst_count++;
		}

		/// <summary>
		/// Puts all entries of stack above this stack's entries, in their order; the entries are
		/// shared, not cloned.
		/// </summary>
		public void insertUpper(CJvmStack stack)
		{
			this._stack.AddRange(stack._stack);
			this._inst_count += stack._inst_count;
		}

		/// <summary>
		/// Puts all entries of stack below this stack's entries, in their order.
		/// </summary>
		public void insertButtom(CJvmStack stack)
		{
			this._stack.InsertRange(0, stack._stack);
			this._inst_count += stack._inst_count;
		}

		/// <summary>
		/// Places value below the top (top_offset - 1) whole values. With v2, v1 on top, insert(3,
		/// x) steps past v1 to v2 and inserts at v2's slot, giving x, v2, v1. Clones go in at the
		/// same position with StackSize counting down, which leaves 1 below and the full width
		/// above, as push does.
		/// </summary>
		public void insert(int top_offset, Object value)
		{
			int				i, index, counter;
			CJvmStackInfo	c, stack_info;

			int i_off = top_offset -1;
			try
			{
				// Passing more values than are held, or walking below slot 0, ends as
				// CJvmStackException with eInsertArgument.
				if(this._inst_count < i_off)
					throw new ArgumentOutOfRangeException();
				
				index = (_stack.Count-1);
				counter = 0;
				do
				{
					c = (CJvmStackInfo)_stack[index];
					if(++counter >= i_off)
						break;
					index -= c.StackSize;		
				

				}while(true);

				// Moves from the found value's upper slot down to its lowest one, so a two-word
				// value is not split.
				index -= c.StackSize - 1;
				stack_info = value as CJvmStackInfo;
				i = stack_info.StackSize;
				while(0 < i)
				{
					c = (CJvmStackInfo)stack_info.Clone();
					c.StackSize = i;
					_stack.Insert(index, c);
					i--;
				}
				this._inst_count++;
			}
			catch(ArgumentOutOfRangeException)
			{
				throw new CJvmStackException("", (int)CInterpreterDefine.Errors.eInsertArgument);
			}
		}

		/// <summary>
		/// Removes as many slots as the top slot's StackSize gives and returns that slot; on an
		/// empty stack the list index throws ArgumentOutOfRangeException.
		/// </summary>
		public CJvmStackInfo pop()
		{
			uint		loop_counter;
			int			stack_size;
			CJvmStackInfo	stack_info;

			stack_info = (CJvmStackInfo)_stack[_stack.Count-1];
			stack_size = stack_info.StackSize;
			if(0 < stack_size)
			{
				loop_counter = (uint)(stack_size);
				do{
					_stack.RemoveAt(_stack.Count - 1);
					--loop_counter;
				}while(loop_counter > 0);	
			}
			this._inst_count--;
			return stack_info;
		}

		public CJvmStackInfo peek()
		{
			return (CJvmStackInfo)this._stack[_stack.Count-1];
		}

		/// <summary>
		/// Builds new slot objects from obj's expression and kinds, numbered 1..StackSize from the
		/// bottom up, so later changes to obj's StackSize or Kinds do not reach the stack.
		/// </summary>
		public void push(Object obj)
		{
			int				counter;
			CJvmStackInfo	local_info, info;

			local_info = (CJvmStackInfo)obj;

			// 格納したポインタを見られないように内容をクローンしてプッシュ
			// pushした時点で、操作中のポインタに対してクローンしておく
			int stack_size = local_info.StackSize;
			counter = 1;
			if(1 <= stack_size)
			{
				do
				{
					info = new CJvmStackInfo(local_info.Expression, counter, local_info.Kinds);
					this._stack.Add(info);
					counter++;
				}while(counter <= stack_size);
			}
			this._inst_count++;
		}

		public void Clear()
		{
			this._inst_count = 0;
			this._stack.Clear();
		}


		// pop系
		public int Duplicate()//DUP
		{
			CJvmStackInfo	stack_info;

			try
			{
				// An empty stack gives null here, so DUP reports eLackOfStack instead of throwing;
				// a two-word top is rejected as unjust entry.
				stack_info = getRealValue(_stack.Count-1);

				if(stack_info == null)
					return (int)CInterpreterDefine.Results.eLackOfStack;
				
				if(stack_info.StackSize != 1)
					throw new CJvmStackException("unjust entry" , (int)CInterpreterDefine.Errors.eUnjustEntry);
				
				this.push(stack_info.Clone());
				return (int)CInterpreterDefine.Results.eSuccess;
			}
			catch(ArgumentOutOfRangeException)	// 限界値の配列アクセス
			{
				throw new CJvmStackException("An entry is insufficient" , (int)CInterpreterDefine.Errors.eLackOfStack);
			}
		}

		/// <summary>
		/// Reads raw slots, so second is the slot just under the top. insert(3) puts the copy
		/// beneath the second value: v2, v1 becomes v1, v2, v1.
		/// </summary>
		public int Duplicate_X1()//DUP_X1
		{
			int				index;
			CJvmStackInfo	first, second;

			index = this._stack.Count-1;
			try
			{
				first  = getRealValue(index);
				if(first == null)
					return (int)CInterpreterDefine.Results.eLackOfStack;

				second = getRealValue(index-1);
				if(second == null)
					return (int)CInterpreterDefine.Results.eLackOfStack;
				
				if(first.StackSize != 1 && second.StackSize != 1)
					throw new CJvmStackException("unjust entry" , (int)CInterpreterDefine.Errors.eUnjustEntry);

				this.insert(3, first.Clone());
				return (int)CInterpreterDefine.Results.eSuccess;
			}
			catch(ArgumentOutOfRangeException)	// 限界値の配列アクセス
			{
				throw new CJvmStackException("An entry is insufficient", (int)CInterpreterDefine.Errors.eLackOfStack);
			}
		}

		public int Duplicate_X2()//DUP_X2
		{
			int				index;
			CJvmStackInfo	first, second;
			
			try
			{
				index = this._stack.Count-1;
			first  = getRealValue(index);
			if(first == null)
				return (int)CInterpreterDefine.Results.eLackOfStack;

			if(first.StackSize != 1)
				throw new CJvmStackException("unjust entry first size = " + first.StackSize, (int)CInterpreterDefine.Errors.eUnjustEntry);

			second = getRealValue(index-1);
			if(second == null)
				return (int)CInterpreterDefine.Results.eLackOfStack;

			// second is the raw slot under the top. StackSize 1 means three one-word values, and
			// insert(4) puts the copy under three slots. StackSize 2 is the upper half of a
			// two-word value, and insert(3) puts the copy below both of its slots.
			switch(second.StackSize)
			{
				case (int)CInterpreterDefine.StackSizes.eOne:
						// form1
					CJvmStackInfo third = getRealValue(index-2);
					if(third == null)
						return (int)CInterpreterDefine.Results.eLackOfStack;

					if(third.StackSize != 1)
						throw new CJvmStackException("unjust entry third size = " + third.StackSize,	(int)CInterpreterDefine.Errors.eUnjustEntry);
					
					this.insert(4, first.Clone());
					break;

				case (int)CInterpreterDefine.StackSizes.eTwo:	// form2
					this.insert(3, first.Clone());
					break;

				default:
					throw new CJvmStackException("An entry is insufficient" , (int)CInterpreterDefine.Errors.eUnknown);
			}
			return (int)CInterpreterDefine.Results.eSuccess;
		}
			catch(ArgumentOutOfRangeException)	// 限界値の配列アクセス
			{
				throw new CJvmStackException("An entry is insufficient" , (int)CInterpreterDefine.Errors.eLackOfStack);
			}
		}

		public int Duplicate2()//DUP2
		{
			int				index, size;
			CJvmStackInfo	first, second;
			
			try
			{
				index = this._stack.Count-1;
				first  = getRealValue(index);
				if(first == null)
					return (int)CInterpreterDefine.Results.eLackOfStack;
			
				size = first.StackSize;
				switch(size)
				{
					case (int)CInterpreterDefine.StackSizes.eOne:// form1
						second = getRealValue(index-1);
						if(second == null)
							return (int)CInterpreterDefine.Results.eLackOfStack;

						if(second.StackSize != 1)
							throw new CJvmStackException("unjust entry", (int)CInterpreterDefine.Errors.eUnjustEntry);

						// v2, v1 becomes v1, v2, v1 after insert(3); insert(4) then passes three
						// values and gives v2, v1, v2, v1.
						this.insert(3, first.Clone());
						this.insert(4, second.Clone());						
						break;

					case (int)CInterpreterDefine.StackSizes.eTwo:	// form2
						// A top slot carrying 2 stands for a whole two-word value; its clone keeps
						// StackSize 2 and push rebuilds both slots.
						this.push(first.Clone());
						break;

					default:
						throw new CJvmStackException("An entry is insufficient" , (int)CInterpreterDefine.Errors.eUnknown);
				}
				return (int)CInterpreterDefine.Results.eSuccess;
		}
			catch(ArgumentOutOfRangeException)	// 限界値の配列アクセス
			{
				throw new CJvmStackException("An entry is insufficient" , (int)CInterpreterDefine.Errors.eLackOfStack);
			}
		}
		
		public int Duplicate2_X1()//DUP2_X1
		{
			int				index;
			CJvmStackInfo	first, second, third;
			
			try
			{
				index = this._stack.Count-1;
				first = getRealValue(index);
				if(first == null)
					return (int)CInterpreterDefine.Results.eLackOfStack;

				switch(first.StackSize)
				{
					case (int)CInterpreterDefine.StackSizes.eOne://form1
						second = getRealValue(index-1);
						if(second == null)
							return (int)CInterpreterDefine.Results.eLackOfStack;

						if(second.StackSize != 1)
							throw new CJvmStackException("unjust entry", (int)CInterpreterDefine.Errors.eUnjustEntry);

						third = getRealValue(index-2);
						if(third == null)
							return (int)CInterpreterDefine.Results.eLackOfStack;

						if(third.StackSize != 1)
							throw new CJvmStackException("unjust entry", (int)CInterpreterDefine.Errors.eUnjustEntry);

						// For v3, v2, v1, insert(4) gives v1, v3, v2, v1, and insert(5) then gives
						// v2, v1, v3, v2, v1.
						this.insert(4, first.Clone());
						this.insert(5, second.Clone());
						break;

					case (int)CInterpreterDefine.StackSizes.eTwo://form2
						// index-2 skips both slots of the two-word top to reach the slot under it,
						// which must be one word; insert(3) puts the copy below that slot.
						second = getRealValue(index-2);
						if(second == null)
							return (int)CInterpreterDefine.Results.eLackOfStack;

						if(second.StackSize != 1)
							throw new CJvmStackException("unjust entry", (int)CInterpreterDefine.Errors.eUnjustEntry);

						this.insert(3, first.Clone());
					
						break;

					default:
						throw new CJvmStackException("An entry is insufficient" , (int)CInterpreterDefine.Errors.eUnknown);

				}// end switch
				return (int)CInterpreterDefine.Results.eSuccess;
			}
			catch(ArgumentOutOfRangeException)	// 限界値の配列アクセス
			{
				throw new CJvmStackException("An entry is insufficient" , (int)CInterpreterDefine.Errors.eLackOfStack);
			}
		}

		public int Duplicate2_X2()//DUP2_X2
		{
			int				index;
			CJvmStackInfo	first, second, third, fourth;
			 
			try
			{
				index = this._stack.Count-1;
				first = getRealValue(index);
				if(first == null)
					return (int)CInterpreterDefine.Results.eLackOfStack;

				// A one-word top over a one-word third slot is form 1 (insert 5 and 6), and a
				// one-word top over a two-word value is form 3 (insert 4 and 5). A two-word top
				// over two one-word values is form 2 (insert 4), and a two-word top over another
				// two-word value is form 4 (insert 3).
				switch(first.StackSize)
				{
					case (int)CInterpreterDefine.StackSizes.eOne:// not form2
						second = getRealValue(index-1);
						if(second == null)
							return (int)CInterpreterDefine.Results.eLackOfStack;

						if(second.StackSize != 1)
							throw new CJvmStackException("unjust entry", (int)CInterpreterDefine.Errors.eUnjustEntry);

						third = getRealValue(index-2);
						if(third == null)
							return (int)CInterpreterDefine.Results.eLackOfStack;
						
						switch(third.StackSize)
						{
							case (int)CInterpreterDefine.StackSizes.eOne://form1
								fourth = getRealValue(index-3);
								if(fourth == null)
									return (int)CInterpreterDefine.Results.eLackOfStack;

								if(fourth.StackSize != 1)
									throw new CJvmStackException("unjust entry", (int)CInterpreterDefine.Errors.eUnjustEntry);

								this.insert(5, first.Clone());
								this.insert(6, second.Clone());
								break;

							case (int)CInterpreterDefine.StackSizes.eTwo:	//form3
								this.insert(4, first.Clone());
								this.insert(5, second.Clone());
								break;

							default:
								throw new CJvmStackException("An entry is insufficient" , (int)CInterpreterDefine.Errors.eUnknown);
						}
						break;

					case (int)CInterpreterDefine.StackSizes.eTwo:	//form2,4
							second = getRealValue(index-2);
							if(second == null)
								return (int)CInterpreterDefine.Results.eLackOfStack;

							// Any width other than 1 under a two-word top is taken as a second
							// two-word value.
							if(second.StackSize != 1)
							{
								// form4
								this.insert(3, first.Clone());
							}
							else//form2
							{
								third =  getRealValue(index-3);
								if(third == null)
									return (int)CInterpreterDefine.Results.eLackOfStack;

								if(third.StackSize != 1)
									throw new CJvmStackException("unjust entry", (int)CInterpreterDefine.Errors.eUnjustEntry);

								this.insert(4, first.Clone());
							}
						break;

					default:
						throw new CJvmStackException("An entry is insufficient" , (int)CInterpreterDefine.Errors.eUnknown);
				}
				return (int)CInterpreterDefine.Results.eSuccess;
			}
			catch(ArgumentOutOfRangeException)	// 限界値の配列アクセス
			{
				throw new CJvmStackException("An entry is insufficient" , (int)CInterpreterDefine.Errors.eLackOfStack);
			}
		}

		/// <summary>
		/// Exchanges the two top slots in place; both must be one word, and the value count is
		/// unchanged.
		/// </summary>
		public int Swap()//SWAP
		{
			int				s_index, e_index;
			CJvmStackInfo	e_stack, s_stack;
			
			try
			{
				e_index = this._stack.Count -1;
				s_stack = getRealValue(e_index);
				if(s_stack == null)
					return (int)CInterpreterDefine.Results.eLackOfStack;

				if(s_stack.StackSize != 1)
					throw new CJvmStackException("unjust entry", (int)CInterpreterDefine.Errors.eUnjustEntry);

				s_index = e_index - 1;
				e_stack = getRealValue(s_index);
				if(e_stack == null)
					return (int)CInterpreterDefine.Results.eLackOfStack;

				if(e_stack.StackSize != 1)
					throw new CJvmStackException("unjust entry", (int)CInterpreterDefine.Errors.eUnjustEntry);

				this._stack[e_index] = e_stack;
				this._stack[s_index] = s_stack;
			
				return (int)CInterpreterDefine.Results.eSuccess;
			}
			catch(ArgumentOutOfRangeException)	// 限界値の配列アクセス
			{
				throw new CJvmStackException("An entry is insufficient" , (int)CInterpreterDefine.Errors.eLackOfStack);
			}
		}

		/// <summary>
		/// Prints every slot from the top down; the slot right after one with StackSize 2, the
		/// lower half of that value, is marked with *.
		/// </summary>
		public void dbgPrint()
		{
			int				m;
			CJvmStackInfo	c;
			bool			skip = false;

			Console.WriteLine("instruction sum: " + this._inst_count);
			m = this._stack.Count-1;
			if(m >= 0)
			{
				do{
					c = (CJvmStackInfo)this._stack[m];
					Console.Write("size: " + c.StackSize + " : ");
					if(c.StackSize == 2)
						skip = true;
					else if(skip == true)
					{
						Console.Write("*");
						skip = false;
					}
					c.Expression.println();
					m--;
				}while(m >= 0);
			}
		}
	}
}
