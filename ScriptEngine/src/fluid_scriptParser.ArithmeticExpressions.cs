/*
 * Parses the comparison and arithmetic layers of the script expression grammar by recursive
 * descent and builds a CommonTree AST through the shared tree adaptor. Each rule calls the next
 * tighter one in turn: equality, relational (with relationalOp supplying the operator), additive,
 * multiplicative, then unary, which recurses on itself or hands off to
 * unaryExpressionNotPlusMinus. Every rule shares the parser's input stream, follow stack, failed
 * flag and backtracking depth. While backtracking is above zero no tree nodes are built, and each
 * rule memoizes its outcome under its own rule index so a speculative re-parse at the same
 * position returns at once.
 */
#pragma warning disable 168, 219
#pragma warning disable 162

using System;
using Antlr.Runtime;
using Antlr.Runtime.Tree;


public partial  class fluid_scriptParser : Parser
{

    // $ANTLR start "equalityExpression"
    public fluid_scriptParser.equalityExpression_return equalityExpression()
    {   
        // retval carries the start token, stop token and tree; start is captured before anything
        // is consumed, and the start index is the key for the memo entry written in finally.
        fluid_scriptParser.equalityExpression_return retval = new fluid_scriptParser.equalityExpression_return();
        retval.start = input.LT(1);
        int equalityExpression_StartIndex = input.Index();
        CommonTree root_0 = null;

        IToken set50 = null;
        fluid_scriptParser.relationalExpression_return relationalExpression49 = default(fluid_scriptParser.relationalExpression_return);

        fluid_scriptParser.relationalExpression_return relationalExpression51 = default(fluid_scriptParser.relationalExpression_return);


        try 
    	{
    	    // While speculating, an earlier memo entry for rule 26 at this position lets the rule
    	    // return at once; AlreadyParsedRule either skips the input past what was matched
    	    // before or sets failed if that attempt failed.
    	    if ( (backtracking > 0) && AlreadyParsedRule(input, 26) ) 
    	    {
    	    	return retval; 
    	    }
            {
            	// The nil root is a list holder: the first operand goes under it, and each
            	// operator found later becomes the new root over everything built so far.
            	root_0 = (CommonTree)adaptor.GetNilNode();

            	// PushFollow records which tokens may follow this call so that error recovery
            	// inside the callee knows where to resynchronise; the decrement after the call
            	// pops it, and each push must be paired with exactly one pop.
            	PushFollow(FOLLOW_relationalExpression_in_equalityExpression1087);
            	relationalExpression49 = relationalExpression();
            	followingStackPointer_--;
            	// In backtracking mode a failing subrule sets failed instead of throwing, so the
            	// flag is checked after every call and the partial result is abandoned.
            	if (failed) return retval;
            	if ( backtracking == 0 )
            	{
            		adaptor.AddChild(root_0, relationalExpression49.Tree);

            	}
            	// Zero or more operator and operand pairs, folded left-associatively: for a op1 b
            	// op2 c, a sits under the nil root, op1 becomes root giving (op1 a b), then op2
            	// becomes root over that, giving (op2 (op1 a b) c).
            	do 
            	{
            	    int alt5 = 2;
            	    int LA5_0 = input.LA(1);

            	    // The range test relies on the equality operator token types being numbered
            	    // contiguously from EQ2 to NOTEQ; any other lookahead ends the loop, leaving
            	    // the expression as just its first operand.
            	    if ( ((LA5_0 >= EQ2 && LA5_0 <= NOTEQ)) )
            	    {
            	        alt5 = 1;
            	    }

            	    if ( alt5 != 1 ) break;

            	    {
            	    	set50 = (IToken)input.LT(1);
            	    	if ( (input.LA(1) >= EQ2 && input.LA(1) <= NOTEQ) ) 
            	    	{
            	    	    input.Consume();
            	    	    if ( backtracking == 0 ) root_0 = (CommonTree)adaptor.BecomeRoot((CommonTree)adaptor.Create(set50), root_0);
            	    	    // Consuming a matching token ends error-recovery mode, so later errors
            	    	    // are reported again, and clears failed.
            	    	    errorRecovery = false;failed = false;
            	    	}
            	    	else 
            	    	{
            	    	    // A speculative parse signals the mismatch through failed and returns;
            	    	    // otherwise the mismatch goes to RecoverFromMismatchedSet with the
            	    	    // operator follow set and is then thrown for the catch below to
            	    	    // report.
            	    	    if ( backtracking > 0 ) {failed = true; return retval;}
            	    	    MismatchedSetException mse = new MismatchedSetException(null,input);
            	    	    this.RecoverFromMismatchedSet(input, mse, FOLLOW_set_in_equalityExpression1091);    throw mse;
            	    	}

            	    	PushFollow(FOLLOW_relationalExpression_in_equalityExpression1100);
            	    	relationalExpression51 = relationalExpression();
            	    	followingStackPointer_--;
            	    	if (failed) return retval;
            	    	if ( backtracking == 0 )
            	    	{
            	    		adaptor.AddChild(root_0, relationalExpression51.Tree);

            	    	}

            	    }
            	} while (true);

            }

            // LT(-1) is the last token consumed, so start to stop spans exactly the tokens this
            // rule matched.
            retval.stop = input.LT(-1);

            // RulePostProcessing unwraps a nil root that holds a single child, so an expression
            // with no operator comes back as its operand's own subtree rather than a one-element
            // list.
            if ( (backtracking == 0) )
            {	retval.tree = (CommonTree)adaptor.RulePostProcessing(root_0);
            	adaptor.SetTokenBoundaries(retval.tree, (IToken) retval.start, (IToken) retval.stop);}
        }

		catch (RecognitionException e) 
		{
			// Outside speculation the error is reported and Recover discards tokens until one in
			// the follow set; the method then returns whatever retval holds, which may have no
			// tree.
			ReportError(e);
			Recover(input,e);
		}
		finally 
    	{
            if ( (backtracking > 0) )
            {
                // Writing the memo in finally records both success and failure at this start index
                // for rule 26, but only while backtracking.
                Memoize(input, 26, equalityExpression_StartIndex);
            }
        }
        return retval;
    }


    // $ANTLR start "relationalExpression"
    public fluid_scriptParser.relationalExpression_return relationalExpression()
    {   
        fluid_scriptParser.relationalExpression_return retval = new fluid_scriptParser.relationalExpression_return();
        retval.start = input.LT(1);
        int relationalExpression_StartIndex = input.Index();
        CommonTree root_0 = null;

        fluid_scriptParser.additiveExpression_return additiveExpression52 = default(fluid_scriptParser.additiveExpression_return);

        fluid_scriptParser.relationalOp_return relationalOp53 = default(fluid_scriptParser.relationalOp_return);

        fluid_scriptParser.additiveExpression_return additiveExpression54 = default(fluid_scriptParser.additiveExpression_return);



        try 
    	{
    	    // Same memo check as the other rules, under index 27; each rule must use its own index
    	    // or memo entries would collide.
    	    if ( (backtracking > 0) && AlreadyParsedRule(input, 27) ) 
    	    {
    	    	return retval; 
    	    }
            {
            	root_0 = (CommonTree)adaptor.GetNilNode();

            	PushFollow(FOLLOW_additiveExpression_in_relationalExpression1119);
            	additiveExpression52 = additiveExpression();
            	followingStackPointer_--;
            	if (failed) return retval;
            	if ( backtracking == 0 )
            	{
            		adaptor.AddChild(root_0, additiveExpression52.Tree);

            	}
            	// Relational operators fold left-associatively like equality: a op1 b op2 c yields
            	// (op2 (op1 a b) c).
            	do 
            	{
            	    int alt6 = 2;
            	    int LA6_0 = input.LA(1);

            	    // The loop condition must cover the same contiguous LTEQ to GT range that
            	    // relationalOp accepts, or relationalOp would be entered on a token it
            	    // rejects.
            	    if ( ((LA6_0 >= LTEQ && LA6_0 <= GT)) )
            	    {
            	        alt6 = 1;
            	    }

            	    if ( alt6 != 1 ) break;

            	    {
            	    	PushFollow(FOLLOW_relationalOp_in_relationalExpression1123);
            	    	relationalOp53 = relationalOp();
            	    	followingStackPointer_--;
            	    	if (failed) return retval;
            	    	if ( backtracking == 0 )
            	    	{
            	    	// relationalOp returns a tree that is just its operator token, so making
            	    	// it the root puts the operand built so far beneath it.
            	    	root_0 = (CommonTree)adaptor.BecomeRoot(relationalOp53.Tree, root_0);
            	    	}
            	    	PushFollow(FOLLOW_additiveExpression_in_relationalExpression1126);
            	    	additiveExpression54 = additiveExpression();
            	    	followingStackPointer_--;
            	    	if (failed) return retval;
            	    	if ( backtracking == 0 )
            	    	{
            	    		adaptor.AddChild(root_0, additiveExpression54.Tree);

            	    	}

            	    }
            	} while (true);

            }

            retval.stop = input.LT(-1);

            if ( (backtracking == 0) )
            {	retval.tree = (CommonTree)adaptor.RulePostProcessing(root_0);
            	adaptor.SetTokenBoundaries(retval.tree, (IToken) retval.start, (IToken) retval.stop);}
        }

		catch (RecognitionException e) 
		{
			ReportError(e);
			Recover(input,e);
		}
		finally 
    	{
            if ( (backtracking > 0) )
            {
                // Memo entry for rule 27 at this start index, written on success and on failure.
                Memoize(input, 27, relationalExpression_StartIndex);
            }
        }
        return retval;
    }


    // $ANTLR start "relationalOp"
    public fluid_scriptParser.relationalOp_return relationalOp()
    {   
        fluid_scriptParser.relationalOp_return retval = new fluid_scriptParser.relationalOp_return();
        retval.start = input.LT(1);
        int relationalOp_StartIndex = input.Index();
        CommonTree root_0 = null;

        IToken set55 = null;

        try 
    	{
    	    if ( (backtracking > 0) && AlreadyParsedRule(input, 28) ) 
    	    {
    	    	return retval; 
    	    }
            {
            	// Matches exactly one token whose type lies in LTEQ to GT and returns it as a
            	// single node for the caller to make a root.
            	root_0 = (CommonTree)adaptor.GetNilNode();

            	set55 = (IToken)input.LT(1);
            	if ( (input.LA(1) >= LTEQ && input.LA(1) <= GT) ) 
            	{
            	    input.Consume();
            	    // The token is added as a child of the nil root rather than made root, so
            	    // after RulePostProcessing the returned tree is the bare token node.
            	    if ( backtracking == 0 ) adaptor.AddChild(root_0, (CommonTree)adaptor.Create(set55));
            	    errorRecovery = false;failed = false;
            	}
            	else 
            	{
            	    // While backtracking, a non-operator token fails quietly through failed;
            	    // otherwise it is handed to RecoverFromMismatchedSet and thrown for the catch
            	    // to report.
            	    if ( backtracking > 0 ) {failed = true; return retval;}
            	    MismatchedSetException mse = new MismatchedSetException(null,input);
            	    this.RecoverFromMismatchedSet(input, mse, FOLLOW_set_in_relationalOp1141);    throw mse;
            	}


            }

            retval.stop = input.LT(-1);

            if ( (backtracking == 0) )
            {	retval.tree = (CommonTree)adaptor.RulePostProcessing(root_0);
            	adaptor.SetTokenBoundaries(retval.tree, (IToken) retval.start, (IToken) retval.stop);}
        }

		catch (RecognitionException e) 
		{
			ReportError(e);
			Recover(input,e);
		}
		finally 
    	{
            if ( (backtracking > 0) )
            {
                // Memo entry for rule 28, recorded only during speculation.
                Memoize(input, 28, relationalOp_StartIndex);
            }
        }
        return retval;
    }


    // $ANTLR start "additiveExpression"
    public fluid_scriptParser.additiveExpression_return additiveExpression()
    {   
        fluid_scriptParser.additiveExpression_return retval = new fluid_scriptParser.additiveExpression_return();
        retval.start = input.LT(1);
        int additiveExpression_StartIndex = input.Index();
        CommonTree root_0 = null;

        IToken set57 = null;
        fluid_scriptParser.multiplicativeExpression_return multiplicativeExpression56 = default(fluid_scriptParser.multiplicativeExpression_return);

        fluid_scriptParser.multiplicativeExpression_return multiplicativeExpression58 = default(fluid_scriptParser.multiplicativeExpression_return);


        try 
    	{
    	    // Memo check under rule index 29.
    	    if ( (backtracking > 0) && AlreadyParsedRule(input, 29) ) 
    	    {
    	    	return retval; 
    	    }
            {
            	root_0 = (CommonTree)adaptor.GetNilNode();

            	PushFollow(FOLLOW_multiplicativeExpression_in_additiveExpression1171);
            	multiplicativeExpression56 = multiplicativeExpression();
            	followingStackPointer_--;
            	if (failed) return retval;
            	if ( backtracking == 0 )
            	{
            		adaptor.AddChild(root_0, multiplicativeExpression56.Tree);

            	}
            	// Additive operators fold left-associatively: a - b + c first builds (- a b), then
            	// PLUS becomes root over it, giving (+ (- a b) c).
            	do 
            	{
            	    int alt7 = 2;
            	    int LA7_0 = input.LA(1);

            	    // MINUS and PLUS are tested one by one rather than as a range, so they need
            	    // not be adjacent token types.
            	    if ( (LA7_0 == MINUS || LA7_0 == PLUS) )
            	    {
            	        alt7 = 1;
            	    }

            	    if ( alt7 != 1 ) break;

            	    {
            	    	set57 = (IToken)input.LT(1);
            	    	if ( input.LA(1) == MINUS || input.LA(1) == PLUS ) 
            	    	{
            	    	    input.Consume();
            	    	    if ( backtracking == 0 ) root_0 = (CommonTree)adaptor.BecomeRoot((CommonTree)adaptor.Create(set57), root_0);
            	    	    errorRecovery = false;failed = false;
            	    	}
            	    	else 
            	    	{
            	    	    if ( backtracking > 0 ) {failed = true; return retval;}
            	    	    MismatchedSetException mse = new MismatchedSetException(null,input);
            	    	    this.RecoverFromMismatchedSet(input, mse, FOLLOW_set_in_additiveExpression1175);    throw mse;
            	    	}

            	    	// The right operand is a full multiplicativeExpression, which makes
            	    	// multiplicative operators bind tighter than additive ones.
            	    	PushFollow(FOLLOW_multiplicativeExpression_in_additiveExpression1184);
            	    	multiplicativeExpression58 = multiplicativeExpression();
            	    	followingStackPointer_--;
            	    	if (failed) return retval;
            	    	if ( backtracking == 0 )
            	    	{
            	    		adaptor.AddChild(root_0, multiplicativeExpression58.Tree);

            	    	}

            	    }
            	} while (true);

            }

            retval.stop = input.LT(-1);

            if ( (backtracking == 0) )
            {	retval.tree = (CommonTree)adaptor.RulePostProcessing(root_0);
            	adaptor.SetTokenBoundaries(retval.tree, (IToken) retval.start, (IToken) retval.stop);}
        }

		catch (RecognitionException e) 
		{
			ReportError(e);
			Recover(input,e);
		}
		finally 
    	{
            if ( (backtracking > 0) )
            {
                // Memo entry for rule 29 at this start index.
                Memoize(input, 29, additiveExpression_StartIndex);
            }
        }
        return retval;
    }


    // $ANTLR start "multiplicativeExpression"
    public fluid_scriptParser.multiplicativeExpression_return multiplicativeExpression()
    {   
        fluid_scriptParser.multiplicativeExpression_return retval = new fluid_scriptParser.multiplicativeExpression_return();
        retval.start = input.LT(1);
        int multiplicativeExpression_StartIndex = input.Index();
        CommonTree root_0 = null;

        IToken set60 = null;
        fluid_scriptParser.unaryExpression_return unaryExpression59 = default(fluid_scriptParser.unaryExpression_return);

        fluid_scriptParser.unaryExpression_return unaryExpression61 = default(fluid_scriptParser.unaryExpression_return);


        try 
    	{
    	    // Memo check under rule index 30.
    	    if ( (backtracking > 0) && AlreadyParsedRule(input, 30) ) 
    	    {
    	    	return retval; 
    	    }
            {
            	root_0 = (CommonTree)adaptor.GetNilNode();

            	PushFollow(FOLLOW_unaryExpression_in_multiplicativeExpression1203);
            	unaryExpression59 = unaryExpression();
            	followingStackPointer_--;
            	if (failed) return retval;
            	if ( backtracking == 0 )
            	{
            		adaptor.AddChild(root_0, unaryExpression59.Tree);

            	}
            	// Each STAR to PERCENT operator becomes root over the tree so far, so a op1 b op2
            	// c gives (op2 (op1 a b) c), nested inside any surrounding additive tree.
            	do 
            	{
            	    int alt8 = 2;
            	    int LA8_0 = input.LA(1);

            	    // As with equality, the test relies on the multiplicative operator token types
            	    // being contiguous from STAR to PERCENT.
            	    if ( ((LA8_0 >= STAR && LA8_0 <= PERCENT)) )
            	    {
            	        alt8 = 1;
            	    }

            	    if ( alt8 != 1 ) break;

            	    {
            	    	set60 = (IToken)input.LT(1);
            	    	if ( (input.LA(1) >= STAR && input.LA(1) <= PERCENT) ) 
            	    	{
            	    	    input.Consume();
            	    	    if ( backtracking == 0 ) root_0 = (CommonTree)adaptor.BecomeRoot((CommonTree)adaptor.Create(set60), root_0);
            	    	    errorRecovery = false;failed = false;
            	    	}
            	    	else 
            	    	{
            	    	    if ( backtracking > 0 ) {failed = true; return retval;}
            	    	    MismatchedSetException mse = new MismatchedSetException(null,input);
            	    	    this.RecoverFromMismatchedSet(input, mse, FOLLOW_set_in_multiplicativeExpression1207);    throw mse;
            	    	}

            	    	// The right operand is a unaryExpression, so a sign directly after an
            	    	// operator is parsed as part of that operand.
            	    	PushFollow(FOLLOW_unaryExpression_in_multiplicativeExpression1222);
            	    	unaryExpression61 = unaryExpression();
            	    	followingStackPointer_--;
            	    	if (failed) return retval;
            	    	if ( backtracking == 0 )
            	    	{
            	    		adaptor.AddChild(root_0, unaryExpression61.Tree);

            	    	}

            	    }
            	} while (true);

            }

            retval.stop = input.LT(-1);

            if ( (backtracking == 0) )
            {	retval.tree = (CommonTree)adaptor.RulePostProcessing(root_0);
            	adaptor.SetTokenBoundaries(retval.tree, (IToken) retval.start, (IToken) retval.stop);}
        }

		catch (RecognitionException e) 
		{
			ReportError(e);
			Recover(input,e);
		}
		finally 
    	{
            if ( (backtracking > 0) )
            {
                // Memo entry for rule 30 at this start index.
                Memoize(input, 30, multiplicativeExpression_StartIndex);
            }
        }
        return retval;
    }


    // $ANTLR start "unaryExpression"
    public fluid_scriptParser.unaryExpression_return unaryExpression()
    {   
        fluid_scriptParser.unaryExpression_return retval = new fluid_scriptParser.unaryExpression_return();
        retval.start = input.LT(1);
        int unaryExpression_StartIndex = input.Index();
        CommonTree root_0 = null;

        IToken PLUS62 = null;
        IToken MINUS64 = null;
        fluid_scriptParser.unaryExpression_return unaryExpression63 = default(fluid_scriptParser.unaryExpression_return);

        fluid_scriptParser.unaryExpression_return unaryExpression65 = default(fluid_scriptParser.unaryExpression_return);

        fluid_scriptParser.unaryExpressionNotPlusMinus_return unaryExpressionNotPlusMinus66 = default(fluid_scriptParser.unaryExpressionNotPlusMinus_return);


        CommonTree PLUS62_tree=null;
        // The rewrite streams collect the MINUS token and the operand tree during matching so that
        // the NEGATE rewrite can draw on them afterwards.
        RewriteRuleTokenStream stream_MINUS = new RewriteRuleTokenStream(adaptor,"token MINUS");
        RewriteRuleSubtreeStream stream_unaryExpression = new RewriteRuleSubtreeStream(adaptor,"rule unaryExpression");
        try 
    	{
    	    if ( (backtracking > 0) && AlreadyParsedRule(input, 31) ) 
    	    {
    	    	return retval; 
    	    }
            // alt9 chooses the branch from one lookahead token: PLUS, MINUS, or one of the listed
            // token types that can start unaryExpressionNotPlusMinus.
            int alt9 = 3;
            switch ( input.LA(1) ) 
            {
            case PLUS:
            	{
                alt9 = 1;
                }
                break;
            case MINUS:
            	{
                alt9 = 2;
                }
                break;
            // These token types form the start set accepted for unaryExpressionNotPlusMinus; any
            // token not listed here falls into default and fails.
            case 44:
            case 66:
            case 67:
            case 68:
            case 69:
            case 74:
            case 75:
            case 82:
            case 100:
            case 101:
            case 102:
            case 103:
            case 104:
            case 105:
            case 106:
            case 107:
            case 108:
            case 109:
            case 110:
            	{
                alt9 = 3;
                }
                break;
            	default:
            	    // During speculation the failure is returned through failed so an enclosing
            	    // attempt can try another path; otherwise NoViableAltException carries the
            	    // grammar text of the three alternatives for the error message.
            	    if ( backtracking > 0 ) {failed = true; return retval;}
            	    NoViableAltException nvae_d9s0 =
            	        new NoViableAltException("189:1: unaryExpression : ( '+' unaryExpression | '-' unaryExpression -> ^( NEGATE unaryExpression ) | unaryExpressionNotPlusMinus );", 31, 0, input);

            	    throw nvae_d9s0;
            }

            switch (alt9) 
            {
                case 1 :
                    {
                    	// The PLUS token is added beside its operand rather than made a root, so
                    	// +x yields a flat pair of the PLUS node and x's tree, not a subtree.
                    	root_0 = (CommonTree)adaptor.GetNilNode();

                    	PLUS62 = input.LT(1);
                    	Match(input,PLUS,FOLLOW_PLUS_in_unaryExpression1242); if (failed) return retval;
                    	if ( backtracking == 0 )
                    	{PLUS62_tree = (CommonTree)adaptor.Create(PLUS62);
                    		adaptor.AddChild(root_0, PLUS62_tree);
                    	}
                    	PushFollow(FOLLOW_unaryExpression_in_unaryExpression1244);
                    	// Recursion allows stacked signs such as + - x, with each level consuming
                    	// one sign token.
                    	unaryExpression63 = unaryExpression();
                    	followingStackPointer_--;
                    	if (failed) return retval;
                    	if ( backtracking == 0 )
                    	{
                    		adaptor.AddChild(root_0, unaryExpression63.Tree);

                    	}

                    }
                    break;
                case 2 :
                    {
                    	// The MINUS token is not placed in the output tree; it is only recorded in
                    	// stream_MINUS, and the rewrite below uses an imaginary NEGATE node in its
                    	// place.
                    	MINUS64 = input.LT(1);
                    	Match(input,MINUS,FOLLOW_MINUS_in_unaryExpression1252); if (failed) return retval; 
                    	if ( backtracking == 0 ) stream_MINUS.Add(MINUS64);

                    	PushFollow(FOLLOW_unaryExpression_in_unaryExpression1254);
                    	unaryExpression65 = unaryExpression();
                    	followingStackPointer_--;
                    	if (failed) return retval;
                    	if ( backtracking == 0 ) stream_unaryExpression.Add(unaryExpression65.Tree);


                    	// AST REWRITE: ^( NEGATE unaryExpression )
                    	if ( (backtracking==0) )
                    	{
                    	// The rewrite starts a fresh nil root and builds ^(NEGATE operand): for -
                    	// - x the inner call yields (NEGATE x) and this call wraps it, giving
                    	// (NEGATE (NEGATE x)).
                    	retval.tree = root_0;
                    	RewriteRuleSubtreeStream stream_retval = new RewriteRuleSubtreeStream(adaptor, "token retval", retval!=null ? retval.Tree : null);

                    	root_0 = (CommonTree)adaptor.GetNilNode();
                    	{
                    	    {
                    	    CommonTree root_1 = (CommonTree)adaptor.GetNilNode();
                    	    root_1 = (CommonTree)adaptor.BecomeRoot(adaptor.Create(NEGATE, "NEGATE"), root_1);

                    	    // Next hands back the single operand tree added to the stream above,
                    	    // so exactly one element is consumed per element added.
                    	    adaptor.AddChild(root_1, stream_unaryExpression.Next());

                    	    adaptor.AddChild(root_0, root_1);
                    	    }

                    	}

                    	}
                    }
                    break;
                case 3 :
                    {
                    	// Any other start token delegates entirely to unaryExpressionNotPlusMinus,
                    	// whose tree passes through unchanged after post-processing.
                    	root_0 = (CommonTree)adaptor.GetNilNode();

                    	PushFollow(FOLLOW_unaryExpressionNotPlusMinus_in_unaryExpression1272);
                    	unaryExpressionNotPlusMinus66 = unaryExpressionNotPlusMinus();
                    	followingStackPointer_--;
                    	if (failed) return retval;
                    	if ( backtracking == 0 )
                    	{
                    		adaptor.AddChild(root_0, unaryExpressionNotPlusMinus66.Tree);

                    	}

                    }
                    break;

            }
            retval.stop = input.LT(-1);

            // For the NEGATE branch, root_0 is the rewrite's nil root holding one NEGATE subtree,
            // so post-processing unwraps it to that subtree.
            if ( (backtracking == 0) )
            {	retval.tree = (CommonTree)adaptor.RulePostProcessing(root_0);
            	adaptor.SetTokenBoundaries(retval.tree, (IToken) retval.start, (IToken) retval.stop);}
        }

		catch (RecognitionException e) 
		{
			ReportError(e);
			Recover(input,e);
		}
		finally 
    	{
            if ( (backtracking > 0) )
            {
                // Memo entry for rule 31 at this start index, recorded on success and on failure
                // while backtracking.
                Memoize(input, 31, unaryExpression_StartIndex);
            }
        }
        return retval;
    }


}
