/*
 * Reads Java class-file annotation element values and Code attributes, converting raw
 * constant-pool indexes into symbol-table keys and types as it goes. Each element value class lets
 * its base read the raw indexes, then resolves them through a CJadaConstantPool. Its emit methods
 * later turn them into Java source text through an ISymboltable, logging a NullReferenceException
 * instead of throwing. CJadaCodeAttribute reads a Code attribute in file order: header,
 * instructions (built as CJadaCode through _newCode), exception table, then nested attributes.
 * While reading the nested attributes, it builds a slot-indexed local variable table, fills in the
 * method's arguments and `this`, and finally merges generic signatures into object-typed locals.
 * CTableManager bundles the symbol, label and local variable tables that a code attribute and its
 * clones share.
 */
using System;
using System.IO;
using System.Collections;

using TorvaDor.IO;
using TorvaDor.Control.Flow.Data;
using TorvaDor.Java.IO;
using TorvaDor.Java.Collections;
using TorvaDor.Java.Decompiler.Type;
using TorvaDor.Java.Decompiler.ClassFile.Attribute;
using TorvaDor.Java.DisAssembler;
using TorvaDor.Java.DisAssembler.ClassFile;
using TorvaDor.Java.DisAssembler.ClassFile.Attribute;

namespace TorvaDor.Java.Decompiler.ClassFile.Attribute {
	/// <summary>
	/// Java5が持つ拡張アノテーション要素の解釈をサポートします。
	/// </summary>
	public class CJadaEVConstValue : CJavaEVConstValue, IJadaElementValue {

		/// <summary>
		/// Symbol-table key of the constant at _const_value_index; null until
		/// readBytes(constantpool, br) runs.
		/// </summary>
		public object _const_value_key;
		
		/// <summary>
		/// The base reader must run first because the key lookup below needs the raw index it fills
		/// in. Calling only the base reader leaves the key null, so emit would just log an
		/// exception.
		/// </summary>
		public virtual void readBytes(CJadaConstantPool constantpool, BinaryReader br) {
			base.readBytes(br);
			this._const_value_key = constantpool.getValueKey(this._const_value_index);
		}
		
		public virtual void emit(CJavaWriter jw, ISymboltable r_isymbol_tbl) {
			try {
				// A null key or value raises NullReferenceException before anything is written; it
				// is logged and nothing is written.
				jw.Write(r_isymbol_tbl.getValue(_const_value_key).ToString());
			} catch(NullReferenceException e) {
				CJadaDebugger.WriteLine(e);
			}
		}
		
		/// <summary>
		/// Writes nothing, because names can only be resolved through a symbol table.
		/// </summary>
		public virtual void emit(CJavaWriter jw) {
		}
	}
	
	/// <summary>
	/// Java5が持つ拡張アノテーション要素の解釈をサポートします。
	/// </summary>
	public class CJadaEVEnumConstValue : CJavaEVEnumConstValue, IJadaElementValue {
		
		/// <summary>
		/// Type resolved from the enum's type descriptor index.
		/// </summary>
		public CType _type_name_type;
		/// <summary>
		/// Symbol-table key of the enum constant's simple name.
		/// </summary>
		public object _const_name_key;
		
		public virtual void readBytes(CJadaConstantPool constantpool, BinaryReader br) {
			base.readBytes(br);
			this._type_name_type = constantpool.getValueType(this._type_name_index);
			this._const_name_key = constantpool.getValueKey(this._const_name_index);
		}

		/// <summary>
		/// Writes Type.CONSTANT. The three writes are separate, so a failure looking up the
		/// constant name still leaves the type name and dot in the output.
		/// </summary>
		public virtual void emit(CJavaWriter jw, ISymboltable r_isymbol_tbl) {
			try {
				jw.Write(r_isymbol_tbl.getClassName(_type_name_type.getRealType(), CJavaDecompilerOption.OutClassName));
				jw.Write(".");
				jw.Write(r_isymbol_tbl.getValue(_const_name_key).ToString());
			} catch(NullReferenceException e) {
				CJadaDebugger.WriteLine(e);
			}
		}

		public virtual void emit(CJavaWriter jw) {
		}
	}
	
	/// <summary>
	/// Java5が持つ拡張アノテーション要素の解釈をサポートします。
	/// </summary>
	public class CJadaEVClassInfo : CJavaEVClassInfo, IJadaElementValue {
		
		/// <summary>
		/// Object type from the class descriptor; its Pointer holds the array dimension count.
		/// </summary>
		public CObjectType _class_info_type;

		public virtual void readBytes(CJadaConstantPool constantpool, BinaryReader br) {
			// The raw descriptor index is read first. A descriptor that resolves to a non-object
			// type makes the `as` cast below yield null, and emit then only logs the exception.
			base.readBytes(br);
			// class_info_index は "Ljava/lang/String;" のような記述子なので記述子として解きます
			this._class_info_type = constantpool.getClassTypeL(this._class_info_index) as CObjectType;
		}

		public virtual void emit(CJavaWriter jw, ISymboltable r_isymbol_tbl) {
			try {
				// Builds a class literal: the class name, an array suffix for the Pointer count,
				// then ".class".
				jw.Write(r_isymbol_tbl.getClassName(_class_info_type.getRealType(), CJavaDecompilerOption.OutClassName) + CType.getArrayString(_class_info_type.Pointer) + ".class");
			} catch(NullReferenceException e) {
				CJadaDebugger.WriteLine(e);
			}
		}
		
		public virtual void emit(CJavaWriter jw) {
		}
	}
	
	/// <summary>
	/// Java5が持つ拡張アノテーション要素の解釈をサポートします。
	/// </summary>
	public class CJadaEVAnnotation : CJavaEVAnnotation, IJadaElementValue {
		
		/// <summary>
		/// The base is given a CJadaAnnotation so the casts in readBytes and emit always succeed.
		/// </summary>
		public CJadaEVAnnotation() : base(new CJadaAnnotation()) {
		}

		/// <summary>
		/// There is no base call; the nested annotation's own reader consumes all of this value's
		/// bytes.
		/// </summary>
		public virtual void readBytes(CJadaConstantPool constantpool, BinaryReader br) {
			((CJadaAnnotation)this._annotation).readBytes(constantpool, br);
		}

		public virtual void emit(CJavaWriter jw, ISymboltable r_isymbol_tbl) {
			((CJadaAnnotation)this._annotation).emit(jw, r_isymbol_tbl);
		}
		
		public virtual void emit(CJavaWriter jw) {
		}
	}
	
	/// <summary>
	/// Array element value: a two-byte big-endian count followed by that many tagged element
	/// values.
	/// </summary>
	public class CJadaEVArrayValue : CJavaEVArrayValue, IJadaElementValue {

		public CJadaEVArrayValue() {
		}
		
		public virtual void readBytes(CJadaConstantPool constantpool, BinaryReader br) {
			// This allocation is replaced by the array ReadBytes returns.
			byte[] by = new byte[2];
			CJadaElementValue jelement_value;
			int i, num_values;
				
			by = br.ReadBytes(2);
			// Big-endian count: bytes 0x00, 0x03 give 3, so the range is 0 to 65535.
			num_values = ((by[0] << 8) | by[1]);
			this._num_values = num_values;
			for(i = 0;i < num_values;++ i) {
				// Each element reads its tag first so readBytesElementValue knows which kind of
				// value follows.
				jelement_value = new CJadaElementValue();
				jelement_value.readBytesTag(br);
				jelement_value.readBytesElementValue(constantpool, br);
				this._element_values.Add(jelement_value);
			}
		}
		
		public virtual void emit(CJavaWriter jw, ISymboltable r_isymbol_tbl) {
			// Output looks like {a, b, c}; a count of zero gives {}.
			jw.Write("{");
			int i;
			bool comma = false;
			
			// The separator is written before every element except the first. The loop runs over
			// _num_values and casts each entry to CJadaElementValue, which matches what readBytes
			// adds.
			for(i = 0;i < this._num_values;++ i, comma = true) {
				if(comma == false) {
					comma = true;
				} else {
					jw.Write(", ");
				}
				((CJadaElementValue)this._element_values[i]).emit(jw, r_isymbol_tbl);
			}
			jw.Write("}");
		}
		
		public virtual void emit(CJavaWriter jw) {
		}
	}
}

namespace TorvaDor.Java.Decompiler.ClassFile {
	/// <summary>
	/// テーブルを管理するクラスです
	/// </summary>
	public class CTableManager {

		/// <summary>
		/// Tables shared between a code attribute, its clones and its instructions' analysis.
		/// </summary>
		protected ISymboltable				_symbol_tbl;
		protected CLabeltable				_label_tbl;
		protected CJadaLocalVariableTable	_lvtbl;

		/**
		 * コンストラクタ
		 */
		public CTableManager() {
		}
		
		/**
		 * セット 
		 */
		public void set(CTableManager tbl_set) {
			// Only references are copied, so both managers point at the same table objects
			// afterwards.
			this._label_tbl = tbl_set._label_tbl;
			this._symbol_tbl = tbl_set._symbol_tbl;
			this._lvtbl = tbl_set._lvtbl;
		}
		
		public ISymboltable	Symboltable {
			get {
				return this._symbol_tbl;
			}
			set {
				this._symbol_tbl = value;
			}
		}
		
		/**
		 * Labelテーブルのセッタ
		 */
		public CLabeltable Labeltable {
			set {
				this._label_tbl = value;
			}
			get {
				return this._label_tbl;
			}
		}

		/**
		 * LocalVariableTableのセッタ
		 */
		public CJadaLocalVariableTable LocalVariableTable {
			set {	
				this._lvtbl = value;
			}
			get {
				return this._lvtbl;
			}
		}
	}
}

namespace TorvaDor.Java.Decompiler.ClassFile.Attribute {
	
	/// <summary>
	/// CJadaCode
	/// </summary>
	public class CJadaCode : CJavaCode, IData {
		
		/// <summary>
		/// Data-use markers; new code objects start as ID_Use.
		/// </summary>
		public const short ID_Use		= 0;
		public const short ID_Dummy		= 1;
		public const short ID_Unused	= 2;

		// 命令コード (CGlobalSymbolicAnalysis が作る store/load)
		public const int ISTORE	= CJavaBcOpecode.istore;
		/// <summary>
		/// JVM opcode values for iload and aload are written as literals, while the store opcodes
		/// come from CJavaBcOpecode.
		/// </summary>
		public const int ILOAD	= 0x15;
		public const int ASTORE	= CJavaBcOpecode.astore;
		public const int ALOAD	= 0x19;
		
		/// <summary>
		/// Pool used by getReference, getType and getValueKey. It stays null when built from the
		/// parent or instruction constructors, and those lookups then fail.
		/// </summary>
		protected CJadaConstantPool _constantpool;
		
		protected int			_data_id;
		protected object		_local_info;
		
		public short kind;

		/**
		 * コンストラクタ
		 */
		public CJadaCode(CJavaCode parent) : base(parent) {
			this._data_id = CJadaCode.ID_Use;
			this._local_info = null;
		}
		
		/**
		 * コンストラクタ
		 */
		public CJadaCode(int instruction, int length, int pc, int[] operand)
			: base((ushort)instruction, length, pc, operand) {
			this._constantpool = null;
			this._data_id = CJadaCode.ID_Use;
			this._local_info = null;
		}
		
		/**
		 * コンストラクタ
		 */
		public CJadaCode(CJadaConstantPool constantpool) {
			this._constantpool = constantpool;
			this._data_id = CJadaCode.ID_Use;
			this._local_info = null;
		}
		
		/**
		 * 複製メソッド
		 */
		public override object Clone() {
			// Clone keeps the same pool, copies base state through set, then copies the two extra
			// fields; the local-info object is shared, not copied.
			CJadaCode code = new CJadaCode(this._constantpool);
			code.set(this);
			code._data_id = this._data_id;
			code._local_info = this._local_info;
			return code;
		}
		
		/// <summary>
		/// Returns the first operand, or -1 when the instruction has no operand array or it is
		/// empty.
		/// </summary>
		public virtual int getDataIndex() {
			try {
				return this.operand[0];
			} catch(IndexOutOfRangeException) {
			} catch(NullReferenceException) {
			}
			return -1;
		}

		public virtual void setDataID(int id) {
			this._data_id = id;
		}
		
		public virtual int getDataID() {
			return this._data_id;
		}

		public virtual object getLocalInfo() {
			return this._local_info;
		}
		
		public virtual void setLocalInfo(object local_info) {
			this._local_info = local_info;
		}

		public virtual bool isLoadStore() {
			return CJavaBcOpecode.isLoadStore(this.instruction);
		}

		public virtual bool isLoad() {
			return CJavaBcOpecode.isLoad(this.instruction);
		}
		
		public virtual bool isStore() {
			return CJavaBcOpecode.isStore(this.instruction);
		}
		
		public void emit(CJavaWriter jw) {
			// A writer that is not a CTabbedWriter reaches the tabbed overload as null.
			this.emit(jw as CTabbedWriter);
		}

		public CJadaReference getReference() {
			// Field instructions yield the field reference at operand[0]. Method instructions
			// yield an invoke reference, except the REF_IMemberO kind, which yields null like
			// every other action. An entry of another class also becomes null through `as`.
			switch(CJavaBcOpecode.get_Action(this.instruction)) {
				case JAVA_BC_OPE_ACTION.REF_FIELD:
					return this._constantpool.getReference(this.operand[0]) as CJadaReference; // field?
				case JAVA_BC_OPE_ACTION.REF_METHOD:
					if(CJavaBcOpecode.get_ActionKinds(this.instruction) == JAVA_BC_OPE_ACTION_KINDS.REF_IMemberO)
						return null;
					return (this._constantpool.getReference(this.operand[0]) as CJadaInvokeReference); // method?
				default:
					return null;
			}
		}
		
		public CType getType() {
			CType type;
			
			switch(CJavaBcOpecode.get_Action(this.instruction)) {
				case JAVA_BC_OPE_ACTION.CONSTANT:
					switch(instruction) {
						// Per the existing note, 192 is checkcast, whose operand names a class;
						// other CONSTANT instructions get a basic type derived from their action
						// kind.
						case 192: // checkcast
							return this._constantpool.getClassType(this.operand[0]);
						default:
							return new CBasicType(CJadaConvertActionKindToJadaInfo.get_ConvInfo(CJavaBcOpecode.get_ActionKinds(instruction)));
					}
				case JAVA_BC_OPE_ACTION.LOAD_STORE:
					switch(CJavaBcOpecode.get_ActionKinds(instruction)) {
						case JAVA_BC_OPE_ACTION_KINDS.ANY:
							// Only the ANY kind of load/store yields a type, taken from constant
							// operand[0]; other kinds fall through to the final null.
							return this._constantpool.getValueType(this.operand[0]);
						default:
							break;
					}
					break;
				case JAVA_BC_OPE_ACTION.NEWARRAY:
					object t_name;
					switch(instruction) {
						case CJavaBcOpecode.JAVA_OPCODE_NEWARRAY:
							// newarray's operand is a primitive code. It is turned into a name and
							// registered in the symbol table; that name becomes a basic type when
							// createInstance recognizes it, otherwise an object type, with one
							// dimension.
							t_name = _constantpool.Symboltable.AddClassName(CJavaDescriptor.getPrimitiveString((short)this.operand[0]));
							type = CBasicType.createInstance(t_name);
							if(type == null) {
								type = new CObjectType(t_name);
							}
							type.Pointer = 1;
							break;
						case CJavaBcOpecode.JAVA_OPCODE_ANEWARRAY:
							// anewarray's operand names the element class, so one dimension is
							// added to it.
							type = _constantpool.getClassType(operand[0]);
							type.Pointer = type.Pointer + 1;
							break;
						case CJavaBcOpecode.JAVA_OPCODE_MULTINEWARRAY:
						default:
							// multianewarray's class entry already names the whole array type, so
							// the dimension count is left as read.
							type = _constantpool.getClassType(operand[0]);
							break;
					}
					return type;
				case JAVA_BC_OPE_ACTION.CHECK_TYPE:
					return this._constantpool.getClassType(this.operand[0]);
				case JAVA_BC_OPE_ACTION.REF_METHOD:
					switch(CJavaBcOpecode.get_ActionKinds(instruction)) {
						case JAVA_BC_OPE_ACTION_KINDS.CLASS_INFO:
							return this._constantpool.getClassType(this.operand[0]);
						default:
							break;
					}
					break;
				default:
					return null;
			}
			return null;
		}
		
		/// <summary>
		/// Only load/store instructions of the ANY kind have a constant key; every other
		/// instruction returns null.
		/// </summary>
		public object getValueKey() {
			
			switch(CJavaBcOpecode.get_Action(this.instruction)) {
				case JAVA_BC_OPE_ACTION.LOAD_STORE:
					switch(CJavaBcOpecode.get_ActionKinds(this.instruction)) {
						case JAVA_BC_OPE_ACTION_KINDS.ANY:
							return this._constantpool.getValueKey(this.operand[0]);
						default:
							return null;
					}
				default:
					break;
			}
			return null;
		}
		
		/// <summary>
		/// Writes the instruction through the opcode emitter to a fresh writer and flushes it.
		/// </summary>
		public override void dbgPrint() {
			CJavaWriter jw = new CJavaWriter();
			((IOpecodeEmitter)this).emit(jw);
			jw.Flush();
		}
	}

	public class CJadaLocalVariableTypeTable : CJavaLocalVariableTypeTable {

		public CJadaLocalVariableTypeTable() {
		}

		/**
		 * 複製メソッド
		 */
		public override object Clone() {
			// Clone copies state through set into a new instance.
			CJadaLocalVariableTypeTable table = new CJadaLocalVariableTypeTable();
			table.set(this);
			return table;
		}
	}
	
	public class CJadaCodeAttribute : CJavaCodeAttribute {
		
		protected CTableManager		_table_set;
		protected CJadaMethodInfo	_method;
		
		/// <summary>
		/// The manager is given the base label table reference as it is at construction time. This
		/// constructor is the one that gives the attribute a table manager and method.
		/// </summary>
		public CJadaCodeAttribute(CJadaMethodInfo method_info) {
			CTableManager table_set = new CTableManager();
			
			this._table_set = table_set;
			this._method = method_info;
			table_set.Labeltable = this._label_tbl;
		}
		
		/// <summary>
		/// Leaves _table_set and _method null; Clone fills them through set. Setting ConstantPool
		/// before that throws ArgumentException.
		/// </summary>
		public CJadaCodeAttribute() {
		}
		
		public override CJavaConstantPool ConstantPool {
			set {
				try {
					// A pool that is not a CJadaConstantPool, or a missing manager, raises
					// NullReferenceException, which is rethrown as ArgumentException. The symbol
					// table is assigned before _constantpool, so on failure the pool field is
					// unchanged.
					this._table_set.Symboltable = (value as CJadaConstantPool).Symboltable;
					this._constantpool = value;
				} catch(NullReferenceException) {
					throw new ArgumentException();
				}
			}
		}

		/// <summary>
		/// readBytesCodeInfo reads the instructions into CJadaCode objects, which the analysis
		/// needs.
		/// </summary>
		protected override CJavaCode _newCode() {
			// Factory used by the base instruction reader, so each instruction carries the
			// constant pool for its later type and reference lookups.
			return new CJadaCode(this._constantpool as CJadaConstantPool);
		}
		
		/**
		 * 複製メソッド
		 */
		public override object Clone() {
			CJadaCodeAttribute code_attr = new CJadaCodeAttribute();
			code_attr.set(this);
			return code_attr;
		}
		
		/// <summary>
		/// The copy gets its own CTableManager but shares the underlying tables and the method. If
		/// attr is not a CJadaCodeAttribute, only base state is copied.
		/// </summary>
		public override void set(CJavaAttribute attr) {
			base.set(attr);
			CJadaCodeAttribute code_attr = attr as CJadaCodeAttribute;
			if(code_attr != null) {
				// table
				CTableManager source_table = code_attr._table_set;
				CTableManager table_set = new CTableManager();
				this._table_set = table_set;
				table_set.set(source_table);
				// cjada method.
				this._method = code_attr._method;
			}
		}
		
		/**
		 * バイト列から読み込む
		 */
		public override void readBytes(BinaryReader br) {
			// Order follows the JVM Code attribute layout: name index, length, max_stack,
			// max_locals, code, exception table, attributes.
			base.readNameIndex(br);
			base.readLength(br);
			base.readByteMaxStack(br);
			base.readByteMaxLocal(br);
			this.readBytesCodeInfo(br);
			this.readBytesCodeExcpetions(br);
			this.readBytesAttributes(br);
		}

		/**
		 * 例外テーブルを読み込みます
		 */
		public override ArrayList readBytesCodeExcpetions(BinaryReader br) {
			CJadaCodeException jada_cexception;
			CJadaConstantPool jada_cp = this._constantpool as CJadaConstantPool;
			int exception_length;
			
			// Exception Handlers- The exception_table entries in the code array.
			exception_length = base.readByteCodeExceptionLength(br);
			// The guard is needed because with a zero count the do-while would run once and the
			// unsigned countdown would wrap.
			if(0 < exception_length) {
				uint i = (uint)exception_length;
				do {
					jada_cexception = new CJadaCodeException();
					jada_cexception.readBytes(br);
					int catch_class_index = jada_cexception.catch_index;
					// Per the JVM format, a catch type of 0 means catch-anything, which is keyed
					// as KeyTypeAnyCatch; otherwise the key is the real type of the catch class.
					if(catch_class_index == 0) {
						jada_cexception.handler_key = CSymboltable.KeyTypeAnyCatch;
					} else {
						jada_cexception.handler_key = jada_cp.getClassType(catch_class_index).getRealType();
					}
					this._exceptions.Add(jada_cexception);
				} while(--i > 0);
			}
			return this._exceptions;
		}

		/**
		 * 属性を読み込みます.
		 */
		public override ArrayList readBytesAttributes(BinaryReader br) {
			CJavaAttribute					java_attribute;
			CJavaLineNumberTable			line_number_table;
			CJadaLocalVariableTable			local_variable_table;
			CJadaLocalVariableTypeTable		local_variable_type_table;
			int								attribute_length;
			CJavaClassFileReadException		jex;
				jex = null;

			// `check` is simply true and serves as the comparison value in the tests below.
			bool check = true;
			CJadaConstantPool		   jada_cp = this._constantpool as CJadaConstantPool;
			ISymboltable symboltable = jada_cp.Symboltable;
			
			attribute_length = readByteAttributeLength(br);
			ArrayList attributes = this._attributes;
			object check_key;

			line_number_table = null;
			local_variable_table = null;
			local_variable_type_table = null;
			
			for(int i = 0;i < attribute_length;++ i) {
				try {
					java_attribute = new CJavaAttribute(this._constantpool);
					java_attribute.readNameIndex(br);
					java_attribute.readLength(br);
					// The name key selects the reader; unrecognised attributes keep their raw
					// bytes as plain CJavaAttribute entries.
					check_key = jada_cp.getValueKey(java_attribute.NameIndex);
					// Is attribute_name_index LineNumberTable attribute?
					if(check_key.Equals(CSymboltable.KeyAttrLineNumberTable) == check) {
						line_number_table = this._readLineNumberTable(java_attribute, br);
						if(line_number_table != null) {
							attributes.Add(line_number_table);
						}
					} else if(check_key.Equals(CSymboltable.KeyAttrLocalVariableTable) == check) { // Is attribute_name_index LocalVariableTable attribute?
						// A LocalVariableTable is also published to _lvtbl and the shared manager,
						// then used to build the method's arguments; this needs _method to be set.
						local_variable_table = _readLocalVariableTable(java_attribute, br);
						if(local_variable_table != null) {
							attributes.Add(local_variable_table);
							// table.
							this._lvtbl = local_variable_table;
							this._table_set.LocalVariableTable = local_variable_table;
							// updata
							_makeMethodArguments(this._method.Reference, local_variable_table);
						}
					} else if(check_key.Equals(CSymboltable.KeyAttrLocalVariableTypeTable) == check) { // Is attribute_name_index LocalVariableTypeTable attribute?
						local_variable_type_table = _readLocalVariableTypeTable(java_attribute, br);
						if(local_variable_type_table != null) {
							attributes.Add(local_variable_type_table);
						}
					} else {
						java_attribute.readInfo(br);
						attributes.Add(java_attribute);
					}
				} catch(CJavaClassFileReadException e) {
					jex = e;
					if(jex.Warn == check) {
						Console.Error.WriteLine(jex.Message);
					} else {
						throw jex;
					}
				}
			}
			// Merging happens after the loop, so it works whichever order the two tables appear
			// in; the last table read of each kind is used.
			this._patch(local_variable_table, local_variable_type_table);
			return this._attributes;
		}

		/**
		 * Code 属性の中の未知の属性をコメントで出力します（HeaderInfo のビット 2）。
		 */
		public void emitUnknownAttributes(CJavaWriter jw) {
			// Delegates to the class-level writer over this Code attribute's nested attribute
			// list.
			CJadaClassAttribute.emitUnknownAttributes(this._attributes, jw);
		}

		/**
		 * テーブル類を取得するプロパティ
		 */
		public CTableManager Tables {
			get {
				return this._table_set;
			}
		}

		private CJavaLineNumberTable _readLineNumberTable(CJavaAttribute attr, BinaryReader br) {
			// When the option turns line numbers off, the body is skipped and null is returned, so
			// nothing is added.
			if(CJavaDecompilerOption.usingAttributeOf(CJavaDecompilerOption.USING_LineNumberTable) == CJavaDecompilerOption.UNUSE) {
				attr.readInfo(br);
				return null;
			}
			CJavaLineNumberTable tbl = new CJavaLineNumberTable();
			
			tbl.set(attr);
			tbl.readLineNumberTableLength(br);
			tbl.readLineNumberTable(br);
			return tbl;
		}

		/**
		 * LocalVariableTableを読み込みます。
		 */
		private CJadaLocalVariableTable _readLocalVariableTable(CJavaAttribute attr, BinaryReader br) {
			// Same skipping as for line numbers when the option turns this table off.
			if(CJavaDecompilerOption.usingAttributeOf(CJavaDecompilerOption.USING_LocalVariableTable) == CJavaDecompilerOption.UNUSE) {
				attr.readInfo(br);
				return null;
			}
			
			bool check = true;
			// Duplicate warnings are only logged when the BEHAVIOR_NotWarn setting reads 0.
			bool warn_ok = ((CJavaDecompilerOption.behaviorOf(CJavaDecompilerOption.BEHAVIOR_NotWarn) == 0) ? check : false);
			CJadaConstantPool jada_cp = this._constantpool as CJadaConstantPool;
			ISymboltable symboltable = jada_cp.Symboltable;
			
			CJadaLocalVariableTable local_variable_table = new CJadaLocalVariableTable();
			local_variable_table.set(attr);
			ArrayList tbl = new ArrayList();
			CJadaLocalVariableInfo local_info;
			CType info_type;
			object info_name;
			int local_variable_length = local_variable_table.readLocalVairableTableLength(br);
			
			if(0 < local_variable_length) {
				uint i = (uint)local_variable_length;
				do {
					// Each entry is read, its name key and descriptor type are resolved, and it is
					// marked as a local.
					local_info = new CJadaLocalVariableInfo(symboltable, local_variable_table);
					local_info.readBytes(br);
					// read a util to make an variable sentence.
					info_name = jada_cp.getUtf8Key(local_info.name_index);
					local_info.setName(info_name);
					info_type = jada_cp.getClassTypeL(local_info.descriptor_index);
					local_info.setType(info_type);
					local_info.addKind(CJadaLocalVariableInfo.ID_local);
					
					// resize
					int index = local_info.tbl_index;
					// The list is indexed by slot and padded with nulls. For example, a first
					// entry at slot 3 grows an empty list to four items, with slots 0 to 2 null.
					while(tbl.Count <= index) {
						tbl.Add(null);
					}
					// add
					if(tbl[index] == null) {
						tbl[index] = local_info;
					} else if(local_info.equal(tbl[index]) == check) {
						if(warn_ok) { // warn off?
							CJavaStringWriter sw = new CJavaStringWriter();
							local_info.emit(sw);
							CJavaClassFileReadException jex = new CJavaClassFileReadException(3001, Console.Out.NewLine + sw.toString());
							jex.Warn = true;
							CJadaDebugger.WriteLine(jex.Message);
						}
					} else {
						tbl.Add(local_info);
					}

					// Add to set info type of double or long
					if(info_type.getSize() == 2) {
						// resize
						int t_index = index + 1;
						while(tbl.Count <= t_index) {
							tbl.Add(null);
						}
						// sign
						tbl[index + 1] = local_info;
					}
				} while(--i > 0);
			}

			local_variable_table.LocalVariableTable = tbl;
			
			return local_variable_table;
		}

		private CJadaLocalVariableTypeTable _readLocalVariableTypeTable(CJavaAttribute attr, BinaryReader br) {
			if(CJavaDecompilerOption.usingAttributeOf(CJavaDecompilerOption.USING_LocalVariableTypeTable) == CJavaDecompilerOption.UNUSE) {
				attr.readInfo(br);
				return null;
			}
			CJadaConstantPool			jada_cp = this._constantpool as CJadaConstantPool;
			ISymboltable	symboltable = jada_cp.Symboltable;
			CJadaLocalVariableType			local_variable_type;
			CJadaLocalVariableTypeTable		local_variable_type_table;
			int								local_variable_type_table_length;
			uint							i;
			
			local_variable_type_table = new CJadaLocalVariableTypeTable();
			local_variable_type_table.set(attr);
			
			local_variable_type_table.readBytesLocalVariableTypeTableLength(br);
			// One parser is reused; init resets it for each entry's signature string.
			CJadaDescriptor desc = new CJadaDescriptor("");
			local_variable_type_table_length = local_variable_type_table._local_variable_type_table_length;
			if(0 < local_variable_type_table_length) {
				i = (uint)local_variable_type_table_length;
				do {
					local_variable_type = new CJadaLocalVariableType();
					local_variable_type.readBytes(br);
					string str = jada_cp.toUtf8(local_variable_type._signature_index);
					desc.init(str);
					// The generic signature string is resolved against the symbol table and kept
					// alongside the entry's name key.
					CIJadaTypeSignature type_sig = desc.resolveTypeSignature(symboltable);
					local_variable_type._name_key      = jada_cp.getValueKey(local_variable_type._name_index);
					local_variable_type._type_signature = type_sig;
					local_variable_type_table._local_variable_type_table.Add(local_variable_type);
				} while(--i > 0);
			}
			return local_variable_type_table;
		}
		
		/**
		 * LocalVariableとLocalVariableTypeを統合する
		 * <br>主にgeneric時にタイプを書き換えます
		 */
		private void _patch(CJadaLocalVariableTable lv_t, CJadaLocalVariableTypeTable lvt_t) {
			bool check = true;
			if((lv_t != null) && (lvt_t != null)) {
				CJadaLocalVariableType local_variable_type;
				CJadaLocalVariableInfo		   local_variable_info;
				int i;
				
				// For each type-table entry, every local is scanned for the same slot and an
				// object type. The enumerator is reset after each full pass.
				IEnumerator tbl = lv_t.LocalVariableTable.GetEnumerator();
				for(i = 0;i < lvt_t._local_variable_type_table_length;++ i) {
					local_variable_type = (CJadaLocalVariableType)lvt_t._local_variable_type_table[i];
					try {
						int index = local_variable_type._index;

						while(tbl.MoveNext()) {
							local_variable_info = tbl.Current as CJadaLocalVariableInfo;
							// Null padding slots are skipped. An exception while handling an entry
							// skips the rest of that entry.
							if(tbl.Current == null) {
							} else if((local_variable_info.tbl_index == index) && (local_variable_info.getType().isKindOf((short)CType.Kinds.eObject) == check)) {
								// The signature replaces the type only when it names the same
								// class as the erased type already recorded, or, for a type variable,
								// when it belongs to the variable that starts at the same pc.
								CIJadaTypeSignature signature = local_variable_type._type_signature as CIJadaTypeSignature;
								if(signature.isIdentifierOf(local_variable_info.getType()) == check || (!signature.hasType() && local_variable_info.start_pc == local_variable_type._start_pc)) {
									(local_variable_info.getType() as CObjectType).setSignature(local_variable_type._type_signature);
								}
							}
						}
						tbl.Reset();
					} catch(NullReferenceException) {
					} catch(IndexOutOfRangeException) {
					}
				}
			}
			return;
		}
		
		private void _makeMethodArguments(CJadaInvokeReference method_ref, CJadaLocalVariableTable lvtbl) {
			bool check = true;
			if((lvtbl != null) && (method_ref != null)) {
				ArrayList lv_tbl = lvtbl.LocalVariableTable;

				int this_flag = 0;
				// Instance methods hold `this` in slot 0, so their arguments start at slot 1.
				if((this._method.access_flag.AccessFlags & (int)CJavaModifier.ACC.eSTATIC) == 0) {
					this_flag = 1;
				}
				ArrayList descriptor = method_ref.Arguments;
				ArrayList arguments  = new ArrayList();
				int max_counter;
				int i;
				
				{
					// Computes the first slot after the arguments. For an instance method taking
					// (int, long, String): 1 + 1 + 2 + 1 = 5, with arguments in slots 1, 2 and 4.
					max_counter = this_flag;
					i = 0;
					if(0 < descriptor.Count) {
						do {
							max_counter = ((CType)descriptor[i]).getSize() + max_counter;
						} while(++i < descriptor.Count);
					}
				}
				
				// mark of locals.
				{
					int index, arg_index;
					i = 0;
					if(0 < lvtbl.LocalVariableTableLength) {
						do {
							// For each local in the argument slot range, the argument sizes are
							// summed to find which argument starts at its slot. In the example
							// above, slot 4 gives counters 1, 2, 4, so argument index 2.
							CJadaLocalVariableInfo local = lv_tbl[i] as CJadaLocalVariableInfo;
							if(local != null)
							if((index = local.tbl_index) < max_counter) {
								if(this_flag <= index) {
									arg_index = 0;
									int counter = this_flag;
									if(0 < descriptor.Count)
									do {
										CType arg = (CType)descriptor[arg_index];
										if(counter == index) {
											// もらった。
											break;
										}
										counter = arg.getSize() + counter;
									} while(++arg_index < descriptor.Count);
									
									if(arguments.Count <= arg_index) {
										do {
											arguments.Add(null);
										} while(arguments.Count <= arg_index);
									}
									local.addKind(CJadaLocalVariableInfo.ID_arguments);
									arguments[arg_index] = local;
								}
							}
						} while(++i < lvtbl.LocalVariableTableLength);
					}
				}
				
				bool lv_warn_ok = ((CJavaDecompilerOption.behaviorOf(CJavaDecompilerOption.BEHAVIOR_NotWarn) == 0) ? check : false);
				// src自動生成
				{
					// Any argument with no local of its own is synthesized. It gets a cloned type,
					// its slot, and a range covering the whole code, and the table is padded with
					// ID_Null entries up to that slot. Warning 3003 is logged with the argument
					// index.
					int index = this_flag;
					for(i = 0;i < descriptor.Count;++ i) {
						CType type = (CType)descriptor[i];
						if(arguments.Count <= i) {
							do {
								arguments.Add(null);
							} while(arguments.Count <= i);
						}
						if(arguments[i] == null) {
							if(lv_warn_ok) { // warn off?
								CJavaClassFileReadException jex = new CJavaClassFileReadException(3003, "index=" + System.Convert.ToString(i));
								jex.Warn = true;
								CJadaDebugger.WriteLine(jex.Message);
							}
							CJadaLocalVariableInfo local = new CJadaLocalVariableInfo(this._table_set.Symboltable, lvtbl);
							local.setType((CType)type.Clone());
							local.setIndex(index);
							local.start_pc = 0;
							local.length = 0xffff;
							arguments[i] = local;
							if(lvtbl.LocalVariableTableLength <= index) {
								do {
									CJadaLocalVariableInfo null_info = new CJadaLocalVariableInfo(this._table_set.Symboltable, CJadaLocalVariableInfo.ID_Null, new CNullType(), 0x0000, lvtbl);
									lvtbl.add(null_info);
								} while(lvtbl.LocalVariableTableLength <= index);
							}
							local.addKind(CJadaLocalVariableInfo.ID_arguments);
							lvtbl.set_LocalVariableInfo(index, local);

							// double
							if(type.getSize() == 2) {
								// lv table is not contain
								if(lvtbl.LocalVariableTableLength <= index + 1) {
									lvtbl.add(local);
								} else {
									lvtbl.set_LocalVariableInfo(index + 1, local);
								}
							}
						}
						// Slot positions advance by each type's size, mirroring the first pass.
						index = type.getSize() + index;
					}
				}

				// An instance method with an empty list gets a synthesized `this` of the class
				// type. Otherwise, a slot-0 name other than `this` is logged as warning 3002.
				if(this_flag != 0) { // not static
					CJadaLocalVariableInfo local;
					if(lv_tbl.Count == 0) {
						if(lv_warn_ok) { // warn off?
							CJavaClassFileReadException jex = new CJavaClassFileReadException(3003, " index=0");
							jex.Warn = true;
							CJadaDebugger.WriteLine(jex.Message);
						}
						
						CType this_type = (CType)(this._constantpool as CJadaConstantPool).ThisClassType.Clone();
						local = new CJadaLocalVariableInfo(this._table_set.Symboltable, lvtbl);
						lv_tbl.Add(local);
						local.setType(this_type);
						local.setIndex(0);
						local.setName(CSymboltable.KeyNameThis);
						local.start_pc = 0;
						local.length = 0xffff;
						if(lvtbl.LocalVariableTableLength <= max_counter) {
							do {
								CJadaLocalVariableInfo null_info = new CJadaLocalVariableInfo(this._table_set.Symboltable, (short)CJadaLocalVariableInfo.ID_Null, new CNullType(), 0x0000, lvtbl);
								lvtbl.add(null_info);
							} while(lvtbl.LocalVariableTableLength <= max_counter);
						}
						lvtbl.set_LocalVariableInfo(max_counter, local);
					} else {
						local = lv_tbl[0] as CJadaLocalVariableInfo;
						// this name clash?
						if(!local.getName().Equals(CSymboltable.KeyNameThis)) {
							if(lv_warn_ok) { // warn off?
								CJavaClassFileReadException jex = new CJavaClassFileReadException(3002, " index=0" + " name=" + local.toStringOfName());
								jex.Warn = true;
								CJadaDebugger.WriteLine(jex.Message);
							}
						}						
					}
					// The `this` local, found or created, is marked ID_other.
					local.addKind(CJadaLocalVariableInfo.ID_other);
				}
				
				// set arguments
				this._method.Arguments = arguments;
			}
		}
	}
}
