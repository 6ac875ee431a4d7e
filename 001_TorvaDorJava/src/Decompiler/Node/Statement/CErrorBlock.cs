/*
 * A block statement that stands in for code that could not be turned into statements. For symbolic
 * and blocking kinds, emit writes the method's exception table and raw code with program counters
 * inside braces. It then writes the error opcodes as line comments. Any other kind value gives an
 * empty pair of braces.
 */
using System.Collections;
using System.IO;
using TorvaDor;
using TorvaDor.IO;
using TorvaDor.Java.DisAssembler.ClassFile.Attribute;
using TorvaDor.Java.Decompiler.ClassFile.Attribute;
using TorvaDor.Java.IO;
using TorvaDor.Java.Decompiler.Node;

namespace TorvaDor.Java.Decompiler.Node.Statement
{
    public
    class CErrorBlock : CBlockStatement
    {
        public
        enum Kinds
        {
            eUnknown,
            eSymbolic,
            eBlocking
        };

        private
        ArrayList _code_list;

        private
        ArrayList _err_code_list;

        /// <summary>
        /// Stored as an int and compared with Kinds values cast to int, so values outside the enum
        /// fall to the default case.
        /// </summary>
        private
        int _kind;

        private
        CJavaCodeAttribute _code_attr;

        public
        CErrorBlock(
            int kind,
            CJadaCodeAttribute code_attr,
            ArrayList code_list,
            ArrayList err_code_list
        )
		{
            _kind = kind;
            _code_list = code_list;
            _err_code_list = err_code_list;
            _code_attr = code_attr;
        }
        
        public override
        void emit(CJavaWriter jw)
        {
            // eBlocking and eSymbolic currently produce identical output through emitSymbolic.
            switch (_kind)
            {
                case (int)Kinds.eUnknown:
                default:
                    jw.WriteTab();
                    jw.WriteLine("{");
                    jw.WriteTab();
                    jw.WriteLine("}");
                    break;
                case (int)Kinds.eBlocking:
                    emitSymbolic(jw);
                    break;
                case (int)Kinds.eSymbolic:
                    emitSymbolic(jw);
                    break;
            }
        }

        private
        void emitSymbolic(CJavaWriter jw)
        {
            jw.WriteTab();
            jw.WriteLine("{");
            // Everything between the braces is indented one level deeper than the block.
            jw.Tab += 1;

            // The indent string is captured before Tab is reset below, so the error comment lines
            // still carry the block's indentation.
            string line_sep = jw.getTab();
            TextWriter tw = jw as TextWriter;
            if( _code_attr != null )
            {
                // Program counters are switched on only around the code dump, so later output does
                // not carry them.
                jw.WRITE_PC = true;
                _code_attr.emitCodeExceptions(jw);
                _code_attr.emitCode(jw);
                jw.WRITE_PC = false;
            }
            if (_err_code_list != null && _err_code_list.Count != 0)
            {            
                // Tab is zeroed while the opcodes are written after the "// " prefix, then
                // restored so the closing brace lines up with the opening one.
                int tab = jw.Tab;
                jw.Tab = 0;
                tw.WriteLine("");
                tw.WriteLine("{0}// Error Code: ", line_sep);
                int count = _err_code_list.Count;
                for (int index = 0; index < count; index++)
                {
                    // Each entry must implement IOpecodeEmitter; otherwise the cast yields null
                    // and the emit call throws.
                    IOpecodeEmitter emitter = _err_code_list[index] as IOpecodeEmitter;
                    tw.Write("{0}// ", line_sep);
                    emitter.emit(jw);
                    jw.WriteLine("");
                }
                jw.Tab = tab;
            }
            jw.Tab -= 1;
            jw.WriteTab();
            jw.WriteLine("}");
        }

        /// <summary>
        /// Produces the same output as the symbolic kind.
        /// </summary>
        private
        void emitBlocking(CJavaWriter jw)
        {
            emitSymbolic(jw);
        }
    }
}
