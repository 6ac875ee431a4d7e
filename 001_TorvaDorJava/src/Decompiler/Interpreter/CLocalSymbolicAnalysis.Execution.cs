/*
 * Drives symbolic execution of one basic block's bytecode. Create walks the instructions from
 * _search_code_index, records each one as a building code, and dispatches it through _execute to
 * handlers that push and pop expression entries on _stack. A shortage of stack operands pauses the
 * walk without advancing, so the caller can supply values and call Create again. The stack helpers
 * here turn discarded values into statements, and the ternary builders replace the last condition
 * statement with a conditional expression on the stack. Reads of local variables are stamped with
 * their PC in _lv_pc_stamp.
 */
namespace TorvaDor.Java.Decompiler.Interpreter
{
	using TorvaDor.Java;
	using TorvaDor.Java.Collections;
	using TorvaDor.Java.Decompiler.ClassFile;
	using TorvaDor.Java.Decompiler.ClassFile.Attribute;
	using TorvaDor.Java.Decompiler.Node.Expression;
	using TorvaDor.Java.Decompiler.Node.Statement;
	using TorvaDor.Java.Decompiler.Type;
	using System;
	using System.Collections;

	public sealed partial class CLocalSymbolicAnalysis
	{
		private const int GOTO_KIND_NORMAL = 1;

		/// <summary>
		/// 基本ブロックのコードを _search_code_index から順にシンボリック実行する。
		/// スタックが足りない命令で止まり (結果 eLackOfStack、index はその命令を指したまま)、
		/// 呼び直すとそこから続ける。最後まで進むとスタックが残れば eRemainStack、無ければ eSuccess。
		/// </summary>
		public short Create()
		{
			while( _code_array != null && _search_code_index < _code_array.Count )
			{
				CJadaCode code = _code_array[_search_code_index] as CJadaCode;

				// The count taken before this instruction marks where its codes start, so a failed
				// attempt can be rolled back.
				int building_count = (_building_codes != null)? _building_codes.Count: 0;

				// 文はこの命令までに集めたコードを持つので、実行の前に加える
				_addBuildingCode(code);

				int status;
				// Operand shortages surface either as CJvmStackException or as
				// ArgumentOutOfRangeException, and both count as a lack of stack. Any other
				// exception, including CLocalSymbolicException for unknown codes, goes on to the
				// caller.
				try
				{
					status = _execute(code);
				}
				catch(CJvmStackException)
				{
					status = STATUS_LACK_OF_STACK;
				}
				catch(ArgumentOutOfRangeException)
				{
					status = STATUS_LACK_OF_STACK;
				}

				if( status == STATUS_LACK_OF_STACK )
				{
					// やり直す時に同じコードを二度加えないように戻す
					if( _building_codes != null && _building_codes.Count > building_count )
					{
						_building_codes.RemoveRange(building_count, _building_codes.Count - building_count);
					}
					_result_flag = (short)CInterpreterDefine.Results.eLackOfStack;
					return _result_flag;
				}

				// Only a completed instruction moves the index, and any status other than lack of
				// stack counts as completed.
				_search_code_index++;
			}

			if( _stack.InstructionCount > 0 )
			{
				_result_flag = (short)CInterpreterDefine.Results.eRemainStack;
			}
			else
			{
				_result_flag = (short)CInterpreterDefine.Results.eSuccess;
			}
			return _result_flag;
		}

		/// <summary>
		/// 一命令を動作IDで振り分ける。STATUS_LACK_OF_STACK 以外は続行する。
		/// </summary>
		private int _execute(CJadaCode code)
		{
			int opecode = code.instruction;

			switch( CJavaBcOpecode.get_Action(opecode) )
			{
			case JAVA_BC_OPE_ACTION.NOP:
				return STATUS_OK;

			case JAVA_BC_OPE_ACTION.CONSTANT:
				// The ANY kind is the constant-pool load: its key and type come from the pool
				// entry named by operand[0]. Other kinds are handled by _instConstOperator.
				if( CJavaBcOpecode.get_ActionKinds(opecode) == JAVA_BC_OPE_ACTION_KINDS.ANY )
				{
					_instLdcOperator(_constantpool.getValueKey(code.operand[0]), _constantpool.getValueType(code.operand[0]));
				}
				else
				{
					_instConstOperator(code);
				}
				return STATUS_OK;

			case JAVA_BC_OPE_ACTION.LOAD:
				return _instLoadOperator(code);

			case JAVA_BC_OPE_ACTION.STORE:
				return _instStoreOperator(code);

			case JAVA_BC_OPE_ACTION.ARRAY_LOAD:
				return _instArrayLoadOperator(opecode);

			case JAVA_BC_OPE_ACTION.ARRAY_STORE:
				return _instArrayStoreOperator();

			case JAVA_BC_OPE_ACTION.STACK:
				return _instStackOperator(opecode);

			case JAVA_BC_OPE_ACTION.IINC:
				_instIIncOperator(code);
				return STATUS_OK;

			case JAVA_BC_OPE_ACTION.NEWARRAY:
				return _instNewArrayOperator(code);

			case JAVA_BC_OPE_ACTION.NUMERIC:
				return _instNumericOperator(opecode);

			case JAVA_BC_OPE_ACTION.CHECK_TYPE:
				if( opecode == 0xc0 )	/* checkcast */
				{
					return _instCastOperator(_constantpool.getClassType(code.operand[0]));
				}
				return _instInstanceOfOperator(_constantpool.getClassType(code.operand[0]));

			case JAVA_BC_OPE_ACTION.CONVERT:
				// The target basic type of the conversion is looked up from the action kind.
				return _instCastOperator(new CBasicType(CJadaConvertActionKindToJadaInfo.get_ConvInfo(CJavaBcOpecode.get_ActionKinds(opecode))));

			case JAVA_BC_OPE_ACTION.MONITOR:
				return _instMonitorOperator(code);

			case JAVA_BC_OPE_ACTION.REF_FIELD:
				return _instFieldOperator(code);

			case JAVA_BC_OPE_ACTION.REF_METHOD:
				// This kind leaves the switch and reaches the throw below, so it is reported as an
				// unknown code.
				if( CJavaBcOpecode.get_ActionKinds(opecode) == JAVA_BC_OPE_ACTION_KINDS.REF_IMemberO )
				{
					break;
				}
				return _instInvokeOperator(code);

			case JAVA_BC_OPE_ACTION.LENGTH:
				return _instLengthOperator();

			case JAVA_BC_OPE_ACTION.IF_CMP:
			case JAVA_BC_OPE_ACTION.IF:
			case JAVA_BC_OPE_ACTION.IF_NULL:
				return _instConditionOperator(code);

			case JAVA_BC_OPE_ACTION.SWITCH:
				return _instSwitchOperator();

			case JAVA_BC_OPE_ACTION.GOTO:
				// Opcode 0xc8 selects GOTO_KIND_WIDE, and every other goto uses GOTO_KIND_NORMAL.
				_instGotoOperator(code.label_key, (short)((opecode == 0xc8)? GOTO_KIND_WIDE: GOTO_KIND_NORMAL));
				return STATUS_OK;

			case JAVA_BC_OPE_ACTION.JSR:
				_instJsrOperator(code.label_key);
				return STATUS_OK;

			case JAVA_BC_OPE_ACTION.RET:
				_instRetOperator(code.operand[0]);
				return STATUS_OK;

			case JAVA_BC_OPE_ACTION.RETURN:
				return _instReturnOperator(opecode);

			case JAVA_BC_OPE_ACTION.THROW:
				return _instThrowOperator();

			case JAVA_BC_OPE_ACTION.NEW:
				_instNewOperator(_constantpool.getClassType(code.operand[0]));
				return STATUS_OK;

			case JAVA_BC_OPE_ACTION.COMPARE:
				return _instCompareOperator();
			}

			// Reached by any action that has no case; the mnemonic and the code go into the
			// exception.
			throw new CLocalSymbolicException(CJavaBcOpecode.get_Mnemonic(opecode), (int)CInterpreterDefine.Errors.eUnknownCode, code);
		}

		private int _instLoadOperator(CJadaCode code)
		{
			CJadaLocalVariableInfo lvinfo = code.getLocalInfo() as CJadaLocalVariableInfo;

			// The entry's stack size comes from the opcode's push size, not from the variable.
			push(CJavaBcOpecode.get_PushSize(code.instruction), new CVariableOperator(lvinfo));

			/* lv_pc_stampの変更 */
			CReadWriteTimeStamp pc_stamp;
			int tbl_index = lvinfo.tbl_index;

			// Stamps are kept per table index and created on the first read; each later read
			// overwrites ReadTime with its own PC.
			if(_lv_pc_stamp.ContainsKey(tbl_index) == false)
			{
				pc_stamp = new CReadWriteTimeStamp();
				_lv_pc_stamp.Add(tbl_index, pc_stamp);
			}
			else
			{
				pc_stamp = _lv_pc_stamp[tbl_index] as CReadWriteTimeStamp;
			}

			pc_stamp.ReadTime = code.PC;

			return STATUS_OK;
		}

		/// <summary>
		/// pop は捨てる値が呼び出しなら呼び出し文にする。代入を畳み込んだ値なら、その代入文を残す。
		/// </summary>
		private int _instStackOperator(int opecode)
		{
			switch( opecode )
			{
			case 0x57:	/* pop */
			case 0x58:	/* pop2 */
				// Shortages are detected before anything is popped, so a retried pop finds the
				// stack unchanged.
				if( _stack.InstructionCount == 0 )
				{
					return STATUS_LACK_OF_STACK;
				}
				// pop2 removes two entries when the top one is single-sized and one entry
				// otherwise. For example two int values are discarded together, while a
				// double-sized entry is discarded alone.
				if( opecode == 0x58 && _stack.peek().StackSize == 1 )
				{
					if( _stack.InstructionCount < 2 )
					{
						return STATUS_LACK_OF_STACK;
					}
					_discardStackInfo(_stack.pop());
				}
				_discardStackInfo(_stack.pop());
				return STATUS_OK;

			case 0x59:	/* dup */
				return _stack.Duplicate();
			case 0x5a:	/* dup_x1 */
				return _stack.Duplicate_X1();
			case 0x5b:	/* dup_x2 */
				return _stack.Duplicate_X2();
			case 0x5c:	/* dup2 */
				return _stack.Duplicate2();
			case 0x5d:	/* dup2_x1 */
				return _stack.Duplicate2_X1();
			case 0x5e:	/* dup2_x2 */
				return _stack.Duplicate2_X2();
			case 0x5f:	/* swap */
				return _stack.Swap();
			}
			// Other opcodes give STATUS_OTHER_ERRORS, which Create treats as a completed
			// instruction.
			return STATUS_OTHER_ERRORS;
		}

		private void _discardStackInfo(CJvmStackInfo info)
		{
			CExpression expr = info.Expression;

			if( expr == null )
			{
				return;
			}

			// A value whose accept key is pending in _non_decision_stmt_tbl is dropped from that
			// table so its statement stands. Only constructor calls become call statements, and
			// any other discarded value leaves nothing behind.
			object key = expr.getAccept();

			if( key != null && _non_decision_stmt_tbl.ContainsKey(key) == true )
			{
				_non_decision_stmt_tbl.Remove(key);
				return;
			}

			CCtorCallExpression call = expr as CCtorCallExpression;

			if( call != null )
			{
				parseSuccessor(new CCallStatement(call));
			}
		}

		/// <summary>
		/// static フィールドの修飾。super. と this. はインスタンスが要るので、static メソッド
		/// (0 番に this が無い) ではクラス名で書く 0 を返す。
		/// </summary>
		private int _judgeStaticFieldSuperOrThis(CJadaReference @ref)
		{
			// Slot 0 must be named this. An empty table or a slot 0 without a name is also treated
			// as a static context.
			CJadaLocalVariableInfo info = (_lvtbl.LocalVariableTableLength > 0)? _lvtbl[0] as CJadaLocalVariableInfo: null;

			if( info == null || info.getName() == null || info.getName().Equals(CSymboltable.KeyNameThis) == false )
			{
				return 0;
			}
			return _judgeFieldSuperOrThis(@ref);
		}

		/// <summary>
		/// 末尾の条件文を、その条件で分岐した二つの値の三項演算子に置き換えてプッシュする。
		/// left は条件が成り立つ側 (分岐先、ThenLabelKey) の値。
		/// </summary>
		public void makePushTriminalExpression(CJvmStackInfo left, CJvmStackInfo right)
		{
			// Precondition: the tail statement is a condition statement. Its instruction codes
			// move to the building codes so the ternary still owns them.
			CConditionStatement stmt = cutTailStatement() as CConditionStatement;
			CConditionExpression cond = stmt.Expression as CConditionExpression;

			_addBuildingCodes(stmt.Codes);

			// The ternary takes the stack size of the left value.
			push(left.StackSize, new CTriminalExpression(cond, left.Expression, right.Expression));
		}

		/// <summary>
		/// 末尾の条件文を三項演算子に置き換えてプッシュする。then_side が true なら条件が成り立つ側
		/// (分岐先) が cond、そうでなければ info の値。
		/// </summary>
		public void makePushTriminalExpression(CJvmStackInfo info, CExpression cond, bool then_side)
		{
			CConditionStatement stmt = cutTailStatement() as CConditionStatement;
			CConditionExpression if_expr = stmt.Expression as CConditionExpression;

			_addBuildingCodes(stmt.Codes);

			CTriminalExpression triminal_expr;

			if( then_side == true )
			{
				triminal_expr = new CTriminalExpression(if_expr, cond, info.Expression);
			}
			else
			{
				triminal_expr = new CTriminalExpression(if_expr, info.Expression, cond);
			}

			push(info.StackSize, triminal_expr);
		}
	}
}
