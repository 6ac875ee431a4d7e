/*
 * Reads a class's list of implemented interfaces and turns each constant-pool index into a class
 * type through the shared CJadaConstantPool. It then writes the list as an implements or extends
 * clause. readBytes fills the interface infos that emit and patch walk, so it must run first.
 * patch attaches generic signatures from a superinterface signature chain to matching interface
 * types so that emit prints their type arguments, and it reports to standard error any interface
 * that got no signature.
 */
using System;
using System.Text ;
using System.Collections ;
using System.IO ;
using TorvaDor.Java.DisAssembler.ClassFile;
using TorvaDor.Java.Decompiler;
using TorvaDor.Java.Decompiler.Type;
using TorvaDor.Java.Collections;
using TorvaDor.Java.IO ;

namespace TorvaDor.Java.Decompiler.ClassFile
{
    public class CJadaInterface : CJavaInterface
    {
        public CJadaInterface( CJavaInterface parent , CJadaConstantPool constantpool ) : base( parent ) {
            this._constantpool = constantpool ;
        }

        public CJadaInterface( CJadaConstantPool constantpool ) : base( constantpool ) {
        }

        // @summterize
        // Clone this Object.
        // 
        public override	Object	Clone() {
            // The clone shares the same constant pool.
            return( new CJadaInterface( base.Clone() as CJavaInterface , this._constantpool as CJadaConstantPool ) ) ;
        }

        public void	emit( CJavaWriter jw ) {
            emit( CJavaSymbol.IDS_Implements , jw ) ;
            return ;
        }

        /// <summary>
        /// クラス宣言の次の行に "implements A, B" （インタフェースなら "extends"）を出力します。
        /// 総称型のシグネチャがあれば型引数も付けます。インタフェースが無ければ何も出力しません。
        /// </summary>
        public void	emit( string keyword , CJavaWriter jw ) {
            int	count = this._interfaces.Count ;
            if ( count == 0 ) {
                return ;
            }
            ISymboltable	symbol_tbl = (this._constantpool as CJadaConstantPool).Symboltable ;

            // WriteTab followed by an extra tab puts the clause one level deeper than the
            // declaration, for example "\timplements A, B".
            jw.WriteTab() ;
            jw.Write( "\t" + keyword + " " ) ;
            for ( int i = 0 ; i < count ; i ++ ) {
                if ( i != 0 ) {
                    jw.Write( ", " ) ;
                }
                CObjectType	type = ((CJadaInterfaceInfo)this._interfaces[i])._type ;
                CJadaClassTypeSignature	signature = type.getSignature() as CJadaClassTypeSignature ;
                if ( signature != null ) {
                    signature.emit( jw , symbol_tbl ) ;
                } else {
                    // An interface without a signature prints as a bare class name in the form
                    // chosen by OutClassName.
                    jw.Write( symbol_tbl.getClassName( type.getRealType() , CJavaDecompilerOption.OutClassName ) ) ;
                }
            }
            jw.WriteLine( "" ) ;
            return ;
        }

        public void	readBytes( BinaryReader br ) {
            int	count ;
            // readCount sets _count. Each pass reads one entry, keeps it, and resolves its index
            // through getClassType, which also records the type in the pool's used-class set; a
            // count of zero reads nothing.
            readCount( br ) ;

            CJadaInterfaceInfo	info ;
            uint		n ;

            CJadaConstantPool	constantpool = this._constantpool as CJadaConstantPool ;

            count = (int)_count ;

            if ( 0 < count ) {
                for ( n = (uint)count ; 0 < n ; n -- ) {
                    info = new CJadaInterfaceInfo() ;
                    this.readInterface( br , info ) ;

                    this._interfaces.Add( info ) ;

                    // The as-cast gives null whenever the resolved type is not a CObjectType.
                    info._type = constantpool.getClassType( (int)info._index ) as CObjectType ;
                }
            }

            return ;
        }

        public void patch( CJadaSuperinterfaceSignature interface_signatures ) {
            //  public List<T> :
            //  public <T> List< T extends Cloneable > :
            //
            //  public T clone return T
            //
            //  public synchronized List<E> add( E e ) throws NullPointerException
            //  
            //  remove(int index);
            //
            if ( interface_signatures != null) {
                // Each interface walks the signature chain from its head, and the first signature
                // that fits is attached. A signature with type parameters fits only if
                // isIdentifierOf matches the interface; any other signature is attached without
                // that check. A NullReferenceException skips that chain node.
                try {
                    int	count = this._interfaces.Count ;

                    ArrayList		arraylist = null ;

                    for ( int i = 0 ; i < count ; i ++ ) {
                        CObjectType	type = ((CJadaInterfaceInfo)this._interfaces[i])._type ;

                        bool	have = false ;
                        CJadaSuperinterfaceSignature	interface_signature = interface_signatures ;
                        while ( interface_signature != null ) {
                            CJadaClassTypeSignature	signature = (CJadaClassTypeSignature)interface_signature._class_type_signature ;

                            try {
                                if ( signature.hasType() == true ) {
                                    // <T . . . 
                                    // ... <X extends Comparable<? super Comparable>>
                                    if ( signature.isIdentifierOf( type ) != true ) {
                                        interface_signature = (CJadaSuperinterfaceSignature)interface_signature._next ;
                                        continue ;
                                    }
                                }
                                type.setSignature( signature ) ;
                                have = true ;	

                                break ;		// 安全第一ね｡｡

                            } catch ( NullReferenceException e1 ) {
                                ; // DO NOTHING
                            }
                            interface_signature = (CJadaSuperinterfaceSignature)interface_signature._next ;
                        }

                        // Interfaces that no signature fitted are collected so that they can be
                        // reported together.
                        if ( have == false ) {
                            if ( arraylist == null ) {
                                arraylist = new ArrayList() ;
                            }

                            arraylist.Add( type ) ;
                        }
                    }

                    if ( arraylist != null ) {
                        ISymboltable		symbol_tbl = (this._constantpool as CJadaConstantPool).Symboltable ;

                        // The report has two lines: every signature in the chain after "Signatures
                        // : ", then every unmatched class name after "Unmatch Types : ".
                        StringBuilder	msg = new StringBuilder() ;

                        msg.Append( "Signatures    : " ) ;

                        CJadaSuperinterfaceSignature	interface_signature = interface_signatures ;
                        while ( interface_signature != null ) {
                            CJadaClassTypeSignature	signature = (CJadaClassTypeSignature)interface_signature._class_type_signature ;

                            try {
                                msg.Append( signature.toString( symbol_tbl ) + " " ) ;
                            } catch ( NullReferenceException e1 ) {
                                ; // EMPTY
                            }

                            interface_signature = (CJadaSuperinterfaceSignature)interface_signature._next ;
                        }
                        msg.Append( Console.Out.NewLine ) ;

                        msg.Append( "Unmatch Types : " ) ;

                        count = arraylist.Count ;
                        for ( int i = 0 ; i < count ; i ++ ) {
                            msg.Append( symbol_tbl.getClassName( ((CType)arraylist[i]).getRealType(),1 ) + " " ) ;
                        }

                        Console.Error.WriteLine( msg.ToString() ) ;
                    }
                } catch ( NullReferenceException e1 ) {
                    CJadaDebugger.WriteLine( e1 ) ;
                }
            }

            return ;
        }
    }
}
