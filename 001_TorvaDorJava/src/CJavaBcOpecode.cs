/*
 * Builds a 256-row table of JVM instruction facts, keyed by opcode byte, and answers queries
 * against it. The static constructor first marks every opcode as "unknown" with operand length -1.
 * It then overwrites each defined opcode through _set and _setN, so any byte left untouched stays
 * recognisably undefined. Each row holds a mnemonic, a single-bit action id from
 * JAVA_BC_OPE_ACTION, an action kind from JAVA_BC_OPE_ACTION_KINDS, the operand byte count and the
 * stack slots popped and pushed. The getters and predicates mask the opcode to its low byte and
 * read this table, and the C# static constructor fills it before the first of them runs.
 */
using System;

namespace TorvaDor.Java
{
	/// <summary>
	/// 命令の動作ID (JAVA_BC_OPECODE_INFO.action_id)。一命令に一つのビット。
	/// The disassembler switches on these exact values and CControlAnalyzer tests them as masks
	/// (0x54 = LOAD|STORE|IINC, 0xB8000 = branches, 0x440000 = SWITCH|RETURN, ...).
	/// </summary>
	public sealed class JAVA_BC_OPE_ACTION
	{
		/// <summary>
		/// Zero sets no bit, so NOP never matches a mask test such as isControl or
		/// generateException.
		/// </summary>
		public const int NOP			= 0x0;
		public const int CONSTANT		= 0x1;			// aconst_null, ?const_?, bipush, sipush, ldc
		public const int ARRAY_LOAD		= 0x2;			// ?aload
		public const int LOAD			= 0x4;			// ?load, ?load_n
		public const int ARRAY_STORE	= 0x8;			// ?astore
		public const int STORE			= 0x10;			// ?store, ?store_n
		public const int STACK			= 0x20;			// pop, dup, swap
		public const int IINC			= 0x40;
		public const int NEWARRAY		= 0x80;			// newarray, anewarray, multianewarray
		public const int NUMERIC		= 0x100;		// add .. xor, neg
		public const int CHECK_TYPE		= 0x200;		// checkcast, instanceof
		public const int CONVERT		= 0x400;		// i2l .. i2s
		public const int MONITOR		= 0x800;		// monitorenter, monitorexit
		public const int REF_FIELD		= 0x1000;		// get/putstatic, get/putfield
		public const int REF_METHOD		= 0x2000;		// invoke*
		public const int LENGTH			= 0x4000;		// arraylength
		public const int IF_CMP			= 0x8000;		// if_icmp??, if_acmp?? (2 operands)
		public const int IF				= 0x10000;		// if?? (operand against 0)
		public const int IF_NULL		= 0x20000;		// ifnull, ifnonnull
		public const int SWITCH			= 0x40000;		// tableswitch, lookupswitch
		public const int GOTO			= 0x80000;		// goto, goto_w
		public const int JSR			= 0x100000;		// jsr, jsr_w
		public const int RET			= 0x200000;
		public const int RETURN			= 0x400000;		// ?return, return
		public const int THROW			= 0x800000;		// athrow
		public const int NEW			= 0x1000000;
		public const int COMPARE		= 0x2000000;	// lcmp, fcmp?, dcmp?
		public const int WIDE			= 0x4000000;

		/// <summary>
		/// ローカル変数を読み書きする命令のマスク (iinc は両方)。
		/// </summary>
		public const int LOAD_STORE		= LOAD | STORE;
	}

	/// <summary>
	/// 命令の動作タイプ (JAVA_BC_OPECODE_INFO.action_kind)。0..52 の値で、
	/// CJadaConvertActionKindToJadaInfo が型 (CBasicType のビット) または演算子番号に変換する。
	/// </summary>
	public sealed class JAVA_BC_OPE_ACTION_KINDS
	{
		/// <summary>
		/// NONE (0) is the kind of every row built with kind 0, such as stack, array-store,
		/// compare, return, goto and switch instructions.
		/// </summary>
		public const int NONE		= 0;
		public const int NULL		= 1;	// aconst_null
		public const int ICONST		= 2;	// 型は値から決める
		public const int LCONST		= 3;
		public const int FCONST		= 4;
		public const int DCONST		= 5;
		public const int PUSH		= 6;	// bipush, sipush (符号付き)
		public const int ANY		= 7;	// ldc: 定数プールの値 (型は定数次第)
		public const int ILOAD		= 8;	// iload, iinc
		public const int LLOAD		= 9;
		public const int FLOAD		= 10;
		public const int DLOAD		= 11;
		public const int ALOAD		= 12;
		public const int ISTORE		= 13;
		public const int LSTORE		= 14;
		public const int FSTORE		= 15;
		public const int DSTORE		= 16;
		public const int ASTORE		= 17;
		public const int IALOAD		= 18;
		public const int FALOAD		= 19;
		public const int LALOAD		= 20;
		public const int DALOAD		= 21;
		public const int BALOAD		= 22;
		public const int CALOAD		= 23;
		public const int SALOAD		= 24;
		public const int TO_INT		= 25;	// l2i, f2i, d2i
		public const int TO_FLOAT	= 26;
		public const int TO_LONG	= 27;
		public const int TO_DOUBLE	= 28;
		public const int TO_BYTE	= 29;
		public const int TO_CHAR	= 30;
		public const int TO_SHORT	= 31;
		public const int AALOAD		= 32;
		public const int EQ			= 33;	// 条件演算子 (CConditionExpression の番号へ変換)
		public const int NE			= 34;
		public const int GT			= 35;
		public const int LT			= 36;
		public const int GE			= 37;
		public const int LE			= 38;
		public const int CLASS_INFO	= 39;	// オペランドがクラス (new, anewarray, checkcast, instanceof, multianewarray)
		public const int ADD		= 40;	// 二項演算子 (CBinaryOperator の番号へ変換)
		public const int SUB		= 41;
		public const int MUL		= 42;
		public const int DIV		= 43;
		public const int REM		= 44;
		public const int SHL		= 45;
		public const int SHR		= 46;
		public const int AND		= 47;
		public const int OR			= 48;
		public const int XOR		= 49;
		public const int USHR		= 50;
		public const int NEG		= 51;
		/// <summary>
		/// Only invokedynamic carries this kind in the table; the other invoke instructions have
		/// kind 0.
		/// </summary>
		public const int REF_IMemberO = 52;	// invokedynamic (定数プールの参照を持たない)
	}

	/// <summary>
	/// 使用する命令コード (実際の JVM の値)。
	/// </summary>
	public sealed class CJavaOpecodeStrings
	{
		/// <summary>
		/// Opcode byte values as the JVM defines them, so they can be compared directly with a byte
		/// read from code.
		/// </summary>
		public const int ACONST_NULL		= 0x01;
		public const int RETURN				= 0xb1;
		public const int GETSTATIC			= 0xb2;
		public const int PUTSTATIC			= 0xb3;
		public const int GETFIELD			= 0xb4;
		public const int PUTFIELD			= 0xb5;
		public const int INVOKEVIRTUAL		= 0xb6;
		public const int INVOKESPECIAL		= 0xb7;
		public const int INVOKESTATIC		= 0xb8;
		public const int INVOKEINTERFACE	= 0xb9;
		public const int NEWARRAY			= 0xbc;
		public const int ANEWARRAY			= 0xbd;
		public const int MONITORENTER		= 0xc2;
		public const int MONITOREXIT		= 0xc3;
		public const int MULTIANEWARRAY		= 0xc5;
	}

	/// <summary>
	/// JVM の命令表。256 命令それぞれの命令名、動作ID、動作タイプ、オペランドのバイト数
	/// (5 は tableswitch, lookupswitch, wide の可変長、-1 は未定義命令) とスタックの増減 (スロット数)。
	/// </summary>
	public sealed class CJavaBcOpecode
	{
		/// <summary>
		/// These equal the store opcodes with a one-byte local index that the static constructor
		/// registers at 0x36..0x3a.
		/// </summary>
		public const int istore = 0x36;
		public const int lstore = 0x37;
		public const int fstore = 0x38;
		public const int dstore = 0x39;
		public const int astore = 0x3a;

		/// <summary>
		/// Same values as NEWARRAY, ANEWARRAY and MULTIANEWARRAY in CJavaOpecodeStrings.
		/// </summary>
		public const int JAVA_OPCODE_NEWARRAY		= 0xbc;
		public const int JAVA_OPCODE_ANEWARRAY		= 0xbd;
		public const int JAVA_OPCODE_MULTINEWARRAY	= 0xc5;

		/// <summary>
		/// Indexed by opcode byte 0..255, filled only by the static constructor and read by the
		/// getters below.
		/// </summary>
		private static JAVA_BC_OPECODE_INFO[] _table;

		/// <summary>
		/// Overwrites all six fields of one row, so a later call for the same opcode replaces an
		/// earlier one; the static constructor relies on this to replace the default "unknown"
		/// rows. kind, used, pop and push are narrowed to short.
		/// </summary>
		private static void _set(int op, string mnemonic, int action, int kind, int used, int pop, int push)
		{
			_table[op].mnemonic = mnemonic;
			_table[op].action_id = action;
			_table[op].action_kind = (short)kind;
			_table[op].used_bytes = (short)used;
			_table[op].st_pop_size = (short)pop;
			_table[op].st_push_size = (short)push;
		}

		/// <summary>
		/// 同じ型の並び (i, l, f, d, a) の 4 命令 (_0.._3) を登録する。
		/// </summary>
		private static void _setN(int op, string mnemonic, int action, int kind, int pop, int push)
		{
			for(int i = 0; i < 4; i++)
			{
				// Operand bytes are 0 because the local index is part of the opcode: for op 0x1a
				// and "iload", i = 2 gives opcode 0x1c named "iload_2".
				_set(op + i, mnemonic + "_" + i, action, kind, 0, pop, push);
			}
		}

		static CJavaBcOpecode()
		{
			const int A_CONST = JAVA_BC_OPE_ACTION.CONSTANT, A_ALOAD = JAVA_BC_OPE_ACTION.ARRAY_LOAD,
				A_LOAD = JAVA_BC_OPE_ACTION.LOAD, A_ASTORE = JAVA_BC_OPE_ACTION.ARRAY_STORE,
				A_STORE = JAVA_BC_OPE_ACTION.STORE, A_STACK = JAVA_BC_OPE_ACTION.STACK,
				A_NUM = JAVA_BC_OPE_ACTION.NUMERIC, A_CONV = JAVA_BC_OPE_ACTION.CONVERT,
				A_CMP = JAVA_BC_OPE_ACTION.COMPARE, A_IF = JAVA_BC_OPE_ACTION.IF,
				A_IFCMP = JAVA_BC_OPE_ACTION.IF_CMP, A_RETURN = JAVA_BC_OPE_ACTION.RETURN,
				A_FIELD = JAVA_BC_OPE_ACTION.REF_FIELD, A_METHOD = JAVA_BC_OPE_ACTION.REF_METHOD;
			const int K_CLASS = JAVA_BC_OPE_ACTION_KINDS.CLASS_INFO;

			// Every opcode starts as "unknown" with used_bytes -1, and those never overwritten
			// below (0xcb..0xfd) keep that mark, which get_UsedByte passes on to callers.
			_table = new JAVA_BC_OPECODE_INFO[256];
			for(int op = 0; op < 256; op++)
			{
				_set(op, "unknown", JAVA_BC_OPE_ACTION.NOP, 0, -1, 0, 0);
			}

			_set(0x00, "nop",			JAVA_BC_OPE_ACTION.NOP, 0, 0, 0, 0);
			_set(0x01, "aconst_null",	A_CONST, JAVA_BC_OPE_ACTION_KINDS.NULL, 0, 0, 1);
			_set(0x02, "iconst_m1",		A_CONST, JAVA_BC_OPE_ACTION_KINDS.ICONST, 0, 0, 1);
			// iconst_0..iconst_5 fill 0x03..0x08; iconst_m1 is set separately because its name is
			// not a loop number.
			for(int i = 0; i <= 5; i++)
			{
				_set(0x03 + i, "iconst_" + i, A_CONST, JAVA_BC_OPE_ACTION_KINDS.ICONST, 0, 0, 1);
			}
			// Stack sizes are in slots, so long and double constants push 2.
			_set(0x09, "lconst_0",		A_CONST, JAVA_BC_OPE_ACTION_KINDS.LCONST, 0, 0, 2);
			_set(0x0a, "lconst_1",		A_CONST, JAVA_BC_OPE_ACTION_KINDS.LCONST, 0, 0, 2);
			_set(0x0b, "fconst_0",		A_CONST, JAVA_BC_OPE_ACTION_KINDS.FCONST, 0, 0, 1);
			_set(0x0c, "fconst_1",		A_CONST, JAVA_BC_OPE_ACTION_KINDS.FCONST, 0, 0, 1);
			_set(0x0d, "fconst_2",		A_CONST, JAVA_BC_OPE_ACTION_KINDS.FCONST, 0, 0, 1);
			_set(0x0e, "dconst_0",		A_CONST, JAVA_BC_OPE_ACTION_KINDS.DCONST, 0, 0, 2);
			_set(0x0f, "dconst_1",		A_CONST, JAVA_BC_OPE_ACTION_KINDS.DCONST, 0, 0, 2);
			// bipush reads a 1-byte operand and sipush a 2-byte one; both push one int slot.
			_set(0x10, "bipush",		A_CONST, JAVA_BC_OPE_ACTION_KINDS.PUSH, 1, 0, 1);
			_set(0x11, "sipush",		A_CONST, JAVA_BC_OPE_ACTION_KINDS.PUSH, 2, 0, 1);
			// ldc has a 1-byte constant-pool index and ldc_w and ldc2_w a 2-byte one; ldc2_w
			// pushes 2 slots because it loads a long or double.
			_set(0x12, "ldc",			A_CONST, JAVA_BC_OPE_ACTION_KINDS.ANY, 1, 0, 1);
			_set(0x13, "ldc_w",			A_CONST, JAVA_BC_OPE_ACTION_KINDS.ANY, 2, 0, 1);
			_set(0x14, "ldc2_w",		A_CONST, JAVA_BC_OPE_ACTION_KINDS.ANY, 2, 0, 2);

			// The one-byte operand is the local variable index.
			_set(0x15, "iload",			A_LOAD, JAVA_BC_OPE_ACTION_KINDS.ILOAD, 1, 0, 1);
			_set(0x16, "lload",			A_LOAD, JAVA_BC_OPE_ACTION_KINDS.LLOAD, 1, 0, 2);
			_set(0x17, "fload",			A_LOAD, JAVA_BC_OPE_ACTION_KINDS.FLOAD, 1, 0, 1);
			_set(0x18, "dload",			A_LOAD, JAVA_BC_OPE_ACTION_KINDS.DLOAD, 1, 0, 2);
			_set(0x19, "aload",			A_LOAD, JAVA_BC_OPE_ACTION_KINDS.ALOAD, 1, 0, 1);
			_setN(0x1a, "iload",		A_LOAD, JAVA_BC_OPE_ACTION_KINDS.ILOAD, 0, 1);
			_setN(0x1e, "lload",		A_LOAD, JAVA_BC_OPE_ACTION_KINDS.LLOAD, 0, 2);
			_setN(0x22, "fload",		A_LOAD, JAVA_BC_OPE_ACTION_KINDS.FLOAD, 0, 1);
			_setN(0x26, "dload",		A_LOAD, JAVA_BC_OPE_ACTION_KINDS.DLOAD, 0, 2);
			_setN(0x2a, "aload",		A_LOAD, JAVA_BC_OPE_ACTION_KINDS.ALOAD, 0, 1);

			// Array loads pop the array reference and the index (2 slots) and push the element,
			// which takes 2 slots for long and double.
			_set(0x2e, "iaload",		A_ALOAD, JAVA_BC_OPE_ACTION_KINDS.IALOAD, 0, 2, 1);
			_set(0x2f, "laload",		A_ALOAD, JAVA_BC_OPE_ACTION_KINDS.LALOAD, 0, 2, 2);
			_set(0x30, "faload",		A_ALOAD, JAVA_BC_OPE_ACTION_KINDS.FALOAD, 0, 2, 1);
			_set(0x31, "daload",		A_ALOAD, JAVA_BC_OPE_ACTION_KINDS.DALOAD, 0, 2, 2);
			_set(0x32, "aaload",		A_ALOAD, JAVA_BC_OPE_ACTION_KINDS.AALOAD, 0, 2, 1);
			_set(0x33, "baload",		A_ALOAD, JAVA_BC_OPE_ACTION_KINDS.BALOAD, 0, 2, 1);
			_set(0x34, "caload",		A_ALOAD, JAVA_BC_OPE_ACTION_KINDS.CALOAD, 0, 2, 1);
			_set(0x35, "saload",		A_ALOAD, JAVA_BC_OPE_ACTION_KINDS.SALOAD, 0, 2, 1);

			// Stores pop the value only: 1 slot, or 2 for long and double.
			_set(0x36, "istore",		A_STORE, JAVA_BC_OPE_ACTION_KINDS.ISTORE, 1, 1, 0);
			_set(0x37, "lstore",		A_STORE, JAVA_BC_OPE_ACTION_KINDS.LSTORE, 1, 2, 0);
			_set(0x38, "fstore",		A_STORE, JAVA_BC_OPE_ACTION_KINDS.FSTORE, 1, 1, 0);
			_set(0x39, "dstore",		A_STORE, JAVA_BC_OPE_ACTION_KINDS.DSTORE, 1, 2, 0);
			_set(0x3a, "astore",		A_STORE, JAVA_BC_OPE_ACTION_KINDS.ASTORE, 1, 1, 0);
			_setN(0x3b, "istore",		A_STORE, JAVA_BC_OPE_ACTION_KINDS.ISTORE, 1, 0);
			_setN(0x3f, "lstore",		A_STORE, JAVA_BC_OPE_ACTION_KINDS.LSTORE, 2, 0);
			_setN(0x43, "fstore",		A_STORE, JAVA_BC_OPE_ACTION_KINDS.FSTORE, 1, 0);
			_setN(0x47, "dstore",		A_STORE, JAVA_BC_OPE_ACTION_KINDS.DSTORE, 2, 0);
			_setN(0x4b, "astore",		A_STORE, JAVA_BC_OPE_ACTION_KINDS.ASTORE, 1, 0);

			// Array stores have kind 0 and pop the array reference, the index and the value: 3
			// slots, or 4 when the value is a long or double.
			_set(0x4f, "iastore",		A_ASTORE, 0, 0, 3, 0);
			_set(0x50, "lastore",		A_ASTORE, 0, 0, 4, 0);
			_set(0x51, "fastore",		A_ASTORE, 0, 0, 3, 0);
			_set(0x52, "dastore",		A_ASTORE, 0, 0, 4, 0);
			_set(0x53, "aastore",		A_ASTORE, 0, 0, 3, 0);
			_set(0x54, "bastore",		A_ASTORE, 0, 0, 3, 0);
			_set(0x55, "castore",		A_ASTORE, 0, 0, 3, 0);
			_set(0x56, "sastore",		A_ASTORE, 0, 0, 3, 0);

			// Counts are the slots touched, not the net change: dup pops 1 and pushes 2 (the value
			// twice), so its net effect is +1.
			_set(0x57, "pop",			A_STACK, 0, 0, 1, 0);
			_set(0x58, "pop2",			A_STACK, 0, 0, 2, 0);
			_set(0x59, "dup",			A_STACK, 0, 0, 1, 2);
			_set(0x5a, "dup_x1",		A_STACK, 0, 0, 2, 3);
			_set(0x5b, "dup_x2",		A_STACK, 0, 0, 3, 4);
			_set(0x5c, "dup2",			A_STACK, 0, 0, 2, 4);
			_set(0x5d, "dup2_x1",		A_STACK, 0, 0, 3, 5);
			_set(0x5e, "dup2_x2",		A_STACK, 0, 0, 4, 6);
			_set(0x5f, "swap",			A_STACK, 0, 0, 2, 2);

			// i, l, f, d の順に並ぶ算術命令
			string[] arith = { "add", "sub", "mul", "div", "rem" };
			int[] arith_kind = { JAVA_BC_OPE_ACTION_KINDS.ADD, JAVA_BC_OPE_ACTION_KINDS.SUB,
								   JAVA_BC_OPE_ACTION_KINDS.MUL, JAVA_BC_OPE_ACTION_KINDS.DIV, JAVA_BC_OPE_ACTION_KINDS.REM };
			for(int i = 0; i < arith.Length; i++)
			{
				// Each operator has its i, l, f, d forms on consecutive opcodes, four per
				// operator: i = 3 ("div") gives idiv 0x6c, ldiv 0x6d, fdiv 0x6e, ddiv 0x6f. Long
				// and double forms pop two 2-slot operands (4) and push 2.
				_set(0x60 + i*4, "i" + arith[i], A_NUM, arith_kind[i], 0, 2, 1);
				_set(0x61 + i*4, "l" + arith[i], A_NUM, arith_kind[i], 0, 4, 2);
				_set(0x62 + i*4, "f" + arith[i], A_NUM, arith_kind[i], 0, 2, 1);
				_set(0x63 + i*4, "d" + arith[i], A_NUM, arith_kind[i], 0, 4, 2);
			}
			// Negation is unary: it pops and pushes one value of the same width.
			_set(0x74, "ineg",			A_NUM, JAVA_BC_OPE_ACTION_KINDS.NEG, 0, 1, 1);
			_set(0x75, "lneg",			A_NUM, JAVA_BC_OPE_ACTION_KINDS.NEG, 0, 2, 2);
			_set(0x76, "fneg",			A_NUM, JAVA_BC_OPE_ACTION_KINDS.NEG, 0, 1, 1);
			_set(0x77, "dneg",			A_NUM, JAVA_BC_OPE_ACTION_KINDS.NEG, 0, 2, 2);
			_set(0x78, "ishl",			A_NUM, JAVA_BC_OPE_ACTION_KINDS.SHL, 0, 2, 1);
			// Long shifts pop 3 slots: the 2-slot long plus a 1-slot int shift count.
			_set(0x79, "lshl",			A_NUM, JAVA_BC_OPE_ACTION_KINDS.SHL, 0, 3, 2);
			_set(0x7a, "ishr",			A_NUM, JAVA_BC_OPE_ACTION_KINDS.SHR, 0, 2, 1);
			_set(0x7b, "lshr",			A_NUM, JAVA_BC_OPE_ACTION_KINDS.SHR, 0, 3, 2);
			_set(0x7c, "iushr",			A_NUM, JAVA_BC_OPE_ACTION_KINDS.USHR, 0, 2, 1);
			_set(0x7d, "lushr",			A_NUM, JAVA_BC_OPE_ACTION_KINDS.USHR, 0, 3, 2);
			_set(0x7e, "iand",			A_NUM, JAVA_BC_OPE_ACTION_KINDS.AND, 0, 2, 1);
			_set(0x7f, "land",			A_NUM, JAVA_BC_OPE_ACTION_KINDS.AND, 0, 4, 2);
			_set(0x80, "ior",			A_NUM, JAVA_BC_OPE_ACTION_KINDS.OR, 0, 2, 1);
			_set(0x81, "lor",			A_NUM, JAVA_BC_OPE_ACTION_KINDS.OR, 0, 4, 2);
			_set(0x82, "ixor",			A_NUM, JAVA_BC_OPE_ACTION_KINDS.XOR, 0, 2, 1);
			_set(0x83, "lxor",			A_NUM, JAVA_BC_OPE_ACTION_KINDS.XOR, 0, 4, 2);
			// iinc has its own IINC action but kind ILOAD. Its 2 operand bytes are the local index
			// and a signed increment, and it leaves the stack unchanged.
			_set(0x84, "iinc",			JAVA_BC_OPE_ACTION.IINC, JAVA_BC_OPE_ACTION_KINDS.ILOAD, 2, 0, 0);

			// Pop and push follow the source and target widths: i2l pops 1 and pushes 2, and d2f
			// pops 2 and pushes 1.
			_set(0x85, "i2l",			A_CONV, JAVA_BC_OPE_ACTION_KINDS.TO_LONG, 0, 1, 2);
			_set(0x86, "i2f",			A_CONV, JAVA_BC_OPE_ACTION_KINDS.TO_FLOAT, 0, 1, 1);
			_set(0x87, "i2d",			A_CONV, JAVA_BC_OPE_ACTION_KINDS.TO_DOUBLE, 0, 1, 2);
			_set(0x88, "l2i",			A_CONV, JAVA_BC_OPE_ACTION_KINDS.TO_INT, 0, 2, 1);
			_set(0x89, "l2f",			A_CONV, JAVA_BC_OPE_ACTION_KINDS.TO_FLOAT, 0, 2, 1);
			_set(0x8a, "l2d",			A_CONV, JAVA_BC_OPE_ACTION_KINDS.TO_DOUBLE, 0, 2, 2);
			_set(0x8b, "f2i",			A_CONV, JAVA_BC_OPE_ACTION_KINDS.TO_INT, 0, 1, 1);
			_set(0x8c, "f2l",			A_CONV, JAVA_BC_OPE_ACTION_KINDS.TO_LONG, 0, 1, 2);
			_set(0x8d, "f2d",			A_CONV, JAVA_BC_OPE_ACTION_KINDS.TO_DOUBLE, 0, 1, 2);
			_set(0x8e, "d2i",			A_CONV, JAVA_BC_OPE_ACTION_KINDS.TO_INT, 0, 2, 1);
			_set(0x8f, "d2l",			A_CONV, JAVA_BC_OPE_ACTION_KINDS.TO_LONG, 0, 2, 2);
			_set(0x90, "d2f",			A_CONV, JAVA_BC_OPE_ACTION_KINDS.TO_FLOAT, 0, 2, 1);
			_set(0x91, "i2b",			A_CONV, JAVA_BC_OPE_ACTION_KINDS.TO_BYTE, 0, 1, 1);
			_set(0x92, "i2c",			A_CONV, JAVA_BC_OPE_ACTION_KINDS.TO_CHAR, 0, 1, 1);
			_set(0x93, "i2s",			A_CONV, JAVA_BC_OPE_ACTION_KINDS.TO_SHORT, 0, 1, 1);

			// Compares have kind 0 (no operator) and push a single int; lcmp and the dcmp forms
			// pop two 2-slot values (4).
			_set(0x94, "lcmp",			A_CMP, 0, 0, 4, 1);
			_set(0x95, "fcmpl",			A_CMP, 0, 0, 2, 1);
			_set(0x96, "fcmpg",			A_CMP, 0, 0, 2, 1);
			_set(0x97, "dcmpl",			A_CMP, 0, 0, 4, 1);
			_set(0x98, "dcmpg",			A_CMP, 0, 0, 4, 1);

			// 条件分岐は分岐する時 (ThenLabelKey 側) の条件の演算子を持つ
			int[] cond_kind = { JAVA_BC_OPE_ACTION_KINDS.EQ, JAVA_BC_OPE_ACTION_KINDS.NE, JAVA_BC_OPE_ACTION_KINDS.LT,
								  JAVA_BC_OPE_ACTION_KINDS.GE, JAVA_BC_OPE_ACTION_KINDS.GT, JAVA_BC_OPE_ACTION_KINDS.LE };
			string[] cond = { "eq", "ne", "lt", "ge", "gt", "le" };
			// cond_kind and cond are parallel and follow the JVM opcode order: i = 2 registers
			// iflt at 0x9b and if_icmplt at 0xa1, both with kind LT. Each has a 2-byte branch
			// offset; the if forms pop 1 slot and the if_icmp forms pop 2.
			for(int i = 0; i < cond.Length; i++)
			{
				_set(0x99 + i, "if" + cond[i],		A_IF, cond_kind[i], 2, 1, 0);
				_set(0x9f + i, "if_icmp" + cond[i],	A_IFCMP, cond_kind[i], 2, 2, 0);
			}
			_set(0xa5, "if_acmpeq",		A_IFCMP, JAVA_BC_OPE_ACTION_KINDS.EQ, 2, 2, 0);
			_set(0xa6, "if_acmpne",		A_IFCMP, JAVA_BC_OPE_ACTION_KINDS.NE, 2, 2, 0);
			// goto and jsr take a 2-byte offset; jsr pushes the 1-slot return address, and ret
			// reads a 1-byte local index.
			_set(0xa7, "goto",			JAVA_BC_OPE_ACTION.GOTO, 0, 2, 0, 0);
			_set(0xa8, "jsr",			JAVA_BC_OPE_ACTION.JSR, 0, 2, 0, 1);
			_set(0xa9, "ret",			JAVA_BC_OPE_ACTION.RET, 0, 1, 0, 0);
			// Operand length 5 marks a variable-length instruction whose real length depends on
			// padding and table size, so callers of get_UsedByte must compute it. Both pop the int
			// key.
			_set(0xaa, "tableswitch",	JAVA_BC_OPE_ACTION.SWITCH, 0, 5, 1, 0);
			_set(0xab, "lookupswitch",	JAVA_BC_OPE_ACTION.SWITCH, 0, 5, 1, 0);
			// Returns pop the slots of the returned value; plain return pops nothing.
			_set(0xac, "ireturn",		A_RETURN, 0, 0, 1, 0);
			_set(0xad, "lreturn",		A_RETURN, 0, 0, 2, 0);
			_set(0xae, "freturn",		A_RETURN, 0, 0, 1, 0);
			_set(0xaf, "dreturn",		A_RETURN, 0, 0, 2, 0);
			_set(0xb0, "areturn",		A_RETURN, 0, 0, 1, 0);
			_set(0xb1, "return",		A_RETURN, 0, 0, 0, 0);

			// フィールドと呼び出しのスタック増減は記述子による (ここでは 1 スロットとする)
			_set(0xb2, "getstatic",		A_FIELD, 0, 2, 0, 1);
			_set(0xb3, "putstatic",		A_FIELD, 0, 2, 1, 0);
			_set(0xb4, "getfield",		A_FIELD, 0, 2, 1, 1);
			_set(0xb5, "putfield",		A_FIELD, 0, 2, 2, 0);
			// invokevirtual, invokespecial and invokeinterface record only the object reference as
			// popped, and invokestatic records nothing. invokeinterface and invokedynamic have 4
			// operand bytes: a 2-byte index and two more bytes.
			_set(0xb6, "invokevirtual",	A_METHOD, 0, 2, 1, 0);
			_set(0xb7, "invokespecial",	A_METHOD, 0, 2, 1, 0);
			_set(0xb8, "invokestatic",	A_METHOD, 0, 2, 0, 0);
			_set(0xb9, "invokeinterface", A_METHOD, 0, 4, 1, 0);
			_set(0xba, "invokedynamic",	A_METHOD, JAVA_BC_OPE_ACTION_KINDS.REF_IMemberO, 4, 0, 0);
			// Kind CLASS_INFO marks that the 2-byte operand is a class constant; new pushes the
			// 1-slot reference.
			_set(0xbb, "new",			JAVA_BC_OPE_ACTION.NEW, K_CLASS, 2, 0, 1);
			// newarray has a 1-byte element-type code instead of a class index, so its kind is 0.
			_set(0xbc, "newarray",		JAVA_BC_OPE_ACTION.NEWARRAY, 0, 1, 1, 1);
			_set(0xbd, "anewarray",		JAVA_BC_OPE_ACTION.NEWARRAY, K_CLASS, 2, 1, 1);
			_set(0xbe, "arraylength",	JAVA_BC_OPE_ACTION.LENGTH, 0, 0, 1, 1);
			_set(0xbf, "athrow",		JAVA_BC_OPE_ACTION.THROW, 0, 0, 1, 0);
			_set(0xc0, "checkcast",		JAVA_BC_OPE_ACTION.CHECK_TYPE, K_CLASS, 2, 1, 1);
			_set(0xc1, "instanceof",	JAVA_BC_OPE_ACTION.CHECK_TYPE, K_CLASS, 2, 1, 1);
			_set(0xc2, "monitorenter",	JAVA_BC_OPE_ACTION.MONITOR, 0, 0, 1, 0);
			_set(0xc3, "monitorexit",	JAVA_BC_OPE_ACTION.MONITOR, 0, 0, 1, 0);
			// wide also uses the variable-length mark 5, because its length depends on the opcode
			// it modifies.
			_set(0xc4, "wide",			JAVA_BC_OPE_ACTION.WIDE, 0, 5, 0, 0);
			// multianewarray has 3 operand bytes (class index and dimension count) and is recorded
			// as popping 1 slot.
			_set(0xc5, "multianewarray", JAVA_BC_OPE_ACTION.NEWARRAY, K_CLASS, 3, 1, 1);
			// ifnull and ifnonnull compare one reference against null, so they use EQ and NE and
			// pop 1.
			_set(0xc6, "ifnull",		JAVA_BC_OPE_ACTION.IF_NULL, JAVA_BC_OPE_ACTION_KINDS.EQ, 2, 1, 0);
			_set(0xc7, "ifnonnull",		JAVA_BC_OPE_ACTION.IF_NULL, JAVA_BC_OPE_ACTION_KINDS.NE, 2, 1, 0);
			// The _w forms take a 4-byte offset.
			_set(0xc8, "goto_w",		JAVA_BC_OPE_ACTION.GOTO, 0, 4, 0, 0);
			_set(0xc9, "jsr_w",			JAVA_BC_OPE_ACTION.JSR, 0, 4, 0, 1);
			// Reserved opcodes get 0 operand bytes so they are not left as "unknown".
			_set(0xca, "breakpoint",	JAVA_BC_OPE_ACTION.NOP, 0, 0, 0, 0);
			_set(0xfe, "impdep1",		JAVA_BC_OPE_ACTION.NOP, 0, 0, 0, 0);
			_set(0xff, "impdep2",		JAVA_BC_OPE_ACTION.NOP, 0, 0, 0, 0);
		}

		/// <summary>
		/// Masking with 0xff keeps any int in range: a byte read as signed -74 becomes 0xb6
		/// (invokevirtual). Every getter below uses the same mask.
		/// </summary>
		public static int get_Action(int op)
		{
			return _table[op & 0xff].action_id;
		}

		public static int get_ActionKinds(int op)
		{
			return _table[op & 0xff].action_kind;
		}

		public static string get_Mnemonic(int op)
		{
			return _table[op & 0xff].mnemonic;
		}

		/// <summary>
		/// Returns -1 for undefined opcodes and 5 for tableswitch, lookupswitch and wide, which
		/// callers must handle separately.
		/// </summary>
		public static int get_UsedByte(int op)
		{
			return _table[op & 0xff].used_bytes;
		}

		public static int get_PushSize(int op)
		{
			return _table[op & 0xff].st_push_size;
		}

		public static bool isLoad(int op)
		{
			// An equality test, not a mask: iinc has the separate IINC action, so it is neither a
			// load nor a store here.
			return get_Action(op) == JAVA_BC_OPE_ACTION.LOAD;
		}

		public static bool isStore(int op)
		{
			return get_Action(op) == JAVA_BC_OPE_ACTION.STORE;
		}

		/// <summary>
		/// ローカル変数を読んで書く命令 (iinc)。データフローでは use と def の二項目になる。
		/// </summary>
		public static bool isLoadStore(int op)
		{
			return get_Action(op) == JAVA_BC_OPE_ACTION.IINC;
		}

		/// <summary>
		/// 基本ブロックを終える命令: 分岐、switch、jsr/ret、return、athrow、monitorenter/exit。
		/// </summary>
		public static bool isControl(int op)
		{
			// Tests the action bit against a mask: goto (0x80000) gives true, and invokevirtual
			// (0x2000) gives false because REF_METHOD is not in the mask.
			return (get_Action(op) & (JAVA_BC_OPE_ACTION.IF_CMP | JAVA_BC_OPE_ACTION.IF | JAVA_BC_OPE_ACTION.IF_NULL
				| JAVA_BC_OPE_ACTION.SWITCH | JAVA_BC_OPE_ACTION.GOTO | JAVA_BC_OPE_ACTION.JSR | JAVA_BC_OPE_ACTION.RET
				| JAVA_BC_OPE_ACTION.RETURN | JAVA_BC_OPE_ACTION.THROW | JAVA_BC_OPE_ACTION.MONITOR)) != 0;
		}

		/// <summary>
		/// 実行時に例外を投げ得る命令。
		/// </summary>
		public static bool generateException(int op)
		{
			// idiv, ldiv, irem and lrem are matched by opcode because their NUMERIC action is
			// shared with the float and double forms, which do not throw on a zero divisor.
			switch(op & 0xff)
			{
			case 0x6c: case 0x6d: case 0x70: case 0x71:	// idiv, ldiv, irem, lrem
				return true;
			}
			// The other exception sources are whole action classes: array access, allocation,
			// casts, monitors, field and method references, arraylength, athrow and new.
			return (get_Action(op) & (JAVA_BC_OPE_ACTION.ARRAY_LOAD | JAVA_BC_OPE_ACTION.ARRAY_STORE
				| JAVA_BC_OPE_ACTION.NEWARRAY | JAVA_BC_OPE_ACTION.CHECK_TYPE | JAVA_BC_OPE_ACTION.MONITOR
				| JAVA_BC_OPE_ACTION.REF_FIELD | JAVA_BC_OPE_ACTION.REF_METHOD | JAVA_BC_OPE_ACTION.LENGTH
				| JAVA_BC_OPE_ACTION.THROW | JAVA_BC_OPE_ACTION.NEW)) != 0;
		}
	}
}
