using System;
using System.Collections;
using TorvaDor.Java.Collections;
using TorvaDor.Control.Flow;
using TorvaDor.Control.Flow.Data;
using TorvaDor.Java.DisAssembler.ClassFile.Attribute;
using TorvaDor.Java.Decompiler;
using TorvaDor.Java.Decompiler.ClassFile;
using TorvaDor.Java.Decompiler.ClassFile.Attribute;
using TorvaDor.Java.Decompiler.Type;
using TorvaDor.Java.Decompiler.Flow;
using TorvaDor.Java.Decompiler.Interpreter;
using TorvaDor.Java.Decompiler.Hierarchical;
using TorvaDor.Java.Decompiler.Node;
using TorvaDor.Java.Decompiler.Node.Statement;

namespace TorvaDor.Java
{
	/// <summary>
	/// Jadaパッケージに定義されているクラスを解析するクラスです。
	/// </summary>
	public class CMethodDecompiler
	{
		private bool _dataflow_flag = false;

		/// <summary>
		/// 今解析中のクラスのメソッドのCJadaMethodInfoオブジェクト
		/// </summary>
		private CJadaMethodInfo _now_method = null;

		/// <summary>
		/// 解析中のクラスの定数プールセットのCJadaConstantPoolオブジェクト
		/// </summary>
		private CJadaConstantPool _constantpool = null;

		/// <summary>
		/// 解析中のメソッドの作業オブジェクトセットのCTableManagerオブジェクト
		/// </summary>
		private CTableManager _table_set = null;

		/// <summary>
		/// 解析中のメソッドの制御フローグラフを生成するCControlAnalyzerオブジェクト
		/// </summary>
		private CControlAnalyzer _control = null;

		/// <summary>
		/// 解析中のメソッドの基本ブロック毎のシンボリック実行を行なうCGlobalSymbolicAnalysisオブジェクト
		/// </summary>
		private CGlobalSymbolicAnalysis _symbolic = null;

		/// <summary>
		/// 解析中のメソッドのブロックを作成するCBlockCreatorオブジェクト
		/// </summary>
		private CBlockCreator _block_creator = null;

		/// <summary>
		/// 解析中のメソッドのスコープを解析するCScopeAnalysisオブジェクト
		/// </summary>
		private CScopeAnalysis _scope = null;

		/// <summary>
		/// 解析中のメソッドのgotoの削除を行なうCGotoAnalysisオブジェクト
		/// </summary>
		private CGotoAnalysis _goto = null;

		/// <summary>
		/// 解析中のメソッドの解析結果ステートメントを生成するCStatementConvertorオブジェクト
		/// </summary>
		private CStatementConvertor _stmt_convertor = null;


		/// <summary>
		/// 逆コンパイルクラスの新しいインスタンスを初期化します。
		/// </summary>
		public CMethodDecompiler()
		{
			_now_method = null;
			_constantpool = null;
			_table_set = null;

			_control = new CControlAnalyzer();
			_symbolic = new CGlobalSymbolicAnalysis();
			_block_creator = new CBlockCreator();
			_scope = new CScopeAnalysis();
			_goto = new CGotoAnalysis();
			_stmt_convertor = new CStatementConvertor();

			//メソッドフローチャートをコンソールに表示するかどうか
			_symbolic.SaveCodeFlag = (CJavaDecompilerOption.outByteInfoOf((int)CJavaDecompilerOption.BitOut.BIT_BYTECODE) != 0) ? true : false;
			// The two VisitSign values are kept distinct; their meaning lies with CBlockCreator
			// and CScopeAnalysis.
			_block_creator.VisitSign = 13;
			_scope.VisitSign = 14;
		}


		/// <summary>
		/// 設定されたメソッドにCJadaCodeAttribute属性を追加し、続けて
		/// キャッシュ属性を作成します。
		/// </summary>
		/// <param name="set_mth">コード属性を作成するメソッド情報オブジェクト
		/// </param>
		public void makeSetAbstractInfo(CJadaMethodInfo set_mth)
		{
			//method属性よりメンバを追加
			try
			{
				// Methods without code get a fresh code attribute so their argument table can
				// still be built; the constant pool must already be set with set_ConstantPool or
				// the attribute receives null.
				CJadaCodeAttribute cache = new CJadaCodeAttribute(set_mth);
				cache.ConstantPool = _constantpool;
				set_mth.addAttribute(cache);
				// _now_method and _table_set must be assigned before the next call, because
				// _makeLocalVariableTableArgumentOnly reads the method reference and the symbol
				// table from them.
				_now_method = set_mth;
				_table_set = cache.Tables;
				_makeLocalVariableTableArgumentOnly(cache);
			}
			catch(Exception e)
			{
				// Any failure is only logged, so the method may be left with a code attribute but
				// without an argument table.
				CMethodDebugger.WriteLine(e);
			}
		}


		/// <summary>
		/// 解析中のクラスのメソッドのステートメントを解析して返します。
		/// </summary>
		/// <param name="set_mth">解析するメソッド情報オブジェクト</param>
		/// <returns>設定されたメソッドの解析結果のメソッド宣言を返します。
		/// </returns>
		public IStatement decompile(CJadaMethodInfo set_mth)
		{
			// A method with no code attribute gets its argument table built and returns null, so
			// callers receive null both for a null method and for one without code.
			if(set_mth == null)
				return null;
			//解析に関るクラスを初期化
			CJadaCodeAttribute code_attribute = (CJadaCodeAttribute)set_mth.Code;
			if(code_attribute == null)
			{
				makeSetAbstractInfo(set_mth);
				return null;
			}
			_now_method = set_mth;
			_table_set = code_attribute.Tables;
			return _decompile();	//デコンパイル本体メソッド
		}




		/// <summary>
		/// 定数プールをセットします。
		/// </summary>
		/// <param name="constantpool">セットする
		/// CJadaConstantPoolオブジェクト</param>
		public void set_ConstantPool(CJadaConstantPool constantpool)
		{
			_constantpool = constantpool;
		}



		/// <summary>
		/// 解析中のメソッドのステートメントを解析して返します。
		/// </summary>
		/// <returns>設定されたメソッドの解析結果のメソッド宣言を返します。
		/// </returns>
		private IStatement _decompile()
		{
			bool ON = true;
			CJadaCodeAttribute code_attr = null;

			try
			{
				//具象メソッドの解析
				code_attr = (CJadaCodeAttribute)_now_method.Code;

				//1.事前準備をする
				ArrayList exceptions = _getExceptions(code_attr);
				//引数の取得
				int local_index;
				//local_variableが存在しなければ作成する
				CJadaLocalVariableTable local_variable = 
					code_attr.LocalVariable as CJadaLocalVariableTable;
				ArrayList index_list = new ArrayList();
				ArrayList arg_types = new ArrayList();
				//local_variableはコンパイラが作成するので有る時と無い時がある
				_dataflow_flag = false;	// メソッドごとに決め直す
				// With no usable LocalVariableTable the table is rebuilt with arguments only, and
				// _dataflow_flag makes the later merge invent declarations from the data-flow
				// chains.
				if(local_variable == null || CJavaDecompilerOption.usingAttributeOf(CJavaDecompilerOption.USING_LocalVariableTable) == 0)
				{
					_dataflow_flag = true;
					_makeLocalVariableTableArgumentOnly(
							(CJadaCodeAttribute)_now_method.Code);
					// Read back from the code attribute, where the call above attached the new
					// table, and also installed in the table set.
					local_variable = code_attr.LocalVariable 
										as CJadaLocalVariableTable;
					_table_set.LocalVariableTable = local_variable;
					//引数の決定
					for(int i=0;i<local_variable.LocalVariableTableLength;++i)
					{
						CJadaLocalVariableInfo tmp = 
							local_variable[i] as CJadaLocalVariableInfo;
						if(tmp.isKind(IDS.Lvt_Argument) == false)continue;
						index_list.Add(tmp.tbl_index);
						arg_types.Add(tmp.getType());
					}
				}
				else
				{
					// Argument slots come from the descriptor: a non-static method puts this at
					// slot 0, and each argument advances the slot by its type's getSize, so if the
					// first argument's getSize is 2 the second starts at slot 3.
					ArrayList info_arg = _now_method.Reference.Arguments;
					local_index = 0;
					if(_now_method.access_flag.isStatic() != ON)
					{
						//static でも無く、メンバメソッドで有るならば、this クラスの型追加
						CType this_type = new CObjectType(_now_method.ThisClass);
						index_list.Add((int)0);
						arg_types.Add(this_type);
						local_index = 1;
					}
					for(int i=0;i<info_arg.Count;++i)
					{
						//arg_types[local_index] を追加
						CType tmp = info_arg[i]as CType;
						index_list.Add((int)local_index);
						arg_types.Add(tmp);
						local_index = tmp.getSize()+local_index;
					}
				}
				CControlAnalyzer graph = _control;
				// The slot list and the type list are parallel: entry i of index_list is the local
				// slot of the argument whose type is entry i of arg_types.
				graph.init(	code_attr.Codes, 
							code_attr.LabelTable, 
							exceptions,
							index_list,
							arg_types);
				//制御フローを調査して、理解しやすい抽象構文木を作成する。
				//制御フローの抽象構文木
				graph.analyze();
				CDataFlowAnalysis dataflow = graph.DataFlow;
				// Needs the analyzed graph, because both the basic block count and the data-flow
				// result come from graph.analyze; the returned table maps each declaration's hash
				// code to the chain entries bound to it.
				Hashtable du_index_chain_set = _margeDuChainAndUdChain(
										graph.getBasicBlockMaxNum(),
										local_variable,
										dataflow);
				//2.シンボリック実行を行なう
				try
				{
					// The symbolic executor reads the data flow and the chain table through these
					// fields, so they must be set before executeSymbolic.
					_symbolic._dataflow = dataflow;
					_symbolic._local_index_set_chains = du_index_chain_set;
					_symbolic.executeSymbolic(code_attr, graph.getDfs());
				}
				catch(CGlobalSymbolicException g)
				{
					try
					{
						// The method label is only for the message; a NullReferenceException while
						// building it is ignored so the error is still printed.
						g._classname = String.Format("{0}/{1} {2}",
							_now_method.Reference.toStringOfClass(1),
							_now_method.Reference.toStringOfName(1),
							_now_method.Reference.toStringOfDescriptor());
					}
					catch(NullReferenceException)
					{}
					System.Console.Error.WriteLine(g.Message);
					ArrayList tmp_code = null;
					// When the failing basic block is known its codes go into the error block next
					// to the whole method's codes.
					if(g._err_bb != null)
					{
						CMethodDebugger.WriteLine(g._err_bb);
						tmp_code = g._err_bb.Codes;
					}
					IStatement ret = new CErrorBlock(
								1,
								code_attr, code_attr.Codes, tmp_code);
					return ret;
				}
				catch(Exception e)
				{
					// Any other failure is wrapped as an illegal-call symbolic error so it is
					// reported in the same format as above.
					CGlobalSymbolicException g = new CGlobalSymbolicException(
						CJavaDecompilerException.Err_IllegalCall,
						null);
					try
					{
						g._classname = String.Format("{0}/{1} {2}",
							_now_method.Reference.toStringOfClass(1),
							_now_method.Reference.toStringOfName(1),
							_now_method.Reference.toStringOfDescriptor());
					}
					catch(NullReferenceException)
					{}
					System.Console.Error.WriteLine(g.Message);
					CMethodDebugger.WriteLine(e);
					ArrayList tmp_code = null;
					if(g._err_bb != null)
					{
						CMethodDebugger.WriteLine(g._err_bb);
						tmp_code = g._err_bb.Codes;
					}
					IStatement ret = new CErrorBlock(
								1,
								code_attr, code_attr.Codes, tmp_code);
					return ret;
				}
				//3.抽象構文木からJavaコードの抽象構文木を構成する。。
				//解析時にエラーが起こればステートメント処理は行わない。
				if(_symbolic.Change == ON)
				{
					//シンボリック実行で遷移の変化があったならやり直し
					graph.ReMakeControl();
				}
				//未使用ステートメントを取得する
				ArrayList unused_stmt = _symbolic.getUnUsedStatement();

				//8.解析状態　ブロック化処理
				IBlock root_block = _block_creator.create(graph);

				//9.解析状態　スコープ解析処理
				_scope.analyze(du_index_chain_set, 
								dataflow, 
								graph.getDfs().AllPath, 
								root_block);

				//10.解析状態  goto削除処理
				_goto.analyze(graph.getLabelTable(), root_block);
				
				//11.アプリケーション的処理 b 解析木の変換
				CBlockStatement method_stmts = null;

				method_stmts = _stmt_convertor.convert(
										_table_set,
										root_block);
				// A conversion that yields no statements is reported as an error block rather than
				// null.
				if(method_stmts == null && code_attr != null)
				{
					//エラーならばcErrorBlockを返す
					IStatement ret = new CErrorBlock(
								1,
								code_attr, code_attr.Codes, null);
					return ret;
				}

				try
				{
					//未使用コードを生成
					if(unused_stmt != null)
					{
						CUnusedBlockStatement unused_stmts = 
							new CUnusedBlockStatement(unused_stmt);

						unused_stmts.Body.Add(unused_stmts);
					}
					// Failures while adding unused code or sorting are swallowed, so the converted
					// statements are still returned.
					method_stmts.sort_code();
				} 
				catch (Exception)
				{
				}

				//ラベルの名前ちぇっく
				_table_set.Labeltable.renameLabel();

				// Block creator errors are fatal for this method: each one is printed with the
				// class and method name and an error block replaces the statements.
				ArrayList errmsg = _block_creator.Errors;
				if(errmsg != null)
				{
					//エラーがあるならば表示
					CJadaInvokeReference method = _now_method.Reference;
					string classname = method.toStringOfClass(1);
					string methodname = method.toStringOfName(1);
					int count = errmsg.Count;
					for(int i=0;i<count;++i)
					{
						CBlockCreatorException err = 
							errmsg[i] as CBlockCreatorException;
						err._classname = classname;
						err._mthname = methodname;
						System.Console.Error.WriteLine(err.Message);
					}
					//エラーならばcErrorBlockを返す
					if(code_attr != null)
					{
						IStatement ret = new CErrorBlock(
									1,
									code_attr, code_attr.Codes, null);
						return ret;
					}
				}
				// Goto removal errors are only printed; the converted statements are still
				// returned.
				ArrayList goto_errmsg = _goto.Errors;
				if(goto_errmsg != null)
				{
					//エラーがあるならば表示、エラーであろうとも、最低限の情報は表示する
					CJadaInvokeReference method = _now_method.Reference;
					string classname = method.toStringOfClass(1);
					string methodname = method.toStringOfName(1);
					int count = goto_errmsg.Count;
					for(int i=0;i<count;++i)
					{
						CGotoAnalysisException err = 
							goto_errmsg[i] as CGotoAnalysisException;
						err._classname = classname;
						err._mthname = methodname;
						System.Console.Error.WriteLine(err.Message);
					}
				}
				return method_stmts;
			}
			catch(Exception e)
			{
				// Any failure outside symbolic execution lands here; an error block is built when
				// the code attribute was already read, otherwise control falls through to return
				// null.
				CMethodDebugger.WriteLine(e);
				CJavaDecompilerException err = new CJavaDecompilerException(
					CJavaDecompilerException.Err_IllegalAccess,
					"\tClass=" + _now_method.Reference.toStringOfClass(1) + 
					", Method="+_now_method.Reference.toStringOfName(1));
				System.Console.Error.WriteLine(err.Message);
				//できるだけ作る
				if(code_attr != null)
				{
					IStatement ret = new CErrorBlock(
								1,
								code_attr, code_attr.Codes, null);
					return ret;
				}
			}
			finally //解析途中でエラーが起こっても、解析に関るクラスを初期化
			{
				// Runs on every path, including the early returns, so the shared control analyzer
				// starts empty for the next method.
				_control.clear();
			}
			return null;
		}


		/// <summary>
		/// 指定されたコードアトリビュートから例外を取得する。
		/// 取得した例外はCJadaCodeExceptionのリストで返す
		/// </summary>
		/// <param name="code_attribute">CJadaCodeAttributeタイプ</param>
		private ArrayList _getExceptions(
							CJadaCodeAttribute code_attribute)
		{

			// Entries are walked in exception-table order; an empty table gives an empty list and
			// adds no labels.
			IEnumerator em = code_attribute.CodeExceptions.GetEnumerator();

			ArrayList ret_list = new ArrayList();

			// Uses the current method's table set, so _table_set must already be switched to this
			// method.
			CLabeltable labels = _table_set.Labeltable;
			if(em.MoveNext())
			do
			{
				CJadaCodeException temp = 
							(CJadaCodeException)em.Current;
				labels.Append(IDS.LblAttr_HandleStart, temp.start_pc);
				labels.Append(IDS.LblAttr_HandleEnd, temp.end_pc);
				labels.Append(IDS.LblAttr_HandleHandler, temp.handler_pc);
				ret_list.Add(temp);
			}while(em.MoveNext());


			return ret_list;
		}


		/// <summary>
		/// 指定されたメソッド情報から引数のLocalVariableTableAttributeを
		/// 作成する
		/// </summary>
		/// <param name="code_attr">作成した属性を設定するコード属性</param>
		private void _makeLocalVariableTableArgumentOnly(
									CJadaCodeAttribute code_attr)
		{
			// Builds a local table holding only the receiver and the arguments, numbering slots as
			// the JVM does, and installs it on the method, the code attribute and the table set.
			bool ON = true;
			if(code_attr == null)
			{
				throw new ArgumentException();
			}
			CJadaInvokeReference method_info = _now_method.Reference;
			int local_index;


			CJadaLocalVariableTable tmp = new CJadaLocalVariableTable();
			tmp.ConstantPool = _constantpool;

			//メソッド引数のリファレンス情報

			ArrayList info_arg = method_info.Arguments;
			ArrayList ret_args = new ArrayList();

			ArrayList info_list = new ArrayList();

			local_index = 0;
			int theArgLen = 0;

			// For an instance method the receiver gets slot 0 with the this name and member kind,
			// so arguments start at slot 1.
			if((_now_method.access_flag.AccessFlags 
					& IDS.CJadaAccess_Static) == 0)
			{
				//Staticじゃないときはthisを追加
				CObjectType thisobj = new CObjectType(
											method_info.Class);
				CJadaLocalVariableInfo lv = 
					new CJadaLocalVariableInfo(
										 _table_set.Symboltable,
										(short)IDS.CJadaLvt_Member, 
										thisobj,
										CSymboltable.KeyNameThis, tmp);
				lv.tbl_index = 0;
				local_index = 1;
				info_list.Add(lv);
			}
			else if(_now_method.Reference.toStringOfName(0).CompareTo(
				CJavaSymbol.IDS_NameMainMethod) == 0)
			{
				//特殊なmainメソッドでstaticなメソッドで特殊な引数を
				//もっている場合
				bool flags = false, flags_s = false;
				for(int i=0;i<info_arg.Count;++i)
				{
					CType arg_type = info_arg[i] as CType;
					if(flags == false && arg_type.getRealType()
						.Equals(CSymboltable.KeyTypeString) == ON)
					{
						flags = true;
						object str = _table_set.Symboltable.Add(
							Convert.ToString(CJavaSymbol.IDS_NameMainArgs));
						CJadaLocalVariableInfo lv = new CJadaLocalVariableInfo(
						_table_set.Symboltable,
						(short)IDS.CJadaLvt_Argument,arg_type,
						str, tmp);
						lv.tbl_index = local_index;
						info_list.Add(lv);
						ret_args.Add(lv);
						++local_index;
						++theArgLen;
					}
					else if(flags_s == false && arg_type.getRealType()
						.Equals(CSymboltable.KeyTypeInteger) == ON)
					{
						flags_s = true;
						object str = _table_set.Symboltable.Add(
							Convert.ToString(CJavaSymbol.IDS_NameMainArgn));
						CJadaLocalVariableInfo lv = new CJadaLocalVariableInfo(
						_table_set.Symboltable,
						(short)IDS.CJadaLvt_Argument,arg_type,
						str, tmp);
						lv.tbl_index = local_index;
						info_list.Add(lv);
						ret_args.Add(lv);
						++local_index;
						++theArgLen;
					}
					else
					{
						break;
					}
					if(i >= 1)break;
				}
			}
			// The generic loop starts after any arguments already named above; the guard skips it
			// when no arguments remain, so a method with no arguments adds none.
			int count = theArgLen;
			if(theArgLen < info_arg.Count)
			do
			{
				CType arg_type = info_arg[count] as CType;
				CJadaLocalVariableInfo lv = new CJadaLocalVariableInfo(
				_table_set.Symboltable,
				(short)IDS.CJadaLvt_Argument, arg_type,
				0, tmp);
				lv.tbl_index = local_index;
				// With Pointer 0, long and double take two slots and other types one; otherwise
				// one slot, so static (int, long, Object) gets slots 0, 1 and 3.
				if(lv.getType().Pointer == 0)
				{
					switch(lv.getType().getExtendTypeKind())
					{
					case IDS.CJadaType_Long:
					case IDS.CJadaType_Double:
						local_index = local_index+2;
						break;
					default:
						++local_index;
						break;
					}
				}
				else
				{
					++local_index;
				}
				info_list.Add(lv);
				ret_args.Add(lv);
				++count;
			}while(count < info_arg.Count);

			// The same argument entries go into the method's Arguments and into the table, so both
			// refer to the same objects.
			_now_method.Arguments = ret_args;
			tmp.LocalVariableTable = info_list;
			code_attr.setAttribute(tmp);
			_table_set.LocalVariableTable = tmp;
		}

		/// <summary>
		/// あるChainInfoの情報を更新する。
		/// これは、UD Chain ・ DU Chainの情報をデータフロー解析より求めた後、あるDU ChainとUD Chain同士で、一つでも同じデータを持っていた場合
		/// </summary>
		private void _setLocalInfo(
									ArrayList data_entry,
									CDataFlowChainInfo data_info,
									object local_info,
									ArrayList marge_data_info)
		{
			bool ON = true;
			// CSymAccept_Continue serves as a visited mark: an entry is bound and recorded only
			// once, which keeps the recursion finite on chains that loop.
			if(data_info.isAccept(IDS.CSymAccept_Continue) == false)
			{
				//未登録なら登録して更新する。
				data_info.setAccept(IDS.CSymAccept_Continue);
				marge_data_info.Add(data_info);
				data_info.getData().setLocalInfo(local_info);
				foreach(CDataFlowChainInfo set_info in data_info.getChain())
				{
					if(set_info.isAccept(IDS.CSymAccept_Continue) == false)
					{
						ushort info1 = ((CJadaCode)data_info.getData()).instruction;
						int info2 = ((CJadaCode)set_info.getData()).instruction;
						
						//ic_Invokeの時はそれを見に行かなくても ○load系か○store系
						//は変数登録を行うことは無い。
						if(CJavaBcOpecode.get_ActionKinds(info1) == IDS.OWORK_ICINVOKE)
						{
							int action_kind = CJavaBcOpecode.get_ActionKinds(info2);
							//これらがok
							if(action_kind >= IDS.OWORK_ICCONST &&
								action_kind <= IDS.OWORK_ICLOAD)continue;
							//判断できない
							if(action_kind == IDS.OWORK_ICSTORE)continue;
							//load系 store系
							//type系
							if(set_info.getData().isLoadStore() == ON)continue;
						}
						else if(CJavaBcOpecode.get_ActionKinds(info2) ==
							IDS.OWORK_ICINVOKE)
						{
							continue;
						}
						//ok
						int action_kind2;
						// A load/store target takes the declaration only when its action kind lies
						// between ICNUM and ICNEW.
						if(set_info.getData().isLoadStore() == ON)
						{
								//Store系命令に記録させない
								action_kind2 = 
									CJavaBcOpecode.get_ActionKinds(info2);
								if(action_kind2 >= IDS.OWORK_ICNUM &&
									action_kind2 <= IDS.OWORK_ICNEW)
									{}
								else
								continue;
						}
						// The target is marked and recorded before recursing into its own chain,
						// so a cycle that leads back to it stops at the mark.
						set_info.setAccept(IDS.CSymAccept_Continue);
						set_info.getData().setLocalInfo(local_info);
						marge_data_info.Add(set_info);
						foreach(CDataFlowChainInfo set_chain in set_info.getChain())
						{
							_setLocalInfo(
								data_entry,
								set_chain,
								local_info,
								marge_data_info);
						}
						// For a load/store the entry indexed by its data ID in data_entry is also
						// followed, reaching the definition directly.
						if(set_info.getData().isLoadStore())
						{
							//loadなのにuseが無い場合は、直接defへ行く
							CDataFlowChainInfo loop_info = 
								data_entry[set_info.getData().getDataID()] 
								as CDataFlowChainInfo;
							_setLocalInfo(data_entry, loop_info, 
														local_info, 
														marge_data_info);
						}
					}
				}
			}
		}



		///<summary>UD Chainとの情報を統一するように、変数の情報を書き加える。また、
		/// DefineでスタックからComparisonOpに出力した場合、
		/// Flow コードのスタックのオペランド同士、各ブロック境界に同じ
		/// 宣言を保持させるような処理もする
		///UD_ChainとDU_Chainはあくまで式でしか、宣言の一意性を保つ事ができないが
		///ここで、式をとある宣言で更新すれば、宣言の一意性を保つことができる。
		///</summary>
		private Hashtable _margeDuChainAndUdChain(int basicblock_max,
			CJadaLocalVariableTable lvtbl, CDataFlowAnalysis dataflow)
		{
			bool ON = true;
			ArrayList[] tabel_array = null;
			Hashtable r_table = new Hashtable();
			// With the class file's table, each def or use is matched to the table entry of its
			// slot whose pc range covers it; unmatched data get new entries.
			if(_dataflow_flag == false)
			{
				ArrayList data_entry = dataflow.DataEntries;
				CJadaLocalVariableInfo set_info = null;
				foreach(CDataFlowChainInfo data_info in
										dataflow.DataEntries)
				{
					IData data = data_info.getData();
					// Entry 0 of the data flow is a placeholder with no data.
					if(data == null)continue;
					if(data.getLocalInfo() == null)
					{
						int index = data.getDataIndex();
						CJadaLocalVariableInfo local_info = null;
						
						//その行を含む定義内の変数名を取得する。
						//同じ行に同名の変数名の定義があるかもしれないので、
						//その逆に起こさないようにインデックス番号取得
						CJadaCode code = data as CJadaCode;
						int pc = code.PC;
						// The pc checked is one past the end of the instruction, so for code at pc
						// 10 with length 2 the value 13 falls inside a range that starts at 13
						// with length 5 (13 to 18), a range that begins just after the store.
						pc = code.length + pc + 1;
						for(int i=0;i<lvtbl.LocalVariableTableLength;++i)
						{
							CJadaLocalVariableInfo tmp = 
								lvtbl[i] as CJadaLocalVariableInfo;
							if(tmp == null)continue;
							int set_index = tmp.tbl_index;
							if(set_index == data.getDataIndex())
							{
								int set_pc = tmp.start_pc;
								if(set_pc <= pc && pc <= 
										tmp.length + set_pc)
								{
									index = set_index;
									local_info = tmp;
									break;
								}
							}
						}
						if(local_info == null)
						{
							//未登録なら登録メソッドを呼び出して更新する。
							if(lvtbl.LocalVariableTableLength <= index)
							{
								local_info = new CJadaLocalVariableInfo(
									_table_set.Symboltable, lvtbl);
								lvtbl.add(local_info);
							}
							else if(lvtbl[index] is CJadaLocalVariableInfo)
							{
								local_info = new CJadaLocalVariableInfo(
									_table_set.Symboltable, lvtbl);
								lvtbl.add(local_info);
							}
							else
							{
								local_info = new 
									CJadaLocalVariableInfo(_table_set.Symboltable, lvtbl);
								lvtbl.set_LocalVariableInfo(index, local_info);
							}
							((CJadaLocalVariableInfo)local_info).addKind(IDS.Lvt_Define);
							local_info.tbl_index = index;
							// The returned table is keyed by the declaration's hash code; each
							// value lists the chain entries bound to that declaration.
							object key = local_info.GetHashCode();
							ArrayList linked_datas;
							if(r_table.ContainsKey(key) == ON)
							{
								linked_datas = r_table[key] as ArrayList;
							}
							else
							{
								linked_datas = new ArrayList();
								r_table.Add(key, linked_datas);
							}
							linked_datas.Add(data_info);
							data.setLocalInfo(local_info);
							set_info = data_info.getData().getLocalInfo() as CJadaLocalVariableInfo;
							// Spreads the new declaration along the chain, so linked defs and uses
							// share it and are added to the same list.
							_setLocalInfo(
								data_entry, 
								data_info, set_info, linked_datas);
						}
						else
						{
							object key = local_info.GetHashCode();
							ArrayList linked_datas;
							if(r_table.ContainsKey(key) == ON)
							{
								linked_datas = r_table[key] as ArrayList;
							}
							else
							{
								linked_datas = new ArrayList();
								r_table.Add(key, linked_datas);
							}
							linked_datas.Add(data_info);
							data.setLocalInfo(local_info);
						}
					}
				}
				// javac writes one range per assignment path of a variable; ranges of the same slot
				// joined by a def-use chain are one variable, so their data share the earliest info.
				foreach(CDataFlowChainInfo data_info in data_entry)
				{
					if(data_info.getData() == null)continue;
					foreach(CDataFlowChainInfo chain in data_info.getChain())
					{
						CJadaLocalVariableInfo info1 = data_info.getData().getLocalInfo() as CJadaLocalVariableInfo;
						CJadaLocalVariableInfo info2 = chain.getData().getLocalInfo() as CJadaLocalVariableInfo;
						if(info1 == null || info2 == null || info1 == info2 || info1.tbl_index != info2.tbl_index)continue;
						if(info2.start_pc < info1.start_pc){ info2 = info1; info1 = chain.getData().getLocalInfo() as CJadaLocalVariableInfo; }
						ArrayList from = r_table[info2.GetHashCode()] as ArrayList;
						ArrayList to = r_table[info1.GetHashCode()] as ArrayList;
						// Both declarations need a list in the table; otherwise the pair is left
						// as is.
						if(from == null || to == null)continue;
						r_table.Remove(info2.GetHashCode());
						to.AddRange(from);
						foreach(CDataFlowChainInfo moved in data_entry)
						{
							if(moved.getData() != null && moved.getData().getLocalInfo() == info2)moved.getData().setLocalInfo(info1);
						}
					}
				}
			}
			else
			{
				//各ブロックごとの登録済みデータのテーブル
				tabel_array = new ArrayList[basicblock_max];
				ArrayList data_entry = dataflow.DataEntries;
				CJadaLocalVariableInfo local_info = null;
				
				foreach(CDataFlowChainInfo data_info in
					data_entry)
				{
					// A definition not yet reached by any earlier propagation is handled here;
					// entries already marked by _setLocalInfo are skipped.
					if(data_info.isDefUse() == ON &&
						data_info.isAccept(IDS.CSymAccept_Continue) == false)
					{
						int index = data_info.getData().getDataIndex();
						if(lvtbl.LocalVariableTableLength > index)
						{
							local_info = 
								lvtbl[index] as CJadaLocalVariableInfo;
							// A store that already holds the declaration made for its slot is not
							// redeclared. Table positions are not slots, so the entry found here
							// counts only when the store already refers to it.
							if(local_info != null &&
								local_info.isKind(IDS.Lvt_Define) == ON &&
								data_info.getData().getLocalInfo() == local_info)
							{
								continue;
							}
						}
						// The control analyzer's stores of the arguments (pc -1) stand for the
						// argument entries of the table, so those entries reach their uses.
						if(data_info.getData().getLocalInfo() == null && ((CJadaCode)data_info.getData()).PC == -1)
						{
							for(int i=0;i<lvtbl.LocalVariableTableLength;++i)
							{
								CJadaLocalVariableInfo arg = lvtbl[i] as CJadaLocalVariableInfo;
								if(arg != null && arg.tbl_index == index &&
									arg.isKind(IDS.Lvt_Argument | IDS.CJadaLvt_Member) == ON)
								{
									data_info.getData().setLocalInfo(arg);
									break;
								}
							}
						}
						// A store that already has a declaration, from the argument search above
						// or elsewhere, spreads it along its chains instead of getting a new one.
						if(data_info.getData().getLocalInfo() != null)
						{
							local_info = 
								data_info.getData().getLocalInfo() 
									as CJadaLocalVariableInfo;
							object key = local_info.GetHashCode();
							ArrayList linked_datas;
							if(r_table.ContainsKey(key) == ON)
							{
								linked_datas = r_table[key] as ArrayList;
							}
							else
							{
								linked_datas = new ArrayList();
								r_table.Add(key, linked_datas);
							}
							_setLocalInfo(
								data_entry, 
								data_info, local_info, linked_datas);
							continue;
						}
						// Otherwise a declaration made earlier in the same node for the same slot
						// and a compatible instruction kind is reused.
						local_info = _getRegisteredLocalInfo(tabel_array,data_info);
						if(local_info != null)
						{
							//既存のLocalInfoがあった
							object key = local_info.GetHashCode();
							ArrayList linked_datas;
							if(r_table.ContainsKey(key) == ON)
							{
								linked_datas = r_table[key] as ArrayList;
							}
							else
							{
								linked_datas = new ArrayList();
								r_table.Add(key, linked_datas);
							}
							//中のチェインインフォも更新させないと　見てるのが違う
							_setLocalInfo(
								data_entry, 
								data_info, local_info, linked_datas);
							continue;
						}
						//Defineで初変数の場合はその宣言を作る
						IData reg_data = data_info.getData();
						//二次元の情報配列に保存
						int index_a = data_info.getDataFlowNodeId();
						ArrayList list = tabel_array[index_a];
						if(list == null)
						{
							list = new ArrayList();
							tabel_array[index_a] = list;
						}
						//未登録なら登録メソッドを呼び出して更新する。
						local_info = new CJadaLocalVariableInfo(
											_table_set.Symboltable,
											lvtbl);
						// A fresh declaration takes the next table position, and its data is
						// recorded in the node's list so later data of that node can find it.
						local_info.setIndex(lvtbl.LocalVariableTableLength);
						lvtbl.add(local_info);
						list.Add(reg_data);
						((CJadaLocalVariableInfo)local_info).addKind(IDS.Lvt_Define);
						object register_key = local_info.GetHashCode();
						ArrayList register_linked_datas;
						if(r_table.ContainsKey(register_key) == ON)
						{
							register_linked_datas = r_table[register_key] as ArrayList;
						}
						else
						{
							register_linked_datas = new ArrayList();
							r_table.Add(register_key, register_linked_datas);
						}
						//再帰処理
						_setLocalInfo(
							data_entry, 
							data_info, local_info, register_linked_datas);
					}
					else if(data_info.isUseDef() == ON &&
						data_info.isAccept(IDS.CSymAccept_Continue) == false)
					{
						local_info = _getRegisteredLocalInfo(tabel_array,data_info);
						if(local_info == null)
						{
							//既存のLocalInfoがないので宣言を作る
							IData reg_data = data_info.getData();
							int index_a = data_info.getDataFlowNodeId();
							ArrayList list = tabel_array[index_a];
							if(list == null)
							{
								list = new ArrayList();
								tabel_array[index_a] = list;
							}
							local_info = new CJadaLocalVariableInfo(
								_table_set.Symboltable,
								lvtbl);
							local_info.tbl_index = lvtbl.LocalVariableTableLength;
							lvtbl.add(local_info);
							list.Add(reg_data);
						}
						// Marked and recorded here by hand because propagation below starts from
						// the chain entries, not from this entry itself.
						data_info.setAccept(IDS.CSymAccept_Continue);
						data_info.getData().setLocalInfo(local_info);
						object register_key = local_info.GetHashCode();
						ArrayList register_linked_datas;
						if(r_table.ContainsKey(register_key) == ON)
						{
							register_linked_datas = r_table[register_key] as ArrayList;
						}
						else
						{
							register_linked_datas = new ArrayList();
							r_table.Add(register_key, register_linked_datas);
						}
						register_linked_datas.Add(data_info);

						//再帰処理
						foreach(CDataFlowChainInfo set_chain in 
							data_info.getChain())
						{
							_setLocalInfo(
								data_entry,
								set_chain,
								local_info,
								register_linked_datas);
						}
					}
				}
			}
			return r_table;
		}
		//登録リストにLocalInfoが登録されているなら
		//取得する
		private CJadaLocalVariableInfo _getRegisteredLocalInfo(
			object[] registered_data_array,
			CDataFlowChainInfo data_info)
		{
			bool ON = true;
			// Looks in the node's list for data on the same slot; the first such data decides the
			// result, and a kind mismatch returns null without checking later entries.
			int index_b = data_info.getData().getDataIndex();
			int index_a = data_info.getDataFlowNodeId();
			ArrayList list = registered_data_array[index_a]as ArrayList;
			int info1, info2;
			if(list != null)
			{
				foreach(IData data in list)
				{
					if(data.getDataIndex() == index_b)
					{
						info1 = ((CJadaCode)data_info.getData()).instruction;
						info2 = ((CJadaCode)data).instruction;
						// Loads match only loads of the same stack kind: both ICSTACK or both not.
						if(CJavaBcOpecode.isLoad(info1) == ON)
						{
							if(CJavaBcOpecode.get_ActionKinds(info1) == IDS.OWORK_ICSTACK)
							{
								if(CJavaBcOpecode.get_ActionKinds(info2) == IDS.OWORK_ICSTACK)
								{
									return (CJadaLocalVariableInfo)data.getLocalInfo();
								}
								return null;
							}
							else 
							{
								if(CJavaBcOpecode.get_ActionKinds(info2) != IDS.OWORK_ICSTACK)
								{
									return (CJadaLocalVariableInfo)data.getLocalInfo();
								}
								return null;
							}
						}
						else if(CJavaBcOpecode.isStore(info1) == ON)
						{
							// Stores match the same way on the ICNC kind: both ICNC or both not.
							if(CJavaBcOpecode.get_ActionKinds(info1) == IDS.OWORK_ICNC)
							{

								if(CJavaBcOpecode.get_ActionKinds(info2) == IDS.OWORK_ICNC)
								{
									return (CJadaLocalVariableInfo)data.getLocalInfo();
								}

								return null;

							}
							else 
							{

								if(CJavaBcOpecode.get_ActionKinds(info2) != IDS.OWORK_ICNC)
								{
									return (CJadaLocalVariableInfo)data.getLocalInfo();
								}
								return null;
							}
						}
						// For a load/store instruction, a registered data of ICNC kind is refused;
						// every other pairing returns the registered data's declaration.
						if(CJavaBcOpecode.isLoadStore(info1) == ON)
						{
							if(CJavaBcOpecode.get_ActionKinds(info2) == IDS.OWORK_ICNC)
							{
								return null;
							}
						}

						return (CJadaLocalVariableInfo)data.getLocalInfo();
					}
				}
			}

			return null;
		}
	}
}
