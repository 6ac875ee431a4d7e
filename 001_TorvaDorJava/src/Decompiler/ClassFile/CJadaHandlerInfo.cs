/*
 * Extends the disassembler's handler entry with _key, an object that travels with it. The copy
 * constructor resets _key to 0, and Clone copies it back, so clones keep the key.
 */
using TorvaDor.Java.DisAssembler.ClassFile;
using TorvaDor.Java.IO;

namespace TorvaDor.Java.Decompiler.ClassFile
{
    public class CJadaHandlerInfo : CJavaHandlerInfo
    {
        public object	_key ;

        public	CJadaHandlerInfo( CJavaHandlerInfo parent ) : base( parent ) {
            this._key = 0 ;
        }

        /// <summary>
        /// Exceptions 属性の一項目：定数プールの添字と、解決したクラスのキー
        /// </summary>
        public	CJadaHandlerInfo( int catch_type_index , object handler_key ) : base( catch_type_index ) {
            this._key = handler_key ;
        }

        public override	object	Clone() {
            CJadaHandlerInfo	info = new CJadaHandlerInfo( this ) ;

            info._key = this._key ;

            return( info ) ;
        }

    }
}
