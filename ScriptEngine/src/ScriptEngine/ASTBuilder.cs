/*
 * Turns the abstract syntax tree built by fluid_scriptParser into the engine's language units.
 * Create walks the top-level nodes and files each one into a ScriptUnit. It hands statements to
 * CreateStatement and CreateBlockStatement, which call each other for nested bodies, and
 * expressions to CreateExpression. CreateExpression passes each operand to CreateBasicExpression.
 * That method builds identifier, array and nested-expression chains through CreateCallExpression,
 * and literal values through CreateLiteral. The methods are static and keep no state between
 * calls. A node shape that a statement or operator branch does not recognise raises
 * ScriptEngineException.
 */
using System;
using System.Collections.Generic;
using Antlr.Runtime.Tree;
using System.Globalization;
using ScriptEngine.LanguageUnits;

namespace ScriptEngine {
    /// <summary>
    /// Every member that does work is static, so callers use the class without creating an
    /// instance.
    /// </summary>
    public class ASTBuilder {

        #region Constructor

        /// <summary>
        /// The constructor sets nothing; an instance carries no state that the static methods could
        /// use.
        /// </summary>
        public ASTBuilder()
        { }

        #endregion

        #region Tree To Script Unit

        /// <summary>
        /// Converts each top-level node into a script unit, keeping source order within each list.
        /// Node types not listed here are dropped silently.
        /// </summary>
        public static ScriptUnit Create(CommonTree tree)
        {
            ScriptUnit unit = new ScriptUnit();

            // A program of a single declaration comes back as that node itself, not under a nil
            // root.
            if (!tree.IsNil) {
                // A parameterless CommonTree has no token, so it is a nil node; the original node
                // becomes its only child and the loop below handles both input shapes the same
                // way.
                CommonTree root = new CommonTree();
                root.AddChild(tree);
                tree = root;
            }

            for (int i = 0; i < tree.ChildCount; i++) {
                // The cast assumes every top-level child is a CommonTree, because GetChild returns
                // only the ITree interface.
                CommonTree subTree = (CommonTree)tree.GetChild(i);
                switch (subTree.Type) {
                    case fluid_scriptParser.IMPORT:
                        ScriptImport iscript = new ScriptImport();
                        for (int u = 0; u < subTree.ChildCount; u++) {
                            // Each child's text becomes one path segment, in order; for example,
                            // children a, b and c give a Path of [a, b, c].
                            iscript.Path.Add(subTree.GetChild(u).Text);
                        }
                        unit.Imports.Add(iscript);
                        continue;

                    case fluid_scriptParser.CONSTANT:
                        // A constant node holds the declared type text at child 0, the name at
                        // child 1, the literal at child 2 and, optionally, a MINUS marker at child
                        // 3.
                        ConstantDeclaration cs = new ConstantDeclaration();
                        cs.Type = subTree.GetChild(0).Text;
                        cs.Name = subTree.GetChild(1).Text;

                        // The literal type reported by the parser is discarded here because the
                        // constant keeps its declared type.
                        cs.Data = CreateLiteral((CommonTree)subTree.GetChild(2), out String type);

                        // A leading minus on a constant is a fourth MINUS child. It is applied
                        // only to integer and decimal values; other literal types keep their value
                        // unchanged.
                        if(subTree.ChildCount >= 4 && subTree.GetChild(3).Type == fluid_scriptParser.MINUS) {
                            // The check compares the exact runtime type of the boxed value, so
                            // INTEGER and HEXINTEGER results are negated as Int32 and DECIMAL
                            // results as Decimal; for example, 5 becomes -5.
                            if (cs.Data.GetType() == typeof(Int32))
                                cs.Data = -(Int32)cs.Data;
                            else if(cs.Data.GetType() == typeof(Decimal))
                                cs.Data = -(Decimal)cs.Data;
                        }

                        unit.Constants.Add(cs);
                        continue;

                    case fluid_scriptParser.RECORD:
                        RecordDeclaration lS = new RecordDeclaration();
                        lS.Name = subTree.GetChild(0).Text;

                        // Child 0 is the record name; only MEMBER children count as fields, and
                        // any other node is skipped.
                        for (int j = 1; j < subTree.ChildCount; j++) {
                            CommonTree lSC = (CommonTree)subTree.GetChild(j);
                            if (lSC.Type == fluid_scriptParser.MEMBER) {
                                // The member's type text, child 0, goes to the constructor, and
                                // its name, child 1, is set afterwards.
                                MemberDeclaration mem = new MemberDeclaration(lSC.GetChild(0).Text);
                                mem.Name = lSC.GetChild(1).Text;
                                lS.Members.Add(mem);
                            }
                        }

                        unit.Records.Add(lS);
                        continue;

                    case fluid_scriptParser.STATEMENT:
                        unit.Statements.Add(CreateStatement(subTree)); //Global statement
                        continue;

                    case fluid_scriptParser.FUNCTION:
                        // Child 0 is the function name. The children after it can be PARAMETER,
                        // RETURNVALUE, LOCALVAR or STATEMENT nodes, and any other type is skipped.
                        FunctionDeclaration fd = new FunctionDeclaration();
                        fd.Line = subTree.Line;
                        fd.Column = subTree.CharPositionInLine;
                        fd.Name = subTree.GetChild(0).Text;
                        // b1 counts parameters and b2 counts return values; each increments after
                        // its current value is used as a rank.
                        int b1 = 0, b2 = 0;
                        for (int j = 1; j < subTree.ChildCount; j++) {
                            CommonTree lSC = (CommonTree)subTree.GetChild(j);
                            if (lSC.Type == fluid_scriptParser.PARAMETER) {
                                FunctionArgumentValue fv = new FunctionArgumentValue();
                                fv.Type = lSC.GetChild(0).Text;
                                fv.Name = lSC.GetChild(1).Text;
                                // Arguments and return values are numbered separately, each
                                // starting at 0 and following source order. For example, with a,
                                // r, b the ranks are a=0, b=1 and r=0.
                                fv.Rank = b1++;

                                fd.ArgumentValues.Add(fv);
                            } else if (lSC.Type == fluid_scriptParser.RETURNVALUE) {
                                FunctionReturnValue fv = new FunctionReturnValue();
                                fv.Type = lSC.GetChild(0).Text;
                                // A single return type may have no name.
                                if (lSC.ChildCount >= 2)
                                    fv.Name = lSC.GetChild(1).Text;
                                fv.Rank = b2++;

                                fd.ReturnValues.Add(fv);
                            } else if (lSC.Type == fluid_scriptParser.LOCALVAR) {
                                // Local variables go into the same Statements list as ordinary
                                // statements, so a declaration keeps its place between the
                                // statements around it.
                                VariableDeclaration vk = new VariableDeclaration();
                                vk.Line = lSC.Line;
                                vk.Column = lSC.CharPositionInLine;
                                vk.Type = lSC.GetChild(0).Text;
                                vk.Name = lSC.GetChild(1).Text;

                                // The initializer is the ASSIGMENT node's first child here,
                                // whereas CreateExpression takes the value from the second child
                                // of its ASSIGMENT node.
                                if (lSC.ChildCount >= 3 && lSC.GetChild(2).Type == fluid_scriptParser.ASSIGMENT)
                                    vk.Expression = CreateExpression((CommonTree)lSC.GetChild(2).GetChild(0));
                                else
                                    vk.Expression = null;

                                fd.Statements.Add(vk);

                            } else if (lSC.Type == fluid_scriptParser.STATEMENT) {
                                fd.Statements.Add(CreateStatement(lSC));
                            }
                        }

                        unit.Functions.Add(fd);

                        continue;
                }
            }


            return unit;
        }

        #endregion

        /// <summary>
        /// The statement node's first child selects the kind. Expressions and multiple assignments
        /// return early; any other unknown kind throws.
        /// </summary>
        public static Statement CreateStatement(CommonTree tree) {
            // A statement node wraps the real statement as child 0, and that child's type selects
            // the branch below.
            CommonTree child = (CommonTree)tree.GetChild(0);

            if (child.Type == fluid_scriptParser.EXPRESSION)
                return CreateExpression(child);
            else if (child.Type == fluid_scriptParser.MULTIPLEASSIGMENT)
                return CreateMultipleAssigment(child);

            if (child.Type == fluid_scriptParser.IF) {
                IfStatement s = new IfStatement();
                s.Line = child.Line;
                s.Column = child.CharPositionInLine;
                // CreateExpression reads child 0 of the node it is given, so the condition node
                // must itself wrap the expression.
                s.Condition = CreateExpression(child.GetChild(0));
                // Child 1 is the body; CreateBlockStatement accepts either a BLOCK node or a
                // single unbraced statement.
                s.TrueStatement = CreateBlockStatement(child.GetChild(1));

                // An else branch is present only as a third child; without one, FalseStatement is
                // left unset.
                if(child.ChildCount >= 3)
                    s.FalseStatement = CreateBlockStatement(child.GetChild(2));

                return s;
            } else if (child.Type == fluid_scriptParser.DOWHILE) {
                // Do-while and while nodes have the same shape, condition at child 0 and body at
                // child 1, so only the created type differs.
                DoWhileStatement s = new DoWhileStatement();
                s.Line = child.Line;
                s.Column = child.CharPositionInLine;
                s.Condition = CreateExpression(child.GetChild(0));
                s.Statement = CreateBlockStatement(child.GetChild(1));

                return s;
            } else if (child.Type == fluid_scriptParser.WHILE) {
                WhileStatement s = new WhileStatement();
                s.Line = child.Line;
                s.Column = child.CharPositionInLine;
                s.Condition = CreateExpression(child.GetChild(0));
                s.Statement = CreateBlockStatement(child.GetChild(1));

                return s;
            } else if (child.Type == fluid_scriptParser.FOR) {
                ForStatement s = new ForStatement();
                s.Line = child.Line;
                s.Column = child.CharPositionInLine;


                // Child 0 is the loop header; any type other than FORLOOPCONTROL is treated as a
                // for-in header.
                ITree loopTree = child.GetChild(0);
                if (loopTree.Type == fluid_scriptParser.FORLOOPCONTROL) {
                    ForLoopControl c = new ForLoopControl();
                    s.Control = c;

                    // The header's init, condition and update parts are matched by type, not by
                    // position, so their order does not matter and a missing part leaves its list
                    // empty.
                    for (int i = 0; i < loopTree.ChildCount; i++) {
                        ITree iTree = loopTree.GetChild(i);
                        // The init part can mix one local declaration with any number of
                        // expressions and multiple assignments, each kept in source order in
                        // Inits.
                        if (iTree.Type == fluid_scriptParser.FORLOOPINIT) {

                            for (int u = 0; u < iTree.ChildCount; u++) {

                                ITree uTree = iTree.GetChild(u);

                                if (uTree.Type == fluid_scriptParser.LOCALVAR) {
                                    VariableDeclaration vk = new VariableDeclaration();
                                    vk.Line = uTree.Line;
                                    vk.Column = uTree.CharPositionInLine;
                                    vk.Type = uTree.GetChild(0).Text;
                                    vk.Name = uTree.GetChild(1).Text;

                                    if (uTree.ChildCount >= 3 && uTree.GetChild(2).Type == fluid_scriptParser.ASSIGMENT)
                                        vk.Expression = CreateExpression((CommonTree)uTree.GetChild(2).GetChild(0));
                                    else
                                        vk.Expression = null;

                                    // Only one variable can be declared in a for initializer; a
                                    // later one overwrites the earlier one.
                                    c.VariableInit = vk;
                                } else if (uTree.Type == fluid_scriptParser.EXPRESSION) {
                                    c.Inits.Add(CreateExpression(uTree));
                                } else if (uTree.Type == fluid_scriptParser.MULTIPLEASSIGMENT) {
                                    c.Inits.Add(CreateMultipleAssigment(uTree));
                                }
                            }

                        } else if (iTree.Type == fluid_scriptParser.FORLOOPUPDATE) {
                            // Each update child is a full expression node, so loop updates become
                            // Expression objects rather than statements.
                            if (iTree.ChildCount > 0) {
                                for (int u = 0; u < iTree.ChildCount; u++) {
                                    ITree uTree = iTree.GetChild(u);

                                    c.Updates.Add(CreateExpression(uTree));
                                }
                            } else {
                                // An empty ForInc or ForCond node clears whatever was collected
                                // before. In a for loop that means no update or no condition.
                                c.Updates.Clear();
                            }

                        } else if (iTree.Type == fluid_scriptParser.FORLOOPCONDITION) {
                            // Only the first child of a non-empty condition node is read, and a
                            // second FORLOOPCONDITION node would add a second entry.
                            if (iTree.ChildCount > 0) {
                                c.Conditions.Add(CreateExpression(iTree.GetChild(0)));
                            } else {
                                c.Conditions.Clear();
                            }
                        }
                    }

                } else {
                    // For-in loops get an empty control here; none of the loop's parts are read.
                    ForInControl fc = new ForInControl();
                    s.Control = fc;
                }



                // In both loop forms the body is child 1 of the for node.
                s.Statement = CreateBlockStatement(child.GetChild(1));


                return s;
            } else if (child.Type == fluid_scriptParser.RETURN) {
                // A return without a child leaves Expression unset, which marks a return with no
                // value.
                ReturnStatement s = new ReturnStatement();
                s.Line = child.Line;
                s.Column = child.CharPositionInLine;

                if (child.ChildCount > 0)
                    s.Expression = CreateExpression(child.GetChild(0));

                return s;
            } else if (child.Type == fluid_scriptParser.BREAK) {
                BreakStatement s = new BreakStatement();
                s.Line = child.Line;
                s.Column = child.CharPositionInLine;
                return s;
            } else if (child.Type == fluid_scriptParser.CONTINUE) {
                ContinueStatement s = new ContinueStatement();
                s.Line = child.Line;
                s.Column = child.CharPositionInLine;
                return s;
            } else if(child.Type == fluid_scriptParser.LOCALVAR || tree.Type == fluid_scriptParser.LOCALVAR) {
                if (tree.Type == fluid_scriptParser.LOCALVAR)
                    child = tree;

                VariableDeclaration vk = new VariableDeclaration();
                vk.Line = child.Line;
                vk.Column = child.CharPositionInLine;
                vk.Type = child.GetChild(0).Text;
                vk.Name = child.GetChild(1).Text;

                if (child.ChildCount >= 3 && child.GetChild(2).Type == fluid_scriptParser.ASSIGMENT)
                    vk.Expression = CreateExpression((CommonTree)child.GetChild(2).GetChild(0));
                else
                    vk.Expression = null;

                return vk;
            } else if (child.Type == fluid_scriptParser.BLOCK) {
                // A nested braced block becomes a Block through CreateBlockStatement, which calls
                // back into CreateStatement for each inner statement.
                return CreateBlockStatement(child);
            } else if (child.Type == fluid_scriptParser.SEMI) {
                // A bare semicolon yields an empty Block, so callers always get a statement object
                // and never null.
                return new Block(); // an empty statement
            }

            // Expression and multiple-assignment nodes returned earlier, so only an unmatched
            // statement kind reaches this throw.
            throw new ScriptEngineException("Unknown Statement Type");
        }

        /// <summary>
        /// The result is always a Block, even for a single unbraced statement, so every loop and if
        /// body has the same type.
        /// </summary>
        public static Block CreateBlockStatement(ITree tree) {
            Block s = new Block();

            if (tree.Type == fluid_scriptParser.BLOCK) {
                for (int i = 0; i < tree.ChildCount; i++)
                    s.Statements.Add(CreateStatement((CommonTree)tree.GetChild(i)));
            } else {
                // A body without braces is wrapped in an empty parent node so that CreateStatement
                // can read it as child 0, the same as a braced statement.
                CommonTree st = new CommonTree();
                st.AddChild(tree);
                s.Statements.Add(CreateStatement(st));
            }
            return s;
        }

        public static CallExpression CreateCallExpression(ITree tree) {
            // Passing a null call makes the main overload start a new, empty CallExpression.
            return CreateCallExpression(null, tree, null);
        }

        public static CallExpression CreateCallExpression(ITree tree, ITree singleSub) {
            return CreateCallExpression(null, tree, singleSub);
        }

        /// <summary>
        /// Children of tree are appended to call.Calls in order. Passing an existing call extends
        /// its chain, which is how a literal gets calls appended after it.
        /// </summary>
        public static CallExpression CreateCallExpression(CallExpression call, ITree tree, ITree singleSub) {
            if (call == null)
                call = new CallExpression();

            for (int u = 0; u < tree.ChildCount; u++) {
                ITree child = tree.GetChild(u);

                // When singleSub is given, only that one child of the tree is turned into calls.
                // This keeps the two operands of a binary node from both taking in every sibling.
                if (singleSub != null && singleSub != child)
                    continue;

                // A CALL node's children are identifier tokens, ARRAYCALL nodes and ARGUMENTS
                // nodes. For example, children a, ARGUMENTS(x), b and ARRAYCALL(i) give Calls a
                // with argument x, then b, then an ArrayCall named b with index i; the identifier
                // b stays in the list as well.
                if (child.Type == fluid_scriptParser.CALL) {
                    IdentifierCall lc = null;
                    IdentifierCall tempc = null;

                    for (int i = 0; i < child.ChildCount; i++) {
                        ITree cTree = child.GetChild(i);
                        tempc = null;
                        // Any child that is neither ARGUMENTS nor ARRAYCALL is taken as a name
                        // token and starts a new link in the chain.
                        if (cTree.Type != fluid_scriptParser.ARGUMENTS && cTree.Type != fluid_scriptParser.ARRAYCALL) {
                            tempc = new IdentifierCall();
                            tempc.Line = cTree.Line;
                            tempc.Column = cTree.CharPositionInLine;
                            tempc.Name = cTree.Text;
                            tempc.Arguments.Clear();

                            lc = tempc;
                        } else if (cTree.Type == fluid_scriptParser.ARRAYCALL) {
                            ArrayCall ac = new ArrayCall();
                            ac.Line = cTree.Line;
                            ac.Column = cTree.CharPositionInLine;
                            // An array index reuses the name and arguments of the identifier
                            // before it and replaces it as the current link. An index with no
                            // identifier before it inside a CALL leaves lc null and throws.
                            ac.Name = lc.Name;
                            ac.IndexExpression = CreateExpression(cTree.GetChild(0));
                            // Arguments are copied when the array call is created, so ARGUMENTS
                            // that come afterwards attach only to the array call, because it is
                            // now lc.
                            ac.Arguments.AddRange(lc.Arguments);

                            tempc = ac;
                            lc = ac;
                        } else if (cTree.Type == fluid_scriptParser.ARGUMENTS) {
                            for (int j = 0; j < cTree.ChildCount; j++) {
                                // Bracket arguments attach to the most recent identifier or array
                                // call. They do not add a new entry to the call chain.
                                lc.Arguments.Add(CreateExpression(cTree.GetChild(j)));
                            }
                        }

                        // An ARGUMENTS child leaves tempc null, so only identifiers and array
                        // calls become entries in Calls.
                        if (tempc != null)
                            call.Calls.Add(tempc);
                    }

                } else if (child.Type == fluid_scriptParser.ARRAYCALL) {
                    // An index directly under the parent node has no preceding identifier, so its
                    // Name is left unset and only the index is recorded.
                    ArrayCall ac = new ArrayCall();
                    ac.Line = child.Line;
                    ac.Column = child.CharPositionInLine;
                    ac.IndexExpression = CreateExpression(child.GetChild(0));

                    call.Calls.Add(ac);
                } else if (child.Type == fluid_scriptParser.CALLEXPRESSION) {
                    // Child 0 of a CALLEXPRESSION node is passed to CreateExpression, which reads
                    // that node's own child 0 in turn.
                    ExpressionCall ec = new ExpressionCall();
                    ec.Line = child.Line;
                    ec.Column = child.CharPositionInLine;
                    ec.Expression = CreateExpression(child.GetChild(0));

                    call.Calls.Add(ec);
                }
            }
            return call;
        }


        /// <summary>
        /// The tree's first child holds the operand or operator, and an optional last WRITE child
        /// holds the assigned value. A nested EXPR is unwrapped recursively.
        /// </summary>
        public static Expression CreateExpression(ITree tree) {

            // This fresh Expression is discarded when the operand is a nested EXPRESSION, because
            // the recursive result replaces it.
            Expression e = new Expression();

            ITree t = tree.GetChild(0);

            if (t.Type == fluid_scriptParser.EXPRESSION) {
                e = CreateExpression(t);
            } else if (t.Type == fluid_scriptParser.CALL || t.Type == fluid_scriptParser.CALLEXPRESSION || t.Type == fluid_scriptParser.ARRAYCALL || t.Type == fluid_scriptParser.CAST || t.Type == fluid_scriptParser.LITERAL) {
                // singleSub is null here, so a call-like operand is rebuilt from every CALL,
                // ARRAYCALL and CALLEXPRESSION child of the expression node, while an ASSIGMENT
                // child matches none of those types and is skipped.
                e.AssignedExpressions.Add(CreateBasicExpression(tree, t));
            } else {
                // Both operators start as None, and a token type that matches no case leaves both
                // as None and reaches the throw below.
                BinaryOperator binaryOperation = BinaryOperator.None;
                UnaryOperator unaryOperation = UnaryOperator.None;

                switch (t.Type) {
                    case fluid_scriptParser.PLUS: binaryOperation = BinaryOperator.Add; break;
                    case fluid_scriptParser.MINUS: binaryOperation = BinaryOperator.Substract; break;
                    case fluid_scriptParser.AMPER2: binaryOperation = BinaryOperator.LogicalAnd; break;
                    case fluid_scriptParser.PIPE2: binaryOperation = BinaryOperator.LogicalOr; break;
                    case fluid_scriptParser.AMPER: binaryOperation = BinaryOperator.BinaryAnd; break;
                    case fluid_scriptParser.PIPE: binaryOperation = BinaryOperator.BinaryOr; break;
                    case fluid_scriptParser.CAROT: binaryOperation = BinaryOperator.BinaryXor; break;
                    case fluid_scriptParser.STAR: binaryOperation = BinaryOperator.Multiply; break;
                    case fluid_scriptParser.DIVIDE: binaryOperation = BinaryOperator.Divide; break;
                    case fluid_scriptParser.PERCENT: binaryOperation = BinaryOperator.Modulo; break;
                    case fluid_scriptParser.EQ2: binaryOperation = BinaryOperator.Equal; break;
                    case fluid_scriptParser.NOTEQ: binaryOperation = BinaryOperator.NotEqual; break;
                    case fluid_scriptParser.GT: binaryOperation = BinaryOperator.More; break;
                    case fluid_scriptParser.LT: binaryOperation = BinaryOperator.Less; break;
                    case fluid_scriptParser.GTEQ: binaryOperation = BinaryOperator.MoreOrEqual; break;
                    case fluid_scriptParser.LTEQ: binaryOperation = BinaryOperator.LessOrEqual; break;
                    case fluid_scriptParser.LOGICALINVERSE: unaryOperation = UnaryOperator.LogicalInverse; break;
                    case fluid_scriptParser.BITINVERSE: unaryOperation = UnaryOperator.BitInverse; break;
                    case fluid_scriptParser.NEGATE: unaryOperation = UnaryOperator.Minus; break;
                }

                if (binaryOperation != BinaryOperator.None) {
                    ITree lTree, rTree;
                    lTree = t.GetChild(0);
                    rTree = t.GetChild(1);

                    BinaryExpression b = new BinaryExpression();
                    b.Line = t.Line;
                    b.Column = t.CharPositionInLine;
                    b.Operation = binaryOperation;
                    // Each operand is passed with itself as singleSub, so for PLUS(CALL a, CALL b)
                    // the left side reads only CALL a and the right side only CALL b.
                    b.Left = CreateBasicExpression(t, lTree, lTree);
                    b.Right = CreateBasicExpression(t, rTree, rTree);

                    e.AssignedExpressions.Add(b);
                } else if (unaryOperation != UnaryOperator.None) {
                    ITree basicTree = t.GetChild(0);
                    UnaryExpression u = new UnaryExpression();
                    u.Line = t.Line;
                    u.Column = t.CharPositionInLine;
                    u.Operation = unaryOperation;
                    u.BasicExpression = CreateBasicExpression(t, basicTree, basicTree);

                    e.AssignedExpressions.Add(u);
                } else {
                    throw new ScriptEngineException("Unknown Operator in Expression");
                }
            }

            // An assignment is taken only from a trailing ASSIGMENT node, and only if none is set
            // yet; the value expression is the ASSIGMENT node's second child, so its first child is
            // skipped.
            if (tree.GetChild(tree.ChildCount - 1).Type == fluid_scriptParser.ASSIGMENT && e.Assigment == null)
                e.Assigment = CreateExpression(tree.GetChild(tree.ChildCount - 1).GetChild(1));

            return e;
        }

        public static BasicExpression CreateBasicExpression(ITree root, ITree sub) {
            // With singleSub null, a call-like sub gathers every call-type child of root, and a
            // literal at the head keeps the calls that follow it.
            return CreateBasicExpression(root, sub, null);
        }
        /// <summary>
        /// The type of sub selects the kind of result: call chain, cast, literal, or binary or
        /// unary operator. Operators are handled only when singleSub is null or is sub itself.
        /// </summary>
        public static BasicExpression CreateBasicExpression(ITree root, ITree sub, ITree singleSub) {
            if (sub.Type == fluid_scriptParser.CALL || sub.Type == fluid_scriptParser.CALLEXPRESSION || sub.Type == fluid_scriptParser.ARRAYCALL) {
                // Call-like operands are rebuilt from the parent node, limited to singleSub when
                // it is given, so that sibling call parts are not merged into one operand.
                return CreateCallExpression(root, singleSub);
            } else if (sub.Type == fluid_scriptParser.CAST) {
                CastExpression c = new CastExpression();
                c.Line = sub.Line;
                c.Column = sub.CharPositionInLine;
                // Child 0 is the target type text and child 1 the expression node to convert, read
                // in turn through CreateExpression.
                c.Type = sub.GetChild(0).Text;
                c.Expression = CreateExpression(sub.GetChild(1));

                return c;
            } else if (sub.Type == fluid_scriptParser.LITERAL) {
                // A literal is wrapped in a CallExpression whose first entry is a LiteralCall, so
                // later member or index calls can follow it in the same chain.
                CallExpression c = new CallExpression();
                
                LiteralCall lc = new LiteralCall();
                lc.Line = sub.Line;
                lc.Column = sub.CharPositionInLine;
                lc.Data = CreateLiteral((CommonTree)sub.GetChild(0), out string type);
                lc.Type = type;

                c.Calls.Add(lc);

                // A literal at the head of a chain, such as a literal followed by a member call,
                // keeps the rest of the parent's children as further calls. This happens only when
                // no single operand is targeted.
                if(singleSub == null && root.ChildCount > 1) {
                    // The LITERAL child itself is not a call type, so this pass appends only
                    // root's CALL, ARRAYCALL and CALLEXPRESSION children after the literal and
                    // does not add the literal twice.
                    CreateCallExpression(c, root, null);
                }

                return c;
            } else if (singleSub == null || singleSub != null && singleSub == sub) {
                BinaryOperator binaryOperation = BinaryOperator.None;
                UnaryOperator unaryOperation = UnaryOperator.None;

                switch (sub.Type) {
                    case fluid_scriptParser.PLUS: binaryOperation = BinaryOperator.Add; break;
                    case fluid_scriptParser.MINUS: binaryOperation = BinaryOperator.Substract; break;
                    case fluid_scriptParser.AMPER2: binaryOperation = BinaryOperator.LogicalAnd; break;
                    case fluid_scriptParser.PIPE2: binaryOperation = BinaryOperator.LogicalOr; break;
                    case fluid_scriptParser.AMPER: binaryOperation = BinaryOperator.BinaryAnd; break;
                    case fluid_scriptParser.PIPE: binaryOperation = BinaryOperator.BinaryOr; break;
                    case fluid_scriptParser.CAROT: binaryOperation = BinaryOperator.BinaryXor; break;
                    case fluid_scriptParser.STAR: binaryOperation = BinaryOperator.Multiply; break;
                    case fluid_scriptParser.DIVIDE: binaryOperation = BinaryOperator.Divide; break;
                    case fluid_scriptParser.PERCENT: binaryOperation = BinaryOperator.Modulo; break;
                    case fluid_scriptParser.EQ2: binaryOperation = BinaryOperator.Equal; break;
                    case fluid_scriptParser.NOTEQ: binaryOperation = BinaryOperator.NotEqual; break;
                    case fluid_scriptParser.GT: binaryOperation = BinaryOperator.More; break;
                    case fluid_scriptParser.LT: binaryOperation = BinaryOperator.Less; break;
                    case fluid_scriptParser.GTEQ: binaryOperation = BinaryOperator.MoreOrEqual; break;
                    case fluid_scriptParser.LTEQ: binaryOperation = BinaryOperator.LessOrEqual; break;
                    case fluid_scriptParser.LOGICALINVERSE: unaryOperation = UnaryOperator.LogicalInverse; break;
                    case fluid_scriptParser.BITINVERSE: unaryOperation = UnaryOperator.BitInverse; break;
                    case fluid_scriptParser.NEGATE: unaryOperation = UnaryOperator.Minus; break;
                }

                if (binaryOperation != BinaryOperator.None) {
                    ITree lTree, rTree;
                    lTree = sub.GetChild(0);
                    rTree = sub.GetChild(1);

                    // Unlike CreateExpression, the operator node is returned directly rather than
                    // wrapped in an Expression, and its position comes from sub.
                    BinaryExpression b = new BinaryExpression();
                    b.Line = sub.Line;
                    b.Column = sub.CharPositionInLine;
                    b.Operation = binaryOperation;
                    // The recursion again targets each operand alone, so nested operators such as
                    // a + b * c build a tree of BinaryExpression nodes, one level per operator
                    // node.
                    b.Left = CreateBasicExpression(sub, lTree, lTree);
                    b.Right = CreateBasicExpression(sub, rTree, rTree);

                    return b;
                } else if (unaryOperation != UnaryOperator.None) {
                    ITree basicTree = sub.GetChild(0);
                    UnaryExpression u = new UnaryExpression();
                    u.Line = sub.Line;
                    u.Column = sub.CharPositionInLine;
                    u.Operation = unaryOperation;
                    u.BasicExpression = CreateBasicExpression(sub, basicTree, basicTree);

                    return u;
                } else {
                    throw new ScriptEngineException("Unknown Operator in Basic Expression");
                }
            }



            // Only a sub that is not the targeted singleSub, and is not a call, cast or literal,
            // reaches this throw.
            throw new ScriptEngineException("Unknown Operator in Basic Expression");
        }

        /// <summary>
        /// Each child other than WRITE becomes one assignment target. Only the first WRITE supplies
        /// the value, and any later ones are ignored.
        /// </summary>
        public static Expression CreateMultipleAssigment(ITree tree) {
            // All targets share the one value in Assigment; for example, children T1, T2 and
            // ASSIGMENT give two AssignedExpressions and one value taken from the ASSIGMENT node's
            // second child.
            Expression e = new Expression();

            for (int i = 0; i < tree.ChildCount; i++) {
                ITree child = tree.GetChild(i);
                if (child.Type != fluid_scriptParser.ASSIGMENT) {
                    // Each target is passed as its own root, so its call chain is built from its
                    // own children and not from the siblings of the multiple-assignment node.
                    e.AssignedExpressions.Add(CreateBasicExpression(child, child.GetChild(0)));
                } else if(e.Assigment == null) {
                    e.Assigment = CreateExpression(child.GetChild(1));
                }
            }

            return e;

        }

        /// <summary>
        /// tree is a literal-kind node whose child 0 holds the token text; literalType receives the
        /// engine's type name for the value.
        /// </summary>
        public static object CreateLiteral(CommonTree tree, out string literalType) {

            switch (tree.Type) {
                case fluid_scriptParser.INTEGER:
                    literalType = "integer";
                    // Numbers outside the Int32 range throw OverflowException.
                    return Int32.Parse(tree.GetChild(0).Text, CultureInfo.InvariantCulture);
                case fluid_scriptParser.DECIMAL:
                    literalType = "decimal";
                    // Decimal.Parse with the invariant culture reads the period as the decimal
                    // point, so 1.5 gives 1.5 on every machine regardless of local settings.
                    return Decimal.Parse(tree.GetChild(0).Text, CultureInfo.InvariantCulture);
                case fluid_scriptParser.STRING:
                    literalType = "string";
                    // The token text is expected to include both quote characters, since the
                    // return below removes one character from each end.
                    String tmp = tree.GetChild(0).Text;
                    // Strips the first and last characters, which are the quotes. For example,
                    // "ab" with its quotes becomes ab; text shorter than 2 characters throws.
                    return tmp.Substring(1, tmp.Length-2);
                case fluid_scriptParser.BOOL:
                    literalType = "bool";
                    // The comparison ignores case and surrounding whitespace, so any text other
                    // than true becomes false.
                    return tree.GetChild(0).Text.Trim().ToLower() == "true";
                case fluid_scriptParser.HEXINTEGER:
                    literalType = "integer";
                    // The 0x prefix is skipped. Values from 80000000 to FFFFFFFF wrap to
                    // negative numbers, so FFFFFFFF gives -1.
                    return Int32.Parse(tree.GetChild(0).Text.Substring(2), NumberStyles.HexNumber, CultureInfo.InvariantCulture);
                case fluid_scriptParser.NULL:
                    literalType = "null";
                    // A script null is returned as Runtime.NullValue rather than a C# null, which
                    // keeps it distinct from the unknown-literal result below.
                    return Runtime.NullValue;
                default:
                    // Unknown literal kinds return null with a null type. The caller must handle
                    // this, since constant negation calls GetType on the result.
                    literalType = null;
                    return null;
            }
        }
    }
}
