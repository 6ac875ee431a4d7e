/*
 * Describes one bytecode opcode: its mnemonic, action id and kind, encoded length in bytes, and
 * how many stack slots it pops and pushes.
 */
using System;
using TorvaDor.Java.DisAssembler.ClassFile.Constant;
using TorvaDor.Java.DisAssembler;
using TorvaDor.Java.Decompiler.Type;
using TorvaDor.Java.Decompiler.Node.Statement;

namespace TorvaDor.Java
{
    /// <summary>
    /// The net stack change is push minus pop; an opcode that pops 2 and pushes 1 lowers the depth
    /// by one.
    /// </summary>
    public
    struct JAVA_BC_OPECODE_INFO
    {
        // 命令名（mnemonic）
        public String mnemonic;

        // 動作ID
        public int action_id;

        // 動作タイプ
        public short action_kind;

        // 使用バイト数
        public short used_bytes;

        // スタックサイズ 減数
        public short st_pop_size;

        // スタックサイズ 増数
        public short st_push_size;
    }
}
