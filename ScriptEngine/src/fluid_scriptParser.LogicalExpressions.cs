/*
 * Parses the assignment and binary-operator layer of the script grammar into an abstract syntax
 * tree, with one method per grammar rule. Each method reads tokens from the shared input stream
 * and builds nodes through the shared tree adaptor. statementExpression hands off to expression,
 * which parses either a conditionalOrExpression with an optional trailing assignment, or a
 * bracketed expressionList followed by a required assignment, and rewrites the result under an
 * EXPRESSION or MULTIPLEASSIGMENT node. Below that, the binary rules form a precedence chain:
 * conditionalOrExpression, conditionalAndExpression, inclusiveOrExpression, exclusiveOrExpression,
 * andExpression, then equalityExpression, so each operator binds tighter than the one above it.
 * Every rule follows one protocol: while backtracking it builds no tree, signals failure through
 * the failed flag and memoizes its outcome by rule index and start position; otherwise it reports
 * and recovers from recognition errors itself.
 */
using Antlr.Runtime;
using Tree = Antlr.Runtime.Tree;

public partial class fluid_scriptParser : Parser {
    /// <summary>
    /// Parses a statement expression by delegating entirely to expression. The expression tree is
    /// added under a nil root, and RulePostProcessing collapses that root to its single child, so
    /// no extra node appears for the statement.
    /// </summary>
    public fluid_scriptParser.statementExpression_return statementExpression() {
        fluid_scriptParser.statementExpression_return retval = new fluid_scriptParser.statementExpression_return();
        // start holds the rule's first token so SetTokenBoundaries can later stamp the finished
        // tree with the token range it covers.
        retval.start = input.LT(1);
        // The stream index at entry is the key under which the finally block memoizes this
        // attempt, so a later speculative parse at the same position can reuse the outcome.
        int statementExpression_StartIndex = input.Index();
        Tree.CommonTree root_0 = null;
        fluid_scriptParser.expression_return expression1 = default(fluid_scriptParser.expression_return);
        
        try {
            // During backtracking, a memo hit for rule index 18 at this position skips the rule.
            // AlreadyParsedRule either seeks the input past the earlier match or sets failed, so
            // returning the empty retval is enough.
            if ((backtracking > 0) && AlreadyParsedRule(input, 18)) {
                return retval;
            }
            
            // expression
            {
                // A nil node serves as a list root. Children added to it are flattened or
                // collapsed later by RulePostProcessing.
                root_0 = (Tree.CommonTree)adaptor.GetNilNode();
                
                // PushFollow records which tokens may follow this subrule so that error recovery
                // inside expression can resynchronize. The decrement after the call pops that
                // entry again.
                PushFollow(FOLLOW_expression_in_statementExpression860);
                expression1 = expression();
                followingStackPointer_--;
                // failed is only set while backtracking, so this early return abandons a
                // speculative attempt without building anything.
                if (failed) {
                    return retval;
                }
                // Trees are built only when not backtracking. Speculative passes just test whether
                // the input matches.
                if ((backtracking == 0)) {
                    adaptor.AddChild(root_0, expression1.Tree);
                }
                
            }
            
            // LT(-1) is the last token consumed, which gives the inclusive end of the rule's token
            // range.
            retval.stop = input.LT(-1);
            
            if ((backtracking == 0)) {
                
                retval.tree = (Tree.CommonTree)(Tree.CommonTree)adaptor.RulePostProcessing(root_0);
                adaptor.SetTokenBoundaries(((Tree.CommonTree)retval.tree), retval.start, retval.stop);
            }
        }
        catch (RecognitionException re) {
            // The error is reported and the input resynchronized here, so callers receive a retval
            // instead of an exception. Its tree stays unset if the error happened before the tree
            // was assigned.
            ReportError(re);
            Recover(input, re);
        }
        finally {
            // Only speculative attempts are memoized, because a normal parse visits each position
            // once.
            if ((backtracking > 0)) {
                Memoize(input, 18, statementExpression_StartIndex);
            }
        }
        return retval;
    }
    
    
    /// <summary>
    /// Parses either an ordinary expression with an optional assignment or a bracketed multiple
    /// assignment, choosing by one token of lookahead. For a = b the first branch yields
    /// EXPRESSION(a, ASSIGMENT(op, EXPRESSION(b))). Because the right side calls expression again,
    /// a = b = c nests to the right.
    /// </summary>
    public fluid_scriptParser.expression_return expression() {
        fluid_scriptParser.expression_return retval = new fluid_scriptParser.expression_return();
        retval.start = input.LT(1);
        int expression_StartIndex = input.Index();
        Tree.CommonTree root_0 = null;
        IToken char_literal8 = null;
        IToken char_literal3 = null;
        fluid_scriptParser.conditionalOrExpression_return conditionalOrExpression2 = default(fluid_scriptParser.conditionalOrExpression_return);
        
        fluid_scriptParser.assignmentOperator_return assignmentOperator4 = default(fluid_scriptParser.assignmentOperator_return);
        
        fluid_scriptParser.expression_return expression5 = default(fluid_scriptParser.expression_return);
        
        fluid_scriptParser.expressionList_return expressionList6 = default(fluid_scriptParser.expressionList_return);
        
        fluid_scriptParser.assignmentOperator_return assignmentOperator7 = default(fluid_scriptParser.assignmentOperator_return);
        
        fluid_scriptParser.expression_return expression9 = default(fluid_scriptParser.expression_return);
        
        
        // These rewrite streams collect the tokens and subtrees each branch matches. The AST
        // rewrite can then reassemble them in a shape different from the input order.
        Tree.RewriteRuleTokenStream stream_86 = new Tree.RewriteRuleTokenStream(adaptor,"token 86");
        Tree.RewriteRuleTokenStream stream_85 = new Tree.RewriteRuleTokenStream(adaptor,"token 85");
        Tree.RewriteRuleSubtreeStream stream_assignmentOperator = new Tree.RewriteRuleSubtreeStream(adaptor,"rule assignmentOperator");
        Tree.RewriteRuleSubtreeStream stream_expression = new Tree.RewriteRuleSubtreeStream(adaptor,"rule expression");
        Tree.RewriteRuleSubtreeStream stream_expressionList = new Tree.RewriteRuleSubtreeStream(adaptor,"rule expressionList");
        Tree.RewriteRuleSubtreeStream stream_conditionalOrExpression = new Tree.RewriteRuleSubtreeStream(adaptor,"rule conditionalOrExpression");
        try {
            if ((backtracking > 0) && AlreadyParsedRule(input, 19)) {
                return retval;
            }
            
            // ( conditionalOrExpression ( assignmentOperator expression )? -> ^( EXPRESSION conditionalOrExpression ( ^( ASSIGMENT assignmentOperator expression ) )? ) | '[' expressionList ']' assignmentOperator expression -> ^( MULTIPLEASSIGMENT expressionList ^( ASSIGMENT assignmentOperator expression ) ) )
            int alt2 = 2;
            // One token decides the branch. A token in the listed set starts a
            // conditionalOrExpression, and token 85, the '[' in the rule text, starts the multiple
            // assignment.
            int LA2_0 = input.LA(1);
            
            if (((LA2_0 >= IntegerLiteral && LA2_0 <= StringLiteral) || (LA2_0 >= EXCLAMATION && LA2_0 <= TILDE) || LA2_0 == 58 || LA2_0 == 82 || LA2_0 == 44 || (LA2_0 >= 46 && LA2_0 <= 46) || (LA2_0 >= 100 && LA2_0 <= 110))) {
                alt2 = 1;
            }
            else if ((LA2_0 == 85)) {
                alt2 = 2;
            }
            else {
                // While backtracking, a token that fits neither branch only marks the attempt
                // failed. Otherwise the NoViableAltException thrown below is caught by this
                // method's own catch block and reported there.
                if ((backtracking > 0)) {failed = true; return retval;}
                NoViableAltException nvae_d2s0 =
                    new NoViableAltException("140:1: expression : ( conditionalOrExpression ( assignmentOperator expression )? -> ^( EXPRESSION conditionalOrExpression ( ^( ASSIGMENT assignmentOperator expression ) )? ) | '[' expressionList ']' assignmentOperator expression -> ^( MULTIPLEASSIGMENT expressionList ^( ASSIGMENT assignmentOperator expression ) ) );", 21, 0, input);
                
                throw nvae_d2s0;
            }
            switch (alt2) 
            	{
            	    case 1 :
            	        // conditionalOrExpression ( assignmentOperator expression )?
            	        {
            	        	// The left side is always parsed as a full conditionalOrExpression, so
            	        	// the whole operator chain below it is consumed before any assignment
            	        	// is considered.
            	        	PushFollow(FOLLOW_conditionalOrExpression_in_expression872);
            	        	conditionalOrExpression2 = conditionalOrExpression();
            	        	followingStackPointer_--;
            	        	if (failed) {
            	        	    return retval;
            	        	}
            	        	if ((backtracking == 0)) {
            	        	    stream_conditionalOrExpression.Add(conditionalOrExpression2.Tree);
            	        	}
            	        	// ( assignmentOperator expression )?
            	        	int alt1 = 2;
            	        	// The assignment part is taken only when the next token is 81, the
            	        	// token that assignmentOperator matches. Any other token leaves alt1
            	        	// at 2 and ends this branch after the conditionalOrExpression.
            	        	int LA1_0 = input.LA(1);
            	        	
            	        	if ((LA1_0 == 81)) {
            	        	    alt1 = 1;
            	        	}
            	        	switch (alt1) 
            	        	    {
            	        	        case 1 :
            	        	            // assignmentOperator expression
            	        	            {
            	        	            	PushFollow(FOLLOW_assignmentOperator_in_expression875);
            	        	            	// The operator subtree is stored in its stream rather
            	        	            	// than added directly, because the rewrite places it
            	        	            	// inside a new ASSIGMENT node.
            	        	            	assignmentOperator4 = assignmentOperator();
            	        	            	followingStackPointer_--;
            	        	            	if (failed) {
            	        	            	    return retval;
            	        	            	}
            	        	            	if ((backtracking == 0)) {
            	        	            	    stream_assignmentOperator.Add(assignmentOperator4.Tree);
            	        	            	}
            	        	            	PushFollow(FOLLOW_expression_in_expression877);
            	        	            	// Recursing into expression makes assignment
            	        	            	// right-associative: in a = b = c, the whole b = c
            	        	            	// becomes the right-hand side of the first assignment.
            	        	            	expression5 = expression();
            	        	            	followingStackPointer_--;
            	        	            	if (failed) {
            	        	            	    return retval;
            	        	            	}
            	        	            	if ((backtracking == 0)) {
            	        	            	    stream_expression.Add(expression5.Tree);
            	        	            	}
            	        	            }
            	        	            break;
            	        	    
            	        	    }
            	        	
            	        	
            	        	// AST REWRITE
            	        	// elements:          conditionalOrExpression, expression, assignmentOperator
            	        	// rule labels:       retval
            	        	if ((backtracking == 0)) {
            	        	// The rewrite discards the nil root built during matching and starts
            	        	// from a fresh one, so only the reshaped tree becomes the rule's
            	        	// result.
            	        	retval.tree = root_0;
            	        	Tree.RewriteRuleSubtreeStream stream_retval = new Tree.RewriteRuleSubtreeStream(adaptor, "token retval", (retval != null ? retval.Tree : null));
            	        	
            	        	root_0 = (Tree.CommonTree)adaptor.GetNilNode();
            	        	// -> ^( EXPRESSION conditionalOrExpression ( ^( ASSIGMENT assignmentOperator expression ) )? )
            	        	{
            	        	    // ^( EXPRESSION conditionalOrExpression ( ^( ASSIGMENT assignmentOperator expression ) )? )
            	        	    {
            	        	    Tree.CommonTree root_1 = (Tree.CommonTree)adaptor.GetNilNode();
            	        	    // BecomeRoot puts the new EXPRESSION node on top of the empty nil
            	        	    // root, so the AddChild calls that follow attach to EXPRESSION.
            	        	    root_1 = (Tree.CommonTree)adaptor.BecomeRoot((Tree.CommonTree)adaptor.Create(EXPRESSION, "EXPRESSION"), root_1);
            	        	    
            	        	    // The conditionalOrExpression subtree is always the first child of
            	        	    // EXPRESSION.
            	        	    adaptor.AddChild(root_1, stream_conditionalOrExpression.Next());
            	        	    // ( ^( ASSIGMENT assignmentOperator expression ) )?
            	        	    if (stream_expression.HasNext() || stream_assignmentOperator.HasNext() || stream_expression.HasNext()) {
            	        	        // ^( ASSIGMENT assignmentOperator expression )
            	        	        {
            	        	        // The ASSIGMENT child is only built when the streams hold an
            	        	        // operator and a right-hand side, that is, when the optional
            	        	        // assignment was matched. A plain expression ends up as
            	        	        // EXPRESSION with one child.
            	        	        Tree.CommonTree root_2 = (Tree.CommonTree)adaptor.GetNilNode();
            	        	        root_2 = (Tree.CommonTree)adaptor.BecomeRoot((Tree.CommonTree)adaptor.Create(ASSIGMENT, "ASSIGMENT"), root_2);
            	        	        
            	        	        // The operator comes first and the right-hand expression
            	        	        // second, giving ASSIGMENT(op, rhs).
            	        	        adaptor.AddChild(root_2, stream_assignmentOperator.Next());
            	        	        adaptor.AddChild(root_2, stream_expression.Next());
            	        	        
            	        	        adaptor.AddChild(root_1, root_2);
            	        	        }
            	        	    
            	        	    }
            	        	    
            	        	    // The streams are rewound after the optional block. In this branch
            	        	    // each holds at most one element.
            	        	    stream_expression.Reset();
            	        	    stream_assignmentOperator.Reset();
            	        	    stream_expression.Reset();
            	        	    
            	        	    // The finished EXPRESSION subtree becomes the only child of the
            	        	    // nil root, and post-processing later collapses the root to
            	        	    // EXPRESSION itself.
            	        	    adaptor.AddChild(root_0, root_1);
            	        	    }
            	        	
            	        	}
            	        	
            	        	}
            	        }
            	        break;
            	    case 2 :
            	        // '[' expressionList ']' assignmentOperator expression
            	        {
            	        	// The '[' token is captured before Match so it can be added to its
            	        	// rewrite stream. Match consumes it or, while backtracking, sets
            	        	// failed on a mismatch.
            	        	char_literal3 = input.LT(1);
            	        	Match(input,85,FOLLOW_85_in_expression902); if (failed) {
            	        	    return retval;
            	        	}
            	        	if ((backtracking == 0)) stream_85.Add(char_literal3);
            	        	
            	        	// expressionList parses the targets between the brackets. Its subtree
            	        	// is placed as-is under MULTIPLEASSIGMENT.
            	        	PushFollow(FOLLOW_expressionList_in_expression904);
            	        	expressionList6 = expressionList();
            	        	followingStackPointer_--;
            	        	if (failed) {
            	        	    return retval;
            	        	}
            	        	if ((backtracking == 0)) {
            	        	    stream_expressionList.Add(expressionList6.Tree);
            	        	}
            	        	// Token 86, the ']' in the rule text, must close the list. Like '[',
            	        	// it is collected into a stream, but the rewrite places neither
            	        	// bracket in the tree.
            	        	char_literal8 = input.LT(1);
            	        	Match(input,86,FOLLOW_86_in_expression906); if (failed) {
            	        	    return retval;
            	        	}
            	        	if ((backtracking == 0)) stream_86.Add(char_literal8);
            	        	
            	        	// Unlike the first branch, the assignment is required here. A
            	        	// bracketed list not followed by token 81 fails to match.
            	        	PushFollow(FOLLOW_assignmentOperator_in_expression908);
            	        	assignmentOperator7 = assignmentOperator();
            	        	followingStackPointer_--;
            	        	if (failed) {
            	        	    return retval;
            	        	}
            	        	if ((backtracking == 0)) {
            	        	    stream_assignmentOperator.Add(assignmentOperator7.Tree);
            	        	}
            	        	PushFollow(FOLLOW_expression_in_expression910);
            	        	// The right-hand side is again a full expression, so it may itself
            	        	// carry a further assignment.
            	        	expression9 = expression();
            	        	followingStackPointer_--;
            	        	if (failed) {
            	        	    return retval;
            	        	}
            	        	if ((backtracking == 0)) {
            	        	    stream_expression.Add(expression9.Tree);
            	        	}
            	        	
            	        	// AST REWRITE
            	        	// elements:          expressionList, expression, assignmentOperator
            	        	// rule labels:       retval
            	        	if ((backtracking == 0)) {
            	        	retval.tree = root_0;
            	        	Tree.RewriteRuleSubtreeStream stream_retval = new Tree.RewriteRuleSubtreeStream(adaptor, "token retval", (retval != null ? retval.Tree : null));
            	        	
            	        	// A fresh nil root replaces the matched pieces, as in the first
            	        	// branch, so the rewrite alone decides the result's shape.
            	        	root_0 = (Tree.CommonTree)adaptor.GetNilNode();
            	        	// -> ^( MULTIPLEASSIGMENT expressionList ^( ASSIGMENT assignmentOperator expression ) )
            	        	{
            	        	    // ^( MULTIPLEASSIGMENT expressionList ^( ASSIGMENT assignmentOperator expression ) )
            	        	    {
            	        	    Tree.CommonTree root_1 = (Tree.CommonTree)adaptor.GetNilNode();
            	        	    // MULTIPLEASSIGMENT roots the result, with the expressionList
            	        	    // subtree first and an ASSIGMENT(op, rhs) subtree second. For a
            	        	    // bracketed list L assigned from f, the tree is
            	        	    // MULTIPLEASSIGMENT(L, ASSIGMENT(op, EXPRESSION(f))).
            	        	    root_1 = (Tree.CommonTree)adaptor.BecomeRoot((Tree.CommonTree)adaptor.Create(MULTIPLEASSIGMENT, "MULTIPLEASSIGMENT"), root_1);
            	        	    
            	        	    adaptor.AddChild(root_1, stream_expressionList.Next());
            	        	    // ^( ASSIGMENT assignmentOperator expression )
            	        	    {
            	        	    Tree.CommonTree root_2 = (Tree.CommonTree)adaptor.GetNilNode();
            	        	    // This ASSIGMENT node is built unconditionally, because the branch
            	        	    // required both the operator and the expression.
            	        	    root_2 = (Tree.CommonTree)adaptor.BecomeRoot((Tree.CommonTree)adaptor.Create(ASSIGMENT, "ASSIGMENT"), root_2);
            	        	    
            	        	    adaptor.AddChild(root_2, stream_assignmentOperator.Next());
            	        	    adaptor.AddChild(root_2, stream_expression.Next());
            	        	    
            	        	    adaptor.AddChild(root_1, root_2);
            	        	    }
            	        	    
            	        	    adaptor.AddChild(root_0, root_1);
            	        	    }
            	        	
            	        	}
            	        	
            	        	}
            	        }
            	        break;
            	
            	}
            
            // Both branches end here, so the stop token reflects whichever branch consumed input.
            retval.stop = input.LT(-1);
            
            if ((backtracking == 0)) {
                
                // Each branch leaves root_0 as a nil node with exactly one rewritten child, so
                // post-processing returns that EXPRESSION or MULTIPLEASSIGMENT node.
                retval.tree = (Tree.CommonTree)(Tree.CommonTree)adaptor.RulePostProcessing(root_0);
                adaptor.SetTokenBoundaries(((Tree.CommonTree)retval.tree), retval.start, retval.stop);
            }
            
        }
        catch (RecognitionException re) {
            // Mismatches from either branch, and the no-viable-alternative case, are reported and
            // recovered here instead of being passed to the caller.
            ReportError(re);
            Recover(input, re);
        }
        finally {
            if ((backtracking > 0)) {
                // Speculative outcomes are cached under rule index 19, keyed by the position where
                // the attempt began.
                Memoize(input, 19, expression_StartIndex);
            }
        }
        return retval;
    }
    
    
    /// <summary>
    /// Matches exactly one token of type 81 and returns it as a single-node tree. expression relies
    /// on this to supply the operator child of every ASSIGMENT node.
    /// </summary>
    public fluid_scriptParser.assignmentOperator_return assignmentOperator() {
        fluid_scriptParser.assignmentOperator_return retval = new fluid_scriptParser.assignmentOperator_return();
        retval.start = input.LT(1);
        int assignmentOperator_StartIndex = input.Index();
        Tree.CommonTree root_0 = null;
        IToken ASSING10 = null;
        
        Tree.CommonTree ASSING10_tree=null;
        
        try {
            // A cached speculative result for rule index 20 at this position short-circuits the
            // match.
            if ((backtracking > 0) && AlreadyParsedRule(input, 20)) {
                return retval;
            }
            
            // ASSING
            {
            	root_0 = (Tree.CommonTree)adaptor.GetNilNode();
            	
            	ASSING10 = input.LT(1);
            	// A mismatch throws when not backtracking, and the catch below reports it. While
            	// backtracking it sets failed and the rule returns early.
            	Match(input,81,FOLLOW_81_in_assignmentOperator940); if (failed) {
            	    return retval;
            	}
            	if ((backtracking == 0)) {
            	// Create wraps the matched token in a tree node, so the operator's type and text
            	// carry into the AST.
            	ASSING10_tree = (Tree.CommonTree)adaptor.Create(ASSING10);
            	adaptor.AddChild(root_0, ASSING10_tree);
            	}
            	
            }
            
            retval.stop = input.LT(-1);
            
            if ((backtracking == 0)) {
                
                // With one child under the nil root, post-processing yields just the operator
                // node.
                retval.tree = (Tree.CommonTree)(Tree.CommonTree)adaptor.RulePostProcessing(root_0);
                adaptor.SetTokenBoundaries(((Tree.CommonTree)retval.tree), retval.start, retval.stop);
            }
        }
        catch (RecognitionException re) {
            // After reporting, Recover skips input to resynchronize, and the returned retval holds
            // no tree.
            ReportError(re);
            Recover(input, re);
        }
        finally {
            if ((backtracking > 0)) {
                Memoize(input, 20, assignmentOperator_StartIndex);
            }
        }
        return retval;
    }
    
    
    /// <summary>
    /// Parses one or more conditionalAndExpression operands separated by PIPE2 tokens and builds a
    /// left-associative tree in which each PIPE2 is an interior node. For x PIPE2 y PIPE2 z the
    /// result is PIPE2(PIPE2(x, y), z). Because conditionalAndExpression is parsed first, AMPER2
    /// binds tighter than PIPE2.
    /// </summary>
    public fluid_scriptParser.conditionalOrExpression_return conditionalOrExpression() {
        fluid_scriptParser.conditionalOrExpression_return retval = new fluid_scriptParser.conditionalOrExpression_return();
        retval.start = input.LT(1);
        int conditionalOrExpression_StartIndex = input.Index();
        Tree.CommonTree root_0 = null;
        IToken PIPE211 = null;
        fluid_scriptParser.conditionalAndExpression_return conditionalAndExpression12 = default(fluid_scriptParser.conditionalAndExpression_return);
        
        fluid_scriptParser.conditionalAndExpression_return conditionalAndExpression13 = default(fluid_scriptParser.conditionalAndExpression_return);
        
        
        Tree.CommonTree PIPE211_tree=null;
        
        try {
            // Memo lookup for rule index 21 when speculating.
            if ((backtracking > 0) && AlreadyParsedRule(input, 21)) {
                return retval;
            }
            
            // conditionalAndExpression ( PIPE2 conditionalAndExpression )*
            {
            	// When no operator follows, the nil root holds only the first operand.
            	// Post-processing then returns that operand's tree unchanged, so a chain without
            	// PIPE2 adds no node.
            	root_0 = (Tree.CommonTree)adaptor.GetNilNode();
            	
            	PushFollow(FOLLOW_conditionalAndExpression_in_conditionalOrExpression957);
            	// The first operand is required. If conditionalAndExpression fails while
            	// backtracking, the whole rule fails.
            	conditionalAndExpression12 = conditionalAndExpression();
            	followingStackPointer_--;
            	if (failed) {
            	    return retval;
            	}
            	if ((backtracking == 0)) {
            	    adaptor.AddChild(root_0, conditionalAndExpression12.Tree);
            	}
            	// ( PIPE2 conditionalAndExpression )*
            	while (true) {
            	    // The loop runs once for each PIPE2 seen. Any other lookahead ends it and
            	    // leaves that token to the caller.
            	    int alt3 = 2;
            	    int LA3_0 = input.LA(1);
            	    
            	    if ((LA3_0 == PIPE2)) {
            	        alt3 = 1;
            	    }
            	    
            	    if (alt3 != 1) {
            	        break;
            	    }
            	    // PIPE2 conditionalAndExpression
            	    PIPE211 = input.LT(1);
            	    Match(input,PIPE2,FOLLOW_PIPE2_in_conditionalOrExpression961); if (failed) {
            	        return retval;
            	    }
            	    if ((backtracking == 0)) {
            	    PIPE211_tree = (Tree.CommonTree)adaptor.Create(PIPE211);
            	    // BecomeRoot makes the operator the parent of everything built so far. For x
            	    // PIPE2 y PIPE2 z: the root holds x, the first PIPE2 takes x as its child, y
            	    // is added to give PIPE2(x, y), and the second PIPE2 becomes the root over
            	    // that before z is added.
            	    root_0 = (Tree.CommonTree)adaptor.BecomeRoot(PIPE211_tree, root_0);
            	    }
            	    PushFollow(FOLLOW_conditionalAndExpression_in_conditionalOrExpression964);
            	    // After each operator comes a single conditionalAndExpression, never a
            	    // recursive call to this rule, which is what keeps the chain left-associative.
            	    conditionalAndExpression13 = conditionalAndExpression();
            	    followingStackPointer_--;
            	    if (failed) {
            	        return retval;
            	    }
            	    if ((backtracking == 0)) {
            	        adaptor.AddChild(root_0, conditionalAndExpression13.Tree);
            	    }
            	}
            	
            }
            
            retval.stop = input.LT(-1);
            
            if ((backtracking == 0)) {
                
                // The result is either the lone operand or the topmost PIPE2 node.
                retval.tree = (Tree.CommonTree)(Tree.CommonTree)adaptor.RulePostProcessing(root_0);
                adaptor.SetTokenBoundaries(((Tree.CommonTree)retval.tree), retval.start, retval.stop);
            }
        }
        catch (RecognitionException re) {
            ReportError(re);
            Recover(input, re);
        }
        finally {
            if ((backtracking > 0)) {
                // The outcome is cached under rule index 21 at the start position only while
                // speculating.
                Memoize(input, 21, conditionalOrExpression_StartIndex);
            }
        }
        return retval;
    }
    
    
    /// <summary>
    /// Works like conditionalOrExpression one level down: inclusiveOrExpression operands joined by
    /// AMPER2, left-associative, with each AMPER2 as the parent of the tree built so far. a AMPER2
    /// b AMPER2 c becomes AMPER2(AMPER2(a, b), c).
    /// </summary>
    public fluid_scriptParser.conditionalAndExpression_return conditionalAndExpression() {
        fluid_scriptParser.conditionalAndExpression_return retval = new fluid_scriptParser.conditionalAndExpression_return();
        retval.start = input.LT(1);
        int conditionalAndExpression_StartIndex = input.Index();
        Tree.CommonTree root_0 = null;
        IToken AMPER214 = null;
        fluid_scriptParser.inclusiveOrExpression_return inclusiveOrExpression15 = default(fluid_scriptParser.inclusiveOrExpression_return);
        
        fluid_scriptParser.inclusiveOrExpression_return inclusiveOrExpression16 = default(fluid_scriptParser.inclusiveOrExpression_return);
        
        
        Tree.CommonTree AMPER214_tree=null;
        
        try {
            // Rule index 22 identifies this rule in the memo table.
            if ((backtracking > 0) && AlreadyParsedRule(input, 22)) {
                return retval;
            }
            
            // inclusiveOrExpression ( AMPER2 inclusiveOrExpression )*
            {
            	root_0 = (Tree.CommonTree)adaptor.GetNilNode();
            	
            	PushFollow(FOLLOW_inclusiveOrExpression_in_conditionalAndExpression983);
            	// Parsing the operand as inclusiveOrExpression makes PIPE, CAROT and AMPER bind
            	// tighter than AMPER2.
            	inclusiveOrExpression15 = inclusiveOrExpression();
            	followingStackPointer_--;
            	if (failed) {
            	    return retval;
            	}
            	if ((backtracking == 0)) {
            	    adaptor.AddChild(root_0, inclusiveOrExpression15.Tree);
            	}
            	// ( AMPER2 inclusiveOrExpression )*
            	while (true) {
            	    // Only an AMPER2 lookahead continues the loop. A PIPE2 ends it, and
            	    // conditionalOrExpression handles that token.
            	    int alt4 = 2;
            	    int LA4_0 = input.LA(1);
            	    
            	    if ((LA4_0 == AMPER2)) {
            	        alt4 = 1;
            	    }
            	    
            	    if (alt4 != 1) {
            	        break;
            	    }
            	    // AMPER2 inclusiveOrExpression
            	    AMPER214 = input.LT(1);
            	    Match(input,AMPER2,FOLLOW_AMPER2_in_conditionalAndExpression987); if (failed) {
            	        return retval;
            	    }
            	    if ((backtracking == 0)) {
            	    AMPER214_tree = (Tree.CommonTree)adaptor.Create(AMPER214);
            	    // Reparenting at each operator builds the left-nested shape without recursion.
            	    root_0 = (Tree.CommonTree)adaptor.BecomeRoot(AMPER214_tree, root_0);
            	    }
            	    PushFollow(FOLLOW_inclusiveOrExpression_in_conditionalAndExpression990);
            	    inclusiveOrExpression16 = inclusiveOrExpression();
            	    followingStackPointer_--;
            	    if (failed) {
            	        return retval;
            	    }
            	    if ((backtracking == 0)) {
            	        adaptor.AddChild(root_0, inclusiveOrExpression16.Tree);
            	    }
            	}
            	
            }
            
            retval.stop = input.LT(-1);
            
            if ((backtracking == 0)) {
                
                retval.tree = (Tree.CommonTree)(Tree.CommonTree)adaptor.RulePostProcessing(root_0);
                adaptor.SetTokenBoundaries(((Tree.CommonTree)retval.tree), retval.start, retval.stop);
            }
        }
        catch (RecognitionException re) {
            // Errors in any operand are reported here, and the partially built tree is not
            // returned.
            ReportError(re);
            Recover(input, re);
        }
        finally {
            if ((backtracking > 0)) {
                Memoize(input, 22, conditionalAndExpression_StartIndex);
            }
        }
        return retval;
    }
    
    
    /// <summary>
    /// Parses exclusiveOrExpression operands joined by PIPE and folds them left, so p PIPE q PIPE r
    /// becomes PIPE(PIPE(p, q), r). PIPE is a distinct token type from PIPE2, so the two are never
    /// confused by lookahead.
    /// </summary>
    public fluid_scriptParser.inclusiveOrExpression_return inclusiveOrExpression() {
        fluid_scriptParser.inclusiveOrExpression_return retval = new fluid_scriptParser.inclusiveOrExpression_return();
        retval.start = input.LT(1);
        int inclusiveOrExpression_StartIndex = input.Index();
        Tree.CommonTree root_0 = null;
        IToken PIPE217 = null;
        fluid_scriptParser.exclusiveOrExpression_return exclusiveOrExpression18 = default(fluid_scriptParser.exclusiveOrExpression_return);
        
        fluid_scriptParser.exclusiveOrExpression_return exclusiveOrExpression19 = default(fluid_scriptParser.exclusiveOrExpression_return);
        
        
        Tree.CommonTree PIPE217_tree=null;
        
        try {
            // Memo check for rule index 23.
            if ((backtracking > 0) && AlreadyParsedRule(input, 23)) {
                return retval;
            }
            
            // exclusiveOrExpression ( PIPE exclusiveOrExpression )*
            {
            	root_0 = (Tree.CommonTree)adaptor.GetNilNode();
            	
            	PushFollow(FOLLOW_exclusiveOrExpression_in_inclusiveOrExpression1009);
            	// Parsing the operand as exclusiveOrExpression makes CAROT bind tighter than PIPE.
            	exclusiveOrExpression18 = exclusiveOrExpression();
            	followingStackPointer_--;
            	if (failed) {
            	    return retval;
            	}
            	if ((backtracking == 0)) {
            	    adaptor.AddChild(root_0, exclusiveOrExpression18.Tree);
            	}
            	// ( PIPE exclusiveOrExpression )*
            	while (true) {
            	    int alt5 = 2;
            	    // The loop continues only on a PIPE token. A PIPE2 or AMPER2 ends it, and the
            	    // rules above consume it.
            	    int LA5_0 = input.LA(1);
            	    
            	    if ((LA5_0 == PIPE)) {
            	        alt5 = 1;
            	    }
            	    
            	    if (alt5 != 1) {
            	        break;
            	    }
            	    // PIPE exclusiveOrExpression
            	    PIPE217 = input.LT(1);
            	    Match(input,PIPE,FOLLOW_PIPE_in_inclusiveOrExpression1013); if (failed) {
            	        return retval;
            	    }
            	    if ((backtracking == 0)) {
            	    PIPE217_tree = (Tree.CommonTree)adaptor.Create(PIPE217);
            	    // Each PIPE becomes the new root over the operands gathered so far.
            	    root_0 = (Tree.CommonTree)adaptor.BecomeRoot(PIPE217_tree, root_0);
            	    }
            	    PushFollow(FOLLOW_exclusiveOrExpression_in_inclusiveOrExpression1016);
            	    exclusiveOrExpression19 = exclusiveOrExpression();
            	    followingStackPointer_--;
            	    if (failed) {
            	        return retval;
            	    }
            	    if ((backtracking == 0)) {
            	        adaptor.AddChild(root_0, exclusiveOrExpression19.Tree);
            	    }
            	}
            	
            }
            
            retval.stop = input.LT(-1);
            
            if ((backtracking == 0)) {
                
                retval.tree = (Tree.CommonTree)(Tree.CommonTree)adaptor.RulePostProcessing(root_0);
                adaptor.SetTokenBoundaries(((Tree.CommonTree)retval.tree), retval.start, retval.stop);
            }
        }
        catch (RecognitionException re) {
            ReportError(re);
            Recover(input, re);
        }
        finally {
            if ((backtracking > 0)) {
                // Speculative attempts are cached under rule index 23.
                Memoize(input, 23, inclusiveOrExpression_StartIndex);
            }
        }
        return retval;
    }
    
    
    /// <summary>
    /// Parses andExpression operands joined by CAROT into a left-nested tree, for example
    /// CAROT(CAROT(a, b), c) for three operands. AMPER, one level down, binds tighter than CAROT.
    /// </summary>
    public fluid_scriptParser.exclusiveOrExpression_return exclusiveOrExpression() {
        fluid_scriptParser.exclusiveOrExpression_return retval = new fluid_scriptParser.exclusiveOrExpression_return();
        retval.start = input.LT(1);
        int exclusiveOrExpression_StartIndex = input.Index();
        Tree.CommonTree root_0 = null;
        IToken CAROT220 = null;
        fluid_scriptParser.andExpression_return andExpression21 = default(fluid_scriptParser.andExpression_return);
        
        fluid_scriptParser.andExpression_return andExpression22 = default(fluid_scriptParser.andExpression_return);
        
        
        Tree.CommonTree CAROT220_tree=null;
        
        try {
            // Memo check for rule index 24.
            if ((backtracking > 0) && AlreadyParsedRule(input, 24)) {
                return retval;
            }
            
            // andExpression ( CAROT andExpression )*
            {
            	root_0 = (Tree.CommonTree)adaptor.GetNilNode();
            	
            	PushFollow(FOLLOW_andExpression_in_exclusiveOrExpression1035);
            	andExpression21 = andExpression();
            	followingStackPointer_--;
            	if (failed) {
            	    return retval;
            	}
            	if ((backtracking == 0)) {
            	    adaptor.AddChild(root_0, andExpression21.Tree);
            	}
            	// ( CAROT andExpression )*
            	while (true) {
            	    int alt6 = 2;
            	    // Any lookahead other than CAROT ends the repetition, so one operand with no
            	    // operator is a valid match.
            	    int LA6_0 = input.LA(1);
            	    
            	    if ((LA6_0 == CAROT)) {
            	        alt6 = 1;
            	    }
            	    
            	    if (alt6 != 1) {
            	        break;
            	    }
            	    // CAROT andExpression
            	    CAROT220 = input.LT(1);
            	    Match(input,CAROT,FOLLOW_CAROT_in_exclusiveOrExpression1039); if (failed) {
            	        return retval;
            	    }
            	    if ((backtracking == 0)) {
            	    CAROT220_tree = (Tree.CommonTree)adaptor.Create(CAROT220);
            	    // The CAROT node becomes the root above the accumulated operands, as in the
            	    // other binary rules.
            	    root_0 = (Tree.CommonTree)adaptor.BecomeRoot(CAROT220_tree, root_0);
            	    }
            	    PushFollow(FOLLOW_andExpression_in_exclusiveOrExpression1042);
            	    andExpression22 = andExpression();
            	    followingStackPointer_--;
            	    if (failed) {
            	        return retval;
            	    }
            	    if ((backtracking == 0)) {
            	        adaptor.AddChild(root_0, andExpression22.Tree);
            	    }
            	}
            	
            }
            
            retval.stop = input.LT(-1);
            
            if ((backtracking == 0)) {
                
                retval.tree = (Tree.CommonTree)(Tree.CommonTree)adaptor.RulePostProcessing(root_0);
                adaptor.SetTokenBoundaries(((Tree.CommonTree)retval.tree), retval.start, retval.stop);
            }
        }
        catch (RecognitionException re) {
            ReportError(re);
            Recover(input, re);
        }
        finally {
            if ((backtracking > 0)) {
                // Speculative outcomes are cached under rule index 24.
                Memoize(input, 24, exclusiveOrExpression_StartIndex);
            }
        }
        return retval;
    }
    
    
    /// <summary>
    /// Innermost rule in this chain: equalityExpression operands joined by AMPER and folded to the
    /// left. e AMPER f AMPER g becomes AMPER(AMPER(e, f), g), and any equality operators are
    /// already grouped inside each operand.
    /// </summary>
    public fluid_scriptParser.andExpression_return andExpression() {
        fluid_scriptParser.andExpression_return retval = new fluid_scriptParser.andExpression_return();
        retval.start = input.LT(1);
        int andExpression_StartIndex = input.Index();
        Tree.CommonTree root_0 = null;
        IToken AMPER223 = null;
        fluid_scriptParser.equalityExpression_return equalityExpression24 = default(fluid_scriptParser.equalityExpression_return);
        
        fluid_scriptParser.equalityExpression_return equalityExpression25 = default(fluid_scriptParser.equalityExpression_return);
        
        
        Tree.CommonTree AMPER223_tree=null;
        
        try {
            // Memo check for rule index 25.
            if ((backtracking > 0) && AlreadyParsedRule(input, 25)) {
                return retval;
            }
            
            // equalityExpression ( AMPER equalityExpression )*
            {
            	root_0 = (Tree.CommonTree)adaptor.GetNilNode();
            	
            	PushFollow(FOLLOW_equalityExpression_in_andExpression1061);
            	// Operands come from equalityExpression, so every equality comparison is grouped
            	// before AMPER applies.
            	equalityExpression24 = equalityExpression();
            	followingStackPointer_--;
            	if (failed) {
            	    return retval;
            	}
            	if ((backtracking == 0)) {
            	    adaptor.AddChild(root_0, equalityExpression24.Tree);
            	}
            	// ( AMPER equalityExpression )*
            	while (true) {
            	    int alt7 = 2;
            	    // Only an AMPER lookahead continues. AMPER2 is a different token type, so it
            	    // ends this loop and is left for conditionalAndExpression.
            	    int LA7_0 = input.LA(1);
            	    
            	    if ((LA7_0 == AMPER)) {
            	        alt7 = 1;
            	    }
            	    
            	    if (alt7 != 1) {
            	        break;
            	    }
            	    // AMPER equalityExpression
            	    AMPER223 = input.LT(1);
            	    Match(input,AMPER,FOLLOW_AMPER_in_andExpression1065); if (failed) {
            	        return retval;
            	    }
            	    if ((backtracking == 0)) {
            	    AMPER223_tree = (Tree.CommonTree)adaptor.Create(AMPER223);
            	    // Reparenting on each AMPER keeps the tree left-associative, with the latest
            	    // operator at the top.
            	    root_0 = (Tree.CommonTree)adaptor.BecomeRoot(AMPER223_tree, root_0);
            	    }
            	    PushFollow(FOLLOW_equalityExpression_in_andExpression1068);
            	    equalityExpression25 = equalityExpression();
            	    followingStackPointer_--;
            	    if (failed) {
            	        return retval;
            	    }
            	    if ((backtracking == 0)) {
            	        adaptor.AddChild(root_0, equalityExpression25.Tree);
            	    }
            	}
            	
            }
            
            retval.stop = input.LT(-1);
            
            if ((backtracking == 0)) {
                
                // The result is the single equalityExpression tree or the topmost AMPER node, with
                // its token range set on the next step.
                retval.tree = (Tree.CommonTree)(Tree.CommonTree)adaptor.RulePostProcessing(root_0);
                adaptor.SetTokenBoundaries(((Tree.CommonTree)retval.tree), retval.start, retval.stop);
            }
        }
        catch (RecognitionException re) {
            ReportError(re);
            Recover(input, re);
        }
        finally {
            if ((backtracking > 0)) {
                // Speculative outcomes are cached under rule index 25 at the rule's start
                // position.
                Memoize(input, 25, andExpression_StartIndex);
            }
        }
        return retval;
    }
    
}
