/*
 * Parses one statement of the script language by recursive descent and returns it as an abstract
 * syntax tree with its first and last tokens. One token of lookahead picks one of ten
 * alternatives. Each alternative matches its keyword tokens, calls the sub-rules it needs (block,
 * parExpression, forControl, expression, statementExpression, or statement itself for nested
 * bodies), and then rewrites the collected pieces into one node such as IF, FOR or RETURN. All
 * tree building is guarded by backtracking == 0, so speculative parses only consume tokens and
 * record success or failure. The parser fields input, backtracking, failed, followingStackPointer_
 * and adaptor are shared with every sub-rule called here, and speculative results are memoized
 * under rule number 11 keyed by the start index.
 */
using Antlr.Runtime;
using Antlr.Runtime.Tree;

public partial class fluid_scriptParser : Parser {

// $ANTLR start statement
// fluid_script.g:96:1: statement : ( block -> ^( BLOCK block ) | 'if' parExpression statement ( 'else' statement )? -> ^( IF parExpression statement ( statement )? ) | 'for' '(' forControl ')' statement -> ^( FOR forControl statement ) | 'while' parExpression statement -> ^( WHILE parExpression statement ) | 'do' statement 'while' parExpression ';' -> ^( DOWHILE parExpression statement ) | 'return' ( expression )? ';' -> ^( RETURN ( expression )? ) | 'break' ';' -> ^( BREAK ) | 'continue' ';' -> ^( CONTINUE ) | ';' | statementExpression ';' );
	public fluid_scriptParser.statement_return statement() // throws RecognitionException [1]
	{   
		// Carries the result back to the caller: start and stop tokens plus the built tree, which
		// stays null while backtracking.
		fluid_scriptParser.statement_return retval = new fluid_scriptParser.statement_return();
		// Recorded before any token is consumed so the finished tree can be stamped with its full
		// token range in SetTokenBoundaries below.
		retval.start = input.LT(1);
		// Token index where this attempt began; it is the memo key used in the finally block, so
		// it must be read before anything is matched.
		int statement_StartIndex = input.Index();
		// Stays null until an alternative builds a tree; alternatives 1 to 8 first copy this null
		// into retval.tree and then replace it with the rewritten tree.
		CommonTree root_0 = null;

		// Labels for the literal tokens each alternative matches, taken from LT(1) just before
		// Match consumes them.
		IToken char_literal42 = null;
		IToken char_literal45 = null;
		IToken string_literal47 = null;
		IToken char_literal49 = null;
		IToken char_literal50 = null;
		IToken string_literal52 = null;
		IToken string_literal55 = null;
		IToken string_literal57 = null;
		IToken char_literal59 = null;
		IToken string_literal60 = null;
		IToken char_literal62 = null;
		IToken string_literal63 = null;
		IToken char_literal64 = null;
		IToken string_literal65 = null;
		IToken char_literal66 = null;
		IToken char_literal67 = null;
		IToken char_literal69 = null;
		// Results of sub-rule calls; only their Tree property is used, and only when not
		// backtracking.
		fluid_scriptParser.block_return block32 = null;

		fluid_scriptParser.parExpression_return parExpression43 = null;

		fluid_scriptParser.statement_return statement44 = null;

		fluid_scriptParser.statement_return statement46 = null;

		fluid_scriptParser.forControl_return forControl48 = null;

		fluid_scriptParser.statement_return statement51 = null;

		fluid_scriptParser.parExpression_return parExpression53 = null;

		fluid_scriptParser.statement_return statement54 = null;

		fluid_scriptParser.statement_return statement56 = null;

		fluid_scriptParser.parExpression_return parExpression58 = null;

		fluid_scriptParser.expression_return expression61 = null;

		fluid_scriptParser.statementExpression_return statementExpression68 = null;


		// Tree node for the lone ';' of the empty-statement alternative, the one case where a
		// semicolon appears in the output tree.
		CommonTree char_literal67_tree=null;
		// One token stream per literal the alternatives match; tokens are added only when
		// backtracking == 0.
		RewriteRuleTokenStream stream_98 = new RewriteRuleTokenStream(adaptor,"token 98");
		RewriteRuleTokenStream stream_97 = new RewriteRuleTokenStream(adaptor,"token 97");
		RewriteRuleTokenStream stream_96 = new RewriteRuleTokenStream(adaptor,"token 96");
		RewriteRuleTokenStream stream_95 = new RewriteRuleTokenStream(adaptor,"token 95");
		RewriteRuleTokenStream stream_94 = new RewriteRuleTokenStream(adaptor,"token 94");
		RewriteRuleTokenStream stream_93 = new RewriteRuleTokenStream(adaptor,"token 93");
		RewriteRuleTokenStream stream_92 = new RewriteRuleTokenStream(adaptor,"token 92");
		RewriteRuleTokenStream stream_91 = new RewriteRuleTokenStream(adaptor,"token 91");
		RewriteRuleTokenStream stream_82 = new RewriteRuleTokenStream(adaptor,"token 82");
		RewriteRuleTokenStream stream_83 = new RewriteRuleTokenStream(adaptor,"token 83");
		RewriteRuleTokenStream stream_SEMI = new RewriteRuleTokenStream(adaptor, "token SEMI");
		// Subtree streams hand child trees to the rewrites; Next returns them in the order Add
		// stored them, which the rewrites rely on to tell a then-branch from an else-branch.
		RewriteRuleSubtreeStream stream_expression = new RewriteRuleSubtreeStream(adaptor, "rule expression");
		RewriteRuleSubtreeStream stream_statement = new RewriteRuleSubtreeStream(adaptor, "rule statement");
		RewriteRuleSubtreeStream stream_parExpression = new RewriteRuleSubtreeStream(adaptor, "rule parExpression");
		RewriteRuleSubtreeStream stream_block = new RewriteRuleSubtreeStream(adaptor, "rule block");
		RewriteRuleSubtreeStream stream_forControl = new RewriteRuleSubtreeStream(adaptor, "rule forControl");
		try 
    	{
    	    // During speculation a rule already tried at this index is not parsed again;
    	    // AlreadyParsedRule reuses the memoized outcome, and the early return leaves retval
    	    // empty.
    	    if ( (backtracking > 0) && AlreadyParsedRule(input, 11) ) 
    	    {
    	        return retval; 
    	    }
    	    // fluid_script.g:97:5: ( block -> ^( BLOCK block ) | 'if' parExpression statement ( 'else' statement )? -> ^( IF parExpression statement ( statement )? ) | 'for' '(' forControl ')' statement -> ^( FOR forControl statement ) | 'while' parExpression statement -> ^( WHILE parExpression statement ) | 'do' statement 'while' parExpression ';' -> ^( DOWHILE parExpression statement ) | 'return' ( expression )? ';' -> ^( RETURN ( expression )? ) | 'break' ';' -> ^( BREAK ) | 'continue' ';' -> ^( CONTINUE ) | ';' | statementExpression ';' )
    	    int alt12 = 10;
    	    // Alternative chosen from LA(1) alone; for example input beginning with token 91 ('if'
    	    // in alternative 2) sets alt12 = 2 with no further lookahead.
    	    switch ( input.LA(1) ) 
    	    {
    	    case 88:
    	    	{
    	        alt12 = 1;
    	        }
    	        break;
    	    case 91:
    	    	{
    	        alt12 = 2;
    	        }
    	        break;
    	    case 93:
    	    	{
    	        alt12 = 3;
    	        }
    	        break;
    	    case 94:
    	    	{
    	        alt12 = 4;
    	        }
    	        break;
    	    case 95:
    	    	{
    	        alt12 = 5;
    	        }
    	        break;
    	    case 96:
    	    	{
    	        alt12 = 6;
    	        }
    	        break;
    	    case 97:
    	    	{
    	        alt12 = 7;
    	        }
    	        break;
    	    case 98:
    	    	{
    	        alt12 = 8;
    	        }
    	        break;
    	    case SEMI:
    	    	{
    	        alt12 = 9;
    	        }
    	        break;
    	    // Every token that can begin an expression selects alternative 10; the same set is
    	    // tested again to decide whether 'return' has a value.
    	    case 44:
    	    case 46:
    	    case 58:
    	    case IntegerLiteral:
    	    case 67:
    	    case 68:
    	    case StringLiteral:
    	    case EXCLAMATION:
    	    case TILDE:
    	    case 82:
    	    case 85:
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
    	        alt12 = 10;
    	        }
    	        break;
    		default:
    		    // While speculating, a token that starts no statement sets failed instead of
    		    // throwing, letting the enclosing syntactic predicate reject this path quietly.
    		    if ( backtracking > 0 ) {failed = true; return retval;}
    		    // Outside speculation the error carries decision 13, state 0, and the rule text
    		    // for the error message.
    		    NoViableAltException nvae_d13s0 =
    		        new NoViableAltException("96:1: statement : ( block -> ^( BLOCK block ) | 'if' parExpression statement ( 'else' statement )? -> ^( IF parExpression statement ( statement )? ) | 'for' '(' forControl ')' statement -> ^( FOR forControl statement ) | 'while' parExpression statement -> ^( WHILE parExpression statement ) | 'do' statement 'while' parExpression ';' -> ^( DOWHILE parExpression statement ) | 'return' ( expression )? ';' -> ^( RETURN ( expression )? ) | 'break' ';' -> ^( BREAK ) | 'continue' ';' -> ^( CONTINUE ) | ';' | statementExpression ';' );", 13, 0, input);

    		    throw nvae_d13s0;
    	    }

    	    // Each case consumes its tokens in source order and, when not backtracking, replaces
    	    // root_0 with the rewritten tree.
    	    switch (alt12) 
    	    {
    	        case 1 :
    	    	    // fluid_script.g:97:7: block
    	    	    {
    	    	    	// PushFollow records what may follow the sub-rule for error recovery; the
    	    	    	// decrement right after the call pops it, and the two must stay paired or
    	    	    	// the follow stack drifts.
    	    	    	PushFollow(FOLLOW_block_in_statement528);
    	    	    	block32 = block();
    	    	    	followingStackPointer_--;
    	    	    	// A failed sub-rule during speculation aborts this rule at once, leaving
    	    	    	// the input position for the caller to rewind.
    	    	    	if (failed) return retval;
    	    	    	if ( backtracking == 0 ) stream_block.Add(block32.Tree);
    	    	    	if ( backtracking == 0 ) 
    	    	    	{
    	    	    	    // AST REWRITE
    	    	    	    // elements:          block
    	    	    	    // token labels:      
    	    	    	    // rule labels:       retval
    	    	    	    // token list labels: 
    	    	    	    // rule list labels:  
    	    	    	    // wildcard labels: 
    	    	    	    retval.tree = root_0;
    	    	    	    RewriteRuleSubtreeStream stream_retval = new RewriteRuleSubtreeStream(adaptor, "token retval", retval!=null ? retval.Tree : null);
    	    	    	    // A fresh nil root collects the rewritten tree; RulePostProcessing at
    	    	    	    // the end unwraps it when it holds a single child.
    	    	    	    root_0 = (CommonTree)adaptor.GetNilNode();
    	    	    	    // 97:13: -> ^( BLOCK block )
    	    	    	    {
    	    	    	        // fluid_script.g:97:16: ^( BLOCK block )
    	    	    	        {
    	    	    	        CommonTree root_1 = (CommonTree)adaptor.GetNilNode();
    	    	    	        // BecomeRoot makes the new BLOCK node the parent of the empty nil
    	    	    	        // root_1, so the next AddChild attaches the block subtree beneath
    	    	    	        // BLOCK.
    	    	    	        root_1 = (CommonTree)adaptor.BecomeRoot((CommonTree)adaptor.Create(BLOCK, "BLOCK"), root_1);

    	    	    	        adaptor.AddChild(root_1, stream_block.Next());

    	    	    	        // The finished ^(BLOCK block) subtree becomes the single child of
    	    	    	        // root_0.
    	    	    	        adaptor.AddChild(root_0, root_1);
    	    	    	        }

    	    	    	    }

    	    	    	    retval.tree = root_0;
    	    	    	}

    	    	    }
    	    	    break;
    	        case 2 :
    	    	    // fluid_script.g:98:7: 'if' parExpression statement ( 'else' statement )?
    	    	    {
    	    	    	char_literal42 = (IToken)input.LT(1);
    	    	    	// Consumes token 91; on a mismatch while speculating Match sets failed,
    	    	    	// and the check on the same line returns before anything else is read.
    	    	    	Match(input,91,FOLLOW_91_in_statement541); if (failed) return retval; 
    	    	    	if ( backtracking == 0 ) stream_91.Add(char_literal42);

    	    	    	PushFollow(FOLLOW_parExpression_in_statement543);
    	    	    	parExpression43 = parExpression();
    	    	    	followingStackPointer_--;
    	    	    	if (failed) return retval;
    	    	    	if ( backtracking == 0 ) stream_parExpression.Add(parExpression43.Tree);
    	    	    	PushFollow(FOLLOW_statement_in_statement545);
    	    	    	// Recursive call parses the then-branch, which may itself be another if
    	    	    	// statement.
    	    	    	statement44 = statement();
    	    	    	followingStackPointer_--;
    	    	    	if (failed) return retval;
    	    	    	if ( backtracking == 0 ) stream_statement.Add(statement44.Tree);
    	    	    	// fluid_script.g:98:36: ( 'else' statement )?
    	    	    	int alt11 = 2;
    	    	    	// Optional else: alt11 stays 2 unless the next token is 92 ('else') and
    	    	    	// synpred15 confirms by trial parse that the else branch can be taken
    	    	    	// here.
    	    	    	int LA11_0 = input.LA(1);

    	    	    	if ( (LA11_0 == 92) )
    	    	    	{
    	    	    	    int LA11_1 = input.LA(2);

    	    	    	    // Because the innermost active if makes this test first, an else binds
    	    	    	    // to the nearest if: in `if (a) if (b) x; else y;` the inner call
    	    	    	    // takes `else y;` and the outer if ends with no else.
    	    	    	    if ( (synpred15()) )
    	    	    	    {
    	    	    	        alt11 = 1;
    	    	    	    }
    	    	    	}
    	    	    	switch (alt11) 
    	    	    	{
    	    	    	    case 1 :
    	    	    	        // fluid_script.g:98:38: 'else' statement
    	    	    	        {
    	    	    	        	char_literal45 = (IToken)input.LT(1);
    	    	    	        	// Consumes the 'else' token; its statement then becomes the
    	    	    	        	// second entry in stream_statement.
    	    	    	        	Match(input,92,FOLLOW_92_in_statement548); if (failed) return retval; 
    	    	    	        	if ( backtracking == 0 ) stream_92.Add(char_literal45);

    	    	    	        	PushFollow(FOLLOW_statement_in_statement550);
    	    	    	        	statement46 = statement();
    	    	    	        	followingStackPointer_--;
    	    	    	        	if (failed) return retval;
    	    	    	        	if ( backtracking == 0 ) stream_statement.Add(statement46.Tree);

    	    	    	        }
    	    	    	        break;

    	    	    	}

    	    	    	// The tree is rewritten only on a real parse, never while speculating.
    	    	    	if ( backtracking == 0 ) 
    	    	    	{
    	    	    	    // AST REWRITE
    	    	    	    // elements:          statement, statement, parExpression
    	    	    	    // token labels:      
    	    	    	    // rule labels:       retval
    	    	    	    // token list labels: 
    	    	    	    // rule list labels:  
    	    	    	    // wildcard labels: 
    	    	    	    retval.tree = root_0;
    	    	    	    RewriteRuleSubtreeStream stream_retval = new RewriteRuleSubtreeStream(adaptor, "token retval", retval!=null ? retval.Tree : null);
    	    	    	    root_0 = (CommonTree)adaptor.GetNilNode();
    	    	    	    // 98:57: -> ^( IF parExpression statement ( statement )? )
    	    	    	    {
    	    	    	        // fluid_script.g:98:60: ^( IF parExpression statement ( statement )? )
    	    	    	        {
    	    	    	        CommonTree root_1 = (CommonTree)adaptor.GetNilNode();
    	    	    	        root_1 = (CommonTree)adaptor.BecomeRoot((CommonTree)adaptor.Create(IF, "IF"), root_1);

    	    	    	        // Condition subtree is always the first child of IF.
    	    	    	        adaptor.AddChild(root_1, stream_parExpression.Next());
    	    	    	        // The first Next returns the then-branch, since it was added to
    	    	    	        // stream_statement before any else-branch.
    	    	    	        adaptor.AddChild(root_1, stream_statement.Next());
    	    	    	        // fluid_script.g:98:90: ( statement )?
    	    	    	        if ( stream_statement.HasNext() )
    	    	    	        {
    	    	    	            adaptor.AddChild(root_1, stream_statement.Next());

    	    	    	        }
    	    	    	        // Reset rewinds the stream cursor after the optional part has been
    	    	    	        // read.
    	    	    	        stream_statement.Reset();

    	    	    	        adaptor.AddChild(root_0, root_1);
    	    	    	        }

    	    	    	    }

    	    	    	    retval.tree = root_0;
    	    	    	}

    	    	    }
    	    	    break;
    	        case 3 :
    	    	    // fluid_script.g:99:7: 'for' '(' forControl ')' statement
    	    	    {
    	    	    	string_literal47 = (IToken)input.LT(1);
    	    	    	// Consumes 'for' (93), then '(' (82) below; ')' (83) must follow
    	    	    	// forControl.
    	    	    	Match(input,93,FOLLOW_93_in_statement570); if (failed) return retval; 
    	    	    	if ( backtracking == 0 ) stream_93.Add(string_literal47);

    	    	    	char_literal49 = (IToken)input.LT(1);
    	    	    	// The '(' token is consumed here and is not carried into the FOR tree.
    	    	    	Match(input,82,FOLLOW_82_in_statement572); if (failed) return retval; 
    	    	    	if ( backtracking == 0 ) stream_82.Add(char_literal49);

    	    	    	PushFollow(FOLLOW_forControl_in_statement574);
    	    	    	forControl48 = forControl();
    	    	    	followingStackPointer_--;
    	    	    	if (failed) return retval;
    	    	    	if ( backtracking == 0 ) stream_forControl.Add(forControl48.Tree);
    	    	    	char_literal50 = (IToken)input.LT(1);
    	    	    	// A missing ')' raises a mismatch before the loop body is parsed.
    	    	    	Match(input,83,FOLLOW_83_in_statement576); if (failed) return retval; 
    	    	    	if ( backtracking == 0 ) stream_83.Add(char_literal50);

    	    	    	PushFollow(FOLLOW_statement_in_statement578);
    	    	    	statement51 = statement();
    	    	    	followingStackPointer_--;
    	    	    	if (failed) return retval;
    	    	    	if ( backtracking == 0 ) stream_statement.Add(statement51.Tree);
    	    	    	if ( backtracking == 0 ) 
    	    	    	{
    	    	    	    // AST REWRITE
    	    	    	    // elements:          statement, forControl
    	    	    	    // token labels:      
    	    	    	    // rule labels:       retval
    	    	    	    // token list labels: 
    	    	    	    // rule list labels:  
    	    	    	    // wildcard labels: 
    	    	    	    retval.tree = root_0;
    	    	    	    RewriteRuleSubtreeStream stream_retval = new RewriteRuleSubtreeStream(adaptor, "token retval", retval!=null ? retval.Tree : null);
    	    	    	    root_0 = (CommonTree)adaptor.GetNilNode();
    	    	    	    // 100:9: -> ^( FOR forControl statement )
    	    	    	    {
    	    	    	        // fluid_script.g:100:12: ^( FOR forControl statement )
    	    	    	        {
    	    	    	        CommonTree root_1 = (CommonTree)adaptor.GetNilNode();
    	    	    	        root_1 = (CommonTree)adaptor.BecomeRoot((CommonTree)adaptor.Create(FOR, "FOR"), root_1);

    	    	    	        // FOR gets exactly two children, forControl then body; the
    	    	    	        // parenthesis and keyword tokens are dropped.
    	    	    	        adaptor.AddChild(root_1, stream_forControl.Next());
    	    	    	        adaptor.AddChild(root_1, stream_statement.Next());

    	    	    	        adaptor.AddChild(root_0, root_1);
    	    	    	        }

    	    	    	    }

    	    	    	    retval.tree = root_0;
    	    	    	}

    	    	    }
    	    	    break;
    	        case 4 :
    	    	    // fluid_script.g:101:7: 'while' parExpression statement
    	    	    {
    	    	    	string_literal52 = (IToken)input.LT(1);
    	    	    	// Consumes 'while' (94); the condition and body follow as sub-rules.
    	    	    	Match(input,94,FOLLOW_94_in_statement593); if (failed) return retval; 
    	    	    	if ( backtracking == 0 ) stream_94.Add(string_literal52);

    	    	    	PushFollow(FOLLOW_parExpression_in_statement595);
    	    	    	parExpression53 = parExpression();
    	    	    	followingStackPointer_--;
    	    	    	if (failed) return retval;
    	    	    	if ( backtracking == 0 ) stream_parExpression.Add(parExpression53.Tree);
    	    	    	PushFollow(FOLLOW_statement_in_statement597);
    	    	    	statement54 = statement();
    	    	    	followingStackPointer_--;
    	    	    	if (failed) return retval;
    	    	    	if ( backtracking == 0 ) stream_statement.Add(statement54.Tree);
    	    	    	if ( backtracking == 0 ) 
    	    	    	{
    	    	    	    // AST REWRITE
    	    	    	    // elements:          statement, parExpression
    	    	    	    // token labels:      
    	    	    	    // rule labels:       retval
    	    	    	    // token list labels: 
    	    	    	    // rule list labels:  
    	    	    	    // wildcard labels: 
    	    	    	    retval.tree = root_0;
    	    	    	    RewriteRuleSubtreeStream stream_retval = new RewriteRuleSubtreeStream(adaptor, "token retval", retval!=null ? retval.Tree : null);
    	    	    	    root_0 = (CommonTree)adaptor.GetNilNode();
    	    	    	    // 102:7: -> ^( WHILE parExpression statement )
    	    	    	    {
    	    	    	        // fluid_script.g:102:10: ^( WHILE parExpression statement )
    	    	    	        {
    	    	    	        CommonTree root_1 = (CommonTree)adaptor.GetNilNode();
    	    	    	        root_1 = (CommonTree)adaptor.BecomeRoot((CommonTree)adaptor.Create(WHILE, "WHILE"), root_1);

    	    	    	        // WHILE children are condition first, body second.
    	    	    	        adaptor.AddChild(root_1, stream_parExpression.Next());
    	    	    	        adaptor.AddChild(root_1, stream_statement.Next());

    	    	    	        adaptor.AddChild(root_0, root_1);
    	    	    	        }

    	    	    	    }

    	    	    	    retval.tree = root_0;
    	    	    	}

    	    	    }
    	    	    break;
    	        case 5 :
    	    	    // fluid_script.g:103:9: 'do' statement 'while' parExpression ';'
    	    	    {
    	    	    	string_literal55 = (IToken)input.LT(1);
    	    	    	// Consumes 'do' (95); the body is parsed before the condition in source
    	    	    	// order.
    	    	    	Match(input,95,FOLLOW_95_in_statement612); if (failed) return retval; 
    	    	    	if ( backtracking == 0 ) stream_95.Add(string_literal55);

    	    	    	PushFollow(FOLLOW_statement_in_statement614);
    	    	    	statement56 = statement();
    	    	    	followingStackPointer_--;
    	    	    	if (failed) return retval;
    	    	    	if ( backtracking == 0 ) stream_statement.Add(statement56.Tree);
    	    	    	string_literal57 = (IToken)input.LT(1);
    	    	    	// Token 94 ('while') is matched again here as the middle keyword of the
    	    	    	// do-while form.
    	    	    	Match(input,94,FOLLOW_94_in_statement616); if (failed) return retval; 
    	    	    	if ( backtracking == 0 ) stream_94.Add(string_literal57);

    	    	    	PushFollow(FOLLOW_parExpression_in_statement618);
    	    	    	parExpression58 = parExpression();
    	    	    	followingStackPointer_--;
    	    	    	if (failed) return retval;
    	    	    	if ( backtracking == 0 ) stream_parExpression.Add(parExpression58.Tree);
    	    	    	char_literal59 = (IToken)input.LT(1);
    	    	    	// A do-while must end with a semicolon; a missing SEMI raises a mismatch
    	    	    	// here.
    	    	    	Match(input,SEMI,FOLLOW_SEMI_in_statement620); if (failed) return retval; 
    	    	    	if ( backtracking == 0 ) stream_SEMI.Add(char_literal59);

    	    	    	if ( backtracking == 0 ) 
    	    	    	{
    	    	    	    // AST REWRITE
    	    	    	    // elements:          parExpression, statement
    	    	    	    // token labels:      
    	    	    	    // rule labels:       retval
    	    	    	    // token list labels: 
    	    	    	    // rule list labels:  
    	    	    	    // wildcard labels: 
    	    	    	    retval.tree = root_0;
    	    	    	    RewriteRuleSubtreeStream stream_retval = new RewriteRuleSubtreeStream(adaptor, "token retval", retval!=null ? retval.Tree : null);
    	    	    	    root_0 = (CommonTree)adaptor.GetNilNode();
    	    	    	    // 104:9: -> ^( DOWHILE parExpression statement )
    	    	    	    {
    	    	    	        // fluid_script.g:104:12: ^( DOWHILE parExpression statement )
    	    	    	        {
    	    	    	        CommonTree root_1 = (CommonTree)adaptor.GetNilNode();
    	    	    	        root_1 = (CommonTree)adaptor.BecomeRoot((CommonTree)adaptor.Create(DOWHILE, "DOWHILE"), root_1);

    	    	    	        // The condition goes in before the body even though the body was
    	    	    	        // parsed first, so DOWHILE children have the same order as WHILE
    	    	    	        // children.
    	    	    	        adaptor.AddChild(root_1, stream_parExpression.Next());
    	    	    	        adaptor.AddChild(root_1, stream_statement.Next());

    	    	    	        adaptor.AddChild(root_0, root_1);
    	    	    	        }

    	    	    	    }

    	    	    	    retval.tree = root_0;
    	    	    	}

    	    	    }
    	    	    break;
    	        case 6 :
    	    	    // fluid_script.g:105:9: 'return' ( expression )? ';'
    	    	    {
    	    	    	string_literal60 = (IToken)input.LT(1);
    	    	    	// Consumes 'return' (96); an optional value expression may follow.
    	    	    	Match(input,96,FOLLOW_96_in_statement635); if (failed) return retval; 
    	    	    	if ( backtracking == 0 ) stream_96.Add(string_literal60);

    	    	    	// fluid_script.g:105:18: ( expression )?
    	    	    	int alt13 = 2;
    	    	    	// The value is parsed only if the next token can start an expression; for
    	    	    	// `return;` LA(1) is SEMI, alt13 stays 2, and the result is ^(RETURN) with
    	    	    	// no child.
    	    	    	int LA13_0 = input.LA(1);

    	    	    	// This test covers the same token set as the statementExpression cases in
    	    	    	// the first switch, written partly as ranges between token constants.
    	    	    	if ( (LA13_0 == 44 || LA13_0 == 46 || LA13_0 == 58 || (LA13_0 >= IntegerLiteral && LA13_0 <= StringLiteral) || (LA13_0 >= EXCLAMATION && LA13_0 <= TILDE) || LA13_0 == 82 || LA13_0 == 85 || (LA13_0 >= 100 && LA13_0 <= 110)) )
    	    	    	{
    	    	    	    alt13 = 1;
    	    	    	}
    	    	    	switch (alt13) 
    	    	    	{
    	    	    	    case 1 :
    	    	    	        // fluid_script.g:0:0: expression
    	    	    	        {
    	    	    	        	PushFollow(FOLLOW_expression_in_statement637);
    	    	    	        	expression61 = expression();
    	    	    	        	followingStackPointer_--;
    	    	    	        	if (failed) return retval;
    	    	    	        	if ( backtracking == 0 ) stream_expression.Add(expression61.Tree);

    	    	    	        }
    	    	    	        break;

    	    	    	}

    	    	    	char_literal62 = (IToken)input.LT(1);
    	    	    	// The terminating semicolon is required whether or not a value was given.
    	    	    	Match(input,SEMI,FOLLOW_SEMI_in_statement640); if (failed) return retval; 
    	    	    	if ( backtracking == 0 ) stream_SEMI.Add(char_literal62);

    	    	    	if ( backtracking == 0 ) 
    	    	    	{
    	    	    	    // AST REWRITE
    	    	    	    // elements:          expression
    	    	    	    // token labels:      
    	    	    	    // rule labels:       retval
    	    	    	    // token list labels: 
    	    	    	    // rule list labels:  
    	    	    	    // wildcard labels: 
    	    	    	    retval.tree = root_0;
    	    	    	    RewriteRuleSubtreeStream stream_retval = new RewriteRuleSubtreeStream(adaptor, "token retval", retval!=null ? retval.Tree : null);
    	    	    	    root_0 = (CommonTree)adaptor.GetNilNode();
    	    	    	    // 106:9: -> ^( RETURN ( expression )? )
    	    	    	    {
    	    	    	        // fluid_script.g:106:12: ^( RETURN ( expression )? )
    	    	    	        {
    	    	    	        CommonTree root_1 = (CommonTree)adaptor.GetNilNode();
    	    	    	        root_1 = (CommonTree)adaptor.BecomeRoot((CommonTree)adaptor.Create(RETURN, "RETURN"), root_1);

    	    	    	        // fluid_script.g:106:21: ( expression )?
    	    	    	        if ( stream_expression.HasNext() )
    	    	    	        {
    	    	    	            adaptor.AddChild(root_1, stream_expression.Next());

    	    	    	        }
    	    	    	        // Rewinds the expression stream cursor once the optional part is
    	    	    	        // done.
    	    	    	        stream_expression.Reset();

    	    	    	        adaptor.AddChild(root_0, root_1);
    	    	    	        }

    	    	    	    }

    	    	    	    retval.tree = root_0;
    	    	    	}

    	    	    }
    	    	    break;
    	        case 7 :
    	    	    // fluid_script.g:107:9: 'break' ';'
    	    	    {
    	    	    	string_literal63 = (IToken)input.LT(1);
    	    	    	// Consumes 'break' (97), then the required semicolon.
    	    	    	Match(input,97,FOLLOW_97_in_statement654); if (failed) return retval; 
    	    	    	if ( backtracking == 0 ) stream_97.Add(string_literal63);

    	    	    	char_literal64 = (IToken)input.LT(1);
    	    	    	Match(input,SEMI,FOLLOW_SEMI_in_statement656); if (failed) return retval; 
    	    	    	if ( backtracking == 0 ) stream_SEMI.Add(char_literal64);

    	    	    	if ( backtracking == 0 ) 
    	    	    	{
    	    	    	    // AST REWRITE
    	    	    	    // elements:          
    	    	    	    // token labels:      
    	    	    	    // rule labels:       retval
    	    	    	    // token list labels: 
    	    	    	    // rule list labels:  
    	    	    	    // wildcard labels: 
    	    	    	    retval.tree = root_0;
    	    	    	    RewriteRuleSubtreeStream stream_retval = new RewriteRuleSubtreeStream(adaptor, "token retval", retval!=null ? retval.Tree : null);
    	    	    	    root_0 = (CommonTree)adaptor.GetNilNode();
    	    	    	    // 108:9: -> ^( BREAK )
    	    	    	    {
    	    	    	        // fluid_script.g:108:13: ^( BREAK )
    	    	    	        {
    	    	    	        CommonTree root_1 = (CommonTree)adaptor.GetNilNode();
    	    	    	        // BREAK is a leaf node; neither the keyword token nor the
    	    	    	        // semicolon becomes a child.
    	    	    	        root_1 = (CommonTree)adaptor.BecomeRoot((CommonTree)adaptor.Create(BREAK, "BREAK"), root_1);

    	    	    	        adaptor.AddChild(root_0, root_1);
    	    	    	        }

    	    	    	    }

    	    	    	    retval.tree = root_0;
    	    	    	}

    	    	    }
    	    	    break;
    	        case 8 :
    	    	    // fluid_script.g:109:9: 'continue' ';'
    	    	    {
    	    	    	string_literal65 = (IToken)input.LT(1);
    	    	    	// Consumes 'continue' (98), then the required semicolon.
    	    	    	Match(input,98,FOLLOW_98_in_statement667); if (failed) return retval; 
    	    	    	if ( backtracking == 0 ) stream_98.Add(string_literal65);

    	    	    	char_literal66 = (IToken)input.LT(1);
    	    	    	Match(input,SEMI,FOLLOW_SEMI_in_statement669); if (failed) return retval; 
    	    	    	if ( backtracking == 0 ) stream_SEMI.Add(char_literal66);

    	    	    	if ( backtracking == 0 ) 
    	    	    	{
    	    	    	    // AST REWRITE
    	    	    	    // elements:          
    	    	    	    // token labels:      
    	    	    	    // rule labels:       retval
    	    	    	    // token list labels: 
    	    	    	    // rule list labels:  
    	    	    	    // wildcard labels: 
    	    	    	    retval.tree = root_0;
    	    	    	    RewriteRuleSubtreeStream stream_retval = new RewriteRuleSubtreeStream(adaptor, "token retval", retval!=null ? retval.Tree : null);
    	    	    	    root_0 = (CommonTree)adaptor.GetNilNode();
    	    	    	    // 110:9: -> ^( CONTINUE )
    	    	    	    {
    	    	    	        // fluid_script.g:110:13: ^( CONTINUE )
    	    	    	        {
    	    	    	        CommonTree root_1 = (CommonTree)adaptor.GetNilNode();
    	    	    	        // CONTINUE is a leaf node built from its token type, like BREAK.
    	    	    	        root_1 = (CommonTree)adaptor.BecomeRoot((CommonTree)adaptor.Create(CONTINUE, "CONTINUE"), root_1);

    	    	    	        adaptor.AddChild(root_0, root_1);
    	    	    	        }

    	    	    	    }

    	    	    	    retval.tree = root_0;
    	    	    	}

    	    	    }
    	    	    break;
    	        case 9 :
    	    	    // fluid_script.g:111:9: ';'
    	    	    {
    	    	    	// The empty statement has no rewrite: the matched SEMI token itself
    	    	    	// becomes the tree, under a nil root.
    	    	    	root_0 = (CommonTree)adaptor.GetNilNode();

    	    	    	char_literal67 = (IToken)input.LT(1);
    	    	    	Match(input,SEMI,FOLLOW_SEMI_in_statement680); if (failed) return retval;
    	    	    	if ( backtracking == 0 )
    	    	    	{char_literal67_tree = (CommonTree)adaptor.Create(char_literal67);
    	    	    		adaptor.AddChild(root_0, char_literal67_tree);
    	    	    	}

    	    	    }
    	    	    break;
    	        case 10 :
    	    	    // fluid_script.g:112:9: statementExpression ';'
    	    	    {
    	    	    	// Alternative 10 adds the statementExpression tree directly under a nil
    	    	    	// root with no wrapper node.
    	    	    	root_0 = (CommonTree)adaptor.GetNilNode();

    	    	    	PushFollow(FOLLOW_statementExpression_in_statement685);
    	    	    	statementExpression68 = statementExpression();
    	    	    	followingStackPointer_--;
    	    	    	if (failed) return retval;
    	    	    	// Only the expression tree is kept; the semicolon matched next is consumed
    	    	    	// but never added to the tree.
    	    	    	if ( backtracking == 0 ) adaptor.AddChild(root_0, statementExpression68.Tree);
    	    	    	char_literal69 = (IToken)input.LT(1);
    	    	    	// The semicolon is mandatory after an expression statement; a missing one
    	    	    	// raises a mismatch here.
    	    	    	Match(input,SEMI,FOLLOW_SEMI_in_statement687); if (failed) return retval;

    	    	    }
    	    	    break;

    	    }
    	    // LT(-1) is the last token consumed by whichever alternative ran, giving the end of
    	    // the statement's token range.
    	    retval.stop = input.LT(-1);

    	    if ( backtracking == 0 )
    	    {
    			// RulePostProcessing unwraps a nil root holding one child, so callers receive the
    			// IF, FOR or SEMI node itself rather than a nil list.
    			retval.tree = (CommonTree)adaptor.RulePostProcessing(root_0);
    			// Stamps the tree with the start and stop tokens recorded above, covering the
    			// whole statement source text.
    			adaptor.SetTokenBoundaries(retval.Tree, (IToken) retval.start, (IToken) retval.stop);
    	    }
        }
        
            catch (RecognitionException e)
        {
            // A recognition error is reported and the input is resynchronized by Recover; retval
            // is still returned, holding whatever tree was set before the error.
            ReportError(e);
            Recover(input, e);
        }
        finally 
    	{
            // Results are memoized only during speculation, whether the attempt succeeded or
            // failed, so a later trial at the same index can skip re-parsing.
            if ( backtracking > 0 ) 
            {
            	// Rule number 11 with the starting token index forms the memo key checked by
            	// AlreadyParsedRule at the top.
            	Memoize(input, 11, statement_StartIndex); 
            }
        }
        // Reached on success, after error recovery, and after a memoized skip; a speculative
        // failure instead returns early from inside the try with failed set.
        return retval;
    }
}
