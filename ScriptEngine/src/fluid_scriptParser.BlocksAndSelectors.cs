/*
 * Parses member access, call argument lists, braced blocks and local variable declarations of
 * fluid_script into CommonTree nodes, as part of fluid_scriptParser. Each rule method records its
 * first token and peeks one to three tokens ahead to pick an alternative. It then matches tokens
 * and calls the other rules, and rewrites what it matched into a small tree such as CALL,
 * ARGUMENTS, STATEMENT or LOCALVAR. block calls blockStatement in a loop, blockStatement hands off
 * to localVariableDeclaration or statement, and selector calls arguments for an optional call
 * list. All of them share the parser's input stream, tree adaptor and backtracking and failed
 * fields. While backtracking is above zero they build no trees, report failure through failed
 * instead of throwing, and memoize each outcome by rule number and start index.
 */
using Antlr.Runtime;
using IList 		= System.Collections.IList;
using ArrayList 	= System.Collections.ArrayList;

using IDictionary	= System.Collections.IDictionary;
using Hashtable 	= System.Collections.Hashtable;


using Antlr.Runtime.Tree;

public partial class fluid_scriptParser : Parser {

    // $ANTLR start selector
    // fluid_script.g:227:1: selector : ( DOT Identifier ( arguments )? -> ^( CALL Identifier ( arguments )? ) | arrayCall );
    public selector_return selector() // throws RecognitionException [1]
    {   
        // The return object carries the first and last tokens consumed and the finished tree,
        // which callers read after checking failed.
        selector_return retval = new selector_return();
        retval.start = input.LT(1);
        // The stream index at entry is kept so the finally block can memoize this rule's outcome
        // at exactly this position.
        int selector_StartIndex = input.Index();
        CommonTree root_0 = null;

        IToken DOT64 = null;
        IToken Identifier65 = null;
        arguments_return arguments66 = default(arguments_return);

        arrayCall_return arrayCall69 = default(arrayCall_return);


        // These streams collect the tokens and subtrees matched in the first alternative, and the
        // rewrite later draws on them to build the CALL node. The DOT is gathered but never drawn,
        // so it does not appear in the tree.
        RewriteRuleTokenStream stream_DOT = new RewriteRuleTokenStream(adaptor,"token DOT");
        RewriteRuleTokenStream stream_Identifier = new RewriteRuleTokenStream(adaptor,"token Identifier");
        RewriteRuleSubtreeStream stream_arguments = new RewriteRuleSubtreeStream(adaptor,"rule arguments");
        try 
    	{
    	// During speculative parsing, a rule already tried at this index returns at once.
    	// AlreadyParsedRule reads the memo written in the finally block and either skips past the
    	// earlier match or marks failure.
    	if ( (backtracking > 0) && AlreadyParsedRule(input, 38) ) 
    	{
    	    return retval; 
    	}
        // fluid_script.g:228:2: ( DOT Identifier ( arguments )? -> ^( CALL Identifier ( arguments )? ) | arrayCall )
        int alt5 = 2;
        // One token decides. A DOT starts the call form, token type 85 starts arrayCall, and any
        // other token cannot begin a selector.
        int LA5_0 = input.LA(1);

        if ( (LA5_0 == DOT) )
        {
            alt5 = 1;
        }
        else if ( (LA5_0 == 85) )
        {
            alt5 = 2;
        }
        else 
        {
            // While backtracking, a dead end only sets failed and returns so the surrounding
            // speculation can try another path. Outside backtracking, a NoViableAltException is
            // thrown and handled by the catch below.
            if ( backtracking > 0 ) {failed = true; return retval;}
            NoViableAltException nvae_d5s0 =
                new NoViableAltException("227:1: selector : ( '.' Identifier ( arguments )? -> ^( CALL Identifier ( arguments )? ) | arrayCall );", 43, 0, input);

            throw nvae_d5s0;
        }
        switch (alt5) 
        {
            case 1 :
                // fluid_script.g:228:4: DOT Identifier ( arguments )?
                {
                	DOT64=(IToken)input.LT(1);
                	// Match consumes the expected token. On a mismatch it sets failed while
                	// backtracking or raises a RecognitionException otherwise, which is why every
                	// Match is followed by a failed check.
                	Match(input,DOT,FOLLOW_DOT_in_selector1568); if (failed) return retval;
                	// Tokens are queued for the rewrite only when not backtracking, because
                	// speculative passes build no trees.
                	if ( backtracking == 0 ) stream_DOT.Add(DOT64);

                	Identifier65=(IToken)input.LT(1);
                	Match(input,Identifier,FOLLOW_Identifier_in_selector1570); if (failed) return retval;
                	if ( backtracking == 0 ) stream_Identifier.Add(Identifier65);

                	// fluid_script.g:228:19: ( arguments )?
                	int alt4 = 2;
                	int LA4_0 = input.LA(1);

                	// Token type 82 is the '(' that arguments matches first, so seeing it is
                	// enough to parse an argument list. Otherwise the selector ends right after
                	// the identifier.
                	if ( (LA4_0 == 82) )
                	{
                	    alt4 = 1;
                	}
                	switch (alt4) 
                	{
                	    case 1 :
                	        // fluid_script.g:0:0: arguments
                	        {
                	        	// PushFollow saves the follow set that error recovery inside
                	        	// arguments uses, and the decrement after the call pops it. The
                	        	// two must stay paired or later recovery consults the wrong set.
                	        	PushFollow(FOLLOW_arguments_in_selector1573);
                	        	arguments66 = arguments();
                	        	followingStackPointer_--;
                	        	if (failed) return retval;
                	        	if ( backtracking == 0 ) stream_arguments.Add(arguments66.Tree);

                	        }
                	        break;

                	}



                	// AST REWRITE
                	// elements:          arguments, Identifier
                	// token labels:      
                	// rule labels:       retval
                	// token list labels: 
                	// rule list labels:  
                	// wildcard labels: 
                	if ( backtracking == 0 ) {
                	retval.tree = root_0;
                	RewriteRuleSubtreeStream stream_retval = new RewriteRuleSubtreeStream(adaptor, "token retval", retval!=null?((CommonTree)retval.Tree):null);

                	// The rewrite starts from a fresh nil root. For '.size' the result is ^(CALL
                	// size), and for '.add(x)' it is ^(CALL add ^(ARGUMENTS ...)).
                	root_0 = (CommonTree)adaptor.GetNilNode();
                	// 229:3: -> ^( CALL Identifier ( arguments )? )
                	{
                	    // fluid_script.g:229:6: ^( CALL Identifier ( arguments )? )
                	    {
                	    CommonTree root_1 = (CommonTree)adaptor.GetNilNode();
                	    // BecomeRoot makes the new CALL node the parent of the empty nil node, so
                	    // the children added next hang under CALL.
                	    root_1 = (CommonTree)adaptor.BecomeRoot(adaptor.Create(CALL, "CALL"), root_1);

                	    adaptor.AddChild(root_1, stream_Identifier.Next());
                	    // fluid_script.g:230:20: ( arguments )?
                	    if ( stream_arguments.HasNext() )
                	    {
                	        // Reached only when an argument list was parsed, which makes the
                	        // ARGUMENTS tree the second child of CALL.
                	        adaptor.AddChild(root_1, stream_arguments.Next());

                	    }
                	    stream_arguments.Reset();

                	    adaptor.AddChild(root_0, root_1);
                	    }

                	}

                	}
                }
                break;
            case 2 :
                // fluid_script.g:231:4: arrayCall
                {
                	// arrayCall's tree is attached under a nil root with no rewrite, so after
                	// post-processing the selector's tree is simply whatever arrayCall produced.
                	root_0 = (CommonTree)adaptor.GetNilNode();

                	PushFollow(FOLLOW_arrayCall_in_selector1593);
                	arrayCall69 = arrayCall();
                	followingStackPointer_--;
                	if (failed) return retval;
                	if ( backtracking == 0 ) adaptor.AddChild(root_0, arrayCall69.Tree);

                }
                break;

        }
        // LT(-1) is the last token consumed, which closes the inclusive token range of this
        // selector.
        retval.stop = input.LT(-1);

        	if (backtracking == 0)
        	{
        	// RulePostProcessing collapses a nil root with a single child into that child. Callers
        	// therefore get the CALL node or arrayCall's tree, not a wrapper.
        	retval.tree = (CommonTree)adaptor.RulePostProcessing(root_0);
        	// Recording the start and stop tokens on the tree lets later stages map it back to its
        	// source tokens.
        	adaptor.SetTokenBoundaries(((CommonTree)retval.Tree), (IToken)retval.start, (IToken)retval.stop);
        	}
        }
    	catch (RecognitionException e)
    	{
    	    // The error is reported and Recover resynchronizes by skipping tokens. The method
    	    // still returns retval, whose tree may not have been built.
    	    ReportError(e);
            Recover(input,e);
    	}
    	finally 
    	{
            if ( backtracking > 0 ) 
            {
            	// Memoizing under rule number 38 and the entry index records success or failure
            	// here, so repeated speculation over the same tokens does not reparse. The number
            	// must match the AlreadyParsedRule check at the top and differ from other rules.
            	Memoize(input, 38, selector_StartIndex); 
            }
        }
        return retval;
    }
    // $ANTLR end selector

    // $ANTLR start arguments
    // fluid_script.g:234:1: arguments : '(' (arg+= expressionList )? ')' -> ^( ARGUMENTS ( expressionList )? ) ;
    public arguments_return arguments() // throws RecognitionException [1]
    {   
        arguments_return retval = new arguments_return();
        retval.start = input.LT(1);
        int arguments_StartIndex = input.Index();
        CommonTree root_0 = null;

        IToken char_Literal70 = null;
        IToken char_Literal71 = null;
        expressionList_return arg = default(expressionList_return);

        // Token types 82 and 83 are the '(' and ')' this rule matches. They are collected, but the
        // rewrite keeps neither, leaving only the ARGUMENTS node.
        RewriteRuleTokenStream stream_83 = new RewriteRuleTokenStream(adaptor,"token 83");
        RewriteRuleTokenStream stream_82 = new RewriteRuleTokenStream(adaptor,"token 82");
        RewriteRuleSubtreeStream stream_expressionList = new RewriteRuleSubtreeStream(adaptor,"rule expressionList");
        try 
    	{
    	// This is the same memo check as in selector, under rule number 39.
    	if ( (backtracking > 0) && AlreadyParsedRule(input, 39) ) 
    	{
    	    return retval; 
    	}
        // fluid_script.g:235:2: ( '(' (arg+= expressionList )? ')' -> ^( ARGUMENTS ( expressionList )? ) )
        // fluid_script.g:235:4: '(' (arg+= expressionList )? ')'
        {
        	char_Literal70=(IToken)input.LT(1);
        	Match(input,82,FOLLOW_82_in_arguments1605); if (failed) return retval;
        	if ( backtracking == 0 ) stream_82.Add(char_Literal70);

        	// fluid_script.g:235:11: (arg+= expressionList )?
        	int alt6 = 2;
        	int LA6_0 = input.LA(1);

        	// The expression list is tried only when the next token can start one. These are
        	// Identifier, MINUS, PLUS, the IntegerLiteral to StringLiteral range, the EXCLAMATION
        	// to TILDE range, 82, 85 or 100 to 110. A ')' or any other token leaves the list out.
        	if ( (LA6_0 == Identifier || LA6_0 == MINUS || LA6_0 == PLUS || (LA6_0 >= IntegerLiteral && LA6_0 <= StringLiteral) || (LA6_0 >= EXCLAMATION && LA6_0 <= TILDE) || LA6_0 == 82 || LA6_0 == 85 || (LA6_0 >= 100 && LA6_0 <= 110)) )
        	{
        	    alt6 = 1;
        	}
        	switch (alt6) 
        	{
        	    case 1 :
        	        // fluid_script.g:0:0: arg+= expressionList
        	        {
        	        	PushFollow(FOLLOW_expressionList_in_arguments1607);
        	        	arg = expressionList();
        	        	followingStackPointer_--;
        	        	if (failed) return retval;
        	        	// The list's tree is queued under the arg label so the rewrite can place
        	        	// it under ARGUMENTS.
        	        	if ( backtracking == 0 ) stream_expressionList.Add(arg.Tree);

        	        }
        	        break;

        	}

        	char_Literal71=(IToken)input.LT(1);
        	// The closing ')' is required whether or not a list was parsed, so '()' is accepted as
        	// an empty argument list.
        	Match(input,83,FOLLOW_83_in_arguments1610); if (failed) return retval;
        	if ( backtracking == 0 ) stream_83.Add(char_Literal71);



        	// AST REWRITE
        	// elements:          expressionList
        	// token labels:      
        	// rule labels:       retval
        	// token list labels: 
        	// rule list labels:  
        	// wildcard labels: 
        	if ( backtracking == 0 ) {
        	retval.tree = root_0;
        	RewriteRuleSubtreeStream stream_retval = new RewriteRuleSubtreeStream(adaptor, "token retval", retval!=null?((CommonTree)retval.Tree):null);
        	// For '()' the result is a childless ^(ARGUMENTS) node. For '(a, b)' it is ARGUMENTS
        	// with the single expressionList tree as its child.
        	root_0 = (CommonTree)adaptor.GetNilNode();
        	// 236:3: -> ^( ARGUMENTS ( expressionList )? )
        	{
        	    // fluid_script.g:236:6: ^( ARGUMENTS ( expressionList )? )
        	    {
        	    CommonTree root_1 = (CommonTree)adaptor.GetNilNode();
        	    root_1 = (CommonTree)adaptor.BecomeRoot(adaptor.Create(ARGUMENTS, "ARGUMENTS"), root_1);

        	    // fluid_script.g:237:15: ( expressionList )?
        	    if ( stream_expressionList.HasNext() )
        	    {
        	        adaptor.AddChild(root_1, stream_expressionList.Next());

        	    }
        	    stream_expressionList.Reset();

        	    adaptor.AddChild(root_0, root_1);
        	    }

        	}

        	}
        }

        retval.stop = input.LT(-1);

        	if (backtracking == 0)
        	{
        	retval.tree = (CommonTree)adaptor.RulePostProcessing(root_0);
        	adaptor.SetTokenBoundaries(((CommonTree)retval.Tree), (IToken)retval.start, (IToken)retval.stop);
        	}
        }
    	catch (RecognitionException e)
    	{
    	    // As in selector, the error is reported and the parser resynchronizes, and the
    	    // returned tree may be missing.
    	    ReportError(e);
            Recover(input,e);
    	}
    	finally 
    	{
            if ( backtracking > 0 ) 
            {
            	// Memoizes this rule under number 39, matching the check at the top.
            	Memoize(input, 39, arguments_StartIndex); 
            }
        }
        return retval;
    }
    // $ANTLR end arguments

    // $ANTLR start block
    // fluid_script.g:242:1: block : '{' ( blockStatement )* '}' ;
    public block_return block() // throws RecognitionException [1]
    {   
        block_return retval = new block_return();
        retval.start = input.LT(1);
        int block_StartIndex = input.Index();
        CommonTree root_0 = null;

        IToken char_Literal72 = null;
        IToken char_Literal74 = null;
        blockStatement_return blockStatement73 = default(blockStatement_return);


        try 
    	{
    	if ( (backtracking > 0) && AlreadyParsedRule(input, 40) ) 
    	{
    	    return retval; 
    	}
        // fluid_script.g:243:2: ( '{' ( blockStatement )* '}' )
        // fluid_script.g:243:4: '{' ( blockStatement )* '}'
        {
        	// No rewrite happens here. Each blockStatement tree is added straight to this nil
        	// root, and the braces are matched without being recorded, so no node marks the block
        	// itself.
        	root_0 = (CommonTree)adaptor.GetNilNode();

        	char_Literal72=(IToken)input.LT(1);
        	// Token type 88 is the opening '{'.
        	Match(input,88,FOLLOW_88_in_block1630); if (failed) return retval;
        	// fluid_script.g:243:8: ( blockStatement )*
        	do 
        	{
        	    int alt7 = 2;
        	    // Each pass peeks one token and continues while it can start a declaration or
        	    // statement. That covers the expression starters plus 88 for a nested block, 91
        	    // and 93 to 98. Any other token ends the loop and must then be the closing '}'.
        	    int LA7_0 = input.LA(1);

        	    if ( ((LA7_0 >= Identifier && LA7_0 <= MINUS) || LA7_0 == PLUS || (LA7_0 >= IntegerLiteral && LA7_0 <= StringLiteral) || (LA7_0 >= EXCLAMATION && LA7_0 <= TILDE) || LA7_0 == 82 || LA7_0 == 85 || LA7_0 == 88 || LA7_0 == 91 || (LA7_0 >= 93 && LA7_0 <= 98) || (LA7_0 >= 100 && LA7_0 <= 110)) )
        	    {
        	        alt7 = 1;
        	    }


        	    switch (alt7) 
        		{
        			case 1 :
        			    // fluid_script.g:0:0: blockStatement
        			    {
        			    	PushFollow(FOLLOW_blockStatement_in_block1633);
        			    	blockStatement73 = blockStatement();
        			    	followingStackPointer_--;
        			    	if (failed) return retval;
        			    	// Each statement's tree becomes the next child of the root, keeping
        			    	// source order.
        			    	if ( backtracking == 0 ) adaptor.AddChild(root_0, blockStatement73.Tree);

        			    }
        			    break;

        			default:
        			    // goto is needed to leave the endless do-while, since a break here would
        			    // only exit the switch.
        			    goto loop7;
        	    }
        	} while (true);

        	loop7:
        		;	// Stops C# compiler whinging that label 'loop7' has no statements

        	char_Literal74=(IToken)input.LT(1);
        	// Token type 89 is the closing '}'. For '{ }' no statements are added and the root
        	// stays an empty nil node.
        	Match(input,89,FOLLOW_89_in_block1636); if (failed) return retval;

        }

        retval.stop = input.LT(-1);

        	if (backtracking == 0)
        	{
        	// With several statements the nil root stays a flat list of them for the caller to
        	// adopt, while a single statement collapses to its own tree.
        	retval.tree = (CommonTree)adaptor.RulePostProcessing(root_0);
        	adaptor.SetTokenBoundaries(((CommonTree)retval.Tree), (IToken)retval.start, (IToken)retval.stop);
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
            	// Memoizes this rule under number 40 at its entry index.
            	Memoize(input, 40, block_StartIndex); 
            }
        }
        return retval;
    }
    // $ANTLR end block

    // $ANTLR start blockStatement
    // fluid_script.g:240:1: blockStatement : ( localVariableDeclaration | statement -> ^( STATEMENT statement ) );
    public blockStatement_return blockStatement() // throws RecognitionException [1]
    {   
        blockStatement_return retval = new blockStatement_return();
        retval.start = input.LT(1);
        int blockStatement_StartIndex = input.Index();
        CommonTree root_0 = null;

        localVariableDeclaration_return localVariableDeclaration75 = default(localVariableDeclaration_return);

        statement_return statement76 = default(statement_return);


        // Only the statement alternative is rewritten, so only its subtree needs a stream.
        // Declarations pass through unchanged.
        RewriteRuleSubtreeStream stream_statement = new RewriteRuleSubtreeStream(adaptor,"rule statement");
        try 
    	{
    	if ( (backtracking > 0) && AlreadyParsedRule(input, 41) ) 
    	{
    	    return retval; 
    	}
        // fluid_script.g:250:2: ( localVariableDeclaration | statement -> ^( STATEMENT statement ) )
        int alt8 = 2;
        // Up to two tokens are needed because both alternatives can begin with an Identifier or
        // with token types 100 to 107.
        switch ( input.LA(1) ) 
        {
        case Identifier:
        	{
        	int LA8_3 = input.LA(2);

        	// An Identifier followed by another Identifier is a declaration such as 'Foo x;'.
        	// Followed by SEMI through MINUS2, DOT, 81 ('='), 82 ('(') or 85, it is a statement
        	// such as 'x = 1;' or 'f(2);'.
        	if ( (LA8_3 == Identifier) )
        	{
        	    alt8 = 1;
        	}
        	else if ( ((LA8_3 >= SEMI && LA8_3 <= MINUS2) || LA8_3 == DOT || (LA8_3 >= 81 && LA8_3 <= 82) || LA8_3 == 85) )
        	{
        	    alt8 = 2;
        	}
        	else 
        	{
        	    // Any other second token is a dead end. While backtracking that only sets failed;
        	    // otherwise it throws.
        	    if ( backtracking > 0 ) {failed = true; return retval;}
        	    NoViableAltException nvae_d8s1 =
        	        new NoViableAltException("240:1: blockStatement : ( localVariableDeclaration | statement -> ^( STATEMENT statement ) );", 46, 1, input);

        	    throw nvae_d8s1;
        	}
        	}
        	break;
        // These tokens can only begin a statement, so no second token is examined.
        case SEMI:
        case MINUS:
        case PLUS:
        case EXCLAMATION:
        case TILDE:
        case IntegerLiteral:
        case 67:
        case 68:
        case StringLiteral:
        case 82:
        case 85:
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
        	alt8 = 2;
        	}
        	break;
        case 100:
        case 101:
        case 102:
        case 103:
        case 104:
        case 105:
        case 106:
        case 107:
        	{
        	// Token types 100 to 107 also begin a type in localVariableDeclaration, so they get
        	// the same two-token test as an Identifier. By contrast, 108 to 110 above go straight
        	// to statement.
        	int LA8_17 = input.LA(2);

        	if ( (LA8_17 == Identifier) )
        	{
        	    alt8 = 1;
        	}
        	else if ( ((LA8_17 >= SEMI && LA8_17 <= MINUS2) || LA8_17 == DOT || (LA8_17 >= 81 && LA8_17 <= 82) || LA8_17 == 85) )
        	{
        	    alt8 = 2;
        	}
        	else 
        	{
        	    if ( backtracking > 0 ) {failed = true; return retval;}
        	    NoViableAltException nvae_d8s17 =
        	        new NoViableAltException("240:1: blockStatement : ( localVariableDeclaration | statement -> ^( STATEMENT statement ) );", 46, 22, input);

        	    throw nvae_d8s17;
        	}
        	}
        	break;
        default:
            // A first token outside every listed case cannot begin a block statement.
            if ( backtracking > 0 ) {failed = true; return retval;}
            NoViableAltException nvae_d8s0 =
                new NoViableAltException("240:1: blockStatement : ( localVariableDeclaration | statement -> ^( STATEMENT statement ) );", 46, 0, input);

            throw nvae_d8s0;
        }

        switch (alt8) 
        {
            case 1 :
                // fluid_script.g:250:4: localVariableDeclaration
                {
                	// A declaration's LOCALVAR tree is added unchanged under a nil root and later
                	// collapsed to that single tree.
                	root_0 = (CommonTree)adaptor.GetNilNode();

                	PushFollow(FOLLOW_localVariableDeclaration_in_blockStatement1649);
                	localVariableDeclaration75 = localVariableDeclaration();
                	followingStackPointer_--;
                	if (failed) return retval;
                	if ( backtracking == 0 ) adaptor.AddChild(root_0, localVariableDeclaration75.Tree);

                }
                break;
            case 2 :
                // fluid_script.g:251:4: statement
                {
                	PushFollow(FOLLOW_statement_in_blockStatement1659);
                	statement76 = statement();
                	followingStackPointer_--;
                	if (failed) return retval;
                	if ( backtracking == 0 ) stream_statement.Add(statement76.Tree);


                	// AST REWRITE
                	// elements:          statement
                	// token labels:      
                	// rule labels:       retval
                	// token list labels: 
                	// rule list labels:  
                	// wildcard labels: 
                	if ( backtracking == 0 ) {
                	retval.tree = root_0;
                	RewriteRuleSubtreeStream stream_retval = new RewriteRuleSubtreeStream(adaptor, "token retval", retval!=null?((CommonTree)retval.Tree):null);

                	// Each statement is wrapped as ^(STATEMENT stmt), so 'x = 1;' becomes a
                	// STATEMENT node above the statement rule's tree. Declarations get no such
                	// wrapper, which lets later stages tell the two apart by root type.
                	root_0 = (CommonTree)adaptor.GetNilNode();
                	// 251:14: -> ^( STATEMENT statement )
                	{
                	    // fluid_script.g:251:17: ^( STATEMENT statement )
                	    {
                	    CommonTree root_1 = (CommonTree)adaptor.GetNilNode();
                	    root_1 = (CommonTree)adaptor.BecomeRoot(adaptor.Create(STATEMENT, "STATEMENT"), root_1);

                	    adaptor.AddChild(root_1, stream_statement.Next());

                	    adaptor.AddChild(root_0, root_1);
                	    }

                	}

                	}
                }
                break;

        }
        retval.stop = input.LT(-1);

        	if (backtracking == 0)
        	{
        	retval.tree = (CommonTree)adaptor.RulePostProcessing(root_0);
        	adaptor.SetTokenBoundaries(((CommonTree)retval.Tree), (IToken)retval.start, (IToken)retval.stop);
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
            	// Memoizes this rule under number 41 at its entry index.
            	Memoize(input, 41, blockStatement_StartIndex); 
            }
        }
        return retval;
    }
    // $ANTLR end blockStatement

    // $ANTLR start localVariableDeclaration
    // fluid_script.g:246:1: localVariableDeclaration : ( type Identifier ( '=' expression )? ';' -> ^( LOCALVAR type Identifier ( ^( ASSIGMENT expression ) )? ) | type Identifier ';' -> ^( LOCALVAR type Identifier ) );
    public localVariableDeclaration_return localVariableDeclaration() // throws RecognitionException [1]
    {   
        localVariableDeclaration_return retval = new localVariableDeclaration_return();
        retval.start = input.LT(1);
        int localVariableDeclaration_StartIndex = input.Index();
        CommonTree root_0 = null;

        IToken Identifier77 = null;
        IToken char_Literal78 = null;
        IToken char_Literal80 = null;
        IToken Identifier81 = null;
        IToken char_Literal82 = null;
        type_return type79 = default(type_return);

        expression_return expression83 = default(expression_return);

        type_return type84 = default(type_return);


        // The SEMI and 81 ('=') streams collect tokens that the rewrites never emit. Only the
        // type, the Identifier and the expression reach the tree.
        RewriteRuleTokenStream stream_SEMI = new RewriteRuleTokenStream(adaptor,"token SEMI");
        RewriteRuleTokenStream stream_81 = new RewriteRuleTokenStream(adaptor,"token 81");
        RewriteRuleTokenStream stream_Identifier = new RewriteRuleTokenStream(adaptor,"token Identifier");
        RewriteRuleSubtreeStream stream_expression = new RewriteRuleSubtreeStream(adaptor,"rule expression");
        RewriteRuleSubtreeStream stream_type = new RewriteRuleSubtreeStream(adaptor,"rule type");
        try 
    	{
    	if ( (backtracking > 0) && AlreadyParsedRule(input, 42) ) 
    	{
    	    return retval; 
    	}
        // fluid_script.g:256:2: ( type Identifier ( '=' expression )? ';' -> ^( LOCALVAR type Identifier ( ^( ASSIGMENT expression ) )? ) | type Identifier ';' -> ^( LOCALVAR type Identifier ) )
        int alt10 = 2;
        int LA10_0 = input.LA(1);

        // Both alternatives begin with a type and then an Identifier. The first token must be an
        // Identifier or 100 to 107 and the second an Identifier, or the rule fails here.
        if ( (LA10_0 == Identifier || (LA10_0 >= 100 && LA10_0 <= 107)) )
        {
            int LA10_1 = input.LA(2);

            if ( (LA10_1 == Identifier) )
            {
                int LA10_3 = input.LA(3);

                // When the first two tokens fit both alternatives, alternative 1 is chosen if
                // synpred70() returns true and alternative 2 otherwise.
                if ( (synpred70()) )
                {
                    alt10 = 1;
                }
                else 
                {
                    alt10 = 2;
                }
            }
            else 
            {
                if ( backtracking > 0 ) {failed = true; return retval;}
                NoViableAltException nvae_d10s1 =
                    new NoViableAltException("246:1: localVariableDeclaration : ( type Identifier ( '=' expression )? ';' -> ^( LOCALVAR type Identifier ( ^( ASSIGMENT expression ) )? ) | type Identifier ';' -> ^( LOCALVAR type Identifier ) );", 48, 1, input);

                throw nvae_d10s1;
            }
        }
        else 
        {
            if ( backtracking > 0 ) {failed = true; return retval;}
            NoViableAltException nvae_d10s0 =
                new NoViableAltException("246:1: localVariableDeclaration : ( type Identifier ( '=' expression )? ';' -> ^( LOCALVAR type Identifier ( ^( ASSIGMENT expression ) )? ) | type Identifier ';' -> ^( LOCALVAR type Identifier ) );", 48, 0, input);

            throw nvae_d10s0;
        }
        switch (alt10) 
        {
            case 1 :
                // fluid_script.g:257:4: type Identifier ( '=' expression )? ';'
                {
                	PushFollow(FOLLOW_type_in_localVariableDeclaration1679);
                	type79 = type();
                	followingStackPointer_--;
                	if (failed) return retval;
                	if ( backtracking == 0 ) stream_type.Add(type79.Tree);
                	Identifier77=(IToken)input.LT(1);
                	Match(input,Identifier,FOLLOW_Identifier_in_localVariableDeclaration1681); if (failed) return retval;
                	if ( backtracking == 0 ) stream_Identifier.Add(Identifier77);

                	// fluid_script.g:257:20: ( '=' expression )?
                	int alt9 = 2;
                	int LA9_0 = input.LA(1);

                	// An initializer is parsed only when the token after the name is 81, the '='.
                	if ( (LA9_0 == 81) )
                	{
                	    alt9 = 1;
                	}
                	switch (alt9) 
                	{
                	    case 1 :
                	        // fluid_script.g:257:21: '=' expression
                	        {
                	        	char_Literal78=(IToken)input.LT(1);
                	        	Match(input,81,FOLLOW_81_in_localVariableDeclaration1684); if (failed) return retval;
                	        	if ( backtracking == 0 ) stream_81.Add(char_Literal78);

                	        	PushFollow(FOLLOW_expression_in_localVariableDeclaration1686);
                	        	expression83 = expression();
                	        	followingStackPointer_--;
                	        	if (failed) return retval;
                	        	if ( backtracking == 0 ) stream_expression.Add(expression83.Tree);

                	        }
                	        break;

                	}

                	char_Literal80=(IToken)input.LT(1);
                	// The terminating SEMI is required with or without an initializer.
                	Match(input,SEMI,FOLLOW_SEMI_in_localVariableDeclaration1690); if (failed) return retval;
                	if ( backtracking == 0 ) stream_SEMI.Add(char_Literal80);



                	// AST REWRITE
                	// elements:          Identifier, expression, type
                	// token labels:      
                	// rule labels:       retval
                	// token list labels: 
                	// rule list labels:  
                	// wildcard labels: 
                	if ( backtracking == 0 ) {
                	retval.tree = root_0;
                	RewriteRuleSubtreeStream stream_retval = new RewriteRuleSubtreeStream(adaptor, "token retval", retval!=null?((CommonTree)retval.Tree):null);

                	// For 'Foo x = 5;' the rewrite yields ^(LOCALVAR Foo x ^(ASSIGMENT 5)). For
                	// 'Foo x;' the ASSIGMENT child is left out because the expression stream is
                	// empty.
                	root_0 = (CommonTree)adaptor.GetNilNode();
                	// 258:6: -> ^( LOCALVAR type Identifier ( ^( ASSIGMENT expression ) )? )
                	{
                	    // fluid_script.g:258:9: ^( LOCALVAR type Identifier ( ^( ASSIGMENT expression ) )? )
                	    {
                	    CommonTree root_1 = (CommonTree)adaptor.GetNilNode();
                	    root_1 = (CommonTree)adaptor.BecomeRoot(adaptor.Create(LOCALVAR, "LOCALVAR"), root_1);

                	    adaptor.AddChild(root_1, stream_type.Next());
                	    adaptor.AddChild(root_1, stream_Identifier.Next());
                	    // fluid_script.g:259:12: ( ^( ASSIGMENT expression ) )?
                	    if ( stream_expression.HasNext() )
                	    {
                	        // fluid_script.g:259:14: ^( ASSIGMENT expression )
                	        {
                	        CommonTree root_2 = (CommonTree)adaptor.GetNilNode();
                	        // The initializer is nested under its own ASSIGMENT node, which
                	        // becomes the third child of LOCALVAR after the type and the name.
                	        root_2 = (CommonTree)adaptor.BecomeRoot(adaptor.Create(ASSIGMENT, "ASSIGMENT"), root_2);

                	        adaptor.AddChild(root_2, stream_expression.Next());

                	        adaptor.AddChild(root_1, root_2);
                	        }

                	    }
                	    stream_expression.Reset();

                	    adaptor.AddChild(root_0, root_1);
                	    }

                	}

                	}
                }
                break;
            case 2 :
                // fluid_script.g:261:4: type Identifier ';'
                {
                	// Alternative 2 matches a type, an Identifier and ';' with no initializer. It
                	// builds ^(LOCALVAR type Identifier), the same shape alternative 1 gives when
                	// no '=' follows.
                	PushFollow(FOLLOW_type_in_localVariableDeclaration1712);
                	type84 = type();
                	followingStackPointer_--;
                	if (failed) return retval;
                	if ( backtracking == 0 ) stream_type.Add(type84.Tree);
                	Identifier81=(IToken)input.LT(1);
                	Match(input,Identifier,FOLLOW_Identifier_in_localVariableDeclaration1714); if (failed) return retval;
                	if ( backtracking == 0 ) stream_Identifier.Add(Identifier81);

                	char_Literal82=(IToken)input.LT(1);
                	Match(input,SEMI,FOLLOW_SEMI_in_localVariableDeclaration1716); if (failed) return retval;
                	if ( backtracking == 0 ) stream_SEMI.Add(char_Literal82);



                	// AST REWRITE
                	// elements:          type, Identifier
                	// token labels:      
                	// rule labels:       retval
                	// token list labels: 
                	// rule list labels:  
                	// wildcard labels: 
                	if ( backtracking == 0 ) {
                	retval.tree = root_0;
                	RewriteRuleSubtreeStream stream_retval = new RewriteRuleSubtreeStream(adaptor, "token retval", retval!=null?((CommonTree)retval.Tree):null);

                	root_0 = (CommonTree)adaptor.GetNilNode();
                	// 262:6: -> ^( LOCALVAR type Identifier )
                	{
                	    // fluid_script.g:262:9: ^( LOCALVAR type Identifier )
                	    {
                	    CommonTree root_1 = (CommonTree)adaptor.GetNilNode();
                	    root_1 = (CommonTree)adaptor.BecomeRoot(adaptor.Create(LOCALVAR, "LOCALVAR"), root_1);

                	    adaptor.AddChild(root_1, stream_type.Next());
                	    adaptor.AddChild(root_1, stream_Identifier.Next());

                	    adaptor.AddChild(root_0, root_1);
                	    }

                	}

                	}
                }
                break;

        }
        retval.stop = input.LT(-1);

        	if (backtracking == 0)
        	{
        	// The LOCALVAR node is the nil root's only child, so post-processing returns it
        	// directly.
        	retval.tree = (CommonTree)adaptor.RulePostProcessing(root_0);
        	adaptor.SetTokenBoundaries(((CommonTree)retval.Tree), (IToken)retval.start, (IToken)retval.stop);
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
            	// Memoizes this rule under number 42 at its entry index, matching the check at the
            	// top.
            	Memoize(input, 42, localVariableDeclaration_StartIndex); 
            }
        }
        return retval;
    }
    // $ANTLR end localVariableDeclaration
}
