using System;
using System.Collections;
using CJavaReference = TorvaDor.Java.Decompiler.ClassFile.CJadaReference;
using CJavaFieldInfo = TorvaDor.Java.Decompiler.ClassFile.CJadaFieldInfo;
using CJavaInvokeReference = TorvaDor.Java.Decompiler.ClassFile.CJadaInvokeReference;
using CJavaClassFile = TorvaDor.Java.Decompiler.ClassFile.CJadaClassFile;
using CJavaMethod = TorvaDor.Java.Decompiler.ClassFile.CJadaMethod;
using CJavaMethodInfo = TorvaDor.Java.Decompiler.ClassFile.CJadaMethodInfo;
using CJavaField = TorvaDor.Java.Decompiler.ClassFile.CJadaField;
using CInitArrayExpression = TorvaDor.Java.Decompiler.Node.Expression.CInitArrayExpression;
using CNewArrayExpression = TorvaDor.Java.Decompiler.Node.Expression.CNewArrayExpression;
using CBlockStatement = TorvaDor.Java.Decompiler.Node.Statement.CBlockStatement;
using CStatement = TorvaDor.Java.Decompiler.Node.Statement.CStatement;
using CExpression = TorvaDor.Java.Decompiler.Node.Expression.CExpression;
using CCtorCallExpression = TorvaDor.Java.Decompiler.Node.Expression.CCtorCallExpression;
using CArrayExpression = TorvaDor.Java.Decompiler.Node.Expression.CArrayExpression;
using CTriminalExpression = TorvaDor.Java.Decompiler.Node.Expression.CTriminalExpression;
using CBinaryOperator = TorvaDor.Java.Decompiler.Node.Expression.CBinaryOperator;
using CBinaryStringOperator = TorvaDor.Java.Decompiler.Node.Expression.CBinaryStringOperator;
using CAssignExpression = TorvaDor.Java.Decompiler.Node.Expression.CAssignExpression;
using CCastExpression = TorvaDor.Java.Decompiler.Node.Expression.CCastExpression;
using CVariableOperator = TorvaDor.Java.Decompiler.Node.Expression.CVariableOperator;
using CConstantOperator = TorvaDor.Java.Decompiler.Node.Expression.CConstantOperator;
using CFieldExpression = TorvaDor.Java.Decompiler.Node.Expression.CFieldExpression;
using CCallExpression = TorvaDor.Java.Decompiler.Node.Expression.CCallExpression;
using CInstanceOfExpression = TorvaDor.Java.Decompiler.Node.Expression.CInstanceOfExpression;
using CConditionExpression = TorvaDor.Java.Decompiler.Node.Expression.CConditionExpression;
using CStaticFieldExpression = TorvaDor.Java.Decompiler.Node.Expression.CStaticFieldExpression;
using CStaticCallExpression = TorvaDor.Java.Decompiler.Node.Expression.CStaticCallExpression;
using CStaticClassFieldExpression = TorvaDor.Java.Decompiler.Node.Expression.CStaticClassFieldExpression;
using CSymboltable = TorvaDor.Java.Collections.CSymboltable;
using ISymboltable = TorvaDor.Java.Collections.ISymboltable;
using CFieldType = TorvaDor.Java.Decompiler.Type.CType;
using CObjectType = TorvaDor.Java.Decompiler.Type.CObjectType;
using CCallStatement = TorvaDor.Java.Decompiler.Node.Statement.CCallStatement;
using CConditionStatement = TorvaDor.Java.Decompiler.Node.Statement.CConditionStatement;
using CReturnStatement = TorvaDor.Java.Decompiler.Node.Statement.CReturnStatement;
using CSwitchStatement = TorvaDor.Java.Decompiler.Node.Statement.CSwitchStatement;
using CDefaultStatement = TorvaDor.Java.Decompiler.Node.Statement.CDefaultStatement;
using CForStatement = TorvaDor.Java.Decompiler.Node.Statement.CForStatement;
using CIfStatement = TorvaDor.Java.Decompiler.Node.Statement.CIfStatement;
using CWhileStatement = TorvaDor.Java.Decompiler.Node.Statement.CWhileStatement;
using CDoWhileStatement = TorvaDor.Java.Decompiler.Node.Statement.CDoWhileStatement;
using CIStatement = TorvaDor.Java.Decompiler.Node.Statement.IStatement;
using CExceptionStatement = TorvaDor.Java.Decompiler.Node.Statement.CExceptionStatement;
using CCatchStatement = TorvaDor.Java.Decompiler.Node.Statement.CCatchStatement;
using CGlobalDeclareStatement = TorvaDor.Java.Decompiler.Node.Statement.CGlobalDeclareStatement;
using CThrowStatement = TorvaDor.Java.Decompiler.Node.Statement.CThrowStatement;
using CSynchronizedStatement = TorvaDor.Java.Decompiler.Node.Statement.CSynchronizedStatement;
namespace TorvaDor.Java.Decompiler.Semantic.Analysis
{
	/// <summary>
	/// Nodes are mutated in place, and removals are only marked with CStatement.DELETE status, so
	/// body lists keep their length while they are walked. The entry point is the analyze_method
	/// override; every other member is private and relies on the fields it sets.
	/// </summary>
	public class CPatternMatching : CSemanticAnalysis
	{
		/// <summary>
		/// Bit flags tested against _working_item.Id. Cast (bit 1) lets _reflexiveAnalyze replace a
		/// cast by the same-type cast found directly beneath it, and All sets every bit.
		/// </summary>
		private enum ID_Analyze
		{
			All = -1,
			Cast = 1
		}
		/// <summary>
		/// Symbol table of the class under analysis. It interns the "" constant prepended to some
		/// concatenations and resolves array descriptors named in Class.forName calls.
		/// </summary>
		private ISymboltable _symbol_tbl;
		/// <summary>
		/// Real type of the class being analyzed. The class-literal patterns only match static
		/// fields whose class type equals this key.
		/// </summary>
		private object _now_class_key;
		/// <summary>
		/// Its Id bits gate the cast collapse in _reflexiveAnalyze. The Cast bit is cleared while
		/// the receiver and arguments of PrintStream print/println calls are analyzed.
		/// </summary>
		private TransFromAnalysisWorkItemT _working_item;
		/// <summary>
		/// Maps a reference's UniqueKey to library entries. A CJavaFieldInfo found here is asked
		/// whether the field is synthetic.
		/// </summary>
		private TorvaDor.Collections.CSimpleHashtable _library;
		/// <summary>
		/// Drops only the per-class symbol table and class key; _library and _working_item keep
		/// their values.
		/// </summary>
		protected override void _wk_clear()
		{
			this._symbol_tbl = null;
			this._now_class_key = null;
		}
		/// <summary>
		/// Does nothing unless the class's Method object is a CJavaMethod. Method bodies are
		/// handled before field initializers. For each body the statement rewrite runs before the
		/// super-constructor and void-return deletions, which then inspect the rewritten top-level
		/// statements.
		/// </summary>
		protected override void analyze_method(CJavaClassFile class_file)
		{
			CJavaMethod jd_class;
			CJavaMethodInfo jd_method;
			if (null != (jd_class = class_file.Method as CJavaMethod))
			{
				this._symbol_tbl = class_file.SymbolTable;
				this._library = class_file.Library;
				// The previous class key is kept here and put back once all methods and fields are
				// processed.
				object obj = this._now_class_key;
				this._now_class_key = class_file.ThisClassType.getRealType();
				IEnumerator enumerator = jd_class.Methods.GetEnumerator();
				// The MoveNext-then-do-while form visits each method once and does nothing for an
				// empty collection.
				if (enumerator.MoveNext())
				{
					do
					{
						jd_method = enumerator.Current as CJavaMethodInfo;
						// With the verbose option on, each method's return type, class/name and
						// argument class names are written to standard error. Each argument name
						// is followed by a space inside the parentheses.
						if (CJavaDecompilerOption.behaviorOf((int)CJavaDecompilerOption.BitKinds.eBehaviorVerbose) != 0)
						{
							CJavaInvokeReference jd_ref;
							if (null != (jd_ref = jd_method.Reference as CJavaInvokeReference))
							{
								Console.Error.Write("Pattern Matching: " + jd_ref.toStringOfType(0) + " " + jd_ref.toStringOfClass(1) + "/" + jd_ref.toStringOfName(1));
								Console.Error.Write("(");
								ArrayList arglist = jd_ref.Arguments;
								int i = 0;
								if (i < arglist.Count)
								{
									do
									{
										CFieldType t;
										t = (arglist[i] as CFieldType);
										Console.Error.Write(jd_ref.Symboltable.getClassName(t.getRealType(), 1) + " ");
										i++;
									}
									while (i < arglist.Count);
								}
								Console.Error.WriteLine(")");
							}
						}
						// Methods without a BlockStatement are skipped entirely. The two deletion
						// helpers cast BlockStatement to CBlockStatement and read its statements.
						if (jd_method.BlockStatement != null)
						{
							this._analyzeStatement(jd_method.BlockStatement);
							this._deleteSuperCtor(jd_method);
							this._deleteVoidReturn(jd_method);
						}
					}
					while (enumerator.MoveNext());
				}
				CJavaField jd_field;
				// Each initializer is analyzed as a bare expression, and only a non-null
				// rewrite_expr replaces it. Binary operators return themselves and a StringBuffer
				// chain returns its concatenation, so those are stored back. Other kinds keep
				// their initializer object, whose children were already edited in place.
				if (null != (jd_field = (CJavaField)class_file.Field) && jd_field.Count > 0)
				{
					IEnumerator enumerator2 = jd_field.Fields.GetEnumerator();
					if (enumerator2.MoveNext())
					{
						do
						{
							// Each field's Declare is cast directly, so it must be a
							// CGlobalDeclareStatement.
							CGlobalDeclareStatement expr = (CGlobalDeclareStatement)((CJavaFieldInfo)enumerator2.Current).Declare;
							if (expr.Expression != null)
							{
								StatementAnalyzeResultT state = this._analyzeExpression(expr.Expression);
								CExpression st;
								if (null != (st = state.rewrite_expr))
								{
									expr.Expression = st;
								}
							}
						}
						while (enumerator2.MoveNext());
					}
				}
				this._now_class_key = obj;
			}
		}
		/// <summary>
		/// Every path returns a result with id 0 and null rewrites. The effect of this method is
		/// the in-place change to the statement tree it is given.
		/// </summary>
		private StatementAnalyzeResultT _analyzeStatement(CIStatement stmt)
		{
            bool bTrue = true;
			StatementAnalyzeResultT result = default(StatementAnalyzeResultT);
			result.id = 0;
			result.rewrite_expr = null;
			result.rewrite_stmt = null;
			StatementAnalyzeResultT resultOfExpression = default(StatementAnalyzeResultT);
			resultOfExpression.id = 0;
			resultOfExpression.rewrite_expr = null;
			resultOfExpression.rewrite_stmt = null;
			CStatement st;
			// A null input or one that is not a CStatement returns the empty result immediately.
			if (!(null == (st = (stmt as CStatement))))
			{
				// Statements outside the block kind carry a single expression. It is analyzed, and
				// any non-null rewrite is stored back, subject to the identifier check below.
				if ((st.getIdentifier() & (int)CStatement.eID.eKindBlock) == 0)
				{
					resultOfExpression = this._analyzeExpression(st.Expression);
					CExpression re_expr;
					if (null != (re_expr = resultOfExpression.rewrite_expr))
					{
						// An ArgumentException raised while reading the identifier or storing the
						// expression is swallowed, and the statement keeps its old expression.
						try
						{
							int id = re_expr.getIdentifier();
							// A rewrite whose identifier is 1048600 or 1048601 (a class name or a
							// string concatenation) is not stored back into a call statement, which
							// must stay a call; a return or throw takes it.
							if (!(id >= (int)CExpression.eID.eStaticClassFiled && id <= (int)CExpression.eID.eBinaryString) || st.getIdentifier() != (int)CStatement.eID.eCall)
							{
								st.Expression = re_expr;
							}
						}
						catch (ArgumentException)
						{
						}
					}
					return result;
				}
                // Block-kind statements recurse into their children. Only the if condition is
                // stored back from a reflexive result; other conditions are edited in place only.
                switch (st.getIdentifier())
                {
                    case (int)CStatement.eID.eIf:
                        {
                            CIfStatement ifst;
                            ifst = (CIfStatement)st;
                            // The reflexive result is at least the original condition. Assigning
                            // it back therefore keeps the condition object when nothing replaces
                            // it; the then and else blocks are visited afterwards.
                            resultOfExpression = this._reflexiveAnalyze(ifst.Expression);
                            ((CConditionStatement)ifst).Expression = (resultOfExpression.rewrite_expr as CConditionExpression);
                            this._analyzeStatement(ifst.getThenBlockStmt());
                            this._analyzeStatement(ifst.getElseBlockStmt());
                            break;
                        }
                    case (int)CStatement.eID.eWhile:
                        {
                            CWhileStatement wst;
                            wst = (CWhileStatement)st;
                            // Loop conditions are analyzed only for their in-place edits. The
                            // returned rewrite is not stored, so a replacement of the whole
                            // condition is not applied here.
                            this._analyzeExpression(wst.Expression);
                            this._analyzeStatement(wst.Block);
                            break;
                        }
                    case (int)CStatement.eID.eDoWhile:
                        {
                            CDoWhileStatement dwst;
                            dwst = (CDoWhileStatement)st;
                            this._analyzeExpression(dwst.Expression);
                            this._analyzeStatement(dwst.Block);
                            break;
                        }
                    case (int)CStatement.eID.eFor:
                        {
                            CForStatement fst;
                            fst = (CForStatement)st;
                            // Condition, body, init and update are each visited. Init and update
                            // are statements and go through the same recursion as the body.
                            this._analyzeExpression(fst.Expression);
                            this._analyzeStatement(fst.Block);
                            this._analyzeStatement(fst._init_stmt);
                            this._analyzeStatement(fst._update_block);
                            break;
                        }
                    // Case and default labels are reached through their switch, so when met alone
                    // they are skipped.
                    case (int)CStatement.eID.eSwitchDefault:
                    case (int)CStatement.eID.eSwitchCase:
                        break;
                    case (int)CStatement.eID.eSwitch:
                        {
                            CSwitchStatement swst;
                            swst = (CSwitchStatement)st;
                            this._analyzeExpression(swst.Expression);
                            // Each case entry is treated as a CDefaultStatement, and only its
                            // Block is visited; case label values are not analyzed.
                            foreach (CDefaultStatement cst in swst.getCaseList())
                            {
                                this._analyzeStatement((cst as CDefaultStatement).Block);
                            }
                            break;
                        }
                    // These identifiers and the try, catch and finally parts are skipped on their
                    // own. The enclosing exception statement visits their blocks.
                    case 2097170:
                    case 2097171:
                    case 2097172:
                    case 2097173:
                    case 2097174:
                    case 2097175:
                    case 2097176:
                    case (int)CStatement.eID.eTry:
                    case (int)CStatement.eID.eCatch:
                    case (int)CStatement.eID.eFinally:
                        break;
                    case (int)CStatement.eID.eException:
                        {
                            CExceptionStatement est;
                            est = (CExceptionStatement)st;
                            // The try block is visited first, then the finally block when there is
                            // one, then each catch block in list order.
                            this._analyzeStatement(est.getTryStatement().Block);
                            if (est.getFinallyStatement() != null)
                            {
                                this._analyzeStatement(est.getFinallyStatement().Block);
                            }
                            foreach (CCatchStatement ccst in est.getCatchStatement())
                            {
                                this._analyzeStatement(ccst.Block);
                            }
                            break;
                        }
                    case (int)CStatement.eID.eSynchronized:
                        {
                            CSynchronizedStatement synst;
                            synst = (st as CSynchronizedStatement);
                            this._analyzeExpression(synst.Expression);
                            this._analyzeStatement(synst.Block);
                            ArrayList @catch;
                            // The catch list of a synchronized statement may be null. In that case
                            // only its lock expression and block are visited.
                            if (null != (@catch = synst._catch_stmts))
                            {
                                IEnumerator enumerator3 = @catch.GetEnumerator();
                                if (enumerator3.MoveNext())
                                {
                                    do
                                    {
                                        CCatchStatement cst = (CCatchStatement)enumerator3.Current;
                                        this._analyzeStatement(cst.Block);
                                    }
                                    while (enumerator3.MoveNext());
                                }
                            }
                            break;
                        }
                    case (int)CStatement.eID.eBlock:
                    case (int)CStatement.eID.eAnonymousBlock:
                        {
                            CBlockStatement bst;
                            bst = (CBlockStatement)st;
                            // The body is walked by index, and its count is read again at each
                            // step. Statements flagged for deletion stay in the list, so the count
                            // does not change during the walk.
                            ArrayList stmt_list = bst.Body;
                            CStatement palst = null;
                            int i = 0;
                            if (i < stmt_list.Count)
                            {
                                do
                                {
                                    CStatement stm = (CStatement)stmt_list[i];
                                    resultOfExpression = this._analyzeStatement(stm);
                                    if (resultOfExpression.id == 1)
                                    {
                                        stmt_list[i] = resultOfExpression.rewrite_stmt;
                                    }
                                    // A break or continue that directly follows another break or
                                    // continue (identifiers in the eBreak..eContinue range) cannot
                                    // be reached and gets DELETE. palst moves on even for a
                                    // deleted statement, so a run of three keeps only the first.
                                    if (null != palst && (int)CStatement.eID.eBreak <= palst.getIdentifier() && palst.getIdentifier() <= (int)CStatement.eID.eContinue && (int)CStatement.eID.eBreak <= stm.getIdentifier() && stm.getIdentifier() <= (int)CStatement.eID.eContinue)
                                    {
                                        stm.addStatus(CStatement.DELETE);
                                    }
                                    palst = stm;
                                    // A throw of the constant null is matched when its block is
                                    // the direct child of an if whose condition compares this, or
                                    // a synthetic field, with null. The if is then flagged
                                    // eConditionThisNull and the whole throwing block is flagged
                                    // for deletion.
                                    if (stm.isIdentifierOf((int)CStatement.eID.eThrow))
                                    {
                                        CConstantOperator expr;
                                        if (null != (expr = ((stm as CThrowStatement).Expression as CConstantOperator)) && expr.ConstantKey.Equals(CSymboltable.KeyValueNull))
                                        {
                                            CIfStatement ifstmt;
                                            if (null != (ifstmt = (bst.Parent as CIfStatement)))
                                            {
                                                CConditionExpression cexpr;
                                                if (null != (cexpr = (ifstmt.Expression as CConditionExpression)))
                                                {
                                                    CConstantOperator expr2_;
                                                    // A null constant on the right is tested first. Only
                                                    // when the right operand is not a null constant is
                                                    // the mirrored form, with null on the left, tried.
                                                    if (null != (expr2_ = (cexpr.RightExpression as CConstantOperator)) && expr2_.ConstantKey.Equals(CSymboltable.KeyValueNull))
                                                    {
                                                        CVariableOperator expr3_;
                                                        CFieldExpression expr4;
                                                        // A local variable flagged eThis on the other side
                                                        // matches outright. A field operand matches only
                                                        // when the synthetic-analysis option is on and the
                                                        // library records that field as synthetic.
                                                        if (null != (expr3_ = (cexpr.LeftExpression as CVariableOperator)) && expr3_.getLocalInfo().isKind((int)ClassFile.Attribute.CJadaLocalVariableInfo.BitKinds.eThis))
                                                        {
                                                            ifstmt.addStatus((int)CStatement.BitKinds.eConditionThisNull);
                                                            bst.addStatus(CStatement.DELETE);
                                                        }
                                                        else if (null != (expr4 = (cexpr.LeftExpression as CFieldExpression)) && 0 != CJavaDecompilerOption.usingAnalysisOf((int)CJavaDecompilerOption.BitKinds.eUsingAnaSynthetic))
                                                        {
                                                            object key = expr4.Reference.UniqueKey;
                                                            // The lookup by the field reference's UniqueKey must
                                                            // yield a CJavaFieldInfo. Unknown keys and entries
                                                            // of other types do not match.
                                                            if (this._library.getValue(key) is CJavaFieldInfo && (this._library.getValue(key) as CJavaFieldInfo).isSynthetic() == bTrue)
                                                            {
                                                                ifstmt.addStatus((int)CStatement.BitKinds.eConditionThisNull);
                                                                bst.addStatus(CStatement.DELETE);
                                                            }
                                                        }
                                                    }
                                                    else
                                                    {
                                                        CConstantOperator expr2_2;
                                                        // Mirror of the check above, with null on the left
                                                        // and this or the synthetic field on the right.
                                                        if (null != (expr2_2 = (cexpr.LeftExpression as CConstantOperator)) && expr2_2.ConstantKey.Equals(CSymboltable.KeyValueNull))
                                                        {
                                                            CVariableOperator expr3_2;
                                                            CFieldExpression expr4;
                                                            if (null != (expr3_2 = (cexpr.RightExpression as CVariableOperator)) && expr3_2.getLocalInfo().isKind((int)ClassFile.Attribute.CJadaLocalVariableInfo.BitKinds.eThis))
                                                            {
                                                                ifstmt.addStatus((int)CStatement.BitKinds.eConditionThisNull);
                                                                bst.addStatus(CStatement.DELETE);
                                                            }
                                                            else if (null != (expr4 = (cexpr.RightExpression as CFieldExpression)) && 0 != CJavaDecompilerOption.usingAnalysisOf((int)CJavaDecompilerOption.BitKinds.eUsingAnaSynthetic))
                                                            {
                                                                object key = expr4.Reference.UniqueKey;
                                                                if (this._library.getValue(key) is CJavaFieldInfo && (this._library.getValue(key) as CJavaFieldInfo).isSynthetic() == bTrue)
                                                                {
                                                                    ifstmt.addStatus((int)CStatement.BitKinds.eConditionThisNull);
                                                                    bst.addStatus(CStatement.DELETE);
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    i++;
                                }
                                while (i < stmt_list.Count);
                            }
                            break;
                        }
                }
			}
			return result;
		}
		/// <summary>
		/// Dispatches on the identifier's kind. The result has id 2 when rewrite_expr should
		/// replace the expression and be analyzed again, and id 8 when a chain of same-type casts
		/// was found. Otherwise rewrite_expr is usually null, except that binary and condition
		/// operators return themselves.
		/// </summary>
		private StatementAnalyzeResultT _analyzeExpression(CExpression expr)
		{
            bool bTrue = true;
			StatementAnalyzeResultT result = default(StatementAnalyzeResultT);
			result.id = 0;
			result.rewrite_expr = null;
			result.rewrite_stmt = null;
			StatementAnalyzeResultT resultOfExpression = default(StatementAnalyzeResultT);
			resultOfExpression.id = 0;
			resultOfExpression.rewrite_expr = null;
			resultOfExpression.rewrite_stmt = null;
			// A null or disabled expression returns the empty result without visiting anything.
			if (expr != null && expr.isDisable() != bTrue)
			{
				if (expr.isIdentifierKindOf((int)CExpression.eID.eKindDefault))
				{
					switch (expr.getIdentifier())
					{
					// Binary and string-concatenation operators analyze the right operand before
					// the left. Each operand is replaced by its reflexive result, and the operator
					// itself goes back as rewrite_expr.
					case (int)CExpression.eID.eBinary:
					case (int)CExpression.eID.eBinaryString:
					{
						CBinaryOperator op;
						if (null != (op = (expr as CBinaryOperator)))
						{
							resultOfExpression = this._reflexiveAnalyze(op.RightExpression);
							op.RightExpression = resultOfExpression.rewrite_expr;
							resultOfExpression = this._reflexiveAnalyze(op.LeftExpression);
							op.LeftExpression = resultOfExpression.rewrite_expr;
							result.rewrite_expr = op;
						}
						break;
					}
					// Conditions analyze the left operand before the right and, like binaries,
					// hand themselves back as rewrite_expr.
					case (int)CExpression.eID.eCondition:
					{
						CBinaryOperator op;
						if (null != (op = (expr as CBinaryOperator)))
						{
							resultOfExpression = this._reflexiveAnalyze(op.LeftExpression);
							op.LeftExpression = resultOfExpression.rewrite_expr;
							resultOfExpression = this._reflexiveAnalyze(op.RightExpression);
							op.RightExpression = resultOfExpression.rewrite_expr;
							result.rewrite_expr = op;
						}
						break;
					}
					case (int)CExpression.eID.eTriminal:
					{
						CTriminalExpression triminal;
						if (null != (triminal = (expr as CTriminalExpression)))
						{
							// All four parts of the ternary are rewritten first, so the
							// class-literal match below sees operands that are already simplified.
							resultOfExpression = this._reflexiveAnalyze(triminal.LeftExpression);
							triminal.LeftExpression = resultOfExpression.rewrite_expr;
							resultOfExpression = this._reflexiveAnalyze(triminal.RightExpression);
							triminal.RightExpression = resultOfExpression.rewrite_expr;
							resultOfExpression = this._reflexiveAnalyze(triminal.ThenExpression);
							triminal.ThenExpression = resultOfExpression.rewrite_expr;
							resultOfExpression = this._reflexiveAnalyze(triminal.ElseExpression);
							triminal.ElseExpression = resultOfExpression.rewrite_expr;
							// Only a successful class-literal match (id 2) replaces the ternary.
							// Otherwise the edited ternary stays and the result is empty.
							resultOfExpression = this._tranfromTriminalToStaticField(triminal);
							if (2 == resultOfExpression.id)
							{
								return resultOfExpression;
							}
						}
						break;
					}
					// These identifiers have no children to analyze.
					case 1048584:
					case 1048585:
					case 1048586:
					case 1048587:
					case 1048588:
					case 1048589:
					case 1048590:
					case 1048591:
						break;
					case (int)CExpression.eID.eCast:
					{
						CCastExpression cast;
						if (null != (cast = (expr as CCastExpression)))
						{
							// The operand is simplified first. Then each directly nested cast to
							// an equal type is walked, leaving rewrite_expr at the deepest one.
							// For (T)(T)(T)x, rewrite_expr ends as the innermost (T)x, which
							// _reflexiveAnalyze puts in place of the outer cast when the Cast bit
							// is set.
							resultOfExpression = this._reflexiveAnalyze(cast.Variable);
							cast.Variable = resultOfExpression.rewrite_expr;
							CFieldType t = cast.CastType;
							CExpression expr_ = cast.Variable;
							CCastExpression cast_ = expr_ as CCastExpression;
							while (null != cast_ && t.Equals(cast_.CastType))
							{
								expr_ = cast_.Variable;
								result.id = 8;
								result.rewrite_expr = cast_;
								cast_ = (expr_ as CCastExpression);
							}
						}
						break;
					}
					case (int)CExpression.eID.eInstanceof:
					{
						CInstanceOfExpression instof;
						if (null != (instof = (expr as CInstanceOfExpression)))
						{
							// Only the tested operand is analyzed; the type on the right of
							// instanceof is left alone.
							resultOfExpression = this._reflexiveAnalyze(instof.Variable);
							instof.Variable = resultOfExpression.rewrite_expr;
						}
						break;
					}
					// Constants and variables are leaves and need no work.
					case 1048594:
					case 1048595:
					case (int)CExpression.eID.eConstantValue:
					case (int)CExpression.eID.eVariable:
						break;
					case (int)CExpression.eID.eAssign:
					{
						CAssignExpression assign;
						if (null != (assign = (expr as CAssignExpression)))
						{
							// The assignment target is analyzed before the value. Each is stored
							// back through its reflexive result, so an append chain on the right
							// becomes a concatenation here.
							resultOfExpression = this._reflexiveAnalyze(assign.LeftExpression);
							assign.LeftExpression = resultOfExpression.rewrite_expr;
							resultOfExpression = this._reflexiveAnalyze(assign.RightExpression);
							assign.RightExpression = resultOfExpression.rewrite_expr;
						}
						break;
					}
					case (int)CExpression.eID.eRet:
					case (int)CExpression.eID.eStaticClassFiled:
						break;
					default:
						break;
					}
				}
				else
				{
					if (expr.isIdentifierKindOf((int)CExpression.eID.eKindCall))
					{
						// Call-kind expressions other than eCall are taken as constructor calls,
						// and only their arguments are analyzed.
						if (expr.getIdentifier() != (int)CExpression.eID.eCall)
						{
							IList arglist = (expr as CCtorCallExpression).ActualArguments;
							int i = 0;
							if (i < arglist.Count)
							{
								do
								{
									resultOfExpression = this._reflexiveAnalyze(arglist[i] as CExpression);
									arglist[i] = resultOfExpression.rewrite_expr;
									i++;
								}
								while (i < arglist.Count);
							}
						}
						else
						{
							CCallExpression call;
							if (null != (call = (expr as CCallExpression)))
							{
								// The class and method names decide whether this is
								// PrintStream.print or println. For those the Cast bit is cleared,
								// so same-type casts in their receiver and arguments stay as
								// written. The saved work item is put back after the argument
								// loop.
								string classString = call.toClassString(1);
								string nameString = call.toNameString(CJavaDecompilerOption.OutMethodName);
								TransFromAnalysisWorkItemT save_work_it = this._working_item;
								if (classString.CompareTo("java.io.PrintStream") == 0 && (nameString.CompareTo("println") == 0 || nameString.CompareTo("print") == 0))
								{
									this._working_item.Id &= ~(int)ID_Analyze.Cast;
								}
								// The receiver is simplified before the whole call is tested as a
								// StringBuffer/StringBuilder toString chain. A match (id 2)
								// returns at once, before the argument loop.
								resultOfExpression = this._reflexiveAnalyze(call.Variable);
								call.Variable = resultOfExpression.rewrite_expr;
								resultOfExpression = this._tranfromStringBufferIntoBinaryExpression(call);
								if (2 == resultOfExpression.id)
								{
									return resultOfExpression;
								}
								IList arglist = call.ActualArguments;
								int i = 0;
								if (i < arglist.Count)
								{
									do
									{
										resultOfExpression = this._reflexiveAnalyze(arglist[i] as CExpression);
										arglist[i] = resultOfExpression.rewrite_expr;
										i++;
									}
									while (i < arglist.Count);
								}
								this._working_item = save_work_it;
							}
						}
					}
					else if (expr.isIdentifierKindOf((int)CExpression.eID.eKindField))
					{
						// Instance fields and static fields analyze their Variable through the
						// reflexive path. Other field identifiers are left alone.
						int id = expr.getIdentifier();
						if (id != (int)CExpression.eID.eField)
						{
							if (id == (int)CExpression.eID.eStaticField)
							{
								CStaticFieldExpression sft;
								sft = (expr as CStaticFieldExpression);
								resultOfExpression = this._reflexiveAnalyze(sft.Variable);
								sft.Variable = resultOfExpression.rewrite_expr;
							}
						}
						else
						{
							CFieldExpression ft;
							if (null != (ft = (expr as CFieldExpression)))
							{
								resultOfExpression = this._reflexiveAnalyze(ft.Variable);
								ft.Variable = resultOfExpression.rewrite_expr;
							}
						}
					}
					else if (expr.isIdentifierKindOf((int)CExpression.eID.eKindArray))
					{
						// Array kinds return the empty result after editing in place: initializer
						// lists element by element, new-array dimension expressions, and both the
						// array and the index expressions of an access.
						switch (expr.getIdentifier())
						{
						case (int)CExpression.eID.eInitArray:
						{
							CInitArrayExpression initarray;
							if (null != (initarray = (expr as CInitArrayExpression)))
							{
								this._analyzeInitArrayInitValues(initarray.getInitList());
							}
							return result;
						}
						case (int)CExpression.eID.eNewArray:
						{
							CNewArrayExpression newarr;
							if (null != (newarr = (expr as CNewArrayExpression)))
							{
								this._anlayzeArrayIndex(newarr.IndexList);
							}
							return result;
						}
						case (int)CExpression.eID.eArray:
						{
							CArrayExpression arr;
							if (null != (arr = (expr as CArrayExpression)))
							{
								resultOfExpression = this._reflexiveAnalyze(arr.Variable);
								arr.Variable = resultOfExpression.rewrite_expr;
								this._anlayzeArrayIndex(arr.IndexList);
							}
							return result;
						}
						}
					}
				}
			}
			return result;
		}
		/// <summary>
		/// Returns the expression a caller should store back. By default that is the original
		/// expression, or null for a null input. It is the end of a replacement chain while
		/// analysis keeps reporting id 2, or the collapsed cast for id 8 when _working_item.Id has
		/// the Cast bit.
		/// </summary>
		private StatementAnalyzeResultT _reflexiveAnalyze(CExpression expression)
		{
			StatementAnalyzeResultT result;
			result.id = 0;
			result.rewrite_expr = null;
			result.rewrite_stmt = null;
			result.rewrite_expr = expression;
			StatementAnalyzeResultT subresult;
			subresult.id = 0;
			subresult.rewrite_expr = null;
			subresult.rewrite_stmt = null;
			if (expression == null)
			{
				return result;
			}
			// Each id 2 replacement is analyzed again until one reports another id. A StringBuffer
			// chain turned into a concatenation is therefore walked once more; that pass returns
			// the operator with id 0, and the loop stops.
			subresult = this._analyzeExpression(expression);
			if (2 == subresult.id)
			{
				CExpression subexpr;
				CExpression expr;
				do
				{
					subexpr = subresult.rewrite_expr;
					expr = subexpr;
					subresult = this._analyzeExpression(subexpr);
				}
				while (2 == subresult.id);
				result.rewrite_expr = expr;
			}
			// subresult here belongs to the last expression analyzed. A cast collapse is therefore
			// applied to the final replacement rather than to the first input.
			if (8 == subresult.id && 0 != (this._working_item.Id & (int)ID_Analyze.Cast))
			{
				result.rewrite_expr = subresult.rewrite_expr;
			}
			return result;
		}
		/// <summary>
		/// Walks array initializer lists, recursing into nested ArrayLists for inner dimensions and
		/// skipping entries that are neither. Elements go straight to _analyzeExpression and are
		/// replaced only on id 2, so there is no repeated re-analysis and no cast collapse, unlike
		/// _reflexiveAnalyze.
		/// </summary>
		private void _analyzeInitArrayInitValues(ArrayList initialize_list)
		{
			if (initialize_list != null)
			{
				int index = 0;
				if (0 < initialize_list.Count)
				{
					do
					{
						CExpression init_exp = initialize_list[index] as CExpression;
						if (null != init_exp)
						{
							StatementAnalyzeResultT result = this._analyzeExpression(init_exp);
							if (2 == result.id)
							{
								initialize_list[index] = result.rewrite_expr;
							}
						}
						else
						{
							ArrayList init_arr;
							if (null != (init_arr = (initialize_list[index] as ArrayList)))
							{
								this._analyzeInitArrayInitValues(init_arr);
							}
						}
						index++;
					}
					while (index < initialize_list.Count);
				}
			}
		}
		/// <summary>
		/// Each index or dimension expression is replaced by its reflexive result, and null entries
		/// stay null. The list itself is read without a null check, so callers must pass one.
		/// </summary>
		private void _anlayzeArrayIndex(ArrayList index_list)
		{
			int i = 0;
			if (i < index_list.Count)
			{
				do
				{
					CExpression expr = index_list[i] as CExpression;
					StatementAnalyzeResultT R;
					R = this._reflexiveAnalyze(expr);
					index_list[i] = R.rewrite_expr;
					i++;
				}
				while (i < index_list.Count);
			}
		}
		/// <summary>
		/// Applies only to methods whose name equals the constructor-name constant. If the first
		/// enabled statement is a call statement holding a super constructor call with zero
		/// arguments, that statement gets DELETE and true is returned. Java source implies such a
		/// super() call.
		/// </summary>
		private bool _deleteSuperCtor(CJavaMethodInfo jd_method)
		{
			CStatement stmt = null;
			CJavaInvokeReference jd_ref = jd_method.Reference;
			if (jd_ref.toStringOfName(0).CompareTo(CJavaSymbol.IDS_NameInitMethod) == 0)
			{
				CBlockStatement blk;
				blk = (jd_method.BlockStatement as CBlockStatement);
				IEnumerator enumerator = blk.Body.GetEnumerator();
				// Disabled statements of any kind are passed over, since both the declare test and
				// the fall-through go on to the next one. The loop stops at the first enabled
				// statement. If none is enabled, stmt is left at the last statement; for an empty
				// body it stays null, and nothing matches.
				while (enumerator.MoveNext())
				{
					stmt = (enumerator.Current as CStatement);
					if (stmt.getIdentifier() == (int)CStatement.eID.eDeclare && stmt.isDisable())
					{
						continue;
					}
					if (!stmt.isDisable())
					{
						break;
					}
				}
				CCallStatement cst;
				if (null != (cst = (stmt as CCallStatement)))
				{
					CCtorCallExpression ctorcalle;
					if (null != (ctorcalle = (cst.Expression as CCtorCallExpression)))
					{
						CExpression _expr;
						_expr = (ctorcalle as CExpression);
						if (_expr.isIdentifierOf((int)CExpression.eID.eSuperCtorCall) && 0 == ctorcalle.ActualArgumentCount)
						{
							cst.addStatus(CStatement.DELETE);
							bool result = true;
							return result;
						}
					}
				}
			}
			return false;
		}
		/// <summary>
		/// Flags only the last top-level statement of the body, and only when it is a return
		/// without a value. An empty body returns false, and returns nested in inner blocks or
		/// earlier in the list are untouched.
		/// </summary>
		private bool _deleteVoidReturn(CJavaMethodInfo jd_method)
		{
			CReturnStatement rst;
			CBlockStatement blk;
			blk = (jd_method.BlockStatement as CBlockStatement);
			int size = blk.Count;
			if (size == 0)
			{
				return false;
			}
			if (null != (rst = (blk.getStatementAt(size - 1) as CReturnStatement)) && null == rst.Expression)
			{
				rst.addStatus(CStatement.DELETE);
				return true;
			}
			return false;
		}
		/// <summary>
		/// Rewrites new StringBuffer/StringBuilder(...).append(a)...append(z).toString() into a
		/// left-nested CBinaryStringOperator tree and reports id 2. Any other shape returns the
		/// empty result with id 0 and leaves the call as it was, apart from constant types already
		/// adjusted in matched append links.
		/// </summary>
		private StatementAnalyzeResultT _tranfromStringBufferIntoBinaryExpression(CCallExpression call)
		{
            bool bTrue = true;
			StatementAnalyzeResultT result = default(StatementAnalyzeResultT);
			result.id = 0;
			result.rewrite_expr = null;
			result.rewrite_stmt = null;
			result.id = 0;
			InvalidOperationException e = null;
			if (call == null)
			{
				return result;
			}
			CJavaInvokeReference jd_ref = call.Reference;
			object _class = jd_ref.Class;
			// The toString call's class must be StringBuffer or StringBuilder. Further down, the
			// constructor at the root of the chain must build that same class.
			if (_class.Equals(CSymboltable.KeyTypeStringBuffer) == bTrue || jd_ref.Class.Equals(CSymboltable.KeyTypeStringBuilder) == bTrue)
			{
				if (jd_ref.toStringOfName(CJavaDecompilerOption.OutMethodName).CompareTo(CJavaSymbol.IDS_NameToStringMethod) == 0)
				{
					Stack exprs = new Stack();
					Stack arg_types = new Stack();
					CCallExpression call_s = call;
					CCallExpression call_ = call.Variable as CCallExpression;
					bool matched = true;
					// The walk goes from the last append inward through each receiver. Every link
					// must be append with exactly one argument, or the whole rewrite is abandoned.
					// Pushing along the way leaves the first appended operand, and its parameter
					// type, on top of the stacks.
					while (null != call_)
					{
						if (call_.toNameString(CJavaDecompilerOption.OutMethodName).CompareTo("append") != 0 || 1 != call_.ActualArguments.Count)
						{
							matched = false;
							break;
						}
						CExpression expr = call_.ActualArguments[0] as CExpression;
						// Constants lose append's parameter type with the call ('c', "c ? 1 : 0", boolean), so they take it here.
						CFieldType arg_type = call_.Reference.Arguments[0] as CFieldType;
						CTriminalExpression tri = expr as CTriminalExpression;
						foreach (CExpression value in (tri != null) ? new CExpression[] { tri.ThenExpression, tri.ElseExpression } : new CExpression[] { expr })
						{
							// Only basic-typed constants take the parameter type, and only when
							// that parameter type is basic too. Constants passed to object
							// parameters keep their own type.
							if (value is CConstantOperator && ((CConstantOperator)value).Type != null && ((CConstantOperator)value).Type.isKindOf(CFieldType.BasicType) && arg_type != null && arg_type.isKindOf(CFieldType.BasicType))
								((CConstantOperator)value).Type.Type = arg_type.Type;
						}
						arg_types.Push(arg_type);
						exprs.Push(expr);
						call_s = call_;
						call_ = (call_.Variable as CCallExpression);
					}
					CCtorCallExpression ctor_call;
					// call_s is the innermost append, or toString itself when there is no append
					// at all. Its receiver must be the constructor call of the matching class.
					if (matched && null != (ctor_call = (call_s.Variable as CCtorCallExpression)) && ctor_call.Reference.Class.Equals(_class) == bTrue)
					{
						// The constructor's argument count decides the leftmost operand. With one
						// argument that argument is pushed on top, with none a "" may be pushed,
						// and with more than one the rewrite is abandoned.
						switch (ctor_call.ActualArguments.Count)
						{
						case 0:
							// javac flattens "a + (b + \"x\")" into one chain; with no String among the
							// first two operands, a leading "" keeps the + a concatenation.
							int string_operands = 0;
							// Stack.ToArray lists items in pop order, so first_types[0] and [1]
							// are the parameter types of the first two appends. For new
							// StringBuilder().append(1).append(2) both are int, so "" is pushed
							// and the result is ("" + 1) + 2. A first append(String) with Pointer
							// 0 adds no "".
							object[] first_types = arg_types.ToArray();
							for (int i = 0; i < first_types.Length && i < 2; i++)
							{
								CObjectType type = first_types[i] as CObjectType;
								if (type != null && type.Pointer == 0 && type.getRealType().Equals(CSymboltable.KeyTypeString)) string_operands++;
							}
							if (string_operands == 0) exprs.Push(new CConstantOperator(_symbol_tbl, new CObjectType(CSymboltable.KeyTypeString), _symbol_tbl.Add("")));
							break;
						case 1:
							exprs.Push(ctor_call.ActualArguments[0]);
							break;
						default:
							matched = false;
							break;
						}
						if (matched)
						{
							// Operands are popped leftmost first and folded to the left: with a,
							// b, c on the stack the loop builds (a + b) + c. It ends when the
							// stack empties right after a right operand is set. A single operand
							// leaves one operator whose right side is unset.
							CBinaryStringOperator bin_str_op = new CBinaryStringOperator();
							bin_str_op.LeftExpression = (exprs.Pop() as CExpression);
							CExpression expr;
							for (;;)
							{
								try
								{
									if (0 == exprs.Count)
									{
										break;
									}
									expr = (exprs.Pop() as CExpression);
									bin_str_op.RightExpression = expr;
									if (0 == exprs.Count)
									{
										break;
									}
									CBinaryStringOperator new_op = bin_str_op;
									bin_str_op = new CBinaryStringOperator();
									bin_str_op.LeftExpression = new_op;
								}
								catch (InvalidOperationException e2)
								{
									e = e2;
									CMethodDebugger.WriteLine(e);
									break;
								}
							}
							result.rewrite_expr = bin_str_op;
							result.id = 2;
							return result;
						}
					}
					// Reached only when no rewrite was produced; the collected operands are
					// discarded.
					exprs.Clear();
				}
			}
			return result;
		}
		/// <summary>
		/// Matches a ternary whose test compares a static field of the current class with a
		/// constant, and whose branches read that field and assign it from a Class.forName call, in
		/// either order. When the field is synthetic, the constant is null and the branch field
		/// equals the tested one, the ternary is replaced by a class-name expression with id 2.
		/// </summary>
		private StatementAnalyzeResultT _tranfromTriminalToStaticField(CTriminalExpression triminal)
		{
            bool bTrue = true;
			StatementAnalyzeResultT result = default(StatementAnalyzeResultT);
			result.id = 0;
			result.rewrite_expr = null;
			result.rewrite_stmt = null;
			try
			{
				CStaticFieldExpression sfield = null;
				CConstantOperator constant = null;
				// The field and the constant may sit on either side of the comparison. Any other
				// pair goes to _tranfromTriminalToStaticField02, which matches a tested static
				// call instead.
				if (triminal.LeftExpression.getIdentifier() == (int)CExpression.eID.eStaticField && triminal.RightExpression.getIdentifier() == (int)CExpression.eID.eConstantValue)
				{
					sfield = (triminal.LeftExpression as CStaticFieldExpression);
					constant = (triminal.RightExpression as CConstantOperator);
				}
				else if (triminal.LeftExpression.getIdentifier() == (int)CExpression.eID.eConstantValue && triminal.RightExpression.getIdentifier() == (int)CExpression.eID.eStaticField)
				{
					constant = (triminal.LeftExpression as CConstantOperator);
					sfield = (triminal.RightExpression as CStaticFieldExpression);
				}
				else
				{
					return this._tranfromTriminalToStaticField02(triminal);
				}
				if (sfield != null)
				{
					CJavaReference sfield_ref = sfield.Reference;
					if (sfield_ref.ClassType.getRealType().Equals(this._now_class_key) == bTrue)
					{
						CJavaFieldInfo sfield_info = this._library.getValue(sfield_ref.UniqueKey) as CJavaFieldInfo;
						if (sfield_info != null && sfield_info.isSynthetic() == bTrue)
						{
							// Four branch shapes are accepted: field/assign, assign/field,
							// call/assign and assign/call. In the first two the call is the
							// assignment's right side. In the last two the call is a branch itself
							// and the field is the assignment's target.
							if (triminal.ThenExpression.getIdentifier() == (int)CExpression.eID.eStaticField && triminal.ElseExpression.getIdentifier() == (int)CExpression.eID.eAssign)
							{
								CStaticFieldExpression new_sf = triminal.ThenExpression as CStaticFieldExpression;
								CStaticCallExpression call = (triminal.ElseExpression as CAssignExpression).RightExpression as CStaticCallExpression;
								CStaticClassFieldExpression sfcalass_field = this._transformStaticClassForName(call) as CStaticClassFieldExpression;
								if (sfcalass_field != null)
								{
									if (constant.ConstantKey.Equals(CSymboltable.KeyValueNull) && null != new_sf && sfield.equal(new_sf) == bTrue)
									{
										result.rewrite_expr = sfcalass_field;
										result.id = 2;
									}
								}
								else
								{
									// When the branch call is not Class.forName with a String
									// constant, the empty result is returned at once.
									StatementAnalyzeResultT result2 = result;
									return result2;
								}
							}
							else if (triminal.ThenExpression.getIdentifier() == (int)CExpression.eID.eAssign && triminal.ElseExpression.getIdentifier() == (int)CExpression.eID.eStaticField)
							{
								CStaticCallExpression call = (triminal.ThenExpression as CAssignExpression).RightExpression as CStaticCallExpression;
								CStaticFieldExpression new_sf = triminal.ElseExpression as CStaticFieldExpression;
								CStaticClassFieldExpression sfcalass_field = this._transformStaticClassForName(call) as CStaticClassFieldExpression;
								if (sfcalass_field != null)
								{
									if (constant.ConstantKey.Equals(CSymboltable.KeyValueNull) && null != new_sf && sfield.equal(new_sf) == bTrue)
									{
										result.rewrite_expr = sfcalass_field;
										result.id = 2;
									}
								}
								else
								{
									StatementAnalyzeResultT result2 = result;
									return result2;
								}
							}
							else if (triminal.ThenExpression.getIdentifier() == (int)CExpression.eID.eStaticCall && triminal.ElseExpression.getIdentifier() == (int)CExpression.eID.eAssign)
							{
								CStaticCallExpression call = (triminal.ThenExpression as CStaticCallExpression);
								CStaticFieldExpression new_sf = (triminal.ElseExpression as CAssignExpression).LeftExpression as CStaticFieldExpression;
								CStaticClassFieldExpression sfcalass_field = this._transformStaticClassForName(call) as CStaticClassFieldExpression;
								if (sfcalass_field != null)
								{
									if (constant.ConstantKey.Equals(CSymboltable.KeyValueNull) && null != new_sf && sfield.equal(new_sf) == bTrue)
									{
										result.rewrite_expr = sfcalass_field;
										result.id = 2;
									}
								}
								else
								{
									StatementAnalyzeResultT result2 = result;
									return result2;
								}
							}
							else if (triminal.ThenExpression.getIdentifier() == (int)CExpression.eID.eAssign && triminal.ElseExpression.getIdentifier() == (int)CExpression.eID.eStaticCall)
							{
								CStaticCallExpression call = (triminal.ElseExpression as CStaticCallExpression);
								CStaticFieldExpression new_sf = (triminal.ThenExpression as CAssignExpression).LeftExpression as CStaticFieldExpression;
								CStaticClassFieldExpression sfcalass_field = this._transformStaticClassForName(call) as CStaticClassFieldExpression;
								if (sfcalass_field != null)
								{
									if (constant.ConstantKey.Equals(CSymboltable.KeyValueNull) && null != new_sf && sfield.equal(new_sf) == bTrue)
									{
										result.rewrite_expr = sfcalass_field;
										result.id = 2;
									}
								}
								else
								{
									StatementAnalyzeResultT result2 = result;
									return result2;
								}
							}
						}
					}
				}
			}
			catch (NullReferenceException)
			{
			}
			return result;
		}
		/// <summary>
		/// Handles the variant whose test compares a static call, rather than the field, with a
		/// constant. The branches take the same four shapes. The tested call must equal the branch
		/// call, the branch field must be a synthetic static of the current class, and the constant
		/// must be null.
		/// </summary>
		private StatementAnalyzeResultT _tranfromTriminalToStaticField02(CTriminalExpression triminal)
		{
            bool bTrue = true;
			StatementAnalyzeResultT result = default(StatementAnalyzeResultT);
			result.id = 0;
			result.rewrite_expr = null;
			result.rewrite_stmt = null;
			try
			{
				CStaticCallExpression call = null;
				CConstantOperator constant = null;
				if (triminal.LeftExpression.getIdentifier() == (int)CExpression.eID.eStaticCall && triminal.RightExpression.getIdentifier() == (int)CExpression.eID.eConstantValue)
				{
					call = (triminal.LeftExpression as CStaticCallExpression);
					constant = (triminal.RightExpression as CConstantOperator);
				}
				else if (triminal.LeftExpression.getIdentifier() == (int)CExpression.eID.eConstantValue && triminal.RightExpression.getIdentifier() == (int)CExpression.eID.eStaticCall)
				{
					constant = (triminal.LeftExpression as CConstantOperator);
					call = (triminal.RightExpression as CStaticCallExpression);
				}
				else
				{
					return result;
				}
				CStaticFieldExpression new_sf = null;
				CStaticCallExpression call_ = null;
				if (triminal.ThenExpression.getIdentifier() == (int)CExpression.eID.eStaticField && triminal.ElseExpression.getIdentifier() == (int)CExpression.eID.eAssign)
				{
					new_sf = triminal.ThenExpression as CStaticFieldExpression;
					call_ = (triminal.ElseExpression as CAssignExpression).RightExpression as CStaticCallExpression;
				}
				else if (triminal.ThenExpression.getIdentifier() == (int)CExpression.eID.eAssign && triminal.ElseExpression.getIdentifier() == (int)CExpression.eID.eStaticField)
				{
					call_ = (triminal.ThenExpression as CAssignExpression).RightExpression as CStaticCallExpression;
					new_sf = triminal.ElseExpression as CStaticFieldExpression;
				}
				else if (triminal.ThenExpression.getIdentifier() == (int)CExpression.eID.eStaticCall && triminal.ElseExpression.getIdentifier() == (int)CExpression.eID.eAssign)
				{
					call_ = (triminal.ThenExpression as CStaticCallExpression);
					new_sf = (triminal.ElseExpression as CAssignExpression).LeftExpression as CStaticFieldExpression;
				}
				else if (triminal.ThenExpression.getIdentifier() == (int)CExpression.eID.eAssign && triminal.ElseExpression.getIdentifier() == (int)CExpression.eID.eStaticCall)
				{
					new_sf = (triminal.ThenExpression as CAssignExpression).LeftExpression as CStaticFieldExpression;
					call_ = (triminal.ElseExpression as CStaticCallExpression);
				}
				else
				{
					return result;
				}
				// A branch shape with no static field, such as an assignment to something else,
				// leaves new_sf null and the result empty.
				if (new_sf != null)
				{
					CJavaReference sfield_ref = new_sf.Reference;
					if (sfield_ref.ClassType.getRealType().Equals(this._now_class_key) == bTrue)
					{
						CJavaFieldInfo sfield_info = this._library.getValue(sfield_ref.UniqueKey) as CJavaFieldInfo;
						if (sfield_info != null && sfield_info.isSynthetic() == bTrue)
						{
							if (call.equal(call_) == bTrue)
							{
								CStaticClassFieldExpression sfcalass_field = this._transformStaticClassForName(call_) as CStaticClassFieldExpression;
								if (sfcalass_field != null)
								{
									if (constant.ConstantKey.Equals(CSymboltable.KeyValueNull))
									{
										result.rewrite_expr = sfcalass_field;
										result.id = 2;
									}
								}
							}
						}
					}
				}
			}
			catch (NullReferenceException)
			{
			}
			return result;
		}
		/// <summary>
		/// Turns a java/lang/Class.forName call with one String constant argument into a
		/// CStaticClassFieldExpression naming that class. Any other input, or a
		/// NullReferenceException along the way, yields null.
		/// </summary>
		private CExpression _transformStaticClassForName(CExpression exr)
		{
            bool bTrue = true;
			string String = null;
			CJavaInvokeReference call = null;
			CJavaReference new_sf = null;
			CConstantOperator constant = null;
			CStaticCallExpression call_ = (exr as CStaticCallExpression);
			if (null == call_)
			{
				return null;
			}
			CFieldType type = null;
			CJadaDescriptor desc = null;
			CStaticClassFieldExpression sfcalass_field = null;
			try
			{
				call = call_.Reference;
				ArrayList args = call_.ActualArguments;
				if (call.toStringOfClass(3).CompareTo("java/lang/Class") == 0 && call.toStringOfName(CJavaDecompilerOption.OutMethodName).CompareTo("forName") == 0)
				{
					if (1 == args.Count)
					{
						if (null != (constant = (args[0] as CConstantOperator)))
						{
							if (constant.Type.getRealType().Equals(CSymboltable.KeyTypeString) == bTrue)
							{
								// The constant's printed text loses its first and last characters,
								// and its dots become slashes. A quoted text "java.util.Map", for
								// example, becomes java/util/Map.
								String = constant.toString();
								String = String.Substring(1, String.Length - 2);
								String = String.Replace('.', '/');
								// A plain class name becomes an object type. A name that starts
								// with '[' or ends with ';' is parsed as a descriptor instead, so
								// "[Ljava.lang.String;" resolves through CJadaDescriptor to a
								// String array type.
								if (String[0] != '[' && String[String.Length - 1] != ';')
								{
									type = new CObjectType(call.Symboltable.AddClassName(String));
								}
								else
								{
									desc = new CJadaDescriptor(String);
									type = desc.resolveType(this._symbol_tbl);
								}
								// The new reference's ClassType is the named class and its Type is
								// the called class, java/lang/Class. Its name is the class-field
								// name entered under java/lang/Class in the symbol table.
								new_sf = new CJavaReference();
								new_sf.Symboltable = call.Symboltable;
								new_sf.ClassType = type;
								new_sf.Type = call.ClassType;
								new_sf.Name = call.Symboltable.AddFieldName(call.toStringOfClass(3), CJavaSymbol.IDS_Class);
								sfcalass_field = new CStaticClassFieldExpression(call.Symboltable, new_sf);
								return sfcalass_field;
							}
						}
					}
				}
			}
			catch (NullReferenceException)
			{
			}
			return null;
		}
	}
}
