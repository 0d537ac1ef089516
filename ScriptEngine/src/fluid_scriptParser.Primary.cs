/*
 * Parses three rules of an ANTLR parser (primary, identifierSuffix and arrayCall) and builds their
 * syntax trees. primary reads the next token to choose between a parenthesised expression, a
 * literal, or a dotted name with an optional suffix. For that suffix it calls identifierSuffix,
 * which calls arrayCall once for each '[' expression ']' it finds. All three methods share the
 * parser's input stream, tree adaptor, backtracking depth, failed flag and follow stack, and each
 * PushFollow before a sub-rule call is undone by the decrement of followingStackPointer_ right
 * after it. While backtracking is above zero, a failure sets failed and returns instead of
 * throwing, no tree is built, and each result is memoized per start index under rule numbers 35,
 * 36 and 37.
 */
using System;

using Antlr.Runtime;
using Hashtable = System.Collections.Hashtable;
using IList		= System.Collections.IList;
using ArrayList 	= System.Collections.ArrayList;

using Antlr.Runtime.Tree;

public partial class fluid_scriptParser : Parser
{

    // $ANTLR start primary
    // F:\\scriptengine\\fluid_script_entity.g:210:1: primary : ( parExpression -> ^( CALLEXPRESSION parExpression ) | literal -> ^( LITERAL literal ) | ( Identifier | type ) ( '.' Identifier )* ( identifierSuffix )? -> ^( CALL ( type )? ( Identifier )* ( identifierSuffix )? ) );
    public fluid_scriptParser.primary_return primary() // throws RecognitionException [1]
    {   
        // Chooses one of three alternatives from the first token and wraps what it parsed in a
        // CALLEXPRESSION, LITERAL or CALL node. The result object carries the start and stop
        // tokens and the tree, and start is captured before anything is consumed.
        fluid_scriptParser.primary_return retval = new fluid_scriptParser.primary_return();
        retval.start = input.LT(1);

        // The start index is saved so the finally block can memoize this rule's outcome against
        // the position where it began, not where it ended.
        int primary_StartIndex = input.Index();
        CommonTree root_0 = null;

        IToken char_literal2863 = null;
        IToken Identifier2864 = null;
        IToken Identifier2868 = null;
        fluid_scriptParser.parExpression_return parExpression2861 = default(fluid_scriptParser.parExpression_return);

        fluid_scriptParser.literal_return literal2862 = default(fluid_scriptParser.literal_return);

        fluid_scriptParser.type_return type2865 = default(fluid_scriptParser.type_return);

        fluid_scriptParser.identifierSuffix_return identifierSuffix2869 = default(fluid_scriptParser.identifierSuffix_return);


        // There is one rewrite stream per token or sub-rule the rewrites may use. Matched elements
        // are queued here while parsing and read back in order when the tree is rebuilt. DOT
        // tokens are queued as well, but the CALL rewrite never reads that stream, so dots do not
        // appear in the tree.
        RewriteRuleTokenStream stream_DOT = new RewriteRuleTokenStream(adaptor,"token DOT");
        RewriteRuleTokenStream stream_Identifier = new RewriteRuleTokenStream(adaptor,"token Identifier");
        RewriteRuleSubtreeStream stream_parExpression = new RewriteRuleSubtreeStream(adaptor,"rule parExpression");
        RewriteRuleSubtreeStream stream_identifierSuffix = new RewriteRuleSubtreeStream(adaptor,"rule identifierSuffix");
        RewriteRuleSubtreeStream stream_type = new RewriteRuleSubtreeStream(adaptor,"rule type");
        RewriteRuleSubtreeStream stream_literal = new RewriteRuleSubtreeStream(adaptor,"rule literal");
        try 
    	{
    	// While backtracking, a memoized result for this start index lets the rule return at once
    	// instead of parsing the same tokens again.
    	if ( backtracking > 0 && AlreadyParsedRule(input, 35) ) 
    	{
    		return retval; 
    	}
        // F:\\scriptengine\\fluid_script_entity.g:211:3: ( parExpression -> ^( CALLEXPRESSION parExpression ) | literal -> ^( LITERAL literal ) | ( Identifier | type ) ( '.' Identifier )* ( identifierSuffix )? -> ^( CALL ( type )? ( Identifier )* ( identifierSuffix )? ) )
        int alt44 = 3;
        // One token of lookahead settles this decision. Type 82 selects parExpression, types 66 to
        // 69 and 108 to 110 select literal, and Identifier or types 100 to 107 select the name
        // alternative.
        int LA44_0 = input.LA(1);

        if ( (LA44_0 == 82) )
        {
            alt44 = 1;
        }
        else if ( ((LA44_0 >= 66 && LA44_0 <= 69) || (LA44_0 >= 108 && LA44_0 <= 110)) )
        {
            alt44 = 2;
        }
        else if ( (LA44_0 == Identifier || (LA44_0 >= 100 && LA44_0 <= 107)) )
        {
            alt44 = 3;
        }
        else 
        {
            // While backtracking, a token that fits no alternative only marks failure so the
            // speculative attempt can be dropped. Outside backtracking it raises
            // NoViableAltException, which the catch below handles.
            if ( backtracking > 0 ) {failed = true; return retval;}
            NoViableAltException nvae_d44s0 =
                new NoViableAltException("211:1: primary : ( parExpression -> ^( CALLEXPRESSION parExpression ) | literal -> ^( LITERAL literal ) | ( Identifier | type ) ( '.' Identifier )* ( identifierSuffix )? -> ^( CALL ( type )? ( Identifier )* ( identifierSuffix )? ) );", 39, 0, input);

            throw nvae_d44s0;
        }
        switch (alt44) 
        {
            case 1 :
                // F:\\scriptengine\\fluid_script_entity.g:212:3: parExpression
                {
                // The follow set is pushed for error recovery inside parExpression and popped by
                // the decrement after the call, so the stack stays balanced whether or not the
                // call failed.
                PushFollow(FOLLOW_parExpression_in_primary1437);
                parExpression2861 = parExpression();
                followingStackPointer_--;
                if (failed) 
                	return retval;
                // The subtree is queued only when trees are being built. During backtracking the
                // stream stays empty and the rewrite block below is skipped as well.
                if ( backtracking == 0 ) stream_parExpression.Add(parExpression2861.Tree);

                // AST REWRITE
                // elements:          parExpression
                // token labels:      
                // rule labels:       retval
                // token list labels: 
                // rule list labels:  
                // wildcard labels: 
                if ( backtracking == 0 ) 
                {retval.tree = root_0;
                RewriteRuleSubtreeStream stream_retval = new RewriteRuleSubtreeStream(adaptor, "token retval", retval!=null ? retval.Tree : null);

                // The rewrite starts from a fresh nil root and attaches a CALLEXPRESSION node
                // whose only child is the queued parExpression subtree.
                root_0 = (CommonTree)adaptor.GetNilNode();
                // 212:17: -> ^( CALLEXPRESSION parExpression )
                {
                    // F:\\scriptengine\\fluid_script_entity.g:212:20: ^( CALLEXPRESSION parExpression )
                    {
                    CommonTree root_1 = (CommonTree)adaptor.GetNilNode();
                    // BecomeRoot makes the new imaginary node the root of the empty nil list,
                    // which gives a one-node tree ready to take children.
                    root_1 = (CommonTree)adaptor.BecomeRoot((CommonTree)adaptor.Create(CALLEXPRESSION, "CALLEXPRESSION"), root_1);

                    adaptor.AddChild(root_1, stream_parExpression.Next());

                    // This leaves nil root_0 with a single child, so RulePostProcessing later
                    // unwraps it and the rule returns the CALLEXPRESSION node itself.
                    adaptor.AddChild(root_0, root_1);
                    }

                }

                }

                }
                break;
            case 2 :
                // F:\\scriptengine\\fluid_script_entity.g:213:3: literal
                {
                PushFollow(FOLLOW_literal_in_primary1455);
                literal2862 = literal();
                followingStackPointer_--;
                if (failed) 
                	return retval;
                if ( backtracking == 0 ) stream_literal.Add(literal2862.Tree);

                // AST REWRITE
                // elements:          literal
                // token labels:      
                // rule labels:       retval
                // token list labels: 
                // rule list labels:  
                // wildcard labels: 
                if ( backtracking == 0 ) 
                {retval.tree = root_0;
                RewriteRuleSubtreeStream stream_retval = new RewriteRuleSubtreeStream(adaptor, "token retval", retval!=null ? retval.Tree : null);

                root_0 = (CommonTree)adaptor.GetNilNode();
                // 213:11: -> ^( LITERAL literal )
                {
                    // F:\\scriptengine\\fluid_script_entity.g:213:14: ^( LITERAL literal )
                    {
                    CommonTree root_1 = (CommonTree)adaptor.GetNilNode();
                    // Same pattern as the first branch: the literal subtree becomes the sole child
                    // of a LITERAL node, so a literal token x yields ^(LITERAL x).
                    root_1 = (CommonTree)adaptor.BecomeRoot((CommonTree)adaptor.Create(LITERAL, "LITERAL"), root_1);

                    adaptor.AddChild(root_1, stream_literal.Next());

                    adaptor.AddChild(root_0, root_1);
                    }

                }

                }

                }
                break;
            // The name alternative collects a leading Identifier or type, then any dotted
            // Identifiers, then an optional suffix, and only after that builds a single CALL node
            // from everything queued.
            case 3 :
                // F:\\scriptengine\\fluid_script_entity.g:214:5: ( Identifier | type ) ( '.' Identifier )* ( identifierSuffix )?
                {
                // F:\\scriptengine\\fluid_script_entity.g:214:5: ( Identifier | type )
                int alt41 = 2;
                int LA41_0 = input.LA(1);

                // An Identifier can start either a bare name or a type, so one token cannot
                // decide. synpred59() decides, and when it returns false the Identifier is parsed
                // through type() instead.
                if ( (LA41_0 == Identifier) )
                {
                    int LA41_1 = input.LA(2);

                    if ( (synpred59()) )
                    {
                        alt41 = 1;
                    }
                    else
                    {
                        alt41 = 2;
                    }
                }
                else if ( ((LA41_0 >= 100 && LA41_0 <= 107)) )
                {
                    // Token types 100 to 107 can only begin a type at this point.
                    alt41 = 2;
                }
                else 
                {
                    if ( backtracking > 0 ) {failed = true; return retval;}
                    NoViableAltException nvae_d41s0 =
                        new NoViableAltException("214:9: ( Identifier | type )", 36, 0, input);

                    throw nvae_d41s0;
                }
                switch (alt41) 
                {
                    case 1 :
                        // F:\\scriptengine\\fluid_script_entity.g:214:7: Identifier
                        {
                        Identifier2864=(IToken)input.LT(1);
                        // Match consumes the expected token. On a mismatch during backtracking it
                        // sets failed, and the check returns before anything is queued.
                        Match(input,Identifier,FOLLOW_Identifier_in_primary1474); if (failed) return retval;
                        if ( backtracking == 0 ) stream_Identifier.Add(Identifier2864);


                        }
                        break;
                    case 2 :
                        // F:\\scriptengine\\fluid_script_entity.g:214:18: type
                        {
                        PushFollow(FOLLOW_type_in_primary1476);
                        type2865 = type();
                        followingStackPointer_--;
                        if (failed) 
                        	return retval;
                        // The type subtree is queued, and the CALL rewrite places it ahead of any
                        // Identifiers.
                        if ( backtracking == 0 ) stream_type.Add(type2865.Tree);

                        }
                        break;

                }

                // F:\\scriptengine\\fluid_script_entity.g:214:24: ( '.' Identifier )*
                while (true)
                {
                    // Each pass may take one '.' Identifier pair. A pair is taken only when DOT is
                    // followed by Identifier and synpred60() returns true, so a DOT without an
                    // Identifier after it is left unconsumed for the caller.
                    int alt42 = 2;
                    int LA42_0 = input.LA(1);

                    if ( (LA42_0 == DOT) )
                    {
                        int LA42_2 = input.LA(2);

                        if ( (LA42_2 == Identifier) )
                        {
                            int LA42_3 = input.LA(3);

                            if ( (synpred60()) )
                            {
                                alt42 = 1;
                            }


                        }


                    }

                    // Zero pairs is valid: the loop simply exits and parsing moves on to the
                    // optional suffix.
                    if ( alt42 != 1 )
                    {
                        break;
                    }

                	// F:\\scriptengine\\fluid_script_entity.g:214:26: '.' Identifier
                	char_literal2863=(IToken)input.LT(1);
                	Match(input,DOT,FOLLOW_DOT_in_primary1480); if (failed) return retval;
                	if ( backtracking == 0 ) stream_DOT.Add(char_literal2863);

                	Identifier2868=(IToken)input.LT(1);
                	Match(input,Identifier,FOLLOW_Identifier_in_primary1482); if (failed) return retval;
                	// Dotted Identifiers go onto the same stream as a leading Identifier, so for
                	// a.b.c the stream holds a, b and c in source order.
                	if ( backtracking == 0 ) stream_Identifier.Add(Identifier2868);
                }

                // F:\\scriptengine\\fluid_script_entity.g:214:44: ( identifierSuffix )?
                int alt43 = 2;
                // Decides whether an optional suffix follows. Token 85 is taken only when the
                // token after it is in the listed set and synpred61() returns true. Token 82 is
                // taken directly. Any other token means there is no suffix.
                int LA43_0 = input.LA(1);

                if ( (LA43_0 == 85) )
                {
                    int LA43_1 = input.LA(2);

                    if ( (LA43_1 == Identifier || LA43_1 == 46 || LA43_1 == 58 || (LA43_1 >= 66 && LA43_1 <= 69) || (LA43_1 >= 74 && LA43_1 <= TILDE) || LA43_1 == 82 || LA43_1 == 85 || (LA43_1 >= 100 && LA43_1 <= 110)) )
                    {
                        int LA43_21 = input.LA(3);

                        if ( (synpred61()) )
                        {
                            alt43 = 1;
                        }
                    }
                }
                else if ( (LA43_0 == 82) )
                {
                    alt43 = 1;
                }
                switch (alt43) 
                {
                    case 1 :
                        // F:\\scriptengine\\fluid_script_entity.g:214:45: identifierSuffix
                        {
                        PushFollow(FOLLOW_identifierSuffix_in_primary1487);
                        // identifierSuffix is entered only on token 85 or 82, which are exactly
                        // the two tokens its own first decision accepts.
                        identifierSuffix2869 = identifierSuffix();
                        followingStackPointer_--;
                        if (failed) 
                        	return retval;
                        if ( backtracking == 0 ) stream_identifierSuffix.Add(identifierSuffix2869.Tree);

                        }
                        break;

                }



                // AST REWRITE
                // elements:          Identifier, identifierSuffix, type
                // token labels:      
                // rule labels:       retval
                // token list labels: 
                // rule list labels:  
                // wildcard labels: 
                if ( backtracking == 0 ) 
                {retval.tree = root_0;
                RewriteRuleSubtreeStream stream_retval = new RewriteRuleSubtreeStream(adaptor, "token retval", retval!=null ? retval.Tree : null);

                root_0 = (CommonTree)adaptor.GetNilNode();
                // 215:5: -> ^( CALL ( type )? ( Identifier )* ( identifierSuffix )? )
                {
                    // F:\\scriptengine\\fluid_script_entity.g:215:8: ^( CALL ( type )? ( Identifier )* ( identifierSuffix )? )
                    {
                    CommonTree root_1 = (CommonTree)adaptor.GetNilNode();
                    // The CALL node receives, in this fixed order, the optional type subtree, then
                    // every queued Identifier, then the optional suffix. For example, a.b[i] with
                    // the Identifier alternative yields ^(CALL a b suffix), while a type start
                    // followed by .b yields ^(CALL type b suffix).
                    root_1 = (CommonTree)adaptor.BecomeRoot((CommonTree)adaptor.Create(CALL, "CALL"), root_1);

                    // F:\\scriptengine\\fluid_script_entity.g:215:16: ( type )?
                    if ( stream_type.HasNext() )
                    {
                        adaptor.AddChild(root_1, stream_type.Next());

                    }
                    stream_type.Reset();
                    // F:\\scriptengine\\fluid_script_entity.g:215:22: ( Identifier )*
                    while ( stream_Identifier.HasNext() )
                    {
                        adaptor.AddChild(root_1, stream_Identifier.Next());

                    }
                    stream_Identifier.Reset();
                    // F:\\scriptengine\\fluid_script_entity.g:215:34: ( identifierSuffix )?
                    if ( stream_identifierSuffix.HasNext() )
                    {
                        // When identifierSuffix matched several indexes, its tree is a nil-rooted
                        // list, and adding a nil-rooted tree adds its children. So [i][j] puts two
                        // ARRAYCALL nodes directly under CALL.
                        adaptor.AddChild(root_1, stream_identifierSuffix.Next());

                    }
                    stream_identifierSuffix.Reset();

                    adaptor.AddChild(root_0, root_1);
                    }

                }

                }

                }
                break;

        }
        // LT(-1) is the last token consumed, so start and stop together span exactly the tokens
        // this rule matched.
        retval.stop = input.LT(-1);

        if ( backtracking == 0 )
        {	retval.tree = (CommonTree)adaptor.RulePostProcessing(root_0);
        	// RulePostProcessing collapses a nil root with one child to that child.
        	// SetTokenBoundaries then records the token range on the final tree.
        	adaptor.SetTokenBoundaries(retval.Tree, retval.start, retval.stop);
        		}
    	}
        catch (RecognitionException e) 
    	{
            // The error is reported and the parser resynchronizes. The rule then returns normally,
            // possibly without a tree, so its caller continues rather than unwinding.
            ReportError(e);
            Recover(input,e);
        }
        finally 
    	{
           	// This runs on every exit, early returns included, so a backtracking pass records
           	// success or failure here and later attempts at the same position can skip the work.
           	if ( backtracking > 0 ) 
           	{
           	    Memoize(input, 35, primary_StartIndex); 
           	}
        }
        return retval;
    }
    // $ANTLR end primary


    // $ANTLR start identifierSuffix
    // F:\\scriptengine\\fluid_script_entity.g:218:1: identifierSuffix : ( ( arrayCall )+ | arguments );
    public fluid_scriptParser.identifierSuffix_return identifierSuffix() // throws RecognitionException [1]
    {   
        // Parses either one or more bracketed indexes or an argument list. The results are added
        // straight to a nil root with no rewrite, so several arrayCalls come back as a flat list
        // of ARRAYCALL subtrees.
        fluid_scriptParser.identifierSuffix_return retval = new fluid_scriptParser.identifierSuffix_return();
        retval.start = input.LT(1);

        int identifierSuffix_StartIndex = input.Index();
        CommonTree root_0 = null;

        fluid_scriptParser.arrayCall_return arrayCall2870 = default(fluid_scriptParser.arrayCall_return);

        fluid_scriptParser.arguments_return arguments2871 = default(fluid_scriptParser.arguments_return);



        try 
    	{
    	if ( backtracking > 0 && AlreadyParsedRule(input, 36) ) 
    	{
    		return retval; 
    	}
        // F:\\scriptengine\\fluid_script_entity.g:219:2: ( ( arrayCall )+ | arguments )
        int alt46 = 2;
        // Token 85 selects the arrayCall loop and token 82 selects arguments; any other token is a
        // failure.
        int LA46_0 = input.LA(1);

        if ( (LA46_0 == 85) )
        {
            alt46 = 1;
        }
        else if ( (LA46_0 == 82) )
        {
            alt46 = 2;
        }
        else 
        {
            if ( backtracking > 0 ) {failed = true; return retval;}
            NoViableAltException nvae_d46s0 =
                new NoViableAltException("218:1: identifierSuffix : ( ( arrayCall )+ | arguments );", 41, 0, input);

            throw nvae_d46s0;
        }
        switch (alt46) 
        {
            case 1 :
                // F:\\scriptengine\\fluid_script_entity.g:220:4: ( arrayCall )+
                {
                root_0 = (CommonTree)adaptor.GetNilNode();

                // F:\\scriptengine\\fluid_script_entity.g:220:4: ( arrayCall )+
                int cnt45 = 0;
                // The loop must match at least once, and cnt45 counts the matches. Each pass needs
                // token 85, a second token from the listed set, and synpred62() returning true, so
                // for "[i][j] x" it runs twice and stops at x.
                while (true)
                {
                    int alt45 = 2;
                    int LA45_0 = input.LA(1);

                    if ( (LA45_0 == 85) )
                    {
                        int LA45_1 = input.LA(2);

                        if ( (LA45_1 == Identifier || LA45_1 == 46 || LA45_1 == 58 || (LA45_1 >= 66 && LA45_1 <= 69) || (LA45_1 >= 74 && LA45_1 <= TILDE) || LA45_1 == 82 || LA45_1 == 85 || (LA45_1 >= 100 && LA45_1 <= 110)) )
                        {
                            int LA45_22 = input.LA(3);

                            if ( (synpred62()) )
                            {
                                alt45 = 1;
                            }
                        }
                    }

                    if ( alt45 == 1 )
                    {
                	    // F:\\scriptengine\\fluid_script_entity.g:220:5: arrayCall
                	    PushFollow(FOLLOW_arrayCall_in_identifierSuffix1519);
                	    arrayCall2870 = arrayCall();
                	    followingStackPointer_--;
                	    if (failed) 
                	    	return retval;
                	    // Each arrayCall tree is added as a sibling under the same nil root, which
                	    // keeps the indexes in source order.
                	    if ( backtracking == 0 ) adaptor.AddChild(root_0, arrayCall2870.Tree);
                    }
                    else
                    {
                	    // After at least one match, a non-matching token simply ends the loop.
                	    // With no match at all the rule fails, by setting failed while
                	    // backtracking or by throwing EarlyExitException otherwise.
                	    if ( cnt45 >= 1 ) break;
                	    if ( backtracking > 0 ) {failed = true; return retval;}
                	    	EarlyExitException eee =
                	    	    new EarlyExitException(40, input);
                	    	throw eee;
                    }
                    cnt45++;
                }


                }
                break;
            case 2 :
                // F:\\scriptengine\\fluid_script_entity.g:221:4: arguments
                {
                // The arguments tree becomes the nil root's only child, so post-processing unwraps
                // it and returns the arguments tree unchanged.
                root_0 = (CommonTree)adaptor.GetNilNode();

                PushFollow(FOLLOW_arguments_in_identifierSuffix1532);
                arguments2871 = arguments();
                followingStackPointer_--;
                if (failed) 
                	return retval;
                if ( backtracking == 0 ) adaptor.AddChild(root_0, arguments2871.Tree);

                }
                break;

        }
        retval.stop = input.LT(-1);

        if ( backtracking == 0 )
        {	retval.tree = (CommonTree)adaptor.RulePostProcessing(root_0);
        	adaptor.SetTokenBoundaries(retval.Tree, retval.start, retval.stop);
        		}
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
           	    // Memoized under rule number 36, the same number checked by AlreadyParsedRule at
           	    // the top of this method.
           	    Memoize(input, 36, identifierSuffix_StartIndex); 
           	}
        }
        return retval;
    }
    // $ANTLR end identifierSuffix


    // $ANTLR start arrayCall
    // F:\\scriptengine\\fluid_script_entity.g:224:1: arrayCall : '[' expression ']' -> ^( ARRAYCALL expression ) ;
    public fluid_scriptParser.arrayCall_return arrayCall() // throws RecognitionException [1]
    {   
        // Matches '[' expression ']' and rewrites it to an ARRAYCALL node whose only child is the
        // expression, so tokens 85 and 86 are queued but left out of the tree. For [i+1] the
        // result is ^(ARRAYCALL expr), where expr is the tree for i+1.
        fluid_scriptParser.arrayCall_return retval = new fluid_scriptParser.arrayCall_return();
        retval.start = input.LT(1);

        int arrayCall_StartIndex = input.Index();
        CommonTree root_0 = null;

        IToken char_literal2872 = null;
        IToken char_literal2874 = null;
        fluid_scriptParser.expression_return expression2873 = default(fluid_scriptParser.expression_return);


        RewriteRuleTokenStream stream_86 = new RewriteRuleTokenStream(adaptor,"token 86");
        RewriteRuleTokenStream stream_85 = new RewriteRuleTokenStream(adaptor,"token 85");
        RewriteRuleSubtreeStream stream_expression = new RewriteRuleSubtreeStream(adaptor,"rule expression");
        try 
    	{
    	if ( backtracking > 0 && AlreadyParsedRule(input, 37) ) 
    	{
    		return retval; 
    	}
        // F:\\scriptengine\\fluid_script_entity.g:225:2: ( '[' expression ']' -> ^( ARRAYCALL expression ) )
        // F:\\scriptengine\\fluid_script_entity.g:225:4: '[' expression ']'
        {
        char_literal2872=(IToken)input.LT(1);
        // The opening token 85 must be next. Callers check for it before calling, but Match still
        // enforces it here.
        Match(input,85,FOLLOW_85_in_arrayCall1544); if (failed) return retval;
        if ( backtracking == 0 ) stream_85.Add(char_literal2872);

        PushFollow(FOLLOW_expression_in_arrayCall1546);
        expression2873 = expression();
        followingStackPointer_--;
        if (failed) 
        	return retval;
        if ( backtracking == 0 ) stream_expression.Add(expression2873.Tree);
        char_literal2874=(IToken)input.LT(1);
        // The closing token 86 must follow the expression directly. A mismatch sets failed while
        // backtracking, or otherwise raises a recognition error that the catch below handles.
        Match(input,86,FOLLOW_86_in_arrayCall1548); if (failed) return retval;
        if ( backtracking == 0 ) stream_86.Add(char_literal2874);



        // AST REWRITE
        // elements:          expression
        // token labels:      
        // rule labels:       retval
        // token list labels: 
        // rule list labels:  
        // wildcard labels: 
        if ( backtracking == 0 ) 
        {retval.tree = root_0;
        RewriteRuleSubtreeStream stream_retval = new RewriteRuleSubtreeStream(adaptor, "token retval", retval!=null ? retval.Tree : null);

        root_0 = (CommonTree)adaptor.GetNilNode();
        // 226:3: -> ^( ARRAYCALL expression )
        {
            // F:\\scriptengine\\fluid_script_entity.g:226:6: ^( ARRAYCALL expression )
            {
            CommonTree root_1 = (CommonTree)adaptor.GetNilNode();
            // An imaginary ARRAYCALL node becomes the root, and the queued expression subtree is
            // added as its single child.
            root_1 = (CommonTree)adaptor.BecomeRoot((CommonTree)adaptor.Create(ARRAYCALL, "ARRAYCALL"), root_1);

            adaptor.AddChild(root_1, stream_expression.Next());

            adaptor.AddChild(root_0, root_1);
            }

        }

        }

        }

        retval.stop = input.LT(-1);

        if ( backtracking == 0 )
        {	retval.tree = (CommonTree)adaptor.RulePostProcessing(root_0);
        	adaptor.SetTokenBoundaries(retval.Tree, retval.start, retval.stop);
        		}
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
           	    // Rule number 37 must match the AlreadyParsedRule check above and differ from
           	    // primary's 35 and identifierSuffix's 36, so each rule's cached results stay
           	    // separate.
           	    Memoize(input, 37, arrayCall_StartIndex); 
           	}
        }
        return retval;
    }
    // $ANTLR end arrayCall
}
