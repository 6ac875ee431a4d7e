namespace TorvaDor.Java.Decompiler.Semantic.Analysis {
    using System;
    using System.Collections;
    using TorvaDor.Java.Collections;
    using TorvaDor.Java.Decompiler.ClassFile;
    using TorvaDor.Java.Decompiler.ClassFile.Attribute;
    using TorvaDor.Java.Decompiler.Node.Expression;
    using TorvaDor.Java.Decompiler.Node.Statement;
    using TorvaDor.Java.Decompiler.Type;
    /// <summary>
    /// Per-method and per-operand state lives in the fields rather than in parameters:
    /// analyze_method sets the symbol table, return type and pass number, and each handler that
    /// descends into an operand pushes one entry onto each of _type_stack, _cast_enable_stack and
    /// _push_status_stack and pops them afterwards, keeping those three stacks at equal depth.
    /// </summary>
    public sealed class CTypeAnalysis : CSemanticAnalysis {
        /// <summary>
        /// Push statuses tag the context an operand sits in, as read by _analyzeVariableOeprator:
        /// Store fills store shadows, Ref and Return fill use shadows, Cmp and Binary give ref
        /// shadows to a kind-3 variable, ArrayLength makes it skip the variable, and Dummy and
        /// Source add no shadow.
        /// </summary>
        private const int PushStatusDummy = 1;
        private const int PushStatusStore = 2;
        private const int PushStatusSource = 3;
        private const int PushStatusRef = 4;
        private const int PushStatusReturn = 5;
        private const int PushStatusCmp = 6;
        private const int PushStatusBinary = 7;
        private const int PushStatusArrayLength = 8;
        /// <summary>
        /// Taken from the class file in analyze_method; every CCastExpression built by
        /// _convertObjectTypeToCastExpression receives it.
        /// </summary>
        private ISymboltable _symbol_tbl;
        /// <summary>
        /// Pass selector: analyze_method sets 1 and then 2 for each method body, and several
        /// handlers also carry branches for 3 that insert casts instead of refining types.
        /// </summary>
        private int _analysis_id;
        /// <summary>
        /// Declared type of the method being analyzed; return statements push it as their expected
        /// type.
        /// </summary>
        private CType _return_type;
        /// <summary>
        /// Expected type of the operand currently being analyzed; constants read its top entry to
        /// adopt or narrow their basic-type bits.
        /// </summary>
        private Stack _type_stack;
        /// <summary>
        /// Type the current operand may be narrowed or cast to, kept parallel to _type_stack;
        /// variables read its top entry, and a null entry makes _analyzeVariableOeprator leave the
        /// variable alone.
        /// </summary>
        private Stack _cast_enable_stack;
        private Stack _obj_store_stack;
        /// <summary>
        /// Holds boxed PushStatus* ints, read back with Convert.ToInt32.
        /// </summary>
        private Stack _push_status_stack;

        public CTypeAnalysis() {
            _symbol_tbl = null;
            _analysis_id = 0;
            _return_type = null;
            _type_stack = new Stack();
            _cast_enable_stack = new Stack();
            _obj_store_stack = new Stack();
            _push_status_stack = new Stack();
        }

        /// <summary>
        /// Resets every field to its constructor value; the stacks are emptied in place rather than
        /// replaced.
        /// </summary>
        protected sealed override void _wk_clear() {
            _symbol_tbl = null;
            _analysis_id = 0;
            _return_type = null;
            _type_stack.Clear();
            _cast_enable_stack.Clear();
            _obj_store_stack.Clear();
            _push_status_stack.Clear();
        }

        /// <summary>
        /// For each method info that has a body, runs the statement walk twice over the same block,
        /// pass 1 and then pass 2, both of which mutate types inside the tree. Afterwards it calls
        /// makeLocalVariableName on the method's local variable table when there is one.
        /// </summary>
        protected sealed override void analyze_method(CJadaClassFile class_file) {
            _symbol_tbl = class_file.SymbolTable;
            CJadaMethod cJadaMethod = class_file.Method as CJadaMethod;
            if (cJadaMethod != null) {
                IEnumerator enumerator = cJadaMethod.Methods.GetEnumerator();
                while (enumerator.MoveNext()) {
                    CJadaMethodInfo current = enumerator.Current as CJadaMethodInfo;
                    if (CJavaDecompilerOption.behaviorOf(2) != 0) {
                        CJadaInvokeReference cJadaInvokeReference = current.Reference as CJadaInvokeReference;
                        Console.Error.Write("Type Analyzing: " + cJadaInvokeReference.toStringOfType(0) + " " + cJadaInvokeReference.toStringOfClass(1) + "/" + cJadaInvokeReference.toStringOfName(1));
                        Console.Error.Write("(");
                        ArrayList arguments = cJadaInvokeReference.Arguments;
                        int argIndex = 0;
                        if (0 < arguments.Count) {
                            do {
                                CType argType = arguments[argIndex] as CType;
                                Console.Error.Write(cJadaInvokeReference.Symboltable.getClassName(argType.getRealType(), 1) + " ");
                                argIndex = argIndex + 1;
                            } while (argIndex < arguments.Count);
                        }
                        Console.Error.WriteLine(")");
                    }
                    // Methods without a block statement skip typing but still reach the local-name
                    // step below.
                    if (current.BlockStatement != null) {
                        try {
                            // _return_type must be set before either pass, because return
                            // statements push it as the expected type.
                            _return_type = current.Reference.Type;
                            _analysis_id = 1;
                            _analyzeStatement(current.BlockStatement);
                            // Pass 2 reuses the same tree; because block bodies are then walked
                            // from last statement to first, types that later statements set on
                            // shared locals are already present when earlier statements are
                            // revisited.
                            _analysis_id = 2;
                            _analyzeStatement(current.BlockStatement);
                        }
                        catch (NullReferenceException ex) {
                            CMethodDebugger.WriteLine(ex);
                        }
                    }
                    // Local names are built for every method whose code attribute has a local
                    // variable table, whether or not typing finished.
                    CJadaCodeAttribute cJadaCodeAttribute = current.Code as CJadaCodeAttribute;
                    if (cJadaCodeAttribute != null) {
                        CJadaLocalVariableTable cJadaLocalVariableTable = cJadaCodeAttribute.LocalVariable as CJadaLocalVariableTable;
                        if (cJadaLocalVariableTable != null) {
                            cJadaLocalVariableTable.makeLocalVariableName();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Walks a statement tree and sends each condition and expression to _analyzeExpression.
        /// Statements in tail position, such as an else block, a loop body or a for update block,
        /// become the next iteration of the loop rather than a recursive call. Null or
        /// non-CStatement input returns at once.
        /// </summary>
        private void _analyzeStatement(IStatement stmt) {
            CStatement cStatement = stmt as CStatement;
            if (cStatement == null) {
                return;
            }
            // The loop runs only while the current statement's identifier carries the eKindBlock
            // bit; any other statement falls through to the expression handling after the loop.
            while ((cStatement.getIdentifier() & (int)CStatement.eID.eKindBlock) != 0) {
                // Cases are offsets from eIf; offsets without a case here return without analyzing
                // anything.
                switch (cStatement.getIdentifier() - (int)CStatement.eID.eIf) {
                    case 0: {
                        CIfStatement cIfStatement = (CIfStatement)cStatement;
                        _analyzeExpression(cIfStatement.Expression);
                        _analyzeStatement(cIfStatement.getThenBlockStmt());
                        // The else block becomes the next statement; a missing else gives null,
                        // and the walk ends at the check after the switch.
                        stmt = cIfStatement.getElseBlockStmt();
                        break;
                    }
                    case 1: {
                        CWhileStatement cWhileStatement = (CWhileStatement)cStatement;
                        _analyzeExpression(cWhileStatement.Expression);
                        // Condition first, then the loop body as the next iteration; the do-while
                        // case below uses the same order.
                        stmt = cWhileStatement.Block;
                        break;
                    }
                    case 2: {
                        CDoWhileStatement cDoWhileStatement = (CDoWhileStatement)cStatement;
                        _analyzeExpression(cDoWhileStatement.Expression);
                        stmt = cDoWhileStatement.Block;
                        break;
                    }
                    case 3: {
                        // Order is initializer, condition, body, then the update block as the next
                        // iteration.
                        CForStatement cForStatement = (CForStatement)cStatement;
                        _analyzeStatement(cForStatement._init_stmt);
                        _analyzeExpression(cForStatement.Expression);
                        _analyzeStatement(cForStatement.Block);
                        stmt = cForStatement._update_block;
                        break;
                    }
                    case 6: {
                        // After the switch expression, each case's block is walked in list order,
                        // with every element cast to CDefaultStatement.
                        CSwitchStatement cSwitchStatement = (CSwitchStatement)cStatement;
                        _analyzeExpression(cSwitchStatement.Expression);
                        IEnumerator enumerator = cSwitchStatement.getCaseList().GetEnumerator();
                        while (enumerator.MoveNext()) {
                            _analyzeStatement(((CDefaultStatement)enumerator.Current).Block);
                        }
                        return;
                    }
                    case 17: {
                        // Order is try block, finally block, its default handlers, then the catch
                        // blocks.
                        CExceptionStatement cExceptionStatement = (CExceptionStatement)cStatement;
                        _analyzeStatement(cExceptionStatement.getTryStatement().Block);
                        CFinallyStatement finallyStatement = cExceptionStatement.getFinallyStatement();
                        if (finallyStatement != null) {
                            _analyzeStatement(finallyStatement.Block);
                            // After the finally block has been walked, its first statement gets
                            // status 2; an empty finally block is left unmarked.
                            if (finallyStatement.Block.Count > 0) {
                                finallyStatement.Block.getStatementAt(0).addStatus(2);
                            }
                            // The default handler list may be null, in which case only the finally
                            // block itself is walked.
                            ArrayList defaultHandlerList = finallyStatement.getDefaultHandlerList();
                            if (defaultHandlerList != null) {
                                IEnumerator handlerEnumerator = defaultHandlerList.GetEnumerator();
                                while (handlerEnumerator.MoveNext()) {
                                    _analyzeStatement(((CCatchStatement)handlerEnumerator.Current).Block);
                                }
                            }
                        }
                        IEnumerator catchEnumerator = cExceptionStatement.getCatchStatement().GetEnumerator();
                        while (catchEnumerator.MoveNext()) {
                            _analyzeStatement(((CCatchStatement)catchEnumerator.Current).Block);
                        }
                        return;
                    }
                    case 18: {
                        // Body first, then any catch blocks attached to the synchronized
                        // statement; a null list skips them.
                        CSynchronizedStatement cSynchronizedStatement = (CSynchronizedStatement)cStatement;
                        _analyzeStatement(cSynchronizedStatement.Block);
                        ArrayList catchList = cSynchronizedStatement._catch_stmts;
                        if (catchList != null) {
                            IEnumerator catchEnumerator = catchList.GetEnumerator();
                            while (catchEnumerator.MoveNext()) {
                                _analyzeStatement(((CCatchStatement)catchEnumerator.Current).Block);
                            }
                        }
                        return;
                    }
                    case 19:
                    case 20: {
                        // Plain block bodies are the only place where the pass number changes the
                        // visiting order.
                        ArrayList body = ((CBlockStatement)cStatement).Body;
                        switch (_analysis_id) {
                            case 1:
                            // Passes 1 and 3 visit statements from first to last.
                            case 3: {
                                IEnumerator statementEnumerator = body.GetEnumerator();
                                while (statementEnumerator.MoveNext()) {
                                    _analyzeStatement((CStatement)statementEnumerator.Current);
                                }
                                break;
                            }
                            case 2: {
                                // Pass 2 visits from last to first: a body of [s0, s1, s2] is
                                // walked s2, s1, s0. An empty body starts at index -1, so nothing
                                // is visited.
                                int index = body.Count - 1;
                                while (index >= 0) {
                                    _analyzeStatement((CStatement)body[index]);
                                    index--;
                                }
                                break;
                            }
                        }
                        return;
                    }
                    default: {
                        return;
                    }
                }
                // Continue with the tail statement chosen above; null ends the walk.
                cStatement = stmt as CStatement;
                if (cStatement == null) {
                    return;
                }
            }
            int identifier = cStatement.getIdentifier();
            // Non-block statements: declarations, returns, and everything else, whose Expression
            // goes straight to _analyzeExpression, which also returns on null.
            if (identifier != (int)CStatement.eID.eDeclare) {
                if (identifier != (int)CStatement.eID.eReturn) {
                    _analyzeExpression(cStatement.Expression);
                }
                else {
                    CReturnStatement cReturnStatement = (CReturnStatement)cStatement;
                    CType returnType = _return_type;
                    CExpression expression = cReturnStatement.Expression;
                    // A bare return has nothing to type. For a value, pass 1 pushes the return
                    // context, pass 3 analyzes the value and then wraps it in a cast, and pass 2
                    // leaves it untouched.
                    if (expression != null) {
                        int analysis_id = _analysis_id;
                        if (analysis_id != 1) {
                            if (analysis_id == 3) {
                                _analyzeExpression(cReturnStatement.Expression);
                                // The cast is tried against the declared return type; a null
                                // result leaves the expression as it is.
                                CExpression castExpression = _convertObjectTypeToCastExpression(_return_type, expression);
                                if (castExpression != null) {
                                    cReturnStatement.Expression = castExpression;
                                }
                            }
                        }
                        else {
                            // castType stays null for return types that are neither a non-array
                            // basic type nor an object type, and a null cast entry makes variables
                            // directly under it keep their type.
                            CType castType = null;
                            if (returnType.isKindOf(2) && returnType.Pointer == 0) {
                                // Non-array basic return type: if its bits overlap 15 they become
                                // the cast mask as they are, so 2 stays 2. Otherwise the mask is
                                // the complement shifted left once: 16 gives ~16 << 1 =
                                // 0xFFFFFFDE, every bit except 1 and 32.
                                int castMask = Convert.ToInt32(returnType.Type);
                                if ((castMask & 15) == 0) {
                                    castMask = ~castMask << 1;
                                }
                                castType = new CBasicType(castMask);
                            }
                            else if (returnType.isKindOf(1)) {
                                // Object return types serve as their own cast target.
                                castType = returnType;
                            }
                            // Return status lets a variable that is returned directly record the
                            // return type as a use shadow.
                            _type_stack.Push(_return_type);
                            _cast_enable_stack.Push(castType);
                            _push_status_stack.Push(CTypeAnalysis.PushStatusReturn);
                            _analyzeExpression(cReturnStatement.Expression);
                            _type_stack.Pop();
                            _cast_enable_stack.Pop();
                            _push_status_stack.Pop();
                        }
                    }
                }
            }
            else {
                CDeclareStatement cDeclareStatement = (CDeclareStatement)cStatement;
                // A declaration's expression is analyzed unless it is only a variable reference.
                if (cDeclareStatement.Expression != null && !cDeclareStatement.Expression.isIdentifierOf((int)CExpression.eID.eVariable)) {
                    _analyzeExpression(cDeclareStatement.Expression);
                }
            }
        }

        /// <summary>
        /// Dispatches one expression node to its handler. Nodes of the default kind are switched on
        /// their offset from eBinary, and call, field and array kinds are handled after the loop.
        /// Disabled nodes and null input are ignored.
        /// </summary>
        private void _analyzeExpression(CExpression expr) {
            if (expr == null) {
                return;
            }
            // The loop repeats only after a cast node has been replaced by its operand, so chains
            // of casts are stripped until a non-cast node or null is reached.
            while (true) {
                if (expr.isDisable()) {
                    return;
                }
                // Nodes outside eKindDefault leave the loop for the call, field and array checks
                // below.
                if (!expr.isIdentifierKindOf((int)CExpression.eID.eKindDefault)) {
                    break;
                }
                switch (expr.getIdentifier() - (int)CExpression.eID.eBinary) {
                    case 0: {
                        _analyzeBinaryOperator(expr);
                        return;
                    }
                    case 1: {
                        _analyzeConditionExpression(expr);
                        return;
                    }
                    case 2: {
                        // Both branches are analyzed in the surrounding context, then the node
                        // itself is passed to _analyzeConditionExpression.
                        CTriminalExpression cTriminalExpression = expr as CTriminalExpression;
                        CExpression thenExpression = cTriminalExpression.ThenExpression;
                        CExpression elseExpression = cTriminalExpression.ElseExpression;
                        _analyzeExpression(thenExpression);
                        _analyzeExpression(elseExpression);
                        _analyzeConditionExpression(expr);
                        return;
                    }
                    case 11: {
                        // A cast pushes no context of its own: its operand is analyzed in place of
                        // the cast, under the enclosing stack entries.
                        expr = (expr as CCastExpression).Variable;
                        if (expr == null) {
                            return;
                        }
                        break;
                    }
                    case 12: {
                        // The instanceof operand sees CNullType as both expected and cast type,
                        // with Dummy status, instead of the enclosing context.
                        CInstanceOfExpression cInstanceOfExpression = expr as CInstanceOfExpression;
                        _type_stack.Push(new CNullType());
                        _cast_enable_stack.Push(new CNullType());
                        _push_status_stack.Push(CTypeAnalysis.PushStatusDummy);
                        _analyzeExpression(cInstanceOfExpression.Variable);
                        _type_stack.Pop();
                        _cast_enable_stack.Pop();
                        _push_status_stack.Pop();
                        return;
                    }
                    case 15: {
                        _analyzeConstOperator(expr);
                        return;
                    }
                    case 16: {
                        _analyzeVariableOeprator(expr);
                        return;
                    }
                    case 17: {
                        _anlayzeAssignExpression(expr);
                        return;
                    }
                    case 20: {
                        // String concatenation operands are analyzed with all three context stacks
                        // emptied; see _analyzeBinaryString.
                        _analyzeBinaryString(expr);
                        return;
                    }
                    default: {
                        return;
                    }
                }
            }
            if (expr.isIdentifierKindOf((int)CExpression.eID.eCall)) {
                // Call-kind nodes other than exactly eCall are treated as constructor calls: pass
                // 1 pushes the parameter types onto the arguments, pass 3 wraps arguments in
                // casts, and pass 2 does nothing.
                if (expr.getIdentifier() != (int)CExpression.eID.eCall) {
                    int analysis_id = _analysis_id;
                    if (analysis_id != 1) {
                        if (analysis_id == 3) {
                            CCtorCallExpression cCtorCallExpression = (CCtorCallExpression)expr;
                            _castArguments(cCtorCallExpression.ActualArguments, cCtorCallExpression.ArgumentType);
                        }
                    }
                    else {
                        CCtorCallExpression cCtorCallExpression = expr as CCtorCallExpression;
                        _resolveArgumentTypes(cCtorCallExpression.ActualArguments, cCtorCallExpression.ArgumentType);
                    }
                    return;
                }
                _analyzeCallExpression(expr);
                return;
            }
            if (expr.isIdentifierKindOf((int)CExpression.eID.eField)) {
                // Only exact eField nodes are handled; other field-kind identifiers fall through
                // to the return.
                if (expr.getIdentifier() == (int)CExpression.eID.eField) {
                    CFieldExpression cFieldExpression = expr as CFieldExpression;
                    int analysis_id = _analysis_id;
                    if (analysis_id <= 0) {
                        return;
                    }
                    // Pass 3 wraps the receiver in a cast to the field's class type when
                    // _enableCast allows it and the types differ.
                    if (analysis_id > 2) {
                        if (analysis_id == 3) {
                            CExpression variable = cFieldExpression.Variable;
                            if (_enableCast(variable)) {
                                CExpression castExpression = _convertObjectTypeToCastExpression(cFieldExpression.ClassType, variable);
                                if (castExpression != null) {
                                    cFieldExpression.Variable = castExpression;
                                }
                            }
                        }
                        return;
                    }
                    // Passes 1 and 2 analyze the receiver expecting the field's class type, under
                    // Ref status, so an object-typed local receiver can record it as a use shadow.
                    CType receiverType = cFieldExpression.ClassType;
                    _type_stack.Push(receiverType);
                    _cast_enable_stack.Push(receiverType);
                    _push_status_stack.Push(CTypeAnalysis.PushStatusRef);
                    _analyzeExpression(cFieldExpression.Variable);
                    _type_stack.Pop();
                    _cast_enable_stack.Pop();
                    _push_status_stack.Pop();
                }
                return;
            }
            if (expr.isIdentifierKindOf((int)CExpression.eID.eArray)) {
                int identifier = expr.getIdentifier();
                // Array initializer: the Pointer of the type from getType is decremented to get
                // the element type, which is pushed with Store status while every listed value is
                // analyzed.
                if (identifier == (int)CExpression.eID.eInitArray) {
                    CInitArrayExpression cInitArrayExpression = (CInitArrayExpression)expr;
                    CType elementType = cInitArrayExpression.getType();
                    elementType.Pointer--;
                    _type_stack.Push(elementType);
                    _cast_enable_stack.Push(elementType);
                    _push_status_stack.Push(CTypeAnalysis.PushStatusStore);
                    _analyzeInitArrayInitValues(cInitArrayExpression.getType(), cInitArrayExpression.getInitList());
                    _type_stack.Pop();
                    _cast_enable_stack.Pop();
                    _push_status_stack.Pop();
                }
                else if (identifier == (int)CExpression.eID.eNewArray) {
                    // A new-array expression has only its dimension expressions typed, the same
                    // way as array indexes.
                    _resolveIndexTypes(((CNewArrayExpression)expr).IndexList);
                }
                else if (identifier == (int)CExpression.eID.eArray) {
                    CArrayExpression arrayExpression = (CArrayExpression)expr;
                    // Array access: the element type's Pointer is raised by the number of indexes
                    // to get the receiver's array type, so a[i][j] with an int element at Pointer
                    // 0 expects a receiver at Pointer 2.
                    CType receiverType = arrayExpression.getType();
                    receiverType.Pointer += arrayExpression.IndexList.Count;
                    _type_stack.Push(receiverType);
                    _cast_enable_stack.Push(receiverType);
                    // A length access uses ArrayLength status, under which a variable receiver
                    // keeps its type.
                    if (arrayExpression.LengthFlag) {
                        _push_status_stack.Push(CTypeAnalysis.PushStatusArrayLength);
                    }
                    else {
                        _push_status_stack.Push(CTypeAnalysis.PushStatusDummy);
                    }
                    _analyzeExpression(arrayExpression.Variable);
                    _type_stack.Pop();
                    _cast_enable_stack.Pop();
                    _push_status_stack.Pop();
                    // Indexes are typed after the receiver's context has been popped, under
                    // entries pushed by _resolveIndexTypes.
                    _resolveIndexTypes(arrayExpression.IndexList);
                }
            }
        }

        /// <summary>
        /// Builds a result with id 0 and no statement, carrying the given expression unchanged as
        /// rewrite_expr.
        /// </summary>
        private StatementAnalyzeResultT _reflexiveAnalyze(CExpression expression) {
            StatementAnalyzeResultT result;
            result.id = 0;
            result.rewrite_expr = null;
            result.rewrite_stmt = null;
            result.rewrite_expr = expression;
            return result;
        }

        /// <summary>
        /// Gives each actual argument its matching parameter type as the expected type, under Ref
        /// status. The two lists are walked in step and the walk stops as soon as either runs out,
        /// so surplus arguments or parameter types are skipped; an empty argument list does
        /// nothing.
        /// </summary>
        private void _resolveArgumentTypes(ArrayList args, ArrayList argument_type_list) {
            IEnumerator argEnumerator = args.GetEnumerator();
            IEnumerator typeEnumerator = argument_type_list.GetEnumerator();
            if (argEnumerator.MoveNext()) {
                while (typeEnumerator.MoveNext()) {
                    CExpression argument = argEnumerator.Current as CExpression;
                    CType parameterType = typeEnumerator.Current as CType;
                    CType argumentType = argument.getType().Clone() as CType;
                    // Non-array basic parameter: the parameter is the expected type, and the cast
                    // entry depends on the argument's kind.
                    if (parameterType.isKindOf(2) && parameterType.Pointer == 0) {
                        CBasicType basicParameterType = parameterType.Clone() as CBasicType;
                        CType castType;
                        if (argumentType.isKindOf(2)) {
                            // The first parameter bit found, tested in the order 1, 2, 4, 16, 128,
                            // 32, 64, 8, picks the cast mask: bit 16 gives 30 (2|4|8|16) and bit
                            // 128 gives 254. When none of these bits is set, the parameter's bits
                            // are used as they are.
                            int parameterBits = Convert.ToInt32(basicParameterType.Type);
                            int castMask;
                            if ((parameterBits & 1) != 0) {
                                castMask = 1;
                            }
                            else if ((parameterBits & 2) != 0) {
                                castMask = 2;
                            }
                            else if ((parameterBits & 4) != 0) {
                                castMask = 4;
                            }
                            else if ((parameterBits & 16) != 0) {
                                castMask = 30;
                            }
                            else if ((parameterBits & 128) != 0) {
                                castMask = 254;
                            }
                            else if ((parameterBits & 32) != 0) {
                                castMask = 62;
                            }
                            else if ((parameterBits & 64) != 0) {
                                castMask = 126;
                            }
                            else if ((parameterBits & 8) != 0) {
                                castMask = 10;
                            }
                            else {
                                castMask = parameterBits;
                            }
                            castType = new CBasicType(castMask);
                        }
                        else {
                            // A non-basic argument is offered the parameter type itself as its
                            // cast target.
                            castType = parameterType;
                        }
                        _type_stack.Push(parameterType);
                        _cast_enable_stack.Push(castType);
                        _push_status_stack.Push(CTypeAnalysis.PushStatusRef);
                        _analyzeExpression(argument);
                        _type_stack.Pop();
                        _cast_enable_stack.Pop();
                        _push_status_stack.Pop();
                    }
                    else if (parameterType.isKindOf(1)) {
                        _type_stack.Push(parameterType);
                        _cast_enable_stack.Push(parameterType);
                        _push_status_stack.Push(CTypeAnalysis.PushStatusRef);
                        _analyzeExpression(argument);
                        _type_stack.Pop();
                        _cast_enable_stack.Pop();
                        _push_status_stack.Pop();
                    }
                    if (!argEnumerator.MoveNext()) {
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Analyzes each initializer value under the context already on the stacks; a null or empty
        /// list does nothing.
        /// </summary>
        private void _analyzeInitArrayInitValues(CType type, ArrayList initialize_list) {
            if (initialize_list != null) {
                IEnumerator enumerator = initialize_list.GetEnumerator();
                if (enumerator.MoveNext()) {
                    do {
                        CExpression element = enumerator.Current as CExpression;
                        if (element != null) {
                            _analyzeExpression(element);
                        }
                        else {
                            // A nested ArrayList is a sub-initializer. The top expected type's
                            // Pointer is lowered by one while it is walked and restored
                            // afterwards, so if the initializer pushed Pointer 1, the inner values
                            // see Pointer 0 and the next row sees 1 again. The same object sits on
                            // the cast stack, so both entries see the change.
                            ArrayList nestedList = enumerator.Current as ArrayList;
                            if (nestedList != null) {
                                CType expectedType = _type_stack.Peek() as CType;
                                expectedType.Pointer--;
                                _analyzeInitArrayInitValues(expectedType, nestedList);
                                expectedType.Pointer++;
                            }
                        }
                    }
                    while (enumerator.MoveNext());
                }
            }
        }

        /// <summary>
        /// In passes 1 and 2, fits a constant to the expected type on top of _type_stack; with an
        /// empty stack or a null top entry the constant is left alone.
        /// </summary>
        private void _analyzeConstOperator(CExpression expr) {
            if (_analysis_id == 1 || _analysis_id == 2) {
                Stack type_stack = _type_stack;
                if (type_stack.Count > 0) {
                    CType expectedType = type_stack.Peek() as CType;
                    if (expectedType != null) {
                        CConstantOperator cConstantOperator = expr as CConstantOperator;
                        CType constType = cConstantOperator.Type;
                        // An untyped constant takes the expected type object itself.
                        if (constType == null) {
                            cConstantOperator.Type = expectedType;
                        }
                        else if (expectedType.isKindOf(2) && constType.isKindOf(2)) {
                            CBasicType expectedBasicType = expectedType as CBasicType;
                            int constBits = Convert.ToInt32(constType.Type);
                            int expectedBits = Convert.ToInt32(expectedBasicType.Type);
                            // When both types are basic, the constant keeps the bits it shares
                            // with the expected type if any of them fall within 511: a constant of
                            // 30 expected as 16 becomes 16.
                            int commonBits = expectedBits & constBits;
                            if ((commonBits & 511) != 0) {
                                constType.Type = commonBits;
                            }
                            else if ((expectedBits & 224) != 0) {
                                int constIntBit = constBits & 16;
                                if ((constIntBit & 511) != 0) {
                                    constType.Type = constIntBit;
                                }
                            }
                            // Bit 512 in the expected type sets the constant to its original bits
                            // plus 512, replacing any narrowing above: a constant of 30 expected
                            // as 528 ends as 542, not 16|512.
                            if ((expectedBits & 512) != 0) {
                                constType.Type = (constBits | 512);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// In passes 1 and 2, updates a local variable's type, or its shadow lists, from the cast
        /// entry and push status on top of the stacks. Local infos of kind 108, and calls made
        /// while the cast stack is empty, are skipped.
        /// </summary>
        private void _analyzeVariableOeprator(CExpression expr) {
            if (_analysis_id == 1 || _analysis_id == 2) {
                CVariableOperator cVariableOperator = expr as CVariableOperator;
                CJadaLocalVariableInfo localInfo = cVariableOperator.getLocalInfo();
                if (!localInfo.isKind(108) && this._cast_enable_stack.Count != 0) {
                    CType variableType = cVariableOperator.Type;
                    CType castType = this._cast_enable_stack.Peek() as CType;
                    int pushStatus = Convert.ToInt32(this._push_status_stack.Peek());
                    // ArrayLength status or a null cast entry leaves the variable as it is.
                    if (pushStatus != CTypeAnalysis.PushStatusArrayLength && castType != null) {
                        if (castType.isKindOf(2)) {
                            if (variableType.isKindOf(1)) {
                                // Basic cast target: an object variable whose store shadow list is
                                // null takes the cast type. Otherwise, when its real type is not
                                // Object and the target is an array, the variable's type is set to
                                // Object.
                                if ((variableType as CObjectType).StoreShadows == null) {
                                    localInfo.setType(castType);
                                }
                                else if (!variableType.getRealType().Equals(CSymboltable.KeyTypeObject) && castType.Pointer > 0) {
                                    variableType.Type = CSymboltable.KeyTypeObject;
                                }
                            }
                            else if (variableType.isKindOf(2)) {
                                // A basic variable whose array depth differs from the target
                                // becomes Object; with equal depth the local info merges in the
                                // target through updateType.
                                if (variableType.Pointer != castType.Pointer) {
                                    localInfo.setType(new CObjectType(CSymboltable.KeyTypeObject));
                                }
                                else {
                                    localInfo.updateType(castType);
                                }
                            }
                            else {
                                // Variables of any other kind simply take the cast type.
                                localInfo.setType(castType);
                            }
                        }
                        else if (castType.isKindOf(1)) {
                            if (variableType.isKindOf(1)) {
                                CObjectType cObjectType = variableType as CObjectType;
                                // Status 4 or 5 (Ref or Return) adds a use shadow, Store below
                                // adds a store shadow, and other statuses change nothing here.
                                if (pushStatus != CTypeAnalysis.PushStatusStore) {
                                    if (pushStatus > 3 && pushStatus <= 5) {
                                        ArrayList useShadows = cObjectType.UseShadows;
                                        // If the first recorded use shadow has a different array
                                        // depth than the new target, the list collapses to a
                                        // single Object shadow and the variable's Pointer becomes
                                        // 0: a shadow at Pointer 1 meeting a target at Pointer 0
                                        // leaves just [Object].
                                        if (useShadows != null && useShadows.Count > 0 && ((CType)useShadows[0]).Pointer != castType.Pointer) {
                                            cObjectType.UseShadows.Clear();
                                            cObjectType.UseShadows.Add(new CObjectType(CSymboltable.KeyTypeObject));
                                            cObjectType.Pointer = 0;
                                            return;
                                        }
                                        cObjectType.addUseShadow(castType);
                                        return;
                                    }
                                }
                                else {
                                    ArrayList storeShadows = cObjectType.StoreShadows;
                                    // The same collapse rule, applied to the store shadows.
                                    if (storeShadows != null && storeShadows.Count > 0 && ((CType)storeShadows[0]).Pointer != castType.Pointer) {
                                        cObjectType.StoreShadows.Clear();
                                        cObjectType.StoreShadows.Add(new CObjectType(CSymboltable.KeyTypeObject));
                                        cObjectType.Pointer = 0;
                                        return;
                                    }
                                    cObjectType.addStoreShadow(castType);
                                    return;
                                }
                            }
                            else if (variableType.isKindOf(3)) {
                                CObjectType newType = new CObjectType();
                                // The fresh type gets one shadow chosen by status: Store gives a
                                // store shadow, Ref or Return a use shadow, Cmp or Binary a ref
                                // shadow, and Dummy or Source none. The target's signature is
                                // copied when it has one.
                                switch (pushStatus - 2) {
                                    case 0: {
                                        newType.addStoreShadow(castType);
                                        break;
                                    }
                                    case 2:
                                    case 3: {
                                        newType.addUseShadow(castType);
                                        break;
                                    }
                                    case 4:
                                    case 5: {
                                        newType.addRefShadow(castType);
                                        break;
                                    }
                                }
                                if (castType.getSignature() != null) {
                                    newType.setSignature(castType.getSignature());
                                }
                                localInfo.setType(newType);
                                return;
                            }
                            else if (variableType.isKindOf(2)) {
                                CObjectType newType = new CObjectType();
                                // Only a Store into a basic variable whose Pointer is above 0
                                // changes it: the local becomes an object type with an Object
                                // store shadow.
                                if (pushStatus == CTypeAnalysis.PushStatusStore) {
                                    if (variableType.Pointer > 0) {
                                        newType.addStoreShadow(new CObjectType(CSymboltable.KeyTypeObject));
                                        newType.Pointer = 0;
                                        localInfo.setType(newType);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// In passes 1 and 2, builds bit-mask contexts for the two operands from each other's
        /// types, then analyzes the left operand under Binary status and the right one under Dummy
        /// status.
        /// </summary>
        private void _analyzeBinaryOperator(CExpression expr) {
            if (_analysis_id == 1 || _analysis_id == 2) {
                CBinaryOperator cBinaryOperator = expr as CBinaryOperator;
                CExpression leftExpression = cBinaryOperator.LeftExpression;
                CExpression rightExpression = cBinaryOperator.RightExpression;
                int @operator = cBinaryOperator.Operator;
                int castMask = 0;
                int typeMask = 0;
                CType leftType = null;
                CType rightType;
                // A missing left operand with operator 9 is the one-operand form; only a basic
                // right operand sets the masks, both to 496 (16|32|64|128|256).
                if (leftExpression == null && @operator == 9) {
                    rightType = rightExpression.getType() as CBasicType;
                    if (rightType != null) {
                        castMask = 496;
                        typeMask = 496;
                    }
                }
                else {
                    rightType = rightExpression.getType();
                    leftType = leftExpression.getType();
                    if (rightType.isKindOf(2) && leftType.isKindOf(2)) {
                        // With both operands basic, operators other than 7 and 8 get masks of 510.
                        // For 7 and 8, bit 1 in both operands widens them to cast 511 and type
                        // 1023; otherwise they are 510 and 1022. Operands that are not both basic
                        // keep masks of 0.
                        if (@operator != 7 && @operator != 8) {
                            castMask = 510;
                            typeMask = 510;
                        }
                        else {
                            int rightBits = Convert.ToInt32(rightType.Type);
                            int leftBits = Convert.ToInt32(leftType.Type);
                            if ((leftBits & rightBits & 1) != 0) {
                                castMask = 511;
                                typeMask = 1023;
                            }
                            else {
                                castMask = 510;
                                typeMask = 1022;
                            }
                        }
                    }
                }
                // The left operand's expected type is the right's bits plus 512, cut by typeMask,
                // and its cast entry is the right's bits cut by castMask: operator 7 with both
                // sides at bit 1 gives the left an expected 513 and a cast of 1.
                int leftTypeBits = typeMask;
                int leftCastBits = castMask;
                if (rightType != null) {
                    int rightBits = Convert.ToInt32(rightType.Type);
                    leftTypeBits = (rightBits | 512) & typeMask;
                    leftCastBits = rightBits & castMask;
                }
                _type_stack.Push(new CBasicType(leftTypeBits));
                _cast_enable_stack.Push(new CBasicType(leftCastBits));
                _push_status_stack.Push(CTypeAnalysis.PushStatusBinary);
                _analyzeExpression(leftExpression);
                _type_stack.Pop();
                _cast_enable_stack.Pop();
                _push_status_stack.Pop();
                // The right operand gets the same derivation from the left's type; in the
                // one-operand form leftType is null, so it gets the raw masks.
                int rightTypeBits = typeMask;
                int rightCastBits = castMask;
                if (leftType != null) {
                    int leftBits = Convert.ToInt32(leftType.Type);
                    rightTypeBits = ((leftBits | 512) & typeMask);
                    rightCastBits = (leftBits & castMask);
                }
                _type_stack.Push(new CBasicType(rightTypeBits));
                _cast_enable_stack.Push(new CBasicType(rightCastBits));
                // The right side uses Dummy status, unlike the left side's Binary.
                _push_status_stack.Push(CTypeAnalysis.PushStatusDummy);
                _analyzeExpression(rightExpression);
                _type_stack.Pop();
                _cast_enable_stack.Pop();
                _push_status_stack.Pop();
            }
        }

        /// <summary>
        /// In passes 1 and 2, analyzes both operands of a string concatenation with no enclosing
        /// context, so constants and variables inside it are not fitted to the type expected of the
        /// whole expression.
        /// </summary>
        private void _analyzeBinaryString(CExpression expr) {
            Stack type_stack = null;
            Stack cast_enable_stack = null;
            Stack push_status_stack = null;
            if (_analysis_id == 1 || _analysis_id == 2) {
                CBinaryOperator cBinaryOperator = expr as CBinaryOperator;
                CExpression leftExpression = cBinaryOperator.LeftExpression;
                CExpression rightExpression = cBinaryOperator.RightExpression;
                bool stacksSaved = false;
                // The stacks are saved and cleared only when they hold context; otherwise the
                // operands are analyzed with the stacks as they are.
                if (this._type_stack.Count > 0) {
                    stacksSaved = true;
                    // Copying a Stack through its constructor reverses the order of its elements,
                    // so each copy is made twice to keep the saved stacks in their original order.
                    type_stack = new Stack(new Stack(this._type_stack));
                    cast_enable_stack = new Stack(new Stack(this._cast_enable_stack));
                    push_status_stack = new Stack(new Stack(this._push_status_stack));
                    this._type_stack.Clear();
                    this._cast_enable_stack.Clear();
                    this._push_status_stack.Clear();
                }
                _analyzeExpression(leftExpression);
                _analyzeExpression(rightExpression);
                if (stacksSaved) {
                    // Restoring swaps in the saved copies, so the caller's pops after this call
                    // find the entries it pushed.
                    this._type_stack = type_stack;
                    this._cast_enable_stack = cast_enable_stack;
                    this._push_status_stack = push_status_stack;
                }
            }
        }

        /// <summary>
        /// In passes 1 and 2, analyzes two compared operands under Cmp status, each expecting the
        /// other's type; pass 3 analyzes both without context.
        /// </summary>
        private void _analyzeConditionExpression(CExpression expr) {
            switch (this._analysis_id) {
                case 1:
                case 2: {
                    CBinaryOperator cBinaryOperator = expr as CBinaryOperator;
                    CExpression leftExpression = cBinaryOperator.LeftExpression;
                    CExpression rightExpression = cBinaryOperator.RightExpression;
                    // With no right operand, the left one is analyzed in the surrounding context.
                    if (rightExpression == null) {
                        _analyzeExpression(leftExpression);
                        return;
                    }
                    _type_stack.Push(rightExpression.getType());
                    _cast_enable_stack.Push(rightExpression.getType());
                    _push_status_stack.Push(CTypeAnalysis.PushStatusCmp);
                    _analyzeExpression(leftExpression);
                    _type_stack.Pop();
                    _cast_enable_stack.Pop();
                    _push_status_stack.Pop();
                    // The right operand's context is read from the left operand's type only after
                    // the left operand has been analyzed.
                    _type_stack.Push(leftExpression.getType());
                    _cast_enable_stack.Push(leftExpression.getType());
                    _push_status_stack.Push(CTypeAnalysis.PushStatusCmp);
                    _analyzeExpression(rightExpression);
                    _type_stack.Pop();
                    _cast_enable_stack.Pop();
                    _push_status_stack.Pop();
                    return;
                }
                case 3: {
                    CBinaryOperator cBinaryOperator = expr as CBinaryOperator;
                    CExpression leftExpression = cBinaryOperator.LeftExpression;
                    CExpression rightExpression = cBinaryOperator.RightExpression;
                    _analyzeExpression(leftExpression);
                    _analyzeExpression(rightExpression);
                    return;
                }
                default: {
                    return;
                }
            }
        }

        /// <summary>
        /// Passes 1 and 2 push the call's class type onto the receiver under Ref status and then
        /// type the arguments. Pass 3 analyzes the receiver and may wrap it in a cast, without
        /// revisiting the arguments.
        /// </summary>
        private void _analyzeCallExpression(CExpression expr) {
            CCallExpression cCallExpression = expr as CCallExpression;
            int analysis_id = _analysis_id;
            if (analysis_id <= 0) {
                return;
            }
            if (analysis_id <= 2) {
                CExpression variable = cCallExpression.Variable;
                CType classType = (CType)cCallExpression.ClassType.Clone();
                // A string-concatenation receiver makes these passes skip both the receiver and
                // the arguments.
                if (!variable.isIdentifierOf((int)CExpression.eID.eBinaryString)) {
                    _type_stack.Push(classType);
                    _cast_enable_stack.Push(classType);
                    _push_status_stack.Push(CTypeAnalysis.PushStatusRef);
                    _analyzeExpression(cCallExpression.Variable);
                    _type_stack.Pop();
                    _cast_enable_stack.Pop();
                    _push_status_stack.Pop();
                    _resolveArgumentTypes(cCallExpression.ActualArguments, cCallExpression.ArgumentType);
                    return;
                }
                return;
            }
            if (analysis_id != 3) {
                return;
            }
            _analyzeExpression(cCallExpression.Variable);
            CExpression receiver = cCallExpression.Variable;
            // The cast goes to the declared class type, only for receivers that _enableCast
            // approves and only when the types differ.
            if (_enableCast(receiver)) {
                CExpression castExpression = _convertObjectTypeToCastExpression(cCallExpression.ClassType, receiver);
                if (castExpression != null) {
                    cCallExpression.Variable = (castExpression);
                }
            }
        }

        /// <summary>
        /// Pass-3 counterpart of _resolveArgumentTypes for constructor calls: each enabled argument
        /// is analyzed, then replaced in the list by a cast to its parameter type when one is
        /// needed. The type list is indexed in step with the arguments, so it must be at least as
        /// long.
        /// </summary>
        private void _castArguments(ArrayList arguments, ArrayList argument_type_list) {
            int index = 0;
            if (0 < arguments.Count) {
                do {
                    CExpression argument = arguments[index] as CExpression;
                    if (!argument.isDisable()) {
                        _analyzeExpression(argument);
                        CExpression castExpression;
                        castExpression = _convertObjectTypeToCastExpression(argument_type_list[index] as CType, argument);
                        if (castExpression != null) {
                            arguments[index] = castExpression;
                        }
                    }
                    index++;
                }
                while (index < arguments.Count);
            }
        }

        /// <summary>
        /// Types array index and dimension expressions against an expected type with bit 16 at
        /// Pointer 0 and a cast mask of 286 (2|4|8|16|256), under Dummy status; the entries are
        /// pushed once for the whole list and popped after it.
        /// </summary>
        private void _resolveIndexTypes(ArrayList indexs) {
            CType indexType = new CBasicType(16);
            _type_stack.Push(indexType);
            CType castType = new CBasicType(286);
            _cast_enable_stack.Push(castType);
            _push_status_stack.Push(CTypeAnalysis.PushStatusDummy);
            indexType.Pointer = 0;
            castType.Pointer = 0;
            IEnumerator enumerator = indexs.GetEnumerator();
            if (enumerator.MoveNext()) {
                do {
                    _analyzeExpression(enumerator.Current as CExpression);
                }
                while (enumerator.MoveNext());
            }
            _type_stack.Pop();
            _cast_enable_stack.Pop();
            _push_status_stack.Pop();
        }

        /// <summary>
        /// Returns a cast of expr to cast_type, or null when none is needed. A cast is built only
        /// for an object target other than Object, String and Void, a non-constant expression, and
        /// an expression whose real type differs from the target's. A NullReferenceException during
        /// the checks also yields null.
        /// </summary>
        private CExpression _convertObjectTypeToCastExpression(CType cast_type, CExpression expr) {
            try {
                if (cast_type.isKindOf(1) && !expr.isIdentifierOf((int)CExpression.eID.eConstantValue)) {
                    object realType = cast_type.getRealType();
                    if (!realType.Equals(CSymboltable.KeyTypeObject) && !realType.Equals(CSymboltable.KeyTypeString) && !realType.Equals(CSymboltable.KeyTypeVoid)) {
                        object exprRealType = expr.getType().getRealType();
                        if (!exprRealType.Equals(realType)) {
                            return new CCastExpression(this._symbol_tbl, cast_type, expr);
                        }
                    }
                }
            }
            catch (NullReferenceException) {
            }
            return null;
        }

        /// <summary>
        /// True only for a variable expression whose local info is not of kind 44; an assignment,
        /// every other expression and a NullReferenceException all give false.
        /// </summary>
        private bool _enableCast(CExpression expr) {
            try {
                if (expr.isIdentifierOf((int)CExpression.eID.eVariable)) {
                    if (((CVariableOperator)expr).getLocalInfo().isKind(44)) {
                        return false;
                    }
                    return true;
                }
                if (expr.isIdentifierOf((int)CExpression.eID.eAssign)) {
                    if (_enableCast(((CAssignExpression)expr).LeftExpression)) {
                        return false;
                    }
                }
            }
            catch (NullReferenceException) {
            }
            return false;
        }

        private void _resolvePointer(CExpression expr1, CExpression expr2) { }

        /// <summary>
        /// True when both the given type and the expression's type are CBasicType instances;
        /// type_big does not affect the result.
        /// </summary>
        private bool _castBasicType(CType type, CExpression expr, bool type_big) {
            CBasicType basicType = type as CBasicType;
            CBasicType exprBasicType = expr.getType() as CBasicType;
            return basicType != null && exprBasicType != null;
        }

        private void _setLocalTypeObjectAndBasePattern(CJadaLocalVariableInfo local_info) { }

        /// <summary>
        /// Types both sides of an assignment and always returns id 0 with no rewrites. Pass 1
        /// analyzes the right side first and pushes its type onto the left under Store; pass 2
        /// analyzes the left side first and pushes its type onto the right; pass 3 analyzes both
        /// without context.
        /// </summary>
        private StatementAnalyzeResultT _anlayzeAssignExpression(CExpression expr) {
            StatementAnalyzeResultT result;
            result.id = 0;
            result.rewrite_expr = null;
            result.rewrite_stmt = null;
            CAssignExpression cAssignExpression = expr as CAssignExpression;
            CExpression leftExpression = cAssignExpression.LeftExpression;
            CExpression rightExpression = cAssignExpression.RightExpression;
            switch (_analysis_id) {
                case 1: {
                    _analyzeExpression(rightExpression);
                    CType leftType = leftExpression.getType();
                    CType storeType = rightExpression.getType();
                    // For a basic-typed binary or ternary right side, with neither side of kind 3,
                    // the stored type is narrowed in place before the left side sees it.
                    if (!leftType.isKindOf(3) && !storeType.isKindOf(3) && storeType.isKindOf(2) && (rightExpression.isIdentifierOf((int)CExpression.eID.eBinary) || rightExpression.isIdentifierOf((int)CExpression.eID.eTriminal))) {
                        // Bit 1 alone survives if it is set. Otherwise, if any of 2, 4 or 8 is
                        // set, only the bits within 240 are kept, so 30 becomes 16.
                        int rightType = Convert.ToInt32(storeType.Type);
                        int booleanBit = rightType & 1;
                        if (booleanBit != 0) {
                            storeType.Type = booleanBit;
                        }
                        else if ((rightType & 14) != 0) {
                            storeType.Type = rightType & 240;
                        }
                    }
                    _type_stack.Push(storeType);
                    _cast_enable_stack.Push(storeType);
                    _push_status_stack.Push(CTypeAnalysis.PushStatusStore);
                    _analyzeExpression(leftExpression);
                    _type_stack.Pop();
                    _cast_enable_stack.Pop();
                    _push_status_stack.Pop();
                    break;
                }
                case 2: {
                    _analyzeExpression(leftExpression);
                    CType leftType = leftExpression.getType();
                    // A basic left side becomes the right side's expected type under Source
                    // status, with a clone of it as the cast entry.
                    if (leftType.isKindOf(2)) {
                        CType castType = leftType.Clone() as CType;
                        _type_stack.Push(leftType);
                        _cast_enable_stack.Push(castType);
                        _push_status_stack.Push(CTypeAnalysis.PushStatusSource);
                        _analyzeExpression(rightExpression);
                        _type_stack.Pop();
                        _cast_enable_stack.Pop();
                        _push_status_stack.Pop();
                    }
                    else if (leftType.isKindOf(1)) {
                        // An object left side hands its generic signature to a constructor call on
                        // the right.
                        ITypeSignature cTypeSignature = ((CObjectType)leftType).getSignature();
                        if (cTypeSignature != null && rightExpression.isIdentifierOf((int)CExpression.eID.eCtorCall)) {
                            ((CCtorCallExpression)rightExpression).setSignature(cTypeSignature);
                        }
                        // A checkcast to the erasure assigned to a type-variable local casts to the variable ("(T)").
                        if (cTypeSignature is CJadaTypeVariableSignature && rightExpression is CCastExpression) {
                            ((CCastExpression)rightExpression).CastType = leftType;
                        }
                    }
                    break;
                }
                case 3: {
                    _analyzeExpression(leftExpression);
                    _analyzeExpression(rightExpression);
                    break;
                }
            }
            return result;
        }

        private enum Kinds {
            eForward = 1,
            eBack,
            eCast
        }
    }
}
