/*
 * Parses the top level of a script and the pieces of a function signature into an AST. `program`
 * reads its parts in a fixed order: imports, then record or constant declarations, then statements
 * and function declarations in any mix, then end of input. It delegates each part to its own rule
 * method and hangs every returned subtree under one root. `importDeclaration`,
 * `functionDeclaration`, `functionParameters` and `functionParameter` match tokens from the shared
 * `input` stream and reshape what they matched into IMPORT, FUNCTION and PARAMETER nodes. All
 * rules share the `backtracking` depth, the `failed` flag and the follow stack, and memoize by
 * rule number when called speculatively.
 */
using System;
using Antlr.Runtime;
using IList 		= System.Collections.IList;
using ArrayList 	= System.Collections.ArrayList;

using IDictionary	= System.Collections.IDictionary;
using Hashtable 	= System.Collections.Hashtable;


using Antlr.Runtime.Tree;

public partial class fluid_scriptParser : Parser
{
    /// <summary>
    /// Entry rule for a whole script; returns the tree built from every top-level part, or, after a
    /// recognition error, a result whose tree was never assigned.
    /// </summary>
    public fluid_scriptParser.program_return program()
    {   
        fluid_scriptParser.program_return retval = new fluid_scriptParser.program_return();
        // The first token is kept so the finished tree can be tagged with the span of tokens it
        // covers.
        retval.start = input.LT(1);
    	// Position where the rule began; it is the key under which this attempt is memoized while
    	// backtracking.
    	int program_StartIndex = input.Index();
        CommonTree root_0 = null;
    
        fluid_scriptParser.importDeclaration_return importDeclaration2 = default(fluid_scriptParser.importDeclaration_return);
    
        fluid_scriptParser.recordDeclaration_return recordDeclaration3 = default(fluid_scriptParser.recordDeclaration_return);
    
        fluid_scriptParser.constantDeclaration_return constantDeclaration4 = default(fluid_scriptParser.constantDeclaration_return);
    
        fluid_scriptParser.statement_return statement5 = default(fluid_scriptParser.statement_return);
    
        fluid_scriptParser.functionDeclaration_return functionDeclaration6 = default(fluid_scriptParser.functionDeclaration_return);
    
        try 
    	{
    	    // During speculative parsing, a rule already tried at this position (memo slot 1) is
    	    // skipped instead of parsed again.
    	    if ( (backtracking > 0) && AlreadyParsedRule(input, 1) ) 
    	    {
    	    	return retval; 
    	    }
            // ( importDeclaration )* ( recordDeclaration | constantDeclaration )* ( statement | functionDeclaration )* EOF
            {
            	// A nil root collects the parts as a flat list; post-processing later turns a root
            	// with a single child into that child.
            	root_0 = (CommonTree)adaptor.GetNilNode();
            	
            	// ( importDeclaration )*
            	do 
            	{
            	    int alt1 = 2;
            	    int LA1_0 = input.LA(1);
            	    
            	    // Only token type 80 can begin an import, so the loop stops at the first other
            	    // token.
            	    if ( (LA1_0 == 80) )
            	    {
            	        alt1 = 1;
            	    }
            	    
            	    if ( alt1 != 1 )
            	    {
            	        break;
            	    }
            	    
            	    // The follow set is pushed for error recovery inside the called rule and
            	    // popped by the decrement right after it returns.
            	    PushFollow(FOLLOW_importDeclaration_in_program208);
            	    importDeclaration2 = importDeclaration();
            	    followingStackPointer_--;
            	    // `failed` is set by a mismatch while backtracking; the rule then returns at
            	    // once with a partial result.
            	    if (failed) return retval;
            	    // Trees are only built on a real parse; speculative passes just check that the
            	    // input matches.
            	    if ( backtracking == 0 ) adaptor.AddChild(root_0, importDeclaration2.Tree);
            	} while (true);
            	
            	// ( recordDeclaration | constantDeclaration )*
            	do 
            	{
            	    // Alternative 1 is a record declaration (token 87) and alternative 2 a
            	    // constant declaration (token 90); any other token leaves the default 3 and
            	    // ends the loop. A record or constant appearing after the first statement is
            	    // therefore not accepted here.
            	    int alt3 = 3;
            	    int LA3_0 = input.LA(1);
            	    
            	    if ( (LA3_0 == 87) )
            	    {
            	        alt3 = 1;
            	    }
            	    else if ( (LA3_0 == 90) )
            	    {
            	        alt3 = 2;
            	    }
            	    
            	    if ( alt3 == 1 )
            	    {
            	    	PushFollow(FOLLOW_recordDeclaration_in_program213);
            	    	recordDeclaration3 = recordDeclaration();
            	    	followingStackPointer_--;
            	    	if (failed) return retval;
            	    	if ( backtracking == 0 ) adaptor.AddChild(root_0, recordDeclaration3.Tree);
            	    }
            	    else if ( alt3 == 2 )
            	    {
            	    	PushFollow(FOLLOW_constantDeclaration_in_program217);
            	    	constantDeclaration4 = constantDeclaration();
            	    	followingStackPointer_--;
            	    	if (failed) return retval;
            	    	if ( backtracking == 0 ) adaptor.AddChild(root_0, constantDeclaration4.Tree);
            	    }
            	    else
            	    {
            	        break;
            	    }
            	} while (true);
            	
            	// ( statement | functionDeclaration )*
            	do 
            	{
            	    // Chooses statement (1) or function declaration (2); the default 3 means
            	    // neither starts here and the loop ends.
            	    int alt2 = 3;
            	    switch ( input.LA(1) ) 
            	    {
            	    // Each of these first tokens can only begin a statement, so no further
            	    // lookahead is needed.
            	    case SEMI:
            	    case 46:
            	    case 58:
            	    case 66:
            	    case 67:
            	    case 68:
            	    case 69:
            	    case 74:
            	    case TILDE:
            	    case 82:
            	    case 88:
            	    case 91:
            	    case 93:
            	    case 94:
            	    case 95:
            	    case 96:
            	    case 97:
            	    case 98:
            	    case 108:
            	    case 109:
            	    case 110:
            	        {
            	        alt2 = 1;
            	        }
            	        break;
            	    // An identifier or one of tokens 100 to 107 can start either a statement or a
            	    // function declaration, so the second token decides.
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
            	        int LA2_2 = input.LA(2);
            	        
            	        // A second token in the SEMI..MINUS2 range, DOT, 82 or 85 means a
            	        // statement. For example, an identifier followed by DOT goes to
            	        // `statement`. Any second token not listed leaves alt2 at 3.
            	        if ( ((LA2_2 >= SEMI && LA2_2 <= MINUS2) || LA2_2 == DOT || LA2_2 == 82 || LA2_2 == 85) )
            	        {
            	            alt2 = 1;
            	        }
            	        else if ( (LA2_2 == 81) )
            	        {
            	            input.LA(3);
            	            
            	            // With token 81 second, both forms are possible. Each predicate tries
            	            // its alternative speculatively, and `synpred4` (statement) is checked
            	            // first, so input matching both is read as a statement.
            	            if ( (synpred4()) )
            	            {
            	                alt2 = 1;
            	            }
            	            else if ( (synpred5()) )
            	            {
            	                alt2 = 2;
            	            }
            	        }
            	        }
            	        break;
            	    // When token 85 comes first, the second token decides in the same way as the
            	    // identifier case.
            	    case 85:
            	        {
            	        switch ( input.LA(2) ) 
            	        {
            	        case 46:
            	        case 58:
            	        case 66:
            	        case 67:
            	        case 68:
            	        case 69:
            	        case 74:
            	        case TILDE:
            	        case 82:
            	        case 85:
            	        case 108:
            	        case 109:
            	        case 110:
            	            {
            	            alt2 = 1;
            	            }
            	            break;
            	        // After token 85, an identifier or type-range token is again ambiguous,
            	        // and the same predicates in the same order settle it.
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
            	            input.LA(3);
            	            
            	            if ( (synpred4()) )
            	            {
            	                alt2 = 1;
            	            }
            	            else if ( (synpred5()) )
            	            {
            	                alt2 = 2;
            	            }
            	            }
            	            break;
            	        }
            	        }
            	        break;
            	    // When token 81 comes first, no statement is tried; the input goes to
            	    // `functionDeclaration`.
            	    case 81:
            	        {
            	        alt2 = 2;
            	        }
            	        break;
            	    }
            	
            	    if ( alt2 == 1 )
            	    {
            	    	PushFollow(FOLLOW_statement_in_program223);
            	    	statement5 = statement();
            	    	followingStackPointer_--;
            	    	if (failed) return retval;
            	    	if ( backtracking == 0 ) adaptor.AddChild(root_0, statement5.Tree);
            	    }
            	    else if ( alt2 == 2 )
            	    {
            	    	PushFollow(FOLLOW_functionDeclaration_in_program227);
            	    	functionDeclaration6 = functionDeclaration();
            	    	followingStackPointer_--;
            	    	if (failed) return retval;
            	    	if ( backtracking == 0 ) adaptor.AddChild(root_0, functionDeclaration6.Tree);
            	    }
            	    else
            	    {
            	        // A token that begins neither form ends the loop; if it is not end of
            	        // input, the EOF match below raises the error.
            	        break;
            	    }
            	} while (true);
            	
            	// Requiring EOF makes the whole input belong to the program; any leftover token,
            	// such as a record after a statement, fails here.
            	Match(input,EOF,FOLLOW_EOF_in_program232); if (failed) return retval;
            
            }
            
            // LT(-1) is the last token consumed, giving the end of the span.
            retval.stop = input.LT(-1);
            
            	// The tree and its token boundaries are only set on a non-speculative parse, so
            	// while backtracking `retval.tree` stays unset.
            	if ( backtracking == 0 )
            	{
            	retval.tree = (CommonTree)adaptor.RulePostProcessing(root_0);
            	adaptor.SetTokenBoundaries(retval.Tree, retval.start, retval.stop);}
            
        }
        catch (RecognitionException re) 
    	{
            // The error is reported and the parser resynchronizes. The rule still returns
            // normally, with no tree assigned.
            ReportError(re);
            Recover(input,re);
        }
        finally 
    	{
            // Memoizing in `finally` records every exit while backtracking, including early
            // returns after `failed`, so a retry at the same index is answered from the memo.
            if ( backtracking > 0 ) 
            {
            	Memoize(input, 1, program_StartIndex); 
            }
        }
        return retval;
    }
    
    /// <summary>
    /// Matches token 80, a dotted identifier path and SEMI, and rewrites it to an IMPORT node whose
    /// children are the path's identifiers in order.
    /// </summary>
    public fluid_scriptParser.importDeclaration_return importDeclaration(  )
    {   
        fluid_scriptParser.importDeclaration_return retval = new fluid_scriptParser.importDeclaration_return();
        retval.start = input.LT(1);
    	int importDeclaration_StartIndex = input.Index();
        CommonTree root_0 = null;
    
        IToken importKeyword = null;
        IToken DOT8 = null;
        IToken identifier = null;
        IToken SEMI9 = null;
    
        // These streams collect matched tokens for the rewrite; only the identifier stream is read
        // when the tree is built.
        RewriteRuleTokenStream stream_DOT = new RewriteRuleTokenStream(adaptor,"token DOT");
        RewriteRuleTokenStream stream_80 = new RewriteRuleTokenStream(adaptor,"token 80");
        RewriteRuleTokenStream stream_SEMI = new RewriteRuleTokenStream(adaptor,"token SEMI");
        RewriteRuleTokenStream stream_Identifier = new RewriteRuleTokenStream(adaptor,"token Identifier");
    
        try 
    	{
    	    if ( (backtracking > 0) && AlreadyParsedRule(input, 2) ) 
    	    {
    	    	return retval; 
    	    }
            {
            	// Token 80 is required first; `program` only calls this rule after seeing it.
            	importKeyword = input.LT(1);
            	Match(input,80,FOLLOW_80_in_importDeclaration245); if (failed) return retval; 
            	if ( backtracking == 0 ) stream_80.Add(importKeyword);
            	
            	// The same `identifier` variable is reused for every path segment. The stream
            	// keeps each one, so none are lost when the variable is overwritten.
            	identifier = input.LT(1);
            	Match(input,Identifier,FOLLOW_Identifier_in_importDeclaration247); if (failed) return retval; 
            	if ( backtracking == 0 ) stream_Identifier.Add(identifier);
            	
            	// ( DOT identifier )*
            	do 
            	{
            	    // Each DOT extends the path by one identifier; a DOT not followed by an
            	    // identifier is a mismatch.
            	    int alt4 = 2;
            	    int LA4_0 = input.LA(1);
            	    
            	    if ( (LA4_0 == DOT) )
            	    {
            	        alt4 = 1;
            	    }
            	    
            	    if ( alt4 != 1 )
            	    {
            	        break;
            	    }
            	    
            	    DOT8 = input.LT(1);
            	    Match(input,DOT,FOLLOW_DOT_in_importDeclaration250); if (failed) return retval; 
            	    if ( backtracking == 0 ) stream_DOT.Add(DOT8);
            	    
            	    identifier = input.LT(1);
            	    Match(input,Identifier,FOLLOW_Identifier_in_importDeclaration252); if (failed) return retval; 
            	    if ( backtracking == 0 ) stream_Identifier.Add(identifier);
            	} while (true);
            	
            	// A SEMI must close the import; the separators and SEMI are matched but left out
            	// of the tree.
            	SEMI9 = input.LT(1);
            	Match(input,SEMI,FOLLOW_SEMI_in_importDeclaration256); if (failed) return retval; 
            	if ( backtracking == 0 ) stream_SEMI.Add(SEMI9);
            	
            	
            	// AST REWRITE
            	// elements:          identifier
            	// rule labels:       retval
            	if ( backtracking == 0 ) {
            	retval.tree = root_0;
            	RewriteRuleSubtreeStream stream_retval = new RewriteRuleSubtreeStream(adaptor, "token retval", retval!=null ? retval.Tree : null);
            	
            	// A fresh nil root replaces the list of matched tokens, so only the rewritten
            	// shape is returned.
            	root_0 = (CommonTree)adaptor.GetNilNode();
            	// -> ^( IMPORT identifier )
            	{
            	    {
            	    CommonTree root_1 = (CommonTree)adaptor.GetNilNode();
            	    // IMPORT becomes the parent node, and the identifiers are then attached
            	    // beneath it.
            	    root_1 = (CommonTree)adaptor.BecomeRoot((CommonTree)adaptor.Create(IMPORT, "IMPORT"), root_1);
            	    
            	    // The mandatory first identifier means the stream holds at least one entry on
            	    // a successful parse; an empty stream raises a rewrite error.
            	    if ( !(stream_Identifier.HasNext()) ) {
            	    	throw new RewriteEarlyExitException();
            	    }
            	    // Identifiers are added in source order. For example, a path a.b.c yields
            	    // ^(IMPORT a b c), with both DOTs and the SEMI dropped.
            	    while ( stream_Identifier.HasNext() )
            	    {
            	        adaptor.AddChild(root_1, stream_Identifier.Next());
            	    
            	    }
            	    // Resetting rewinds the stream so it could be read again by a later part of
            	    // the rewrite.
            	    stream_Identifier.Reset();
            	    
            	    adaptor.AddChild(root_0, root_1);
            	    }
            	
            	}
            	}
            }
            
            retval.stop = input.LT(-1);
            
            	if ( backtracking == 0 )
            	{
            	// Post-processing reduces the nil root holding one IMPORT node to that node.
            	retval.tree = (CommonTree)adaptor.RulePostProcessing(root_0);
            	adaptor.SetTokenBoundaries(retval.Tree, retval.start, retval.stop);}
            
        }
        catch (RecognitionException re) 
    	{
            ReportError(re);
            Recover(input,re);
        }
        finally 
    	{
            if ( backtracking > 0 ) 
            {
            	Memoize(input, 2, importDeclaration_StartIndex); 
            }
        }
        return retval;
    }
    
    /// <summary>
    /// Matches a return part, token 81, a name, token 82, optional parameters, token 83 and a
    /// block. It rewrites them to a FUNCTION node in a different order from the source.
    /// </summary>
    public fluid_scriptParser.functionDeclaration_return functionDeclaration(  )
    {   
        fluid_scriptParser.functionDeclaration_return retval = new fluid_scriptParser.functionDeclaration_return();
        retval.start = input.LT(1);
    	int functionDeclaration_StartIndex = input.Index();
        CommonTree root_0 = null;
    
        IToken FUNC11 = null;
        IToken identifier = null;
        IToken LPARAN12 = null;
        IToken RPARAN14 = null;
        fluid_scriptParser.functionReturn_return functionReturn10 = default(fluid_scriptParser.functionReturn_return);
    
        fluid_scriptParser.functionParameters_return functionParameters13 = default(fluid_scriptParser.functionParameters_return);
    
        fluid_scriptParser.block_return block15 = default(fluid_scriptParser.block_return);
    
    
        // Tokens 81, 82 and 83 are collected, but the rewrite reads only the identifier and the
        // three subtree streams, so those tokens do not appear in the tree.
        RewriteRuleTokenStream stream_82 = new RewriteRuleTokenStream(adaptor,"token 82");
        RewriteRuleTokenStream stream_83 = new RewriteRuleTokenStream(adaptor,"token 83");
        RewriteRuleTokenStream stream_81 = new RewriteRuleTokenStream(adaptor,"token 81");
        RewriteRuleTokenStream stream_Identifier = new RewriteRuleTokenStream(adaptor,"token Identifier");
        RewriteRuleSubtreeStream stream_functionParameters = new RewriteRuleSubtreeStream(adaptor,"rule functionParameters");
        RewriteRuleSubtreeStream stream_functionReturn = new RewriteRuleSubtreeStream(adaptor,"rule functionReturn");
        RewriteRuleSubtreeStream stream_block = new RewriteRuleSubtreeStream(adaptor,"rule block");
    
        try 
    	{
    	    if ( (backtracking > 0) && AlreadyParsedRule(input, 3) ) 
    	    {
    	    	return retval; 
    	    }
            {
            	// The return part is parsed first because it comes first in the input, even though
            	// it is placed after the parameters in the tree.
            	PushFollow(FOLLOW_functionReturn_in_functionDeclaration277);
            	functionReturn10 = functionReturn();
            	followingStackPointer_--;
            	if (failed) return retval; 
            	if ( backtracking == 0 ) stream_functionReturn.Add(functionReturn10.Tree);
            	// Token 81 must follow the return part; `program` uses this same token to tell a
            	// function declaration from a statement.
            	FUNC11 = input.LT(1);
            	Match(input,81,FOLLOW_81_in_functionDeclaration279); if (failed) return retval; 
            	if ( backtracking == 0 ) stream_81.Add(FUNC11);
            	
            	identifier = input.LT(1);
            	Match(input,Identifier,FOLLOW_Identifier_in_functionDeclaration281); if (failed) return retval; 
            	if ( backtracking == 0 ) stream_Identifier.Add(identifier);
            	
            	LPARAN12 = input.LT(1);
            	Match(input,82,FOLLOW_82_in_functionDeclaration283); if (failed) return retval; 
            	if ( backtracking == 0 ) stream_82.Add(LPARAN12);
            	
            	// ( functionParameters )?
            	int alt5 = 2;
            	int LA5_0 = input.LA(1);
            	
            	// The parameter list is only parsed when the next token is an identifier or in the
            	// range 100 to 107. Otherwise token 83 must follow immediately, giving a function
            	// with no parameters.
            	if ( (LA5_0 == Identifier || (LA5_0 >= 100 && LA5_0 <= 107)) )
            	{
            	    alt5 = 1;
            	}
            	if ( alt5 == 1 )
            	{
            	    PushFollow(FOLLOW_functionParameters_in_functionDeclaration285);
            	    functionParameters13 = functionParameters();
            	    followingStackPointer_--;
            	    if (failed) return retval; 
            	    if ( backtracking == 0 ) stream_functionParameters.Add(functionParameters13.Tree);
            	}
            	
            	// Token 83 closes the parameter list whether or not parameters were present.
            	RPARAN14 = input.LT(1);
            	Match(input,83,FOLLOW_83_in_functionDeclaration288); if (failed) return retval; 
            	if ( backtracking == 0 ) stream_83.Add(RPARAN14);
            	
            	// The block forms the body and is the last required part.
            	PushFollow(FOLLOW_block_in_functionDeclaration290);
            	block15 = block();
            	followingStackPointer_--;
            	if (failed) return retval; 
            	if ( backtracking == 0 ) stream_block.Add(block15.Tree);
            	
            	// AST REWRITE
            	// elements:          functionReturn, functionParameters, block, identifier
            	// rule labels:       retval
            	if ( backtracking == 0 ) {
            	retval.tree = root_0;
            	RewriteRuleSubtreeStream stream_retval = new RewriteRuleSubtreeStream(adaptor, "token retval", retval!=null ? retval.Tree : null);
            	
            	root_0 = (CommonTree)adaptor.GetNilNode();
            	// -> ^( FUNCTION identifier ( functionParameters )? functionReturn block )
            	{
            	    {
            	    CommonTree root_1 = (CommonTree)adaptor.GetNilNode();
            	    // FUNCTION is the parent, and its children are attached in the order name,
            	    // parameters, return part, block.
            	    root_1 = (CommonTree)adaptor.BecomeRoot((CommonTree)adaptor.Create(FUNCTION, "FUNCTION"), root_1);
            	    
            	    // The first child is the function's identifier.
            	    adaptor.AddChild(root_1, stream_Identifier.Next());
            	    // ( functionParameters )?
            	    if ( stream_functionParameters.HasNext() )
            	    {
            	        // When several parameters were parsed, they arrive under a nil root, and
            	        // adding a nil node adds its children. For example, two parameters give
            	        // FUNCTION the children: name, PARAMETER, PARAMETER, return, block.
            	        adaptor.AddChild(root_1, stream_functionParameters.Next());
            	    
            	    }
            	    stream_functionParameters.Reset();
            	    
            	    // The return subtree is placed after the parameters, unlike its position in
            	    // the source.
            	    adaptor.AddChild(root_1, stream_functionReturn.Next());
            	    adaptor.AddChild(root_1, stream_block.Next());
            	    
            	    adaptor.AddChild(root_0, root_1);
            	    }
            	
            	}
            	}
            }
            
            retval.stop = input.LT(-1);
            
            	if ( backtracking == 0 )
            	{
            	// The rewritten FUNCTION node becomes the rule's tree, tagged with the token span
            	// from the return part to the block.
            	retval.tree = (CommonTree)adaptor.RulePostProcessing(root_0);
            	adaptor.SetTokenBoundaries(retval.Tree, retval.start, retval.stop);}
            
        }
        catch (RecognitionException re) 
    	{
            ReportError(re);
            Recover(input,re);
        }
        finally 
    	{
            if ( backtracking > 0 ) 
            {
            	Memoize(input, 3, functionDeclaration_StartIndex); 
            }
        }
        return retval;
    }
    
    /// <summary>
    /// Parses one or more parameters separated by token 84 and returns the PARAMETER subtrees side
    /// by side under a nil root.
    /// </summary>
    public fluid_scriptParser.functionParameters_return functionParameters(  )
    {   
        fluid_scriptParser.functionParameters_return retval = new fluid_scriptParser.functionParameters_return();
        retval.start = input.LT(1);
    	int functionParameters_StartIndex = input.Index();
        CommonTree root_0 = null;
    
        fluid_scriptParser.functionParameter_return functionParameter16 = default(fluid_scriptParser.functionParameter_return);
    
        fluid_scriptParser.functionParameter_return functionParameter18 = default(fluid_scriptParser.functionParameter_return);
    
    
        try 
    	{
    	    if ( (backtracking > 0) && AlreadyParsedRule(input, 4) ) 
    	    {
    	    	return retval; 
    	    }
            {
            	// The nil root holds the list. With exactly one parameter, post-processing returns
            	// that PARAMETER node itself.
            	root_0 = (CommonTree)adaptor.GetNilNode();
            	
            	// The first parameter is mandatory; `functionDeclaration` only calls this rule
            	// when a parameter can start.
            	PushFollow(FOLLOW_functionParameter_in_functionParameters317);
            	functionParameter16 = functionParameter();
            	followingStackPointer_--;
            	if (failed) return retval;
            	if ( backtracking == 0 ) adaptor.AddChild(root_0, functionParameter16.Tree);
            	do 
            	{
            	    int alt6 = 2;
            	    int LA6_0 = input.LA(1);
            	    
            	    // Each token 84 announces one more parameter; any other token ends the list.
            	    if ( (LA6_0 == 84) )
            	    {
            	        alt6 = 1;
            	    }
            	    
            	    if ( alt6 != 1 )
            	    {
            	        break;
            	    }
            	    
            	    // The separator is matched but never added to the tree. For example, three
            	    // parameters give three PARAMETER children and no separators.
            	    Match(input,84,FOLLOW_84_in_functionParameters320); if (failed) return retval;
            	    PushFollow(FOLLOW_functionParameter_in_functionParameters323);
            	    functionParameter18 = functionParameter();
            	    followingStackPointer_--;
            	    if (failed) return retval;
            	    if ( backtracking == 0 ) adaptor.AddChild(root_0, functionParameter18.Tree);
            	} while (true);
            
            }
            
            retval.stop = input.LT(-1);
            
            	if ( backtracking == 0 )
            	{
            	// When there are several parameters the nil root remains, and the caller splices
            	// its children into the FUNCTION node.
            	retval.tree = (CommonTree)adaptor.RulePostProcessing(root_0);
            	adaptor.SetTokenBoundaries(retval.Tree, retval.start, retval.stop);}
            
        }
        catch (RecognitionException re) 
    	{
            ReportError(re);
            Recover(input,re);
        }
        finally 
    	{
            if ( backtracking > 0 ) 
            {
            	Memoize(input, 4, functionParameters_StartIndex); 
            }
        }
        return retval;
    }
    
    /// <summary>
    /// Parses a type followed by a name and rewrites the pair to ^(PARAMETER type identifier).
    /// </summary>
    public fluid_scriptParser.functionParameter_return functionParameter(  )
    {   
        fluid_scriptParser.functionParameter_return retval = new fluid_scriptParser.functionParameter_return();
        retval.start = input.LT(1);
    	int functionParameter_StartIndex = input.Index();
        CommonTree root_0 = null;
    
        IToken identifier = null;
        fluid_scriptParser.type_return type19 = default(fluid_scriptParser.type_return);
    
    
        RewriteRuleTokenStream stream_Identifier = new RewriteRuleTokenStream(adaptor,"token Identifier");
        RewriteRuleSubtreeStream stream_type = new RewriteRuleSubtreeStream(adaptor,"rule type");
    
        try 
    	{
    	    if ( (backtracking > 0) && AlreadyParsedRule(input, 5) ) 
    	    {
    	    	return retval; 
    	    }
            // type identifier
            {
            	// The type comes before the name; its subtree is kept whole as the PARAMETER
            	// node's first child.
            	PushFollow(FOLLOW_type_in_functionParameter337);
            	type19 = type();
            	followingStackPointer_--;
            	if (failed) return retval; 
            	if ( backtracking == 0 ) stream_type.Add(type19.Tree);
            	// A missing name after the type is a mismatch, which is reported and recovered
            	// from below.
            	identifier = input.LT(1);
            	Match(input,Identifier,FOLLOW_Identifier_in_functionParameter339); if (failed) return retval; 
            	if ( backtracking == 0 ) stream_Identifier.Add(identifier);
            	
            	// AST REWRITE
            	// elements:          type, identifier
            	// rule labels:       retval
            	if ( backtracking == 0 ) {
            	retval.tree = root_0;
            	RewriteRuleSubtreeStream stream_retval = new RewriteRuleSubtreeStream(adaptor, "token retval", retval!=null ? retval.Tree : null);
            	
            	root_0 = (CommonTree)adaptor.GetNilNode();
            	// -> ^( PARAMETER type identifier )
            	{
            	    {
            	    CommonTree root_1 = (CommonTree)adaptor.GetNilNode();
            	    // PARAMETER is created as a new node, not taken from the input, so it carries
            	    // no token text from the source.
            	    root_1 = (CommonTree)adaptor.BecomeRoot((CommonTree)adaptor.Create(PARAMETER, "PARAMETER"), root_1);
            	    
            	    // The order type then identifier matches the source order, unlike FUNCTION,
            	    // which moves its return part.
            	    adaptor.AddChild(root_1, stream_type.Next());
            	    adaptor.AddChild(root_1, stream_Identifier.Next());
            	    
            	    adaptor.AddChild(root_0, root_1);
            	    }
            	
            	}
            	}
            }
            
            retval.stop = input.LT(-1);
            
            	if ( backtracking == 0 )
            	{
            	retval.tree = (CommonTree)adaptor.RulePostProcessing(root_0);
            	adaptor.SetTokenBoundaries(retval.Tree, retval.start, retval.stop);}
            
        }
        catch (RecognitionException re) 
    	{
            ReportError(re);
            Recover(input,re);
        }
        finally 
    	{
            // Memo slot 5 belongs to this rule; each rule in this class uses its own number from 1
            // to 5.
            if ( backtracking > 0 ) 
            {
            	Memoize(input, 5, functionParameter_StartIndex); 
            }
        }
        return retval;
    }

}
