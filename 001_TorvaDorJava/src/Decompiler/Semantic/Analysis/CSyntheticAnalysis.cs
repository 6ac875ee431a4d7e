using System;
using System.IO;
using System.Globalization;
using System.Collections;
using CSimpleHashtable = TorvaDor.Collections.CSimpleHashtable;
using CSymboltableWrapper = TorvaDor.Java.Collections.CSymboltableWrapper;
using TorvaDor.Java.Collections;
using TorvaDor.Java.DisAssembler.ClassFile;
using Attr = TorvaDor.Java.Decompiler.ClassFile.Attribute;
using Stmt = TorvaDor.Java.Decompiler.Node.Statement;
using Expr = TorvaDor.Java.Decompiler.Node.Expression;
using DisAssembler       = TorvaDor.Java.DisAssembler;
using ClassFile          = TorvaDor.Java.Decompiler.ClassFile;
using Type               = TorvaDor.Java.Decompiler.Type;

namespace TorvaDor.Java.Decompiler.Semantic.Analysis
{
	/// <summary>
	///   シンセティック・アノテーション
	/// </summary>
	public sealed partial class CSyntheticAnalysis : CSemanticAnalysis
	{
		/// <summary>
		/// Class attribute of the class file under analysis. Its constant pool is given to every
		/// synthetic attribute this analysis creates, so it must be set before _analyzeCLInit or a
		/// constructor rewrite runs.
		/// </summary>
		private ClassFile.Attribute.CJadaClassAttribute _class_attribute;
		// 外部問い合わせ先
		private CSimpleHashtable _library;
		/// <summary>
		/// Method whose body is being walked. The call-statement rewrite appends new locals to this
		/// method's local variable table.
		/// </summary>
		private ClassFile.CJadaMethodInfo _current_method;
		/// <summary>
		/// Class file whose methods are being walked. Inner class searches and the static-final
		/// name check compare against it.
		/// </summary>
		private ClassFile.CJadaClassFile _current_classfile;
		/// <summary>
		/// These four stacks are pushed and popped together around the walk of an anonymous class
		/// constructor body. _analyzeAssignExpression treats a non-empty ctor_method_ref as being
		/// inside such a body, and pairs the peeked constructor's parameters with the peeked call's
		/// actual arguments by position.
		/// </summary>
		private readonly Stack outer_method_ref = new Stack();
		private readonly Stack ctor_method_ref = new Stack();
		private readonly Stack _outer_method = new Stack();
		private readonly Stack _ctor_method = new Stack();
		/// <summary>
		/// Holds class keys whose constructor call was rejected, always with a null value. A key
		/// found here skips the whole inner-class search on later calls. Each rejection path adds
		/// the key exactly once before returning, and the entry check keeps Hashtable.Add from
		/// meeting a duplicate.
		/// </summary>
		private readonly Hashtable _ctor_cache = new Hashtable();
		private readonly Hashtable _synthetic_args_cache = new Hashtable();
		private readonly Hashtable _synthetic_invoke_class_cache = new Hashtable();
		/// <summary>
		/// Bit set of eExpressionKind values that describes the context of the expression being
		/// analyzed. Each setter ORs in a flag and restores the saved value afterwards, so a flag
		/// covers only one subexpression.
		/// </summary>
		private int _expr_kind;
		/// <summary>
		/// Prefix joined directly to the class name to build a .class path, with no separator
		/// inserted, so it must end with one.
		/// </summary>
		public string directory;

		/// <summary>
		/// Only captures the library. It must run before analyze_method, whose helpers all query
		/// _library.
		/// </summary>
		protected sealed override void _init(ClassFile.CJadaClassFile class_file)
		{
			_library = class_file.Library;
		}

		/// <summary>
		/// Resets every working field and cache, so a reused analyzer carries no cached rejections
		/// or stack entries from one class to the next.
		/// </summary>
		protected sealed override void _wk_clear()
		{
			_class_attribute = null;
			_library = null;
			_current_method = null;
			_current_classfile = null;
			outer_method_ref.Clear();
			ctor_method_ref.Clear();
			_outer_method.Clear();
			_ctor_method.Clear();
			_ctor_cache.Clear();
			_synthetic_args_cache.Clear();
			_synthetic_invoke_class_cache.Clear();
			// eDummy is zero, meaning no context flags are set.
			_expr_kind = (int)CSyntheticAnalysis.eExpressionKind.eDummy;
		}

		/// <summary>
		/// Runs two passes over the methods. The first walks each body and then checks the class
		/// initializer. The second patches each method with its signature attribute after all
		/// bodies are done. Nothing happens when the class file's Method is not a CJadaMethod.
		/// </summary>
		protected sealed override void analyze_method(ClassFile.CJadaClassFile class_file)
		{
			ClassFile.CJadaMethod _method = class_file.Method as ClassFile.CJadaMethod;
			if (!(_method == null))
			{
				// Refreshed on every call because the synthetic attributes made below take their
				// constant pool from it.
				_class_attribute = class_file.ClassAttribute as Attr.CJadaClassAttribute;
				ClassFile.CJadaClassFile prev_classfile = _current_classfile;
				_current_classfile = class_file;
				// foreach method
				foreach (ClassFile.CJadaMethodInfo _method_info in _method.Methods)
				{
					_current_method = _method_info;
					// In verbose mode, writes the method's type, class and name, then each
					// argument's class name, to standard error before the body is analyzed.
					if (CJavaDecompilerOption.behaviorOf((int)CJavaDecompilerOption.BitKinds.eBehaviorVerbose) != 0)
					{
						ClassFile.CJadaInvokeReference _method_ref = _method_info.Reference as ClassFile.CJadaInvokeReference;
						Console.Error.Write("Synthetic Analyzing: " + _method_ref.toStringOfType(0) + " " + _method_ref.toStringOfClass(1) + "/" + _method_ref.toStringOfName(1));
						Console.Error.Write("(");
						ArrayList _type_list = _method_ref.Arguments;
						int _i;
						for (_i = 0; _i < _type_list.Count; ++_i)
						{
							Type.CType t = _type_list[_i] as Type.CType;
							Console.Error.Write(_method_ref.Symboltable.getClassName(t.getRealType(), 1) + " ");
						}
						Console.Error.WriteLine(")");
					}
					if (_method_info != null)
					{
						Stmt.CBlockStatement _stmt = ((Stmt.CBlockStatement)(_method_info.BlockStatement));
						if (_stmt != null)
						{
							try
							{
								// The result is not used because rewrites are applied in place
								// inside block bodies. A NullReferenceException anywhere in the
								// walk abandons the rest of this method's body, but keeps the
								// changes already made, and the loop goes on with the next method.
								StatementAnalyzeResultT a = _analyzeStatement(_stmt);
							}
							catch (NullReferenceException)
							{
							}
						}
					}
					// Only a method whose name equals the class initializer name gets the extra
					// check, and only after its body has been walked.
					if (_method_info.Reference.toStringOfName(0).CompareTo(CJavaSymbol.IDS_NameCLInitMethod) == 0)
					{
						// check cl_init
						_analyzeCLInit(((ClassFile.CJadaField)(class_file.Field)), _method_info);
					}
				}
				// The as cast gives null when the method's signature attribute is missing or of
				// another type, and patch receives that value unchanged.
				foreach (ClassFile.CJadaMethodInfo _curr_method in _method.Methods)
				{
					Attr.CJadaSignatureAttribute _jsattr = (_curr_method.getAttribute((int)DisAssembler.ClassFile.Attribute.CJavaAttribute.Kinds.eSignature) as Attr.CJadaSignatureAttribute);
					_curr_method.patch(_jsattr, 2);
				}
				// Restores the class file that was current on entry, so nested calls leave the
				// caller's value in place.
				_current_classfile = prev_classfile;
				return;
			}
		}

		/// <summary>
		/// True only when the library holds the key, its value is a CJavaClassFile, and that class
		/// reports itself synthetic. Every other case gives false.
		/// </summary>
		private bool _isSyntheticClass(Object key)
		{
			if ((_library.ContainsKey(key) != false))
			{
				DisAssembler.ClassFile.CJavaClassFile _class = _library.getValue(key) as DisAssembler.ClassFile.CJavaClassFile;
				if ((_class != null))
				{
					return (_class.isSynthetic() != false);
				}
			}
			return false;
		}

		/// <summary>
		/// Pairs each actual argument of a constructor-like call with the formal parameter at the
		/// same position in the called method, found by the call's unique key. Arguments for
		/// ordinary parameters are analyzed and replaced by their rewrite. Arguments whose
		/// parameter is flagged synthetic, or whose parameter type is a synthetic class, are only
		/// marked synthetic. The loop assumes the formal list is at least as long as the actual
		/// list.
		/// </summary>
		private void _checkSetCallExpression(Expr.CCtorCallExpression expr)
		{
			ArrayList set_arg_types = expr.ActualArguments;
			Object key = expr.UniqueKey;
			ClassFile.CJadaMethodInfo method_info = _library.getValue(key) as ClassFile.CJadaMethodInfo;
			if (method_info != null)
			{
				ArrayList method_arg_types = method_info.Arguments;
				// checking synthetic arguments
				for (int _i = 0; _i < set_arg_types.Count; _i++)
				{
					Expr.CExpression _exp = set_arg_types[_i] as Expr.CExpression;
					// Every argument is analyzed once here for its marks, before its parameter is
					// examined.
					_reflexiveAnalyze(_exp as Expr.CExpression);
					ClassFile.Attribute.CJadaLocalVariableInfo method_arg_type = method_arg_types[_i] as ClassFile.Attribute.CJadaLocalVariableInfo;
					// Example: for arguments (a, b) where only the first formal is flagged
					// synthetic, a goes to the else branch and is marked, and b is replaced by its
					// _reflexiveAnalyze result.
					if (!(_isSyntheticClass(method_arg_type.getType().Type) != false) && !(method_arg_type.isKind((int)ClassFile.Attribute.CJadaLocalVariableInfo.BitKinds.eSynthetic) != false))
					{
						StatementAnalyzeResultT _pair = _reflexiveAnalyze(_exp);
						set_arg_types[_i] = _pair.rewrite_expr;
					}
					else
					{
						// A plain variable argument gets the synthetic expression kind. An
						// assignment argument instead flags the local variable on its left side as
						// synthetic.
						if (_exp.isIdentifierOf((int)Expr.CExpression.eID.eVariable) != false)
						{
							(_exp as Expr.CVariableOperator).addKind((int)Expr.CExpression.BitKinds.eSynthetic);
						}
						else
						{
							if (_exp.isIdentifierOf((int)Expr.CExpression.eID.eAssign) != false)
							{
								Expr.CVariableOperator var_expr = (_exp as Expr.CAssignExpression).LeftExpression as Expr.CVariableOperator;
								if ((var_expr != null))
								{
									(var_expr.getLocalInfo()).addKind((int)ClassFile.Attribute.CJadaLocalVariableInfo.BitKinds.eSynthetic);
								}
							}
						}
						// Every argument of a synthetic parameter ends up flagged, whatever its
						// form.
						_exp.addKind((int)Expr.CExpression.BitKinds.eSynthetic);
					}
				}
			}
			else
			{
				// Without method info there is no parameter list to compare against, so every
				// argument is simply analyzed and replaced.
				for (int _i = 0; _i < set_arg_types.Count; ++_i)
				{
					Expr.CExpression _exp = set_arg_types[_i] as Expr.CExpression;
					StatementAnalyzeResultT _pair = _reflexiveAnalyze(_exp);
					set_arg_types[_i] = _pair.rewrite_expr;
				}
			}
		}

		/// <summary>
		/// Returns false when every top-level statement is an assignment or a return, including an
		/// empty list, and true as soon as another kind of statement appears. An exception
		/// statement ends the scan with the result for its try body alone. Examples: [assign,
		/// assign, return] gives false, [assign, call] gives true, and [] gives false.
		/// </summary>
		private bool _checkCLInitStatements(ArrayList stmts)
		{
			bool _status = (true);
			foreach (Stmt.CStatement _stmt in (stmts))
			{
				switch (_stmt.getIdentifier())
				{
					case (int)Stmt.CStatement.eID.eAssign:
					{
						break;
					}

					case (int)Stmt.CStatement.eID.eException:
					{
						ArrayList body = (_stmt as Stmt.CExceptionStatement).getTryStatement().Body;
						// The try body's result is compared with true and returned at once, so
						// statements after the try are never examined.
						return (_checkCLInitStatements(body) == _status);
					}

					default:
					{
						// Return statements are allowed alongside assignments. Any other kind ends
						// the scan with true.
						if (_stmt.getIdentifier() == (int)Stmt.CStatement.eID.eReturn)
						{
							break;
						}
						else
						{
							return (true);
						}
					}
				}
			}
			return (false);
		}
		/// <summary>
		/// Marks the class initializer synthetic. Then, depending on _checkCLInitStatements, it
		/// either flags the initializer's reference or folds its field assignments into the
		/// matching static field declarations.
		/// </summary>
		private void _analyzeCLInit(ClassFile.CJadaField field, ClassFile.CJadaMethodInfo clinit_method)
		{
			bool _status = (true);
			// Added before the branch, so the initializer carries the synthetic attribute in both
			// cases.
			DisAssembler.ClassFile.Attribute.CJavaSyntheticAttribute _synthetic = new DisAssembler.ClassFile.Attribute.CJavaSyntheticAttribute();
			clinit_method.addAttribute(_synthetic);
			_synthetic.ConstantPool = (_class_attribute.ConstantPool);
			// Taken before the branch but only consumed in the folding branch.
			IEnumerator _itor = field.Fields.GetEnumerator();
			Stmt.CBlockStatement block = ((Stmt.CBlockStatement)(clinit_method.BlockStatement));
			// Keeps the class initializer shown (status bit 1), though marked synthetic, when the
			// statement check returns true. Otherwise its plain assignments are matched against
			// static fields and moved into their declarations, and it is hidden.
			if (_checkCLInitStatements(block.Body) == _status)
			{
				// Sets bit 1 of the reference status, the same bit that synthetic fields and
				// accessors receive elsewhere in this analysis.
				clinit_method.Reference._status = (clinit_method.Reference._status | 1);
			}
			else
			{
				ArrayList stmts = new ArrayList();
				// The block is asked to collect its statements of the assignment kind into stmts.
				// Entries that are not CAssignStatement are skipped by the as cast below.
				block.setStatement(stmts, (int)Stmt.CStatement.eID.eAssign);
				for (; (_itor.MoveNext() != false); )
				{
					Stmt.CGlobalDeclareStatement _s = ((Stmt.CGlobalDeclareStatement)(((ClassFile.CJadaFieldInfo)_itor.Current).Declare));
					// Only declarations whose expression is not yet an assignment, that is fields
					// still without an initial value, are filled. The cast below expects such an
					// expression to be a field expression.
					if (_s.Expression != null && (_s.Expression.isIdentifierOf((int)Expr.CExpression.eID.eAssign) != _status))
					{
						// The field's unique key is what the left side of each collected
						// assignment is compared with.
						Object key = ((_s.Expression as Expr.CFieldExpression).Reference.UniqueKey);
						for (int _i = 0; _i < stmts.Count; _i++)
						{
							Stmt.CAssignStatement _stmt = (stmts[_i] as Stmt.CAssignStatement);
							if (_stmt != null)
							{
								Expr.CFieldExpression _fexpr = (_stmt.getLeftExpression() as Expr.CFieldExpression);
								// Only the first collected assignment whose left field has the
								// same key is taken.
								if (_fexpr != null && (_fexpr.UniqueKey.Equals(key) == _status))
								{
									// 多重定義されないので、探索は不要
									Stmt.CAssignStatement _assign = new Stmt.CAssignStatement();
									// The declaration's field expression becomes the left side and
									// the collected right side the value, so the declaration reads
									// as "field = value".
									_assign.setLeftExpression(_s.Expression);
									_assign.setRightExpression(_stmt.getRightExpression());
									_s.Expression = _assign.Expression;
									// Removing the matched assignment from the collected list
									// keeps it from being matched again by a later field.
									stmts.RemoveAt(_i);
									break;
								}
							}
						}
					}
				}
			}
		}
		/// <summary>
		/// Returns id 1 with rewrite_stmt when the caller should replace this statement, and an
		/// empty result otherwise. Only the call-statement case produces id 1, and only the
		/// block-body case applies it. A null statement gives the empty result.
		/// </summary>
		private StatementAnalyzeResultT _analyzeStatement(Stmt.CStatement stmt)
		{
			bool _status = (true);

			StatementAnalyzeResultT recurrent;
			recurrent.id = 0;
			recurrent.rewrite_expr = null;
			recurrent.rewrite_stmt = null;
			StatementAnalyzeResultT rewrite;
			rewrite.id = 0;
			rewrite.rewrite_expr = null;
			rewrite.rewrite_stmt = null;

			// Null arises for absent parts, such as a missing else block or a for statement
			// without an init part.
			if (stmt == null)
			{
				return (rewrite);
			}
			// The eKindBlock bit separates simple statements, handled by exact identifier, from
			// block statements, which are indexed below.
			if ((stmt.getIdentifier() & (int)Stmt.CStatement.eID.eKindBlock) == 0)
			{
				// 全ての statement に対し
				switch (stmt.getIdentifier())
				{
					case (int)Stmt.CStatement.eID.eDeclare:
					{
						Stmt.CDeclareStatement _cdeclare = (Stmt.CDeclareStatement)(stmt);
						// A declaration's expression is replaced only when the analysis returns an
						// expression rewrite (id 2).
						recurrent = _analyzeExpression(_cdeclare.Expression);
						if (recurrent.id == 2)
						{
							_cdeclare.Expression = recurrent.rewrite_expr;
						}
						break;
					}

					case (int)Stmt.CStatement.eID.eGlobalDeclare:
					{
						break;
					}

					case (int)Stmt.CStatement.eID.eAssign:
					{
						Stmt.CAssignStatement _assign = (Stmt.CAssignStatement)(stmt);
						_analyzeExpression(_assign.Expression);
						// The status is set only when the left side is disabled and its kind
						// equals exactly one flag. For example, a kind of eSynthetic together with
						// eDelete matches neither test.
						if (_assign.getLeftExpression() != null && (_assign.getLeftExpression().isDisable() == _status))
						{
							if (_assign.getLeftExpression().getKind() == (int)Expr.CExpression.BitKinds.eSynthetic)
							{
								_assign.setStatus((int)Stmt.CStatement.BitKinds.eSynthetic);
							}
							if (_assign.getLeftExpression().getKind() == (int)Expr.CExpression.BitKinds.eDelete)
							{
								_assign.setStatus(Stmt.CStatement.DELETE);
							}
						}
						break;
					}

					case (int)Stmt.CStatement.eID.eCall:
					{
						Stmt.CCallStatement _call_stmt = (Stmt.CCallStatement)(stmt);
						recurrent = _analyzeExpression(_call_stmt.Expression);
						Expr.CExpression analized_expr = recurrent.rewrite_expr;
						// A rewrite that is a constructor call, including an anonymous class
						// expression, which derives from it, replaces the call statement's
						// expression in place.
						Expr.CCtorCallExpression _x = (analized_expr as Expr.CCtorCallExpression);
						if ((_x != null))
						{
							_call_stmt.Expression = _x;
						}
						// A call statement whose call was rewritten is turned into an assignment.
						// It becomes a plain assignment if the rewrite is already an assignment.
						// Otherwise it becomes a declaration of a new local, except that a rewrite
						// into another method call (an inlined accessor) stays the call statement.
						if (recurrent.id == 2 && (_x == null || _x is Expr.CAnonymousClassExpression))
						{
							// 静的フィールドから　もしくは構築子の引数から来る代入文
							if ((analized_expr.isIdentifierOf((int)Expr.CExpression.eID.eAssign) != false))
							{
								Expr.CAssignExpression __tmp = analized_expr as Expr.CAssignExpression;
								Stmt.CAssignStatement _assign = new Stmt.CAssignStatement(__tmp.LeftExpression, __tmp.RightExpression);
								// The new assignment is deleted when either side is disabled.
								if (__tmp.LeftExpression.isDisable() == _status || (__tmp.RightExpression.isDisable() == _status))
								{
									_assign.addStatus(Stmt.CStatement.DELETE);
								}
								// Carries over the bytecode span of the original call statement so
								// the replacement keeps its code position.
								_assign.Codes = _call_stmt.Codes;
								rewrite.id = 1;
								rewrite.rewrite_stmt = _assign;
							}
							else
							{
								// The new local is appended to the current method's table. For
								// example, a table of length 5 gives the new entry tbl_index 6.
								ClassFile.CJadaMethodInfo method_info = _current_method;
								ClassFile.Attribute.CJadaLocalVariableTable _lvtable = ((ClassFile.Attribute.CJadaLocalVariableTable)((ClassFile.Attribute.CJadaCodeAttribute)method_info.Code).LocalVariable);
								ClassFile.Attribute.CJadaLocalVariableInfo _local_info = new ClassFile.Attribute.CJadaLocalVariableInfo(method_info.Reference.Symboltable, _lvtable);
								_local_info.tbl_index = (_lvtable.LocalVariableTableLength + 1);
								_lvtable.@add(_local_info);
								// The local starts with the null type. The declaration wraps the
								// assignment so that it is shown as a new variable initialized
								// with the rewritten expression.
								_local_info.setType(new Type.CNullType());
								Stmt.CAssignStatement _stmt = new Stmt.CAssignStatement(new Expr.CVariableOperator(_local_info), analized_expr);
								if (analized_expr.isDisable() == _status)
								{
									_stmt.addStatus(Stmt.CStatement.DELETE);
								}
								_stmt.Codes = _call_stmt.Codes;
								rewrite.id = 1;
								rewrite.rewrite_stmt = new Stmt.CDeclareStatement(_stmt);
							}
						}
						break;
					}

					case (int)Stmt.CStatement.eID.eArray:
					{
						Stmt.CArrayStatement _cast = (stmt as Stmt.CArrayStatement);
						// The expression is analyzed, and when a rewrite comes back it is analyzed
						// once more for its marks. The statement's own expression is not replaced.
						recurrent = _analyzeExpression(_cast.Expression);
						Expr.CExpression analizable_expr = recurrent.rewrite_expr;
						if (analizable_expr != null)
						{
							_analyzeExpression(analizable_expr);
						}
						break;
					}

					case (int)Stmt.CStatement.eID.eInitArray:
					{
						Stmt.CInitArrayStatement _init_array = ((Stmt.CInitArrayStatement)(stmt));
						_analyzeExpression(_init_array.Expression);
						break;
					}

					case (int)Stmt.CStatement.eID.eTriminal:
					{
						Stmt.CTriminalStatement _cast = ((Stmt.CTriminalStatement)(stmt));
						_analyzeExpression(_cast.Expression);
						break;
					}

					default:
					{
						if (stmt.getIdentifier() == (int)Stmt.CStatement.eID.eReturn)
						{
							Stmt.CReturnStatement _return = (Stmt.CReturnStatement)(stmt);
							// _reflexiveAnalyze hands back the original expression when nothing is
							// rewritten, so return and throw always store a valid expression back.
							recurrent = _reflexiveAnalyze(_return.Expression);
							_return.Expression = recurrent.rewrite_expr;
							break;
						}
						else if (stmt.getIdentifier() == (int)Stmt.CStatement.eID.eThrow)
						{
							Stmt.CThrowStatement _throw = (Stmt.CThrowStatement)(stmt);
							recurrent = _reflexiveAnalyze(_throw.Expression);
							_throw.Expression = (recurrent.rewrite_expr);
							break;
						}
						else if (stmt.getIdentifier() == (int)Stmt.CStatement.eID.eCondition)
						{
							Stmt.CConditionStatement _cond = (Stmt.CConditionStatement)(stmt);
							_analyzeExpression(_cond.Expression);
						}
						break;
					}
				}
			}
			else
			{
				// ブロックステートメントに対し
				switch (stmt.getIdentifier() - 2097163)
				{
					// The identifier is offset so that the block kinds index from zero. As the
					// casts show, case 0 is if, 1 is while, 2 is do-while, 3 is for, 6 is switch,
					// 17 is try, 18 is synchronized, and 19 and 20 are plain blocks. All other
					// cases do nothing.
					case 0:
					{
						Stmt.CIfStatement _if = (Stmt.CIfStatement)(stmt);
						recurrent = _reflexiveAnalyze(_if.Expression);
						_if.Expression = recurrent.rewrite_expr as Expr.CConditionExpression;
						// Results for nested blocks are ignored here. Replacements inside them are
						// applied when their own body list is walked by case 19 or 20.
						_analyzeStatement(_if.getThenBlockStmt());
						_analyzeStatement(_if.getElseBlockStmt());
						break;
					}

					case 1:
					{
						Stmt.CWhileStatement _while = (Stmt.CWhileStatement)(stmt);
						_analyzeExpression(_while.Expression);
						_analyzeStatement(_while.Block);
						break;
					}

					case 2:
					{
						Stmt.CDoWhileStatement _dwhile = (Stmt.CDoWhileStatement)(stmt);
						_analyzeExpression(_dwhile.Expression);
						_analyzeStatement(_dwhile.Block);
						break;
					}

					case 3:
					{
						Stmt.CForStatement _for = (Stmt.CForStatement)(stmt);
						// The condition and body are walked before the init and update parts. The
						// results for all four are discarded.
						_analyzeExpression(_for.Expression);
						_analyzeStatement(_for.Block);
						// ソースの状態が壊れるかもしれないので、一応しないようにしておくか？
						// init_var と　update_var　それぞれを declare文に直せる可能性があるが
						// しないようにしよう。
						_analyzeStatement(_for._init_stmt);
						_analyzeStatement(_for._update_block);
						break;
					}

					case 4:
					{
						break;
					}

					case 5:
					{
						break;
					}

					case 6:
					{
						// switch
						Stmt.CSwitchStatement _caselist = (Stmt.CSwitchStatement)(stmt);
						_analyzeExpression(_caselist.Expression);
						// Every case entry, including the default, is read as a CDefaultStatement,
						// and only its block is walked.
						foreach (Stmt.CDefaultStatement _case in (_caselist.getCaseList()))
						{
							// 重複した呼び出しになるが、実装を簡単にするためこのままで行こう
							_analyzeStatement(_case.Block);
						}
						break;
					}

					case 7:
					{
						break;
					}

					case 8:
					{
						break;
					}

					case 9:
					{
						break;
					}

					case 10:
					{
						break;
					}

					case 11:
					{
						break;
					}

					case 12:
					{
						break;
					}

					case 13:
					{
						break;
					}

					case 14:
					{
						break;
					}

					case 15:
					{
						break;
					}

					case 16:
					{
						break;
					}

					case 17:
					{
						// exception
						Stmt.CExceptionStatement _exception = (Stmt.CExceptionStatement)(stmt);
						// The try block, the finally block and the finally's default handlers,
						// which are only reached when a finally exists, are walked before the
						// ordinary catch blocks.
						_analyzeStatement(_exception.getTryStatement().Block);
						Stmt.CFinallyStatement _finally = (_exception.getFinallyStatement());
						if (_finally != null)
						{
							_analyzeStatement(_exception.getFinallyStatement().Block);
							ArrayList etc_catch = (_finally.getDefaultHandlerList());
							if (etc_catch != null)
							{
								foreach (Stmt.CCatchStatement _catch in (etc_catch))
								{
									_analyzeStatement(_catch.Block);
								}
							}
						}
						foreach (Stmt.CCatchStatement _catch in (_exception.getCatchStatement()))
						{
							_analyzeStatement(_catch.Block);
						}
						break;
					}

					case 18:
					{
						Stmt.CSynchronizedStatement _sync = (stmt as Stmt.CSynchronizedStatement);
						_analyzeExpression(_sync.Expression);
						_analyzeStatement(_sync.Block);
						// A synchronized block may hold its own catch list, which is walked after
						// the body when it is present.
						ArrayList _catch = _sync._catch_stmts;
						if ((_catch != null))
						{
							foreach (Stmt.CCatchStatement _s in (_catch))
							{
								_analyzeStatement(_s.Block);
							}
						}
						break;
					}

					case 19:
					case 20:
					{
						// This is where statement rewrites take effect. Each element returning id
						// 1 is replaced at the same index, so the list length never changes. This
						// is how a call statement becomes an assignment or a declaration.
						ArrayList list = ((Stmt.CBlockStatement)(stmt)).Body;
						for (int _i = 0; _i < list.Count; ++_i)
						{
							Stmt.CStatement _s = (Stmt.CStatement)(list[_i]);
							recurrent = _analyzeStatement(_s);
							if (recurrent.id == 1)
							{
								list[_i] = (recurrent.rewrite_stmt);
							}
						}
						break;
					}
				}
			}
			return (rewrite);
		}

		/// <summary>
		/// Dispatches on the expression's kind bit, then on its identifier, and returns id 2 with
		/// rewrite_expr when the caller should substitute that expression. Variables, assignments,
		/// constructor calls, static calls and fields return their handler's result directly. All
		/// other cases mark in place and fall through to an empty result, as does a null
		/// expression.
		/// </summary>
		private StatementAnalyzeResultT _analyzeExpression(Expr.CExpression expr)
		{
			bool _status = (true);

			StatementAnalyzeResultT rewrite;

			rewrite.id = 0;
			rewrite.rewrite_expr = null;
			rewrite.rewrite_stmt = null;

			if (expr == null)
			{
				return (rewrite);
			}
			// Within the default kind, the cases index from zero by an offset. Their handlers show
			// 0 and 1 as binary, 2 as conditional, 11 as cast, 12 as instanceof, 16 as variable
			// and 17 as assignment.
			if (expr.isIdentifierKindOf((int)Expr.CExpression.eID.eKindDefault) == _status)
			{
				// 全ての２項演算子に対して
				switch (expr.getIdentifier() - 1048581)
				{
					case 0:
					{
						_analyzeBinary(expr);
						break;
					}

					case 1:
					{
						// The eCondition flag is ORed in only while this binary expression's
						// operands are analyzed, then restored.
						int __t = _expr_kind;
						_expr_kind = ((int)CSyntheticAnalysis.eExpressionKind.eCondition | __t);
						_analyzeBinary(expr);
						_expr_kind = __t;
						break;
					}

					case 2:
					{
						_analyzeTriminal(expr);
						break;
					}

					case 3:
					{
						break;
					}

					case 4:
					{
						break;
					}

					case 5:
					{
						break;
					}

					case 6:
					{
						break;
					}

					case 7:
					{
						break;
					}

					case 8:
					{
						break;
					}

					case 9:
					{
						break;
					}

					case 10:
					{
						break;
					}

					case 11:
					{
						_analyzeCast(expr);
						break;
					}

					case 12:
					{
						_analyzeInstanceOf(expr);
						break;
					}

					case 13:
					{
						break;
					}

					case 14:
					{
						break;
					}

					case 15:
					{
						break;
					}

					case 16:
					{
						return (_analyzeVariable(expr));
					}

					case 17:
					{
						return (_analyzeAssignExpression(expr));
					}
				}
			}
			else
			{
				// The call-kind cases go, in order, to the constructor handler, the argument
				// check, method calls, static calls, plain argument walks, and the anonymous class
				// case.
				if (expr.isIdentifierKindOf((int)Expr.CExpression.eID.eKindCall) == _status)
				{
					// 全てのステートメントに対して
					switch (expr.getIdentifier() - 2097160)
					{
						case 0:
						{
							return (_analyzeCtorCallExpression(expr));
						}

						case 1:
						case 2:
						{
							// These cases only pair their arguments with the callee's parameters.
							// They then fall through to the synthetic accessor check below.
							_checkSetCallExpression(expr as Expr.CCtorCallExpression);
							break;
						}

						case 3:
						{
							_analyzeCall(expr);
							break;
						}

						case 4:
						{
							// Static calls return their own result and so skip the accessor check
							// below.
							return (_analyzeStaticCallExpression(expr));
						}

						case 5:
						case 6:
						{
							// Only the arguments of these constructor calls are walked.
							Expr.CCtorCallExpression _init = (expr as Expr.CCtorCallExpression);
							_analyzeCallArguments(_init.ActualArguments);
							break;
						}

						case 7:
						{
							// need to return because it's anonymous.
							Expr.CAnonymousClassExpression _init_value = (expr as Expr.CAnonymousClassExpression);
							// The arguments are first matched against the class's constructor
							// parameters, and then the anonymous class file itself is analyzed.
							_checkSetCallExpression(_init_value);
							_analyze(_init_value.getClassFile());
							return rewrite;
						}
					}

					// 構築子と同様、synthetic accessor を有効化
					Object key = (expr as Expr.CCtorCallExpression).UniqueKey;
					// The callee is looked up by the call's unique key. When it is synthetic, bit
					// 1 of its reference status is set, as for synthetic fields.
					ClassFile.CJadaMethodInfo minfo = _library.getValue(key) as ClassFile.CJadaMethodInfo;
					if ((minfo != null))
					{
						if ((minfo.isSynthetic() != false))
						{
							minfo.Reference._status = (minfo.Reference._status | 1);
						}
					}
				}
				else
				{
					if (expr.isIdentifierKindOf((int)Expr.CExpression.eID.eKindField) == _status)
					{
						// Only instance and static field expressions are handled. Other field-kind
						// identifiers fall through to the empty result.
						switch (expr.getIdentifier())
						{
							case (int)Expr.CExpression.eID.eField:
							{
								return (_analyzeField(expr));
							}

							case (int)Expr.CExpression.eID.eStaticField:
							{
								return (_analyzeStaticField(expr));
							}
						}
					}
					else
					{
						if (expr.isIdentifierKindOf((int)Expr.CExpression.eID.eKindArray) == _status)
						{
							switch (expr.getIdentifier())
							{
								case (int)Expr.CExpression.eID.eInitArray:
								{
									// Initializer lists may nest for multi-dimensional arrays.
									// _analyzeInitArrayInitValues recurses into them.
									Expr.CInitArrayExpression _list = ((Expr.CInitArrayExpression)(expr));
									_analyzeInitArrayInitValues(_list.getInitList());
									break;
								}

								case (int)Expr.CExpression.eID.eNewArray:
								{
									Expr.CNewArrayExpression _new = ((Expr.CNewArrayExpression)(expr));
									// Each dimension expression of a new array is replaced by its
									// rewrite.
									_analyzeArrayIndex(_new.IndexList);
									break;
								}

								case (int)Expr.CExpression.eID.eArray:
								{
									Expr.CArrayExpression _array_expr = ((Expr.CArrayExpression)(expr));
									// The array operand and then each index are replaced by their
									// rewrites.
									StatementAnalyzeResultT __tmp1 = _reflexiveAnalyze(_array_expr.Variable);
									_array_expr.Variable = __tmp1.rewrite_expr;
									_analyzeArrayIndex(_array_expr.IndexList);
									break;
								}
							}
						}
					}
				}
			}
			// Every path that did not return earlier ends here with id 0, meaning nothing for the
			// caller to replace.
			rewrite.id = 0;
			rewrite.rewrite_expr = null;
			rewrite.rewrite_stmt = null;
			return (rewrite);
		}

		/// <summary>
		/// Returns the expression to store back, always with id 0. It is the original expression
		/// unless an id 2 chain rewrote it. Callers therefore assign rewrite_expr back without
		/// testing the id, and a null input gives null.
		/// </summary>
		private StatementAnalyzeResultT _reflexiveAnalyze(Expr.CExpression expression)
		{
			StatementAnalyzeResultT recurrent;

			recurrent.id = 0;
			recurrent.rewrite_expr = null;
			recurrent.rewrite_stmt = null;

			// Seeded with the input so that a result other than id 2 or 4 leaves the original
			// expression in place.
			recurrent.rewrite_expr = expression;
			StatementAnalyzeResultT __ref = _analyzeExpression(expression);
			// Each rewrite is analyzed again until an analysis stops returning id 2. The last
			// rewritten expression is kept.
			if (__ref.id == 2)
			{
				Expr.CExpression _rewrite_expr;
				do
				{	// track rewritten if there is!
					_rewrite_expr = __ref.rewrite_expr;
					__ref = _analyzeExpression(_rewrite_expr);
				}
				while (__ref.id == 2);
				recurrent.rewrite_expr = _rewrite_expr;
			}
			// Id 4 comes from a synthetic field handled by _analyzeField. The original expression,
			// not any earlier rewrite, is marked synthetic and returned.
			if (__ref.id == 4)
			{
				expression.addKind((int)Expr.CExpression.BitKinds.eSynthetic);
				recurrent.rewrite_expr = expression;
			}
			return recurrent;
		}
		/// <summary>
		/// Walks an array initializer list and replaces entries that return a direct id 2 rewrite.
		/// Entries that are themselves lists are walked recursively. An ArgumentOutOfRangeException
		/// ends the walk quietly, keeping replacements already made.
		/// </summary>
		private void _analyzeInitArrayInitValues(ArrayList initialize_list)
		{
			try
			{
				if (initialize_list == null)
				{
					return;
				}
				for (int _i = 0; _i < initialize_list.Count; _i++)
				{
					Expr.CExpression init_expr = initialize_list[_i] as Expr.CExpression;
					if ((init_expr != null))
					{
						StatementAnalyzeResultT _pair = _analyzeExpression(init_expr);
						// Unlike most callers, this one uses _analyzeExpression directly, so only
						// the first rewrite is applied and rewritten entries are not analyzed
						// again.
						if (_pair.id == 2)
						{
							initialize_list[_i] = (_pair.rewrite_expr);
						}
					}
					else
					{
						ArrayList any_list = initialize_list[_i] as ArrayList;
						if (any_list != null)
						{
							_analyzeInitArrayInitValues(any_list);
						}
					}
				}
			}
			catch (ArgumentOutOfRangeException)
			{
			}
		}

		/// <summary>
		/// Tries to turn a constructor call into an anonymous class expression. The call is
		/// accepted only when the constructed class lies in the current class's nest and is not yet
		/// one of its known inner classes. On success its class file is loaded, its constructor is
		/// analyzed against the call's arguments, the class is registered as an inner class, and id
		/// 2 with the new expression is returned. Every rejection returns the empty result.
		/// </summary>
		private StatementAnalyzeResultT _analyzeCtorCallExpression(Expr.CExpression expr)
		{
			bool _status = (true);
			ClassFile.CJadaClassFile class_file = null;
			ClassFile.CJadaMethodInfo ctor_method;

			StatementAnalyzeResultT _empty;
			_empty.id = 0;
			_empty.rewrite_expr = null;
			_empty.rewrite_stmt = null;

			Expr.CCtorCallExpression _ctor_call = (expr as Expr.CCtorCallExpression);
			// The call's arguments are checked and rewritten even when the call itself is then
			// rejected.
			_checkSetCallExpression(_ctor_call);

			// 解析の準備
			Object _key1 = _ctor_call.Reference.Class;

			// The search runs only when inner class attributes are enabled, the current class
			// attribute has the expected type, and the class has not already been rejected.
			if (CJavaDecompilerOption.usingAttributeOf((int)CJavaDecompilerOption.BitKinds.eUsingAttrInner) != 0 && (_current_classfile.ClassAttribute is ClassFile.Attribute.CJadaClassAttribute) && !(_ctor_cache.ContainsKey(_key1)))
			{
				// exit because the type of identifier which is anonymous has been found in "this" class file.
				ArrayList inner_class = _current_classfile.InnerClassFile;
				// A class already listed as an inner class of the current class is rejected and
				// cached. Because a successful rewrite adds its class to this list, each anonymous
				// class is rewritten only once.
				for (int _i = 0; _i < inner_class.Count; ++_i)
				{
					ClassFile.CJadaClassFile c = inner_class[_i] as ClassFile.CJadaClassFile;
					if ((c.ThisClassType.getRealType().Equals(_key1)) == _status)
					{
						_ctor_cache.Add(_key1, null);
						return _empty;
					}
				}
				// searching the upper level outer
				ClassFile.CJadaClassFile _class_cls = _current_classfile._outer_class;
				// Records each outer class already visited, so that a cycle in the _outer_class
				// chain stops the walk instead of looping.
				Hashtable hashed_class = new Hashtable();
				if ((_class_cls != null))
				{
					// Every enclosing class's inner classes are checked the same way as the
					// current class's.
					for (; _class_cls != null; _class_cls = _class_cls._outer_class)
					{
						foreach (ClassFile.CJadaClassFile _inner_class__0 in (_class_cls.InnerClassFile))
						{
							if ((_inner_class__0.ThisClassType.getRealType().Equals(_key1)) == _status)
							{
								_ctor_cache.Add(_key1, null);
								return _empty;
							}
						}
						Object _key2 = _class_cls.ThisClassType.getRealType();
						if (hashed_class.ContainsKey(_key2) == _status)
						{
							break;
						}
						else
						{
							hashed_class.Add(_key2, null);
						}
					}
				}

				// searching another defined level
				bool _same_nest = false;
				// When the class attribute describes the constructed class, the class is accepted
				// as in the same nest if the recorded outer index is zero or the outer class is
				// the current class. Any other recorded outer class rejects it.
				ClassFile.Attribute.CJadaClassAttribute class_attr = ((ClassFile.Attribute.CJadaClassAttribute)(_current_classfile.ClassAttribute));
				if ((class_attr != null))
				{
					Attr.CJadaInnerClassInfo info = class_attr.getInnerClassInfo(_ctor_call.ClassType.getRealType());
					if ((info != null))
					{
						if ((info.outer_class_index == 0 || (info.outer_class_key.Equals(_current_classfile.ThisClassType.getRealType()) != false)))
						{
							// same nest
							_same_nest = true;
						}
						else
						{
							_ctor_cache.Add(_key1, null);
							return _empty;
						}
					}
				}

				// Without attribute information the class name decides. It must start with the
				// current class's name and continue with '$'. Example: a root of "Foo" accepts
				// "Foo$1", rejects "Foo1" with caching, and rejects "Bar$1" without caching.
				if (!_same_nest)
				{
					// the easiest way
					String _class_name = _ctor_call.toClassString(5);
					String _root_class_name = _current_classfile.toStringOfThisName(7);
					if (_root_class_name.CompareTo("") == 0)
					{
						_root_class_name = _current_classfile.toStringOfThisName(5);
					}
					char[] _root_name_ar = _root_class_name.ToCharArray();
					char[] _class_name_ar = _class_name.ToCharArray();
					// A name no longer than the root, or without '$' right after the root's
					// length, is rejected and cached.
					if ((_root_name_ar.Length < _class_name_ar.Length) && (_class_name_ar[_root_name_ar.Length] == '$'))
					{
						int i;
						for (i = 0; i < _root_name_ar.Length; ++i)
						{
							// A character mismatch in the prefix returns without adding the class
							// to the cache.
							if (_root_name_ar[i] != _class_name_ar[i])
							{
								// discard the call
								return _empty;
							}
						}
						if (_class_name_ar[i] != '$')
						{
							_ctor_cache.Add(_key1, null);
							return _empty;
						}
					}
					else
					{
						_ctor_cache.Add(_key1, null);
						return _empty;
					}
				}

				// 検索
				String _directory = directory;
				// The path is the directory prefix, the class string in format 5, and ".class".
				String _class_name__0 = _ctor_call.toClassString(5);
				String __tmp1 = String.Format("{0}{1}.class", _directory, _class_name__0);
				bool _found = false;
				// A class file already in the library is reused only when its Status is zero. A
				// nonzero status rejects the call.
				if (_library.ContainsKey(_key1) == _status)
				{
					class_file = _library.getValue(_key1) as ClassFile.CJadaClassFile;
					if ((class_file != null))
					{
						if (class_file.Status == 0)
						{
							_found = true;
						}
						else
						{
							_ctor_cache.Add(_key1, null);
							return _empty;
						}
					}
				}
				if (!_found)
				{
					// When the library has no usable entry, the class file is read from disk. A
					// missing file or a nonzero status after reading rejects the call.
					if (File.Exists(__tmp1) != _status)
					{
						_ctor_cache.Add(_key1, null);
						return _empty;
					}
					CJavaDecompilerOption.dumpVerbose("During reading of a class file");
					// symboltable
					ISymboltable _table = ((_ctor_call.SymbolTable as CSymboltableWrapper).Symboltable);
					// The new class file shares the call's symbol table and the same library as
					// the current class.
					class_file = (new ClassFile.CJadaClassFile(_table, _library));
					class_file.readBytes(__tmp1);
					if (class_file.Status != 0)
					{
						_ctor_cache.Add(_key1, null);
						return _empty;
					}
					CJavaDecompiler _decompiler = new CJavaDecompiler(__tmp1);
					_decompiler.decompile(class_file);
					_decompiler.init(null);
				}
				try
				{
					// Any exception from here on is written to the method debugger and turns into
					// the empty result.
					Expr.CAnonymousClassExpression _init = new Expr.CAnonymousClassExpression(_ctor_call, class_file);

					ctor_method = null;
					// Only the first method with the instance initializer name is taken as the
					// constructor, and it is marked synthetic.
					foreach (ClassFile.CJadaMethodInfo mi in (class_file.Method.Methods))
					{
						if (mi.Reference.toStringOfName(0).CompareTo(CJavaSymbol.IDS_NameInitMethod) == 0)
						{
							ctor_method = mi;
							DisAssembler.ClassFile.Attribute.CJavaSyntheticAttribute _synthetic = new DisAssembler.ClassFile.Attribute.CJavaSyntheticAttribute();
							mi.attributes.Add(_synthetic);
							_synthetic.ConstantPool = (_class_attribute.ConstantPool);
							break;
						}
					}
					if (ctor_method != null)
					{
						//construction method in anonymous class
						outer_method_ref.Push(_ctor_call.Reference);
						// The stacks are pushed before the constructor body is walked, so that
						// _analyzeAssignExpression can link the class's synthetic fields to the
						// call-site arguments, and popped right after.
						ctor_method_ref.Push(ctor_method.Reference);
						_outer_method.Push(_ctor_call);
						_ctor_method.Push(ctor_method);
						Stmt.CBlockStatement block = ((Stmt.CBlockStatement)(ctor_method.BlockStatement));
						StatementAnalyzeResultT __block_result = _analyzeStatement(block);
						outer_method_ref.Pop();
						ctor_method_ref.Pop();
						_outer_method.Pop();
						_ctor_method.Pop();
						// Runs after the pops. It folds the constructor's field assignments into
						// field declarations, substituting the call's actual arguments for
						// parameter values.
						_analyzeAnonymousClassCtor((class_file.Field as ClassFile.CJadaField), ctor_method, _ctor_call.Reference.Arguments, _ctor_call.ActualArguments);
						// Then flags as synthetic every constructor parameter that is not passed
						// on to the super constructor call.
						_analyzeAnonymousClassArguments(ctor_method, _ctor_call.ActualArguments);
					}

					// When no constructor was found, reading its Arguments throws, and the catch
					// below returns the empty result.
					ArrayList __argvs = _ctor_call.ActualArguments;
					ArrayList __farg = (ctor_method.Arguments);
					int __max = __farg.Count;

					for (int _i = 0; _i < __max; _i++)
					{
						Attr.CJadaLocalVariableInfo _info_rigth = __farg[_i] as ClassFile.Attribute.CJadaLocalVariableInfo;
						_info_rigth.isKind((int)ClassFile.Attribute.CJadaLocalVariableInfo.BitKinds.eSynthetic);
					}
					// The class is tagged as anonymous and added to the current class's inner
					// classes. The next call for this class is therefore rejected by the first
					// search above.
					class_file.@add(new ClassFile.Attribute.CJadaAnnonymousClassAttribute());
					_current_classfile.InnerClassFile.Add(class_file);
					// Id 2 makes callers substitute the anonymous class expression for the
					// constructor call. Re-analysis then reaches the anonymous class case in
					// _analyzeExpression.
					StatementAnalyzeResultT _result = (new StatementAnalyzeResultT(2, _init));
					return _result;
				}
				catch (System.Exception _ex)
				{
					CMethodDebugger.WriteLine(_ex);
				}
			}
			return _empty;
		}

		/// <summary>
		/// Analyzes both sides of an assignment, then marks it. It always returns id 0, so its
		/// effect lies in the kinds, flags, names and references it sets. A local assigned from a
		/// system return type or from a synthetic field is marked for deletion. Synthetic field
		/// targets are handled by their name prefix.
		/// </summary>
		private StatementAnalyzeResultT _analyzeAssignExpression(Expr.CExpression expr)
		{
			bool _status = (true);

			StatementAnalyzeResultT rewrite;

			rewrite.id = 0;
			rewrite.rewrite_expr = null;
			rewrite.rewrite_stmt = null;

			Expr.CAssignExpression _assign = (expr as Expr.CAssignExpression);

			// eSink is set only while the left side is analyzed and is restored before the right
			// side.
			int __k = _expr_kind;
			_expr_kind = (int)CSyntheticAnalysis.eExpressionKind.eSink | __k;
			StatementAnalyzeResultT __tmp1 = _reflexiveAnalyze(_assign.LeftExpression);
			_assign.LeftExpression = __tmp1.rewrite_expr;
			_expr_kind = __k;
			StatementAnalyzeResultT __tmp2 = _reflexiveAnalyze(_assign.RightExpression);
			_assign.RightExpression = __tmp2.rewrite_expr;

			Expr.CExpression _expr_left = _assign.LeftExpression;
			if (_expr_left.isIdentifierOf((int)Expr.CExpression.eID.eVariable) == _status)
			{
				// target
				if ((_assign.RightExpression.getType().isKindOf((short)Type.CType.Kinds.eSystemRet) == _status))
				{
					// The variable and the assignment are both marked eDelete when the right
					// side's type is of the eSystemRet kind.
					_expr_left.addKind((int)Expr.CExpression.BitKinds.eDelete);
					_assign.addKind((int)Expr.CExpression.BitKinds.eDelete);
				}
				else
				{
					// 右辺値がこのアノテーションが該当する?
					Expr.CFieldExpression right = (_assign.RightExpression as Expr.CFieldExpression);
					// A local assigned from a synthetic field is also marked for deletion.
					if ((right != null))
					{
						ClassFile.CJadaFieldInfo _fi = (_library.getValue(right.UniqueKey) as ClassFile.CJadaFieldInfo);
						if ((_fi != null) && (_fi.isSynthetic() == _status))
						{
							_expr_left.addKind((int)Expr.CExpression.BitKinds.eDelete);
							_assign.addKind((int)Expr.CExpression.BitKinds.eDelete);
						}
					}
				}
			}
			else
			{
				// The rest applies only when the left side is a field expression.
				Expr.CFieldExpression left = (_assign.LeftExpression as Expr.CFieldExpression);
				if ((left != null))
				{
					ClassFile.CJadaFieldInfo _fi = (_library.getValue(left.UniqueKey) as ClassFile.CJadaFieldInfo);
					// A static final of this class is assigned by its simple name ("D1.X = " does not compile).
					if (left is Expr.CStaticFieldExpression && _fi != null && _fi.access_flag != null && _fi.access_flag.isFinal() && left.Reference.Class.Equals(_current_classfile.ThisClassType.getRealType()))
					{
						left.AccessKind = (int)Expr.CFieldExpression.eAccessKind.eName;
					}
					// Only synthetic fields, by the field info's own test, get the name-based
					// handling below.
					if ((_fi != null) && (_fi.isSynthetic() == _status))
					{
						ClassFile.CJadaReference _ref = (_fi.Reference);
						String _name = _ref.toStringOfName(0);
						// Prefix tests here are case-insensitive under the current culture and
						// require the name to be strictly longer than the prefix. A matching
						// NameSyntheticClassForName field leaves the assignment unchanged.
						int _assert_length = CJavaSymbol.NameSyntheticClassForName.Length;
						if ((_name.Length > _assert_length) && (string.Compare(_name, 0, CJavaSymbol.NameSyntheticClassForName, 0, _assert_length, (true), CultureInfo.CurrentCulture) == 0))
						{
							return (rewrite);
						}
						// Fields with the NameSyntheticVal prefix are linked to the local they
						// capture, but only inside an anonymous class constructor body.
						int n = CJavaSymbol.NameSyntheticVal.Length;
						if ((_name.Length > n) && (string.Compare(_name, 0, CJavaSymbol.NameSyntheticVal, 0, n, (true), CultureInfo.CurrentCulture) == 0))
						{
							if (ctor_method_ref.Count > 0)
							{
								// Only a parameter assigned directly can be traced, so any other
								// right side returns unchanged.
								Expr.CVariableOperator _var_right = (_assign.RightExpression as Expr.CVariableOperator);
								if ((_var_right == null))
								{
									return (rewrite);
								}
								(_var_right.getLocalInfo()).addKind((int)ClassFile.Attribute.CJadaLocalVariableInfo.BitKinds.eSynthetic);
								_var_right.addKind((int)Expr.CExpression.BitKinds.eSynthetic);
								// The call's actual arguments and the constructor's formal
								// parameters are paired by position.
								ArrayList __arg1 = (_outer_method.Peek() as Expr.CCtorCallExpression).ActualArguments;
								ClassFile.CJadaMethodInfo _minfo1 = _ctor_method.Peek() as ClassFile.CJadaMethodInfo;
								ArrayList __arg2 = _minfo1.Arguments;
								ISymboltable _table = _minfo1.Reference.Symboltable;
								// The parameter is found by equal local table index. Its access
								// flags are copied from the field with the low three bits cleared,
								// which in the class file format are public, private and
								// protected.
								for (int _i = 0; _i < __arg2.Count; ++_i)
								{
									ClassFile.Attribute.CJadaLocalVariableInfo _info = __arg2[_i] as ClassFile.Attribute.CJadaLocalVariableInfo;
									if ((_var_right.getLocalInfo()).tbl_index == _info.tbl_index)
									{
										(_var_right.getLocalInfo()).addKind((int)ClassFile.Attribute.CJadaLocalVariableInfo.BitKinds.eInnerVal);
										(_var_right.getLocalInfo()).setAccessFlag(new CJavaFieldAccessflag(_fi.access_flag.AccessFlags & ~7));
										// The actual argument at the same position becomes the
										// outer local. It may be a variable, or an assignment
										// whose left side is one, and it is named after the field
										// with its first four characters dropped.
										Expr.CExpression _uparg = __arg1[_i] as Expr.CExpression;
										Expr.CVariableOperator _uparg_var = (_uparg as Expr.CVariableOperator);
										if (_uparg_var != null)
										{
											(_uparg_var.getLocalInfo()).setAccessFlag(new CJavaFieldAccessflag(_fi.access_flag.AccessFlags & ~7));
											(_uparg_var.getLocalInfo()).setName(_table.Add(_name.Substring(4, _name.Length - 4)));
											(_uparg_var.getLocalInfo()).addKind((int)ClassFile.Attribute.CJadaLocalVariableInfo.BitKinds.eOuter);
											// Linking the field reference to the outer local lets
											// later uses of the field, seen in _analyzeField,
											// resolve to that local.
											_ref._reference = _uparg_var.getLocalInfo();
										}
										else
										{
											Expr.CAssignExpression __assign = (_uparg as Expr.CAssignExpression);
											if ((__assign != null))
											{
												_uparg_var = (__assign.LeftExpression as Expr.CVariableOperator);
											}
											if (_uparg_var != null)
											{
												(_uparg_var.getLocalInfo()).setAccessFlag(new CJavaFieldAccessflag(_fi.access_flag.AccessFlags & ~7));
												(_uparg_var.getLocalInfo()).setName(_table.Add(_name.Substring(4, _name.Length - 4)));
												(_uparg_var.getLocalInfo()).addKind((int)ClassFile.Attribute.CJadaLocalVariableInfo.BitKinds.eOuter);
												_ref._reference = _uparg_var.getLocalInfo();
											}
											else
											{
												// A field argument passes on whatever local its own
												// reference is already linked to.
												Expr.CFieldExpression _in_arg = (_uparg as Expr.CFieldExpression);
												if ((_in_arg != null))
												{
													_ref._reference = _in_arg.Reference._reference;
												}
											}
										}
									}
								}
							}
						}
						else
						{
							// For other synthetic fields, a local on the right side is only
							// flagged synthetic.
							Expr.CVariableOperator var_right = (_assign.RightExpression as Expr.CVariableOperator);
							if ((var_right != null))
							{
								(var_right.getLocalInfo()).addKind((int)ClassFile.Attribute.CJadaLocalVariableInfo.BitKinds.eSynthetic);
							}
						}
					}
				}
			}
			return (rewrite);
		}

		/// <summary>
		/// Returns id 2 with the same variable when it is enabled and its local is both synthetic
		/// and an argument, marking the expression synthetic on the way. Otherwise it returns the
		/// empty result.
		/// </summary>
		private StatementAnalyzeResultT _analyzeVariable(Expr.CExpression expr)
		{
			Expr.CVariableOperator _variable = (expr as Expr.CVariableOperator);
			ClassFile.Attribute.CJadaLocalVariableInfo _info = (_variable.getLocalInfo());

			if (!(_variable.isDisable()) && (_info.isKind((int)ClassFile.Attribute.CJadaLocalVariableInfo.BitKinds.eSynthetic) != false) && (_info.isKind((int)ClassFile.Attribute.CJadaLocalVariableInfo.BitKinds.eArgument) != false))
			{
				_variable.addKind((int)Expr.CExpression.BitKinds.eSynthetic);
				StatementAnalyzeResultT _secondary;
				_secondary.id = 2;
				_secondary.rewrite_expr = _variable;
				_secondary.rewrite_stmt = null;
				return (_secondary);
			}
			StatementAnalyzeResultT _ternary;

			_ternary.id = 0;
			_ternary.rewrite_expr = null;
			_ternary.rewrite_stmt = null;
			return (_ternary);
		}

		/// <summary>
		/// The right operand is rewritten before the left. Each is replaced in place by its
		/// _reflexiveAnalyze result.
		/// </summary>
		private void _analyzeBinary(Expr.CExpression expr)
		{
			Expr.CBinaryOperator _binary = (expr as Expr.CBinaryOperator);
			StatementAnalyzeResultT __tmp = _reflexiveAnalyze(_binary.RightExpression);
			_binary.RightExpression = __tmp.rewrite_expr;
			StatementAnalyzeResultT __tmp1 = _reflexiveAnalyze(_binary.LeftExpression);
			_binary.LeftExpression = __tmp1.rewrite_expr;
		}

		/// <summary>
		/// The then and else parts are rewritten first. The remaining operands are reached by
		/// treating the same node as a binary operator, which requires it to be one.
		/// </summary>
		private void _analyzeTriminal(Expr.CExpression expr)
		{
			Expr.CTriminalExpression _triminal = (expr as Expr.CTriminalExpression);
			StatementAnalyzeResultT __tmp = _reflexiveAnalyze(_triminal.ThenExpression);
			_triminal.ThenExpression = __tmp.rewrite_expr;
			StatementAnalyzeResultT __tmp1 = _reflexiveAnalyze(_triminal.ElseExpression);
			_triminal.ElseExpression = __tmp1.rewrite_expr;
			_analyzeBinary(expr);
		}
		/// <summary>
		/// Only the tested operand is analyzed and replaced.
		/// </summary>
		private void _analyzeInstanceOf(Expr.CExpression expr)
		{
			Expr.CInstanceOfExpression _instanceof = (expr as Expr.CInstanceOfExpression);
			StatementAnalyzeResultT __tmp = _reflexiveAnalyze(_instanceof.Variable);
			_instanceof.Variable = __tmp.rewrite_expr;
		}

		/// <summary>
		/// Only the operand being cast is analyzed and replaced.
		/// </summary>
		private void _analyzeCast(Expr.CExpression expr)
		{
			Expr.CCastExpression _cast = (expr as Expr.CCastExpression);
			StatementAnalyzeResultT __tmp = _reflexiveAnalyze(_cast.Variable);
			_cast.Variable = __tmp.rewrite_expr;
		}

		/// <summary>
		/// The call target is replaced by its rewrite, and then each argument.
		/// </summary>
		private void _analyzeCall(Expr.CExpression expr)
		{
			Expr.CCallExpression _call = (expr as Expr.CCallExpression);
			StatementAnalyzeResultT __tmp = _reflexiveAnalyze(_call.Variable);
			_call.Variable = __tmp.rewrite_expr;
			_analyzeCallArguments(_call.ActualArguments);
		}

		/// <summary>
		/// Replaces each argument in place by index. The count is read once, and the list length
		/// does not change.
		/// </summary>
		private void _analyzeCallArguments(ArrayList args)
		{
			int __bound = (args.Count);
			for (int _i = 0; _i < __bound; ++_i)
			{
				Expr.CExpression _args = args[_i] as Expr.CExpression;
				StatementAnalyzeResultT __tmp = _reflexiveAnalyze(_args);
				args[_i] = __tmp.rewrite_expr;
			}
		}

		/// <summary>
		/// Analyzes the field's target object and then the field itself when the library marks it
		/// synthetic, by attribute or by access flag. A NameSyntheticThis prefix returns id 4, so
		/// _reflexiveAnalyze marks the field expression synthetic. A NameSyntheticVal prefix copies
		/// the link to the captured local. Any other synthetic field gets bit 1 of its reference
		/// status. The checks here use the prefix length as the minimum name length.
		/// </summary>
		private StatementAnalyzeResultT _analyzeField(Expr.CExpression expr)
		{
			Expr.CFieldExpression _field = (expr as Expr.CFieldExpression);
			StatementAnalyzeResultT __tmp1 = _reflexiveAnalyze(_field.Variable);
			_field.Variable = (__tmp1.rewrite_expr);

			StatementAnalyzeResultT _ternary;
			_ternary.id = 0;
			_ternary.rewrite_expr = null;
			_ternary.rewrite_stmt = null;

			ClassFile.CJadaFieldInfo field_info = _library.getValue(_field.UniqueKey) as ClassFile.CJadaFieldInfo;
			if ((field_info != null))
			{
				if ((field_info.getAttribute((int)DisAssembler.ClassFile.Attribute.CJavaAttribute.Kinds.eSynthetic) != null) || (field_info.access_flag.isSynthetic() != false))
				{
					String fname = field_info.Reference.toStringOfName(0);
					int _name_length = CJavaSymbol.NameSyntheticThis.Length;
					if (fname.Length >= _name_length)
					{
						if (string.Compare(fname, 0, CJavaSymbol.NameSyntheticThis, 0, _name_length, (true), CultureInfo.CurrentCulture) == 0)
						{
							StatementAnalyzeResultT _tertiary;
							_tertiary.id = 4;
							_tertiary.rewrite_expr = null;
							_tertiary.rewrite_stmt = null;
							return (_tertiary);
						}
					}
					int _name_length_n = CJavaSymbol.NameSyntheticVal.Length;
					if (fname.Length >= _name_length_n)
					{
						if (string.Compare(fname, 0, CJavaSymbol.NameSyntheticVal, 0, _name_length_n, (true), CultureInfo.CurrentCulture) == 0)
						{
							// The link exists only after _analyzeAssignExpression has set it.
							// Without it, the field expression keeps its own reference.
							if ((field_info.Reference._reference) != null)
							{
								_field.Reference._reference = (field_info.Reference._reference);
							}
							return (_ternary);
						}
					}
					field_info.Reference._status = (field_info.Reference._status | 1);
				}
			}
			return (_ternary);
		}
		/// <summary>
		/// Analyzes the static field's target and then, for a synthetic field, sets bit 1 of its
		/// reference status. The reserved prefix tests each return early with the same effect as
		/// the final line, so every synthetic static field ends with the bit set. The result is
		/// always id 0.
		/// </summary>
		private StatementAnalyzeResultT _analyzeStaticField(Expr.CExpression expr)
		{
			Expr.CStaticFieldExpression _static_field = (expr as Expr.CStaticFieldExpression);
			StatementAnalyzeResultT __tmp1 = _reflexiveAnalyze(_static_field.Variable);
			_static_field.Variable = (__tmp1.rewrite_expr);

			StatementAnalyzeResultT __tmp;
			__tmp.id = 0;
			__tmp.rewrite_expr = null;
			__tmp.rewrite_stmt = null;

			ClassFile.CJadaFieldInfo field_info = _library.getValue(_static_field.UniqueKey) as ClassFile.CJadaFieldInfo;

			if ((field_info != null))
			{
				if ((field_info.getAttribute((int)DisAssembler.ClassFile.Attribute.CJavaAttribute.Kinds.eSynthetic) != null) || (field_info.access_flag.isSynthetic() != false))
				{
					String fname = field_info.Reference.toStringOfName(0);
					int _name_length = CJavaSymbol.NameSyntheticClassForName.Length;
					if (fname.Length >= _name_length)
					{
						if (string.Compare(fname, 0, CJavaSymbol.NameSyntheticClassForName, 0, _name_length, (true), CultureInfo.CurrentCulture) == 0)
						{
							field_info.Reference._status = (field_info.Reference._status | 1);
							return (__tmp);
						}
					}
					int _name_length_n = CJavaSymbol.NameSyntheticArray.Length;
					if (fname.Length >= _name_length_n)
					{
						if (string.Compare(fname, 0, CJavaSymbol.NameSyntheticArray, 0, _name_length_n, (true), CultureInfo.CurrentCulture) == 0)
						{
							field_info.Reference._status = (field_info.Reference._status | 1);
							return (__tmp);
						}
					}
					int _name_length_d = CJavaSymbol.NameSyntheticENUM.Length;
					if (fname.Length >= _name_length_d)
					{
						if (string.Compare(fname, 0, CJavaSymbol.NameSyntheticENUM, 0, _name_length_d, (true), CultureInfo.CurrentCulture) == 0)
						{
							field_info.Reference._status = (field_info.Reference._status | 1);
							return (__tmp);
						}
					}
					int _name_length_e = CJavaSymbol.NameSyntheticAssertionsDisabled.Length;
					if (fname.Length >= _name_length_e)
					{
						if (string.Compare(fname, 0, CJavaSymbol.NameSyntheticAssertionsDisabled, 0, _name_length_e, (true), CultureInfo.CurrentCulture) == 0)
						{
							field_info.Reference._status = (field_info.Reference._status | 1);
							return (__tmp);
						}
					}
					int _name_length_f = CJavaSymbol.NameSyntheticSWITCH_TABLE.Length;
					if (fname.Length >= _name_length_f)
					{
						if (string.Compare(fname, 0, CJavaSymbol.NameSyntheticSWITCH_TABLE, 0, _name_length_f, (true), CultureInfo.CurrentCulture) == 0)
						{
							field_info.Reference._status = (field_info.Reference._status | 1);
							return (__tmp);
						}
					}
					int _name_length_g = CJavaSymbol.NameSyntheticSWITCH_MAP.Length;
					if (fname.Length >= _name_length_g)
					{
						if (string.Compare(fname, 0, CJavaSymbol.NameSyntheticSWITCH_MAP, 0, _name_length_g, (true), CultureInfo.CurrentCulture) == 0)
						{
							field_info.Reference._status = (field_info.Reference._status | 1);
							return (__tmp);
						}
					}
					int _name_length_h = CJavaSymbol.NameSyntheticVALUES.Length;
					if (fname.Length >= _name_length_h)
					{
						if (string.Compare(fname, 0, CJavaSymbol.NameSyntheticVALUES, 0, _name_length_h, (true), CultureInfo.CurrentCulture) == 0)
						{
							field_info.Reference._status = (field_info.Reference._status | 1);
							return (__tmp);
						}
					}
					field_info.Reference._status = (field_info.Reference._status | 1);
				}
			}
			return (__tmp);
		}
		/// <summary>
		/// Each index expression is replaced in place by its rewrite, and the list keeps its
		/// length.
		/// </summary>
		private void _analyzeArrayIndex(ArrayList index_list)
		{
			int __bound = index_list.Count;
			for (int _i = 0; _i < __bound; ++_i)
			{
				Expr.CExpression _index = index_list[_i] as Expr.CExpression;
				StatementAnalyzeResultT __tmp = _reflexiveAnalyze(_index);
				index_list[_i] = __tmp.rewrite_expr;
			}
		}

		/// <summary>
		/// For each formal position, asks the statement to replace the formal expression with the
		/// actual one at the same index. The actual list must be at least as long as the formal
		/// list.
		/// </summary>
		private void _changeFormalIntoActualArgument(Stmt.CStatement stmt, ArrayList formal_args, ArrayList actual_args)
		{
			for (int _i = 0; _i < (formal_args.Count); ++_i)
			{
				Expr.CExpression _actual = actual_args[_i] as Expr.CExpression;
				Expr.CExpression _formal = formal_args[_i] as Expr.CExpression;
				stmt.update(_formal, _actual);
			}
		}
		/// <summary>
		/// Marks the anonymous class constructor synthetic and fills each field declaration that
		/// has no value yet from the constructor's assignment to that field. The value comes from
		/// the call-site argument when the assignment's right side is a parameter, or from a clone
		/// of the right side otherwise.
		/// </summary>
		private void _analyzeAnonymousClassCtor(ClassFile.CJadaField field, ClassFile.CJadaMethodInfo ctor_method, ArrayList formal_arg_types, ArrayList actual_args)
		{
			bool _status = (true);
			DisAssembler.ClassFile.Attribute.CJavaSyntheticAttribute _synthetic = new DisAssembler.ClassFile.Attribute.CJavaSyntheticAttribute();
			ctor_method.addAttribute(_synthetic);
			_synthetic.ConstantPool = (_class_attribute.ConstantPool);
			IEnumerator _itor = field.Fields.GetEnumerator();
			// Works on a copy of the body. Removing a matched assignment from the copy keeps it
			// from matching a later field, without changing the constructor's own statement list.
			ArrayList clone = new ArrayList((((Stmt.CBlockStatement)(ctor_method.BlockStatement)).Body));
			for (; (_itor.MoveNext() != false); )
			{
				Stmt.CGlobalDeclareStatement _s = ((Stmt.CGlobalDeclareStatement)(((ClassFile.CJadaFieldInfo)_itor.Current).Declare));
				if (_s.Expression != null && (_s.Expression.isIdentifierOf((int)Expr.CExpression.eID.eAssign) != _status))
				{
					Object key = ((_s.Expression as Expr.CFieldExpression).Reference.UniqueKey);
					for (int _i = 0; _i < clone.Count; _i++)
					{
						Stmt.CAssignStatement _stmt = (clone[_i] as Stmt.CAssignStatement);
						if (_stmt != null)
						{
							Expr.CFieldExpression _fexpr = (_stmt.getLeftExpression() as Expr.CFieldExpression);
							if (_fexpr != null && (_fexpr.UniqueKey.Equals(key) == _status))
							{
								Expr.CVariableOperator _init_value = (_stmt.getRightExpression() as Expr.CVariableOperator);
								if (_init_value == null)
								{
									// not an argument: take over the assigned value itself
									var __value = new Expr.CAssignExpression(_s.Expression, _stmt.getRightExpression().Clone() as Expr.CExpression);
									_s.Expression = (__value);
									clone.RemoveAt(_i);
									break;
								}
								// The parameter's local table index is turned into a position in
								// the actual argument list by walking the formal types, where slot
								// 0 holds the instance and two-slot types advance the slot count
								// twice.
								int _table_index = _init_value.getLocalInfo().tbl_index;
								int _arg_counter1 = 0;
								int _arg_counter2 = 0;
								var _etor = formal_arg_types.GetEnumerator();
								if (_etor.MoveNext() != false)
								{
									do
									{
										_arg_counter1++;

										if (_arg_counter1 >= _table_index)
										{
											break;
										}
										// Example: formals (long, int) with a parameter at table
										// index 3. The first pass gives slot 1, and the long moves
										// it to slot 2 with position 1. The second pass reaches
										// slot 3, which stops the walk, so actual_args[1] is
										// taken.
										if ((_etor.Current as Type.CType).getSize() == 2)
										{
											++_arg_counter1;
										}
										++_arg_counter2;
									}
									while ((_etor.MoveNext() != false));
								}

								// An argument is substituted only when the slot walk did not pass
								// the table index and the call has an argument at that position.
								// Otherwise the next collected assignment is tried.
								if (_arg_counter1 <= _table_index && (actual_args.Count > _arg_counter2))
								{
									// すり替え処理
									Expr.CExpression __argv = actual_args[_arg_counter2] as Expr.CExpression;
									var __assign = new Expr.CAssignExpression(_s.Expression, __argv.Clone() as Expr.CExpression);
									_s.Expression = (__assign);
									clone.RemoveAt(_i);
									break;
								}
							}
						}
					}
				}
			}
		}

		// adjust arguments: local variable kind appropriate
		private void _analyzeAnonymousClassArguments(ClassFile.CJadaMethodInfo ctor_method, ArrayList arguments)
		{
			// Collects the constructor's call statements and finds the first super constructor
			// call. Each constructor parameter not passed to that call as a variable is flagged
			// synthetic. Example: a constructor (p0, a, b) calling super(a) flags p0 and b. A
			// collected entry that is not a call statement ends the scan through the
			// NullReferenceException catch.
			bool _status = (true);
			Stmt.CBlockStatement method_block = (Stmt.CBlockStatement)(ctor_method.BlockStatement);
			ArrayList stmt_list = new ArrayList();

			method_block.setStatement(stmt_list, (int)Stmt.CStatement.eID.eCall);
			try
			{
				int _i;
				int _count = stmt_list.Count;
				for (_i = 0; _i < _count; ++_i)
				{
					Stmt.CCallStatement _stmt = (stmt_list[_i] as Stmt.CCallStatement);
					if (_stmt.Expression.isIdentifierOf((int)Expr.CExpression.eID.eSuperCtorCall) == _status)
					{
						ArrayList actual_args = ((_stmt.Expression as Expr.CSuperCtorCallExpression).ActualArguments);
						ArrayList ctor_args = (ctor_method.Arguments);
						// Each parameter is compared with every super call argument by local
						// identity, through equal.
						for (int _j = 0; _j < ctor_args.Count; ++_j)
						{
							bool _flag = (false);
							for (int _k = 0; _k < actual_args.Count; ++_k)
							{
								Expr.CVariableOperator _arg = (actual_args[_k] as Expr.CVariableOperator);
								if (_arg != null && (_arg.getLocalInfo().equal(ctor_args[_j]) == _status))
								{
									_flag = (true);
									break;
								}
							}
							if (!_flag)
							{
								(ctor_args[_j] as ClassFile.Attribute.CJadaLocalVariableInfo).addKind((int)ClassFile.Attribute.CJadaLocalVariableInfo.BitKinds.eSynthetic);
							}
						}
						break;
					}
				}
			}
			catch (NullReferenceException)
			{
			}
		}

		/// <summary>
		/// Flags ORed into _expr_kind to describe the current context. eSink is set while the left
		/// side of an assignment is analyzed, and eCondition while the operands of a condition
		/// operator are analyzed.
		/// </summary>
		public enum eExpressionKind : int
		{
			eDummy = 0,
			eSink = 1,
			eCondition = 2
		}
	}
}
