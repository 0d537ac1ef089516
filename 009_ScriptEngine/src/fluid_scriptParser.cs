using System.Collections;
using System.Collections.Generic;

public partial class fluid_scriptParser : Antlr.Runtime.Parser {
    /// <summary>
    /// Token type numbers must agree with the lexer that feeds this parser and with the positions
    /// in tokenNames. A token arriving with a number that differs from the one here is not
    /// recognised by the rules that test for it.
    /// </summary>
    public const int FUNCTION = 14;
    public const int CAST = 30;
    public const int LT = 56;
    public const int STAR = 59;
    public const int MEMBER = 5;
    public const int WHILE = 19;
    public const int LOCALVAR = 35;
    public const int CALLEXPRESSION = 32;
    public const int LTEQ = 54;
    public const int AMPER2 = 48;
    public const int FOR = 18;
    public const int CAROT = 50;
    /// <summary>
    /// End of input uses -1, matching the token stream's end marker, so it never collides with a
    /// real token type.
    /// </summary>
    public const int EOF = -1;
    public const int ARRAYCALL = 34;
    public const int BREAK = 21;
    /// <summary>
    /// Identifier sits among the imaginary node types, so tree consumers must tell tree nodes from
    /// real tokens by the number alone, never by its range.
    /// </summary>
    public const int Identifier = 44;
    public const int STATEMENT = 36;
    public const int IF = 17;
    public const int ML_COMMENT = 77;
    public const int IMPORT = 6;
    public const int EXCLAMATION = 74;
    public const int CONTINUE = 22;
    public const int HEX = 71;
    public const int AMPER = 51;
    public const int PARAMETER = 15;
    public const int TILDE = 75;
    public const int RETURN = 23;
    public const int FORINCONTROL = 43;
    public const int PLUS = 58;
    public const int PIPE = 49;
    public const int DIGIT = 65;
    public const int MINUS2 = 63;
    public const int PIPE2 = 47;
    public const int FORLOOPCONDITION = 41;
    public const int DOT = 70;
    public const int MULTIPLEASSIGMENT = 26;
    public const int PLUS2 = 62;
    public const int EXPRESSION = 24;
    public const int DIVIDE = 60;
    public const int RETURNVALUE = 16;
    public const int INTEGER = 8;
    public const int SOURCE_CHAR = 79;
    public const int HexLiteral = 67;
    public const int FORLOOPUPDATE = 42;
    public const int RECORD = 4;
    public const int PERCENT = 61;
    public const int ARGUMENTS = 33;
    public const int NULL = 13;
    public const int BITINVERSE = 28;
    public const int BOOL = 12;
    public const int NEGATE = 27;
    public const int LITERAL = 37;
    public const int HEXINTEGER = 9;
    public const int FORLOOPINIT = 40;
    public const int GTEQ = 55;
    public const int MINUS = 46;
    public const int SEMI = 45;
    public const int LOGICALINVERSE = 29;
    public const int EQ2 = 52;
    public const int StringLiteral = 69;
    public const int NOTEQ = 53;
    public const int WS = 76;
    public const int DECIMAL = 10;
    public const int FORLOOPCONTROL = 39;
    public const int UnicodeEscape = 73;
    public const int FloatingPointLiteral = 68;
    public const int BLOCK = 38;
    public const int SL_COMMENT = 78;
    public const int CONSTANT = 7;
    public const int GT = 57;
    public const int ALPHA_CHARACTER = 64;
    public const int ASSIGMENT = 25;
    public const int CALL = 31;
    public const int IntegerLiteral = 66;
    public const int EscapeSequence = 72;
    public const int STRING = 11;
    public const int DOWHILE = 20;

    /// <summary>
    /// Indexed by token type, so the entry order must line up with the constants above. Error
    /// messages and TokenNames read names from this array by number.
    /// </summary>
    public static readonly string[] tokenNames;

    /// <summary>
    /// Each FOLLOW set lists the token types that may come after one particular rule or token
    /// reference. The runtime uses them to resynchronise after a syntax error, so a set that no
    /// longer matches the grammar makes recovery skip the wrong tokens.
    /// </summary>
    public static readonly Antlr.Runtime.BitSet FOLLOW_importDeclaration_in_program208;
    public static readonly Antlr.Runtime.BitSet FOLLOW_recordDeclaration_in_program213;
    public static readonly Antlr.Runtime.BitSet FOLLOW_constantDeclaration_in_program217;
    public static readonly Antlr.Runtime.BitSet FOLLOW_statement_in_program223;
    public static readonly Antlr.Runtime.BitSet FOLLOW_functionDeclaration_in_program227;
    public static readonly Antlr.Runtime.BitSet FOLLOW_EOF_in_program232;
    /// <summary>
    /// Token types with numbers but no named constant, such as 80 here, are literal keywords and
    /// punctuation in the grammar. They are matched only by number inside the rules.
    /// </summary>
    public static readonly Antlr.Runtime.BitSet FOLLOW_80_in_importDeclaration245;
    public static readonly Antlr.Runtime.BitSet FOLLOW_Identifier_in_importDeclaration247;
    public static readonly Antlr.Runtime.BitSet FOLLOW_DOT_in_importDeclaration250;
    public static readonly Antlr.Runtime.BitSet FOLLOW_Identifier_in_importDeclaration252;
    public static readonly Antlr.Runtime.BitSet FOLLOW_SEMI_in_importDeclaration256;
    public static readonly Antlr.Runtime.BitSet FOLLOW_functionReturn_in_functionDeclaration277;
    public static readonly Antlr.Runtime.BitSet FOLLOW_81_in_functionDeclaration279;
    public static readonly Antlr.Runtime.BitSet FOLLOW_Identifier_in_functionDeclaration281;
    public static readonly Antlr.Runtime.BitSet FOLLOW_82_in_functionDeclaration283;
    public static readonly Antlr.Runtime.BitSet FOLLOW_functionParameters_in_functionDeclaration285;
    public static readonly Antlr.Runtime.BitSet FOLLOW_83_in_functionDeclaration288;
    public static readonly Antlr.Runtime.BitSet FOLLOW_block_in_functionDeclaration290;
    public static readonly Antlr.Runtime.BitSet FOLLOW_functionParameter_in_functionParameters317;
    public static readonly Antlr.Runtime.BitSet FOLLOW_84_in_functionParameters320;
    public static readonly Antlr.Runtime.BitSet FOLLOW_functionParameter_in_functionParameters323;
    public static readonly Antlr.Runtime.BitSet FOLLOW_type_in_functionParameter337;
    public static readonly Antlr.Runtime.BitSet FOLLOW_Identifier_in_functionParameter339;
    public static readonly Antlr.Runtime.BitSet FOLLOW_type_in_functionReturn366;
    public static readonly Antlr.Runtime.BitSet FOLLOW_85_in_functionReturn379;
    public static readonly Antlr.Runtime.BitSet FOLLOW_functionReturnValue_in_functionReturn382;
    public static readonly Antlr.Runtime.BitSet FOLLOW_84_in_functionReturn385;
    public static readonly Antlr.Runtime.BitSet FOLLOW_functionReturnValue_in_functionReturn388;
    public static readonly Antlr.Runtime.BitSet FOLLOW_86_in_functionReturn392;
    public static readonly Antlr.Runtime.BitSet FOLLOW_type_in_functionReturnValue405;
    public static readonly Antlr.Runtime.BitSet FOLLOW_Identifier_in_functionReturnValue407;
    public static readonly Antlr.Runtime.BitSet FOLLOW_87_in_recordDeclaration429;
    public static readonly Antlr.Runtime.BitSet FOLLOW_Identifier_in_recordDeclaration431;
    public static readonly Antlr.Runtime.BitSet FOLLOW_88_in_recordDeclaration433;
    public static readonly Antlr.Runtime.BitSet FOLLOW_recordMember_in_recordDeclaration436;
    public static readonly Antlr.Runtime.BitSet FOLLOW_89_in_recordDeclaration440;
    public static readonly Antlr.Runtime.BitSet FOLLOW_type_in_recordMember463;
    public static readonly Antlr.Runtime.BitSet FOLLOW_Identifier_in_recordMember465;
    public static readonly Antlr.Runtime.BitSet FOLLOW_SEMI_in_recordMember467;
    public static readonly Antlr.Runtime.BitSet FOLLOW_90_in_constantDeclaration488;
    public static readonly Antlr.Runtime.BitSet FOLLOW_type_in_constantDeclaration490;
    public static readonly Antlr.Runtime.BitSet FOLLOW_Identifier_in_constantDeclaration492;
    public static readonly Antlr.Runtime.BitSet FOLLOW_81_in_constantDeclaration494;
    /// <summary>
    /// This follow set belongs to an optional leading minus before the literal, so a constant can
    /// be declared with a negative value.
    /// </summary>
    public static readonly Antlr.Runtime.BitSet FOLLOW_MINUS_in_constantDeclaration496;
    public static readonly Antlr.Runtime.BitSet FOLLOW_literal_in_constantDeclaration499;
    public static readonly Antlr.Runtime.BitSet FOLLOW_SEMI_in_constantDeclaration501;
    public static readonly Antlr.Runtime.BitSet FOLLOW_block_in_statement528;
    public static readonly Antlr.Runtime.BitSet FOLLOW_91_in_statement541;
    public static readonly Antlr.Runtime.BitSet FOLLOW_parExpression_in_statement543;
    public static readonly Antlr.Runtime.BitSet FOLLOW_statement_in_statement545;
    /// <summary>
    /// Dangling else: the synpred15 sets below let the parser decide by trial parse whether an else
    /// belongs to the nearest if.
    /// </summary>
    public static readonly Antlr.Runtime.BitSet FOLLOW_92_in_statement548;
    public static readonly Antlr.Runtime.BitSet FOLLOW_statement_in_statement550;
    public static readonly Antlr.Runtime.BitSet FOLLOW_93_in_statement570;
    public static readonly Antlr.Runtime.BitSet FOLLOW_82_in_statement572;
    public static readonly Antlr.Runtime.BitSet FOLLOW_forControl_in_statement574;
    public static readonly Antlr.Runtime.BitSet FOLLOW_83_in_statement576;
    public static readonly Antlr.Runtime.BitSet FOLLOW_statement_in_statement578;
    public static readonly Antlr.Runtime.BitSet FOLLOW_94_in_statement593;
    public static readonly Antlr.Runtime.BitSet FOLLOW_parExpression_in_statement595;
    public static readonly Antlr.Runtime.BitSet FOLLOW_statement_in_statement597;
    public static readonly Antlr.Runtime.BitSet FOLLOW_95_in_statement612;
    public static readonly Antlr.Runtime.BitSet FOLLOW_statement_in_statement614;
    public static readonly Antlr.Runtime.BitSet FOLLOW_94_in_statement616;
    public static readonly Antlr.Runtime.BitSet FOLLOW_parExpression_in_statement618;
    public static readonly Antlr.Runtime.BitSet FOLLOW_SEMI_in_statement620;
    public static readonly Antlr.Runtime.BitSet FOLLOW_96_in_statement635;
    public static readonly Antlr.Runtime.BitSet FOLLOW_expression_in_statement637;
    public static readonly Antlr.Runtime.BitSet FOLLOW_SEMI_in_statement640;
    public static readonly Antlr.Runtime.BitSet FOLLOW_97_in_statement654;
    public static readonly Antlr.Runtime.BitSet FOLLOW_SEMI_in_statement656;
    public static readonly Antlr.Runtime.BitSet FOLLOW_98_in_statement667;
    public static readonly Antlr.Runtime.BitSet FOLLOW_SEMI_in_statement669;
    public static readonly Antlr.Runtime.BitSet FOLLOW_SEMI_in_statement680;
    public static readonly Antlr.Runtime.BitSet FOLLOW_statementExpression_in_statement685;
    public static readonly Antlr.Runtime.BitSet FOLLOW_SEMI_in_statement687;
    public static readonly Antlr.Runtime.BitSet FOLLOW_forVarControl_in_forControl708;
    public static readonly Antlr.Runtime.BitSet FOLLOW_forInit_in_forControl713;
    public static readonly Antlr.Runtime.BitSet FOLLOW_SEMI_in_forControl716;
    public static readonly Antlr.Runtime.BitSet FOLLOW_expression_in_forControl718;
    public static readonly Antlr.Runtime.BitSet FOLLOW_SEMI_in_forControl721;
    public static readonly Antlr.Runtime.BitSet FOLLOW_forUpdate_in_forControl723;
    public static readonly Antlr.Runtime.BitSet FOLLOW_localVariableDeclarationNoSemiColon_in_forInit763;
    public static readonly Antlr.Runtime.BitSet FOLLOW_expressionList_in_forInit768;
    public static readonly Antlr.Runtime.BitSet FOLLOW_type_in_forVarControl780;
    public static readonly Antlr.Runtime.BitSet FOLLOW_Identifier_in_forVarControl782;
    public static readonly Antlr.Runtime.BitSet FOLLOW_99_in_forVarControl784;
    public static readonly Antlr.Runtime.BitSet FOLLOW_expression_in_forVarControl786;
    public static readonly Antlr.Runtime.BitSet FOLLOW_expressionList_in_forUpdate809;
    public static readonly Antlr.Runtime.BitSet FOLLOW_82_in_parExpression821;
    public static readonly Antlr.Runtime.BitSet FOLLOW_expression_in_parExpression824;
    public static readonly Antlr.Runtime.BitSet FOLLOW_83_in_parExpression826;
    public static readonly Antlr.Runtime.BitSet FOLLOW_expression_in_expressionList841;
    public static readonly Antlr.Runtime.BitSet FOLLOW_84_in_expressionList844;
    public static readonly Antlr.Runtime.BitSet FOLLOW_expression_in_expressionList847;
    public static readonly Antlr.Runtime.BitSet FOLLOW_expression_in_statementExpression860;
    public static readonly Antlr.Runtime.BitSet FOLLOW_conditionalOrExpression_in_expression872;
    public static readonly Antlr.Runtime.BitSet FOLLOW_assignmentOperator_in_expression875;
    public static readonly Antlr.Runtime.BitSet FOLLOW_expression_in_expression877;
    public static readonly Antlr.Runtime.BitSet FOLLOW_85_in_expression902;
    public static readonly Antlr.Runtime.BitSet FOLLOW_expressionList_in_expression904;
    public static readonly Antlr.Runtime.BitSet FOLLOW_86_in_expression906;
    public static readonly Antlr.Runtime.BitSet FOLLOW_assignmentOperator_in_expression908;
    public static readonly Antlr.Runtime.BitSet FOLLOW_expression_in_expression910;
    public static readonly Antlr.Runtime.BitSet FOLLOW_81_in_assignmentOperator940;
    public static readonly Antlr.Runtime.BitSet FOLLOW_conditionalAndExpression_in_conditionalOrExpression957;
    public static readonly Antlr.Runtime.BitSet FOLLOW_PIPE2_in_conditionalOrExpression961;
    public static readonly Antlr.Runtime.BitSet FOLLOW_conditionalAndExpression_in_conditionalOrExpression964;
    public static readonly Antlr.Runtime.BitSet FOLLOW_inclusiveOrExpression_in_conditionalAndExpression983;
    public static readonly Antlr.Runtime.BitSet FOLLOW_AMPER2_in_conditionalAndExpression987;
    public static readonly Antlr.Runtime.BitSet FOLLOW_inclusiveOrExpression_in_conditionalAndExpression990;
    public static readonly Antlr.Runtime.BitSet FOLLOW_exclusiveOrExpression_in_inclusiveOrExpression1009;
    public static readonly Antlr.Runtime.BitSet FOLLOW_PIPE_in_inclusiveOrExpression1013;
    public static readonly Antlr.Runtime.BitSet FOLLOW_exclusiveOrExpression_in_inclusiveOrExpression1016;
    public static readonly Antlr.Runtime.BitSet FOLLOW_andExpression_in_exclusiveOrExpression1035;
    public static readonly Antlr.Runtime.BitSet FOLLOW_CAROT_in_exclusiveOrExpression1039;
    public static readonly Antlr.Runtime.BitSet FOLLOW_andExpression_in_exclusiveOrExpression1042;
    public static readonly Antlr.Runtime.BitSet FOLLOW_equalityExpression_in_andExpression1061;
    public static readonly Antlr.Runtime.BitSet FOLLOW_AMPER_in_andExpression1065;
    public static readonly Antlr.Runtime.BitSet FOLLOW_equalityExpression_in_andExpression1068;
    public static readonly Antlr.Runtime.BitSet FOLLOW_relationalExpression_in_equalityExpression1087;
    public static readonly Antlr.Runtime.BitSet FOLLOW_set_in_equalityExpression1091;
    public static readonly Antlr.Runtime.BitSet FOLLOW_relationalExpression_in_equalityExpression1100;
    public static readonly Antlr.Runtime.BitSet FOLLOW_additiveExpression_in_relationalExpression1119;
    public static readonly Antlr.Runtime.BitSet FOLLOW_relationalOp_in_relationalExpression1123;
    public static readonly Antlr.Runtime.BitSet FOLLOW_additiveExpression_in_relationalExpression1126;
    public static readonly Antlr.Runtime.BitSet FOLLOW_set_in_relationalOp1141;
    public static readonly Antlr.Runtime.BitSet FOLLOW_multiplicativeExpression_in_additiveExpression1171;
    public static readonly Antlr.Runtime.BitSet FOLLOW_set_in_additiveExpression1175;
    public static readonly Antlr.Runtime.BitSet FOLLOW_multiplicativeExpression_in_additiveExpression1184;
    public static readonly Antlr.Runtime.BitSet FOLLOW_unaryExpression_in_multiplicativeExpression1203;
    public static readonly Antlr.Runtime.BitSet FOLLOW_set_in_multiplicativeExpression1207;
    public static readonly Antlr.Runtime.BitSet FOLLOW_unaryExpression_in_multiplicativeExpression1222;
    public static readonly Antlr.Runtime.BitSet FOLLOW_PLUS_in_unaryExpression1242;
    public static readonly Antlr.Runtime.BitSet FOLLOW_unaryExpression_in_unaryExpression1244;
    public static readonly Antlr.Runtime.BitSet FOLLOW_MINUS_in_unaryExpression1252;
    public static readonly Antlr.Runtime.BitSet FOLLOW_unaryExpression_in_unaryExpression1254;
    public static readonly Antlr.Runtime.BitSet FOLLOW_unaryExpressionNotPlusMinus_in_unaryExpression1272;
    public static readonly Antlr.Runtime.BitSet FOLLOW_TILDE_in_unaryExpressionNotPlusMinus1291;
    public static readonly Antlr.Runtime.BitSet FOLLOW_unaryExpression_in_unaryExpressionNotPlusMinus1293;
    public static readonly Antlr.Runtime.BitSet FOLLOW_EXCLAMATION_in_unaryExpressionNotPlusMinus1310;
    public static readonly Antlr.Runtime.BitSet FOLLOW_unaryExpression_in_unaryExpressionNotPlusMinus1312;
    public static readonly Antlr.Runtime.BitSet FOLLOW_castExpression_in_unaryExpressionNotPlusMinus1330;
    public static readonly Antlr.Runtime.BitSet FOLLOW_primary_in_unaryExpressionNotPlusMinus1340;
    public static readonly Antlr.Runtime.BitSet FOLLOW_selector_in_unaryExpressionNotPlusMinus1342;
    public static readonly Antlr.Runtime.BitSet FOLLOW_postOperation_in_unaryExpressionNotPlusMinus1345;
    public static readonly Antlr.Runtime.BitSet FOLLOW_PLUS2_in_postOperation1364;
    public static readonly Antlr.Runtime.BitSet FOLLOW_MINUS2_in_postOperation1377;
    public static readonly Antlr.Runtime.BitSet FOLLOW_82_in_castExpression1400;
    public static readonly Antlr.Runtime.BitSet FOLLOW_type_in_castExpression1402;
    public static readonly Antlr.Runtime.BitSet FOLLOW_83_in_castExpression1404;
    public static readonly Antlr.Runtime.BitSet FOLLOW_unaryExpression_in_castExpression1406;
    public static readonly Antlr.Runtime.BitSet FOLLOW_parExpression_in_primary1437;
    public static readonly Antlr.Runtime.BitSet FOLLOW_literal_in_primary1455;
    public static readonly Antlr.Runtime.BitSet FOLLOW_Identifier_in_primary1474;
    public static readonly Antlr.Runtime.BitSet FOLLOW_type_in_primary1476;
    public static readonly Antlr.Runtime.BitSet FOLLOW_DOT_in_primary1480;
    public static readonly Antlr.Runtime.BitSet FOLLOW_Identifier_in_primary1482;
    public static readonly Antlr.Runtime.BitSet FOLLOW_identifierSuffix_in_primary1487;
    public static readonly Antlr.Runtime.BitSet FOLLOW_arrayCall_in_identifierSuffix1519;
    public static readonly Antlr.Runtime.BitSet FOLLOW_arguments_in_identifierSuffix1532;
    public static readonly Antlr.Runtime.BitSet FOLLOW_85_in_arrayCall1544;
    public static readonly Antlr.Runtime.BitSet FOLLOW_expression_in_arrayCall1546;
    public static readonly Antlr.Runtime.BitSet FOLLOW_86_in_arrayCall1548;
    public static readonly Antlr.Runtime.BitSet FOLLOW_DOT_in_selector1568;
    public static readonly Antlr.Runtime.BitSet FOLLOW_Identifier_in_selector1570;
    public static readonly Antlr.Runtime.BitSet FOLLOW_arguments_in_selector1573;
    public static readonly Antlr.Runtime.BitSet FOLLOW_arrayCall_in_selector1593;
    public static readonly Antlr.Runtime.BitSet FOLLOW_82_in_arguments1605;
    public static readonly Antlr.Runtime.BitSet FOLLOW_expressionList_in_arguments1607;
    public static readonly Antlr.Runtime.BitSet FOLLOW_83_in_arguments1610;
    public static readonly Antlr.Runtime.BitSet FOLLOW_88_in_block1630;
    public static readonly Antlr.Runtime.BitSet FOLLOW_blockStatement_in_block1633;
    public static readonly Antlr.Runtime.BitSet FOLLOW_89_in_block1636;
    public static readonly Antlr.Runtime.BitSet FOLLOW_localVariableDeclaration_in_blockStatement1649;
    public static readonly Antlr.Runtime.BitSet FOLLOW_statement_in_blockStatement1659;
    public static readonly Antlr.Runtime.BitSet FOLLOW_type_in_localVariableDeclaration1679;
    public static readonly Antlr.Runtime.BitSet FOLLOW_Identifier_in_localVariableDeclaration1681;
    public static readonly Antlr.Runtime.BitSet FOLLOW_81_in_localVariableDeclaration1684;
    public static readonly Antlr.Runtime.BitSet FOLLOW_expression_in_localVariableDeclaration1686;
    public static readonly Antlr.Runtime.BitSet FOLLOW_SEMI_in_localVariableDeclaration1690;
    public static readonly Antlr.Runtime.BitSet FOLLOW_type_in_localVariableDeclaration1712;
    public static readonly Antlr.Runtime.BitSet FOLLOW_Identifier_in_localVariableDeclaration1714;
    public static readonly Antlr.Runtime.BitSet FOLLOW_SEMI_in_localVariableDeclaration1716;
    public static readonly Antlr.Runtime.BitSet FOLLOW_type_in_localVariableDeclarationNoSemiColon1738;
    public static readonly Antlr.Runtime.BitSet FOLLOW_Identifier_in_localVariableDeclarationNoSemiColon1740;
    public static readonly Antlr.Runtime.BitSet FOLLOW_81_in_localVariableDeclarationNoSemiColon1743;
    public static readonly Antlr.Runtime.BitSet FOLLOW_expression_in_localVariableDeclarationNoSemiColon1745;
    public static readonly Antlr.Runtime.BitSet FOLLOW_type_in_localVariableDeclarationNoSemiColon1769;
    public static readonly Antlr.Runtime.BitSet FOLLOW_Identifier_in_localVariableDeclarationNoSemiColon1771;
    public static readonly Antlr.Runtime.BitSet FOLLOW_set_in_type0;
    public static readonly Antlr.Runtime.BitSet FOLLOW_IntegerLiteral_in_literal1866;
    public static readonly Antlr.Runtime.BitSet FOLLOW_HexLiteral_in_literal1879;
    public static readonly Antlr.Runtime.BitSet FOLLOW_FloatingPointLiteral_in_literal1892;
    public static readonly Antlr.Runtime.BitSet FOLLOW_StringLiteral_in_literal1905;
    public static readonly Antlr.Runtime.BitSet FOLLOW_booleanLiteral_in_literal1918;
    public static readonly Antlr.Runtime.BitSet FOLLOW_108_in_literal1931;
    public static readonly Antlr.Runtime.BitSet FOLLOW_set_in_booleanLiteral0;
    /// <summary>
    /// Sets with synpred in their name serve syntactic predicates, which are trial parses made
    /// while backtracking. They must match the main-rule sets they mirror; otherwise a trial
    /// succeeds where the real parse fails, or the other way round.
    /// </summary>
    public static readonly Antlr.Runtime.BitSet FOLLOW_statement_in_synpred4223;
    public static readonly Antlr.Runtime.BitSet FOLLOW_functionDeclaration_in_synpred5227;
    public static readonly Antlr.Runtime.BitSet FOLLOW_92_in_synpred15548;
    public static readonly Antlr.Runtime.BitSet FOLLOW_statement_in_synpred15550;
    /// <summary>
    /// A cast and a parenthesised expression both start with an opening bracket, so a trial parse
    /// of castExpression decides between them before either is committed.
    /// </summary>
    public static readonly Antlr.Runtime.BitSet FOLLOW_castExpression_in_synpred531330;
    public static readonly Antlr.Runtime.BitSet FOLLOW_Identifier_in_synpred591474;
    public static readonly Antlr.Runtime.BitSet FOLLOW_DOT_in_synpred601480;
    public static readonly Antlr.Runtime.BitSet FOLLOW_Identifier_in_synpred601482;
    public static readonly Antlr.Runtime.BitSet FOLLOW_identifierSuffix_in_synpred611487;
    public static readonly Antlr.Runtime.BitSet FOLLOW_arrayCall_in_synpred621519;
    /// <summary>
    /// The variable declaration with an initialiser is tried first by predicate, because it shares
    /// its type and identifier prefix with the form that has no initialiser.
    /// </summary>
    public static readonly Antlr.Runtime.BitSet FOLLOW_type_in_synpred701679;
    public static readonly Antlr.Runtime.BitSet FOLLOW_Identifier_in_synpred701681;
    public static readonly Antlr.Runtime.BitSet FOLLOW_81_in_synpred701684;
    public static readonly Antlr.Runtime.BitSet FOLLOW_expression_in_synpred701686;
    public static readonly Antlr.Runtime.BitSet FOLLOW_SEMI_in_synpred701690;
    public static readonly Antlr.Runtime.BitSet FOLLOW_type_in_synpred721738;
    public static readonly Antlr.Runtime.BitSet FOLLOW_Identifier_in_synpred721740;
    public static readonly Antlr.Runtime.BitSet FOLLOW_81_in_synpred721743;
    public static readonly Antlr.Runtime.BitSet FOLLOW_expression_in_synpred721745;
    /// <summary>
    /// Every rule builds its tree nodes through this adaptor. CommonTreeAdaptor is the default, and
    /// replacing it changes the node type of every tree that is returned.
    /// </summary>
    protected Antlr.Runtime.Tree.ITreeAdaptor adaptor = new Antlr.Runtime.Tree.CommonTreeAdaptor();

    /// <summary>
    /// The constructor must build the cyclic DFAs before any rule runs, because the prediction code
    /// for rules with several alternatives looks ahead through them; parsing before this step has
    /// no decision tables to consult.
    /// </summary>
    public fluid_scriptParser(Antlr.Runtime.ITokenStream input) : base(input) {
        InitializeCyclicDFAs();
        // One memo slot per rule index is allocated for backtracking, so the size must stay at
        // least as large as the highest rule index the rules pass to the memoization calls. If
        // rules are added and this count is not raised, memoizing a rule with a higher index would
        // fall outside the array.
        ruleMemo = new System.Collections.IDictionary[133];
    }

    /// <summary>
    /// Set this before parsing starts. Trees built under one adaptor and then extended under
    /// another mix node types.
    /// </summary>
    public Antlr.Runtime.Tree.ITreeAdaptor TreeAdaptor {
        get {
            return adaptor;
        }
        set {
            adaptor = value;
        }
    }

    /// <summary>
    /// The base parser reads this when it formats error messages, so it returns the same array that
    /// the token constants index into.
    /// </summary>
    public override string[] TokenNames {
        get {
            return tokenNames;
        }
    }

    /// <summary>
    /// The runtime reports this path in diagnostics only. Parsing never opens it, so the path does
    /// not need to exist on the machine where the code runs.
    /// </summary>
    public override string GrammarFileName {
        get {
            return "C:\\Documents and Settings\\zenvator.telnezo\\My Documents\\Visual Studio 2005\\Projects\\ScriptEngine\\fluid_script.g";
        }
    }
}
