/*
 * Parses unary expressions that do not start with plus or minus, the postfix step that may follow
 * a primary, and the cast form, building CommonTree nodes through the shared tree adaptor.
 * unaryExpressionNotPlusMinus looks ahead up to two tokens to choose among bitwise inverse,
 * logical inverse, cast and primary. When token 82 opens the expression and the next token could
 * begin either a cast or a primary, it test-parses the cast with synpred53 before committing. All
 * three methods share the parser's backtracking depth and failed flag: while backtracking they
 * build no trees, signal errors through failed instead of throwing, and memoize the outcome under
 * rule indexes 32, 33 and 34.
 */
#pragma warning disable 168
#pragma warning disable 219

using Antlr.Runtime;
using IList 		= System.Collections.IList;
using ArrayList 	= System.Collections.ArrayList;

using IDictionary	= System.Collections.IDictionary;
using Hashtable 	= System.Collections.Hashtable;


using Antlr.Runtime.Tree;

public partial class fluid_scriptParser : Parser
{
    // $ANTLR start unaryExpressionNotPlusMinus
    // fluid_script.g:194:1: unaryExpressionNotPlusMinus : ( '~' unaryExpression -> ^( BITINVERSE unaryExpression ) | '!' unaryExpression -> ^( LOGICALINVERSE unaryExpression ) | castExpression | primary ( selector )* ( postOperation )? );
    public  fluid_scriptParser.unaryExpressionNotPlusMinus_return unaryExpressionNotPlusMinus()
    {   
        // The return object carries the start token, stop token and tree; on early returns it goes
        // back with only start set and no tree.
        fluid_scriptParser.unaryExpressionNotPlusMinus_return retval = new fluid_scriptParser.unaryExpressionNotPlusMinus_return();
        retval.start = input.LT(1);
        // The token index at entry is the key under which Memoize records this attempt, so a later
        // backtracking pass at the same index can skip straight out.
        int unaryExpressionNotPlusMinus_StartIndex = input.Index();
        CommonTree root_0 = null;

        IToken char_literal423 = null;
        IToken char_literal425 = null;
        fluid_scriptParser.unaryExpression_return unaryExpression424 = default(fluid_scriptParser.unaryExpression_return);

        fluid_scriptParser.unaryExpression_return unaryExpression426 = default(fluid_scriptParser.unaryExpression_return);

        fluid_scriptParser.castExpression_return castExpression427 = default(fluid_scriptParser.castExpression_return);

        fluid_scriptParser.primary_return primary428 = default(fluid_scriptParser.primary_return);

        fluid_scriptParser.selector_return selector429 = default(fluid_scriptParser.selector_return);

        fluid_scriptParser.postOperation_return postOperation430 = default(fluid_scriptParser.postOperation_return);


        // These streams hold matched tokens and subtrees until the rewrite step consumes them with
        // Next; they are filled only when not backtracking.
        RewriteRuleTokenStream stream_EXCLAMATION = new RewriteRuleTokenStream(adaptor,"token EXCLAMATION");
        RewriteRuleTokenStream stream_TILDE = new RewriteRuleTokenStream(adaptor,"token TILDE");
        RewriteRuleSubtreeStream stream_unaryExpression = new RewriteRuleSubtreeStream(adaptor,"rule unaryExpression");
        try 
    	{
    	    // Rule index 32 identifies this method in the memo table; a hit means this input
    	    // position was already tried during speculation, and the recorded failed state is
    	    // reused.
    	    if ( (backtracking > 0) && AlreadyParsedRule(input, 32) ) 
    	    {
    	    	return retval; 
    	    }
            // fluid_script.g:195:5: ( '~' unaryExpression -> ^( BITINVERSE unaryExpression ) | '!' unaryExpression -> ^( LOGICALINVERSE unaryExpression ) | castExpression | primary ( selector )* ( postOperation )? )
            int alt41 = 4;
            // The first lookahead token alone settles every case except token 82, which needs a
            // second token and sometimes a predicate.
            switch ( input.LA(1) ) 
            {
            case TILDE:
            	{
                alt41 = 1;
                }
                break;
            case EXCLAMATION:
            	{
                alt41 = 2;
                }
                break;
            // Token 82 can begin both castExpression, which matches 82 first, and some primary, so
            // the second token is inspected.
            case 82:
            	{
                // For token 44 or tokens 100 through 107, both a cast and a primary remain
                // possible, so the choice falls to the predicate below.
                switch ( input.LA(2) ) 
                {
                case 44:
                case 100:
                case 101:
                case 102:
                case 103:
                case 104:
                case 105:
                case 106:
                case 107:
                	{
                    int LA41_13 = input.LA(3);

                    // synpred53 runs a speculative parse of the cast alternative; if it succeeds
                    // the cast is taken (alternative 3), otherwise the input is parsed as a
                    // primary (alternative 4).
                    if ( (synpred53()) )
                    {
                        alt41 = 3;
                    }
                    else 
                    {
                        alt41 = 4;
                    }
                    }
                    break;
                // These second tokens cannot continue a cast here, so only the primary alternative
                // fits; for example, token 82 followed by TILDE goes to alternative 4 without
                // calling the predicate.
                case 46:
                case 58:
                case 66:
                case 67:
                case 68:
                case 69:
                case EXCLAMATION:
                case TILDE:
                case 82:
                case 85:
                case 108:
                case 109:
                case 110:
                	{
                    alt41 = 4;
                    }
                    break;
                // Any other second token fits no alternative: during speculation this only sets
                // failed so the caller can try something else; otherwise it throws, and the catch
                // block below reports it.
                default:
                    if ( backtracking > 0 ) 
                    {
                    	failed = true;
                    	return retval; 
                    }
                    NoViableAltException nvae_d41s3 =
                        new NoViableAltException("195:1: unaryExpressionNotPlusMinus : ( '~' unaryExpression -> ^( BITINVERSE unaryExpression ) | '!' unaryExpression -> ^( LOGICALINVERSE unaryExpression ) | castExpression | primary ( selector )* ( postOperation )? );", 34, 3, input);
                    throw nvae_d41s3;
                }
                }
                break;
            // These first tokens lead only to the primary alternative; token 82 is absent here
            // because it is handled above.
            case 44:
            case 66:
            case 67:
            case 68:
            case 69:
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
                alt41 = 4;
                }
                break;
            	// A first token outside every listed case fails the same way: quietly while
            	// backtracking, with a thrown NoViableAltException otherwise.
            	default:
            	    if ( backtracking > 0 ) {failed = true; return retval;}
                    NoViableAltException nvae_d41 =
                        new NoViableAltException("195:1: unaryExpressionNotPlusMinus : ( '~' unaryExpression -> ^( BITINVERSE unaryExpression ) | '!' unaryExpression -> ^( LOGICALINVERSE unaryExpression ) | castExpression | primary ( selector )* ( postOperation )? );", 34, 0, input);

                    throw nvae_d41;
            }

            switch (alt41) 
            {
                case 1 :
                    // fluid_script.g:195:7: '~' unaryExpression
                    {
                    	// The token is captured before Match consumes it, so the stream can later
                    	// hand the real token to the rewrite.
                    	char_literal423=(IToken)input.LT(1);
                    	Match(input,TILDE,FOLLOW_TILDE_in_unaryExpressionNotPlusMinus1291); if (failed) return retval; 
                    	if ( backtracking == 0 ) stream_TILDE.Add(char_literal423);

                    	// PushFollow records the follow set used for error recovery inside the
                    	// nested rule; the decrement right after the call pops it again, and the
                    	// two must stay paired.
                    	PushFollow(FOLLOW_unaryExpression_in_unaryExpressionNotPlusMinus1293);
                    	unaryExpression424 = unaryExpression();
                    	followingStackPointer_--;
                    	if (failed) return retval;
                    	if ( backtracking == 0 ) stream_unaryExpression.Add(unaryExpression424.Tree);

                    	// AST REWRITE
                    	// elements:          unaryExpression
                    	// rule labels:       retval
                    	if ( backtracking == 0 ) {
                    	// The rewrite runs only outside speculation, because the streams are empty
                    	// while backtracking and Next would have nothing to give.
                    	retval.tree = root_0;
                    	RewriteRuleSubtreeStream stream_retval = new RewriteRuleSubtreeStream(adaptor, "token retval", retval!=null ? retval.Tree : null);

                    	// A fresh nil root replaces whatever tree the rule had so far, so only the
                    	// rewritten shape is returned.
                    	root_0 = (CommonTree)adaptor.GetNilNode();
                    	// 196:5: -> ^( BITINVERSE unaryExpression )
                    	{
                    	    // fluid_script.g:196:8: ^( BITINVERSE unaryExpression )
                    	    {
                    	    CommonTree root_1 = (CommonTree)adaptor.GetNilNode();
                    	    // BecomeRoot makes the BITINVERSE node the parent, so input such as ~x
                    	    // yields the tree ^(BITINVERSE x), with no node for the tilde itself.
                    	    root_1 = (CommonTree)adaptor.BecomeRoot((CommonTree)adaptor.Create(BITINVERSE, "BITINVERSE"), root_1);

                    	    adaptor.AddChild(root_1, stream_unaryExpression.Next());

                    	    // The finished subtree hangs under the nil root; RulePostProcessing
                    	    // later lifts a lone child out of that nil node.
                    	    adaptor.AddChild(root_0, root_1);
                    	    }

                    	}

                    	}
                    }
                    break;
                // Same steps as the tilde case, except the operand is wrapped in LOGICALINVERSE,
                // so !x becomes ^(LOGICALINVERSE x).
                case 2 :
                    // fluid_script.g:197:6: '!' unaryExpression
                    {
                    	char_literal425=(IToken)input.LT(1);
                    	Match(input,EXCLAMATION,FOLLOW_EXCLAMATION_in_unaryExpressionNotPlusMinus1310); if (failed) return retval; 
                    	if ( backtracking == 0 ) stream_EXCLAMATION.Add(char_literal425);

                    	PushFollow(FOLLOW_unaryExpression_in_unaryExpressionNotPlusMinus1312);
                    	unaryExpression426 = unaryExpression();
                    	followingStackPointer_--;
                    	if (failed) return retval;
                    	if ( backtracking == 0 ) stream_unaryExpression.Add(unaryExpression426.Tree);

                    	// AST REWRITE
                    	// elements:          unaryExpression
                    	// rule labels:       retval
                    	if ( backtracking == 0 ) {
                    	retval.tree = root_0;
                    	RewriteRuleSubtreeStream stream_retval = new RewriteRuleSubtreeStream(adaptor, "token retval", retval!=null ? retval.Tree : null);

                    	root_0 = (CommonTree)adaptor.GetNilNode();
                    	// 198:5: -> ^( LOGICALINVERSE unaryExpression )
                    	{
                    	    // fluid_script.g:198:8: ^( LOGICALINVERSE unaryExpression )
                    	    {
                    	    CommonTree root_1 = (CommonTree)adaptor.GetNilNode();
                    	    root_1 = (CommonTree)adaptor.BecomeRoot((CommonTree)adaptor.Create(LOGICALINVERSE, "LOGICALINVERSE"), root_1);

                    	    adaptor.AddChild(root_1, stream_unaryExpression.Next());

                    	    adaptor.AddChild(root_0, root_1);
                    	    }

                    	}

                    	}
                    }
                    break;
                case 3 :
                    // fluid_script.g:200:7: castExpression
                    {
                    	// The cast alternative needs no rewrite: the subtree returned by
                    	// castExpression becomes this rule's only child.
                    	root_0 = (CommonTree)adaptor.GetNilNode();

                    	PushFollow(FOLLOW_castExpression_in_unaryExpressionNotPlusMinus1330);
                    	castExpression427 = castExpression();
                    	followingStackPointer_--;
                    	if (failed) return retval;
                    	if ( backtracking == 0 ) adaptor.AddChild(root_0, castExpression427.Tree);

                    }
                    break;
                case 4 :
                    // fluid_script.g:201:7: primary ( selector )* ( postOperation )?
                    {
                    	// The primary, each selector and an optional postfix step are added as
                    	// siblings under one nil root, so a result with more than one piece stays
                    	// a flat list rather than a nested tree.
                    	root_0 = (CommonTree)adaptor.GetNilNode();

                    	PushFollow(FOLLOW_primary_in_unaryExpressionNotPlusMinus1340);
                    	primary428 = primary();
                    	followingStackPointer_--;
                    	if (failed) return retval;
                    	if ( backtracking == 0 ) adaptor.AddChild(root_0, primary428.Tree);
                    	// fluid_script.g:201:15: ( selector )*
                    	while (true) 
                    	{
                    	    // Selectors repeat while the next token is DOT or token 85; any other
                    	    // token ends the loop, including end of input.
                    	    int alt39 = 2;
                    	    int LA39_0 = input.LA(1);

                    	    if ( (LA39_0 == DOT || LA39_0 == 85) )
                    	    {
                    	        alt39 = 1;
                    	    }

                    	    if (alt39 != 1)
                    	    {
                    	        break;
                    	    }

                    	    // fluid_script.g:201:16: selector
                    	    {
                    	    	PushFollow(FOLLOW_selector_in_unaryExpressionNotPlusMinus1342);
                    	    	selector429 = selector();
                    	    	followingStackPointer_--;
                    	    	if (failed) return retval;
                    	    	// Each selector subtree is appended in source order after the
                    	    	// primary, so a.b.c gives primary, selector, selector.
                    	    	if ( backtracking == 0 ) adaptor.AddChild(root_0, selector429.Tree);

                    	    }
                    	}

                    	// fluid_script.g:201:27: ( postOperation )?
                    	int alt40 = 2;
                    	// A single token of lookahead decides the optional postfix step.
                    	int LA40_0 = input.LA(1);

                    	// Any token type from PLUS2 through MINUS2 inclusive calls postOperation,
                    	// which then requires exactly PLUS2 or MINUS2.
                    	if ( ((LA40_0 >= PLUS2 && LA40_0 <= MINUS2)) )
                    	{
                    	    alt40 = 1;
                    	}
                    	switch (alt40) 
                    	{
                    	    case 1 :
                    	        // fluid_script.g:201:28: postOperation
                    	        {
                    	        	PushFollow(FOLLOW_postOperation_in_unaryExpressionNotPlusMinus1345);
                    	        	postOperation430 = postOperation();
                    	        	followingStackPointer_--;
                    	        	if (failed) return retval;
                    	        	if ( backtracking == 0 ) adaptor.AddChild(root_0, postOperation430.Tree);

                    	        }
                    	        break;

                    	}


                    }
                    break;

            }
            // LT(-1) is the last token consumed, which marks the end of this rule's span.
            retval.stop = input.LT(-1);

            // Outside speculation, RulePostProcessing collapses a nil root with one child into
            // that child, and the token boundaries are stamped onto the resulting tree.
            if ( (backtracking == 0) )
            {			retval.tree = (CommonTree)adaptor.RulePostProcessing(root_0);
            	adaptor.SetTokenBoundaries(retval.Tree, retval.start, retval.stop);}
        }
        catch (RecognitionException e) 
    	{
            // After reporting, Recover skips input to resynchronize; the tree-finishing steps were
            // skipped, so the returned tree may be empty or incomplete.
            ReportError(e);
            Recover(input,e);
        }
        finally 
    	{
            // Memoizing in finally records both success and failure for this start index, but only
            // during speculation.
            if ( backtracking > 0 ) 
            {
            	Memoize(input, 32, unaryExpressionNotPlusMinus_StartIndex); 
            }
        }
        return retval;
    }
    // $ANTLR end unaryExpressionNotPlusMinus

    // $ANTLR start postOperation
    // fluid_script.g:202:1: postOperation : ( PLUS2 -> ^( CALL PLUS2 ) | MINUS2 -> ^( CALL MINUS2 ) );
    public  fluid_scriptParser.postOperation_return postOperation()
    {   
        // Parses one postfix increment or decrement and wraps it in a CALL node, so x++
        // contributes ^(CALL PLUS2) after the primary.
        fluid_scriptParser.postOperation_return retval = new fluid_scriptParser.postOperation_return();
        retval.start = input.LT(1);
        int postOperation_StartIndex = input.Index();
        CommonTree root_0 = null;

        IToken PLUS2431 = null;
        IToken MINUS2432 = null;

        RewriteRuleTokenStream stream_MINUS2 = new RewriteRuleTokenStream(adaptor,"token MINUS2");
        RewriteRuleTokenStream stream_PLUS2 = new RewriteRuleTokenStream(adaptor,"token PLUS2");
        try 
    	{
    	    // Rule index 33 keys the memo table for this method.
    	    if ( (backtracking > 0) && AlreadyParsedRule(input, 33) ) 
    	    {
    	    	return retval; 
    	    }
            // fluid_script.g:203:2: ( PLUS2 -> ^( CALL PLUS2 ) | MINUS2 -> ^( CALL MINUS2 ) )
            int alt42 = 2;
            int LA42_0 = input.LA(1);

            // Unlike the caller's range test, this check accepts only the two exact token types.
            if ( (LA42_0 == PLUS2) )
            {
                alt42 = 1;
            }
            else if ( (LA42_0 == MINUS2) )
            {
                alt42 = 2;
            }
            else 
            {
                // Any other token fails quietly while backtracking, or otherwise throws for the
                // catch block below to report.
                if ( backtracking > 0 ) {failed = true; return retval;}
                NoViableAltException nvae_d42s0 =
                    new NoViableAltException("202:1: postOperation : ( PLUS2 -> ^( CALL PLUS2 ) | MINUS2 -> ^( CALL MINUS2 ) );", 35, 0, input);

                throw nvae_d42s0;
            }
            switch (alt42) 
            {
                case 1 :
                    // fluid_script.g:203:4: PLUS2
                    {
                    	PLUS2431=(IToken)input.LT(1);
                    	Match(input,PLUS2,FOLLOW_PLUS2_in_postOperation1364); if (failed) return retval; 
                    	if ( backtracking == 0 ) stream_PLUS2.Add(PLUS2431);

                    	// AST REWRITE
                    	// elements:          PLUS2
                    	// rule labels:       retval
                    	if ( backtracking == 0 ) {
                    	retval.tree = root_0;
                    	RewriteRuleSubtreeStream stream_retval = new RewriteRuleSubtreeStream(adaptor, "token retval", retval!=null ? retval.Tree : null);

                    	// The operator token itself becomes the only child of the new CALL node;
                    	// no operand is attached here because the primary sits beside it in the
                    	// caller's list.
                    	root_0 = (CommonTree)adaptor.GetNilNode();
                    	// 204:7: -> ^( CALL PLUS2 )
                    	{
                    	    // fluid_script.g:204:10: ^( CALL PLUS2 )
                    	    {
                    	    CommonTree root_1 = (CommonTree)adaptor.GetNilNode();
                    	    root_1 = (CommonTree)adaptor.BecomeRoot((CommonTree)adaptor.Create(CALL, "CALL"), root_1);

                    	    adaptor.AddChild(root_1, stream_PLUS2.Next());

                    	    adaptor.AddChild(root_0, root_1);
                    	    }

                    	}

                    	}
                    }
                    break;
                case 2 :
                    // fluid_script.g:205:4: MINUS2
                    {
                    	MINUS2432=(IToken)input.LT(1);
                    	Match(input,MINUS2,FOLLOW_MINUS2_in_postOperation1377); if (failed) return retval; 
                    	if ( backtracking == 0 ) stream_MINUS2.Add(MINUS2432);

                    	// AST REWRITE
                    	// elements:          MINUS2
                    	// rule labels:       retval
                    	if ( backtracking == 0 ) {
                    	retval.tree = root_0;
                    	RewriteRuleSubtreeStream stream_retval = new RewriteRuleSubtreeStream(adaptor, "token retval", retval!=null ? retval.Tree : null);

                    	root_0 = (CommonTree)adaptor.GetNilNode();
                    	// 206:7: -> ^( CALL MINUS2 )
                    	{
                    	    // fluid_script.g:206:10: ^( CALL MINUS2 )
                    	    {
                    	    CommonTree root_1 = (CommonTree)adaptor.GetNilNode();
                    	    root_1 = (CommonTree)adaptor.BecomeRoot((CommonTree)adaptor.Create(CALL, "CALL"), root_1);

                    	    adaptor.AddChild(root_1, stream_MINUS2.Next());

                    	    adaptor.AddChild(root_0, root_1);
                    	    }

                    	}

                    	}
                    }
                    break;

            }
            // Closing steps are the same as in the method above: set the stop token, post-process
            // the tree outside speculation, and memoize in finally.
            retval.stop = input.LT(-1);

            if ( (backtracking == 0) )
            {			retval.tree = (CommonTree)adaptor.RulePostProcessing(root_0);
            	adaptor.SetTokenBoundaries(retval.Tree, retval.start, retval.stop);}
        }
        catch (RecognitionException e) 
    	{
            ReportError(e);
            Recover(input,e);
        }
        finally 
    	{
            if ( backtracking > 0 ) 
            {
            	Memoize(input, 33, postOperation_StartIndex); 
            }
        }
        return retval;
    }
    // $ANTLR end postOperation

    // $ANTLR start castExpression
    // fluid_script.g:208:1: castExpression : '(' type ')' unaryExpression -> ^( CAST ^( EXPRESSION unaryExpression ) ) ;
    public  fluid_scriptParser.castExpression_return castExpression()
    {   
        // Parses token 82, a type, token 83 and then a unary operand, and returns ^(CAST type
        // ^(EXPRESSION operand)).
        fluid_scriptParser.castExpression_return retval = new fluid_scriptParser.castExpression_return();
        retval.start = input.LT(1);
        int castExpression_StartIndex = input.Index();
        CommonTree root_0 = null;

        IToken char_literal433 = null;
        IToken char_literal435 = null;
        fluid_scriptParser.type_return type434 = default(fluid_scriptParser.type_return);

        fluid_scriptParser.unaryExpression_return unaryExpression436 = default(fluid_scriptParser.unaryExpression_return);


        // Tokens 82 and 83 are collected but never placed in the output tree; only the type and
        // operand subtrees appear in it.
        RewriteRuleTokenStream stream_82 = new RewriteRuleTokenStream(adaptor,"token 82");
        RewriteRuleTokenStream stream_83 = new RewriteRuleTokenStream(adaptor,"token 83");
        RewriteRuleSubtreeStream stream_unaryExpression = new RewriteRuleSubtreeStream(adaptor,"rule unaryExpression");
        RewriteRuleSubtreeStream stream_type = new RewriteRuleSubtreeStream(adaptor,"rule type");
        try 
    	{
    	    // Rule index 34 keys the memo table, which matters here because synpred53 speculates
    	    // on this rule before the real parse runs it again.
    	    if ( (backtracking > 0) && AlreadyParsedRule(input, 34) ) 
    	    {
    	    	return retval; 
    	    }
            // fluid_script.g:209:2: ( '(' type ')' unaryExpression -> ^( CAST ^( EXPRESSION unaryExpression ) ) )
            // fluid_script.g:209:4: '(' type ')' unaryExpression
            {
            	char_literal433=(IToken)input.LT(1);
            	// Every step returns as soon as failed is set, so during speculation a mismatch
            	// stops the attempt without throwing.
            	Match(input,82,FOLLOW_82_in_castExpression1400); if (failed) return retval; 
            	if ( backtracking == 0 ) stream_82.Add(char_literal433);

            	PushFollow(FOLLOW_type_in_castExpression1402);
            	type434 = type();
            	followingStackPointer_--;
            	if (failed) return retval;
            	if ( backtracking == 0 ) stream_type.Add(type434.Tree);
            	char_literal435=(IToken)input.LT(1);
            	Match(input,83,FOLLOW_83_in_castExpression1404); if (failed) return retval; 
            	if ( backtracking == 0 ) stream_83.Add(char_literal435);

            	PushFollow(FOLLOW_unaryExpression_in_castExpression1406);
            	// The operand is a full unaryExpression, so casts nest: a cast applied to another
            	// cast gives a CAST whose EXPRESSION child holds a second CAST.
            	unaryExpression436 = unaryExpression();
            	followingStackPointer_--;
            	if (failed) return retval;
            	if ( backtracking == 0 ) stream_unaryExpression.Add(unaryExpression436.Tree);

            	// AST REWRITE
            	// elements:          unaryExpression, type
            	// rule labels:       retval
            	if ( backtracking == 0 ) {
            	retval.tree = root_0;
            	RewriteRuleSubtreeStream stream_retval = new RewriteRuleSubtreeStream(adaptor, "token retval", retval!=null ? retval.Tree : null);

            	root_0 = (CommonTree)adaptor.GetNilNode();
            	// 210:2: -> ^( CAST ^( EXPRESSION unaryExpression ) )
            	{
            	    // fluid_script.g:210:5: ^( CAST ^( EXPRESSION unaryExpression ) )
            	    {
            	    CommonTree root_1 = (CommonTree)adaptor.GetNilNode();
            	    // The CAST node becomes the root, and its children are added in order, type
            	    // first and then the EXPRESSION wrapper.
            	    root_1 = (CommonTree)adaptor.BecomeRoot((CommonTree)adaptor.Create(CAST, "CAST"), root_1);

            	    // Next takes the single type subtree stored above; the order here fixes the
            	    // child positions that later tree walkers rely on.
            	    adaptor.AddChild(root_1, stream_type.Next());
            	    // fluid_script.g:210:12: ^( EXPRESSION unaryExpression )
            	    {
            	    CommonTree root_2 = (CommonTree)adaptor.GetNilNode();
            	    // The operand is wrapped in its own EXPRESSION node, not added directly, so
            	    // CAST always has exactly two children: the type and EXPRESSION.
            	    root_2 = (CommonTree)adaptor.BecomeRoot((CommonTree)adaptor.Create(EXPRESSION, "EXPRESSION"), root_2);

            	    adaptor.AddChild(root_2, stream_unaryExpression.Next());

            	    adaptor.AddChild(root_1, root_2);
            	    }

            	    adaptor.AddChild(root_0, root_1);
            	    }

            	}

            	}
            }

            // The stop token is taken after the operand, so the tree's token boundaries cover the
            // whole cast through the end of its operand.
            retval.stop = input.LT(-1);

            if ( (backtracking == 0) )
            {			retval.tree = (CommonTree)adaptor.RulePostProcessing(root_0);
            	adaptor.SetTokenBoundaries(retval.Tree, retval.start, retval.stop);}
        }
        catch (RecognitionException e) 
    	{
            ReportError(e);
            Recover(input,e);
        }
        finally 
    	{
            if ( backtracking > 0 ) 
            {
            	// Recording the outcome under index 34 at the entry index lets the real parse
            	// after a successful synpred53 skip the earlier speculative result.
            	Memoize(input, 34, castExpression_StartIndex); 
            }
        }
        return retval;
    }
    // $ANTLR end castExpression
}
