/*
 * Decodes a method's Code attribute from a class file and writes it back out in Jasmin syntax.
 * readBytes reads max stack, max locals, the instruction stream, the exception table and the
 * nested attributes in class-file order. While instructions and exception entries are decoded,
 * every branch target, switch target and exception boundary is registered in _label_tbl. The emit
 * path later reads that same table, so a label appears in the output only for an offset recorded
 * during reading. Nested attributes live in _attributes, and the local variable table is also
 * cached in _lvtbl so emit can use it directly.
 */
namespace TorvaDor.Java.DisAssembler.ClassFile.Attribute
{
    using System;
    using System.IO;
    using System.Text;
    using System.Collections;
    using System.Runtime.CompilerServices;
    using TorvaDor.IO;
    using TorvaDor.Java.Collections;
    using TorvaDor.Java.IO;
    using TorvaDor.Java.DisAssembler.ClassFile;
    using TorvaDor.Java.DisAssembler.ClassFile.Attribute;

    public partial class CJavaCodeAttribute : CJavaAttribute, ICloneable
    {
        /// <summary>
        /// The Code indexer looks up _code_map with the program counter as key. _code_list holds
        /// the decoded instructions in stream order for emitCode.
        /// </summary>
        protected		Hashtable		_code_map;
        /// <summary>
        /// Holds the offsets that need a label. It is filled while instructions and exception
        /// entries are read, and both emit methods consult it.
        /// </summary>
        protected		CLabeltable		_label_tbl;
        protected		Int32			_max_stack;
        protected		Int32			_max_locals;
        protected		ArrayList		_code_list;
        /// <summary>
        /// Holds CJavaCodeException entries in exception-table order.
        /// </summary>
        protected		ArrayList		_exceptions;
        protected		ArrayList		_attributes;

        /// <summary>
        /// The same object is also stored in _attributes when it is read or passed to setAttribute,
        /// so emit can write it first without scanning the list.
        /// </summary>
        protected		CJavaLocalVariableTable		_lvtbl;

        public
        CJavaCodeAttribute() : base()
        {
            // All lists and tables start empty rather than null. Readers can append without null
            // checks, and emit on a fresh instance writes only the two limit lines.
            _code_map		= new Hashtable();
            _label_tbl	= new CLabeltable();
            _code_list	= new ArrayList();
            _exceptions	= new ArrayList();
            _attributes	= new ArrayList();
        }

        override  public		CJavaConstantPool		ConstantPool  { set { _constantpool = value; } }


        public		CJavaLocalVariableTable	LocalVariable { get { return _lvtbl; } set { _lvtbl = value; } }

        /**
         *	override
         */
        public override		object	Clone()
        {
            CJavaCodeAttribute	o = new CJavaCodeAttribute();
            // Because set shares the collections, the clone is not independent of this instance.
            o.set(this);
            return o;
        }

        /// <summary>
        /// set copies references, not contents. After set, and so after Clone, both instances share
        /// the same label table, lists, code map and local variable table, so adding to one
        /// instance's attributes or exceptions shows in the other. When attr is not a code
        /// attribute, only the base fields are taken.
        /// </summary>
        public override		void	set(CJavaAttribute attr)
        {
            base.set(attr);
            //複製対象の存在チェック
            CJavaCodeAttribute		c = attr as CJavaCodeAttribute;
            if(c != null) {
                _label_tbl		= c._label_tbl;
                _lvtbl			= c._lvtbl;
                _max_stack		= c._max_stack;
                _max_locals		= c._max_locals;
                _code_list		= c._code_list;
                _exceptions		= c._exceptions;
                _attributes		= c._attributes;
                _code_map			= c._code_map;
            }
        }

        /// <summary>
        /// The order matches the layout of the Code attribute in the class file. Each step consumes
        /// exactly its own bytes, so reordering or skipping one misaligns every later read.
        /// </summary>
        public override		void	readBytes(BinaryReader br)
        {
            readNameIndex(br);
            readLength(br);
            readByteMaxStack(br);
            readByteMaxLocal(br);
            readBytesCodeInfo(br);
            readBytesCodeExcpetions(br);
            readBytesAttributes(br);
        }

        /**
         *	Jasmaniの構文で出力する。指定されたCJasminWriterへ出力する。	<br>
         *	@param	jw	CJasminWriter
         */
        public override		void	emit(CJasminWriter jw)
        {
            // Output order is the limits, the optional local variable table, the optional
            // line-number table followed by a blank line, the catch directives, and then the
            // instructions.
            TextWriter		tw = (TextWriter) jw;
            String		prefix	= jw.getTab();
            tw.WriteLine("{0}.limit locals {1}", prefix, _max_locals);
            tw.WriteLine("{0}.limit stack  {1}", prefix, _max_stack);

            // The local variable table comes from the cached _lvtbl, while the line-number table
            // is found by scanning _attributes for its identifier.
            CJavaLocalVariableTable		lvtbl = _lvtbl as CJavaLocalVariableTable;
            if(lvtbl != null) { lvtbl.emit(jw); }

            CJavaLineNumberTable		code_line = getAttribute((int)CJavaAttribute.Kinds.eLineNumberTable) as
                CJavaLineNumberTable;
            if(code_line != null) { code_line.emit(jw); jw.WriteLine(""); }

            emitCodeExceptions(jw);
            emitCode(jw);
        }


        public override		Int32	getIdentifier()
        { return (int)CJavaAttribute.Kinds.eCode; }

        /**
         *	ラベルを格納しているテーブルを取得する。<br>
         *	@return		ラベルを格納したテーブル
         */
        virtual  public		CLabeltable		LabelTable { get { return _label_tbl; } }

        /**
         *	スタックの数を取得する。<br>
         *	@return	スタックの数
         */
        virtual  public		Int32			MaxStack { get { return _max_stack; } }

        /**
         *	ローカル変数のレングス	<br>
         *	@return	ローカル変数のレングス
         */
        virtual  public		Int32			MaxLocal { get { return _max_locals; } }


        /**
         *	プログラムカウンタに対応するオペランドを返す。
         *	@param	pc	プログラムカウンタ
         *	@return	オペランド
         */
        [IndexerName("Code")]
        virtual  public		Object			this[Int32 pc]
        {get{Int32			key = pc;if(_code_map.Contains(key) != true) { return null; }return _code_map[key];}}


        /**
         *	プログラムカウンタに対応するバイトコードのリストを返す。
         *	@return	バイトコードのリストの登録したアレイ
         */
        virtual  public		ArrayList		Codes	{ get { return _code_list; } }

        /**
         *	例外情報の配列を返す。<br>
         *	@return	例外情報の配列
         */
        virtual  public		ArrayList		CodeExceptions
        { get { return _exceptions; } set { _exceptions = value; } }

        /**
         *	属性アレイの要素数を取得する。
         *	@return	属性アレイの要素数
         */
        virtual  public		Int32			AttributeLength	{ get{ return _attributes != null ? _attributes.Count : 0;} }

        /**
         *	属性の情報をアレイとして取得する。
         *	@return	属性の情報をアレイ
         */
        virtual  public		ArrayList		Attributes	{ get { return _attributes; } }

        /**
         *	指定された属性の読み込み済みデータを返す。	<br>
         *	@param	id	探索する属性の識別子
         *	@return		属性の読み込み済みデータ
         */
        public		CJavaAttribute	getAttribute(int id)
        {
            // Scans linearly and returns the first attribute whose identifier equals id, or null
            // when none matches. Every entry must be a CJavaAttribute, or the foreach cast throws.
            foreach(CJavaAttribute attr in _attributes) {
                if(attr.getIdentifier() == id) { return attr; }
            }
            return null;
        }

        /**
         *	指定された属性を保存する。	<br>
         *	既に属性が存在する場合は、上書きして保存する。	<br>
         *	@param	attr	属性の読み込み済みデータ
         */
        public		void	setAttribute(Object attr)
        {
            // A local variable table also replaces the cached _lvtbl so that emit writes the new
            // one; other kinds only change the list. An existing entry with the same identifier is
            // overwritten in place and keeps its position; otherwise attr is appended, so
            // additions made through these methods keep one entry per identifier.
            CJavaAttribute	cobj = attr as CJavaAttribute;
            if(cobj.getIdentifier() == (int)CJavaAttribute.Kinds.eLocalVariableTable) { _lvtbl = cobj as CJavaLocalVariableTable; }

            for(Int32 i = 0; i < _attributes.Count; i++) {
                if((_attributes[i] as CJavaAttribute).getIdentifier() == cobj.getIdentifier()) {
                    _attributes[i] = cobj;
                    return;
                }
            }
            _attributes.Add(attr);
        }
        public		void	addAttribute(CJavaAttribute added_attribute)
        {
            // Unlike setAttribute, this ignores a null argument and does not update _lvtbl. A
            // local variable table added here leaves emit using the previously cached one.
            if(added_attribute == null) { return; }
            Int32		xcount = _attributes.Count;
            for(Int32 i = 0; i < xcount; i++) {
                if((_attributes[i] as CJavaAttribute).getIdentifier() == added_attribute.getIdentifier()) {
                    _attributes[i] = added_attribute;  return;
                }
            }
            _attributes.Add(added_attribute);
        }

        /**
         *	バイトコードの部分のEmit。<br>
         *	@param	jw	出力先
         */
        public		void	emitCode(CJasminWriter jw)
        {
            Boolean			hit = true;
            CJavaCode		code = null;
            TextWriter		tw = jw as TextWriter;
            // Labels are written one tab level shallower than the instructions that follow them.
            String			nlabel, prefix = jw.getTab(jw.Tab-1);
            // Entries of _code_list that are not CJavaCode are logged through CJavaDebugger and
            // skipped without output.
            for(Int32 i = 0; i < _code_list.Count; i++) {
                //バイトコード情報の取得
                try { code = (CJavaCode) _code_list[i]; }
                catch(InvalidCastException e) { CJavaDebugger.WriteLine(e); continue; }
                //ラベルの属性を取得
                if(_label_tbl.ContainsKey(code.PC) == hit) {	//現在の位置に対応するラベルがあった
                    // A label is printed only when the table has an entry for this PC and
                    // getLabelName returns non-empty text. A blank line precedes it.
                    if((nlabel=_label_tbl.getLabelName(code.PC, 29)).Length > 0)
                    { jw.WriteLine(""); jw.Write(prefix); jw.WriteLine(nlabel); }	//ラベルを出力
                }
                // _emitCode writes the instruction itself, and a newline ends each one.
                _emitCode(jw, code);	//命令の出力
                tw.WriteLine("");			//改行
            }
        }

        /**
         *	例外処理のテーブルを出力する。
         *	@param	jw	出力先
         */
        public		void	emitCodeExceptions(CJasminWriter jw)
        {
            // All directives are built in one StringBuilder and written with a single Write at the
            // end. An empty exception table writes an empty string.
            StringBuilder	sbuf = new StringBuilder();
            String			prefix = jw.getTab();
            CJavaCodeException	xobj;

            for(Int32 i = 0; i < _exceptions.Count; i++) {
                xobj = _exceptions[i] as CJavaCodeException;
                sbuf.Append(prefix);
                sbuf.Append(".catch");
                // The catch type, start, end and handler labels come from indexes and offsets read
                // in readBytesCodeExcpetions. Catch type 0 (any exception, as for finally) is
                // written "all"; the labels are written without the colon of their definition.
                sbuf.AppendFormat(" {0}", (xobj.catch_index == 0) ? "all" : _constantpool.toUtf8(xobj.catch_index));
                sbuf.AppendFormat(" from {0}", _label_tbl.getLabelName(xobj.start_pc, 5).TrimEnd(':'));
                sbuf.AppendFormat(" to {0}", _label_tbl.getLabelName(xobj.end_pc, 9).TrimEnd(':'));
                sbuf.AppendFormat(" using {0}", _label_tbl.getLabelName(xobj.handler_pc, 17).TrimEnd(':'));

                // With the eBehaviorIndex option bit set, each directive gets a trailing Jasmin
                // comment with the raw values, e.g. "; handler_index=#7, start_pc=0, end_pc=12,
                // handler_pc=15".
                if((CJavaDisAssemblerOption.BitBehavior & (int)CJavaDisAssemblerOption.BitKinds.eBehaviorIndex) != 0) {
                    sbuf.AppendFormat(" ; handler_index=#{0}", 	xobj.catch_index);
                    sbuf.AppendFormat(", start_pc={0}", 				xobj.start_pc);
                    sbuf.AppendFormat(", end_pc={0}", 					xobj.end_pc);
                    sbuf.AppendFormat(", handler_pc={0}", 				xobj.handler_pc);
                }
                sbuf.Append(jw.NewLine);
            }
            jw.Write(sbuf.ToString());
        }

        public virtual		Int32	readByteMaxStack(BinaryReader br)
        {
            try{
                // Reads a big-endian u2, so bytes 0x01 0x02 give 258. ReadBytes returns a shorter
                // array at end of stream, so indexing it throws IndexOutOfRangeException, which is
                // rethrown as a class-file read error. The value is also stored in _max_stack.
                byte[]	xbytes = br.ReadBytes(2);
                int		xinteger = (xbytes[0]<<8) + xbytes[1];
                _max_stack = xinteger;
                return xinteger;
            }
            catch(IndexOutOfRangeException) { throw new CJavaClassFileReadException(2043); }
        }

        public virtual		Int32	readByteMaxLocal(BinaryReader br)
        {
            try{
                // Uses the same decoding as readByteMaxStack, stores the value in _max_locals and
                // has its own error code.
                byte[]	xbytes = br.ReadBytes(2);
                int		xinteger = (xbytes[0]<<8) + xbytes[1];
                _max_locals = xinteger;
                return xinteger;
            }
            catch(IndexOutOfRangeException) { throw new CJavaClassFileReadException(2042); }
        }

        public virtual		Int32	readByteCodeLength(BinaryReader br)
        {
            try{
                // Assembles four bytes most significant first, so 00 00 01 00 gives 256.
                byte[]	xbytes = br.ReadBytes(4);
                return (xbytes[0]<<24)+(xbytes[1]<<16)+(xbytes[2]<<8)+xbytes[3];
            }
            catch(IndexOutOfRangeException) { throw new CJavaClassFileReadException(2040); }
        }

        public virtual		Int32	readByteCodeExceptionLength(BinaryReader br)
        {
            try{
                // Reads the u2 count of exception table entries.
                byte[]	xbytes = br.ReadBytes(2);
                return (xbytes[0]<<8)+xbytes[1];
            }
            catch(IndexOutOfRangeException) { throw new CJavaClassFileReadException(2045); }
        }

        public virtual		Int32	readByteAttributeLength(BinaryReader br)
        {
            try{
                // Reads the u2 count of nested attributes. It shares its error code with
                // readByteCodeLength.
                byte[]	xbytes = br.ReadBytes(2);
                return (xbytes[0]<<8) + xbytes[1];
            }
            catch(IndexOutOfRangeException) { throw new CJavaClassFileReadException(2040); }
        }

        /**
         *	例外処理を示すテーブルを読み込む。
         *	@param	br	入力元
         *	@return	例外処理のテーブル
         */
        public virtual		ArrayList	readBytesCodeExcpetions(BinaryReader br)
        {
            CJavaCodeException		xobj;
            UInt32		index;
            // The count is checked before the do-while because the loop body always runs at least
            // once; with zero entries nothing is read. index counts down from the entry count, so
            // a count of 2 reads exactly two entries.
            int			xcnt = readByteCodeExceptionLength(br);
            if(0 < xcnt) {
                index = (UInt32)xcnt;
                do {
                    xobj = new CJavaCodeException();
                    xobj.readBytes(br);
                    _exceptions.Add(xobj);
                    // Each entry registers its start, end and handler offsets in the label table,
                    // so emitCodeExceptions can name them and emitCode prints labels there.
                    // Entries are appended to _exceptions, which is not cleared first.
                    _label_tbl.Append(4, xobj.start_pc);
                    _label_tbl.Append(8, xobj.end_pc);
                    _label_tbl.Append(16, xobj.handler_pc);
                } while(--index > 0);
            }
            return _exceptions;
        }

        /**
         *	属性の情報を読み込む。
         *	@param	br	入力元
         *	@return	属性の情報を読み込んだアレイ
         */
        public virtual		ArrayList	readBytesAttributes(BinaryReader br)
        {
            CJavaAttribute		xobj;
            CJavaLocalVariableTable	lvtbl;
            // xlist is the same list as _attributes, so parsed attributes are added directly to
            // this instance.
            ArrayList		xlist = _attributes;
            int		item = readByteAttributeLength(br);

            if(0 < item) {
                CJavaLocalVariableTypeTable		lvttbl;
                CJavaLineNumberTable	lntbl;
                String		aname;
                uint index = (uint)item;
                do {
                    // Each attribute header is read into a plain CJavaAttribute first. Its name,
                    // resolved through the constant pool, decides how the body is parsed, and the
                    // specific table objects take the header from it via set or their constructor
                    // before reading the body.
                    xobj = new CJavaAttribute(_constantpool);
                    xobj.readBytes(br);
                    aname = _constantpool.toUtf8(xobj.NameIndex);

                    if(aname.CompareTo(CJavaSymbol.IDS_AttrLineNumberTable) == 0) {
                        // Line-number and local-variable tables are parsed only when their
                        // eUsingAttr bit is set; otherwise the body is still consumed by readInfo
                        // so the stream stays aligned.
                        if((CJavaDisAssemblerOption.BitUsingAttribute & (int)CJavaDisAssemblerOption.BitKinds.eUsingAttrLineNumber) != 0) {
                            lntbl = new CJavaLineNumberTable(); lntbl.set(xobj);
                            lntbl.readBytes(br);
                            xlist.Add(lntbl);
                        }else xobj.readInfo(br);
                    } else if(aname.CompareTo(CJavaSymbol.IDS_AttrLocalVariableTable) == 0) {
                        if((CJavaDisAssemblerOption.BitUsingAttribute & (int)CJavaDisAssemblerOption.BitKinds.eUsingAttrLvt) != 0) {
                            lvtbl = new CJavaLocalVariableTable(); lvtbl.set(xobj);
                            lvtbl.readBytes(br);
                            // The parsed local variable table is also cached in _lvtbl for emit.
                            xlist.Add(lvtbl);  _lvtbl = lvtbl;
                        }else xobj.readInfo(br);
                    } else if(aname.CompareTo(CJavaSymbol.IDS_AttrLocalVariableTypeTable) == 0) {
                        // The local variable type table is always parsed, with no option-bit
                        // check, by reading its entry count and then its entries.
                        lvttbl = new CJavaLocalVariableTypeTable(xobj); //基底クラスの情報を使ってCJavaLocalVariableTypeTableを生成
                        lvttbl.readBytesLocalVariableTypeTableLength(br);
                        lvttbl.readBytesLocalVariableTypeTable(br);
                        xlist.Add(lvttbl);
                    } else {
                        // Any other attribute keeps the body that readInfo reads and is stored as
                        // a generic CJavaAttribute.
                        xobj.readInfo(br); xlist.Add(xobj);
                    }
                } while(--index > 0);
            }
            return _attributes;
        }

        /**
         *	バイトコードを読み込む。
         *	@param	br		入力元
         *	@param	code	バイトコードの情報を保存するクラスデータ
         *	@param	pc		プログラムカウンタ
         */
        protected	unsafe void	_readBytesCode(BinaryReader br, CJavaCode code, Int32* pc)
        {
            // Reads one instruction at *pc: the opcode byte, then its operands according to the
            // byte count from get_UsedByte. Counts 0 to 4 are fixed operand sizes, and 5 marks a
            // variable-length instruction whose real operand length the helper returns. *pc then
            // advances by the operand length plus one for the opcode, so an instruction at 10 with
            // two operand bytes moves pc to 13. Truncated input surfaces as a read exception.
            try {
                ushort		instruction;
                Int32		usedbyte = 0;
                byte		ins;

                ins = br.ReadByte();
                instruction = (ushort)ins;
                code.instruction = instruction;
                code.PC = *pc;

                usedbyte = CJavaBcOpecode.get_UsedByte(ins);
                code.length = usedbyte;

                switch(usedbyte) {
                case 0: _readBytesCodeBytes00(br, instruction, code); break;
                case 1: _readBytesCodeBytes01(br, instruction, code); break;
                case 2: _readBytesCodeBytes02(br, instruction, code); break;
                case 3: _readBytesCodeBytes03(br, instruction, code); break;
                case 4: _readBytesCodeBytes04(br, instruction, code); break;
                // For the variable-length case, code.length is overwritten with the byte count the
                // reader reports, which includes switch padding.
                case 5: code.length = _readBytesCodeBytes(br, *pc, instruction, code); break;
                default: throw new CJavaClassFileReadException(2044);
                }
                (*pc) += code.length + 1;
            } catch(IndexOutOfRangeException) {
                throw new CJavaClassFileReadException(2041);
            } catch(EndOfStreamException) {
                throw new CJavaClassFileReadException(2041);
            }
        }

        private		void	_readBytesCodeBytes01(BinaryReader br, ushort instruction, CJavaCode code_set)
        {
            // The single operand byte is stored unsigned first.
            code_set.operand = new Int32[1];	//オペランドのアレイ生成
            code_set.operand[0] = br.ReadByte();
            Int32		xval;
            Int32[]		opr;

            int		action =CJavaBcOpecode.get_Action(instruction);
            if((action & 0x1) != 0) {
                if(CJavaBcOpecode.get_ActionKinds(instruction) == 6) {
                    opr = code_set.operand;
                    xval = opr[0];
                    // For action kind 6 the byte is sign-extended, so 0xFE becomes 0xFE | ~0xFF,
                    // which is -2.
                    if(xval > 0x7F)  { opr[0] = xval | ~(Int32)0xFF; }
                }
            } else if((action & 0x200094) == 0) {
                throw new CJavaClassFileReadException(2044);
            }
        }

        private		void	_readBytesCodeBytes02(BinaryReader br, ushort instruction, CJavaCode code_set)
        {
            // Both operand bytes are read up front, and the opcode's action bits then pick how
            // they are interpreted. The branches are tested in order, so an action with bit 0 set
            // never reaches the later cases.
            byte[]		xbytes = br.ReadBytes(2);
            Int32[]		xint32;
            Int32[]		x_2int32;
            byte		b;

            int		xaction = CJavaBcOpecode.get_Action(instruction);
            if((xaction & 0x1) != 0) {
                if(CJavaBcOpecode.get_ActionKinds(instruction) == 6) {
                    x_2int32 = new
                        Int32[1];		code_set.operand = x_2int32;
                    b = xbytes[0];
                    // Signed 16-bit decoding: high byte 0xFF and low byte 0xFC give (0xFF | ~0xFF)
                    // << 8 = -256, and OR 0xFC gives -4.
                    if(b > 0x7F) { x_2int32[0] = xbytes[1] | ((b|~(Int32)0xFF)<<8); }
                    else		 { x_2int32[0] = xbytes[1] | (b<<8); }
                } else {
                    xint32 = new
                        Int32[1];
                    code_set.operand = xint32;	xint32[0] = (xbytes[0]<<8)+xbytes[1];
                }
            } else if((xaction & 0x1003280) != 0) {
                xint32 = new Int32[1];
                // Decodes an unsigned 16-bit value, so 0x01 0x00 gives 256.
                code_set.operand = xint32;	xint32[0] = (xbytes[0]<<8)+xbytes[1];
            } else if((xaction & 0x180000) != 0) {
                xint32 = new
                    Int32[1];	code_set.operand = xint32;
                b = xbytes[0];
                if(b > 0x7F) { xint32[0] = xbytes[1] | ((b|~(Int32)0xFF)<<8); }
                else		 { xint32[0] = xbytes[1] | (b<<8); }
                // The signed value is an offset relative to this instruction. A label is created
                // at the target, e.g. PC 20 with offset -4 labels 16, and its key is kept on the
                // instruction.
                code_set.label_key = _label_tbl.Append(
                    code_set.PC + code_set.operand[0]); //ラベルに使用するキーを生成し、ラベルを格納する
            } else if((xaction & 0x40) != 0) {
                // Stores two separate unsigned byte operands.
                x_2int32 = new Int32[2];
                code_set.operand = x_2int32;
                x_2int32[0] = xbytes[0];
                code_set.operand[1] = xbytes[1];
            } else if((xaction & 0x38000) != 0) {
                xint32 = new
                    Int32[1];	code_set.operand = xint32;
                b = xbytes[0];
                if(b > 0x7F) { xint32[0] = xbytes[1] | ((b|~(Int32)0xFF)<<8); }
                else		 { xint32[0] = xbytes[1] | (b<<8); }
                code_set.label_key = _label_tbl.Append(
                    code_set.PC + code_set.operand[0]); //ラベルに使用するキーを生成し、ラベルを格納する
                // This kind also labels the instruction after it, at PC + 3, which is one opcode
                // byte plus two operand bytes.
                _label_tbl.Append(code_set.PC + 3);	//付加ラベルを生成して格納
            } else {
                throw new CJavaClassFileReadException(2044);
            }
        }

        private		void	_readBytesCodeBytes03(BinaryReader br, ushort instruction, CJavaCode code_set)
        {
            // Splits three bytes into an unsigned u2 followed by one byte. Only actions with bit
            // 0x80 are accepted.
            byte[]		xbytes = br.ReadBytes(3);
            Int32[]		x_2int32;

            if((CJavaBcOpecode.get_Action(instruction) & 0x80) != 0) {
                x_2int32 = new Int32[2];
                code_set.operand = x_2int32;
                x_2int32[0] = (xbytes[0]<<8)+xbytes[1];
                code_set.operand[1] = xbytes[2];
            } else {
                throw new CJavaClassFileReadException(2044);
            }
        }

        private		void	_readBytesCodeBytes04(BinaryReader br, ushort instruction, CJavaCode code_set)
        {
            byte[]		xbytes = br.ReadBytes(4);
            Int32[]		xint32;
            Int32[]		x_2int32;

            int		action = CJavaBcOpecode.get_Action(instruction);
            // Decodes a signed 32-bit offset relative to PC, and its target gets a label as in the
            // 2-byte branch case.
            if((action & 0x180000) != 0) {
                xint32 = new Int32[1];
                code_set.operand = xint32;
                xint32[0] = (Int32)((xbytes[0]<<24)+(xbytes[1]<<16)+(xbytes[2]<<8)+xbytes[3]);
                code_set.label_key = _label_tbl.Append(
                    code_set.PC + code_set.operand[0]);	//ラベルに使用するキーを生成し、ラベルを格納する
            } else if((action & 0x2000) != 0) {
                // For 0xB9 (invokeinterface), the bytes are an unsigned u2 index followed by two
                // single-byte operands.
                if(code_set.instruction == 0xB9) {
                    x_2int32 = new Int32[3];
                    code_set.operand = x_2int32;
                    x_2int32[0] = (Int32)((xbytes[0]<<8)+xbytes[1]);
                    code_set.operand[1] = xbytes[2];
                    code_set.operand[2] = xbytes[3];
                } else {
                    xint32 = new Int32[1];
                    code_set.operand = xint32;
                    xint32[0] = (Int32)(((xbytes[0]<<8)+xbytes[1])<<16)+(xbytes[3]|xbytes[2]);
                }
            } else {
                throw new CJavaClassFileReadException(2044);
            }
        }

        private		Int32	_readBytesCodeBytes(BinaryReader br, Int32 pc, ushort instruction, CJavaCode code_set)
        {
            // Dispatches on the opcode's distance from 0xAA. Only cases 0, 1, 23 and 26 have
            // readers; every other value, including those with an empty case, falls through to the
            // read exception. Each reader returns its operand byte count.
            switch(instruction - 0xAA) {
                case 0:	/*「tableswitch」*/       return _readBytesMnemonic_tableswich(br, pc, code_set);
                case 1: /*「lookupswitch」*/      return _readBytesMnemonic_loockupswitch(br, pc, code_set);
                case 2:  break;
                case 3:  break;
                case 4:  break;
                case 5:  break;
                case 6:  break;
                case 7:  break;
                case 8:  break;
                case 9:  break;
                case 10: break;
                case 11: break;
                case 12: break;
                case 13: break;
                case 14: break;
                case 15: break;
                case 16: break;
                case 17: break;
                case 18: break;
                case 19: break;
                case 20: break;
                case 21: break;
                case 22: break;
                case 23: return _readBytesMnemonic_invokeinterface(br, code_set);
                case 24: break;
                case 25: break;
                case 26: return _readBytesMnemonic_wide(br, code_set);
            }
            throw new CJavaClassFileReadException(2044);
        }

        private		Int32	_readBytesMnemonic_wide(BinaryReader br, CJavaCode code_set)
        {
            // The first byte after wide is the modified opcode and is stored as operand 0. For
            // 0x84 (iinc) two u2 values follow and 5 is returned; for 0xA9 (ret) one u2 follows
            // and 3 is returned. Any other opcode is rejected.
            byte[]		xbytes = br.ReadBytes(1);
            Int32[]		xint32_4, xint32_2;

            byte		ins = xbytes[0];
            if(ins == 0x84) {
                xint32_4 = new Int32[3];
                code_set.operand = xint32_4;
                xint32_4[0] = xbytes[0];
                xbytes = br.ReadBytes(4);
                code_set.operand[1] = (xbytes[0]<<8)|xbytes[1];
                code_set.operand[2] = (xbytes[2]<<8)|xbytes[3];
                return 5;
            } else if(ins == 0xA9) {
                xint32_2 = new Int32[2];
                code_set.operand = xint32_2;
                xint32_2[0] = xbytes[0];
                xbytes = br.ReadBytes(2);
                code_set.operand[1] = (xbytes[0]<<8)|xbytes[1];
                return 3;
            }
            throw new CJavaClassFileReadException(2044);
        }

        /**
         *	tableswitchに必要なバイトコードを読み込む。
         *	@param	br		入力元
         *	@param	pc		プログラムカウンタ
         *	@param	code_set	バイトコードの情報を保存するクラスデータ
         *	@return	オペランドの情報で確保した領域のサイズ
         */
        private		Int32	_readBytesMnemonic_tableswich(BinaryReader br, Int32 pc, CJavaCode code_set)
        {
            byte[]		xbytes;
            CSwitchCaseInfo	xcase;
            Int32		xouts, xval;
            CSwitchDefaultInfo	xdef;
            int			xoffset;
            ArrayList	xary;
            CSwitchInfo	sw_info;

            // Operands start on a 4-byte boundary. With the opcode at pc, pad = 3 - pc % 4 skips
            // to it, so pc 5 gives pad 2 and operands begin at 8.
            int		pad = 3-(pc%4);		br.ReadBytes(pad);	//パディングのリード
            xbytes = br.ReadBytes(12);
            // The first three big-endian u4 values are the default offset, low and high.
            xval = (xbytes[0]<<24)+ (xbytes[1]<<16)+(xbytes[2]<<8)+(xbytes[3]);			//値
            int		min = (Int32)((xbytes[4]<<24)+(xbytes[5]<<16)+(xbytes[6]<<8)+(xbytes[7]));
            long		high = (Int32)((xbytes[8]<<24)+(xbytes[9]<<16)+(xbytes[10]<<8)+(xbytes[11]));
            // count is computed as a long, so high - low + 1 cannot overflow; low 1 and high 3
            // give three cases with keys 1, 2 and 3. A negative count, or more offset bytes than
            // remain in a seekable stream, is rejected before anything is allocated.
            long		count = high - min + 1;
            if(count < 0 || (br.BaseStream.CanSeek && count * 4 > br.BaseStream.Length - br.BaseStream.Position)) {
                throw new CJavaClassFileReadException(2041);
            }
            xouts = (Int32)count;
            sw_info = new CSwitchInfo(); code_set.switch_info = sw_info;
            sw_info.length = xouts;
            xary = new ArrayList();
            for(Int32 i = 0; i < xouts; i++) {
                xbytes = br.ReadBytes(4);
                xcase = new CSwitchCaseInfo();
                xcase.key = (Int32)(min + i);
                xoffset = (Int32)((xbytes[0]<<24)+(xbytes[1]<<16)+(xbytes[2]<<8)+(xbytes[3]));
                xcase.pc_offset = xoffset;			//オフセット値
                // Each jump offset is relative to the switch instruction's PC, and its target is
                // registered as a label.
                xcase.label_key = _label_tbl.Append(
                    3, code_set.PC + xoffset);
                xary.Add(xcase);
            }
            xdef				= new CSwitchDefaultInfo();
            xdef.pc_offset		= xval;							//オフセット値
            // The default target is labelled the same way.
            xdef.label_key		= _label_tbl.Append(3, code_set.PC + xval);

            code_set.switch_info.case_info	= xary;
            code_set.switch_info.default_info = xdef;
            code_set.switch_info.sort_FromOffset();
            // Returns the operand bytes to _readBytesCode. Three cases at pc 5 give 12 + 2 + 12 =
            // 26, so the next instruction is at 5 + 26 + 1 = 32.
            return (Int32)(xouts*4)+pad+12;
        }

        private		Int32	_readBytesMnemonic_loockupswitch(BinaryReader br, Int32 pc, CJavaCode code_set)
        {
            byte[]		xbytes;
            CSwitchCaseInfo	xcase;
            CSwitchDefaultInfo	xdef;
            UInt32		index;
            int			xoffset;
            int			xcnt;
            ArrayList	xary;
            CSwitchInfo	sw_info;

            // Uses the same padding rule as tableswitch. The default offset and the pair count
            // follow, then count pairs of 8 bytes, each a match key and an offset.
            int			pad	= 3-(pc%4);	br.ReadBytes(pad);	//パディングのリード
            xbytes = br.ReadBytes(8);
            int			xval = (Int32)((xbytes[0]<<24)+(xbytes[1]<<16)+(xbytes[2]<<8)+(xbytes[3]));			//値
            xcnt = (Int32)((xbytes[4]<<24)+(xbytes[5]<<16)+(xbytes[6]<<8)+(xbytes[7]));
            // The count is widened to long before multiplying, so the remaining-length check on a
            // seekable stream cannot overflow.
            if(br.BaseStream.CanSeek && (long)xcnt * 8 > br.BaseStream.Length - br.BaseStream.Position) {
                throw new CJavaClassFileReadException(2041);
            }
            sw_info = new CSwitchInfo();
            code_set.switch_info	= sw_info;
            code_set.switch_info.length = xcnt;
            xary = new ArrayList();
            // This guard keeps the do-while from reading a pair when the count is zero.
            if(0 < xcnt) {
                index = (UInt32)xcnt;
                do {
                    xbytes = br.ReadBytes(8);
                    xcase = new CSwitchCaseInfo();
                    xcase.key = (Int32)((xbytes[0]<<24)+(xbytes[1]<<16)+(xbytes[2]<<8)+(xbytes[3]));
                    xoffset = (Int32)((xbytes[4]<<24)+(xbytes[5]<<16)+(xbytes[6]<<8)+(xbytes[7]));
                    xcase.pc_offset = xoffset;						//オフセット値
                    xcase.label_key = _label_tbl.Append(
                        3, code_set.PC + xoffset);
                    xary.Add(xcase);
                } while(--index > 0);
            }
            xdef				= new CSwitchDefaultInfo();
            xdef.pc_offset		= xval;							//オフセット値
            xdef.label_key		= _label_tbl.Append(3, code_set.PC + xval);

            code_set.switch_info.case_info	= xary;
            code_set.switch_info.default_info = xdef;
            code_set.switch_info.sort_FromOffset();
            // The operand size is 8 bytes per pair plus padding plus the two header words; two
            // pairs at pc 3 give 16 + 0 + 8 = 24.
            return (Int32)(xcnt*8)+pad+8;
        }

        private		Int32	_readBytesMnemonic_invokeinterface(BinaryReader br, CJavaCode code_set)
        {
            byte[]		xbytes;
            Int32[]		xint32_3;
            // Reads four operand bytes, a u2 index followed by two single bytes, and returns 4.
            xbytes = br.ReadBytes(4);
            xint32_3 = new Int32[3];
            code_set.operand = xint32_3;
            xint32_3[0] = (xbytes[0]<<8)+xbytes[1];
            code_set.operand[1] = xbytes[2];
            code_set.operand[2] = xbytes[3];
            return 4;
        }
    }
}
