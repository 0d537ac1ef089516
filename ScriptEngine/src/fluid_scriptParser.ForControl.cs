/*
 * Parses the control part of a for statement into an Antlr CommonTree, choosing between a
 * typed-variable form and a three-part init, condition and update form by looking up to three
 * tokens ahead. forControl either hands off to forVarControl or parses an optional forInit, a
 * SEMI, an optional expression, a SEMI and an optional forUpdate. It then rewrites those three
 * parts into a FORLOOPCONTROL node whose three wrapper children are present even when a part is
 * empty. forInit picks between a local declaration and expressionList, and forUpdate and
 * parExpression are built on expressionList and expression. Every rule here shares the parser's
 * input stream, backtracking depth, failed flag and follow stack: while backtracking it builds no
 * tree, signals failure through failed instead of throwing, and memoizes its outcome at its start
 * index.
 */
using Antlr.Runtime;
using Antlr.Runtime.Tree;



#pragma warning disable 168, 219
#pragma warning disable 162

public partial class fluid_scriptParser : Parser
{
	/// <summary>
	/// Returns a forControl_return whose Tree is either the forVarControl tree passed through or a
	/// FORLOOPCONTROL node; on a RecognitionException the error is reported, input is
	/// resynchronised, and retval is returned without its final tree being set.
	/// </summary>
	public fluid_scriptParser.forControl_return forControl()
	{
		fluid_scriptParser.forControl_return retval = new fluid_scriptParser.forControl_return();
		// start and the input index are captured before any token is consumed; start bounds the
		// finished tree and the index keys the memo entry written in finally.
		retval.start = input.LT(1);
		int forControl_StartIndex = input.Index();
		CommonTree root_0 = null;

		IToken SEMI10 = null;
		IToken SEMI12 = null;
		ParserRuleReturnScope forVarControl8 =null;
		ParserRuleReturnScope forInit9 =null;
		ParserRuleReturnScope expression11 =null;
		ParserRuleReturnScope forUpdate13 =null;

		// These streams collect what the three-part form matches so the rewrite can put each part
		// under its own wrapper node; they are filled only when backtracking is 0.
		RewriteRuleTokenStream stream_SEMI=new RewriteRuleTokenStream(adaptor,"token SEMI");
		RewriteRuleSubtreeStream stream_expression=new RewriteRuleSubtreeStream(adaptor,"rule expression");
		RewriteRuleSubtreeStream stream_forInit=new RewriteRuleSubtreeStream(adaptor,"rule forInit");
		RewriteRuleSubtreeStream stream_forUpdate=new RewriteRuleSubtreeStream(adaptor,"rule forUpdate");

		try
		{
		// During speculative parsing, a memo entry at this position under slot BOOL ends the rule
		// at once and reuses the earlier outcome instead of parsing again.
		if (backtracking > 0 && AlreadyParsedRule(input, BOOL)) 
		{
			return retval;
		}
		// alt7 is 1 for forVarControl and 2 for the three-part form; only the Identifier-then-99
		// lookahead below ever sets it to 1.
		int alt7=2;
		switch ( input.LA(1) ) 
		{
		// Token 44 can begin either form, so the second and possibly the third token must be
		// examined.
		case 44:
			{
			int LA7_1 = input.LA(2);
			// A second token in any of these ranges selects the three-part form straight away.
			if ( ((LA7_1 >= SEMI && LA7_1 <= MINUS2)||LA7_1 == DOT||(LA7_1 >= 81 && LA7_1 <= 82)||(LA7_1 >= 84 && LA7_1 <= 85)) )
			{
				alt7 = 2;
			}
			else if ( (LA7_1==Identifier) )
			{
				// After 44 and an Identifier the third token decides: 99 is the token
				// forVarControl matches after its Identifier, so [44, Identifier, 99] gives alt 1,
				// while [44, Identifier, SEMI] or [44, Identifier, 81] gives alt 2.
				int LA7_8 = input.LA(3);
				if ( (LA7_8==99) )
				{
					alt7 = 1;
				}
				else if ( (LA7_8==SEMI||LA7_8==81) )
				{
					alt7 = 2;
				}
				else 
				{
					// In backtracking mode nothing is thrown; setting failed tells the speculating
					// caller that this path does not match.
					if (backtracking > 0) {failed = true; return retval;}
					// Outside backtracking an unmatched lookahead raises NoViableAltException,
					// which is a RecognitionException and so is reported and recovered from by the
					// catch below.
					NoViableAltException nvae = new NoViableAltException("109:1: forControl options {k=3; } : ( forVarControl | ( forInit )? ';' ( expression )? ';' ( forUpdate )? -> ^( FORLOOPCONTROL ^( FORLOOPINIT ( forInit )? ) ^( FORLOOPCONDITION ( expression )? ) ^( FORLOOPUPDATE ( forUpdate )? ) ) );", IF, ARGUMENTS, input);
					throw nvae;
				}
			}
			else 
			{
				if (backtracking > 0) {failed = true; return retval;}
				NoViableAltException nvae = new NoViableAltException("109:1: forControl options {k=3; } : ( forVarControl | ( forInit )? ';' ( expression )? ';' ( forUpdate )? -> ^( FORLOOPCONTROL ^( FORLOOPINIT ( forInit )? ) ^( FORLOOPCONDITION ( expression )? ) ^( FORLOOPUPDATE ( forUpdate )? ) ) );", IF, 1, input);
				throw nvae;
			}
			}
			break;

		// Each leading token in these cases, down to 108 to 110 below, selects the three-part form
		// without further lookahead.
		case 66:
		case 67:
		case 68:
		case 69:
			{
			alt7 = 2;
			}
			break;

		case 45:
		case 46:
		case 58:
			{
			alt7 = 2;
			}
			break;

		case 74:
			{
			alt7 = 2;
			}
			break;

		case 75:
			{
			alt7 = 2;
			}
			break;

		case 82:
		case 85:
			{
			alt7 = 2;
			}
			break;

		// Tokens 100 to 107 are decided exactly like token 44, by the same second- and third-token
		// test.
		case 100:
		case 101:
		case 102:
		case 103:
		case 104:
		case 105:
		case 106:
		case 107:
			{
			int LA7_2 = input.LA(2);
			if ( ((LA7_2 >= SEMI && LA7_2 <= MINUS2)||LA7_2 == DOT||(LA7_2 >= 81 && LA7_2 <= 82)||(LA7_2 >= 84 && LA7_2 <= 85)) )
			{
				alt7 = 2;
			}
			else if ( (LA7_2==Identifier) )
			{
				int LA7_8 = input.LA(3);
				if ( (LA7_8==99) )
				{
					alt7 = 1;
				}
				else if ( (LA7_8==SEMI||LA7_8==81) )
				{
					alt7 = 2;
				}
				else 
				{
					if (backtracking > 0) {failed = true; return retval;}
					NoViableAltException nvae = new NoViableAltException("109:1: forControl options {k=3; } : ( forVarControl | ( forInit )? ';' ( expression )? ';' ( forUpdate )? -> ^( FORLOOPCONTROL ^( FORLOOPINIT ( forInit )? ) ^( FORLOOPCONDITION ( expression )? ) ^( FORLOOPUPDATE ( forUpdate )? ) ) );", IF, AMPER, input);
					throw nvae;
				}
			}
			else 
			{
				if (backtracking > 0) {failed = true; return retval;}
				NoViableAltException nvae = new NoViableAltException("109:1: forControl options {k=3; } : ( forVarControl | ( forInit )? ';' ( expression )? ';' ( forUpdate )? -> ^( FORLOOPCONTROL ^( FORLOOPINIT ( forInit )? ) ^( FORLOOPCONDITION ( expression )? ) ^( FORLOOPUPDATE ( forUpdate )? ) ) );", IF, NULL, input);
				throw nvae;
			}
			}
			break;

		case 108:
		case 109:
		case 110:
			{
			alt7 = 2;
			}
			break;

		// Any first token not listed above fails here with no viable alternative.
		default:
			{
			if (backtracking > 0) {failed = true; return retval;}
			NoViableAltException nvae = new NoViableAltException("109:1: forControl options {k=3; } : ( forVarControl | ( forInit )? ';' ( expression )? ';' ( forUpdate )? -> ^( FORLOOPCONTROL ^( FORLOOPINIT ( forInit )? ) ^( FORLOOPCONDITION ( expression )? ) ^( FORLOOPUPDATE ( forUpdate )? ) ) );", IF, 0, input);
			throw nvae;
			}
		}
		switch (alt7) 
		{
		case 1:
			{
			// forVarControl already builds its own FORINCONTROL node, so its tree is added under a
			// nil root and passed through unchanged.
			root_0 = (CommonTree)adaptor.GetNilNode();

			// PushFollow records the follow set used for error recovery inside the called rule,
			// and the decrement after the call pops it; the two must stay paired or the follow
			// stack drifts.
			PushFollow(FOLLOW_forVarControl_in_forControl708);
			forVarControl8 = forVarControl();
			followingStackPointer_--;
			// A failed subrule during speculation aborts this rule immediately, leaving retval
			// without a tree.
			if (failed) return retval;
			if ( backtracking == 0 ) adaptor.AddChild(root_0, forVarControl8.Tree);

			}
			break;
		case 2:
			{
			// forInit is optional: it is parsed only when the first token is in this start set,
			// otherwise parsing moves straight on to the first SEMI.
			int alt1=2;
			int LA1_0 = input.LA(1);
			if ( (LA1_0==44||LA1_0==46||LA1_0==58||(LA1_0 >= IntegerLiteral && LA1_0 <= StringLiteral)||(LA1_0 >= EXCLAMATION && LA1_0 <= TILDE)||LA1_0==82||LA1_0==85||(LA1_0 >= 100 && LA1_0 <= 110)) )
			{
				alt1 = 1;
			}
			switch (alt1) 
			{
			case 1:
				{
				PushFollow(FOLLOW_forInit_in_forControl713);
				forInit9 = forInit();
				followingStackPointer_--;
				if (failed) return retval;
				if (backtracking == 0) stream_forInit.Add(forInit9.Tree);
				}
				break;

			}

			// The SEMI is read before Match consumes it so it can be put in stream_SEMI, but the
			// rewrite never emits that stream, so neither SEMI appears in the tree.
			SEMI10=(IToken)input.LT(1);
			Match(input,SEMI,FOLLOW_SEMI_in_forControl716); if (failed) return retval; 
			if (backtracking == 0) stream_SEMI.Add(SEMI10);


			int alt2=2;
			int LA2_0 = input.LA(1);
			// The condition uses the same start-set test; if the token after the first SEMI is
			// outside it, the condition is left empty.
			if ( (LA2_0==44||LA2_0==46||LA2_0==58||(LA2_0 >= IntegerLiteral && LA2_0 <= StringLiteral)||(LA2_0 >= EXCLAMATION && LA2_0 <= TILDE)||LA2_0==82||LA2_0==85||(LA2_0 >= 100 && LA2_0 <= 110)) )
			{
				alt2 = 1;
			}
			switch (alt2) 
			{
			case 1:
				{
				PushFollow(FOLLOW_expression_in_forControl718);
				expression11 = expression();
				followingStackPointer_--;
				if (failed) return retval;
				if (backtracking == 0) stream_expression.Add(expression11.Tree);
				}
				break;

			}

			SEMI12=(IToken)input.LT(1);
			Match(input,SEMI,FOLLOW_SEMI_in_forControl721); if (failed) return retval; 
			if (backtracking == 0) stream_SEMI.Add(SEMI12);


			int alt3=2;
			int LA3_0 = input.LA(1);
			// The same test again decides the optional update part after the second SEMI; no
			// closing token is matched here, so whatever follows is left to the caller.
			if ( (LA3_0==44||LA3_0==46||LA3_0==58||(LA3_0 >= IntegerLiteral && LA3_0 <= StringLiteral)||(LA3_0 >= EXCLAMATION && LA3_0 <= TILDE)||LA3_0==82||LA3_0==85||(LA3_0 >= 100 && LA3_0 <= 110)) )
			{
				alt3 = 1;
			}
			switch (alt3) 
			{
			case 1:
				{
				PushFollow(FOLLOW_forUpdate_in_forControl723);
				forUpdate13 = forUpdate();
				followingStackPointer_--;
				if (failed) return retval;
				if (backtracking == 0) stream_forUpdate.Add(forUpdate13.Tree);
				}
				break;

			}

			// AST REWRITE
			// elements:          expression, forInit, forUpdate
			// token labels:      
			// rule labels:       retval
			// token list labels: 
			// rule list labels:  
			// wildcard labels: 
			if (backtracking == 0) {
			retval.tree = root_0;
			RewriteRuleSubtreeStream stream_retval=new RewriteRuleSubtreeStream(adaptor, "token retval", retval!=null ? retval.Tree : null);

			root_0 = (CommonTree)adaptor.GetNilNode();
			{
				{
				CommonTree root_1 = (CommonTree)adaptor.GetNilNode();
				// BecomeRoot makes the new FORLOOPCONTROL node the parent of the nil root_1,
				// giving the node that the three wrapper children hang from.
				root_1 = (CommonTree)adaptor.BecomeRoot((CommonTree)adaptor.Create(FORLOOPCONTROL, "FORLOOPCONTROL"), root_1);
				{
				CommonTree root_2 = (CommonTree)adaptor.GetNilNode();
				root_2 = (CommonTree)adaptor.BecomeRoot((CommonTree)adaptor.Create(FORLOOPINIT, "FORLOOPINIT"), root_2);
				// The FORLOOPINIT wrapper is added whether or not forInit was parsed, so the
				// result always has the same three children in the same order; an empty init gives
				// a childless FORLOOPINIT.
				if ( stream_forInit.HasNext() )
				{
					adaptor.AddChild(root_2, stream_forInit.Next());

				}
				// Reset rewinds the stream so its element could be read again; each of these
				// streams holds at most one element here.
				stream_forInit.Reset();

				adaptor.AddChild(root_1, root_2);
				}

				{
				CommonTree root_2 = (CommonTree)adaptor.GetNilNode();
				root_2 = (CommonTree)adaptor.BecomeRoot((CommonTree)adaptor.Create(FORLOOPCONDITION, "FORLOOPCONDITION"), root_2);
				// An omitted condition still yields a FORLOOPCONDITION node, only without a child.
				if ( stream_expression.HasNext() )
				{
					adaptor.AddChild(root_2, stream_expression.Next());

				}
				stream_expression.Reset();

				adaptor.AddChild(root_1, root_2);
				}

				{
				CommonTree root_2 = (CommonTree)adaptor.GetNilNode();
				root_2 = (CommonTree)adaptor.BecomeRoot((CommonTree)adaptor.Create(FORLOOPUPDATE, "FORLOOPUPDATE"), root_2);
				// The update wrapper follows the same rule: present always, with a child only if
				// forUpdate was parsed.
				if ( stream_forUpdate.HasNext() )
				{
					adaptor.AddChild(root_2, stream_forUpdate.Next());

				}
				stream_forUpdate.Reset();

				adaptor.AddChild(root_1, root_2);
				}

				// Final shape is FORLOOPCONTROL(FORLOOPINIT(init?), FORLOOPCONDITION(condition?),
				// FORLOOPUPDATE(update?)) under the nil root_0.
				adaptor.AddChild(root_0, root_1);
				}

			}

			}

			}
			break;

		}
		// stop is the last consumed token, taken by looking one token back from the current
		// position.
		retval.stop = input.LT(-1);

		if ( backtracking == 0 )
		{
		// RulePostProcessing collapses a nil root that has one child into that child, so the
		// caller receives the FORLOOPCONTROL or FORINCONTROL node itself; SetTokenBoundaries then
		// records which input tokens the tree spans.
		retval.tree = (CommonTree)adaptor.RulePostProcessing(root_0);
		adaptor.SetTokenBoundaries(retval.Tree, retval.start, retval.stop);
		}
	}
		catch (RecognitionException re) 
		{
			// ReportError emits the message and Recover skips tokens until parsing can resume, so
			// a bad for header does not end the whole parse.
			ReportError(re);
			Recover(input,re);
		}
		finally 
		{
			// Memoizing in finally records both success and failure at this start index, but only
			// while speculating.
			if ( backtracking > 0 ) {
				Memoize(input, BOOL, forControl_StartIndex); 
			}
		}
		return retval;
	}
	// $ANTLR end "forControl"

	// $ANTLR start "forInit"
	public fluid_scriptParser.forInit_return forInit()
	{
		// Returns either a declaration tree or an expression-list tree, passed through with no
		// wrapper node of its own.
		fluid_scriptParser.forInit_return retval = new fluid_scriptParser.forInit_return();
		retval.start = input.LT(1);
		int forInit_StartIndex = input.Index();
		CommonTree root_0 = null;

		ParserRuleReturnScope localVariableDeclarationNoSemiColon14 =null;
		ParserRuleReturnScope expressionList15 =null;

		try
		{
		if (backtracking > 0 && AlreadyParsedRule(input, NULL)) 
		{
			return retval;
		}
		// alt8 is 1 for localVariableDeclarationNoSemiColon and 2 for expressionList.
		int alt8=2;
		switch ( input.LA(1) ) 
		{
		case 44:
			{
			int LA8_1 = input.LA(2);
			// Token 44 followed by an Identifier is parsed as a declaration; followed by EOF or
			// one of the listed tokens it is parsed as an expression list. Unlike forControl, EOF
			// is accepted at this second position.
			if ( (LA8_1==Identifier) )
			{
				alt8 = 1;
			}
			else if ( (LA8_1==EOF||(LA8_1 >= SEMI && LA8_1 <= MINUS2)||LA8_1 == DOT||(LA8_1 >= 81 && LA8_1 <= 82)||(LA8_1 >= 84 && LA8_1 <= 85)) )
			{
				alt8 = 2;
			}
			else 
			{
				if (backtracking > 0) {failed = true; return retval;}
				NoViableAltException nvae = new NoViableAltException("115:1: forInit : ( localVariableDeclarationNoSemiColon | expressionList );", FOR, 1, input);
				throw nvae;
			}
			}
			break;

		// These leading tokens, like those down to 108 to 110, can only start an expression list
		// here.
		case 66:
		case 67:
		case 68:
		case 69:
			{
			alt8 = 2;
			}
			break;

		case 46:
		case 58:
			{
			alt8 = 2;
			}
			break;

		case 74:
			{
			alt8 = 2;
			}
			break;

		case 75:
			{
			alt8 = 2;
			}
			break;

		case 82:
		case 85:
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
			// Tokens 100 to 107 use the same two-token test as 44: [100, Identifier] is a
			// declaration, [100, SEMI] an expression list.
			int LA8_2 = input.LA(2);
			if ( (LA8_2==Identifier) )
			{
				alt8 = 1;
			}
			else if ( (LA8_2==EOF||(LA8_2 >= SEMI && LA8_2 <= MINUS2)||LA8_2 == DOT||(LA8_2 >= 81 && LA8_2 <= 82)||(LA8_2 >= 84 && LA8_2 <= 85)) )
			{
				alt8 = 2;
			}
			else 
			{
				if (backtracking > 0) {failed = true; return retval;}
				NoViableAltException nvae = new NoViableAltException("115:1: forInit : ( localVariableDeclarationNoSemiColon | expressionList );", FOR, NULL, input);
				throw nvae;
			}
			}
			break;

		case 108:
		case 109:
		case 110:
			{
			alt8 = 2;
			}
			break;

		default:
			{
			// A first token outside all the cases above fails, silently under backtracking and
			// with an exception otherwise.
			if (backtracking > 0) {failed = true; return retval;}
			NoViableAltException nvae = new NoViableAltException("115:1: forInit : ( localVariableDeclarationNoSemiColon | expressionList );", FOR, 0, input);
			throw nvae;
			}
		}
		switch (alt8) 
		{
		case 1:
			{
			root_0 = (CommonTree)adaptor.GetNilNode();

			PushFollow(FOLLOW_localVariableDeclarationNoSemiColon_in_forInit763);
			localVariableDeclarationNoSemiColon14 = localVariableDeclarationNoSemiColon();
			followingStackPointer_--;
			if (failed) return retval;
			// The declaration tree goes under a nil root, so RulePostProcessing hands it back as
			// it is.
			if ( backtracking == 0 ) adaptor.AddChild(root_0, localVariableDeclarationNoSemiColon14.Tree);

			}
			break;
		case 2:
			{
			root_0 = (CommonTree)adaptor.GetNilNode();

			PushFollow(FOLLOW_expressionList_in_forInit768);
			expressionList15 = expressionList();
			followingStackPointer_--;
			if (failed) return retval;
			if ( backtracking == 0 ) adaptor.AddChild(root_0, expressionList15.Tree);

			}
			break;

		}
		retval.stop = input.LT(-1);

		if ( backtracking == 0 )
		{
		retval.tree = (CommonTree)adaptor.RulePostProcessing(root_0);
		adaptor.SetTokenBoundaries(retval.Tree, retval.start, retval.stop);
		}
	}
		catch (RecognitionException re) 
		{
			ReportError(re);
			Recover(input,re);
		}
		finally 
		{
			if ( backtracking > 0 ) {
				Memoize(input, NULL, forInit_StartIndex); 
			}
		}
		return retval;
	}
	// $ANTLR end "forInit"

	// $ANTLR start "forVarControl"
	public fluid_scriptParser.forVarControl_return forVarControl()
	{
		// Matches type, Identifier, token 99 and an expression in that fixed order with no
		// alternatives; any mismatch fails the rule.
		fluid_scriptParser.forVarControl_return retval = new fluid_scriptParser.forVarControl_return();
		retval.start = input.LT(1);
		int forVarControl_StartIndex = input.Index();
		CommonTree root_0 = null;

		IToken Identifier17 = null;
		IToken char_literal18 = null;
		ParserRuleReturnScope type16 =null;
		ParserRuleReturnScope expression19 =null;

		RewriteRuleTokenStream stream_Identifier=new RewriteRuleTokenStream(adaptor,"token Identifier");
		RewriteRuleTokenStream stream_99=new RewriteRuleTokenStream(adaptor,"token 99");
		RewriteRuleSubtreeStream stream_expression=new RewriteRuleSubtreeStream(adaptor,"rule expression");
		RewriteRuleSubtreeStream stream_type=new RewriteRuleSubtreeStream(adaptor,"rule type");

		try
		{
		// Memo slot FUNCTION is what this rule both checks here and writes in finally, so the two
		// must stay the same.
		if (backtracking > 0 && AlreadyParsedRule(input, FUNCTION)) 
		{
			return retval;
		}
		{
		PushFollow(FOLLOW_type_in_forVarControl780);
		type16 = type();
		followingStackPointer_--;
		if (failed) return retval;
		// Each matched piece goes into its rewrite stream so the rewrite can place it under the
		// new node.
		if (backtracking == 0) stream_type.Add(type16.Tree);
		Identifier17=(IToken)input.LT(1);
		Match(input,Identifier,FOLLOW_Identifier_in_forVarControl782); if (failed) return retval; 
		if (backtracking == 0) stream_Identifier.Add(Identifier17);

		char_literal18=(IToken)input.LT(1);
		Match(input,99,FOLLOW_99_in_forVarControl784); if (failed) return retval; 
		if (backtracking == 0) stream_99.Add(char_literal18);

		PushFollow(FOLLOW_expression_in_forVarControl786);
		expression19 = expression();
		followingStackPointer_--;
		if (failed) return retval;
		if (backtracking == 0) stream_expression.Add(expression19.Tree);
		// AST REWRITE
		// elements:          expression, type, Identifier
		// token labels:      
		// rule labels:       retval
		// token list labels: 
		// rule list labels:  
		// wildcard labels: 
		if (backtracking == 0) {
		retval.tree = root_0;
		RewriteRuleSubtreeStream stream_retval=new RewriteRuleSubtreeStream(adaptor, "token retval", retval!=null ? retval.Tree : null);

		root_0 = (CommonTree)adaptor.GetNilNode();
		{
			{
			CommonTree root_1 = (CommonTree)adaptor.GetNilNode();
			// Builds FORINCONTROL(type, Identifier, expression) and leaves token 99 out; every
			// piece is mandatory, so each stream holds exactly one element when Next is called.
			root_1 = (CommonTree)adaptor.BecomeRoot((CommonTree)adaptor.Create(FORINCONTROL, "FORINCONTROL"), root_1);
			adaptor.AddChild(root_1, stream_type.Next());
			adaptor.AddChild(root_1, stream_Identifier.Next());
			adaptor.AddChild(root_1, stream_expression.Next());
			adaptor.AddChild(root_0, root_1);
			}

		}

		}

		}

		retval.stop = input.LT(-1);

		if ( backtracking == 0 )
		{
		retval.tree = (CommonTree)adaptor.RulePostProcessing(root_0);
		adaptor.SetTokenBoundaries(retval.Tree, retval.start, retval.stop);
		}
	}
		catch (RecognitionException re) 
		{
			ReportError(re);
			Recover(input,re);
		}
		finally 
		{
			if ( backtracking > 0 ) {
				Memoize(input, FUNCTION, forVarControl_StartIndex); 
			}
		}
		return retval;
	}
	// $ANTLR end "forVarControl"

	// $ANTLR start "forUpdate"
	public fluid_scriptParser.forUpdate_return forUpdate()
	{
		// Wraps expressionList only: its tree comes back under a nil root that RulePostProcessing
		// collapses, so one expression is returned as itself and several as a flat list of
		// siblings.
		fluid_scriptParser.forUpdate_return retval = new fluid_scriptParser.forUpdate_return();
		retval.start = input.LT(1);
		int forUpdate_StartIndex = input.Index();
		CommonTree root_0 = null;

		ParserRuleReturnScope expressionList20 =null;

		try
		{
		if (backtracking > 0 && AlreadyParsedRule(input, PARAMETER)) 
		{
			return retval;
		}
		{
		root_0 = (CommonTree)adaptor.GetNilNode();

		PushFollow(FOLLOW_expressionList_in_forUpdate809);
		expressionList20 = expressionList();
		followingStackPointer_--;
		if (failed) return retval;
		if ( backtracking == 0 ) adaptor.AddChild(root_0, expressionList20.Tree);

		}

		retval.stop = input.LT(-1);

		if ( backtracking == 0 )
		{
		retval.tree = (CommonTree)adaptor.RulePostProcessing(root_0);
		adaptor.SetTokenBoundaries(retval.Tree, retval.start, retval.stop);
		}
	}
		catch (RecognitionException re) 
		{
			ReportError(re);
			Recover(input,re);
		}
		finally 
		{
			if ( backtracking > 0 ) {
				Memoize(input, PARAMETER, forUpdate_StartIndex); 
			}
		}
		return retval;
	}
	// $ANTLR end "forUpdate"

	// $ANTLR start "parExpression"
	public fluid_scriptParser.parExpression_return parExpression()
	{
		// Matches token 82, an expression and token 83, keeping only the expression's tree.
		fluid_scriptParser.parExpression_return retval = new fluid_scriptParser.parExpression_return();
		retval.start = input.LT(1);
		int parExpression_StartIndex = input.Index();
		CommonTree root_0 = null;

		IToken char_literal21 = null;
		IToken char_literal23 = null;
		ParserRuleReturnScope expression22 =null;

		try
		{
		if (backtracking > 0 && AlreadyParsedRule(input, RETURNVALUE)) 
		{
			return retval;
		}
		{
		root_0 = (CommonTree)adaptor.GetNilNode();

		char_literal21=(IToken)input.LT(1);
		// Unlike the rewrite rules, this token is stored in no stream and never added, which is
		// how it stays out of the tree; token 83 below is treated the same way.
		Match(input,82,FOLLOW_82_in_parExpression821); if (failed) return retval;

		PushFollow(FOLLOW_expression_in_parExpression824);
		expression22 = expression();
		followingStackPointer_--;
		if (failed) return retval;
		if ( backtracking == 0 ) adaptor.AddChild(root_0, expression22.Tree);
		char_literal23=(IToken)input.LT(1);
		Match(input,83,FOLLOW_83_in_parExpression826); if (failed) return retval;

		}

		retval.stop = input.LT(-1);

		if ( backtracking == 0 )
		{
		retval.tree = (CommonTree)adaptor.RulePostProcessing(root_0);
		adaptor.SetTokenBoundaries(retval.Tree, retval.start, retval.stop);
		}
	}
		catch (RecognitionException re) 
		{
			ReportError(re);
			Recover(input,re);
		}
		finally 
		{
			if ( backtracking > 0 ) {
				Memoize(input, RETURNVALUE, parExpression_StartIndex); 
			}
		}
		return retval;
	}
	// $ANTLR end "parExpression"

	// $ANTLR start "expressionList"
	public fluid_scriptParser.expressionList_return expressionList()
	{
		// Collects one or more expressions separated by token 84 as siblings under one nil root.
		fluid_scriptParser.expressionList_return retval = new fluid_scriptParser.expressionList_return();
		retval.start = input.LT(1);
		int expressionList_StartIndex = input.Index();
		CommonTree root_0 = null;

		IToken char_literal25 = null;
		ParserRuleReturnScope expression24 =null;
		ParserRuleReturnScope expression26 =null;

		try
		{
		if (backtracking > 0 && AlreadyParsedRule(input, IF)) 
		{
			return retval;
		}
		{
		root_0 = (CommonTree)adaptor.GetNilNode();

		PushFollow(FOLLOW_expression_in_expressionList841);
		expression24 = expression();
		followingStackPointer_--;
		if (failed) return retval;
		if ( backtracking == 0 ) adaptor.AddChild(root_0, expression24.Tree);
		// Loops while the next token is 84, each pass consuming the separator and one more
		// expression; for e1 84 e2 84 e3 the root gets three children and both separators are
		// dropped, while a trailing 84 makes the following expression call fail.
		for (;;)
		{
			int alt9=2;
			int LA9_0 = input.LA(1);
			if ( (LA9_0==84) )
			{
				alt9 = 1;
			}

			if ( alt9 != 1 ) break;

			char_literal25=(IToken)input.LT(1);
			Match(input,84,FOLLOW_84_in_expressionList844); if (failed) return retval;

			PushFollow(FOLLOW_expression_in_expressionList847);
			expression26 = expression();
			followingStackPointer_--;
			if (failed) return retval;
			if ( backtracking == 0 ) adaptor.AddChild(root_0, expression26.Tree);
		}

		}

		retval.stop = input.LT(-1);

		if ( backtracking == 0 )
		{
		retval.tree = (CommonTree)adaptor.RulePostProcessing(root_0);
		adaptor.SetTokenBoundaries(retval.Tree, retval.start, retval.stop);
		}
	}
		catch (RecognitionException re) 
		{
			ReportError(re);
			Recover(input,re);
		}
		finally 
		{
			if ( backtracking > 0 ) {
				// Memo slot IF pairs with the AlreadyParsedRule check at the top of this rule.
				Memoize(input, IF, expressionList_StartIndex); 
			}
		}
		return retval;
	}
	// $ANTLR end "expressionList"
}
