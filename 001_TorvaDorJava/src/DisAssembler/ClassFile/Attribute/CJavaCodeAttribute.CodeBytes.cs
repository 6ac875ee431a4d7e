namespace TorvaDor.Java.DisAssembler.ClassFile.Attribute
{
    using System;
    using System.IO;
    using TorvaDor.Java.IO;

    public partial class CJavaCodeAttribute
    {
        /**
         *	code_length と命令列を読み込む。各命令は Codes に順に、また pc をキーに this[pc] に入る。<br>
         *	@param	br	入力元
         */
        public virtual unsafe void readBytesCodeInfo(BinaryReader br)
        {
            Int32		code_length = readByteCodeLength(br);
            Int32		pc = 0;
            while(pc < code_length) {
                CJavaCode	code = _newCode();
                _readBytesCode(br, code, &pc);
                _code_list.Add(code);
                _code_map[code.PC] = code;
            }
            // The last instruction must end exactly at code_length.
            if(pc != code_length) { throw new CJavaClassFileReadException(2041, String.Format(" pc = {0}", pc)); }
        }

        /**
         *	命令を入れるオブジェクトを作る。派生クラスは自分の命令の型を返す。
         */
        protected virtual CJavaCode _newCode()
        {
            return new CJavaCode();
        }

        /**
         *	1 命令を Jasmin の構文で出力する (改行は呼び出し側)。ソースの行がこの命令から始まる
         *	ときは、その前に ".line 行番号" を出力する。
         */
        private void _emitCode(CJasminWriter jw, CJavaCode code)
        {
            CJavaLineNumberTable	lines = getAttribute((int)CJavaAttribute.Kinds.eLineNumberTable) as CJavaLineNumberTable;
            if(lines != null) {
                foreach(CJavaLineNumberInfo info in lines.LineNumberTable) {
                    if(info.start_pc == code.PC) { jw.TabbedWriteLine(String.Format(".line {0}", info.number)); }
                }
            }
            jw.WriteTab();
            try {
                code.emit(jw, _constantpool);
            } catch(CJavaClassFileDataException e) {
                // An operand that does not resolve is shown as a comment, and the listing goes on.
                jw.Write("; {0}", e.ErrorMessage);
            }
        }

        /**
         *	オペランドのない命令。定数と局所変数の番号が命令に含まれるもの (iconst_3, iload_1 など)
         *	は、その値を operand[0] に入れる。
         */
        private void _readBytesCodeBytes00(BinaryReader br, ushort instruction, CJavaCode code)
        {
            Int32		value;
            if(instruction >= 0x02 && instruction <= 0x08) {			// iconst_m1 .. iconst_5
                value = instruction - 0x03;
            } else if(instruction >= 0x09 && instruction <= 0x0A) {	// lconst_0, lconst_1
                value = instruction - 0x09;
            } else if(instruction >= 0x0B && instruction <= 0x0D) {	// fconst_0 .. fconst_2
                value = instruction - 0x0B;
            } else if(instruction >= 0x0E && instruction <= 0x0F) {	// dconst_0, dconst_1
                value = instruction - 0x0E;
            } else if(instruction >= 0x1A && instruction <= 0x2D) {	// iload_0 .. aload_3
                value = (instruction - 0x1A) % 4;
            } else if(instruction >= 0x3B && instruction <= 0x4E) {	// istore_0 .. astore_3
                value = (instruction - 0x3B) % 4;
            } else {
                // An opcode without a mnemonic is not a JVM instruction.
                string		mnemonic = CJavaBcOpecode.get_Mnemonic(instruction);
                if(mnemonic == null || mnemonic.Length == 0) { throw new CJavaClassFileReadException(2044, String.Format(" opcode = 0x{0:X2}", instruction)); }
                code.operand = null;
                return;
            }
            code.operand = new Int32[1];
            code.operand[0] = value;
        }
    }
}
