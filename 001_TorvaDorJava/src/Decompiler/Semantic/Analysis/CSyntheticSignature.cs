namespace TorvaDor.Java.Decompiler.Semantic.Analysis {
using System;
using System.Collections;
using TorvaDor.Collections;
using TorvaDor.Java.Collections;
using TorvaDor.Java.Decompiler.ClassFile;
using TorvaDor.Java.Decompiler.ClassFile.Attribute;
using TorvaDor.Java.Decompiler.Node;
using TorvaDor.Java.Decompiler.Node.Expression;
using TorvaDor.Java.Decompiler.Node.Statement;
using TorvaDor.Java.Decompiler.Type;
using TorvaDor.Java.DisAssembler;
using TorvaDor.Java.DisAssembler.ClassFile.Attribute;
using TorvaDor.Java.DisAssembler.ClassFile.Constant;

    /**
     * JADA用Javaのシンセティック・アトリビュート解析を行います。
     * @since       0.1.0
     */
    public sealed class CSyntheticSignature : CSemanticAnalysis
    {
        /// <summary>
        /// Set at the start of analyze; every lookup below reads it, so it must be set before any
        /// method is visited.
        /// </summary>
        private CSimpleHashtable _library;
        /// <summary>
        /// Maps a constructor's UniqueKey to its CJadaMethodInfo once that constructor has been
        /// analyzed; only constructors are added.
        /// </summary>
        private Hashtable _analyzed_ctor_cache = new Hashtable();

	    /**
	     * 解析を行います。
	     * @param CJadaClassFile 整形されたクラスファイル
	     */
	    public sealed override void analyze(CJadaClassFile class_file)
	    {
	        // This override replaces the base template, so _init, _wk_clear and analyze_field
	        // never run. Only the outer class's Status gates the method pass.
	        _library = class_file.Library;
		    analyze_class(class_file);
		    if (class_file.Status == 0) {
                analyze_method(  class_file);
		    }
	    }

	    /**
	     * 骨子クラスに対するシンセティック解析を行う。
	     * @param CJadaClassFile 整形されたクラスファイル
	     */
	    protected sealed override void analyze_class(CJadaClassFile class_file) {
            try {
                // A NullReferenceException here is swallowed, for example from a missing member
                // list or attribute set. That class then gets no attribute, but its inner classes
                // are still visited.
                if (class_file.Method.Count==0
                    && class_file.Field.Count==0
                    && class_file.Status==0
                    && class_file.ClassAttribute.hasAttribute(CJavaClassAttribute.Kind.synthetic) !=true) {
                    class_file.ClassAttribute.addAttribute( new CJavaSyntheticAttribute(class_file.ConstantPool) );
                }
            } catch( System.NullReferenceException ){ }

            // Inner classes are visited after their outer class here, but before it in
            // analyze_method.
            foreach ( object obj in  class_file.InnerClassFile) {
                try {
                    analyze_class(  ((CJadaClassFile)obj)  );
                } catch (System.InvalidCastException ex) {
                    CMethodDebugger.WriteLine( ex );
                }
            }
	    }

	    /**
	     * 特定したメソッドに対してシンセティック解析を行う。
	     * @param CJadaClassFile 整形されたクラスファイル
	     */
	    protected sealed override void analyze_method(CJadaClassFile class_file)
	    {
	        // 内部クラスの解析
            foreach (object obj in class_file.InnerClassFile) {
                try {
                    analyze_method(  ((CJadaClassFile)obj)  );
                } catch (System.InvalidCastException ex) {
                    CMethodDebugger.WriteLine( ex );
                }
            }

            // Methods are taken in list order. If a constructor's super or this call targets a
            // constructor not yet visited, that one is analyzed first through the library.
            CJadaMethod method = (class_file.Method as CJadaMethod);
            if (method != null) {
	            IEnumerator iterator = method.Methods.GetEnumerator();
	            if(iterator.MoveNext() == true){
		            do {
			            CJadaMethodInfo mthinfo = (iterator.Current as CJadaMethodInfo);
			            _analyzeMethodInfo(mthinfo);
		            } while(iterator.MoveNext() == true);
	            }
	        }
	    }

	    /**
	     * Synthtic フィールドに対する代入式を”提案”する。
	     * (意味解析用) synthetic field名に対して代入を行っている代入文の右式にsyntheticフィールドの性質を付与する。
	     * @param System.ArrayList CAssignExpressionを格納するコレクション
	     */
        private void _analyzeSyntheticFieldAssign(System.Collections.ArrayList assign_expr_list) {
            // For each assignment whose left side is a field, the field is looked up in the
            // library by its reference key. If the field is synthetic and the right side is a
            // local variable, that variable is flagged: for this.f = p with f synthetic, p gets
            // eSynthetic. Fields missing from the library are skipped. A list entry that is not a
            // CAssignExpression ends the whole scan through the InvalidCastException handler.
            bool  TO_ADD         = true;
            try {
                CExpression             right;
                CJadaFieldInfo          field_info;
                CExpression             left;
                CAssignExpression 	    assign;
                foreach ( object obj in  assign_expr_list) {
                    assign   = ((CAssignExpression)obj);
                    left     = assign.LeftExpression ;
                    if (left.isIdentifierOf((int)CExpression.eID.eField) == true){
		                CJadaReference ref_key = (left as CFieldExpression).Reference;
                        field_info       = _library.getValue(ref_key.UniqueKey)as CJadaFieldInfo;

                        if (field_info!=null && field_info.isSynthetic() == TO_ADD) {
                            right           = assign.RightExpression;
    		                if(right.isIdentifierOf((int)CExpression.eID.eVariable) == true){
	    			            (right as CVariableOperator).getLocalInfo().addKind((int)CJadaLocalVariableInfo.BitKinds.eSynthetic);
		                    }
                        }
                    }
                }
            } catch (System.InvalidCastException ex) {
                CMethodDebugger.WriteLine( ex );
            }
        }

 	    /**
	     * コンストラクタに対してシンセティック解析を行う。
	     * @param CJadaMethod   コンストラクタを格納するオブジェクト
	     */
        private void _analyzeCtor(CJadaMethodInfo ctor_method) {
            bool TO_ANALYZE   = true;

	        CBlockStatement block_stmt    = (CBlockStatement)   ctor_method.BlockStatement;
	        ArrayList       stmt_list     = new ArrayList();
	        CCallStatement  call_stmt     = null;
	        int   stmt_length   ;
	        int   i ;
	        // Collects every call statement in the constructor body; the loop stops at the first
	        // one whose expression is a super or this constructor call. If there is none, i
	        // reaches stmt_length and nothing is propagated.
	        block_stmt.setStatement(  stmt_list ,  (int)CStatement.eID.eCall  );
	        try {
		        stmt_length  = stmt_list.Count;
		        for(i = 0 ; i < stmt_length ; i ++){
			        call_stmt = stmt_list[i] as CCallStatement ;
			        if(call_stmt.Expression.isIdentifierOf((int)CExpression.eID.eSuperCtorCall) == TO_ANALYZE
				        || call_stmt.Expression.isIdentifierOf((int)CExpression.eID.eThisCtorCall) == TO_ANALYZE ){
				        break ;
			        }
		        }
		        if (i >= stmt_length) {
		            return ;
		        }
		        CCtorCallExpression expr       = call_stmt.Expression as CCtorCallExpression;
		        ArrayList       actual_args    = expr.ActualArguments;
	            // The called constructor must be analyzed before its flags can be read. A cached
	            // one is used as is. One found in the library is analyzed now, recursively, and
	            // then read back from the cache. One missing from both ends the analysis.
	            object signature = expr.Reference.UniqueKey;
	            CJadaMethodInfo super_ctor;
	            if (_analyzed_ctor_cache.ContainsKey(signature) == TO_ANALYZE){
	                super_ctor = _analyzed_ctor_cache[signature] as CJadaMethodInfo;
	            } else if(_library.ContainsKey(signature) == TO_ANALYZE) {
	                _analyzeMethodInfo( (_library[signature] as CJadaMethodInfo) );
	                super_ctor = _analyzed_ctor_cache[signature] as CJadaMethodInfo;
	            } else {
	                return ;
	            }
	            ArrayList super_args = super_ctor.Arguments;
	            ArrayList ctor_args  = ctor_method.Arguments;
	            // A kind 16 propagates from the called constructor's argument j to whichever
	            // argument of this constructor is the same local variable as the actual
	            // argument j.
	            for(int j = 0 ; j < super_args.Count ; j ++){
	                // For example, take super(a, b) where the called constructor flags its second
	                // argument and b is this constructor's third argument: the third argument gets
	                // eSynthetic. An actual argument that is an expression rather than a variable
	                // is skipped.
	                if ((super_args[j] as CJadaLocalVariableInfo).isKind((int)CJadaLocalVariableInfo.BitKinds.eSynthetic) == TO_ANALYZE) {
	                    CVariableOperator actual = actual_args[j] as CVariableOperator;
	                    if (actual != null) {
	                        for(int k = 0 ; k < ctor_args.Count ; k ++){
	                            if (actual.getLocalInfo().equal(ctor_args[k]) == TO_ANALYZE) {
	                                (ctor_args[k] as CJadaLocalVariableInfo).addKind((int)CJadaLocalVariableInfo.BitKinds.eSynthetic);
	                            }
	                        }
	                    }
	                }
	            }
            } catch (System.NullReferenceException) {
                // A null anywhere in the walk ends the analysis silently, for example a missing
                // block or a called constructor that never reached the cache.
                return ;
            }
	    }

	    /**
	     * メソッドに対してシンセティック解析を行う。
	     * @param CJadaMethodInfo   コンストラクタを格納するオブジェクト
	     */
        private void _analyzeMethodInfo(CJadaMethodInfo method) {
            bool TO_ANALYZE   = true;
            // A null method, or a constructor already in the cache, is skipped; this also keeps
            // the recursion from _analyzeCtor from repeating work.
            if (method != null
                && _analyzed_ctor_cache.ContainsKey(method.Reference.UniqueKey) !=TO_ANALYZE) {

		        IEnumerator   arg_iterator    = method.Arguments.GetEnumerator();
		        CJadaLocalVariableInfo variable_info = null ;
		        CType         variable_type   = null ;
		        TorvaDor.Java.DisAssembler.ClassFile.CJavaClassFile class_file     = null ;
        		if(arg_iterator.MoveNext() == TO_ANALYZE){
                    do {
		                variable_info = (arg_iterator.Current as CJadaLocalVariableInfo)  ;
                        // Arguments whose type is not an object type give null here and are
                        // skipped; an object type is looked up in the library by its real type.
                        variable_type = (variable_info.getType() as CObjectType);
		                if (variable_type != null) {
			                object              signature     = variable_type.getRealType();
		                    if(_library.ContainsKey(signature) == TO_ANALYZE) {
			                    class_file = (_library.getValue(signature) as TorvaDor.Java.DisAssembler.ClassFile.CJavaClassFile);
			                    if( class_file!=null && class_file.isSynthetic() == TO_ANALYZE ) {
				                    variable_info.addKind((int)CJadaLocalVariableInfo.BitKinds.eSynthetic);
			                    }
		                    }
		                }
                    } while(arg_iterator.MoveNext() == TO_ANALYZE);
                }

                // Only methods carrying the init-method name get the assignment and
                // constructor-call analysis. Such a constructor enters the cache only after both
                // steps, so a caller that reads it from the cache sees its final flags.
                if (method.Reference.toStringOfName(0).CompareTo(CJavaSymbol.IDS_NameInitMethod) == 0 ) {
                    CBlockStatement block_statement = (CBlockStatement) method.BlockStatement;
                    if (block_statement!=null) {
                        ArrayList      assign_expr_list = new ArrayList();
                        block_statement.setExpression( assign_expr_list , (int)CExpression.eID.eAssign );
                        _analyzeSyntheticFieldAssign( assign_expr_list );
                    }
		            _analyzeCtor(method);
		            _analyzed_ctor_cache.Add(method.Reference.UniqueKey , method as object);
	            }
	        }
	    }
    }
}
