/*
 * Groups four results so they can be passed around together: a local variable, two JVM stack infos
 * and a type. The constructor stores each argument as given, with no checks.
 */
using TorvaDor.Java.Decompiler.ClassFile.Attribute;
using TorvaDor.Java.Decompiler.Type;

namespace TorvaDor.Java.Decompiler.Interpreter
{
    public class CRemainStackResult
    {
        public CJadaLocalVariableInfo _dummy_local;
        public CJvmStackInfo _local_stack_info, _non_expr_stack_info;
        public CType _type;

        public CRemainStackResult(CJadaLocalVariableInfo dummy_local, CJvmStackInfo local_stack_info, 
            CJvmStackInfo non_expr_stack_info, CType type) {
            this._dummy_local = dummy_local;
            this._local_stack_info = local_stack_info;
            this._non_expr_stack_info = non_expr_stack_info;
            this._type = type;
        }
    }
}
