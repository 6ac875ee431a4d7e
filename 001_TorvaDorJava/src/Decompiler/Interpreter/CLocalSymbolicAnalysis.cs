/*
 * Rebuilds Java source statements from a run of JVM bytecode by simulating the operand stack with
 * expression nodes. Each _inst handler pops CJvmStackInfo entries, builds a node, and either
 * pushes the node back or passes a finished statement to parseSuccessor. parseSuccessor attaches
 * the instruction codes gathered in _building_codes and appends the statement to
 * _decision_statement_list. Pushed expressions get an id built from _num and a counter, and these
 * ids key two tables: _pointer_map, where stores into a fresh array are collected as an
 * initializer, and _non_decision_stmt_tbl, which holds assignments whose value is still on the
 * stack, such as increments. _popStackInfo takes such an assignment back out of the statement list
 * once its value is consumed, and marge joins the analysis of a following block onto this one.
 */
namespace TorvaDor.Java.Decompiler.Interpreter
{
	using TorvaDor;
	using TorvaDor.Control.Flow.Data;
	using TorvaDor.Java;
	using TorvaDor.Java.Collections;
	using TorvaDor.Java.Decompiler.ClassFile;
	using TorvaDor.Java.Decompiler.ClassFile.Attribute;
	using TorvaDor.Java.Decompiler.Node.Expression;
	using TorvaDor.Java.Decompiler.Node.Statement;
	using TorvaDor.Java.Decompiler.Type;
	using TorvaDor.Java.DisAssembler;
	using System;
	using System.Collections;

	public sealed partial class CLocalSymbolicAnalysis
	{
		/// <summary>
		/// Returned by the _inst handlers; STATUS_LACK_OF_STACK means the stack held fewer entries
		/// than the instruction consumes.
		/// </summary>
		private const int STATUS_OTHER_ERRORS = 0;
		private const int STATUS_OK = 1;
		private const int STATUS_LACK_OF_STACK = 2;

		/// <summary>
		/// Results of _judgeSuperOrThis; the CALL_ variants are for constructor (init) calls.
		/// </summary>
		private const int STATUS_CALL_SUPER = 0x200009;
		private const int STATUS_CALL_THIS = 0x20000A;
		private const int STATUS_OTHER_OPERAND = 0x20000B;
		private const int STATUS_SUPER = 0x20000D;
		private const int STATUS_THIS = 0x20000E;

		/// <summary>
		/// Compared with a node's getIdentifier or isIdentifierOf to tell what kind of expression
		/// or statement it is.
		/// </summary>
		private const int ID_ASSIGN_STATEMENT = 0x100004;
		private const int ID_CONDITION_EXPRESSION = 0x100006;
		private const int ID_LOCAL_VARIABLE_OPERATOR = 0x100015;
		private const int ID_CTOR_CALL_EXPRESSION = 0x200008;
		private const int ID_NEW_ARRAY_EXPRESSION = 0x400003;
		private const int ID_ARRAY_ELEM = 0x400004;

		/// <summary>
		/// Kind given to the return-address locals that _instRetOperator creates; ELE_KIND_LOCAL is
		/// set on catch variables in Create.
		/// </summary>
		private const short ELE_KIND_RET_ADDR = 1;
		private const int ELE_KIND_LOCAL = 32;

		private const int ELE_TYPE_INT = 16;
		private const int ELE_TYPE_INTEGER_CHAR = 20;
		private const int ELE_TYPE_INTEGER_SHORT = 24;
		private const int ELE_TYPE_INTEGER_BYTE = 30;
		/// <summary>
		/// Also used as a bit mask in _instSwitchOperator; it has the same value as
		/// ELE_TYPE_INTEGER_BYTE.
		/// </summary>
		private const int ELE_TYPE_INTEGER = 30;
		private const int ELE_TYPE_BOOLEAN = 31;
		/// <summary>
		/// Type given to an iinc target whose type is not yet known.
		/// </summary>
		private const int ELE_TYPE_ANY_INTEGER = 511;

		/// <summary>
		/// Action kinds from CJavaBcOpecode.get_ActionKinds that get their own handling instead of
		/// the generic conversion through get_ConvInfo.
		/// </summary>
		private const int ACTION_KIND_CONST = 2;
		private const int ACTION_KIND_PUSH = 6;
		private const int ACTION_KIND_ASTORE = 17;
		private const int ACTION_KIND_AALOAD = 32;
		private const int ACTION_KIND_NEG = 51;

		/// <summary>
		/// Action groups from CJavaBcOpecode.get_Action, used to dispatch in
		/// _instConditionOperator: two operands, one operand tested against zero or an existing
		/// comparison, and one reference tested against null.
		/// </summary>
		private const int ACTION_NREF = 0x8000;
		private const int ACTION_COMP = 0x10000;
		private const int ACTION_RREF = 0x20000;

		private const int OPERATOR_ADD = 0;
		private const int OPERATOR_MINUS = 9;

		/// <summary>
		/// Values stored in CAssignExpression.PrePostIncrement by parseSuccessor.
		/// </summary>
		private const int PREFIX_INCREMENT = 1;
		private const int POSTFIX_INCREMENT = 2;

		private const int DESCRIPTOR_METHOD = 0;

		private const int GOTO_KIND_WIDE = 2;
		private const int ST_BITS_WIDE = 2;
		private const int ST_BITS_MONITOR_STATEMENT = 4;

		/// <summary>
		/// Index of the dimension count in a multianewarray operand; operand[0] is the class
		/// reference.
		/// </summary>
		private const int MULTIANEWARRAY_DIMENTION = 1;

		private short 			_result_flag;

		/// <summary>
		/// High 16 bits of every id this analysis hands out, with _sign_id_cnt in the low bits; for
		/// _num 3 and counter 5 the id is 0x30005.
		/// </summary>
		private int 			_num;
		/// <summary>
		/// Index of the first code in _code_array not yet consumed; getUnusedCode returns the codes
		/// from here on.
		/// </summary>
		private int 			_search_code_index;
		private CJvmStack 		_stack;

		private ISymboltable 	_symbol_tbl;
		private CLabeltable 	_label_tbl;
		private CJadaLocalVariableTable 	_lvtbl;

		private ArrayList 		_code_array;
		private ArrayList 		_decision_statement_list;

		/// <summary>
		/// Maps the id of a new-array expression to the CInitArrayStatement that collects the
		/// element stores made into that array.
		/// </summary>
		private Hashtable 		_pointer_map;
		/// <summary>
		/// Maps a local's table index to a CReadWriteTimeStamp holding the PC of its last write
		/// (and, for iinc, its last read).
		/// </summary>
		private Hashtable 		_lv_pc_stamp;
		private int 			_sign_id_cnt;
		/// <summary>
		/// When false, _building_codes stays null and every code-collecting helper does nothing.
		/// </summary>
		private bool 			_save_code;
		/// <summary>
		/// Codes gathered since the last statement; parseSuccessor hands them to the next statement
		/// and starts a fresh list.
		/// </summary>
		private ArrayList 		_building_codes;
		/// <summary>
		/// Keyed by the id of an assignment whose value is still on the stack; the value is the
		/// assignment statement itself.
		/// </summary>
		private Hashtable 		_non_decision_stmt_tbl;

		public ArrayList 		_dummy_local_info;
		public int 				_lack_of_stack_cnt;

		private CJadaConstantPool _constantpool;

		/// <summary>
		/// code_list is copied, so consuming codes leaves the caller's list untouched, while
		/// set_stmts is used as is, so statements added here appear in the caller's list.
		/// </summary>
		public CLocalSymbolicAnalysis(CTableManager table_set, CJadaConstantPool constantpool, int num, ArrayList set_stmts, ArrayList code_list, bool save_code)
		{
			_symbol_tbl =  table_set.Symboltable;
			_label_tbl =  table_set.Labeltable;
			_lvtbl = table_set.LocalVariableTable;
			_constantpool = constantpool;
			_num = num;
			_result_flag = 0;
			_code_array = null;
			_search_code_index = 0;
			_stack = new CJvmStack();
			_decision_statement_list = set_stmts;
			_pointer_map = new Hashtable();
			_lv_pc_stamp = new Hashtable();
			_sign_id_cnt = 0;
			_save_code = save_code;
			_building_codes = null;
			_non_decision_stmt_tbl = new Hashtable();

			if( code_list != null )
			{
				_code_array = new ArrayList(code_list);
			}
			else
			{
				_code_array = new ArrayList();
			}

			_makeBuildingCodes();
		}

		/// <summary>
		/// Sets only the stack, the statement list, the result flag and the pointer map; all other
		/// fields keep their default null or zero.
		/// </summary>
		public CLocalSymbolicAnalysis()
		{
			_stack = new CJvmStack();
			_decision_statement_list = new ArrayList();
			_result_flag = 0;
			_pointer_map = new Hashtable();
		}

		public int getNum()
		{ return _num;}

		/// <summary>
		/// Returns 0 when there is no stack.
		/// </summary>
		public int getStackCount()
		{ return _stack == null? 0: _stack.InstructionCount;}

		public ArrayList getBuildingCode()
		{ return _building_codes;}

		/// <summary>
		/// Appends to the end of the current code list; does nothing when codes are not saved.
		/// </summary>
		public void addBuildingCodes(ArrayList code_list)
		{
			if( _building_codes != null && code_list != null )
			{
				_building_codes.InsertRange(_building_codes.Count, code_list);
			}
		}

		public ArrayList getActiveCode()
		{ return _code_array;}

		/// <summary>
		/// Joins st onto this analysis: st's statements follow this one's, and the code array
		/// becomes this one's unconsumed codes followed by st's. For example, 5 codes with index 3
		/// here and 4 codes with index 4 in st give a new array of 2 codes, and the index goes back
		/// to 0.
		/// </summary>
		public void marge(CLocalSymbolicAnalysis st)
		{
			ArrayList bb = st._decision_statement_list;
			_decision_statement_list.InsertRange(_decision_statement_list.Count, bb);

			ArrayList mine = getUnusedCode();
			ArrayList other = st.getUnusedCode();

			if( mine == null )
			{
				if( other == null )
				{
					_code_array = new ArrayList();
				}
				else
				{
					_code_array = other;
				}
			}
			else
			{
				if( other == null )
				{
					_code_array = mine;
				}
				else
				{
					_code_array = mine;
					_code_array.InsertRange(mine.Count, other);
				}
			}

			_search_code_index = 0;

			ArrayList c = st._building_codes;

			if( _building_codes != null && c != null )
			{
				_building_codes.InsertRange(_building_codes.Count, c);
			}

	  		// st's stack entries go above this analysis's entries.
	  		_stack.insertUpper(st._stack);

			addPointerMap(st._pointer_map);
			addNonDecisionStatement(st._non_decision_stmt_tbl);
		}

		/// <summary>
		/// On a duplicate key the entry already present is kept; addNonDecisionStatement follows
		/// the same rule.
		/// </summary>
		public void addPointerMap(Hashtable pointer_map)
		{
			foreach( DictionaryEntry entry in pointer_map )
			{
				if( _pointer_map.ContainsKey(entry.Key) == false )
				{
					_pointer_map.Add(entry.Key, entry.Value);
				}
			}
		}

		public void addNonDecisionStatement(Hashtable tbl)
		{
			foreach( DictionaryEntry entry in tbl )
			{
				if( _non_decision_stmt_tbl.ContainsKey(entry.Key) == false )
				{
					_non_decision_stmt_tbl.Add(entry.Key, entry.Value);
				}
			}
		}

		public int getSearchCodeIndex()
		{ return _search_code_index; }

		/// <summary>
		/// -1 marks every code as consumed by moving the index to the end of the array.
		/// </summary>
		public void setSearchCodeIndex(int index)
		{
			if( index == -1 )
			{
				_search_code_index = _code_array.Count;
			}
			else
			{
				_search_code_index = index;
			}
		}

		public void insertUpperStack(CJvmStack stack)
		{ _stack.insertUpper(stack); }

		public void insertButtomStack(CJvmStack stack)
		{ _stack.insertButtom(stack); }

		/// <summary>
		/// Puts codes in front of those already collected, unlike addBuildingCodes, which appends
		/// them.
		/// </summary>
		public void insertButtonBuildingCode(ArrayList codes)
		{
			if( _building_codes != null && codes != null )
			{
				_building_codes.InsertRange(0, codes);
			}
		}

		public CJvmStack getStack()
		{ return _stack;}

		public CJvmStackInfo PopStackInfo()
		{ return _popStackInfo();}

		/// <summary>
		/// Gives expr a new id before pushing it; with _num 2 and a counter at 6 the id becomes
		/// 0x20007.
		/// </summary>
		protected void push(int bytes, CExpression expr)
		{
			int id = ++_sign_id_cnt;

			expr.setAccept( (_num<<16) | id );  /* IDとstampをつける */

			_stack.push(new CJvmStackInfo(expr, bytes));
		}

		/// <summary>
		/// Pushes the entry as given, without giving it a new id.
		/// </summary>
		public void push(CJvmStackInfo stack_info)
		{ _stack.push(stack_info);}

		/// <summary>
		/// Starts the analysis of an exception handler whose first code is taken from index 0. A
		/// store there becomes the catch variable's declaration; pop or pop2 discards the exception
		/// into a fresh unnamed local; any other code gets a fresh local pushed, so later
		/// instructions consume it as the exception value. The local is given the handler's class
		/// type, a catch statement is recorded, and the parameterless Create then runs.
		/// </summary>
		public short Create(object handler_key)
		{
			if( handler_key != null )
			{
				CJadaCode code = _code_array[0] as CJadaCode;
				CType  type = new CObjectType(handler_key);
				CJadaLocalVariableInfo lvinfo;

				if( CJavaBcOpecode.isStore(code.instruction) == true )
				{
					_addBuildingCode(code);

					_search_code_index = _search_code_index + 1;

					lvinfo = code.getLocalInfo() as CJadaLocalVariableInfo;

					if(lvinfo == null)
					{
						CMethodDebugger.WriteLine(code);
					}
				}
				else
				{
					switch( code.instruction)
					{
					case 0x57:	/* pop */
					case 0x58:	/* pop2 */
						_addBuildingCode(code);
						_search_code_index = _search_code_index + 1;
						lvinfo = new CJadaLocalVariableInfo(_symbol_tbl, _lvtbl);
						_lvtbl.add(lvinfo);
						// The table index is the table length read after the add.
						lvinfo.tbl_index = _lvtbl.LocalVariableTableLength;
						break;

					default:
						lvinfo = new CJadaLocalVariableInfo(_symbol_tbl, _lvtbl);
						_lvtbl.add(lvinfo);
						lvinfo.tbl_index = _lvtbl.LocalVariableTableLength;
						CVariableOperator v = new CVariableOperator(lvinfo);
						push( 1, v);
						break;
					}
				}

				lvinfo.setType(type);
				lvinfo.setKind(ELE_KIND_LOCAL);

				CCatchStatement catch_stmt = new CCatchStatement(new CDeclareStatement(lvinfo));

				// The catch statement takes the store or pop code collected above.
				parseSuccessor(catch_stmt);
			}

			return Create();
		}

		/// <summary>
		/// Pushes a one-slot CRetExpression so that a following store of a return address has an
		/// entry to pop.
		/// </summary>
		public void pushDummyJsr()
		{
			push(1, new CRetExpression());
		}

		/// <summary>
		/// Folds a condition whose then and else blocks each hold exactly one condition into a
		/// single conditional (ternary) test. The tails of this analysis and of both blocks must be
		/// CConditionStatement; otherwise the cast fails and false is returned with nothing
		/// changed. The branches' codes move into the outer condition, and their tail statements
		/// are removed.
		/// </summary>
		public bool changeConditionTriminal(CLocalSymbolicAnalysis then_st, CLocalSymbolicAnalysis else_st)
		{
			try
			{
				if( then_st._decision_statement_list.Count == 1 &&
					else_st._decision_statement_list.Count == 1)
				{
					CConditionStatement cond = (CConditionStatement)getTailStatement();
					CConditionStatement then_cond  = (CConditionStatement)then_st.getTailStatement();
					CConditionStatement else_cond  = (CConditionStatement)else_st.getTailStatement();

					CConditionExpression if_expr = cond.Expression as CConditionExpression;

					CTriminalExpression triminal_expr = new CTriminalExpression(if_expr, then_cond.Expression, else_cond.Expression);

					if_expr.LeftExpression = triminal_expr;
					if_expr.RightExpression = null;

					CConditionExpression then_expr = then_cond.Expression as CConditionExpression;

					// The then block's labels are taken over swapped: its else label becomes the
					// new then label, and its then label the new else label.
					if_expr.ThenLabelKey = then_expr.ElseLabelKey;					
					if_expr.ElseLabelKey = then_expr.ThenLabelKey;

					cond.addCodes(then_cond.Codes);
					cond.addCodes(else_cond.Codes);

					then_st.cutTailStatement();
					else_st.cutTailStatement();

					return true;
				}
			}
			catch(InvalidCastException)
			{
			}
			return false;
		}

		/// <summary>
		/// Uses the same id scheme as push, so ids from here and from push never repeat within one
		/// analysis.
		/// </summary>
		public int getSirialId()
		{ return (_num<<16) | (++_sign_id_cnt);}

		public short getResult()
		{ return _result_flag;}

		public ArrayList Statements
		{ get{ return _decision_statement_list;}}

		/// <summary>
		/// Returns a copy of the statements without the assignments still held as stack values.
		/// Statements with no expression are kept, and entries that are not CStatement raise
		/// NullReferenceException and are dropped.
		/// </summary>
		public ArrayList RealStatements
		{
			get
			{
				ArrayList realStmts = new ArrayList(_decision_statement_list);

				for(int i=0; i< realStmts.Count; i++)
				{
					try
					{
						CExpression expr = (realStmts[i] as CStatement).Expression;

						if( expr == null)
						{
							continue;
						}

						object key = expr.getAccept();

						if( key != null &&  _non_decision_stmt_tbl.ContainsKey(key) == true)
						{
							realStmts.RemoveAt(i);
							// Steps back so the element that moved into position i is checked
							// next.
							i = i - 1;
						}
					}
					catch( NullReferenceException )
					{
						realStmts.RemoveAt(i);
						i = i - 1;
					}
				}

				return realStmts;
			}
		}

		/// <summary>
		/// Subtracts the assignments that also live on the stack as values.
		/// </summary>
		public int getStatementCount()
		{ return _decision_statement_list.Count - _non_decision_stmt_tbl.Count; }

		public CStatement getTailStatement()
		{
			if( _decision_statement_list.Count > 0 )
			{
				return _decision_statement_list[_decision_statement_list.Count-1] as CStatement;
			}

			return null;
		}

		/// <summary>
		/// Returns a copy of the codes from the search index on, or null when none are left; 6
		/// codes with index 2 give 4.
		/// </summary>
		public ArrayList getUnusedCode()
		{
			if( _code_array != null && _search_code_index < _code_array.Count)
			{
				ArrayList newArray = new ArrayList(_code_array);

				newArray.RemoveRange(0, _search_code_index);

				return newArray;
			}

			return null;
		}

		public CStatement cutTailStatement()
		{
			if( _decision_statement_list.Count > 0 )
			{
				ArrayList stmts = _decision_statement_list;

				int last_index = stmts.Count - 1;

				CStatement tail = stmts[last_index] as CStatement;

				stmts.RemoveAt(last_index);

				return tail;
			}

			return null;
		}

		/// <summary>
		/// Records a finished statement with its codes. An assignment whose right or left side
		/// matches an expression still on the stack becomes an inline increment or assignment
		/// expression held by that stack entry. The statement is still added to the list but also
		/// entered in _non_decision_stmt_tbl, so that _popStackInfo removes it once the entry is
		/// consumed.
		/// </summary>
		protected void parseSuccessor(CStatement node)
		{
			if(node.isIdentifierOf(ID_ASSIGN_STATEMENT) == true )
			{
				int stack_num = _stack.InstructionCount;

				if( stack_num > 0 )
				{
					CAssignStatement assign_stmt = (CAssignStatement)node;

					CExpression left = assign_stmt.getLeftExpression();
					CExpression right = assign_stmt.getRightExpression();

					int i;
					int result = 0;
					CJvmStackInfo posfix = null;

					// Scans the entries by position from index 0 and stops at the first match.
					for(i=0; i<stack_num; i++)
					{
						posfix = _stack.getValue(i);
						CExpression expr = posfix.Expression;

						if( expr.equal(right) == true)
						{
							// An entry whose id is not greater than the target's id gives
							// PREFIX_INCREMENT; for example, entry 0x30004 against target 0x30007
							// gives prefix, and 0x30009 gives postfix.
							result = (Convert.ToInt32(expr.getAccept()) <= Convert.ToInt32(left.getAccept()))? PREFIX_INCREMENT: POSTFIX_INCREMENT;
							break;
						}
						else if( expr.equal(left) == true)
						{
							int target = Convert.ToInt32(expr.getAccept());
							int search = Convert.ToInt32(left.getAccept());

							// The entry holds the target's value from before the assignment.
							result = POSTFIX_INCREMENT;
							break;
						}
					}

					// i below stack_num means the loop stopped on a match.
					if( i < stack_num )
					{
						CAssignExpression assign = (CAssignExpression)assign_stmt.Expression;

						// The assignment takes over the matched entry's id, so consuming that
						// entry finds this statement in _non_decision_stmt_tbl.
						assign.setAccept(posfix.Expression.getAccept());

						assign.PrePostIncrement = (short)result;

						// The stack entry now holds a clone of the whole assignment, so whatever
						// consumes it shows the assignment inline.
						posfix.Expression = assign.Clone() as CExpression;

						// Hashtable.Add requires the id not to be present already.
						_non_decision_stmt_tbl.Add(assign.getAccept(), assign_stmt);

						ArrayList codes = _building_codes;

						if( codes != null )
						{
							// The statement keeps its own copy of the codes, so _popStackInfo can
							// move them back if the value is consumed.
							node.Codes = new ArrayList(codes);

							_makeBuildingCodes();
						}

						_decision_statement_list.Add(node);
						return;
					}
				}
			}

			// The statement takes the current list itself, and a new list (or null) is started for
			// the next statement.
			node.Codes = _building_codes;

			_makeBuildingCodes();

			_decision_statement_list.Add(node);
		}

		private void _makeBuildingCodes()
		{
			if( _save_code == true )
			{
				_building_codes = new ArrayList();
			}
			else
			{
				_building_codes = null;
			}
		}

		private void _addBuildingCode(CJadaCode code)
		{
			if( _building_codes != null && code != null )
			{
				_building_codes.Add(code);
			}
		}

		private void _insertBuildingCodes(int index, ArrayList codes)
		{
			if( _building_codes != null && codes != null )
			{
				_building_codes.InsertRange(index, codes);
			}
		}

		public void _addBuildingCodes(ArrayList codes)
		{
			if( _building_codes != null && codes != null )
			{
				_building_codes.InsertRange(_building_codes.Count, codes);
			}
		}

		public void _clearBuildingCodes()
		{
			if( _building_codes != null )
			{
				_building_codes.Clear();
			}
		}

		/// <summary>
		/// When the popped entry is a new array with element stores collected in _pointer_map, the
		/// collected initializer expression is returned in its place, so the consumer sees the
		/// array together with its initial values.
		/// </summary>
		private CExpression _popExpression()
		{
			CExpression expr = _popStackInfo().Expression;

			if( expr.getIdentifier() == ID_NEW_ARRAY_EXPRESSION && _pointer_map.ContainsKey(expr.getAccept()) == true )
			{
				CInitArrayStatement init_array_stmt = (CInitArrayStatement)_pointer_map[expr.getAccept()];
				_pointer_map.Remove(init_array_stmt);
				return init_array_stmt.Expression;
			}
			return expr;
		}

		private CExpression _peekExpression()
		{ return _stack.peek().Expression;}

		private CJvmStackInfo _peekStackInfo()
		{ return _stack.peek();}

		/// <summary>
		/// When the popped entry's id belongs to an assignment still pending in
		/// _non_decision_stmt_tbl, that statement leaves the statement list, since its effect now
		/// lives in the consuming expression. Its codes are put in front of the collected codes, so
		/// they stay with the consuming statement in order.
		/// </summary>
		private CJvmStackInfo _popStackInfo()
		{
			if(_non_decision_stmt_tbl.Count == 0)
			{
				return _stack.pop();
			}
			CJvmStackInfo stkinfo = _stack.pop();

			object key =  stkinfo.Expression.getAccept();

			if( _non_decision_stmt_tbl.ContainsKey(key) == true )
			{
				CStatement stmt = _non_decision_stmt_tbl[key] as CStatement;

				_decision_statement_list.Remove(stmt);
				_non_decision_stmt_tbl.Remove(key);

				ArrayList codes = stmt.Codes;
				ArrayList building_codes = _building_codes;

				if( building_codes != null && codes != null)
				{
					building_codes.InsertRange(0, codes);
				}
			}
			return stkinfo;
		}

		/// <summary>
		/// aconst_null pushes a null-typed constant. Any other constant is typed from its action
		/// kind, or from the value itself for the CONST and PUSH kinds, and operand[0] is stored in
		/// the symbol table as text. The slot count comes from the opcode.
		/// </summary>
		private void _instConstOperator(CJadaCode code)
		{
			CType type;
			object val_key;

			int opecode = code.instruction;

			if( opecode == CJavaOpecodeStrings.ACONST_NULL )
			{
				type = new CNullType();
				val_key = CSymboltable.KeyValueNull;
			}
			else
			{
				int kind = CJavaBcOpecode.get_ActionKinds(opecode);

				if( kind != ACTION_KIND_CONST && kind != ACTION_KIND_PUSH )
				{
					type = new CBasicType(CJadaConvertActionKindToJadaInfo.get_ConvInfo(kind));
				}
				else
				{
					type = new CBasicType(_getBaseType(code.operand[0]));
				}

				val_key =  _symbol_tbl.Add( Convert.ToString(code.operand[0]) );
			}

			CConstantOperator upper_elm = new CConstantOperator(_symbol_tbl, type, val_key);

			push((int)CJavaBcOpecode.get_PushSize(opecode), upper_elm);
		}

		private void _instLdcOperator(object reference_key, CType type)
		{
			// The type is cloned so that later changes to the node do not reach the caller's type
			// object.
			CType newType = type.Clone() as CType;
			CConstantOperator unary_node;

			int type_size = newType.getSize();

			unary_node = new CConstantOperator(_symbol_tbl, newType, reference_key);

			push(type_size, unary_node);
		}

		/// <summary>
		/// iinc adds a signed constant to a local: operand[1] values above 127 are sign-extended
		/// into a negative int.
		/// </summary>
		private void _instIIncOperator(CJadaCode code)
		{
			CJadaLocalVariableInfo lvinfo = code.getLocalInfo() as CJadaLocalVariableInfo;

			CVariableOperator elem1 = new CVariableOperator(lvinfo);

			int value = code.operand[1];

			// The byte is signed: 128 to 255 become -128 to -1. A wide iinc (5 bytes) already
			// holds a signed 16-bit constant.
			if( value > 127 && code.length == 2 )
			{
				value = value | unchecked((int)0xFFFFFF00);
			}

			// The type is chosen from the operand before sign extension, so 254 gives
			// ELE_TYPE_INTEGER_CHAR in _getBaseType even though the value added is -2.
			CType type = new CBasicType(_getBaseType(code.operand[1]));

			object name =  _symbol_tbl.Add( Convert.ToString(value) );

			CConstantOperator elem3 =  new CConstantOperator(_symbol_tbl, type, name);

			if( lvinfo.getType() == null)
			{
				CType base_type =  new CBasicType(ELE_TYPE_ANY_INTEGER);
				lvinfo.updateType(base_type);
			}

			// Builds the statement "local = local + constant"; parseSuccessor turns it into an
			// increment expression if the stack holds an equal expression.
			parseSuccessor(
				new CAssignStatement(
					elem1,
					new CBinaryOperator(
						OPERATOR_ADD,
						elem1.Clone() as CExpression,
						elem3)));

			// elem1 gets its id only after the statement has been recorded.
			int id = ++_sign_id_cnt;
			elem1.setAccept( (_num<<16) | id );

			/* lv_pc_stampの変更 */
			CReadWriteTimeStamp pc_stamp;
			int tbl_index = lvinfo.tbl_index;

			// An iinc both reads and writes the local, so both stamps get this PC, whether the
			// entry is new or already present.
			if(_lv_pc_stamp.ContainsKey(tbl_index) == false)
			{
				pc_stamp = new CReadWriteTimeStamp(code.PC, code.PC);
				_lv_pc_stamp.Add(tbl_index, pc_stamp);
			}
			else
			{
				pc_stamp = _lv_pc_stamp[tbl_index] as CReadWriteTimeStamp;
				pc_stamp.set(code.PC, code.PC);
			}
		}

		private void _instGotoOperator(object obj, short kind)
		{
			CGotoStatement stmt = new CGotoStatement();

			stmt.setLabelTable(_label_tbl);

			stmt.setLabelKey(obj);

			parseSuccessor(stmt);

			// The wide flag is added after the statement has been recorded; the statement object
			// is the same one held in the list.
			if( kind == GOTO_KIND_WIDE)
			{
				stmt.addStatus(ST_BITS_WIDE);
			}
		}

		private void _instJsrOperator(object jsr_label_key)
		{
			CJsrStatement jsr = new CJsrStatement(_label_tbl, jsr_label_key);
			parseSuccessor(jsr);
		}

		/// <summary>
		/// Grows the local variable table with null-typed return-address entries until ret_addr is
		/// a valid index. With a length of 2 and ret_addr 4, entries 2, 3 and 4 are added.
		/// </summary>
		private void _instRetOperator(int ret_addr)
		{
			/* ローカル変数テーブルへ登録する */
			CJadaLocalVariableTable lv_tbl = _lvtbl;
			int i;

			if( lv_tbl.LocalVariableTableLength <= ret_addr )
			{
				for(i=lv_tbl.LocalVariableTableLength; i <= ret_addr; i++)
				{
					CJadaLocalVariableInfo info = new CJadaLocalVariableInfo(_symbol_tbl, ELE_KIND_RET_ADDR, new CNullType(), 0, lv_tbl);
					lv_tbl.add(info);
				}
			}

			object linfo = lv_tbl[ret_addr];

			CRetStatement ret_stmt;
			ret_stmt = new  CRetStatement(new CRetExpression(new CVariableOperator(_lvtbl[ret_addr] as CJadaLocalVariableInfo)));

			parseSuccessor(ret_stmt);
		}

		/// <summary>
		/// Pushes an object-creation placeholder with its own id; a later invokespecial of init
		/// finds it on top of the stack and completes it with the constructor's arguments.
		/// </summary>
		private void _instNewOperator(CType class_key)
		{
			CCtorCallExpression expr = new CCtorCallExpression();

			CJadaReference reference = expr.Reference;
			reference.Symboltable = _symbol_tbl;
			reference.ClassType = class_key as CObjectType;

			int id = ++_sign_id_cnt;

			expr.setAccept( (_num<<16) | id );

			CJvmStackInfo stk_info = new CJvmStackInfo(expr, 1, 1);

			_stack.push(stk_info);
		}

		/// <summary>
		/// Pops the stored value and records "local = value". A local with no type yet gets one
		/// from the opcode's action kind, or the null type for astore. The write stamp is set to
		/// this PC. Returns STATUS_LACK_OF_STACK when the stack is empty.
		/// </summary>
		private int _instStoreOperator(CJadaCode code)
		{
			if( _stack.InstructionCount > 0 )
			{
				CExpression unary_node = _popExpression();

				CJadaLocalVariableInfo lvinfo = code.getLocalInfo() as CJadaLocalVariableInfo;

				CVariableOperator slot =  new CVariableOperator(lvinfo);

				if( lvinfo.getType() == null)
				{
					int conv_kind = CJavaBcOpecode.get_ActionKinds(code.instruction);

					CType base_type;

					if( conv_kind != ACTION_KIND_ASTORE )
					{
						base_type = new CBasicType(CJadaConvertActionKindToJadaInfo.get_ConvInfo(conv_kind));
					}
					else
					{
						base_type = new CNullType();
					}

					lvinfo.setType( base_type );
				}

				int id = ++_sign_id_cnt;
				slot.setAccept( (_num<<16) | id );

				parseSuccessor(new CAssignStatement(slot, unary_node));

				/* lv_pc_stampの変更 */
				CReadWriteTimeStamp pc_stamp;
				int tbl_index = lvinfo.tbl_index;

				if(_lv_pc_stamp.ContainsKey(tbl_index) == false)
				{
					pc_stamp = new CReadWriteTimeStamp();
					_lv_pc_stamp.Add(tbl_index, pc_stamp);
				}
				else
				{
					pc_stamp = _lv_pc_stamp[tbl_index] as CReadWriteTimeStamp;
				}

				pc_stamp.WriteTime = code.PC;

				return STATUS_OK;
			}
			return STATUS_LACK_OF_STACK;
		}

		/// <summary>
		/// Pops the index and then the array reference. An array reference that is already an
		/// element access gets one more index, as in a[i][j]. Otherwise a new element access is
		/// built, typed from the opcode, or from a clone of the array's type for aaload.
		/// </summary>
		private int _instArrayLoadOperator(int opecode)
		{
			if( _stack.InstructionCount > 1)
			{
				CJvmStackInfo stk_info;

				stk_info = _popStackInfo();
				CExpression index = stk_info.Expression;

				stk_info = _popStackInfo();
				CExpression list = stk_info.Expression;

				CType type;

				if( list.isIdentifierOf(ID_ARRAY_ELEM) == true)
				{
					CArrayExpression array_expr = (CArrayExpression)list;
					array_expr.AddIndex(index);
				}
				else
				{
					int convInfo = CJavaBcOpecode.get_ActionKinds(opecode);

					if( convInfo != ACTION_KIND_AALOAD )
					{
						type = new CBasicType(CJadaConvertActionKindToJadaInfo.get_ConvInfo(convInfo));
					}
					else
					{
						type = list.getType().Clone() as CType;
					}

					// The element access keeps the array type's Pointer count.
					type.Pointer = list.getType().Pointer;
					list = new CArrayExpression(list, index, type);
				}

				push((int)CJavaBcOpecode.get_PushSize(opecode), list);

				return STATUS_OK;
			}
			return STATUS_LACK_OF_STACK;
		}

		/// <summary>
		/// Pops the value, then the index, then the array reference, the reverse of the push order.
		/// A store into a freshly created array produces no statement; the value is added to the
		/// initializer kept in _pointer_map under that array's id. Any other store becomes an
		/// assignment to an element access.
		/// </summary>
		private int _instArrayStoreOperator()
		{
			if( _stack.InstructionCount > 2 )
			{
				CJvmStackInfo stk_info = _popStackInfo();
				CExpression lvalue, rvalue, index;

				CJvmStackInfo unary_node = _popStackInfo();	/* index */
				CJvmStackInfo list = _popStackInfo();

				rvalue = stk_info.Expression;
				index = unary_node.Expression;
				lvalue = list.Expression;

				if( lvalue.isIdentifierOf(ID_NEW_ARRAY_EXPRESSION) == true )
				{
					CType type = lvalue.getType();

					// A value that is itself an array with a collected initializer is replaced by
					// that initializer, so nested initializers are built up.
					if( _pointer_map.ContainsKey(rvalue.getAccept()) == true )
					{
						rvalue = (CInitArrayExpression)(_pointer_map[rvalue.getAccept()] as CInitArrayStatement).Expression;
					}

					if( _pointer_map.ContainsKey(lvalue.getAccept()) == true )
					{
						CInitArrayExpression init_array_expr = (CInitArrayExpression)(_pointer_map[lvalue.getAccept()] as CInitArrayStatement).Expression;
						init_array_expr.setAccept(lvalue.getAccept());
						init_array_expr.addInitValue(lvalue, rvalue);
						return STATUS_OK;
					}

					// The first store into this array creates its initializer under the array's
					// id; later stores find it through the branch above.
					CInitArrayExpression new_init_expr = new CInitArrayExpression(_symbol_tbl, type);
					new_init_expr.setAccept(lvalue.getAccept());
					new_init_expr.addInitValue(lvalue, rvalue);
					_pointer_map[lvalue.getAccept()] = new CInitArrayStatement(new_init_expr);
					return STATUS_OK;
				}

				// A collected initializer stored into an existing array is used as the assigned
				// value.
				if( rvalue.getIdentifier() == ID_NEW_ARRAY_EXPRESSION && _pointer_map.ContainsKey(rvalue.getAccept()) == true )
				{
					CInitArrayStatement init_array_stmt = (CInitArrayStatement)_pointer_map[rvalue.getAccept()];
					rvalue = init_array_stmt.Expression;
					_pointer_map.Remove(init_array_stmt);
				}

				CArrayExpression expr;

				if( lvalue.isIdentifierOf(ID_ARRAY_ELEM) == true)
				{
					expr = (CArrayExpression)lvalue;
					expr.AddIndex(index);
				}
				else
				{
					expr = new CArrayExpression(lvalue, index, lvalue.getType());
				}

				parseSuccessor(
					new CAssignStatement(
						expr,
						rvalue)
						);

				return STATUS_OK;
			}

			return STATUS_LACK_OF_STACK;
		}

		private int _instReturnOperator(int opecode)
		{
			// A plain return needs no operand; a value-returning opcode pops the result.
			if( opecode == CJavaOpecodeStrings.RETURN )
			{
				parseSuccessor(new CReturnStatement());
				return STATUS_OK;
			}
			else if( _stack.InstructionCount > 0 )
			{
				CExpression result = _popExpression();

				parseSuccessor(new CReturnStatement(result));
				return STATUS_OK;
			}
			return STATUS_LACK_OF_STACK;
		}

		/// <summary>
		/// Binary operators pop the right operand first, so "iload a, iload b, isub" gives a - b.
		/// Negation pops one operand and is built as a minus with no left side.
		/// </summary>
		private int _instNumericOperator(int opecode)
		{
			int kind =  CJavaBcOpecode.get_ActionKinds(opecode);

			if( kind != ACTION_KIND_NEG )
			{
				int conv_info = CJadaConvertActionKindToJadaInfo.get_ConvInfo(kind);

				if( _stack.InstructionCount > 1)
				{
					CExpression right, left;

					CJvmStackInfo pop_elem = _popStackInfo();
					CJvmStackInfo unary_node = _popStackInfo();

					right = pop_elem.Expression;
					left = unary_node.Expression;

					push((int)CJavaBcOpecode.get_PushSize(opecode), new CBinaryOperator(conv_info, left, right));
					return STATUS_OK;
				}
			}
			else
			{
				CExpression root = _popStackInfo().Expression;

				push((int)CJavaBcOpecode.get_PushSize(opecode), new CBinaryOperator(OPERATOR_MINUS, null, root));
				return STATUS_OK;
			}
			return STATUS_LACK_OF_STACK;
		}

		private int _instInstanceOfOperator(CType class_type)
		{
			if( _stack.InstructionCount > 0 )
			{
				CInstanceOfExpression node;

				CExpression left = _popExpression();

				node = new CInstanceOfExpression(_symbol_tbl, class_type.getRealType(), left);
				node.InstancePointer = class_type.Pointer;
				push(1, node);

				return STATUS_OK;
			}
			return STATUS_LACK_OF_STACK;
		}

		/// <summary>
		/// Builds a method or constructor call from the constant pool reference, popping the
		/// arguments and, for anything but invokestatic, the receiver. Static calls and calls with
		/// a result are pushed with the return type's size; void calls become call statements. A
		/// constructor call on an object from new is pushed back as the constructed object; calls
		/// on this or super become the matching special expressions.
		/// </summary>
		private int _instInvokeOperator(CJadaCode code)
		{
			CJadaConstantPool pool = _constantpool;

			CJadaInvokeReference invoke = pool.getReference(code.operand[0]) as CJadaInvokeReference;

			int stk_slot_num = 0;
			CJvmStackInfo a = null;
			CExpression objectref;
			CExpression call_expr = null;

			// Counts the receiver slot for every opcode but invokestatic.
			if( CJavaOpecodeStrings.INVOKESTATIC != code.instruction)
			{
				stk_slot_num++;
			}


			if( code.instruction == CJavaOpecodeStrings.INVOKESPECIAL
				&& invoke.toStringOfName(DESCRIPTOR_METHOD).CompareTo(CJavaSymbol.IDS_NameInitMethod) == 0)
			{
				ArrayList args = invoke.Arguments;

				// Sums the argument slot sizes to find the receiver under the arguments; with
				// sizes 1 and 2 and a stack Count of 6, the receiver is read at index 2.
				int total = 0;
				int i;
				for(i=0; i<args.Count; i++)
				{
					total = total + (args[i] as CType).getSize();
				}

				try
				{
					a = _stack.getRealValue(_stack.Count - total -1);

					if(a == null)
					{
						return STATUS_LACK_OF_STACK;
					}

					objectref = a.Expression;

				}
				catch(ArgumentOutOfRangeException )
				{
					return STATUS_LACK_OF_STACK;
				}
			}
			else if( invoke.Arguments.Count + stk_slot_num > _stack.InstructionCount)
			{
				return STATUS_LACK_OF_STACK;
			}

			// The arguments are popped here, so the receiver, if any, is now on top.
			ArrayList exprect_argments = _getArgumentList(invoke);

			CType return_type = invoke.Type;

			CCtorCallExpression real_expr = new CCtorCallExpression(invoke);
			real_expr.ActualArguments = exprect_argments;

			if( code.instruction == CJavaOpecodeStrings.INVOKESTATIC )
			{
				if( invoke.Type.getRealType().Equals(CSymboltable.KeyTypeVoid) != true )
				{
					push(return_type.getSize(), new CStaticCallExpression(real_expr));
				}
				else
				{
					parseSuccessor(new CCallStatement(new CStaticCallExpression(real_expr)));
				}

				return STATUS_OK;
			}
			else if( _stack.InstructionCount > 0)
			{
				if( code.instruction ==CJavaOpecodeStrings.INVOKESPECIAL) /* 直接記述されるsuperの判定を行う */
				{
					CExpression peek = _peekExpression();

					if( peek.isIdentifierOf(ID_CTOR_CALL_EXPRESSION) == true &&
						invoke.toStringOfName(DESCRIPTOR_METHOD).CompareTo(CJavaSymbol.IDS_NameInitMethod) == 0)
					{
						// Takes the placeholder pushed by new and drops a second placeholder
						// beneath it, as left by a dup, so that only one object expression remains
						// on the stack.
						CCtorCallExpression cretor = _popExpression() as  CCtorCallExpression;

						invoke.ClassType = cretor.ClassType.Clone() as CObjectType;

						if( _stack.InstructionCount > 0 && _peekExpression().isIdentifierOf(ID_CTOR_CALL_EXPRESSION) == true)
						{
							_popExpression();
						}

						cretor.Reference = invoke;
						cretor.ActualArguments = exprect_argments;
						push(1, cretor);

						return STATUS_OK;
					}

					CExpression objptr =  _popExpression();

					// The receiver decides between an explicit super(...) or this(...) constructor
					// call statement, a super or this method call, and an ordinary call on the
					// receiver.
					switch(_judgeSuperOrThis(objptr, invoke))
					{
					case STATUS_CALL_SUPER:
						parseSuccessor(new CCallStatement(new CSuperCtorCallExpression(real_expr)));
						return STATUS_OK;

					case STATUS_CALL_THIS:
						parseSuccessor(new CCallStatement(new CThisCtorCallExpression(real_expr)));
						return STATUS_OK;

					case STATUS_SUPER:
						call_expr = new CSuperCallExpression(real_expr);
						break;

					case STATUS_THIS:
						call_expr = new CThisCallExpression(real_expr);
						break;

					default:
						call_expr = new CCallExpression(real_expr, objptr);
						break;
					}

				}
				else
				{
					CExpression objptr =  _popExpression();

					// For opcodes other than invokespecial, a super or this receiver is always
					// shown as a this call.
					switch(_judgeSuperOrThis(objptr, invoke))
					{
					case STATUS_CALL_SUPER:
					case STATUS_CALL_THIS:
						break;

					case STATUS_SUPER:
					case STATUS_THIS:
						call_expr = new CThisCallExpression(real_expr);
						break;

					default:
						call_expr = new CCallExpression(real_expr, objptr);
						break;
					}
				}
			}
			if( code.instruction >= CJavaOpecodeStrings.INVOKEVIRTUAL &&
				code.instruction <= CJavaOpecodeStrings.INVOKESPECIAL ||
				code.instruction == CJavaOpecodeStrings.INVOKEINTERFACE)
			{
				if( invoke.Type.getRealType().Equals(CSymboltable.KeyTypeVoid) != true)
				{
					push(return_type.getSize(), call_expr);
				}
				else
				{
					parseSuccessor(new CCallStatement(call_expr as CCtorCallExpression));
				}
			}

			return STATUS_OK;
		}

		private int _instThrowOperator()
		{
			if( _stack.InstructionCount > 0)
			{
				CExpression throwable =  _popExpression();

				parseSuccessor(new CThrowStatement(throwable));
				return STATUS_OK;
			}
			return STATUS_LACK_OF_STACK;
		}

		private int _instCastOperator(CType type)
		{
			if( _stack.InstructionCount > 0 )
			{
				CExpression unary_node = _popExpression();
				CCastExpression cast;

				cast = new CCastExpression(_symbol_tbl, type, unary_node);
				push(type.getSize(), cast);

				return STATUS_OK;
			}

			return STATUS_LACK_OF_STACK;
		}

		/// <summary>
		/// getstatic pushes the field; putstatic pops the value and records an assignment; getfield
		/// pops the object; putfield pops the value and then the object. When the object is a local
		/// named this, the access is marked as a super or this access. A missing operand returns
		/// STATUS_LACK_OF_STACK.
		/// </summary>
		private int _instFieldOperator(CJadaCode code)
		{
			CJadaConstantPool pool =  _constantpool;

			CJadaReference reference = pool.getReference(code.operand[0]) as CJadaReference;

			switch( code.instruction )
			{
			case CJavaOpecodeStrings.GETSTATIC:
				CStaticFieldExpression expr = new CStaticFieldExpression(_symbol_tbl, reference);

				expr.AccessKind = _judgeStaticFieldSuperOrThis(reference);

				CType vtype = expr.getType();

				push( vtype.getSize(), expr);
				return STATUS_OK;

			case CJavaOpecodeStrings.PUTSTATIC:
				if( _stack.InstructionCount > 0)
				{
					CExpression objref  =  _popExpression();

					if(objref != null)
					{
						CStaticFieldExpression field = new CStaticFieldExpression(_symbol_tbl, reference);
						field.setAccept( getSirialId());
						field.AccessKind = _judgeStaticFieldSuperOrThis(reference);
						parseSuccessor(new CAssignStatement(field, objref));

						return STATUS_OK;
					}
				}
				break;

			case CJavaOpecodeStrings.GETFIELD:
				if( _stack.InstructionCount > 0)
				{
					CExpression objref =  _popExpression();

					if( objref != null )
					{
						CFieldExpression field_expr = new  CFieldExpression(objref, reference);

						CVariableOperator vexpr = objref as CVariableOperator;

						if( vexpr != null)
						{
							CJadaLocalVariableInfo info = vexpr.getLocalInfo();

							if( info.getName() != null && info.getName().Equals(CSymboltable.KeyNameThis) == true)
							{
								field_expr.AccessKind = _judgeFieldSuperOrThis(reference);
							}
						}

						CType type = field_expr.getType();
						push(type.getSize(), field_expr);

						return STATUS_OK;
					}
				}
				break;

			case CJavaOpecodeStrings.PUTFIELD:
				if( _stack.InstructionCount > 1)
				{
					CExpression value =  _popExpression();
					CExpression objref =  _popExpression();

					CFieldExpression left = new CFieldExpression(objref, reference);
					left.setAccept( getSirialId() );

					CVariableOperator vexpr = objref as CVariableOperator;

					if( vexpr != null)
					{
						CJadaLocalVariableInfo info = vexpr.getLocalInfo();

						if( info.getName() != null && info.getName().Equals(CSymboltable.KeyNameThis) == true)
						{
							left.AccessKind = _judgeFieldSuperOrThis(reference);
						}
					}

					parseSuccessor(new CAssignStatement(left, value));
					return STATUS_OK;
				}
				break;
			}

			return STATUS_LACK_OF_STACK;
		}

		private int _instNewArrayOperator(CJadaCode code)
		{
			CNewArrayExpression newarr = null;
			CType root_type;
			int i;
			object symbol;
			CType type;
			CExpression unary_node;
			CJvmStackInfo stk_info;
			ArrayList indexList;
			int[] operand;

			CJvmStack stack =  _stack;

			if( stack.InstructionCount == 0)
			{
				return STATUS_LACK_OF_STACK;
			}

			switch( code.instruction )
			{
			// multianewarray pops up to the given number of dimension sizes. It stops at the first
			// entry that is not of a basic type and pushes that entry back.
			case CJavaOpecodeStrings.MULTIANEWARRAY:
				operand =  code.operand;
				int dimention = operand[MULTIANEWARRAY_DIMENTION];

				if(dimention > stack.InstructionCount)
				{
					return STATUS_LACK_OF_STACK;
				}

				newarr = new CNewArrayExpression(_symbol_tbl, _constantpool.getClassType(operand[0]));

				indexList = newarr.IndexList;
				i = 0;

				while(i < dimention)
				{
					stk_info = _popStackInfo();
					unary_node = stk_info.Expression;

					if( unary_node.getType() is CBasicType == false )
					{
						_stack.push(stk_info);
						break;
					}

					indexList.Add(unary_node);
					i++;
				}

				/* 配列の上限式はArrayList上で逆順になってるので、調整する  */
				indexList.Reverse();
				break;

			case CJavaOpecodeStrings.ANEWARRAY:
				type = _constantpool.getClassType(code.operand[0]);
				// anewarray builds an array of the referenced class, so the element type's Pointer
				// count is raised by one.
				type.Pointer = type.Pointer + 1;
				newarr = new CNewArrayExpression(_symbol_tbl, type);

				unary_node = _popExpression();
				newarr.IndexList.Add(unary_node);
				break;

			case CJavaOpecodeStrings.NEWARRAY:

				// newarray names a primitive element type through its operand code; when no basic
				// type matches the name, an object type with that name is used.
				symbol =  _symbol_tbl.AddClassName( CJavaDescriptor.getPrimitiveString((short)code.operand[0]) );

				root_type = CBasicType.createInstance(symbol);

				if( root_type == null)
				{
					root_type = new CObjectType(symbol);
				}

				root_type.Pointer = 1;

				newarr = new CNewArrayExpression(_symbol_tbl, root_type);

				unary_node = _popExpression();
				newarr.IndexList.Add(unary_node);
				break;
			}

			push(1, newarr);
			return STATUS_OK;
		}

		/// <summary>
		/// A new-array or element-access expression is flagged as a length access in place; any
		/// other array expression is wrapped in an access with no index, typed int.
		/// </summary>
		private int _instLengthOperator()
		{
			if( _stack.InstructionCount > 0)
			{
				CExpression unary_node = _popExpression();

				if( unary_node.getIdentifier() == ID_NEW_ARRAY_EXPRESSION ||
					unary_node.getIdentifier() == ID_ARRAY_ELEM)
				{
					((CNewArrayExpression)unary_node).LengthFlag = true;
					push(1, unary_node);
				}
				else
				{
					CType type =  new CBasicType(ELE_TYPE_INT);
					CArrayExpression alength =  new CArrayExpression(unary_node, null, type);
					alength.LengthFlag = true;
					push(1, alength);
				}
				return STATUS_OK;
			}
			return STATUS_LACK_OF_STACK;
		}

		/// <summary>
		/// Pops two values and pushes a comparison in push order, with no operator yet. A following
		/// branch in the ACTION_COMP group sets its operator and labels.
		/// </summary>
		private int _instCompareOperator()
		{
			if( _stack.InstructionCount > 1)
			{
				CExpression root1, root2;

				root1 =  _popExpression();

				root2 =  _popExpression();

				push(1, new CConditionExpression(root2, root1));

				return STATUS_OK;
			}
			return STATUS_LACK_OF_STACK;
		}

		private int _instConditionOperator(CJadaCode code)
		{
			CConditionExpression top = null;

			int opecode = code.instruction;

			object push_label_key = code.label_key;
			// A conditional branch instruction is three bytes long, so PC + 3 is the address that
			// runs when the branch is not taken.
			object pop_label_key = (object)(code.PC + 3);

			int jada_conv = CJadaConvertActionKindToJadaInfo.get_ConvInfo(CJavaBcOpecode.get_ActionKinds(opecode));
			int action = CJavaBcOpecode.get_Action(opecode);

			switch( action )
			{
			case ACTION_NREF:
				if( _stack.InstructionCount > 1)
				{
					CExpression value1 =  _popExpression();
					CExpression value2 =  _popExpression();

					// The two-operand comparison is built only when neither operand is already a
					// comparison.
					if( value1.isIdentifierOf(ID_CONDITION_EXPRESSION) == false && value2.isIdentifierOf(ID_CONDITION_EXPRESSION) == false )
					{
						top = new CConditionExpression(_label_tbl, jada_conv, value2, value1, push_label_key, pop_label_key);
					}

					parseSuccessor(new CConditionStatement(top));

					return STATUS_OK;
				}
				break;

			case ACTION_COMP:
				if( _stack.InstructionCount > 0)
				{
					CExpression root =  _popExpression();

					// An existing comparison left by _instCompareOperator is completed rather than
					// compared with zero again.
					if( root.isIdentifierOf(ID_CONDITION_EXPRESSION) == true )
					{
						top = root as CConditionExpression;
						top.LabelTable = _label_tbl;
						top.Operator = jada_conv;
						top.ThenLabelKey = push_label_key;
						top.ElseLabelKey = pop_label_key;
					}
					else
					{
						// Any other value is compared with a boolean-typed constant 0.
						top = new CConditionExpression(_label_tbl, jada_conv, root, new CConstantOperator(_symbol_tbl, new CBasicType(ELE_TYPE_BOOLEAN), _symbol_tbl.Add(CJavaSymbol.IDS_ValueConst0))
							, push_label_key, pop_label_key);
					}

					parseSuccessor(new CConditionStatement(top));

					return STATUS_OK;
				}
				break;

			case ACTION_RREF:
				if( _stack.InstructionCount > 0)
				{
					CExpression test = _popExpression();
					// Reference tests compare the value with a null constant.
					top = new CConditionExpression(_label_tbl, jada_conv,test, new CConstantOperator(_symbol_tbl, new CNullType(), _symbol_tbl.Add(string.Copy(CJavaSymbol.IDS_ValueNull))), push_label_key, pop_label_key);
					parseSuccessor(new CConditionStatement(top));
					return STATUS_OK;
				}
				break;

			default:
				System.Console.WriteLine("CLocalSymbolicAnalysis::_instConditionOperator : Error no instrucion {0}",CJavaBcOpecode.get_Mnemonic(code.instruction));
				return STATUS_OTHER_ERRORS;
			}
			return STATUS_LACK_OF_STACK;
		}

		private int _instSwitchOperator()
		{
			if( _stack.InstructionCount > 0)
			{
				CBasicType type;
				CExpression unary_node =  _popExpression();

				if( (type = unary_node.getType() as CBasicType) != null )
				{
					// Narrows the switch value's type with the mask; for example, BOOLEAN 31 & 30
					// gives 30, and INT 16 & 30 stays 16. The type object of the popped expression
					// is changed in place.
					int cast_type = Convert.ToInt32(type.Type) & ELE_TYPE_INTEGER;

					if(cast_type != 0)
					{
						type.Type = cast_type;
					}
				}

				CSwitchStatement unary_elm = new CSwitchStatement(_label_tbl, unary_node);

				parseSuccessor(unary_elm);

				return STATUS_OK;
			}
			return STATUS_LACK_OF_STACK;
		}

		private int _instMonitorOperator(CJadaCode code)
		{
			switch( code.instruction )
			{
			// monitorenter becomes a synchronized statement on the popped lock expression;
			// monitorexit pops its operand and records a plain statement marked
			// ST_BITS_MONITOR_STATEMENT.
			case CJavaOpecodeStrings.MONITORENTER:
				if( _stack.InstructionCount > 0)
				{
					CExpression monitor_key =  _popExpression();

					CSynchronizedStatement monitor_enter_stmt = new CSynchronizedStatement(monitor_key);

					parseSuccessor(monitor_enter_stmt);

					return STATUS_OK;
				}
				break;

			case CJavaOpecodeStrings.MONITOREXIT:
				if( _stack.InstructionCount > 0)
				{
					_popExpression();

					CStatement monitor_stmt = new CStatement();

					monitor_stmt.setStatus(ST_BITS_MONITOR_STATEMENT);

					parseSuccessor(monitor_stmt);

					return STATUS_OK;
				}
				break;
			}
			return STATUS_LACK_OF_STACK;
		}

		/// <summary>
		/// Chooses the narrowest type that fits a constant: 0 and 1 give boolean, 100 gives byte,
		/// -5 gives short, 200 gives char, and 300 or -1000 gives int.
		/// </summary>
		private int _getBaseType(int value)
		{
			switch( value )
			{
			case 0:
			case 1:
				return ELE_TYPE_BOOLEAN;

			default:
				if(value <= 127 && value >= -126)
				{
					if( value >= 0)
					{
						return ELE_TYPE_INTEGER_BYTE;
					}
					else
					{
						return ELE_TYPE_INTEGER_SHORT;
					}
				}
				if(value <= 256 && value >= 1)
				{
					return ELE_TYPE_INTEGER_CHAR;
				}
				return ELE_TYPE_INT;
			}

		}

		/// <summary>
		/// Applies only to a receiver that is a local named this. The reference's class is compared
		/// first with the super class key and then with the this class key, and an init method name
		/// selects the CALL_ variant. Every other receiver gives STATUS_OTHER_OPERAND.
		/// </summary>
		private int _judgeSuperOrThis(CExpression vars, CJadaReference @ref)
		{
			if( vars.isIdentifierOf(ID_LOCAL_VARIABLE_OPERATOR) == true)
			{
				CJadaLocalVariableInfo linfo =  (vars as CVariableOperator).getLocalInfo();

				if( linfo.getName() != null && linfo.getName().Equals(CSymboltable.KeyNameThis) == true)
				{
					if(_constantpool.SuperClassKey.Equals( @ref.Class) == true)
					{
						return ( (@ref.toStringOfName(DESCRIPTOR_METHOD).CompareTo(CJavaSymbol.IDS_NameInitMethod) != 0)? STATUS_SUPER: STATUS_CALL_SUPER);
					}
					else if(_constantpool.ThisClassKey.Equals( @ref.Class) == true)
					{
						return ( (@ref.toStringOfName(DESCRIPTOR_METHOD).CompareTo(CJavaSymbol.IDS_NameInitMethod) != 0)? STATUS_THIS: STATUS_CALL_THIS);
					}
				}
			}
			return STATUS_OTHER_OPERAND;
		}

		/// <summary>
		/// Returns 1 for a field of the super class, 2 for one of this class, and 0 otherwise, also
		/// when a key is null.
		/// </summary>
		private int _judgeFieldSuperOrThis(CJadaReference @ref)
		{
			try
			{
				object @class = @ref.Class;

				if(_constantpool.SuperClassKey.Equals(@ref.Class) == true)
				{
					return 1;
				}

				if(_constantpool.ThisClassKey.Equals(@ref.Class) == true)
				{
					return 2;
				}
			}
			catch(NullReferenceException )
			{}

			return 0;
		}

		/// <summary>
		/// Pops one expression per declared argument, last argument first, then reverses the list;
		/// for f(a, b, c), c, b and a are popped, and the list comes out as a, b, c.
		/// </summary>
		private ArrayList _getArgumentList(CJadaInvokeReference invoke_ref)
		{
			ArrayList args = new ArrayList();
			int args_size = invoke_ref.Arguments.Count;

			if( args_size > 0)
			{
				for(int i=args_size-1; i>= 0; i--)
				{
					args.Add(_popExpression());
				}

				args.Reverse();
			}

			return args;
		}
	}
}
