using TorvaDor.Java.DisAssembler.ClassFile;
using TorvaDor.Java.IO;

namespace TorvaDor.Java.Decompiler.ClassFile
{
    public class CJadaHandlerInfo : CJavaHandlerInfo
    {
        /// <summary>
        /// Starts as a boxed integer zero; Clone copies it by reference.
        /// </summary>
        public object	_key ;

        public	CJadaHandlerInfo( CJavaHandlerInfo parent ) : base( parent ) {
            this._key = 0 ;
        }

        public override	object	Clone() {
            CJadaHandlerInfo	info = new CJadaHandlerInfo( this ) ;

            info._key = this._key ;

            return( info ) ;
        }

    }
}
