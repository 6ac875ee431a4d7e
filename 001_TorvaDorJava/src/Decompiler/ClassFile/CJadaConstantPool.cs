using System;
using System.IO;
using System.Collections;
using TorvaDor.Collections;
using TorvaDor.IO;
using TorvaDor.Java.IO;
using TorvaDor.Java.Decompiler.Type;
using TorvaDor.Java.Decompiler.ClassFile.Constant;
using TorvaDor.Java.DisAssembler.ClassFile;
using TorvaDor.Java.DisAssembler.ClassFile.Constant;
using TorvaDor.Java.Collections;


namespace TorvaDor.Java.Decompiler.ClassFile
{
    // <summary>
    //   This class defines the methods that a JDK constant pool
    //   implements.  A constant pool implements a table.  The size of
    //   the table and the self-descriptive tag at each entry is stored
    //   in the class file.
    // </summary>
    public class CJadaConstantPool : CJavaConstantPool
    {
        // モジュール変数
        protected CObjectType	_type_this_class ;
        protected CObjectType	_type_super_class ;
        protected CSimpleHashtable	_library ;
        protected ISymboltable	_symbol_tbl ;
        /// <summary>
        /// Used as a set: the keys are the real-type keys of resolved object types, and every value
        /// is null.
        /// </summary>
        protected Hashtable	_using_class_tbl ;

        // <summary>
        // class constructor
        // </summary>
        // <returns>instance object</returns>
        // <param name="parent">the instance object as from parendt</param>
        // <param name="symbol_tbl">symbol table</param>
        // 
        public	CJadaConstantPool( CJavaConstantPool parent , ISymboltable symbol_tbl) : base( parent ) {
            _symbol_tbl = symbol_tbl ;
            // Each new pool starts with an empty used-class set.
            _using_class_tbl = new Hashtable() ;

            return ;
        }

        // <summary>
        //   class constructor
        // </summary>
        // <returns>instance object</returns>
        // <param name="symbol_tbl">symbol table</param>
       // 
        public	CJadaConstantPool( ISymboltable symbol_tbl) {
            _symbol_tbl = symbol_tbl ;
            _using_class_tbl = new Hashtable() ;
        }

        // <summary>
        //   readEntry reads the entries into the decompiler's constants; a UTF-8 entry keeps its
        //   text in the symbol table.
        // </summary>
        protected override CJavaConstant _createEntry( int tag ) {
            switch( tag ) {
            case (int)CJavaConstant.Tags.eUtf8 :				return( new CJadaConstantUtf8( _symbol_tbl ) ) ;
            case (int)CJavaConstant.Tags.eInteger :				return( new CJadaConstantInteger() ) ;
            case (int)CJavaConstant.Tags.eFloat :				return( new CJadaConstantFloat() ) ;
            case (int)CJavaConstant.Tags.eLong :				return( new CJadaConstantLong() ) ;
            case (int)CJavaConstant.Tags.eDouble :				return( new CJadaConstantDouble() ) ;
            case (int)CJavaConstant.Tags.eClass :				return( new CJadaConstantClass() ) ;
            case (int)CJavaConstant.Tags.eString :				return( new CJadaConstantString() ) ;
            case (int)CJavaConstant.Tags.eFieldRef :			return( new CJadaConstantFieldRef() ) ;
            case (int)CJavaConstant.Tags.eMethodRef :			return( new CJadaConstantMethodRef() ) ;
            case (int)CJavaConstant.Tags.eInterfaceMethodRef :	return( new CJadaConstantInterfaceMethodRef() ) ;
            case (int)CJavaConstant.Tags.eNameAndType :			return( new CJadaConstantNameAndType() ) ;
            }
            return( base._createEntry( tag ) ) ;
        }


        // <summary>
        //   duplicate an instance object from me.
        // </summary>
        // 
        public override	Object	Clone() {
            // The copy goes through the two-argument constructor, so it shares the symbol table
            // but starts with an empty used-class set and no library or this/super types.
            return(	new CJadaConstantPool( base.Clone() as CJavaConstantPool , _symbol_tbl ) ) ;
        }

        // <summary>
        //   get a hash-symbol-table object.
        // </summary>
        // 
        public ISymboltable	Symboltable {
            get { return( this._symbol_tbl ) ; }
        }

        public CSimpleHashtable	Library {
            get { return( this._library ) ; }
        }

        public CObjectType	ThisClassType {
            get { return( this._type_this_class ) ; }
            set { this._type_this_class = value ; }
        }

        /// <summary>
        /// Returns the real-type key of this class, or null until ThisClassType or set() has
        /// supplied it.
        /// </summary>
        public Object	ThisClassKey {
            get {
                CObjectType t = this._type_this_class ;
                if ( t != null ) {
                    return( t.getRealType() ) ;
                } else {
                    return( null ) ;
                }
            }
        }

        /// <summary>
        /// Stores the given type as the super class type and returns nothing.
        /// </summary>
        public void	get_SuperClassType( CObjectType type_super_class ) {
            _type_super_class = type_super_class ;
        }

        public CObjectType	SuperClassType {
            get { return( this._type_super_class ) ; }
        }

        public Object	SuperClassKey {
            get {
                CObjectType t = this._type_super_class ;
                if ( t != null ) {
                    return( t.getRealType() ) ;
                } else {
                    return( null ) ;
                }
            }
        }

        // <summary>
        //   turn in ldc, ldcw, ldc2_2 opecode
        // </summary>
        // 
        protected	Object	_setGetValue( int index ) {
            // A UTF-8 entry yields its text key and a class entry yields the real type of its
            // resolved class. Any other entry is cast to IJadaConstantValue and returns its cached
            // key if it has one. If the cast fails, the exception is logged and null is returned.
            try {
                CJavaConstant constant = (CJavaConstant)this._entrys[index] ;

                switch( constant.getTag() ) {
                    case CJavaConstants.TAG_UTF8:		//  +1
                        return( this.getUtf8Key( index ) ) ;

                    case CJavaConstants.TAG_CLASS:	//  +7
                        return( this._setGetClassEntry(index).getRealType() ) ;
                }

                IJadaConstantValue value = (IJadaConstantValue)constant ;
                if ( value  != null ) {
                    Object key = value.getValueKey() ;
                    if ( key  != null ) {
                        return( key ) ;
                    }
                }

                // Subtracting 3 maps the class-file tags: Integer 3, Float 4 and String 8 become
                // cases 0, 1 and 5 and go to _setValue, while Long 5 and Double 6 become cases 2
                // and 3 and go to _setValue2Entry; for example, a Long gives 5 - 3 = 2.
                switch( constant.getTag() - 3 ) {
                    case 0:
                    case 1:
                    case 5:		// 3 ... 9 - 3
                        return( this._setValue(index) ) ;

                    case 2:		// 5 - 3
                    case 3:		// 6 - 3
                        return( this._setValue2Entry(index) ) ;

                    case 4:		// 8 - 3
                        return( null ) ;
                }
            } catch ( InvalidCastException e1 ) {
                CJadaDebugger.WriteLine( e1 ) ;
            }
            return( null ) ;
        }

        // <summary>
        //   turn in getstatic， get field， invoke instance opecodes
        // </summary>
        //
        protected	CType	_setGetClassEntry( int index ) {
            // The type is cached on the class entry, and callers receive a clone so that their
            // changes leave the cache untouched. An empty name returns null and caches nothing.
            CType		t_class ;

            // アクセスキー登録
            IJadaConstantClass ref_class = (IJadaConstantClass)this._entrys[index] ;
            if ( ref_class != null ) {
                t_class = ref_class.getClassType() ;
                if ( t_class != null ) {
                    return( t_class.Clone() as CType ) ;
                }
            }

            string strClassName = this.toUtf8( index ) ;
            if ( strClassName.Length == 0 ) {
                return( null ) ;
            }

            // A name starting with '[' is an array descriptor and is parsed as one; any other name
            // is an internal class name and is registered directly.
            if ( strClassName[0] == '[' ) {
                t_class = new CJadaDescriptor( strClassName ).resolveType( this._symbol_tbl ) ;
            } else {
                t_class = new CObjectType( this._symbol_tbl.AddClassName( strClassName ) ) ;
            }
            ref_class.setClassType( t_class ) ;

            // Only object types go into the used-class set, and each key goes in once.
            if ( t_class.isKindOf( CType.ObjectType ) == true ) {
                object key = t_class.getRealType() ;
                if ( this._using_class_tbl.ContainsKey( key ) == false ) {
                    this._using_class_tbl.Add( key ,null ) ;
                }
            }

            return( t_class.Clone() as CType ) ;
        }

        // <summary>
        //   turn in ldc, ldcw with class
        // </summary>
        protected	CType	_setGetClassTypeEntry( int index ) {
            // Unlike _setGetClassEntry, this always parses the entry text as a descriptor and has
            // no empty-text check; _setGetFieldRefEntry calls it with a field's descriptor index.
            CType		t_class ;

            IJadaConstantClass ref_class = (IJadaConstantClass)this._entrys[index] ;
            if ( ref_class != null ) {
                t_class = ref_class.getClassType() ;
                if ( t_class != null ) {
                    return( t_class.Clone() as CType ) ;
                }
            }

            t_class = new CJadaDescriptor( this.toUtf8( index ) ).resolveType( this._symbol_tbl ) ;
            ref_class.setClassType( t_class ) ;

            if ( t_class.isKindOf( CType.ObjectType ) == true ) {
                object key = t_class.getRealType() ;
                if ( this._using_class_tbl.ContainsKey( key ) == false) {
                    this._using_class_tbl.Add( key ,null ) ;
                }
            }

            return( t_class.Clone() as CType ) ;
        }


        // <summary>
        //   turn in getstatic， get field， invoke instance opecode
        // </summary>
        //
        protected	CJadaReference	_setGetNameAndTypeEntry( int index ) {
            // NameAndType carries no class, so the member is registered under an empty class name.
            // The reference built here is cached on the entry and a clone is returned.
            CJadaReference	ref_field ;

            CJadaConstantNameAndType constant = this._entrys[index] as CJadaConstantNameAndType ;
            if ( constant != null ) {
                ref_field = constant.getReference() ;
                if ( ref_field != null ) {
                    return( ref_field.Clone() as CJadaReference ) ;
                }
            }

            int	offset_name = constant.getName() ;
            int	offset_desr = constant.getType() ;

            String	descriptor = toUtf8( offset_desr ) ;
            // A descriptor starting with '(' is a method descriptor, such as "(I)V"; anything
            // else, such as "I", describes a field.
            if ( descriptor[0] == '(' ) {
                CJadaInvokeReference	ref_invoke = this._setGetMethodRefEntry( "" , offset_name , offset_desr ) ;

                constant.setReference( ref_invoke ) ;

                return( ref_invoke.Clone() as CJadaReference ) ;

            } else {
                ref_field = this._setGetFieldRefEntry( "" , offset_name , offset_desr ) ;

                constant.setReference( ref_field ) ;

                return( ref_field.Clone() as CJadaReference ) ;
            }
        }

        protected	CJadaReference	_setGetFieldRefEntry( String class_name , int name_index , int descriptor_index ) {

            // Builds a new, uncached reference each time; the callers decide where it is stored.
            CJadaReference		ref_field = new CJadaReference( this._symbol_tbl ) ;

            String	name = this.toUtf8( name_index ) ;
            String 	descriptor = this.toUtf8( descriptor_index ) ;

            // The descriptor text and the field name are both registered, and the name is scoped
            // by class_name.
            ref_field.Descriptor = this._symbol_tbl.Add( descriptor ) ;

            ref_field.Name = this._symbol_tbl.AddFieldName( class_name , name ) ;

            // フィールドクラスは、単独でしか記載されないから登録してＯＫ
            // ldc, ldc2_w で参照されるクラスも同じく ...
            CType		type_class = this._setGetClassTypeEntry( descriptor_index ) ;
            ref_field.Type = type_class ;

            // アクセスキー登録
            getUtf8Key( name_index ) ;

            return( ref_field ) ;
        }

        //   "java/lang/AbstractStringBuilder" , "insert" , "(I" C ")Ljava/lang/AbstractStringBuilder;"

        protected	CJadaInvokeReference	_setGetMethodRefEntry( String class_name , int name_index , int descriptor_index ) {
            //   "java/lang/AbstractStringBuilder" , "insert" , "(I" C ")Ljava/lang/AbstractStringBuilder;"

            CJadaInvokeReference	ref_method = new CJadaInvokeReference(this._symbol_tbl) ;

            // The argument list and the return Type are both taken from the same parsed
            // descriptor.
            String	name = this.toUtf8( name_index ) ;
            String	descriptor = this.toUtf8( descriptor_index ) ;

            ref_method.Descriptor = this._symbol_tbl.Add( descriptor ) ;
            ref_method.Name = this._symbol_tbl.AddMethodName( class_name , name ) ;

            CJadaDescriptor	desr = new CJadaDescriptor( descriptor ) ;
            ref_method.Arguments = desr.resolveInvokeArguments( this._symbol_tbl ) ;
            ref_method.Type = desr.resolveType( this._symbol_tbl ) ;

            // 引数と戻り値のクラスも import の対象として登録する
            ArrayList	used_types = new ArrayList() ;
            if ( ref_method.Arguments != null ) {
                used_types.AddRange( ref_method.Arguments ) ;
            }
            used_types.Add( ref_method.Type ) ;
            // Each object-typed argument and the return type join the used-class set once; null
            // entries are skipped.
            foreach ( CType t in used_types ) {
                if ( t != null && t.isKindOf( CType.ObjectType ) == true && this._using_class_tbl.ContainsKey( t.getRealType() ) == false ) {
                    this._using_class_tbl.Add( t.getRealType() , null ) ;
                }
            }

            // アクセスキー登録
            getUtf8Key( name_index ) ;

            return( ref_method ) ;
        }

        protected	CJadaReference	_setReference( int index ) {
            CJadaReference	ref_get ;

            // アクセスキー登録
            IJadaConstantReference ref_const = this._entrys[index] as IJadaConstantReference ;
            if ( ref_const != null ) {
                ref_get = ref_const.getReference() ;
                if ( ref_get != null ) {
                    return( ref_get.Clone() as CJadaReference ) ;
                }
            }
            CJavaConstant const_cjavaconst = (CJavaConstant)ref_const ;



            CType	type_class = _setGetClassEntry( ((IJavaConstantClass)ref_const).getClass() ) as CType ;
            // A class entry with an empty name gives null, and the unknown-type key stands in for
            // it here so that ClassType is never null.
            if ( type_class == null ) {
                type_class = new CObjectType( CSymboltable.KeyTypeUnknown ) ;
            }

            // _setGetNameAndTypeEntry returns a clone, so setting ClassType and Name below leaves
            // the NameAndType entry's cached reference unchanged.
            ref_get = this._setGetNameAndTypeEntry( ((IJavaConstantNameAndType)ref_const).getNameAndType() ) ;
            ref_get.ClassType = type_class ;

            String	class_name = ref_get.toStringOfClass( 5 ) ;

            // Field references register the name with AddFieldName and all other references with
            // AddMethodName, each scoped by the owner class's name.
            if ( const_cjavaconst.getTag() == CJavaConstants.TAG_FIELDREF ) {
                String	name = ref_get.toStringOfName(0) ;
                ref_get.Name = this._symbol_tbl.AddFieldName( class_name , name ) ;
            } else {
                String	name = ref_get.toStringOfName(0) ;
                ref_get.Name = this._symbol_tbl.AddMethodName( class_name , name ) ;
            }

            ref_const.setReference( ref_get ) ;

            return( ref_get.Clone() as CJadaReference ) ;
        }

        //   turn in ldc, ldcw opecode then it returns Value pair.
        //   if does not exist, create in Value.
        // 
        protected	Object	_setValue( int index ) {
            Object	value ;

            // The key is the symbol-table entry for the constant's ldc text, and it is cached on
            // the entry.
            IJadaConstantValue	ref_const = (IJadaConstantValue)this._entrys[index] ;
            if ( ref_const != null ) {
                value = ref_const.getValueKey() ;
                if ( value != null ) {
                    return( value ) ;
                }
            }

            string	ldcValue = this.toLdc( index ) ;
            value = this._symbol_tbl.Add( ldcValue ) ;

            ref_const.setValueKey( value ) ;

            return( value ) ;
        }

        //   turn in ldc_2w （long ,double）opecode.
        //   Return Value pair, if does not exist, create in value.
        // 
        protected	Object	_setValue2Entry( int index ) {
            Object	value ;
            IJadaConstantValue	ref_const = (IJadaConstantValue)this._entrys[index] ;
            if ( ref_const != null ) {
                value = ref_const.getValueKey() ;
                if ( value != null ) {
                    return( value ) ;
                }
            }

            string	ldcValue = this.toLdc( index ) ;
            value = this._symbol_tbl.Add( ldcValue ) ;

            ref_const.setValueKey( value ) ;

            // Long and double constants take two constant-pool slots, so the slot after them
            // receives the same key and a lookup of either slot finds it; for example, a long at
            // 10 also fills 11.
            ref_const = this._entrys[index + 1] as IJadaConstantValue ;
            ref_const.setValueKey( value ) ;		// 他にダミー

            return( value ) ;
        }


        // public class method
        // <summary>
        //   文字列で書き込む
        // </summary>
        // 
        public virtual	void	emit( CJavaWriter jw ) 
        {
            TextWriter	tw = jw as TextWriter ;

            jw.TabbedWriteLine( "//" ) ;
            // Index 0 of a class-file constant pool is unused, so the stated count is _count - 1
            // and the loop starts at 1.
            jw.TabbedWriteLine( string.Format( "// $ConstantPool Count : {0}" , this._count - 1 ) ) ;
            jw.TabbedWriteLine( "//" ) ;

            int	count = this._entrys.Count ;
            for ( int i = 1 ; i < count ; i ++ ) {
                try {
                    CJavaConstant	elem = this[i] ;

                    jw.TabbedWrite( "// " ) ;
                    // Each line is "// " followed by the index right-aligned in five characters.
                    // If a cast fails after this point, the line is left partly written and the
                    // exception is logged.
                    tw.Write( "{0,5}: ", i ) ;

                    elem.emit( jw ) ;

                    jw.WriteLine( "" ) ;

                } catch ( InvalidCastException e1 ) {
                    CJadaDebugger.WriteLine( e1 ) ;
                }
            }
        }

        /// <summary>
        /// This is the only place where _library is assigned.
        /// </summary>
        public void	set( ISymboltable symbol_tbl , CSimpleHashtable library , CObjectType this_class_type , CObjectType super_class_type ) {
            this._type_this_class = this_class_type ;
            this._type_super_class = super_class_type ;
            this._library = library ;
            this._symbol_tbl = symbol_tbl ;
        }

        public	object	getUtf8Key( int index ) {
            object		key = null ;

            // The hard cast throws InvalidCastException for a non-UTF-8 index, and this method
            // does not catch it. The key is cached in the entry's _utf8_key.
            CJadaConstantUtf8	constant = (CJadaConstantUtf8)this._entrys[index] ;

            if ( constant != null ) {
                key = constant._utf8_key ;
                if ( key != null ) {
                    return( key ) ;
                }
            }

            object		value = this._symbol_tbl.Add( this.toUtf8( index ) ) ;
            constant._utf8_key = value ;

            return( value ) ;
        }

        //   turn in ldc, ldcw opecode, Value pair.
        //   if does not exist, create in value
        //   return <Object::value>
        // 
        public	object	getValueKey( int	index ) {
            return( _setGetValue( index ) ) ;
        }

        //   return <CType::value_type>
        // 
        public	CType	getValueType( int	index ) {
            // UTF-8 and class entries are resolved as descriptor types; any other entry reports
            // its own value type.
            switch( ((CJavaConstant)this._entrys[index]).getTag() ) {
                case CJavaConstants.TAG_UTF8:		//  +1
                case CJavaConstants.TAG_CLASS:	//  +7
                    return( this._setGetClassTypeEntry(index).Clone() as CType ) ;
            }

            return( (this._entrys[index] as IJadaConstantValue).getType() ) ;
        }

        /// <summary>
        /// Accepts plain internal class names, while getClassTypeL always parses the entry as a
        /// descriptor.
        /// </summary>
        public	CType	getClassType( int index ) {
            return( this._setGetClassEntry( index ) ) ;
        }

        public	CType	getClassTypeL( int index ) {
            return( this._setGetClassTypeEntry( index ) ) ;
        }

        // <summary>
        //   ある情報の参照を返す
        // </summary>
        // 
        public	object	getReference( int	index ) {
            try {
                CJadaReference	ref_get ;

                // A cached reference is returned as a clone. Otherwise a NameAndType entry and the
                // class-qualified references take separate resolvers, and a failed cast is logged
                // and yields null.
                IJadaConstantReference ref_const = (IJadaConstantReference)this._entrys[index] ;

                ref_get = ref_const.getReference() ;
                if ( ref_get == null ) {
                    CJavaConstant const_cjavaconst = (CJavaConstant)(ref_const as CJavaConstant) ;

                    if ( CJavaConstants.TAG_NAMEANDTYPE == const_cjavaconst.getTag() ) {
                        return( this._setGetNameAndTypeEntry(index) ) ;
                    } else {
                        return( this._setReference(index) ) ;
                    }
                }

                // アクセスキー登録
                return( ref_get.Clone() ) ; 

            } catch ( InvalidCastException e1 ) {
                CJadaDebugger.WriteLine( e1 ) ;
            }
            return( null ) ;
        }

        /// <summary>
        /// Uses the same dispatch as getReference, but a cached reference comes back uncloned, so
        /// changes made by the caller change the cache.
        /// </summary>
        public	object	getReferenceWithoutClassL( int	index ) {
            CJadaReference	ref_get ;

            try {
                IJadaConstantReference	ref_const = (IJadaConstantReference)this._entrys[index] ;

                ref_get = ref_const.getReference() ;
                if ( ref_get == null ) {
                    CJavaConstant const_cjavaconst = (CJavaConstant)(ref_const as CJavaConstant) ;

                    if ( CJavaConstants.TAG_NAMEANDTYPE == const_cjavaconst.getTag() ) {
                        ref_get = this._setGetNameAndTypeEntry(index) ;
                    } else {
                        ref_get = this._setReference(index) ;
                    }
                }

                return( ref_get ) ;

            } catch ( InvalidCastException e1 ) {
                CJadaDebugger.WriteLine( e1 ) ;
            }
            return( null ) ;
        }

        public	void	setAllClassKey( Hashtable	hash_table ) {
            // Copies every recorded class key into hash_table with the key also as its value and
            // skips keys already there; testing MoveNext first lets an empty set add nothing.
            IDictionaryEnumerator	t = this._using_class_tbl.GetEnumerator() ;

            if ( t.MoveNext() ) {
                do {
                    object key = t.Key ;

                    if ( hash_table.ContainsKey( key ) == false ) {
                        hash_table.Add( key ,key ) ;
                    }
                } while ( t.MoveNext() ) ;
            }

            return ;
        }

        /// <summary>
        /// The owner class is given explicitly: the name is scoped by it and ClassType comes from
        /// it. The result is not cached on any entry.
        /// </summary>
        public	CJadaReference	setField( String class_name ,
                                          int name_index ,
                                          int descriptor_index ) {
            CJadaReference	ref_field ;

            ref_field = this._setGetFieldRefEntry( class_name , name_index , descriptor_index ) ;

            ref_field.ClassType = new CObjectType( this._symbol_tbl.AddClassName( class_name ) ) ;

            return( ref_field ) ;
        }

        //   "java/lang/AbstractStringBuilder" , "insert" , "(I" C ")Ljava/lang/AbstractStringBuilder;"

        public	CJadaInvokeReference	setMethod( String class_name , int name_index , int descriptor_index ) {
            CJadaInvokeReference	ref_method ;

            ref_method = this._setGetMethodRefEntry( class_name , name_index , descriptor_index ) ;
            // As with setField, the owner type comes from class_name, and the method reference is
            // not cached.
            ref_method.ClassType = new CObjectType( this._symbol_tbl.AddClassName( class_name ) ) ;

            return( ref_method ) ;
        }


        public	void	dbgPrint() {
     }

    }

}
