/*
 * Recognizes, with ANTLR 3 generated recursive-descent rules, a local variable declaration without
 * a trailing semicolon, a type name, a literal and a boolean literal. Each rule returns a result
 * carrying its start and stop tokens and, outside speculation, a rewritten AST. The shared
 * backtracking counter switches every rule into a second mode: above zero, no tree is built,
 * mismatches set the shared failed flag instead of throwing, and results are memoized by start
 * index. The synpredN methods drive that mode: each raises backtracking, marks the token stream,
 * runs its synpredN_fragment, rewinds and reports whether the fragment got through.
 * localVariableDeclarationNoSemiColon calls synpred72 to pick an alternative and then calls type
 * and expression, while literal calls booleanLiteral.
 */
using System;
using Antlr.Runtime;
using Antlr.Runtime.Tree;

public partial class fluid_scriptParser : Parser {
	/// <summary>
	/// Parses a type, an Identifier and an optional initializer, and builds ^(LOCALVAR type
	/// Identifier ^(ASSIGMENT expression)?) when not backtracking. A syntax error outside
	/// backtracking is reported and recovered inside this method, so the caller gets a result whose
	/// tree may be partial rather than an exception.
	/// </summary>
	public fluid_scriptParser.localVariableDeclarationNoSemiColon_return localVariableDeclarationNoSemiColon()
	{   
	    fluid_scriptParser.localVariableDeclarationNoSemiColon_return retval = new fluid_scriptParser.localVariableDeclarationNoSemiColon_return();
	    // start is the first unconsumed token; together with stop it later sets the token span of
	    // the finished tree.
	    retval.start = input.LT(1);
	    // The stream index at entry is the position under which the memo is stored in finally, so
	    // it must be read before anything is consumed.
	    int localVariableDeclarationNoSemiColon_StartIndex = input.Index();
	    Antlr.Runtime.Tree.CommonTree root_0 = null;

	    IToken Identifier86 = null;
	    IToken char_literal87 = null;
	    fluid_scriptParser.type_return type85 = default(fluid_scriptParser.type_return);

	    fluid_scriptParser.expression_return expression88 = default(fluid_scriptParser.expression_return);

	    fluid_scriptParser.type_return type89 = default(fluid_scriptParser.type_return);


	    // The rewrite streams collect matched tokens and subtrees in order so the rewrite can pull
	    // them back with Next. They are filled only when backtracking is zero, which is also the
	    // only time the rewrite runs.
	    RewriteRuleTokenStream stream_81 = new RewriteRuleTokenStream(adaptor,"token 81");
	    RewriteRuleTokenStream stream_Identifier = new RewriteRuleTokenStream(adaptor,"token Identifier");
	    RewriteRuleSubtreeStream stream_expression = new RewriteRuleSubtreeStream(adaptor,"rule expression");
	    RewriteRuleSubtreeStream stream_type = new RewriteRuleSubtreeStream(adaptor,"rule type");
	    try 
    	{
    	    // During speculation a rule already tried at this position is not re-parsed:
    	    // AlreadyParsedRule consults what Memoize stored in finally under the same
    	    // FORINCONTROL key and, on a hit, skips ahead or marks the attempt failed.
    	    if ( backtracking > 0 && AlreadyParsedRule(input, FORINCONTROL) ) 
    	    {
    	    	return retval; 
    	    }
    	    // fluid_script.g:251:9: ( type Identifier ( '=' expression )? -> ^( LOCALVAR type Identifier ( ^( ASSIGMENT expression ) )? ) | type Identifier -> ^( LOCALVAR type Identifier ) )
    	    int alt39 = 2;
    	    int LA39_0 = input.LA(1);
    	    
    	    // Both alternatives begin with type, so the first token must be an Identifier or a
    	    // token type from 100 through 107, the same set that type() accepts.
    	    if ( (LA39_0 == Identifier || (LA39_0 >= 100 && LA39_0 <= 107)) )
    	    {
    	        int LA39_1 = input.LA(2);
    	        
    	        // The second token must be an Identifier in both alternatives; any other token is
    	        // a no-viable-alternative at the second lookahead position.
    	        if ( (LA39_1 == Identifier) )
    	        {
    	            int LA39_2 = input.LA(3);
    	            
    	            // Two tokens of lookahead cannot tell the alternatives apart, so synpred72
    	            // speculatively parses type Identifier with the optional initializer and
    	            // rewinds. Alternative 1 is taken on success. On failure, for instance when
    	            // token 81 follows but expression then fails, alternative 2 parses only type
    	            // Identifier.
    	            if ( (synpred72()) )
    	            {
    	                alt39 = 1;
    	            }
    	            else
    	            {
    	                alt39 = 2;
    	            }
    	        }
    	        else 
    	        {
    	            // While speculating, a dead end only sets failed and returns so the enclosing
    	            // predicate can report a miss; outside speculation it becomes an exception
    	            // that this method's own catch handles.
    	            if (backtracking > 0) {failed = true; return retval;}
    	            NoViableAltException nvae_d39s1 =
    	                new NoViableAltException("251:1: localVariableDeclarationNoSemiColon : ( type Identifier ( '=' expression )? -> ^( LOCALVAR type Identifier ( ^( ASSIGMENT expression ) )? ) | type Identifier -> ^( LOCALVAR type Identifier ) );", CAROT, 1, input);
    	
    	            throw nvae_d39s1;
    	        }
    	    }
    	    else 
    	    {
    	        if (backtracking > 0) {failed = true; return retval;}
    	        NoViableAltException nvae_d39s0 =
    	            new NoViableAltException("251:1: localVariableDeclarationNoSemiColon : ( type Identifier ( '=' expression )? -> ^( LOCALVAR type Identifier ( ^( ASSIGMENT expression ) )? ) | type Identifier -> ^( LOCALVAR type Identifier ) );", CAROT, 0, input);
    	
    	        throw nvae_d39s0;
    	    }
    	    switch (alt39) 
    	    {
    	        case 1 :
    	            // fluid_script.g:251:11: type Identifier ( '=' expression )?
    	            {
    	            	// PushFollow records the follow set used for error recovery inside type();
    	            	// the decrement after the call pops it, and the push and pop must stay
    	            	// paired on every path that continues.
    	            	PushFollow(FOLLOW_type_in_localVariableDeclarationNoSemiColon1738);
    	            	type85 = type();
    	            	followingStackPointer_--;
    	            	// In the rules here, failed is set only while backtracking, so returning
    	            	// at once just abandons the speculative attempt without building anything.
    	            	if (failed) 
    	            	    return retval;
    	            	if ( backtracking == 0 ) stream_type.Add(type85.Tree);
    	            	// The token is captured before Match consumes it so that it can be handed
    	            	// to the rewrite stream afterwards.
    	            	Identifier86=(IToken)input.LT(1);
    	            	Match(input,Identifier,FOLLOW_Identifier_in_localVariableDeclarationNoSemiColon1740); if (failed) return retval;
    	            	if ( backtracking == 0 ) stream_Identifier.Add(Identifier86);

    	            	// fluid_script.g:251:27: ( '=' expression )?
    	            	int alt38 = 2;
    	            	int LA38_0 = input.LA(1);
    	            	
    	            	// The optional initializer is entered only when the next token type is 81;
    	            	// any other token ends the declaration right after the Identifier.
    	            	if ( (LA38_0 == 81) )
    	            	{
    	            	    alt38 = 1;
    	            	}
    	            	switch (alt38) 
    	            	{
    	            	    case 1 :
    	            	        // fluid_script.g:251:28: '=' expression
    	            	        {
    	            	        	char_literal87=(IToken)input.LT(1);
    	            	        	Match(input,81,FOLLOW_81_in_localVariableDeclarationNoSemiColon1743); if (failed) return retval;
    	            	        	if ( backtracking == 0 ) stream_81.Add(char_literal87);

    	            	        	PushFollow(FOLLOW_expression_in_localVariableDeclarationNoSemiColon1745);
    	            	        	expression88 = expression();
    	            	        	followingStackPointer_--;
    	            	        	if (failed) 
    	            	        	    return retval;
    	            	        	if ( backtracking == 0 ) stream_expression.Add(expression88.Tree);

    	            	        }
    	            	        break;
    	            	
    	            	}

    	            				// AST REWRITE
    	            				// elements:          expression, Identifier, type
    	            				// rule labels:       retval
    	            	if ( backtracking == 0 ) {
    	            	// root_0 is replaced by a fresh nil node, and the LOCALVAR subtree built
    	            	// below becomes its only child, which makes it the rule's tree after
    	            	// post-processing.
    	            	retval.tree = root_0;
    	            	RewriteRuleSubtreeStream stream_retval = new RewriteRuleSubtreeStream(adaptor, "token retval", retval!=null ? retval.Tree : null);

    	            	root_0 = (Antlr.Runtime.Tree.CommonTree)adaptor.GetNilNode();
    	            	// 252:11: -> ^( LOCALVAR type Identifier ( ^( ASSIGMENT expression ) )? )
    	            	{
    	            	    // fluid_script.g:252:14: ^( LOCALVAR type Identifier ( ^( ASSIGMENT expression ) )? )
    	            	    {
    	            	    Antlr.Runtime.Tree.CommonTree root_1 = (Antlr.Runtime.Tree.CommonTree)adaptor.GetNilNode();
    	            	    // BecomeRoot places a new LOCALVAR node over the empty nil root_1,
    	            	    // giving a parent to which type and Identifier are appended in that
    	            	    // order.
    	            	    root_1 = (Antlr.Runtime.Tree.CommonTree)adaptor.BecomeRoot((Antlr.Runtime.Tree.CommonTree)adaptor.Create(LOCALVAR, "LOCALVAR"), root_1);

    	            	    adaptor.AddChild(root_1, stream_type.Next());
    	            	    adaptor.AddChild(root_1, stream_Identifier.Next());
    	            	    // fluid_script.g:252:41: ( ^( ASSIGMENT expression ) )?
    	            	    if ( stream_expression.HasNext() )
    	            	    {
    	            	        // fluid_script.g:252:42: ^( ASSIGMENT expression )
    	            	        {
    	            	        // The ASSIGMENT subtree is built only when the expression stream
    	            	        // holds an entry, that is when token 81 was matched. Example: a
    	            	        // type t, an identifier x, token 81 and an expression e yield
    	            	        // ^(LOCALVAR t x ^(ASSIGMENT e)); without the initializer the
    	            	        // result is ^(LOCALVAR t x).
    	            	        Antlr.Runtime.Tree.CommonTree root_2 = (Antlr.Runtime.Tree.CommonTree)adaptor.GetNilNode();
    	            	        root_2 = (Antlr.Runtime.Tree.CommonTree)adaptor.BecomeRoot((Antlr.Runtime.Tree.CommonTree)adaptor.Create(ASSIGMENT, "ASSIGMENT"), root_2);

    	            	        adaptor.AddChild(root_2, stream_expression.Next());

    	            	        adaptor.AddChild(root_1, root_2);
    	            	        }

    	            	    }
    	            	    // Reset rewinds the stream's read cursor; the optional element is read
    	            	    // at most once here.
    	            	    stream_expression.Reset();

    	            	    adaptor.AddChild(root_0, root_1);
    	            	    }

    	            	}

    	            	retval.tree = root_0;}
    	            }
    	            break;
    	        // Reached only when synpred72 failed. It matches just type Identifier and leaves
    	        // any following tokens to the caller.
    	        case 2 :
    	            // fluid_script.g:253:11: type Identifier
    	            {
    	            	PushFollow(FOLLOW_type_in_localVariableDeclarationNoSemiColon1769);
    	            	type89 = type();
    	            	followingStackPointer_--;
    	            	if (failed) 
    	            	    return retval;
    	            	if ( backtracking == 0 ) stream_type.Add(type89.Tree);
    	            	Identifier86=(IToken)input.LT(1);
    	            	Match(input,Identifier,FOLLOW_Identifier_in_localVariableDeclarationNoSemiColon1771); if (failed) return retval;
    	            	if ( backtracking == 0 ) stream_Identifier.Add(Identifier86);


    	            				// AST REWRITE
    	            				// elements:          Identifier, type
    	            				// rule labels:       retval
    	            	if ( backtracking == 0 ) {
    	            	retval.tree = root_0;
    	            	RewriteRuleSubtreeStream stream_retval = new RewriteRuleSubtreeStream(adaptor, "token retval", retval!=null ? retval.Tree : null);

    	            	// Same rewrite as alternative 1 without the optional ASSIGMENT child:
    	            	// ^(LOCALVAR type Identifier).
    	            	root_0 = (Antlr.Runtime.Tree.CommonTree)adaptor.GetNilNode();
    	            	// 254:11: -> ^( LOCALVAR type Identifier )
    	            	{
    	            	    // fluid_script.g:254:14: ^( LOCALVAR type Identifier )
    	            	    {
    	            	    Antlr.Runtime.Tree.CommonTree root_1 = (Antlr.Runtime.Tree.CommonTree)adaptor.GetNilNode();
    	            	    root_1 = (Antlr.Runtime.Tree.CommonTree)adaptor.BecomeRoot((Antlr.Runtime.Tree.CommonTree)adaptor.Create(LOCALVAR, "LOCALVAR"), root_1);

    	            	    adaptor.AddChild(root_1, stream_type.Next());
    	            	    adaptor.AddChild(root_1, stream_Identifier.Next());

    	            	    adaptor.AddChild(root_0, root_1);
    	            	    }

    	            	}

    	            	retval.tree = root_0;}
    	            }
    	            break;
    	    
    	    }
    	    // stop is the last consumed token, LT(-1), and closes the span that start opened.
    	    retval.stop = input.LT(-1);
    	    if ( backtracking == 0 )
    	    {	retval.tree = (Antlr.Runtime.Tree.CommonTree)adaptor.RulePostProcessing(root_0);
    	    	adaptor.SetTokenBoundaries(retval.Tree, (IToken) retval.start, (IToken) retval.stop);}
        }
        catch (RecognitionException e) 
    	{
    	    // Errors raised outside speculation end here: the error is reported, Recover skips
    	    // input to resynchronize, and the partly filled retval is returned instead of
    	    // rethrowing.
    	    ReportError(e);
    	    Recover(input,e);
    	}
        finally 
    	{
            // Only speculative runs are memoized, keyed by the rule key and the start index, so
            // repeated predicate checks at the same position do not re-parse this rule.
            if ( backtracking > 0 ) 
            {
            	Memoize(input, FORINCONTROL, localVariableDeclarationNoSemiColon_StartIndex); 
            }
        }
        return retval;
    }

	// $ANTLR start type
	// fluid_script.g:257:1: type : ( Identifier | 'int' | 'long' | 'short' | 'char' | 'byte' | 'float' | 'double' | 'boolean' ) ;
	public fluid_scriptParser.type_return type()
	{   
	    // Matches exactly one token from the set Identifier or types 100 through 107 and returns
	    // it as a single-node tree.
	    fluid_scriptParser.type_return retval = new fluid_scriptParser.type_return();
	    retval.start = input.LT(1);
	    int type_StartIndex = input.Index();
	    Antlr.Runtime.Tree.CommonTree root_0 = null;

	    IToken set90 = null;

	    try 
    	{
    	    // This rule's memo key is Identifier; the check here and the Memoize call in finally
    	    // must use the same key.
    	    if ( backtracking > 0 && AlreadyParsedRule(input, Identifier) ) 
    	    {
    	    	return retval; 
    	    }
    	    // fluid_script.g:258:9: ( Identifier | 'int' | 'long' | 'short' | 'char' | 'byte' | 'float' | 'double' | 'boolean' )
    	    {
    	    	root_0 = (Antlr.Runtime.Tree.CommonTree)adaptor.GetNilNode();

    	    	// The candidate token is kept before Consume so its node can be created after it
    	    	// has been consumed.
    	    	set90 = (IToken)input.LT(1);
    	    	// Example: LA(1) equal to 103 lies in 100..107 and is accepted, while 108 is
    	    	// outside the range and leads to a mismatch.
    	    	if ( input.LA(1) == Identifier || (input.LA(1) >= 100 && input.LA(1) <= 107) ) 
    	    	{
    	    	    input.Consume();
    	    	    if ( backtracking == 0 ) adaptor.AddChild(root_0, adaptor.Create(set90));
    	    	    // A successful match clears errorRecovery, leaving any error-recovery mode,
    	    	    // and resets failed.
    	    	    errorRecovery = false;failed = false;
    	    	}
    	    	else 
    	    	{
    	    	    // While backtracking, a mismatch sets failed and returns without consuming, so
    	    	    // the calling predicate can rewind cleanly.
    	    	    if (backtracking > 0) {failed = true; return retval;}
    	    	    MismatchedSetException mse = new MismatchedSetException(null,input);
    	    	    // RecoverFromMismatchedSet runs with this rule's follow set, and the exception
    	    	    // is still thrown; it lands in this method's own catch, which reports and
    	    	    // recovers.
    	    	    RecoverFromMismatchedSet(input,mse,FOLLOW_set_in_type0);    throw mse;
    	    	}


    	    }

    	    retval.stop = input.LT(-1);
    	    if ( backtracking == 0 )
    	    {	retval.tree = (Antlr.Runtime.Tree.CommonTree)adaptor.RulePostProcessing(root_0);
    	    	adaptor.SetTokenBoundaries(retval.Tree, (IToken) retval.start, (IToken) retval.stop);}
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
            	Memoize(input, Identifier, type_StartIndex); 
            }
        }
        return retval;
    }

	public fluid_scriptParser.literal_return literal()
	{   
	    // Parses one literal and wraps it in a tag node chosen by the token kind: INTEGER,
	    // HEXINTEGER, DECIMAL, STRING, BOOL or NULL.
	    fluid_scriptParser.literal_return retval = new fluid_scriptParser.literal_return();
	    retval.start = input.LT(1);
	    int literal_StartIndex = input.Index();
	    Antlr.Runtime.Tree.CommonTree root_0 = null;

	    IToken IntegerLiteral99 = null;
	    IToken FloatingPointLiteral100 = null;
	    IToken StringLiteral101 = null;
	    IToken HexLiteral102 = null;
	    IToken string_literal104 = null;
	    fluid_scriptParser.booleanLiteral_return booleanLiteral103 = default(fluid_scriptParser.booleanLiteral_return);


	    RewriteRuleTokenStream stream_StringLiteral = new RewriteRuleTokenStream(adaptor,"token StringLiteral");
	    RewriteRuleTokenStream stream_HexLiteral = new RewriteRuleTokenStream(adaptor,"token HexLiteral");
	    RewriteRuleTokenStream stream_108 = new RewriteRuleTokenStream(adaptor,"token 108");
	    RewriteRuleTokenStream stream_IntegerLiteral = new RewriteRuleTokenStream(adaptor,"token IntegerLiteral");
	    RewriteRuleTokenStream stream_FloatingPointLiteral = new RewriteRuleTokenStream(adaptor,"token FloatingPointLiteral");
	    RewriteRuleSubtreeStream stream_booleanLiteral = new RewriteRuleSubtreeStream(adaptor,"rule booleanLiteral");
	    try 
    	{
    	    // Memoized under the key SEMI, the same key that Memoize uses in finally.
    	    if ( backtracking > 0 && AlreadyParsedRule(input, SEMI) ) 
    	    {
    	    	return retval; 
    	    }
    	    // fluid_script.g:274:2: ( IntegerLiteral -> ^( INTEGER IntegerLiteral ) | HexLiteral -> ^( HEXINTEGER HexLiteral ) | FloatingPointLiteral -> ^( DECIMAL FloatingPointLiteral ) | StringLiteral -> ^( STRING StringLiteral ) | booleanLiteral -> ^( BOOL booleanLiteral ) | 'null' -> ^( NULL ) )
    	    int alt41 = 6;
    	    // One token of lookahead picks the alternative. Types 66 through 69 map to
    	    // alternatives 1 through 4, 109 and 110 both go to alternative 5 through
    	    // booleanLiteral, and 108 goes to alternative 6. Any other type fails while
    	    // backtracking and throws NoViableAltException otherwise.
    	    switch ( input.LA(1) ) 
    	    {
    	    case 66:
    	    	{
    	        alt41 = 1;
    	        }
    	        break;
    	    case 67:
    	    	{
    	        alt41 = 2;
    	        }
    	        break;
    	    case 68:
    	    	{
    	        alt41 = 3;
    	        }
    	        break;
    	    case 69:
    	    	{
    	        alt41 = 4;
    	        }
    	        break;
    	    case 109:
    	    case 110:
    	    	{
    	        alt41 = 5;
    	        }
    	        break;
    	    case 108:
    	    	{
    	        alt41 = 6;
    	        }
    	        break;
    		default:
    		    // A miss while speculating returns with failed set, so the exception below is
    		    // thrown only in normal parsing.
    		    if (backtracking > 0) {failed = true; return retval;}
    		    NoViableAltException nvae_d41s0 =
    		        new NoViableAltException("272:1: literal : ( IntegerLiteral -> ^( INTEGER IntegerLiteral ) | HexLiteral -> ^( HEXINTEGER HexLiteral ) | FloatingPointLiteral -> ^( DECIMAL FloatingPointLiteral ) | StringLiteral -> ^( STRING StringLiteral ) | booleanLiteral -> ^( BOOL booleanLiteral ) | 'null' -> ^( NULL ) );", AMPER, 0, input);
    	
    		    throw nvae_d41s0;
    	    }
    	
    	    switch (alt41) 
    	    {
    	        case 1 :
    	            // fluid_script.g:274:9: IntegerLiteral
    	            {
    	            	IntegerLiteral99=(IToken)input.LT(1);
    	            	Match(input,IntegerLiteral,FOLLOW_IntegerLiteral_in_literal1866); if (failed) return retval;
    	            	if ( backtracking == 0 ) stream_IntegerLiteral.Add(IntegerLiteral99);


    	            				// AST REWRITE
    	            				// elements:          IntegerLiteral
    	            				// rule labels:       retval
    	            	if ( backtracking == 0 ) {
    	            	retval.tree = root_0;
    	            	RewriteRuleSubtreeStream stream_retval = new RewriteRuleSubtreeStream(adaptor, "token retval", retval!=null ? retval.Tree : null);

    	            	root_0 = (Antlr.Runtime.Tree.CommonTree)adaptor.GetNilNode();
    	            	// 275:2: -> ^( INTEGER IntegerLiteral )
    	            	{
    	            	    // fluid_script.g:276:3: ^( INTEGER IntegerLiteral )
    	            	    {
    	            	    Antlr.Runtime.Tree.CommonTree root_1 = (Antlr.Runtime.Tree.CommonTree)adaptor.GetNilNode();
    	            	    // The tag node is created from a numeric token type with the text
    	            	    // INTEGER, and the matched token becomes its only child; an
    	            	    // IntegerLiteral token t yields ^(INTEGER t).
    	            	    root_1 = (Antlr.Runtime.Tree.CommonTree)adaptor.BecomeRoot((Antlr.Runtime.Tree.CommonTree)adaptor.Create(8, "INTEGER"), root_1);

    	            	    adaptor.AddChild(root_1, stream_IntegerLiteral.Next());

    	            	    adaptor.AddChild(root_0, root_1);
    	            	    }

    	            	}

    	            	retval.tree = root_0;}
    	            }
    	            break;
    	        case 2 :
    	            // fluid_script.g:278:8: HexLiteral
    	            {
    	            	HexLiteral102=(IToken)input.LT(1);
    	            	Match(input,HexLiteral,FOLLOW_HexLiteral_in_literal1879); if (failed) return retval;
    	            	if ( backtracking == 0 ) stream_HexLiteral.Add(HexLiteral102);


    	            				// AST REWRITE
    	            				// elements:          HexLiteral
    	            				// rule labels:       retval
    	            	if ( backtracking == 0 ) {
    	            	retval.tree = root_0;
    	            	RewriteRuleSubtreeStream stream_retval = new RewriteRuleSubtreeStream(adaptor, "token retval", retval!=null ? retval.Tree : null);

    	            	root_0 = (Antlr.Runtime.Tree.CommonTree)adaptor.GetNilNode();
    	            	// 278:35: -> ^( HEXINTEGER HexLiteral )
    	            	{
    	            	    // fluid_script.g:279:3: ^( HEXINTEGER HexLiteral )
    	            	    {
    	            	    Antlr.Runtime.Tree.CommonTree root_1 = (Antlr.Runtime.Tree.CommonTree)adaptor.GetNilNode();
    	            	    // Same shape with a HEXINTEGER tag: a HexLiteral token h yields
    	            	    // ^(HEXINTEGER h).
    	            	    root_1 = (Antlr.Runtime.Tree.CommonTree)adaptor.BecomeRoot((Antlr.Runtime.Tree.CommonTree)adaptor.Create(9, "HEXINTEGER"), root_1);

    	            	    adaptor.AddChild(root_1, stream_HexLiteral.Next());

    	            	    adaptor.AddChild(root_0, root_1);
    	            	    }

    	            	}

    	            	retval.tree = root_0;}
    	            }
    	            break;
    	        case 3 :
    	            // fluid_script.g:281:6: FloatingPointLiteral
    	            {
    	            	FloatingPointLiteral100=(IToken)input.LT(1);
    	            	Match(input,FloatingPointLiteral,FOLLOW_FloatingPointLiteral_in_literal1892); if (failed) return retval;
    	            	if ( backtracking == 0 ) stream_FloatingPointLiteral.Add(FloatingPointLiteral100);


    	            				// AST REWRITE
    	            				// elements:          FloatingPointLiteral
    	            				// rule labels:       retval
    	            	if ( backtracking == 0 ) {
    	            	retval.tree = root_0;
    	            	RewriteRuleSubtreeStream stream_retval = new RewriteRuleSubtreeStream(adaptor, "token retval", retval!=null ? retval.Tree : null);

    	            	root_0 = (Antlr.Runtime.Tree.CommonTree)adaptor.GetNilNode();
    	            	// 281:43: -> ^( DECIMAL FloatingPointLiteral )
    	            	{
    	            	    // fluid_script.g:282:3: ^( DECIMAL FloatingPointLiteral )
    	            	    {
    	            	    Antlr.Runtime.Tree.CommonTree root_1 = (Antlr.Runtime.Tree.CommonTree)adaptor.GetNilNode();
    	            	    // A FloatingPointLiteral token f yields ^(DECIMAL f).
    	            	    root_1 = (Antlr.Runtime.Tree.CommonTree)adaptor.BecomeRoot((Antlr.Runtime.Tree.CommonTree)adaptor.Create(DECIMAL, "DECIMAL"), root_1);

    	            	    adaptor.AddChild(root_1, stream_FloatingPointLiteral.Next());

    	            	    adaptor.AddChild(root_0, root_1);
    	            	    }

    	            	}

    	            	retval.tree = root_0;}
    	            }
    	            break;
    	        case 4 :
    	            // fluid_script.g:284:6: StringLiteral
    	            {
    	            	StringLiteral101=(IToken)input.LT(1);
    	            	Match(input,StringLiteral,FOLLOW_StringLiteral_in_literal1905); if (failed) return retval;
    	            	if ( backtracking == 0 ) stream_StringLiteral.Add(StringLiteral101);


    	            				// AST REWRITE
    	            				// elements:          StringLiteral
    	            				// rule labels:       retval
    	            	if ( backtracking == 0 ) {
    	            	retval.tree = root_0;
    	            	RewriteRuleSubtreeStream stream_retval = new RewriteRuleSubtreeStream(adaptor, "token retval", retval!=null ? retval.Tree : null);

    	            	root_0 = (Antlr.Runtime.Tree.CommonTree)adaptor.GetNilNode();
    	            	// 284:42: -> ^( STRING StringLiteral )
    	            	{
    	            	    // fluid_script.g:285:3: ^( STRING StringLiteral )
    	            	    {
    	            	    Antlr.Runtime.Tree.CommonTree root_1 = (Antlr.Runtime.Tree.CommonTree)adaptor.GetNilNode();
    	            	    // A StringLiteral token s yields ^(STRING s).
    	            	    root_1 = (Antlr.Runtime.Tree.CommonTree)adaptor.BecomeRoot((Antlr.Runtime.Tree.CommonTree)adaptor.Create(STRING, "STRING"), root_1);

    	            	    adaptor.AddChild(root_1, stream_StringLiteral.Next());

    	            	    adaptor.AddChild(root_0, root_1);
    	            	    }

    	            	}

    	            	retval.tree = root_0;}
    	            }
    	            break;
    	        case 5 :
    	            // fluid_script.g:287:6: booleanLiteral
    	            {
    	            	// booleanLiteral consumes the 109 or 110 token itself, so this alternative
    	            	// matches nothing directly and takes its subtree from the call.
    	            	PushFollow(FOLLOW_booleanLiteral_in_literal1918);
    	            	booleanLiteral103 = booleanLiteral();
    	            	followingStackPointer_--;
    	            	if (failed) 
    	            	    return retval;
    	            	if ( backtracking == 0 ) stream_booleanLiteral.Add(booleanLiteral103.Tree);

    	            				// AST REWRITE
    	            				// elements:          booleanLiteral
    	            				// rule labels:       retval
    	            	if ( backtracking == 0 ) {
    	            	retval.tree = root_0;
    	            	RewriteRuleSubtreeStream stream_retval = new RewriteRuleSubtreeStream(adaptor, "token retval", retval!=null ? retval.Tree : null);

    	            	root_0 = (Antlr.Runtime.Tree.CommonTree)adaptor.GetNilNode();
    	            	// 287:40: -> ^( BOOL booleanLiteral )
    	            	{
    	            	    // fluid_script.g:288:3: ^( BOOL booleanLiteral )
    	            	    {
    	            	    Antlr.Runtime.Tree.CommonTree root_1 = (Antlr.Runtime.Tree.CommonTree)adaptor.GetNilNode();
    	            	    root_1 = (Antlr.Runtime.Tree.CommonTree)adaptor.BecomeRoot((Antlr.Runtime.Tree.CommonTree)adaptor.Create(BOOL, "BOOL"), root_1);

    	            	    // The BOOL node's child is the tree that booleanLiteral returned after
    	            	    // its own post-processing, not a raw token.
    	            	    adaptor.AddChild(root_1, stream_booleanLiteral.Next());

    	            	    adaptor.AddChild(root_0, root_1);
    	            	    }

    	            	}

    	            	retval.tree = root_0;}
    	            }
    	            break;
    	        case 6 :
    	            // fluid_script.g:289:6: 'null'
    	            {
    	            	string_literal104=(IToken)input.LT(1);
    	            	// The token is matched and kept in stream_108, but the rewrite never reads
    	            	// that stream, so the tree is a childless NULL node; the token still lies
    	            	// inside the span set from start and stop.
    	            	Match(input,108,FOLLOW_108_in_literal1931); if (failed) return retval;
    	            	if ( backtracking == 0 ) stream_108.Add(string_literal104);


    	            				// AST REWRITE
    	            				// rule labels:       retval
    	            	if ( backtracking == 0 ) {
    	            	retval.tree = root_0;
    	            	RewriteRuleSubtreeStream stream_retval = new RewriteRuleSubtreeStream(adaptor, "token retval", retval!=null ? retval.Tree : null);

    	            	root_0 = (Antlr.Runtime.Tree.CommonTree)adaptor.GetNilNode();
    	            	// 289:46: -> ^( NULL )
    	            	{
    	            	    // fluid_script.g:290:3: ^( NULL )
    	            	    {
    	            	    Antlr.Runtime.Tree.CommonTree root_1 = (Antlr.Runtime.Tree.CommonTree)adaptor.GetNilNode();
    	            	    root_1 = (Antlr.Runtime.Tree.CommonTree)adaptor.BecomeRoot((Antlr.Runtime.Tree.CommonTree)adaptor.Create(NULL, "NULL"), root_1);

    	            	    adaptor.AddChild(root_0, root_1);
    	            	    }

    	            	}

    	            	retval.tree = root_0;}
    	            }
    	            break;
    	    
    	    }
    	    // As in the other rules, stop and the boundaries are set only after one of the six
    	    // alternatives has completed.
    	    retval.stop = input.LT(-1);
    	    if ( backtracking == 0 )
    	    {	retval.tree = (Antlr.Runtime.Tree.CommonTree)adaptor.RulePostProcessing(root_0);
    	    	adaptor.SetTokenBoundaries(retval.Tree, (IToken) retval.start, (IToken) retval.stop);}
        }
        catch (RecognitionException e) 
    	{
    	    // Errors outside speculation are reported and recovered here, and retval is returned
    	    // with whatever tree was built.
    	    ReportError(e);
    	    Recover(input,e);
    	}
        finally 
    	{
            if ( backtracking > 0 ) 
            {
            	// The speculative outcome is stored under the SEMI key at the entry index.
            	Memoize(input, SEMI, literal_StartIndex); 
            }
        }
        return retval;
    }

	// $ANTLR start booleanLiteral
	// fluid_script.g:294:1: booleanLiteral : ( 'true' | 'false' ) ;
	public fluid_scriptParser.booleanLiteral_return booleanLiteral()
	{   
	    // Matches one token of type 109 or 110 and returns it as a single-node tree, which literal
	    // then places under its BOOL node.
	    fluid_scriptParser.booleanLiteral_return retval = new fluid_scriptParser.booleanLiteral_return();
	    retval.start = input.LT(1);
	    int booleanLiteral_StartIndex = input.Index();
	    Antlr.Runtime.Tree.CommonTree root_0 = null;

	    IToken set105 = null;

	    try 
    	{
    	    // Memo key for this rule is MINUS, used both here and in finally.
    	    if ( backtracking > 0 && AlreadyParsedRule(input, MINUS) ) 
    	    {
    	    	return retval; 
    	    }
    	    // fluid_script.g:295:2: ( ( 'true' | 'false' ) )
    	    {
    	    	root_0 = (Antlr.Runtime.Tree.CommonTree)adaptor.GetNilNode();

    	    	set105 = (IToken)input.LT(1);
    	    	// A range test on the token type: 109 and 110 pass, and every other type, 108
    	    	// among them, fails.
    	    	if ( (input.LA(1) >= 109 && input.LA(1) <= 110) ) 
    	    	{
    	    	    input.Consume();
    	    	    if ( backtracking == 0 ) adaptor.AddChild(root_0, adaptor.Create(set105));
    	    	    errorRecovery = false;failed = false;
    	    	}
    	    	else 
    	    	{
    	    	    // While speculating, a non-boolean token only sets failed; otherwise a
    	    	    // MismatchedSetException is raised and handled by this method's catch.
    	    	    if (backtracking > 0) {failed = true; return retval;}
    	    	    MismatchedSetException mse = new MismatchedSetException(null,input);
    	    	    RecoverFromMismatchedSet(input,mse,FOLLOW_set_in_booleanLiteral0);    throw mse;
    	    	}


    	    }

    	    // stop equals start on success because exactly one token is consumed.
    	    retval.stop = input.LT(-1);
    	    if ( backtracking == 0 )
    	    {	retval.tree = (Antlr.Runtime.Tree.CommonTree)adaptor.RulePostProcessing(root_0);
    	    	adaptor.SetTokenBoundaries(retval.Tree, (IToken) retval.start, (IToken) retval.stop);}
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
            	Memoize(input, MINUS, booleanLiteral_StartIndex); 
            }
        }
        return retval;
    }
    // $ANTLR end booleanLiteral

    // $ANTLR start synpred4
    public void synpred4_fragment() {
        // fluid_script.g:77:7: ( statement )
        // fluid_script.g:77:7: statement
        {
        	// Speculative body of synpred4, which tests whether a full statement parses from here.
        	// It runs only through synpred4, so backtracking is above zero and only the failed
        	// flag matters.
        	PushFollow(FOLLOW_statement_in_synpred4223);
        	statement();
        	followingStackPointer_--;
        	if (failed) return ;

        }
    }
    // $ANTLR end synpred4

    // $ANTLR start synpred5
    public void synpred5_fragment() {
        // fluid_script.g:78:7: ( functionDeclaration )
        // fluid_script.g:78:7: functionDeclaration
        {
        	// Tests whether a functionDeclaration parses from the current position.
        	PushFollow(FOLLOW_functionDeclaration_in_synpred5227);
        	functionDeclaration();
        	followingStackPointer_--;
        	if (failed) return ;

        }
    }
    // $ANTLR end synpred5

    // $ANTLR start synpred15
    public void synpred15_fragment() {
        // fluid_script.g:136:11: ( 'else' statement )
        // fluid_script.g:136:11: 'else' statement
        {
        	// Tests token 92 followed by a statement, the 'else' statement branch of the rule
        	// comment; a mismatch on token 92 fails before statement is tried.
        	Match(input,92,FOLLOW_92_in_synpred15548); if (failed) return ;
        	PushFollow(FOLLOW_statement_in_synpred15550);
        	statement();
        	followingStackPointer_--;
        	if (failed) return ;

        }
    }
    // $ANTLR end synpred15

    // $ANTLR start synpred53
    public void synpred53_fragment() {
        {
        	// Tests whether a castExpression parses from here.
        	PushFollow(FOLLOW_castExpression_in_synpred531330);
        	castExpression();
        	followingStackPointer_--;
        	if (failed) return ;

        }
    }
    // $ANTLR end synpred53

    // $ANTLR start synpred59
    public void synpred59_fragment() {
        {
        	// A one-token test that succeeds only if the next token is an Identifier; it still
        	// uses the mark, run and rewind machinery.
        	Match(input,Identifier,FOLLOW_Identifier_in_synpred591474); if (failed) return ;

        }
    }
    // $ANTLR end synpred59

    // $ANTLR start synpred60
    public void synpred60_fragment() {
        {
        	// Succeeds only for a DOT immediately followed by an Identifier.
        	Match(input,DOT,FOLLOW_DOT_in_synpred601480); if (failed) return ;
        	Match(input,Identifier,FOLLOW_Identifier_in_synpred601482); if (failed) return ;

        }
    }
    // $ANTLR end synpred60

    // $ANTLR start synpred61
    public void synpred61_fragment() {
        {
        	// Tests whether an identifierSuffix parses from here.
        	PushFollow(FOLLOW_identifierSuffix_in_synpred611487);
        	identifierSuffix();
        	followingStackPointer_--;
        	if (failed) return ;

        }
    }
    // $ANTLR end synpred61

    // $ANTLR start synpred62
    public void synpred62_fragment() {
        {
        	// Tests whether an arrayCall parses from here.
        	PushFollow(FOLLOW_arrayCall_in_synpred621519);
        	arrayCall();
        	followingStackPointer_--;
        	if (failed) return ;

        }
    }
    // $ANTLR end synpred62

    // $ANTLR start synpred70
    public void synpred70_fragment() {
        {
        	// Matches type Identifier with the optional initializer like synpred72_fragment, but
        	// additionally requires SEMI at the end, so it succeeds only for a declaration
        	// terminated by SEMI.
        	PushFollow(FOLLOW_type_in_synpred701679);
        	type();
        	followingStackPointer_--;
        	if (failed) return ;
        	Match(input,Identifier,FOLLOW_Identifier_in_synpred701681); if (failed) return ;
        	// ( '=' expression )?
        	int alt48 = 2;
        	int LA48_0 = input.LA(1);
        	
        	if ( (LA48_0 == 81) )
        	{
        	    alt48 = 1;
        	}
        	switch (alt48) 
        	{
        	    case 1 :
        	        // '=' expression
        	        {
        	        	Match(input,81,FOLLOW_81_in_synpred701684); if (failed) return ;
        	        	PushFollow(FOLLOW_expression_in_synpred701686);
        	        	expression();
        	        	followingStackPointer_--;
        	        	if (failed) return ;

        	        }
        	        break;
        	
        	}

        	// This SEMI requirement is the only difference from synpred72_fragment; without it the
        	// two predicates would accept the same input.
        	Match(input,SEMI,FOLLOW_SEMI_in_synpred701690); if (failed) return ;

        }
    }
    // $ANTLR end synpred70

    // $ANTLR start synpred72
    public void synpred72_fragment() {
        // fluid_script.g:251:11: ( type Identifier ( '=' expression )? )
        // fluid_script.g:251:11: type Identifier ( '=' expression )?
        {
        	// Mirror of alternative 1 of localVariableDeclarationNoSemiColon without tree
        	// building. Nothing is required after the initializer, so the tokens that follow do
        	// not affect the outcome.
        	PushFollow(FOLLOW_type_in_synpred721738);
        	type();
        	followingStackPointer_--;
        	if (failed) return ;
        	Match(input,Identifier,FOLLOW_Identifier_in_synpred721740); if (failed) return ;
        	// fluid_script.g:251:27: ( '=' expression )?
        	int alt50 = 2;
        	int LA50_0 = input.LA(1);
        	
        	if ( (LA50_0 == 81) )
        	{
        	    alt50 = 1;
        	}
        	switch (alt50) 
        	{
        	    case 1 :
        	        // fluid_script.g:251:28: '=' expression
        	        {
        	        	Match(input,81,FOLLOW_81_in_synpred721743); if (failed) return ;
        	        	PushFollow(FOLLOW_expression_in_synpred721745);
        	        	expression();
        	        	followingStackPointer_--;
        	        	if (failed) return ;

        	        }
        	        break;
        	
        	}


        }
    }
    // $ANTLR end synpred72

    // $ANTLR start synpred70
    public bool synpred70() 
    {
        // Raising backtracking before the fragment puts every called rule into the no-throw,
        // no-tree mode and enables memoization for the duration of the trial.
        backtracking++;
        // Mark saves the stream position so that everything the fragment consumes can be undone.
        int start = input.Mark();
        try 
        {
            synpred70_fragment(); // can never throw exception
        }
        catch (RecognitionException re) 
        {
            // Rules called while backtracking set failed instead of throwing, so this handler is
            // not expected to run; if it does, the message goes to standard error and success is
            // still read from failed.
            Console.Error.WriteLine("impossible: "+re);
        }
        // success must be read before failed is cleared; the rewind and decrement then restore the
        // caller's position and mode, so a predicate never leaves input consumed.
        bool success = !failed;
        input.Rewind(start);
        backtracking--;
        // failed is reset so that a failed trial does not make the caller think its own parse
        // failed.
        failed = false;
        return success;
    }
    // $ANTLR end synpred70

    // $ANTLR start synpred59
    public bool synpred59() 
    {
        // Same mark, run and rewind protocol as synpred70, applied to the single Identifier test.
        backtracking++;
        int start = input.Mark();
        try 
        {
            synpred59_fragment(); // can never throw exception
        }
        catch (RecognitionException re) 
        {
            Console.Error.WriteLine("impossible: "+re);
        }
        bool success = !failed;
        input.Rewind(start);
        backtracking--;
        failed = false;
        return success;
    }
    // $ANTLR end synpred59

    // $ANTLR start synpred72
    public bool synpred72() 
    {
        // Called by localVariableDeclarationNoSemiColon. Even when that rule runs at backtracking
        // zero, the increment disables tree building and exceptions for the trial only, and the
        // decrement restores normal mode before alternative 1 or 2 parses for real.
        backtracking++;
        int start = input.Mark();
        try 
        {
            synpred72_fragment(); // can never throw exception
        }
        catch (RecognitionException re) 
        {
            Console.Error.WriteLine("impossible: "+re);
        }
        bool success = !failed;
        // Rewinding here is what lets the chosen alternative re-read type and Identifier from the
        // same start token.
        input.Rewind(start);
        backtracking--;
        failed = false;
        return success;
    }
    // $ANTLR end synpred72

    // $ANTLR start synpred62
    public bool synpred62() 
    {
        // Same protocol for the arrayCall test.
        backtracking++;
        int start = input.Mark();
        try 
        {
            synpred62_fragment(); // can never throw exception
        }
        catch (RecognitionException re) 
        {
            Console.Error.WriteLine("impossible: "+re);
        }
        bool success = !failed;
        input.Rewind(start);
        backtracking--;
        failed = false;
        return success;
    }
    // $ANTLR end synpred62

    // $ANTLR start synpred53
    public bool synpred53() 
    {
        // Same protocol for the castExpression test.
        backtracking++;
        int start = input.Mark();
        try 
        {
            synpred53_fragment(); // can never throw exception
        }
        catch (RecognitionException re) 
        {
            Console.Error.WriteLine("impossible: "+re);
        }
        bool success = !failed;
        input.Rewind(start);
        backtracking--;
        failed = false;
        return success;
    }
    // $ANTLR end synpred53

    // $ANTLR start synpred5
    public bool synpred5() 
    {
        // Same protocol for the functionDeclaration test.
        backtracking++;
        int start = input.Mark();
        try 
        {
            synpred5_fragment(); // can never throw exception
        }
        catch (RecognitionException re) 
        {
            Console.Error.WriteLine("impossible: "+re);
        }
        bool success = !failed;
        input.Rewind(start);
        backtracking--;
        failed = false;
        return success;
    }
    // $ANTLR end synpred5

    // $ANTLR start synpred61
    public bool synpred61() 
    {
        // Same protocol for the identifierSuffix test.
        backtracking++;
        int start = input.Mark();
        try 
        {
            synpred61_fragment(); // can never throw exception
        }
        catch (RecognitionException re) 
        {
            Console.Error.WriteLine("impossible: "+re);
        }
        bool success = !failed;
        input.Rewind(start);
        backtracking--;
        failed = false;
        return success;
    }
    // $ANTLR end synpred61

    // $ANTLR start synpred4
    public bool synpred4() 
    {
        // Same protocol for the statement test.
        backtracking++;
        int start = input.Mark();
        try 
        {
            synpred4_fragment(); // can never throw exception
        }
        catch (RecognitionException re) 
        {
            Console.Error.WriteLine("impossible: "+re);
        }
        bool success = !failed;
        input.Rewind(start);
        backtracking--;
        failed = false;
        return success;
    }
    // $ANTLR end synpred4

    // $ANTLR start synpred15
    public bool synpred15() 
    {
        // Same protocol for the token 92 plus statement test.
        backtracking++;
        int start = input.Mark();
        try 
        {
            synpred15_fragment(); // can never throw exception
        }
        catch (RecognitionException re) 
        {
            Console.Error.WriteLine("impossible: "+re);
        }
        bool success = !failed;
        input.Rewind(start);
        backtracking--;
        failed = false;
        return success;
    }
    // $ANTLR end synpred15

    // $ANTLR start synpred60
    public bool synpred60() 
    {
        // Same protocol for the DOT Identifier test; the result depends only on the two tokens and
        // leaves input untouched.
        backtracking++;
        int start = input.Mark();
        try 
        {
            synpred60_fragment(); // can never throw exception
        }
        catch (RecognitionException re) 
        {
            Console.Error.WriteLine("impossible: "+re);
        }
        bool success = !failed;
        input.Rewind(start);
        backtracking--;
        failed = false;
        return success;
    }
    // $ANTLR end synpred60
}
