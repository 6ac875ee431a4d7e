/*
 * Holds one decoded JVM instruction (its opcode, byte length, program counter and operands, plus
 * the switch tables used by tableswitch and lookupswitch) and prints it as a line of disassembly.
 * CJavaBcOpecode maps the opcode to an action bit, an operand kind, a used-byte count and a
 * mnemonic, and the action selects how the operands are formatted. The two-argument emit resolves
 * constant-pool indexes into names and literals, while the tabbed emit prints the raw indexes with
 * a '#' prefix. Branch and switch targets are printed as absolute positions by adding the
 * instruction's pc to the stored relative offsets. CJavaLocalVariableType reads and prints one
 * five-field local variable type entry.
 */
using System;
using System.IO;
using TorvaDor.IO;
using TorvaDor.Java.IO;

namespace TorvaDor.Java.DisAssembler.ClassFile.Attribute
{
	/// <summary>
	/// CJavaCode の概要の説明です。
	/// </summary>
	// byte code in a code attribute  
	// usually fixed length, but not sure
	public class CJavaCode : ICloneable , IComparable , TorvaDor.IO.IOpecodeEmitter
	{
		/// <summary>
		/// Byte position of the instruction in the method's code; CompareTo orders instructions by
		/// it and every printed branch or switch target is computed from it.
		/// </summary>
		protected int _pc;
		public ushort instruction;
		public int length;
		/// <summary>
		/// Decoded operand values, one element per logical operand rather than per byte; null for
		/// instructions built without operands.
		/// </summary>
		public int[] operand;
		//switch lookupswitch tableswitch
		public object label_key;
		/// <summary>
		/// Case and default offsets for tableswitch and lookupswitch; both emitters dereference it
		/// for those opcodes, so it must be set before they are printed.
		/// </summary>
		public CSwitchInfo switch_info;


		/// <summary>
		/// The operand array is stored as given, not copied, so the caller and this instruction
		/// share it.
		/// </summary>
		public CJavaCode(ushort instruction,int length,int pc,int[] operand)
		{
			this._pc=pc;
			this.instruction=instruction;
			this.length=length;
			this.operand=operand;
		}
		/// <summary>
		/// Unlike set, this constructor shares switch_info with org instead of cloning it.
		/// </summary>
		public CJavaCode(CJavaCode org)
		{
			// A null org makes the first field read throw NullReferenceException, which is
			// rethrown as ArgumentNullException.
			try{
				int i;
				int pc=org._pc;
				this._pc=pc;
				this.instruction=org.instruction;
				this.label_key=org.label_key;
				int length=org.length;
				this.length=length;
				if(org.operand!=null){
					// The operand array is sized by its own elements, which differ from the byte
					// length (e.g. a 2-byte index is one element).
					this.operand=new int[org.operand.Length];
					i=0;
					while(i<org.operand.Length){
						this.operand[i]=org.operand[i];
						i++;
					}
				}
				switch_info=org.switch_info;
			}catch(System.NullReferenceException){
				throw(new ArgumentNullException());
			}
		}
		public CJavaCode(ushort inst,int len,int pc)
		{
			this._pc=pc;
			instruction=inst;
			length=len;
			operand=null;
		}
		public CJavaCode()
		{
			this._pc=0;
			instruction=0;
			length=0;
			operand=null;
		}
		/// <summary>
		/// Fills an empty instance through set, so the operand array and switch info are duplicated
		/// rather than shared, unlike the copy constructor.
		/// </summary>
		public virtual Object Clone() {
			CJavaCode newobj=new CJavaCode();
			newobj.set(this);
			return(newobj);
		}
		/// <summary>
		/// Returns -1 when the other instruction's pc is larger, so sorting puts lower pcs first;
		/// for this at pc 4 and obj at pc 9 the result is -1. obj must be a CJavaCode or the cast
		/// throws.
		/// </summary>
		public virtual int CompareTo(object obj)
		{
			int newpc=((CJavaCode)obj)._pc;
			int itspc=this._pc;
			return ((newpc>itspc)?(-1):((newpc==itspc)?(0):(+1)));
		}
		/// <summary>
		/// Writes pc, padded mnemonic and operands resolved through constantpool; nothing ends the
		/// line after the last item, so the caller writes the newline.
		/// </summary>
		public virtual void emit(CJasminWriter jw,CJavaConstantPool constantpool)
		{
			int i,len;
			string tabstr=jw.getTab();
			// The opcode is looked up four times: action picks the branch below, kind narrows a
			// few actions, and uselen tells whether operand[0] holds anything to print.
			int action=CJavaBcOpecode.get_Action(this.instruction);
			int kind=CJavaBcOpecode.get_ActionKinds(this.instruction);
			int uselen=CJavaBcOpecode.get_UsedByte(this.instruction);
			string opstr=CJavaBcOpecode.get_Mnemonic(this.instruction);
			int pc=this._pc;
			// The pc is right-aligned in five columns and the mnemonic padded to 16, so operands
			// line up across instructions; pc 7 prints as '    7: ' before the mnemonic.
			jw.Write("{0}{1,5}: {2} ",jw.TopString,pc,opstr.PadRight(16));
			switch(action)
			{
				case 0x1:
					// Kind 7 operands are constant-pool indexes and are shown through toLdc, a
					// string in quotes. Other kinds print the raw number only when the opcode uses
					// operand bytes.
					if(kind == 7){
						if(constantpool.get_Tag(operand[0])==(int)TorvaDor.Java.DisAssembler.ClassFile.Constant.CJavaConstant.Tags.eString){
							jw.Write("{0}",CJavaElementValue.quote(constantpool.toLdc(operand[0])));
						}else{
							jw.Write("{0}",constantpool.toLdc(operand[0]));
						}
					}else if(uselen>0){
						jw.Write("{0}",(System.Convert.ToString(operand[0]).PadRight(4)));
					}
					break;
				case 0x4:
				case 0x10:
					if(uselen>0){
						jw.Write("{0}",(System.Convert.ToString(operand[0]).PadRight(4)));
					}
					break;
				case 0x40:
					// iinc: local index and the signed byte added to it
					jw.Write("{0} {1}",operand[0],(System.Convert.ToString((sbyte)operand[1]).PadRight(4)));
					break;
				case 0x80:
					if(instruction==0xc5){
						//multianewarray
						jw.Write("{0} {1}",constantpool.toUtf8(operand[0]),(System.Convert.ToString(operand[1]).PadRight(4)));
					}else if(instruction==0xbc){
						//newarray: the operand is the element type code (T_INT = 10 ...)
						jw.Write("{0}",CJavaDescriptor.getPrimitiveString((short)operand[0]));
					}else{
						jw.Write("{0}",constantpool.toUtf8(operand[0]));
					}
					break;
				case 0x200:
					//checkcast, instanceof
					jw.Write("{0}",constantpool.toUtf8(operand[0]));
					break;
				case 0x1000:
					// field reference: class/name descriptor
					jw.Write("{0}",constantpool.toReference(operand[0]));
					break;
				case 0x2000:
					if(kind==52){
						jw.Write("{0}",constantpool.toUtf8(operand[0]));
					}else if(instruction==0xb9){
						//invokeinterface: the method and the argument count
						jw.Write("{0} {1}",constantpool.toReference(operand[0]),operand[1]);
					}else{
						jw.Write("{0}",constantpool.toReference(operand[0]));
					}
					break;
				case 0x8000:
				case 0x10000:
				case 0x20000:
				case 0x80000:
				case 0x100000:
					// Branch operands are relative, so the printed target is pc plus offset: an
					// instruction at pc 10 with offset 25 prints 35.
					i=this._pc;
					jw.Write("{0}",System.Convert.ToString(operand[0]+i).PadRight(4)); //{L35+}
					break;
				case 0x40000:
					switch(instruction)
					{
						case 0xaa: //tableswitch
							{
								// The table starts on a fresh line, with the default target first
								// and then one line per case, with its key padded to 10 and its
								// absolute target.
								jw.WriteLine("");
								jw.Write(tabstr);
								CSwitchDefaultInfo defaultinfo=this.switch_info.default_info;
								int offset=defaultinfo.pc_offset;
								int itspc=this._pc;
								// The default target is pc plus the default offset: pc 20 with
								// offset 12 prints 32.
								jw.WriteLine("{0}\t\t{1}:{2,5}",jw.TopString
									,CJavaSymbol.IDS_Default.PadRight(10)
									,itspc+offset); // default
								len=this.switch_info.length;
								// With no cases this break leaves only the inner switch, so just
								// the default line is written.
								if(len <= 0){ break; }
								i=0;
								// All cases but the last end with a newline; the last is written
								// afterwards without one, using the i left by the loop (0 when
								// there is a single case, 2 when there are three).
								if(0 < len-1){
									do{
										jw.Write(tabstr);
										pc=this._pc;
										jw.WriteLine("{0}\t\t{1}:{2,5}",jw.TopString
											,System.Convert.ToString(this.switch_info.get_CaseKey(i)).PadRight(10)
											,this.switch_info[i]+pc
											);
										i++;
									}while(i < this.switch_info.length-1);
								}
								//no nl tail
								jw.Write(tabstr);
								pc=this._pc;
								jw.Write("{0}\t\t{1}:{2,5}",jw.TopString
									,System.Convert.ToString(this.switch_info.get_CaseKey(i)).PadRight(10)
									,this.switch_info[i]+pc
									);
							}
							break;
						case 0xab: //lookupswitch
							{
								// lookupswitch prints its pair count on the opcode line, then the
								// same default and case layout as tableswitch.
								jw.WriteLine("{0}",switch_info.length);
								jw.Write(tabstr);
								CSwitchDefaultInfo defaultinfo=this.switch_info.default_info;
								int offset=defaultinfo.pc_offset;
								int itspc=this._pc;
								jw.WriteLine("{0}\t\t{1}:{2,5}",jw.TopString
									,CJavaSymbol.IDS_Default.PadRight(10)
									,itspc+offset); // default
								len=this.switch_info.length;
								if(len <= 0){ break; }
								i=0;
								if(0 < len-1){
									do{
										jw.Write(tabstr);
										int pc2=this._pc;
										jw.WriteLine("{0}\t\t{1}:{2,5}",jw.TopString
											,System.Convert.ToString(this.switch_info.get_CaseKey(i)).PadRight(10)
											,this.switch_info[i]+pc2
											);
										i++;
									}while(i < this.switch_info.length-1);
								}
								//no nl tail
								jw.Write(tabstr);
								int pc3=this._pc;
								jw.Write("{0}\t\t{1}:{2,5}",jw.TopString
									,System.Convert.ToString(this.switch_info.get_CaseKey(i)).PadRight(10)
									,this.switch_info[i]+pc3
									);
							}
							break;
					}
					break;
				case 0x200000:
					jw.Write("{0}",System.Convert.ToString(operand[0]).PadRight(4));
					break;
				case 0x1000000:
					jw.Write("{0}",constantpool.toUtf8(operand[0]));
					break;
				case 0x4000000:
					// wide: the widened instruction, its local index and, for iinc, the signed
					// 16-bit constant
					jw.Write("{0} {1}",CJavaBcOpecode.get_Mnemonic(operand[0]),operand[1]);
					if(operand.Length>2){
						jw.Write(" {0}",(short)operand[2]);
					}
					break;
				default:
					break;
			}
		}
		/// <summary>
		/// Without a constant pool the call goes to the tabbed overload, so raw '#index' values are
		/// printed instead of resolved names.
		/// </summary>
		public virtual void emit(CJasminWriter jw)
		{
			emit((TorvaDor.IO.CTabbedWriter)jw);
		}
		/// <summary>
		/// Writes the current indentation first, then the same pc and mnemonic layout as the other
		/// emit, leaving constant-pool operands as raw indexes.
		/// </summary>
		public virtual void emit(TorvaDor.IO.CTabbedWriter tw)
		{
			int i,pc_ofst,len;
			tw.WriteTab();

			int action=CJavaBcOpecode.get_Action(this.instruction);
			int kind=CJavaBcOpecode.get_ActionKinds(this.instruction);
			int uselen=CJavaBcOpecode.get_UsedByte(this.instruction);
			string opstr=CJavaBcOpecode.get_Mnemonic(this.instruction);
			int pc=this._pc;
			tw.Write("{0}{1,5}: {2} ",tw.TopString,pc,opstr.PadRight(16));
			switch(action)
			{
				case 0x2:
				case 0x8:
				case 0x20:
				case 0x100:
				case 0x400:
				case 0x4000:
				case 0x400000:
				case 0x800000:
				case 0x2000000:
					// These actions print no operand; the empty Write leaves only the opcode text.
					tw.Write("");
					break;
				case 0x1:
					if(kind == 7){
						tw.Write("#{0}",(System.Convert.ToString(operand[0]).PadRight(4)));
					}else if(uselen>0){
						tw.Write("{0}",(System.Convert.ToString(operand[0]).PadRight(4)));
					}
					break;
				case 0x4:
				case 0x10:
					if(uselen>0){
						tw.Write("{0}",System.Convert.ToString(operand[0]).PadRight(4));
					}
					break;
				case 0x40:
					// The iinc increment is printed as stored, without the signed-byte conversion
					// the other emit applies.
					tw.Write("{0} {1}",System.Convert.ToString(operand[0]).PadRight(4)
						,System.Convert.ToString(operand[1]).PadRight(4)
						);
					break;
				case 0x80:
					if(instruction==0xc5){
						//multianewarray
						tw.Write("#{0} {1}",System.Convert.ToString(operand[0]).PadRight(4),System.Convert.ToString(operand[1]).PadRight(4));
					}else{
						tw.Write("#{0}",System.Convert.ToString(operand[0]).PadRight(4));
					}
					break;
				case 0x200:
					if(instruction==0xc0){
						//checkcast   2b
						tw.Write("#{0}",System.Convert.ToString(operand[0]).PadRight(4));
					}else{
						tw.Write("");
					}
					break;
				case 0x1000:
				case 0x1000000:
					tw.Write("#{0}",System.Convert.ToString(operand[0]).PadRight(4));
					break;
				case 0x2000:
					if(kind==52){
						tw.Write("#{0}",System.Convert.ToString(operand[0]).PadRight(4));
					}else if(instruction==0xb9){
						//invokeinterface
						for(i=0;i<3;i++){
							tw.Write("#{0} ",System.Convert.ToString(operand[i]).PadRight(4));
						}
					}else{
						tw.Write("#{0}",System.Convert.ToString(operand[0]).PadRight(4));
					}
					break;
				case 0x8000:
				case 0x10000:
				case 0x20000:
				case 0x80000:
				case 0x100000:
					pc_ofst=this._pc;
					tw.Write("{0}",System.Convert.ToString(operand[0]+pc_ofst).PadRight(4)); //{L35+}
					break;
				case 0x40000:
					switch(instruction)
					{
						case 0xaa: //tableswitch
							{
								CSwitchInfo sw=switch_info;
								// The header shows the keys of the first and last entries by
								// position in case_info, so at least one case must exist.
								tw.WriteLine("{0} {1}",switch_info.get_CaseKey(0),sw.get_CaseKey(sw.length-1));
								tw.WriteTab();
								CSwitchDefaultInfo defaultinfo=switch_info.default_info;
								int offset=defaultinfo.pc_offset;
								int itspc=this._pc;
								tw.WriteLine("{0}\t\t{1}:{2,5}",tw.TopString
									,CJavaSymbol.IDS_Default.PadRight(10)
									,itspc+offset); // default
								len=this.switch_info.length;
								if(len<=0){ break; }
								i=0;
								if(0 < len-1){
									do{
										tw.WriteTab();
										pc_ofst=this._pc;
										tw.WriteLine("{0}\t\t{1}:{2,5}",tw.TopString
											,System.Convert.ToString(this.switch_info.get_CaseKey(i)).PadRight(10)
											,this.switch_info[i]+pc_ofst
											);
										i++;
									}while(i<this.switch_info.length-1);
								}
								//no nl tail
								tw.WriteTab();
								pc_ofst=this._pc;
								tw.Write("{0}\t\t{1}:{2,5}",tw.TopString
										,System.Convert.ToString(this.switch_info.get_CaseKey(i)).PadRight(10)
										,this.switch_info[i]+pc_ofst
								);
							}
							break;
						case 0xab: //lookupswitch
							{
								tw.WriteLine("{0}",this.switch_info.length);
								tw.WriteTab();
								CSwitchDefaultInfo defaultinfo=switch_info.default_info;
								int offset=defaultinfo.pc_offset;
								int itspc=this._pc;
								tw.WriteLine("{0}\t\t{1}:{2,5}",tw.TopString
									,CJavaSymbol.IDS_Default.PadRight(10)
									,itspc+offset); // default
								len=this.switch_info.length;
								if(len <= 0){ break; }
								i=0;
								if(0 < len-1){
									do{
										tw.WriteTab();
										pc_ofst=this._pc;
										tw.WriteLine("{0}\t\t{1}:{2,5}",tw.TopString
											,System.Convert.ToString(switch_info.get_CaseKey(i)).PadRight(10)
											,switch_info[i]+pc_ofst
											);
										i++;
									}while(i < this.switch_info.length-1);
								}
								//no nl tail
								tw.WriteTab();
								pc_ofst=this._pc;
								tw.Write("{0}\t\t{1}:{2,5}",tw.TopString
									,System.Convert.ToString(this.switch_info.get_CaseKey(i)).PadRight(10)
									,this.switch_info[i]+pc_ofst
									);
							}
							break;
						default:
							break;
					}
					break;
				case 0x200000:
					tw.Write("{0}",System.Convert.ToString(operand[0]).PadRight(4));
					break;
				default:
					break;
			}
		}

		/// <summary>
		/// Duplicates operand and clones switch_info; when code has no operand array or no switch
		/// info, this object's existing value for that field is kept.
		/// </summary>
		public virtual void set(CJavaCode code)
		{
			this._pc=code._pc;
			this.instruction=code.instruction;
			this.length=code.length;
			this.label_key=code.label_key;
			if(code.operand!=null){
				this.operand=new int[code.operand.Length];
				int i=0;
				if(0<code.operand.Length){
					do{
						this.operand[i]=code.operand[i];
						i++;
					}while(i<code.operand.Length);
				}
			}
			CSwitchInfo s=code.switch_info;
			if(s!=null){
				switch_info=(CSwitchInfo)s.Clone();
			}
		}
		public int PC
		{
			get{ return (_pc); }
			set{ _pc=value; }
		}
		/// <summary>
		/// Goes through the one-argument emit, so operands appear as raw indexes, then ends the
		/// line and flushes.
		/// </summary>
		public virtual void dbgPrint()
		{
			CJasminWriter jw=new CJasminWriter();
			emit(jw);
			jw.WriteLine("");
			jw.Flush();
		}
	}

	//LOCALVARIABLE
	public class CJavaLocalVariableType
	{
		/// <summary>
		/// Fields of one local variable type entry, each a big-endian unsigned 16-bit value filled
		/// by readBytes.
		/// </summary>
		public int _start_pc,_length,_name_index,_signature_index,_index;
		public CJavaLocalVariableType()
		{
		}
		/// <summary>
		/// Each reader consumes two bytes, so the order of these calls decides which field gets
		/// which bytes.
		/// </summary>
		public void readBytes(BinaryReader br)
		{
			readBytesStartPc(br);
			readBytesLength(br);
			readBytesNameIndex(br);
			readBytesSignature(br);
			readBytesIndex(br);
		}
		public int readBytesStartPc(BinaryReader br)
		{
			int ans;
			try{
				// ReadBytes returns fewer bytes at the end of the stream; indexing a missing byte
				// throws IndexOutOfRangeException, which becomes error 2058. Bytes 0x01 0x2C give
				// 300.
				byte[] localtype=br.ReadBytes(2);
				ans=(localtype[0]<<8)|localtype[1];
				this._start_pc=ans;
			}catch(System.IndexOutOfRangeException){
				throw(new CJavaClassFileReadException(2058));
			}
			return (ans);
		}
		public int readBytesLength(BinaryReader br)
		{
			int ans;
			try{
				byte[] localtype=br.ReadBytes(2);
				ans=(localtype[0]<<8)|localtype[1];
				this._length=ans;
			}catch(System.IndexOutOfRangeException){
				throw(new CJavaClassFileReadException(2058));
			}
			return (ans);
		}
		public int readBytesNameIndex(BinaryReader br)
		{
			int ans;
			try{
				byte[] localtype=br.ReadBytes(2);
				ans=(localtype[0]<<8)|localtype[1];
				this._name_index=ans;
			}catch(System.IndexOutOfRangeException){
				throw(new CJavaClassFileReadException(2058));
			}
			return (ans);
		}
		public int readBytesSignature(BinaryReader br)
		{
			int ans;
			try{
				byte[] localtype=br.ReadBytes(2);
				ans=(localtype[0]<<8)|localtype[1];
				this._signature_index=ans;
			}catch(System.IndexOutOfRangeException){
				throw(new CJavaClassFileReadException(2058));
			}
			return (ans);
		}
		public int readBytesIndex(BinaryReader br)
		{
			int ans;
			try{
				byte[] localtype=br.ReadBytes(2);
				ans=(localtype[0]<<8)|localtype[1];
				this._index=ans;
			}catch(System.IndexOutOfRangeException){
				throw(new CJavaClassFileReadException(2058));
			}
			return (ans);
		}
		/// <summary>
		/// Writes the five values on one line with no newline; the two constant-pool indexes carry
		/// a '#' prefix.
		/// </summary>
		public void emit(CJasminWriter jw)
		{
			jw.Write("{0}",this._start_pc);//{start_pc}
			jw.Write(" {0}",this._length); //{length}
			jw.Write(" #{0}",this._name_index); //{name}
			jw.Write(" #{0}",this._signature_index); //{signature}
			jw.Write(" {0}",this._index); //{table}
		}
	}
}
