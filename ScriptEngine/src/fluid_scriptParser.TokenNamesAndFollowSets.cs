/*
 * Holds the static tables that a parser built on the ANTLR 3 C# runtime uses to name tokens and to
 * know which tokens may come next. tokenNames maps each token type number to a display name. Each
 * BitSet field is a follow set: the token types that may legally appear right after one element of
 * one grammar rule, the kind of set ANTLR 3 matching and error recovery consult. Bit positions in
 * every set are the same numbers that index tokenNames, so the two tables must change together
 * whenever a token is added, removed or renumbered. All fields are static and read-only references
 * shared by every parser instance, and nothing in this part of the class writes to them after type
 * initialization.
 */
using Antlr.Runtime;

public partial class fluid_scriptParser : Parser {
	/// <summary>
	/// Index i is the name of token type i. Entries 0 to 3 are the runtime's reserved types:
	/// invalid, end-of-rule, and the DOWN/UP tree markers. Entries 4 to 79 are named types, and 80
	/// to 110 are quoted keywords and punctuation. That is why fields below such as FOLLOW_80_...
	/// carry a number: 80 is 'import', 81 is '=', 82 is '(' and so on. Inserting a name here shifts
	/// every later index and silently changes what each bit in the sets means.
	/// </summary>
	public static readonly string[] tokenNames = new string[] {
		"<invalid>", "<EOR>", "<DOWN>", "<UP>", "RECORD", "MEMBER", "IMPORT", "CONSTANT", "INTEGER", "HEXINTEGER", "DECIMAL", "STRING", "BOOL", "NULL", "FUNCTION", "PARAMETER", "RETURNVALUE", "IF", "FOR", "WHILE", "DOWHILE", "BREAK", "CONTINUE", "RETURN", "EXPRESSION", "ASSIGMENT", "MULTIPLEASSIGMENT", "NEGATE", "BITINVERSE", "LOGICALINVERSE", "CAST", "CALL", "CALLEXPRESSION", "ARGUMENTS", "ARRAYCALL", "LOCALVAR", "STATEMENT", "LITERAL", "BLOCK", "FORLOOPCONTROL", "FORLOOPINIT", "FORLOOPCONDITION", "FORLOOPUPDATE", "FORINCONTROL", "Identifier", "SEMI", "MINUS", "PIPE2", "AMPER2", "PIPE", "CAROT", "AMPER", "EQ2", "NOTEQ", "LTEQ", "GTEQ", "LT", "GT", "PLUS", "STAR", "DIVIDE", "PERCENT", "PLUS2", "MINUS2", "ALPHA_CHARACTER", "DIGIT", "IntegerLiteral", "HexLiteral", "FloatingPointLiteral", "StringLiteral", "DOT", "HEX", "EscapeSequence", "UnicodeEscape", "EXCLAMATION", "TILDE", "WS", "ML_COMMENT", "SL_COMMENT", "SOURCE_CHAR", "'import'", "'='", "'('", "')'", "','", "'['", "']'", "'record'", "'{'", "'}'", "'constant'", "'if'", "'else'", "'for'", "'while'", "'do'", "'return'", "'break'", "'continue'", "'in'", "'list'", "'hash'", "'integer'", "'decimal'", "'string'", "'bool'", "'datetime'", "'var'", "'null'", "'true'", "'false'"
	};

	#region Follow sets
	/// <summary>
	/// To read a set: the constructor takes 64-bit words, and bit b of word k stands for token type
	/// 64k+b. Word 0 here is 2^44 + 2^45 + 2^46 + 2^58, which is Identifier, SEMI, MINUS and PLUS.
	/// Word 1 adds keywords such as '{', 'if', 'for', 'import', 'record' and 'constant', which are
	/// the tokens that may start whatever follows an import.
	/// </summary>
	private static readonly BitSet FOLLOW_importDeclaration_in_program208 = new BitSet(new[] {288353521454022656ul, 140702820797500ul});
	/// <summary>
	/// Differs from the import set only by bit 16 of word 1, which is type 80, 'import'. After a
	/// record or constant no further import is in the set, so these tables expect imports only
	/// ahead of records and constants.
	/// </summary>
	private static readonly BitSet FOLLOW_recordDeclaration_in_program213 = new BitSet(new[] {288353521454022656ul, 140702820731964ul});
	private static readonly BitSet FOLLOW_constantDeclaration_in_program217 = new BitSet(new[] {288353521454022656ul, 140702820731964ul});
	/// <summary>
	/// After a statement or function, word 1 also loses 'record' (87) and 'constant' (90) but keeps
	/// '=' (81). The tables therefore expect records and constants ahead of the first statement or
	/// function.
	/// </summary>
	private static readonly BitSet FOLLOW_statement_in_program223 = new BitSet(new[] {288353521454022656ul, 140702745234492ul});
	private static readonly BitSet FOLLOW_functionDeclaration_in_program227 = new BitSet(new[] {288353521454022656ul, 140702745234492ul});
	/// <summary>
	/// The value 2 is bit 1 alone, which is type 1 &lt;EOR&gt;, end of rule. Nothing specific has
	/// to follow, so the follow sets of the enclosing rules decide. Many sets below carry this bit,
	/// either alone or added to other bits, to mark that the rule may end at that point.
	/// </summary>
	private static readonly BitSet FOLLOW_EOF_in_program232 = new BitSet(new ulong[] {2ul});
	private static readonly BitSet FOLLOW_80_in_importDeclaration245 = new BitSet(new ulong[] {17592186044416ul});
	/// <summary>
	/// Word 0 bit 45 is SEMI, and 64 in word 1 is bit 6, type 70 DOT. After a name in an import,
	/// either '.' continues a dotted path or ';' ends it. The DOT set below leads back to
	/// Identifier, whose single bit is 17592186044416 (2^44).
	/// </summary>
	private static readonly BitSet FOLLOW_Identifier_in_importDeclaration247 = new BitSet(new[] {35184372088832ul, 64ul});
	private static readonly BitSet FOLLOW_DOT_in_importDeclaration250 = new BitSet(new ulong[] {17592186044416ul});
	private static readonly BitSet FOLLOW_Identifier_in_importDeclaration252 = new BitSet(new[] {35184372088832ul, 64ul});
	private static readonly BitSet FOLLOW_SEMI_in_importDeclaration256 = new BitSet(new ulong[] {2ul});
	/// <summary>
	/// 131072 in word 1 is bit 17, type 81 '='. As these sets chain it, a function declaration is:
	/// return part, '=', name, '(', parameters, ')', block. Each set in this group names the next
	/// token of that chain, and 16777216 (bit 24, '{' type 88) starts the block.
	/// </summary>
	private static readonly BitSet FOLLOW_functionReturn_in_functionDeclaration277 = new BitSet(new[] {0ul, 131072ul});
	private static readonly BitSet FOLLOW_81_in_functionDeclaration279 = new BitSet(new ulong[] {17592186044416ul});
	private static readonly BitSet FOLLOW_Identifier_in_functionDeclaration281 = new BitSet(new[] {0ul, 262144ul});
	/// <summary>
	/// After '(', word 1 holds 17523466567680 plus 524288. The first value is bits 36 to 43, types
	/// 100 'list' through 107 'var'; the second is ')' (83). Together with Identifier in word 0,
	/// this lets the parameter list be empty or start with a type name. The value 17523466567680
	/// marks 'a type may start here' throughout the file.
	/// </summary>
	private static readonly BitSet FOLLOW_82_in_functionDeclaration283 = new BitSet(new[] {17592186044416ul, 17523467091968ul});
	private static readonly BitSet FOLLOW_functionParameters_in_functionDeclaration285 = new BitSet(new[] {0ul, 524288ul});
	private static readonly BitSet FOLLOW_83_in_functionDeclaration288 = new BitSet(new[] {0ul, 16777216ul});
	private static readonly BitSet FOLLOW_block_in_functionDeclaration290 = new BitSet(new ulong[] {2ul});
	/// <summary>
	/// The lone 2 in word 0 is the end-of-rule bit, and 1048576 is bit 20, type 84 ','. After each
	/// parameter, either a comma brings another parameter or the list ends.
	/// </summary>
	private static readonly BitSet FOLLOW_functionParameter_in_functionParameters317 = new BitSet(new[] {2ul, 1048576ul});
	private static readonly BitSet FOLLOW_84_in_functionParameters320 = new BitSet(new[] {17592186044416ul, 17523466567680ul});
	private static readonly BitSet FOLLOW_functionParameter_in_functionParameters323 = new BitSet(new[] {2ul, 1048576ul});
	private static readonly BitSet FOLLOW_type_in_functionParameter337 = new BitSet(new ulong[] {17592186044416ul});
	private static readonly BitSet FOLLOW_Identifier_in_functionParameter339 = new BitSet(new ulong[] {2ul});
	/// <summary>
	/// A return part is either a single type, ending the rule here, or the bracketed form in the
	/// sets that follow.
	/// </summary>
	private static readonly BitSet FOLLOW_type_in_functionReturn366 = new BitSet(new ulong[] {2ul});
	/// <summary>
	/// '[' (85) opens a bracketed list of typed return values. 5242880 is 4194304 plus 1048576,
	/// which is ']' (86) plus ',' (84): the choice offered after each value.
	/// </summary>
	private static readonly BitSet FOLLOW_85_in_functionReturn379 = new BitSet(new[] {17592186044416ul, 17523466567680ul});
	private static readonly BitSet FOLLOW_functionReturnValue_in_functionReturn382 = new BitSet(new[] {0ul, 5242880ul});
	private static readonly BitSet FOLLOW_84_in_functionReturn385 = new BitSet(new[] {17592186044416ul, 17523466567680ul});
	private static readonly BitSet FOLLOW_functionReturnValue_in_functionReturn388 = new BitSet(new[] {0ul, 5242880ul});
	private static readonly BitSet FOLLOW_86_in_functionReturn392 = new BitSet(new ulong[] {2ul});
	private static readonly BitSet FOLLOW_type_in_functionReturnValue405 = new BitSet(new ulong[] {17592186044416ul});
	private static readonly BitSet FOLLOW_Identifier_in_functionReturnValue407 = new BitSet(new ulong[] {2ul});
	/// <summary>
	/// A record is 'record' (87), a name, '{', members, '}'. Each member is type, name, ';', as the
	/// recordMember group shows.
	/// </summary>
	private static readonly BitSet FOLLOW_87_in_recordDeclaration429 = new BitSet(new ulong[] {17592186044416ul});
	private static readonly BitSet FOLLOW_Identifier_in_recordDeclaration431 = new BitSet(new[] {0ul, 16777216ul});
	private static readonly BitSet FOLLOW_88_in_recordDeclaration433 = new BitSet(new[] {17592186044416ul, 17523466567680ul});
	/// <summary>
	/// After a member, 17523500122112 is the type range plus 33554432, which is bit 25, '}' type
	/// 89. The body is either closed or continued with another typed member. The set after '{'
	/// lacks '}', so at least one member is expected.
	/// </summary>
	private static readonly BitSet FOLLOW_recordMember_in_recordDeclaration436 = new BitSet(new[] {17592186044416ul, 17523500122112ul});
	private static readonly BitSet FOLLOW_89_in_recordDeclaration440 = new BitSet(new ulong[] {2ul});
	private static readonly BitSet FOLLOW_type_in_recordMember463 = new BitSet(new ulong[] {17592186044416ul});
	private static readonly BitSet FOLLOW_Identifier_in_recordMember465 = new BitSet(new ulong[] {35184372088832ul});
	private static readonly BitSet FOLLOW_SEMI_in_recordMember467 = new BitSet(new ulong[] {2ul});
	private static readonly BitSet FOLLOW_90_in_constantDeclaration488 = new BitSet(new[] {17592186044416ul, 17523466567680ul});
	private static readonly BitSet FOLLOW_type_in_constantDeclaration490 = new BitSet(new ulong[] {17592186044416ul});
	private static readonly BitSet FOLLOW_Identifier_in_constantDeclaration492 = new BitSet(new[] {0ul, 131072ul});
	/// <summary>
	/// After '=' in a constant, word 0 holds MINUS (2^46). Word 1, 123145302310972, is 60 (bits 2
	/// to 5: IntegerLiteral, HexLiteral, FloatingPointLiteral, StringLiteral) plus bits 44 to 46
	/// ('null', 'true', 'false'). A constant's value is thus an optional '-' followed by one
	/// literal, not a general expression.
	/// </summary>
	private static readonly BitSet FOLLOW_81_in_constantDeclaration494 = new BitSet(new[] {70368744177664ul, 123145302310972ul});
	private static readonly BitSet FOLLOW_MINUS_in_constantDeclaration496 = new BitSet(new[] {0ul, 123145302310972ul});
	private static readonly BitSet FOLLOW_literal_in_constantDeclaration499 = new BitSet(new ulong[] {35184372088832ul});
	private static readonly BitSet FOLLOW_SEMI_in_constantDeclaration501 = new BitSet(new ulong[] {2ul});
	private static readonly BitSet FOLLOW_block_in_statement528 = new BitSet(new ulong[] {2ul});
	private static readonly BitSet FOLLOW_91_in_statement541 = new BitSet(new[] {0ul, 262144ul});
	/// <summary>
	/// 288353521454022656 and 140702745103420 together form the set of tokens that can start a
	/// statement. These are Identifier, ';', '-', '+', the literals, '!', '~', '(', '[', a type
	/// keyword, and '{', 'if', 'for', 'while', 'do', 'return', 'break', 'continue'.
	/// </summary>
	private static readonly BitSet FOLLOW_parExpression_in_statement543 = new BitSet(new[] {288353521454022656ul, 140702745103420ul});
	/// <summary>
	/// The pair here is the end-of-rule bit and 268435456, which is bit 28, type 92 'else', so the
	/// else branch is optional. The same 'else'-then-statement sets reappear in the synpred15 group
	/// near the end.
	/// </summary>
	private static readonly BitSet FOLLOW_statement_in_statement545 = new BitSet(new[] {2ul, 268435456ul});
	private static readonly BitSet FOLLOW_92_in_statement548 = new BitSet(new[] {288353521454022656ul, 140702745103420ul});
	private static readonly BitSet FOLLOW_statement_in_statement550 = new BitSet(new ulong[] {2ul});
	private static readonly BitSet FOLLOW_93_in_statement570 = new BitSet(new[] {0ul, 262144ul});
	/// <summary>
	/// After 'for' '(', word 0 still includes SEMI, so the initializer may be left empty. Word 1 is
	/// the expression-start value 140668771241020, without the statement keywords.
	/// </summary>
	private static readonly BitSet FOLLOW_82_in_statement572 = new BitSet(new[] {288353521454022656ul, 140668771241020ul});
	private static readonly BitSet FOLLOW_forControl_in_statement574 = new BitSet(new[] {0ul, 524288ul});
	private static readonly BitSet FOLLOW_83_in_statement576 = new BitSet(new[] {288353521454022656ul, 140702745103420ul});
	private static readonly BitSet FOLLOW_statement_in_statement578 = new BitSet(new ulong[] {2ul});
	private static readonly BitSet FOLLOW_94_in_statement593 = new BitSet(new[] {0ul, 262144ul});
	private static readonly BitSet FOLLOW_parExpression_in_statement595 = new BitSet(new[] {288353521454022656ul, 140702745103420ul});
	private static readonly BitSet FOLLOW_statement_in_statement597 = new BitSet(new ulong[] {2ul});
	private static readonly BitSet FOLLOW_95_in_statement612 = new BitSet(new[] {288353521454022656ul, 140702745103420ul});
	/// <summary>
	/// 1073741824 is bit 30, 'while' (94). In the do form, the body must be followed by 'while', a
	/// parenthesized condition and ';'.
	/// </summary>
	private static readonly BitSet FOLLOW_statement_in_statement614 = new BitSet(new[] {0ul, 1073741824ul});
	private static readonly BitSet FOLLOW_94_in_statement616 = new BitSet(new[] {0ul, 262144ul});
	private static readonly BitSet FOLLOW_parExpression_in_statement618 = new BitSet(new ulong[] {35184372088832ul});
	private static readonly BitSet FOLLOW_SEMI_in_statement620 = new BitSet(new ulong[] {2ul});
	/// <summary>
	/// Word 0 after 'return' includes SEMI as well as expression starts, so the returned expression
	/// is optional before the ';'.
	/// </summary>
	private static readonly BitSet FOLLOW_96_in_statement635 = new BitSet(new[] {288353521454022656ul, 140668771241020ul});
	private static readonly BitSet FOLLOW_expression_in_statement637 = new BitSet(new ulong[] {35184372088832ul});
	private static readonly BitSet FOLLOW_SEMI_in_statement640 = new BitSet(new ulong[] {2ul});
	/// <summary>
	/// 'break' (97) and 'continue' (98) each take only ';' (bit 45) after them.
	/// </summary>
	private static readonly BitSet FOLLOW_97_in_statement654 = new BitSet(new ulong[] {35184372088832ul});
	private static readonly BitSet FOLLOW_SEMI_in_statement656 = new BitSet(new ulong[] {2ul});
	private static readonly BitSet FOLLOW_98_in_statement667 = new BitSet(new ulong[] {35184372088832ul});
	private static readonly BitSet FOLLOW_SEMI_in_statement669 = new BitSet(new ulong[] {2ul});
	/// <summary>
	/// A lone ';' is a statement by itself, ending the rule at once.
	/// </summary>
	private static readonly BitSet FOLLOW_SEMI_in_statement680 = new BitSet(new ulong[] {2ul});
	private static readonly BitSet FOLLOW_statementExpression_in_statement685 = new BitSet(new ulong[] {35184372088832ul});
	private static readonly BitSet FOLLOW_SEMI_in_statement687 = new BitSet(new ulong[] {2ul});
	private static readonly BitSet FOLLOW_forVarControl_in_forControl708 = new BitSet(new ulong[] {2ul});
	private static readonly BitSet FOLLOW_forInit_in_forControl713 = new BitSet(new ulong[] {35184372088832ul});
	/// <summary>
	/// Both optional pieces of a three-part header show up here. The set after the first ';'
	/// contains ';' itself, so the condition may be empty. The set after the second ';' is the
	/// expression-start word 288318337081933824 plus the end-of-rule bit 2, so the update may be
	/// left out too.
	/// </summary>
	private static readonly BitSet FOLLOW_SEMI_in_forControl716 = new BitSet(new[] {288353521454022656ul, 140668771241020ul});
	private static readonly BitSet FOLLOW_expression_in_forControl718 = new BitSet(new ulong[] {35184372088832ul});
	private static readonly BitSet FOLLOW_SEMI_in_forControl721 = new BitSet(new[] {288318337081933826ul, 140668771241020ul});
	private static readonly BitSet FOLLOW_forUpdate_in_forControl723 = new BitSet(new ulong[] {2ul});
	private static readonly BitSet FOLLOW_localVariableDeclarationNoSemiColon_in_forInit763 = new BitSet(new ulong[] {2ul});
	private static readonly BitSet FOLLOW_expressionList_in_forInit768 = new BitSet(new ulong[] {2ul});
	private static readonly BitSet FOLLOW_type_in_forVarControl780 = new BitSet(new ulong[] {17592186044416ul});
	/// <summary>
	/// 34359738368 is bit 35 of word 1, type 99 'in'. The other header form is type, name, 'in',
	/// expression.
	/// </summary>
	private static readonly BitSet FOLLOW_Identifier_in_forVarControl782 = new BitSet(new[] {0ul, 34359738368ul});
	private static readonly BitSet FOLLOW_99_in_forVarControl784 = new BitSet(new[] {288318337081933824ul, 140668771241020ul});
	private static readonly BitSet FOLLOW_expression_in_forVarControl786 = new BitSet(new ulong[] {2ul});
	private static readonly BitSet FOLLOW_expressionList_in_forUpdate809 = new BitSet(new ulong[] {2ul});
	/// <summary>
	/// A parenthesized expression is '(' expression ')'. Its ')' set is 524288 in word 1, the same
	/// bit as in every other ')' here.
	/// </summary>
	private static readonly BitSet FOLLOW_82_in_parExpression821 = new BitSet(new[] {288318337081933824ul, 140668771241020ul});
	private static readonly BitSet FOLLOW_expression_in_parExpression824 = new BitSet(new[] {0ul, 524288ul});
	private static readonly BitSet FOLLOW_83_in_parExpression826 = new BitSet(new ulong[] {2ul});
	/// <summary>
	/// Expressions in a list are separated by ',' (84). The end bit 2 lets a list stop after any
	/// element.
	/// </summary>
	private static readonly BitSet FOLLOW_expression_in_expressionList841 = new BitSet(new[] {2ul, 1048576ul});
	private static readonly BitSet FOLLOW_84_in_expressionList844 = new BitSet(new[] {288318337081933824ul, 140668771241020ul});
	private static readonly BitSet FOLLOW_expression_in_expressionList847 = new BitSet(new[] {2ul, 1048576ul});
	private static readonly BitSet FOLLOW_expression_in_statementExpression860 = new BitSet(new ulong[] {2ul});
	/// <summary>
	/// After the left side, the rule may end or take '=' (81); the assignmentOperator group shows
	/// '=' is the only assignment token. The right side is a full expression again, so a = b = c
	/// nests to the right.
	/// </summary>
	private static readonly BitSet FOLLOW_conditionalOrExpression_in_expression872 = new BitSet(new[] {2ul, 131072ul});
	private static readonly BitSet FOLLOW_assignmentOperator_in_expression875 = new BitSet(new[] {288318337081933824ul, 140668771241020ul});
	private static readonly BitSet FOLLOW_expression_in_expression877 = new BitSet(new ulong[] {2ul});
	/// <summary>
	/// A leading '[' (85) starts a multiple assignment. Per the sets through the end of this group,
	/// it is '[' expression list ']' '=' expression.
	/// </summary>
	private static readonly BitSet FOLLOW_85_in_expression902 = new BitSet(new[] {288318337081933824ul, 140668771241020ul});
	private static readonly BitSet FOLLOW_expressionList_in_expression904 = new BitSet(new[] {0ul, 4194304ul});
	private static readonly BitSet FOLLOW_86_in_expression906 = new BitSet(new[] {0ul, 131072ul});
	private static readonly BitSet FOLLOW_assignmentOperator_in_expression908 = new BitSet(new[] {288318337081933824ul, 140668771241020ul});
	private static readonly BitSet FOLLOW_expression_in_expression910 = new BitSet(new ulong[] {2ul});
	private static readonly BitSet FOLLOW_81_in_assignmentOperator940 = new BitSet(new ulong[] {2ul});
	/// <summary>
	/// The binary operator sets form a ladder, loosest first. Each pairs end-of-rule (2) with its
	/// operator bits: PIPE2 2^47, AMPER2 2^48, PIPE 2^49, CAROT 2^50, AMPER 2^51, EQ2 and NOTEQ
	/// 2^52+2^53, LTEQ to GT 2^54 to 2^57, PLUS and MINUS 2^58+2^46, and STAR, DIVIDE, PERCENT 2^59
	/// to 2^61. Each operand set after an operator is the unary-start set, so every level loops
	/// over operands of the next tighter level.
	/// </summary>
	private static readonly BitSet FOLLOW_conditionalAndExpression_in_conditionalOrExpression957 = new BitSet(new ulong[] {140737488355330ul});
	/// <summary>
	/// The unary-start set has word 0 288318337081933824, which is Identifier, MINUS and PLUS. Word
	/// 1 140668769143868 covers the literals, '!', '~', '(', the type keywords, 'null', 'true' and
	/// 'false'. It lacks '[', the extra 2097152 in the expression-start value 140668771241020,
	/// which only multiple assignment uses.
	/// </summary>
	private static readonly BitSet FOLLOW_PIPE2_in_conditionalOrExpression961 = new BitSet(new[] {288318337081933824ul, 140668769143868ul});
	private static readonly BitSet FOLLOW_conditionalAndExpression_in_conditionalOrExpression964 = new BitSet(new ulong[] {140737488355330ul});
	private static readonly BitSet FOLLOW_inclusiveOrExpression_in_conditionalAndExpression983 = new BitSet(new ulong[] {281474976710658ul});
	private static readonly BitSet FOLLOW_AMPER2_in_conditionalAndExpression987 = new BitSet(new[] {288318337081933824ul, 140668769143868ul});
	private static readonly BitSet FOLLOW_inclusiveOrExpression_in_conditionalAndExpression990 = new BitSet(new ulong[] {281474976710658ul});
	private static readonly BitSet FOLLOW_exclusiveOrExpression_in_inclusiveOrExpression1009 = new BitSet(new ulong[] {562949953421314ul});
	private static readonly BitSet FOLLOW_PIPE_in_inclusiveOrExpression1013 = new BitSet(new[] {288318337081933824ul, 140668769143868ul});
	private static readonly BitSet FOLLOW_exclusiveOrExpression_in_inclusiveOrExpression1016 = new BitSet(new ulong[] {562949953421314ul});
	private static readonly BitSet FOLLOW_andExpression_in_exclusiveOrExpression1035 = new BitSet(new ulong[] {1125899906842626ul});
	private static readonly BitSet FOLLOW_CAROT_in_exclusiveOrExpression1039 = new BitSet(new[] {288318337081933824ul, 140668769143868ul});
	private static readonly BitSet FOLLOW_andExpression_in_exclusiveOrExpression1042 = new BitSet(new ulong[] {1125899906842626ul});
	private static readonly BitSet FOLLOW_equalityExpression_in_andExpression1061 = new BitSet(new ulong[] {2251799813685250ul});
	private static readonly BitSet FOLLOW_AMPER_in_andExpression1065 = new BitSet(new[] {288318337081933824ul, 140668769143868ul});
	private static readonly BitSet FOLLOW_equalityExpression_in_andExpression1068 = new BitSet(new ulong[] {2251799813685250ul});
	private static readonly BitSet FOLLOW_relationalExpression_in_equalityExpression1087 = new BitSet(new ulong[] {13510798882111490ul});
	/// <summary>
	/// The operator is matched as one token set, either EQ2 or NOTEQ. After it, another relational
	/// operand must start.
	/// </summary>
	private static readonly BitSet FOLLOW_set_in_equalityExpression1091 = new BitSet(new[] {288318337081933824ul, 140668769143868ul});
	private static readonly BitSet FOLLOW_relationalExpression_in_equalityExpression1100 = new BitSet(new ulong[] {13510798882111490ul});
	private static readonly BitSet FOLLOW_additiveExpression_in_relationalExpression1119 = new BitSet(new ulong[] {270215977642229762ul});
	private static readonly BitSet FOLLOW_relationalOp_in_relationalExpression1123 = new BitSet(new[] {288318337081933824ul, 140668769143868ul});
	private static readonly BitSet FOLLOW_additiveExpression_in_relationalExpression1126 = new BitSet(new ulong[] {270215977642229762ul});
	private static readonly BitSet FOLLOW_set_in_relationalOp1141 = new BitSet(new ulong[] {2ul});
	private static readonly BitSet FOLLOW_multiplicativeExpression_in_additiveExpression1171 = new BitSet(new ulong[] {288300744895889410ul});
	private static readonly BitSet FOLLOW_set_in_additiveExpression1175 = new BitSet(new[] {288318337081933824ul, 140668769143868ul});
	private static readonly BitSet FOLLOW_multiplicativeExpression_in_additiveExpression1184 = new BitSet(new ulong[] {288300744895889410ul});
	private static readonly BitSet FOLLOW_unaryExpression_in_multiplicativeExpression1203 = new BitSet(new ulong[] {4035225266123964418ul});
	private static readonly BitSet FOLLOW_set_in_multiplicativeExpression1207 = new BitSet(new[] {288318337081933824ul, 140668769143868ul});
	private static readonly BitSet FOLLOW_unaryExpression_in_multiplicativeExpression1222 = new BitSet(new ulong[] {4035225266123964418ul});
	/// <summary>
	/// Unary '+' and '-' take another unary expression, so signs can stack, as in - - x.
	/// </summary>
	private static readonly BitSet FOLLOW_PLUS_in_unaryExpression1242 = new BitSet(new[] {288318337081933824ul, 140668769143868ul});
	private static readonly BitSet FOLLOW_unaryExpression_in_unaryExpression1244 = new BitSet(new ulong[] {2ul});
	private static readonly BitSet FOLLOW_MINUS_in_unaryExpression1252 = new BitSet(new[] {288318337081933824ul, 140668769143868ul});
	private static readonly BitSet FOLLOW_unaryExpression_in_unaryExpression1254 = new BitSet(new ulong[] {2ul});
	private static readonly BitSet FOLLOW_unaryExpressionNotPlusMinus_in_unaryExpression1272 = new BitSet(new ulong[] {2ul});
	/// <summary>
	/// '~' and '!' likewise take a full unary expression, which may itself start with '+' or '-'.
	/// </summary>
	private static readonly BitSet FOLLOW_TILDE_in_unaryExpressionNotPlusMinus1291 = new BitSet(new[] {288318337081933824ul, 140668769143868ul});
	private static readonly BitSet FOLLOW_unaryExpression_in_unaryExpressionNotPlusMinus1293 = new BitSet(new ulong[] {2ul});
	private static readonly BitSet FOLLOW_EXCLAMATION_in_unaryExpressionNotPlusMinus1310 = new BitSet(new[] {288318337081933824ul, 140668769143868ul});
	private static readonly BitSet FOLLOW_unaryExpression_in_unaryExpressionNotPlusMinus1312 = new BitSet(new ulong[] {2ul});
	private static readonly BitSet FOLLOW_castExpression_in_unaryExpressionNotPlusMinus1330 = new BitSet(new ulong[] {2ul});
	/// <summary>
	/// After a primary, word 0 13835058055282163714 is 2^62 + 2^63 + 2, meaning PLUS2, MINUS2 or
	/// end. Word 1 2097216 is '[' (2^21) plus DOT (2^6). The selector set is identical, so
	/// selectors repeat, and the postOperation set holds only the end bit, so at most one ++ or --
	/// closes the chain.
	/// </summary>
	private static readonly BitSet FOLLOW_primary_in_unaryExpressionNotPlusMinus1340 = new BitSet(new[] {13835058055282163714ul, 2097216ul});
	private static readonly BitSet FOLLOW_selector_in_unaryExpressionNotPlusMinus1342 = new BitSet(new[] {13835058055282163714ul, 2097216ul});
	private static readonly BitSet FOLLOW_postOperation_in_unaryExpressionNotPlusMinus1345 = new BitSet(new ulong[] {2ul});
	private static readonly BitSet FOLLOW_PLUS2_in_postOperation1364 = new BitSet(new ulong[] {2ul});
	private static readonly BitSet FOLLOW_MINUS2_in_postOperation1377 = new BitSet(new ulong[] {2ul});
	/// <summary>
	/// A cast is '(' type ')' then a unary expression. A parenthesized primary also begins with '('
	/// (82). The synpred53 set holds castExpression alone with the end bit, where that choice is
	/// tried on its own.
	/// </summary>
	private static readonly BitSet FOLLOW_82_in_castExpression1400 = new BitSet(new[] {17592186044416ul, 17523466567680ul});
	private static readonly BitSet FOLLOW_type_in_castExpression1402 = new BitSet(new[] {0ul, 524288ul});
	private static readonly BitSet FOLLOW_83_in_castExpression1404 = new BitSet(new[] {288318337081933824ul, 140668769143868ul});
	private static readonly BitSet FOLLOW_unaryExpression_in_castExpression1406 = new BitSet(new ulong[] {2ul});
	private static readonly BitSet FOLLOW_parExpression_in_primary1437 = new BitSet(new ulong[] {2ul});
	private static readonly BitSet FOLLOW_literal_in_primary1455 = new BitSet(new ulong[] {2ul});
	/// <summary>
	/// After an Identifier or type in a primary, 2359360 is 2097152 + 262144 + 64: '[', '(' or DOT,
	/// or the end bit. A dotted chain goes through the DOT set back to Identifier.
	/// </summary>
	private static readonly BitSet FOLLOW_Identifier_in_primary1474 = new BitSet(new[] {2ul, 2359360ul});
	private static readonly BitSet FOLLOW_type_in_primary1476 = new BitSet(new[] {2ul, 2359360ul});
	private static readonly BitSet FOLLOW_DOT_in_primary1480 = new BitSet(new ulong[] {17592186044416ul});
	private static readonly BitSet FOLLOW_Identifier_in_primary1482 = new BitSet(new[] {2ul, 2359360ul});
	private static readonly BitSet FOLLOW_identifierSuffix_in_primary1487 = new BitSet(new ulong[] {2ul});
	/// <summary>
	/// The set after arrayCall keeps '[' (2097152), so index groups can follow one another. The
	/// arguments set has only the end bit, so a single argument list closes the suffix.
	/// </summary>
	private static readonly BitSet FOLLOW_arrayCall_in_identifierSuffix1519 = new BitSet(new[] {2ul, 2097152ul});
	private static readonly BitSet FOLLOW_arguments_in_identifierSuffix1532 = new BitSet(new ulong[] {2ul});
	private static readonly BitSet FOLLOW_85_in_arrayCall1544 = new BitSet(new[] {288318337081933824ul, 140668771241020ul});
	private static readonly BitSet FOLLOW_expression_in_arrayCall1546 = new BitSet(new[] {0ul, 4194304ul});
	private static readonly BitSet FOLLOW_86_in_arrayCall1548 = new BitSet(new ulong[] {2ul});
	private static readonly BitSet FOLLOW_DOT_in_selector1568 = new BitSet(new ulong[] {17592186044416ul});
	private static readonly BitSet FOLLOW_Identifier_in_selector1570 = new BitSet(new[] {2ul, 262144ul});
	private static readonly BitSet FOLLOW_arguments_in_selector1573 = new BitSet(new ulong[] {2ul});
	private static readonly BitSet FOLLOW_arrayCall_in_selector1593 = new BitSet(new ulong[] {2ul});
	/// <summary>
	/// 140668771765308 is the expression-start word plus 524288, which is ')'. A call may therefore
	/// have no arguments.
	/// </summary>
	private static readonly BitSet FOLLOW_82_in_arguments1605 = new BitSet(new[] {288318337081933824ul, 140668771765308ul});
	private static readonly BitSet FOLLOW_expressionList_in_arguments1607 = new BitSet(new[] {0ul, 524288ul});
	private static readonly BitSet FOLLOW_83_in_arguments1610 = new BitSet(new ulong[] {2ul});
	/// <summary>
	/// The block body set is the statement-start set with 33554432 ('}', bit 25) added. An empty
	/// block {} is accepted, and after each block statement the choice is again another statement
	/// or '}'.
	/// </summary>
	private static readonly BitSet FOLLOW_88_in_block1630 = new BitSet(new[] {288353521454022656ul, 140702778657852ul});
	private static readonly BitSet FOLLOW_blockStatement_in_block1633 = new BitSet(new[] {288353521454022656ul, 140702778657852ul});
	private static readonly BitSet FOLLOW_89_in_block1636 = new BitSet(new ulong[] {2ul});
	private static readonly BitSet FOLLOW_localVariableDeclaration_in_blockStatement1649 = new BitSet(new ulong[] {2ul});
	private static readonly BitSet FOLLOW_statement_in_blockStatement1659 = new BitSet(new ulong[] {2ul});
	private static readonly BitSet FOLLOW_type_in_localVariableDeclaration1679 = new BitSet(new ulong[] {17592186044416ul});
	/// <summary>
	/// SEMI or '=' may follow the name. The declaration either ends at ';' or takes '=' and an
	/// initializer. The second declaration group below has only ';' after the name.
	/// </summary>
	private static readonly BitSet FOLLOW_Identifier_in_localVariableDeclaration1681 = new BitSet(new[] {35184372088832ul, 131072ul});
	private static readonly BitSet FOLLOW_81_in_localVariableDeclaration1684 = new BitSet(new[] {288318337081933824ul, 140668771241020ul});
	private static readonly BitSet FOLLOW_expression_in_localVariableDeclaration1686 = new BitSet(new ulong[] {35184372088832ul});
	private static readonly BitSet FOLLOW_SEMI_in_localVariableDeclaration1690 = new BitSet(new ulong[] {2ul});
	private static readonly BitSet FOLLOW_type_in_localVariableDeclaration1712 = new BitSet(new ulong[] {17592186044416ul});
	private static readonly BitSet FOLLOW_Identifier_in_localVariableDeclaration1714 = new BitSet(new ulong[] {35184372088832ul});
	private static readonly BitSet FOLLOW_SEMI_in_localVariableDeclaration1716 = new BitSet(new ulong[] {2ul});
	private static readonly BitSet FOLLOW_type_in_localVariableDeclarationNoSemiColon1738 = new BitSet(new ulong[] {17592186044416ul});
	/// <summary>
	/// The variant without a semicolon swaps SEMI for the end bit 2, so it can end where an
	/// enclosing rule continues, such as the for initializer.
	/// </summary>
	private static readonly BitSet FOLLOW_Identifier_in_localVariableDeclarationNoSemiColon1740 = new BitSet(new[] {2ul, 131072ul});
	private static readonly BitSet FOLLOW_81_in_localVariableDeclarationNoSemiColon1743 = new BitSet(new[] {288318337081933824ul, 140668771241020ul});
	private static readonly BitSet FOLLOW_expression_in_localVariableDeclarationNoSemiColon1745 = new BitSet(new ulong[] {2ul});
	private static readonly BitSet FOLLOW_type_in_localVariableDeclarationNoSemiColon1769 = new BitSet(new ulong[] {17592186044416ul});
	private static readonly BitSet FOLLOW_Identifier_in_localVariableDeclarationNoSemiColon1771 = new BitSet(new ulong[] {2ul});
	private static readonly BitSet FOLLOW_set_in_type0 = new BitSet(new ulong[] {2ul});
	private static readonly BitSet FOLLOW_IntegerLiteral_in_literal1866 = new BitSet(new ulong[] {2ul});
	private static readonly BitSet FOLLOW_HexLiteral_in_literal1879 = new BitSet(new ulong[] {2ul});
	private static readonly BitSet FOLLOW_FloatingPointLiteral_in_literal1892 = new BitSet(new ulong[] {2ul});
	private static readonly BitSet FOLLOW_StringLiteral_in_literal1905 = new BitSet(new ulong[] {2ul});
	private static readonly BitSet FOLLOW_booleanLiteral_in_literal1918 = new BitSet(new ulong[] {2ul});
	/// <summary>
	/// 108 is 'null', the last literal alternative after the four literal token kinds and
	/// booleanLiteral.
	/// </summary>
	private static readonly BitSet FOLLOW_108_in_literal1931 = new BitSet(new ulong[] {2ul});
	/// <summary>
	/// booleanLiteral is matched as a set of 'true' or 'false', types 109 and 110.
	/// </summary>
	private static readonly BitSet FOLLOW_set_in_booleanLiteral0 = new BitSet(new ulong[] {2ul});
	/// <summary>
	/// The synpred sets repeat earlier values exactly where the fragment continues past one
	/// element, as in the 'else', local declaration and no-semicolon groups. Where the fragment is
	/// a single rule, as here, they hold only the end bit 2. Compare
	/// FOLLOW_statement_in_program223, which lists the whole program follow.
	/// </summary>
	private static readonly BitSet FOLLOW_statement_in_synpred4223 = new BitSet(new ulong[] {2ul});
	private static readonly BitSet FOLLOW_functionDeclaration_in_synpred5227 = new BitSet(new ulong[] {2ul});
	private static readonly BitSet FOLLOW_92_in_synpred15548 = new BitSet(new[] {288353521454022656ul, 140702745103420ul});
	private static readonly BitSet FOLLOW_statement_in_synpred15550 = new BitSet(new ulong[] {2ul});
	private static readonly BitSet FOLLOW_castExpression_in_synpred531330 = new BitSet(new ulong[] {2ul});
	/// <summary>
	/// The synpred59 to synpred62 sets cover pieces of primary and identifierSuffix on their own: a
	/// bare Identifier, a '.' Identifier step, a suffix, and an index group. Each ends in the end
	/// bit.
	/// </summary>
	private static readonly BitSet FOLLOW_Identifier_in_synpred591474 = new BitSet(new ulong[] {2ul});
	private static readonly BitSet FOLLOW_DOT_in_synpred601480 = new BitSet(new ulong[] {17592186044416ul});
	private static readonly BitSet FOLLOW_Identifier_in_synpred601482 = new BitSet(new ulong[] {2ul});
	private static readonly BitSet FOLLOW_identifierSuffix_in_synpred611487 = new BitSet(new ulong[] {2ul});
	private static readonly BitSet FOLLOW_arrayCall_in_synpred621519 = new BitSet(new ulong[] {2ul});
	/// <summary>
	/// The synpred70 sets match, value for value, the local declaration with '=' and ';'. The
	/// synpred72 sets below match the form without a semicolon whose name may take '='.
	/// </summary>
	private static readonly BitSet FOLLOW_type_in_synpred701679 = new BitSet(new ulong[] {17592186044416ul});
	private static readonly BitSet FOLLOW_Identifier_in_synpred701681 = new BitSet(new[] {35184372088832ul, 131072ul});
	private static readonly BitSet FOLLOW_81_in_synpred701684 = new BitSet(new[] {288318337081933824ul, 140668771241020ul});
	private static readonly BitSet FOLLOW_expression_in_synpred701686 = new BitSet(new ulong[] {35184372088832ul});
	private static readonly BitSet FOLLOW_SEMI_in_synpred701690 = new BitSet(new ulong[] {2ul});
	private static readonly BitSet FOLLOW_type_in_synpred721738 = new BitSet(new ulong[] {17592186044416ul});
	private static readonly BitSet FOLLOW_Identifier_in_synpred721740 = new BitSet(new[] {2ul, 131072ul});
	private static readonly BitSet FOLLOW_81_in_synpred721743 = new BitSet(new[] {288318337081933824ul, 140668771241020ul});
	private static readonly BitSet FOLLOW_expression_in_synpred721745 = new BitSet(new ulong[] {2ul});
	#endregion
}
