/*
 * Parses three pieces of a script's declarations from a token stream: the return part of a
 * function signature, record declarations and constant declarations. Each becomes a small AST
 * subtree built through the shared tree adaptor. functionReturn picks one of three forms from a
 * single lookahead token and, for the bracketed form, calls functionReturnValue once per element.
 * recordDeclaration loops over recordMember, and all of them rely on type() while
 * constantDeclaration also uses literal(). Each method checks the memo table when backtracking,
 * matches tokens, collects the matched pieces in rewrite streams and builds the output tree only
 * when backtracking is zero. Recognition errors are reported and recovered inside each method,
 * except while backtracking, when the shared failed flag is set and the method returns early so
 * the caller can try another path.
 */
using System;
using Antlr.Runtime;
using Antlr.Runtime.Tree;

public partial class fluid_scriptParser : Parser {

        /// <summary>
        /// Produces one of three results: no tree for the empty form, a single RETURNVALUE subtree
        /// for a bare type, or a flat list of RETURNVALUE subtrees for the bracketed form. Which
        /// form applies is decided entirely by the next token, with no backtracking inside the
        /// rule.
        /// </summary>
        public fluid_scriptParser.functionReturn_return functionReturn() { // throws RecognitionException
        fluid_scriptParser.functionReturn_return retval = new fluid_scriptParser.functionReturn_return();
        // The first token of the rule is kept so SetTokenBoundaries can later tie the finished
        // tree to the source span.
        retval.start = input.LT(1);

        // The token index before anything is consumed; the finally block memoizes under this
        // index, so a later speculative attempt at the same spot can reuse the outcome.
        int functionReturn_StartIndex = input.Index();
        CommonTree root_0 = null;

        fluid_scriptParser.type_return y = default(fluid_scriptParser.type_return);

        fluid_scriptParser.functionReturnValue_return functionReturnValue1 = default(fluid_scriptParser.functionReturnValue_return);

        fluid_scriptParser.functionReturnValue_return functionReturnValue2 = default(fluid_scriptParser.functionReturnValue_return);

        // Type subtrees are buffered here instead of being attached directly, because the rewrite
        // for the bare-type form wraps them in a new RETURNVALUE root.
        RewriteRuleSubtreeStream stream_type = new RewriteRuleSubtreeStream(adaptor,"rule type");
        try {
            // While backtracking, a rule already tried at this index (memo slot 6) is skipped
            // using the stored result, and nothing is parsed again.
            if ( (backtracking > 0) && AlreadyParsedRule(input, 6) ) 
            {
            	return retval; 
            }
            // ScriptEngine\\script.g:74:2: ( | type -> ^( RETURNVALUE type ) | '[' functionReturnValue ( ',' functionReturnValue )* ']' )
            int alt8 = 3;
            // One token of lookahead picks the form; alt8 is 1 for empty, 2 for a bare type and 3
            // for the bracketed list, matching the order in the rule comment above.
            switch ( input.LA(1) ) 
            {
            // Only token 81 selects the empty form, so the empty return is accepted only when that
            // token follows; nothing is consumed here.
            case 81:
            	{
                alt8 = 1;
                }
                break;
            // Identifier and token types 100 through 107 are the tokens that can begin a type, the
            // same set recordDeclaration tests before each member.
            case Identifier:
            case 100:
            case 101:
            case 102:
            case 103:
            case 104:
            case 105:
            case 106:
            case 107:
            	{
                alt8 = 2;
                }
                break;
            case 85:
            	{
                alt8 = 3;
                }
                break;
            	default: 
            	    // Any other token is a dead end. While speculating, this sets failed and
            	    // returns without an exception; otherwise NoViableAltException is thrown and
            	    // caught by this method's own catch block.
            	    if ( backtracking > 0 ) {failed = true; return retval;}
            	    NoViableAltException nvae_d8s0 =
            	        new NoViableAltException("74:1: functionReturn : ( | type -> ^( RETURNVALUE type ) | '[' functionReturnValue ( ',' functionReturnValue )* ']' );", 8, 0, input);

            	    throw nvae_d8s0;
            }

            switch (alt8) 
            {
                case 1 :
                    // ScriptEngine\\script.g:75:4: 
                    {
                    	// A nil root with no children; after RulePostProcessing the empty form
                    	// yields a null tree rather than an empty node.
                    	root_0 = (CommonTree)adaptor.GetNilNode();

                    }
                    break;
                case 2 :
                    // ScriptEngine\\script.g:79:4: type
                    {
                    	// Pushes the follow set used for error recovery inside type(); the
                    	// decrement after the call pops it again, so each PushFollow must be
                    	// paired with exactly one decrement.
                    	PushFollow(FOLLOW_type_in_functionReturn366);
                    	y = type();
                    	followingStackPointer_--;
                    	if (failed) return retval;
                    	// Trees are collected only on a real parse, since no trees are built while
                    	// backtracking.
                    	if ( backtracking == 0 ) stream_type.Add(((RuleReturnScope)y).Tree);

                    	// AST REWRITE
                    	// elements:   type
                    	// rule labels: retval
                    	if ( backtracking == 0 )
                    	{   
                    	retval.tree = root_0;
                    	RewriteRuleSubtreeStream stream_retval = new RewriteRuleSubtreeStream(adaptor, "token retval", retval!=null ? retval.tree : null);

                    	// The rewrite discards root_0 and starts from a fresh nil node, so only
                    	// the constructed RETURNVALUE subtree ends up in the result.
                    	root_0 = (CommonTree)adaptor.GetNilNode();
                    	// 80:4: -> ^( RETURNVALUE type )
                    	{
                    	    // ScriptEngine\\script.g:81:5: ^( RETURNVALUE type )
                    	    {
                    	    CommonTree root_1 = (CommonTree)adaptor.GetNilNode();
                    	    // BecomeRoot makes the new RETURNVALUE node the parent, giving the
                    	    // shape RETURNVALUE with the type as its single child.
                    	    root_1 = (CommonTree)adaptor.BecomeRoot((CommonTree)adaptor.Create(RETURNVALUE, "RETURNVALUE"), root_1);

                    	    adaptor.AddChild(root_1, stream_type.Next());

                    	    adaptor.AddChild(root_0, root_1);
                    	    }

                    	}

                    	retval.tree = root_0;}
                    }
                    break;
                case 3 :
                    // ScriptEngine\\script.g:82:4: '[' functionReturnValue ( ',' functionReturnValue )* ']'
                    {
                    	// The bracketed form has no rewrite: each element's tree is added straight
                    	// under this nil root, so the result is a flat list with no enclosing
                    	// node.
                    	root_0 = (CommonTree)adaptor.GetNilNode();

                    	input.LT(1);
                    	Match(input,85,FOLLOW_85_in_functionReturn379); if (failed) return retval;
                    	PushFollow(FOLLOW_functionReturnValue_in_functionReturn382);
                    	functionReturnValue1 = functionReturnValue();
                    	followingStackPointer_--;
                    	if (failed) return retval;
                    	// Each element arrives already shaped as RETURNVALUE(type Identifier) by
                    	// functionReturnValue; for a list of two elements root_0 ends up with two
                    	// RETURNVALUE children.
                    	if ( backtracking == 0 ) adaptor.AddChild(root_0, functionReturnValue1.Tree);
                    	// ScriptEngine\\script.g:82:28: ( ',' functionReturnValue )*
                    	bool more7 = true;
                    	// Repeats as long as a separator follows an element; one element with no
                    	// separator is also valid.
                    	while (more7) 
                    	{
                    	    int alt7 = 2;
                    	    int LA7_0 = input.LA(1);
                    	    
                    	    // Token 84 is the separator that starts another element; any other
                    	    // token ends the loop and leaves the closing token to be matched.
                    	    if ( (LA7_0 == 84) )
                    	    {
                    	        alt7 = 1;
                    	    }
                    	    
                    	    switch (alt7) 
                    		{
                    			case 1 :
                    			    // ScriptEngine\\script.g:82:29: ',' functionReturnValue
                    			    {
                    			    	input.LT(1);
                    			    	Match(input,84,FOLLOW_84_in_functionReturn385); if (failed) return retval;
                    			    	PushFollow(FOLLOW_functionReturnValue_in_functionReturn388);
                    			    	functionReturnValue2 = functionReturnValue();
                    			    	followingStackPointer_--;
                    			    	if (failed) return retval;
                    			    	if ( backtracking == 0 ) adaptor.AddChild(root_0, functionReturnValue2.Tree);

                    			    }
                    			    break;

                    			default:
                    			    // Leaving the loop here does not check what the token is; a
                    			    // wrong token is caught by the Match for the closing token
                    			    // below.
                    			    more7 = false;
                    			    break;
                    	    }
                    	}

                    	input.LT(1);
                    	// Token 86 closes the list. The bracket and separator tokens are matched
                    	// but never added to the tree.
                    	Match(input,86,FOLLOW_86_in_functionReturn392); if (failed) return retval;

                    }
                    break;

            }
            // LT(-1) is the last token consumed, which marks the end of the rule's source span.
            retval.stop = input.LT(-1);

            if ( backtracking == 0 )
            {	retval.tree = (CommonTree)adaptor.RulePostProcessing(root_0);
            	adaptor.SetTokenBoundaries(retval.Tree, retval.start, retval.stop);}
        }

            catch (RecognitionException e) 
            {
            	// Errors are reported and then Recover skips input to resynchronise; the caller
            	// still gets retval, whose tree may be null or incomplete.
            	ReportError(e);
            	Recover(input, e);
            }
        finally 
    	{
            if ( backtracking > 0 ) 
            {
            	// Runs even after a failure, so a failed speculative attempt is remembered too and
            	// is not retried at this index.
            	Memoize(input, 6, functionReturn_StartIndex); 
            }
        }
        return retval;
    }

    // $ANTLR start functionReturnValue
    // ScriptEngine\\script.g:85:1: functionReturnValue : type Identifier -> ^( RETURNVALUE type Identifier ) ;
    public fluid_scriptParser.functionReturnValue_return functionReturnValue() { // throws RecognitionException
		// Parses one list element, a type followed by a name, and rewrites it as RETURNVALUE with
		// the type and the Identifier token as its two children, in that order.
		fluid_scriptParser.functionReturnValue_return retval = new fluid_scriptParser.functionReturnValue_return();
        retval.start = input.LT(1);

        int functionReturnValue_StartIndex = input.Index();
        CommonTree root_0 = null;

        IToken y = null;
        fluid_scriptParser.type_return type3 = default(fluid_scriptParser.type_return);


        RewriteRuleTokenStream stream_Identifier = new RewriteRuleTokenStream(adaptor,"token Identifier");
        RewriteRuleSubtreeStream stream_type = new RewriteRuleSubtreeStream(adaptor,"rule type");
        try {
            if ( (backtracking > 0) && AlreadyParsedRule(input, 7) ) 
            {
            	return retval; 
            }
            // ScriptEngine\\script.g:86:2: ( type Identifier -> ^( RETURNVALUE type Identifier ) )
            // ScriptEngine\\script.g:87:2: type Identifier
            {
            	PushFollow(FOLLOW_type_in_functionReturnValue405);
            	type3 = type();
            	followingStackPointer_--;
            	if (failed) return retval;
            	if ( backtracking == 0 ) stream_type.Add(((RuleReturnScope)type3).Tree);
            	// The name token is captured before Match consumes it, because Match moves the
            	// stream past it.
            	y=(IToken)input.LT(1);
            	Match(input,Identifier,FOLLOW_Identifier_in_functionReturnValue407); if (failed) return retval; 
            	if ( backtracking == 0 ) stream_Identifier.Add(y);


            	// AST REWRITE
            	// elements:   type, Identifier
            	// rule labels: retval
            	if ( backtracking == 0 )
            	{   
            	retval.tree = root_0;
            	RewriteRuleSubtreeStream stream_retval = new RewriteRuleSubtreeStream(adaptor, "token retval", retval!=null ? retval.tree : null);

            	root_0 = (CommonTree)adaptor.GetNilNode();
            	// 89:2: -> ^( RETURNVALUE type Identifier )
            	{
            	    // ScriptEngine\\script.g:90:3: ^( RETURNVALUE type Identifier )
            	    {
            	    CommonTree root_1 = (CommonTree)adaptor.GetNilNode();
            	    // Shares the RETURNVALUE node type with the bare-type form in functionReturn;
            	    // the two differ only in whether a second child, the name, is present.
            	    root_1 = (CommonTree)adaptor.BecomeRoot((CommonTree)adaptor.Create(RETURNVALUE, "RETURNVALUE"), root_1);

            	    adaptor.AddChild(root_1, stream_type.Next());
            	    // Each stream holds exactly one element here, so each Next call returns the
            	    // single type tree or name token collected above.
            	    adaptor.AddChild(root_1, stream_Identifier.Next());

            	    adaptor.AddChild(root_0, root_1);
            	    }

            	}

            	retval.tree = root_0;}
            }

            retval.stop = input.LT(-1);

            if ( backtracking == 0 )
            {	retval.tree = (CommonTree)adaptor.RulePostProcessing(root_0);
            	adaptor.SetTokenBoundaries(retval.Tree, retval.start, retval.stop);}
        }

            catch (RecognitionException e) 
            {
            	ReportError(e);
            	Recover(input, e);
            }
        finally 
    	{
            if ( backtracking > 0 ) 
            {
            	Memoize(input, 7, functionReturnValue_StartIndex); 
            }
        }
        return retval;
    }

    // $ANTLR start recordDeclaration
    // recordDeclaration -> ^( RECORD Identifier ( recordMember )+ )
    public fluid_scriptParser.recordDeclaration_return recordDeclaration() { // throws RecognitionException
        // Parses token 87, a name, token 88, one or more members and token 89, then builds RECORD
        // with the name followed by every member subtree in source order. The four delimiter
        // tokens are kept in streams but left out of the output tree.
        fluid_scriptParser.recordDeclaration_return retval = new fluid_scriptParser.recordDeclaration_return();
        retval.start = input.LT(1);

        int recordDeclaration_StartIndex = input.Index();
        CommonTree root_0 = null;

        IToken recordToken = null;
        IToken nameToken = null;
        IToken openToken = null;
        IToken closeToken = null;
        fluid_scriptParser.recordMember_return recordMember4 = default(fluid_scriptParser.recordMember_return);

        RewriteRuleTokenStream stream_Identifier = new RewriteRuleTokenStream(adaptor,"token Identifier");
        RewriteRuleTokenStream stream_87 = new RewriteRuleTokenStream(adaptor,"token 87");
        RewriteRuleTokenStream stream_88 = new RewriteRuleTokenStream(adaptor,"token 88");
        RewriteRuleTokenStream stream_89 = new RewriteRuleTokenStream(adaptor,"token 89");
        RewriteRuleSubtreeStream stream_recordMember = new RewriteRuleSubtreeStream(adaptor,"rule recordMember");
        try {
            if ( (backtracking > 0) && AlreadyParsedRule(input, 8) ) 
            {
            	return retval; 
            }
            {
            	recordToken = input.LT(1);
            	// Each token is read with LT(1) before Match so it can be pushed into its rewrite
            	// stream afterwards.
            	Match(input,87,FOLLOW_87_in_recordDeclaration429); if (failed) return retval;
            	if ( backtracking == 0 ) stream_87.Add(recordToken);
            	nameToken = input.LT(1);
            	Match(input,Identifier,FOLLOW_Identifier_in_recordDeclaration431); if (failed) return retval;
            	if ( backtracking == 0 ) stream_Identifier.Add(nameToken);
            	openToken = input.LT(1);
            	Match(input,88,FOLLOW_88_in_recordDeclaration433); if (failed) return retval;
            	if ( backtracking == 0 ) stream_88.Add(openToken);
            	// ( recordMember )+
            	int cnt9 = 0;
            	// cnt9 counts the members parsed so far, and the loop exits only through the break
            	// or an early return or exception in the branch below.
            	while (true) 
            	{
            	    int alt9 = 2;
            	    int LA9_0 = input.LA(1);
            	    
            	    // A member starts with a type, so the same start set as in functionReturn
            	    // decides whether another member follows.
            	    if ( (LA9_0 == Identifier || (LA9_0 >= 100 && LA9_0 <= 107)) )
            	    {
            	        alt9 = 1;
            	    }
            	    
            	    if (alt9 == 1) 
            		{
            	    	PushFollow(FOLLOW_recordMember_in_recordDeclaration436);
            	    	recordMember4 = recordMember();
            	    	followingStackPointer_--;
            	    	if (failed) return retval;
            	    	if ( backtracking == 0 ) stream_recordMember.Add(((RuleReturnScope)recordMember4).Tree);
            	    }
            	    else
            	    {
            	        // The loop stops once at least one member has been seen; with three
            	        // members, cnt9 reaches 3 and the next token that cannot start a type ends
            	        // the loop.
            	        if ( cnt9 >= 1 ) break;
            	        // Zero members is an error: a failure flag while speculating, or otherwise
            	        // an EarlyExitException handled by this method's catch.
            	        if ( backtracking > 0 ) {failed = true; return retval;}
            	        EarlyExitException eee9 =
            	            new EarlyExitException(9, input);
            	        throw eee9;
            	    }
            	    // Counting happens after a member is parsed, so cnt9 is still 0 at the first
            	    // check when the record body opens with a token that cannot start a type.
            	    cnt9++;
            	}

            	closeToken = input.LT(1);
            	// The closing token must follow the last member directly; any other token here
            	// fails the match.
            	Match(input,89,FOLLOW_89_in_recordDeclaration440); if (failed) return retval;
            	if ( backtracking == 0 ) stream_89.Add(closeToken);


            	// AST REWRITE
            	// elements:   Identifier, recordMember
            	// rule labels: retval
            	if ( backtracking == 0 )
            	{   
            	retval.tree = root_0;
            	RewriteRuleSubtreeStream stream_retval = new RewriteRuleSubtreeStream(adaptor, "token retval", retval!=null ? retval.tree : null);

            	root_0 = (CommonTree)adaptor.GetNilNode();
            	// -> ^( RECORD Identifier ( recordMember )+ )
            	{
            	    CommonTree root_1 = (CommonTree)adaptor.GetNilNode();
            	    root_1 = (CommonTree)adaptor.BecomeRoot((CommonTree)adaptor.Create(RECORD, "RECORD"), root_1);

            	    // The record name is the first child of RECORD, ahead of all members.
            	    adaptor.AddChild(root_1, stream_Identifier.Next());
            	    // The rewrite itself also insists on at least one member, matching the
            	    // one-or-more rule.
            	    if ( !(stream_recordMember.HasNext()) ) {
            	        throw new RewriteEarlyExitException();
            	    }
            	    // Drains the stream so every collected member, not just the first, becomes a
            	    // child of RECORD.
            	    while ( stream_recordMember.HasNext() )
            	    {
            	        adaptor.AddChild(root_1, stream_recordMember.Next());
            	    }
            	    // Reset rewinds the stream's cursor once it has been drained.
            	    stream_recordMember.Reset();

            	    adaptor.AddChild(root_0, root_1);
            	}

            	retval.tree = root_0;}
            }

            retval.stop = input.LT(-1);

            if ( backtracking == 0 )
            {	retval.tree = (CommonTree)adaptor.RulePostProcessing(root_0);
            	adaptor.SetTokenBoundaries(retval.Tree, retval.start, retval.stop);}
        }

            catch (RecognitionException e) 
            {
            	ReportError(e);
            	Recover(input, e);
            }
        finally 
    	{
            if ( backtracking > 0 ) 
            {
            	Memoize(input, 8, recordDeclaration_StartIndex); 
            }
        }
        return retval;
    }

    // $ANTLR start recordMember
    // recordMember : type Identifier SEMI -> ^( MEMBER type Identifier )
    public fluid_scriptParser.recordMember_return recordMember() { // throws RecognitionException
        // Parses a type, a name and SEMI and rewrites them as MEMBER with two children, the type
        // then the name; the semicolon is matched but not kept in the tree.
        fluid_scriptParser.recordMember_return retval = new fluid_scriptParser.recordMember_return();
        retval.start = input.LT(1);

        int recordMember_StartIndex = input.Index();
        CommonTree root_0 = null;

        IToken nameToken = null;
        IToken semiToken = null;
        fluid_scriptParser.type_return type5 = default(fluid_scriptParser.type_return);

        RewriteRuleTokenStream stream_SEMI = new RewriteRuleTokenStream(adaptor,"token SEMI");
        RewriteRuleTokenStream stream_Identifier = new RewriteRuleTokenStream(adaptor,"token Identifier");
        RewriteRuleSubtreeStream stream_type = new RewriteRuleSubtreeStream(adaptor,"rule type");
        try {
            if ( (backtracking > 0) && AlreadyParsedRule(input, 9) ) 
            {
            	return retval; 
            }
            {
            	PushFollow(FOLLOW_type_in_recordMember463);
            	type5 = type();
            	followingStackPointer_--;
            	if (failed) return retval;
            	if ( backtracking == 0 ) stream_type.Add(((RuleReturnScope)type5).Tree);
            	nameToken = input.LT(1);
            	Match(input,Identifier,FOLLOW_Identifier_in_recordMember465); if (failed) return retval;
            	if ( backtracking == 0 ) stream_Identifier.Add(nameToken);
            	semiToken = input.LT(1);
            	// A missing semicolon after the name fails this member, which in turn stops
            	// recordDeclaration at that point.
            	Match(input,SEMI,FOLLOW_SEMI_in_recordMember467); if (failed) return retval;
            	if ( backtracking == 0 ) stream_SEMI.Add(semiToken);


            	// AST REWRITE
            	// elements:   type, Identifier
            	// rule labels: retval
            	if ( backtracking == 0 )
            	{   
            	retval.tree = root_0;
            	RewriteRuleSubtreeStream stream_retval = new RewriteRuleSubtreeStream(adaptor, "token retval", retval!=null ? retval.tree : null);

            	root_0 = (CommonTree)adaptor.GetNilNode();
            	// -> ^( MEMBER type Identifier )
            	{
            	    CommonTree root_1 = (CommonTree)adaptor.GetNilNode();
            	    // The resulting MEMBER node is what recordDeclaration collects and attaches
            	    // under RECORD.
            	    root_1 = (CommonTree)adaptor.BecomeRoot((CommonTree)adaptor.Create(MEMBER, "MEMBER"), root_1);

            	    adaptor.AddChild(root_1, stream_type.Next());
            	    adaptor.AddChild(root_1, stream_Identifier.Next());

            	    adaptor.AddChild(root_0, root_1);
            	}

            	retval.tree = root_0;}
            }

            retval.stop = input.LT(-1);

            if ( backtracking == 0 )
            {	retval.tree = (CommonTree)adaptor.RulePostProcessing(root_0);
            	adaptor.SetTokenBoundaries(retval.Tree, retval.start, retval.stop);}
        }

            catch (RecognitionException e) 
            {
            	ReportError(e);
            	Recover(input, e);
            }
        finally 
    	{
            if ( backtracking > 0 ) 
            {
            	Memoize(input, 9, recordMember_StartIndex); 
            }
        }
        return retval;
    }

    // $ANTLR start constantDeclaration
    // constantDeclaration -> ^( CONSTANT type Identifier literal ( MINUS )? )
    public fluid_scriptParser.constantDeclaration_return constantDeclaration() { // throws RecognitionException
        // Parses token 90, a type, a name, token 81, an optional MINUS, a literal and SEMI, and
        // builds CONSTANT with children type, name, literal and, only if a minus sign was present,
        // MINUS.
        fluid_scriptParser.constantDeclaration_return retval = new fluid_scriptParser.constantDeclaration_return();
        retval.start = input.LT(1);

        int constantDeclaration_StartIndex = input.Index();
        CommonTree root_0 = null;

        IToken constToken = null;
        IToken nameToken = null;
        IToken assignToken = null;
        IToken minusToken = null;
        IToken semiToken = null;
        fluid_scriptParser.type_return type6 = default(fluid_scriptParser.type_return);

        fluid_scriptParser.literal_return literal7 = default(fluid_scriptParser.literal_return);

        RewriteRuleTokenStream stream_MINUS = new RewriteRuleTokenStream(adaptor,"token MINUS");
        RewriteRuleTokenStream stream_90 = new RewriteRuleTokenStream(adaptor,"token 90");
        RewriteRuleTokenStream stream_SEMI = new RewriteRuleTokenStream(adaptor,"token SEMI");
        RewriteRuleTokenStream stream_81 = new RewriteRuleTokenStream(adaptor,"token 81");
        RewriteRuleTokenStream stream_Identifier = new RewriteRuleTokenStream(adaptor,"token Identifier");
        RewriteRuleSubtreeStream stream_type = new RewriteRuleSubtreeStream(adaptor,"rule type");
        RewriteRuleSubtreeStream stream_literal = new RewriteRuleSubtreeStream(adaptor,"rule literal");
        try {
            if ( (backtracking > 0) && AlreadyParsedRule(input, 10) ) 
            {
            	return retval; 
            }
            {
            	constToken = input.LT(1);
            	// The leading token 90 is required; a constant cannot begin directly with its
            	// type.
            	Match(input,90,FOLLOW_90_in_constantDeclaration488); if (failed) return retval;
            	if ( backtracking == 0 ) stream_90.Add(constToken);
            	PushFollow(FOLLOW_type_in_constantDeclaration490);
            	type6 = type();
            	followingStackPointer_--;
            	if (failed) return retval;
            	if ( backtracking == 0 ) stream_type.Add(((RuleReturnScope)type6).Tree);
            	nameToken = input.LT(1);
            	Match(input,Identifier,FOLLOW_Identifier_in_constantDeclaration492); if (failed) return retval;
            	if ( backtracking == 0 ) stream_Identifier.Add(nameToken);
            	assignToken = input.LT(1);
            	Match(input,81,FOLLOW_81_in_constantDeclaration494); if (failed) return retval;
            	if ( backtracking == 0 ) stream_81.Add(assignToken);
            	// ( MINUS )?
            	int alt10 = 2;
            	int LA10_0 = input.LA(1);

            	// A single lookahead decides whether a minus sign precedes the literal; when it is
            	// absent nothing is consumed and the literal is parsed at once.
            	if ( (LA10_0 == MINUS) )
            	{
            	    alt10 = 1;
            	}

            	if (alt10 == 1)
            	{
            	    minusToken = input.LT(1);
            	    Match(input,MINUS,FOLLOW_MINUS_in_constantDeclaration496); if (failed) return retval;
            	    if ( backtracking == 0 ) stream_MINUS.Add(minusToken);
            	}

            	PushFollow(FOLLOW_literal_in_constantDeclaration499);
            	literal7 = literal();
            	followingStackPointer_--;
            	if (failed) return retval;
            	if ( backtracking == 0 ) stream_literal.Add(((RuleReturnScope)literal7).Tree);
            	semiToken = input.LT(1);
            	Match(input,SEMI,FOLLOW_SEMI_in_constantDeclaration501); if (failed) return retval;
            	if ( backtracking == 0 ) stream_SEMI.Add(semiToken);


            	// AST REWRITE
            	// elements:   type, Identifier, literal, MINUS
            	// rule labels: retval
            	if ( backtracking == 0 )
            	{   
            	retval.tree = root_0;
            	RewriteRuleSubtreeStream stream_retval = new RewriteRuleSubtreeStream(adaptor, "token retval", retval!=null ? retval.tree : null);

            	root_0 = (CommonTree)adaptor.GetNilNode();
            	// -> ^( CONSTANT type Identifier literal ( MINUS )? )
            	{
            	    CommonTree root_1 = (CommonTree)adaptor.GetNilNode();
            	    // The keyword, assignment and semicolon tokens are matched but left out; only
            	    // type, name, literal and the optional sign become children.
            	    root_1 = (CommonTree)adaptor.BecomeRoot((CommonTree)adaptor.Create(CONSTANT, "CONSTANT"), root_1);

            	    adaptor.AddChild(root_1, stream_type.Next());
            	    adaptor.AddChild(root_1, stream_Identifier.Next());
            	    adaptor.AddChild(root_1, stream_literal.Next());
            	    // The sign is placed after the literal even though it comes before it in the
            	    // source. A negated constant has four children, with MINUS last; an unsigned
            	    // one has three. Code reading the tree must check the child count rather than
            	    // expect MINUS ahead of the literal.
            	    if ( stream_MINUS.HasNext() )
            	    {
            	        adaptor.AddChild(root_1, stream_MINUS.Next());
            	    }
            	    // Rewinds the sign stream's cursor after the optional use, whether or not a
            	    // MINUS was present.
            	    stream_MINUS.Reset();

            	    adaptor.AddChild(root_0, root_1);
            	}

            	retval.tree = root_0;}
            }

            retval.stop = input.LT(-1);

            if ( backtracking == 0 )
            {	retval.tree = (CommonTree)adaptor.RulePostProcessing(root_0);
            	adaptor.SetTokenBoundaries(retval.Tree, retval.start, retval.stop);}
        }

            catch (RecognitionException e) 
            {
            	// As in the other rules, errors stop here, and the caller receives retval even
            	// though its tree may be missing.
            	ReportError(e);
            	Recover(input, e);
            }
        finally 
    	{
            if ( backtracking > 0 ) 
            {
            	// Memo slot 10 belongs to this rule, just as slots 6 to 9 belong to the four rules
            	// above, so each rule's results are stored separately for the same start index.
            	Memoize(input, 10, constantDeclaration_StartIndex); 
            }
        }
        // The caller reads Tree from this object, and start and stop give the token span the
        // constant covered in the source.
        return retval;
    }
}
