/*
 * Splits script source text into tokens for a parser, using the Antlr.Runtime lexer base class,
 * which calls mTokens once for each token. mTokens asks DFA13.Predict which of 62 rules starts at
 * the current position; Predict only peeks at characters, then the chosen m-method consumes the
 * text and sets this.type, and sets channel for whitespace and comments. Fragment methods such as
 * mDIGIT, mHEX, mALPHA_CHARACTER and mEscapeSequence are called from inside other rules and leave
 * the type alone. The order of fixedTexts, the Description string and the mTokens switch cases
 * must agree, and Predict's character sets must match what each rule accepts.
 */
using Antlr.Runtime;
using IList 		= System.Collections.IList;
using ArrayList 	= System.Collections.ArrayList;

using IDictionary	= System.Collections.IDictionary;
using Hashtable 	= System.Collections.Hashtable;


public partial class fluid_scriptLexer : Lexer {
    /// <summary>
    /// These are the token type numbers carried by every emitted token. Code that compares types
    /// against these constants relies on the values staying as they are. EOF = -1 is the runtime's
    /// end-of-input value.
    /// </summary>
    public const int CAST = 30;
    /// <summary>
    /// No method in this class sets this.type to any value from 4 to 43, nor to the fragment types
    /// ALPHA_CHARACTER, DIGIT, HEX, EscapeSequence or UnicodeEscape. Only the types of the rules
    /// mTokens dispatches to appear on emitted tokens.
    /// </summary>
    public const int FUNCTION = 14;
    public const int LT = 56;
    public const int STAR = 59;
    public const int WHILE = 19;
    public const int LOCALVAR = 35;
    public const int CALLEXPRESSION = 32;
    public const int CAROT = 50;
    public const int EOF = -1;
    public const int BREAK = 21;
    public const int Identifier = 44;
    public const int STATEMENT = 36;
    public const int IMPORT = 6;
    public const int EXCLAMATION = 74;
    public const int PARAMETER = 15;
    public const int RETURN = 23;
    public const int FORINCONTROL = 43;
    public const int MINUS2 = 63;
    public const int PIPE2 = 47;
    public const int DIVIDE = 60;
    public const int SOURCE_CHAR = 79;
    public const int RECORD = 4;
    public const int ARGUMENTS = 33;
    public const int NULL = 13;
    public const int BOOL = 12;
    /// <summary>
    /// T80 to T110 are the fixed-word and punctuation rules, reached through mTokens cases 1 to 31
    /// in numeric order, so T80 is case 1 and T110 is case 31.
    /// </summary>
    public const int T100 = 100;
    public const int T102 = 102;
    public const int T101 = 101;
    public const int LOGICALINVERSE = 29;
    public const int T109 = 109;
    public const int T107 = 107;
    public const int T108 = 108;
    public const int T105 = 105;
    public const int WS = 76;
    public const int T106 = 106;
    public const int T103 = 103;
    public const int T104 = 104;
    public const int FORLOOPCONTROL = 39;
    public const int FloatingPointLiteral = 68;
    public const int SL_COMMENT = 78;
    public const int CONSTANT = 7;
    public const int GT = 57;
    public const int CALL = 31;
    public const int T110 = 110;
    public const int EscapeSequence = 72;
    public const int MEMBER = 5;
    public const int LTEQ = 54;
    public const int AMPER2 = 48;
    public const int FOR = 18;
    public const int ARRAYCALL = 34;
    public const int IF = 17;
    public const int ML_COMMENT = 77;
    public const int CONTINUE = 22;
    public const int HEX = 71;
    public const int AMPER = 51;
    public const int TILDE = 75;
    public const int PIPE = 49;
    public const int PLUS = 58;
    public const int DIGIT = 65;
    public const int FORLOOPCONDITION = 41;
    public const int MULTIPLEASSIGMENT = 26;
    public const int DOT = 70;
    public const int PLUS2 = 62;
    public const int EXPRESSION = 24;
    public const int INTEGER = 8;
    public const int RETURNVALUE = 16;
    public const int HexLiteral = 67;
    public const int FORLOOPUPDATE = 42;
    public const int T99 = 99;
    public const int T97 = 97;
    public const int T98 = 98;
    public const int T95 = 95;
    public const int PERCENT = 61;
    public const int T96 = 96;
    public const int BITINVERSE = 28;
    public const int NEGATE = 27;
    public const int LITERAL = 37;
    public const int HEXINTEGER = 9;
    public const int FORLOOPINIT = 40;
    public const int GTEQ = 55;
    public const int MINUS = 46;
    public const int T94 = 94;
    /// <summary>
    /// This is one above the highest type number, T110, and no rule here sets it.
    /// </summary>
    public const int Tokens = 111;
    public const int T93 = 93;
    public const int T92 = 92;
    public const int SEMI = 45;
    public const int T91 = 91;
    public const int T90 = 90;
    public const int EQ2 = 52;
    public const int StringLiteral = 69;
    public const int T88 = 88;
    public const int T89 = 89;
    public const int NOTEQ = 53;
    public const int T84 = 84;
    public const int T85 = 85;
    public const int T86 = 86;
    public const int DECIMAL = 10;
    public const int T87 = 87;
    public const int UnicodeEscape = 73;
    public const int BLOCK = 38;
    public const int ALPHA_CHARACTER = 64;
    public const int ASSIGMENT = 25;
    public const int IntegerLiteral = 66;
    public const int T81 = 81;
    public const int T80 = 80;
    public const int T83 = 83;
    public const int T82 = 82;
    public const int STRING = 11;
    public const int DOWHILE = 20;

    /// <summary>
    /// Each lexer gets its own DFA13 instance from InitializeCyclicDFAs, and that instance holds
    /// this lexer as its recognizer.
    /// </summary>
    protected DFA13 dfa13;
    /// <summary>
    /// These tables are static and shared by every lexer instance. DFA13 keeps references to them
    /// rather than copies, so changing an element changes prediction for all instances.
    /// </summary>
    static readonly short[] DFA13_eot;
    static readonly short[] DFA13_eof;
    static readonly char[] DFA13_min;
    static readonly char[] DFA13_max;
    static readonly short[] DFA13_accept;
    static readonly short[] DFA13_special;

    static readonly short[] dfa13_transition_null;
    static readonly short[] dfa13_transition0;
    static readonly short[] dfa13_transition1;
    static readonly short[] dfa13_transition2;
    static readonly short[] dfa13_transition3;
    static readonly short[] dfa13_transition4;
    static readonly short[] dfa13_transition5;
    static readonly short[] dfa13_transition6;
    static readonly short[] dfa13_transition7;
    static readonly short[] dfa13_transition8;
    static readonly short[] dfa13_transition9;
    static readonly short[] dfa13_transition10;
    static readonly short[] dfa13_transition11;
    static readonly short[] dfa13_transition12;
    static readonly short[] dfa13_transition13;
    static readonly short[] dfa13_transition14;
    static readonly short[] dfa13_transition15;
    static readonly short[] dfa13_transition16;
    static readonly short[] dfa13_transition17;
    static readonly short[] dfa13_transition18;
    static readonly short[] dfa13_transition19;
    static readonly short[] dfa13_transition20;
    static readonly short[] dfa13_transition21;
    static readonly short[] dfa13_transition22;
    static readonly short[] dfa13_transition23;
    static readonly short[] dfa13_transition24;
    static readonly short[] dfa13_transition25;
    static readonly short[] dfa13_transition26;
    static readonly short[] dfa13_transition27;
    static readonly short[] dfa13_transition28;
    static readonly short[] dfa13_transition29;
    static readonly short[] dfa13_transition30;
    static readonly short[] dfa13_transition31;
    static readonly short[] dfa13_transition32;
    static readonly short[] dfa13_transition33;
    static readonly short[] dfa13_transition34;
    static readonly short[] dfa13_transition35;
    static readonly short[] dfa13_transition36;
    static readonly short[] dfa13_transition37;
    static readonly short[] dfa13_transition38;
    static readonly short[] dfa13_transition39;
    static readonly short[] dfa13_transition40;
    static readonly short[] dfa13_transition41;
    static readonly short[] dfa13_transition42;
    static readonly short[] dfa13_transition43;
    static readonly short[] dfa13_transition44;
    static readonly short[] dfa13_transition45;
    static readonly short[] dfa13_transition46;
    static readonly short[] dfa13_transition47;
    static readonly short[] dfa13_transition48;
    static readonly short[] dfa13_transition49;
    static readonly short[] dfa13_transition50;
    static readonly short[] dfa13_transition51;
    static readonly short[] dfa13_transition52;
    static readonly short[] dfa13_transition53;
    static readonly short[] dfa13_transition54;
    static readonly short[] dfa13_transition55;
    static readonly short[] dfa13_transition56;
    static readonly short[] dfa13_transition57;
    static readonly short[] dfa13_transition58;
    static readonly short[] dfa13_transition59;
    static readonly short[] dfa13_transition60;
    static readonly short[] dfa13_transition61;
    static readonly short[] dfa13_transition62;
    static readonly short[] dfa13_transition63;
    static readonly short[] dfa13_transition64;
    static readonly short[] dfa13_transition65;
    static readonly short[] dfa13_transition66;
    static readonly short[] dfa13_transition67;
    static readonly short[] dfa13_transition68;
    static readonly short[] dfa13_transition69;
    static readonly short[] dfa13_transition70;
    static readonly short[] dfa13_transition71;
    static readonly short[] dfa13_transition72;
    static readonly short[] dfa13_transition73;
    static readonly short[] dfa13_transition74;
    static readonly short[] dfa13_transition75;
    static readonly short[] dfa13_transition76;
    static readonly short[] dfa13_transition77;
    static readonly short[] dfa13_transition78;
    static readonly short[] dfa13_transition79;
    static readonly short[] dfa13_transition80;
    static readonly short[] dfa13_transition81;
    static readonly short[] dfa13_transition82;
    static readonly short[] dfa13_transition83;
    static readonly short[] dfa13_transition84;
    static readonly short[] dfa13_transition85;
    static readonly short[] dfa13_transition86;
    static readonly short[] dfa13_transition87;
    static readonly short[] dfa13_transition88;
    static readonly short[] dfa13_transition89;
    static readonly short[] dfa13_transition90;
    static readonly short[] dfa13_transition91;
    static readonly short[][] DFA13_transition;

    /// <summary>
    /// No character stream is passed to the base class here, and every rule reads input, so a
    /// stream must be in place before mTokens is called.
    /// </summary>
    public fluid_scriptLexer() {
        InitializeCyclicDFAs();
    }

    /// <summary>
    /// The base class keeps the stream that all LA, Consume and Match calls below read from.
    /// </summary>
    public fluid_scriptLexer(ICharStream input) : base(input) {
        InitializeCyclicDFAs();
    }

    public override string GrammarFileName {
        get {
            return "C:\\Documents and Settings\\developer\\My Documents\\Visual Studio 2005\\Projects\\ScriptEngine\\fluid_script.g";
        }
    }

    /// <summary>
    /// Pattern for all fixed-text rules: match the exact text, then set this.type. Matching is
    /// case-sensitive, so "Import" does not match here.
    /// </summary>
    public void mT80() {
        int _type = T80;
        // Predict sends only the whole word here, so "imports" becomes an Identifier and this rule
        // never sees it.
        Match("import");
        this.type = _type;
    }

    public void mT81() {
        int _type = T81;
        // Only a lone '=' gets here, because Predict checks "==" as a two-character text first and
        // picks EQ2 for it.
        Match('=');
        this.type = _type;
    }

    public void mT82() {
        int _type = T82;
        Match('(');
        this.type = _type;
    }

    public void mT83() {
        int _type = T83;
        Match(')');
        this.type = _type;
    }

    public void mT84() {
        int _type = T84;
        Match(',');
        this.type = _type;
    }

    public void mT85() {
        int _type = T85;
        Match('[');
        this.type = _type;
    }

    public void mT86() {
        int _type = T86;
        Match(']');
        this.type = _type;
    }

    public void mT87() {
        int _type = T87;
        Match("record");
        this.type = _type;
    }

    public void mT88() {
        int _type = T88;
        Match('{');
        this.type = _type;
    }

    public void mT89() {
        int _type = T89;
        Match('}');
        this.type = _type;
    }

    public void mT90() {
        int _type = T90;
        Match("constant");
        this.type = _type;
    }

    public void mT91() {
        int _type = T91;
        Match("if");
        this.type = _type;
    }

    public void mT92() {
        int _type = T92;
        Match("else");
        this.type = _type;
    }

    public void mT93() {
        int _type = T93;
        Match("for");
        this.type = _type;
    }

    public void mT94() {
        int _type = T94;
        Match("while");
        this.type = _type;
    }

    public void mT95() {
        int _type = T95;
        // "do" is chosen only when the whole word is "do", so "double" is lexed as one Identifier.
        Match("do");
        this.type = _type;
    }

    public void mT96() {
        int _type = T96;
        Match("return");
        this.type = _type;
    }

    public void mT97() {
        int _type = T97;
        Match("break");
        this.type = _type;
    }

    public void mT98() {
        int _type = T98;
        Match("continue");
        this.type = _type;
    }

    public void mT99() {
        int _type = T99;
        // Predict compares the whole word, so "integer" goes to T102 and "int" becomes an
        // Identifier, not "in" followed by "t".
        Match("in");
        this.type = _type;
    }

    public void mT100() {
        int _type = T100;
        Match("list");
        this.type = _type;
    }

    public void mT101() {
        int _type = T101;
        Match("hash");
        this.type = _type;
    }

    public void mT102() {
        int _type = T102;
        Match("integer");
        this.type = _type;
    }

    public void mT103() {
        int _type = T103;
        Match("decimal");
        this.type = _type;
    }

    public void mT104() {
        int _type = T104;
        Match("string");
        this.type = _type;
    }

    public void mT105() {
        int _type = T105;
        Match("bool");
        this.type = _type;
    }

    public void mT106() {
        int _type = T106;
        Match("datetime");
        this.type = _type;
    }

    public void mT107() {
        int _type = T107;
        Match("var");
        this.type = _type;
    }

    public void mT108() {
        int _type = T108;
        Match("null");
        this.type = _type;
    }

    public void mT109() {
        int _type = T109;
        Match("true");
        this.type = _type;
    }

    public void mT110() {
        int _type = T110;
        Match("false");
        this.type = _type;
    }

    /// <summary>
    /// A name starts with an ASCII letter or '_', followed by letters, '_' or digits. "_a1" and
    /// "x2y" qualify, but "2x" cannot start here.
    /// </summary>
    public void mIdentifier() {
        int _type = Identifier;
        // The first character must be a letter or '_'. Predict picks this rule only in that case,
        // so from mTokens this call does not throw.
        mALPHA_CHARACTER();
        while (true) {
            // alt 3 is the exit. Any character other than an ASCII letter, '_' or digit ends the
            // name, so "x2y.z" stops before the '.'. This set must match DFA13.IsWordChar, or
            // Predict would look up a different word from the one consumed here.
            int alt = 3;
            int la = input.LA(1);
            if ((la >= 'A' && la <= 'Z') || la == '_' || (la >= 'a' && la <= 'z')) {
                alt = 1;
            }
            else if (la >= '0' && la <= '9') {
                alt = 2;
            }

            if (alt == 1) {
                mALPHA_CHARACTER();
            }
            else if (alt == 2) {
                mDIGIT();
            }
            else {
                break;
            }
        }
        this.type = _type;
    }

    public void mIntegerLiteral() {
        int _type = IntegerLiteral;
        // One or more digits. Leading zeros stay in the token, so "007" is one token, and the
        // length is not limited. No sign is read here.
        int count = 0;
        while (true) {
            int alt = 2;
            int la = input.LA(1);
            if (la >= '0' && la <= '9') {
                alt = 1;
            }

            if (alt == 1) {
                mDIGIT();
            }
            else {
                // count is the number of digits already taken. With no digit at all the loop
                // cannot end normally, so a non-digit first character raises EarlyExitException.
                if (count >= 1) break;
                // The first argument is the decision number reported in the exception. The values
                // 3, 4 and 6 below serve the same purpose for the other loops.
                EarlyExitException eee = new EarlyExitException(2, input);
                throw eee;
            }
            count++;
        }
        this.type = _type;
    }

    public void mFloatingPointLiteral() {
        int _type = FloatingPointLiteral;
        // Digits are required on both sides of the dot. "3.25" matches, "3." throws
        // EarlyExitException after the dot, and ".5" throws before it. No exponent is read, so
        // "1.5e3" stops after "1.5".
        int intCount = 0;
        // The integer part is read exactly as in mIntegerLiteral, and intCount plays the role of
        // count there.
        while (true) {
            int alt = 2;
            int la = input.LA(1);
            if (la >= '0' && la <= '9') {
                alt = 1;
            }

            if (alt == 1) {
                mDIGIT();
            }
            else {
                if (intCount >= 1) break;
                EarlyExitException eee = new EarlyExitException(3, input);
                throw eee;
            }
            intCount++;
        }
        // mDOT consumes the single '.', so "1..2" fails in the fraction loop on the second '.'.
        // Predict sends such input to IntegerLiteral instead.
        mDOT();
        int fracCount = 0;
        // The fraction loop mirrors the integer loop. For "3.25x" it takes "25" and stops at 'x',
        // which then starts a new token.
        while (true) {
            int alt = 2;
            int la = input.LA(1);
            if (la >= '0' && la <= '9') {
                alt = 1;
            }

            if (alt == 1) {
                mDIGIT();
            }
            else {
                if (fracCount >= 1) break;
                EarlyExitException eee = new EarlyExitException(4, input);
                throw eee;
            }
            fracCount++;
        }
        // This must stay after mDOT, which sets this.type to DOT itself. Without this line "1.5"
        // would be emitted as a DOT token.
        this.type = _type;
    }

    public void mHexLiteral() {
        int _type = HexLiteral;
        int alt = 2;
        int la1 = input.LA(1);
        // Both characters are checked before anything is consumed. The two branches differ only in
        // the case of the literal matched.
        if (la1 == '0') {
            int la2 = input.LA(2);
            if (la2 == 'X') {
                alt = 2;
            }
            else if (la2 == 'x') {
                alt = 1;
            }
            else {
                // Reached when '0' is followed by something other than x or X. Predict returns
                // this rule only after checking for "0x" plus a hex digit, so this throw and the
                // EarlyExitException below are not hit through mTokens.
                NoViableAltException nvae = new NoViableAltException("296:2: ( '0x' | '0X' )", 5, 1, input);
                throw nvae;
            }
        }
        else {
            NoViableAltException nvae = new NoViableAltException("296:2: ( '0x' | '0X' )", 5, 0, input);
            throw nvae;
        }

        // alt 1 matches the lowercase prefix and alt 2 the uppercase one. Both keep the prefix in
        // the token text, so "0x1F" gives the four-character text "0x1F", not "1F".
        switch (alt) {
            case 1:
                Match("0x");
                break;
            case 2:
                Match("0X");
                break;
        }

        // At least one hex digit is required, so "0x" alone throws EarlyExitException. The digit
        // count has no upper bound, so the token may hold more digits than any integer type fits,
        // e.g. "0x1FFFFFFFFFFFFFFFF".
        int count = 0;
        while (true) {
            int altHex = 2;
            int la = input.LA(1);
            // Hex digits are accepted in either case, so "0xaB" reads as one token.
            if ((la >= '0' && la <= '9') || (la >= 'A' && la <= 'F') || (la >= 'a' && la <= 'f')) {
                altHex = 1;
            }

            if (altHex == 1) {
                mHEX();
            }
            else {
                if (count >= 1) break;
                EarlyExitException eee = new EarlyExitException(6, input);
                throw eee;
            }
            count++;
        }
        this.type = _type;
    }

    public void mStringLiteral() {
        int _type = StringLiteral;
        // The opening quote is part of the token text, and so is the closing one matched at the
        // end.
        Match('"');
        while (true) {
            int alt = 3;
            int la = input.LA(1);
            if (la == '\\') {
                alt = 1;
            }
            else if ((la >= '\u0000' && la <= '!') || (la >= '#' && la <= '[') || (la >= ']' && la <= '\uFFFE')) {
                alt = 2;
            }

            if (alt == 1) {
                // Escapes are only checked, not converted. The token text keeps a backslash
                // sequence exactly as written.
                mEscapeSequence();
            }
            else if (alt == 2) {
                // The same set is checked again before consuming. This cannot fail after the test
                // above, but it is how a single character is taken from a set.
                int c = input.LA(1);
                if ((c >= '\u0000' && c <= '!') || (c >= '#' && c <= '[') || (c >= ']' && c <= '\uFFFE')) {
                    input.Consume();
                }
                else {
                    MismatchedSetException mse = new MismatchedSetException(null, input);
                    Recover(mse);
                    throw mse;
                }
            }
            else {
                // The loop ends at '"' and also at end of input, whose LA value of -1 lies outside
                // every range above. In the second case the Match('"') that follows throws, so an
                // unclosed string such as "abc at end of input is an error.
                break;
            }
        }
        Match('"');
        this.type = _type;
    }

    /// <summary>
    /// This is a fragment: it leaves this.type alone, as do mUnicodeEscape, mDIGIT, mHEX and
    /// mALPHA_CHARACTER. Calling them inside another rule therefore never changes that rule's token
    /// type.
    /// </summary>
    public void mEscapeSequence() {
        int alt = 2;
        int la1 = input.LA(1);
        // Two characters of look-ahead choose the form before anything is consumed. A backslash
        // followed by any other character, such as "\x", throws NoViableAltException with the
        // backslash still unread.
        if (la1 == '\\') {
            int la2 = input.LA(2);
            if (la2 == 'u') {
                alt = 2;
            }
            else if (la2 == '"' || la2 == '\'' || la2 == '\\' || la2 == 'b' || la2 == 'f' || la2 == 'n' || la2 == 'r' || la2 == 't') {
                alt = 1;
            }
            else {
                NoViableAltException nvae = new NoViableAltException("303:1: fragment EscapeSequence : ( '\\\\' ( 'b' | 't' | 'n' | 'f' | 'r' | '\\\"' | '\\'' | '\\\\' ) | UnicodeEscape );", 8, 1, input);
                throw nvae;
            }
        }
        else {
            NoViableAltException nvae = new NoViableAltException("303:1: fragment EscapeSequence : ( '\\\\' ( 'b' | 't' | 'n' | 'f' | 'r' | '\\\"' | '\\'' | '\\\\' ) | UnicodeEscape );", 8, 0, input);
            throw nvae;
        }

        switch (alt) {
            case 1:
                // For "\t" this consumes the backslash and then the 't', which is two characters
                // of token text.
                Match('\\');
                int c = input.LA(1);
                if (c == '"' || c == '\'' || c == '\\' || c == 'b' || c == 'f' || c == 'n' || c == 'r' || c == 't') {
                    input.Consume();
                }
                else {
                    MismatchedSetException mse = new MismatchedSetException(null, input);
                    Recover(mse);
                    throw mse;
                }
                break;
            case 2:
                mUnicodeEscape();
                break;
        }
    }

    public void mUnicodeEscape() {
        Match('\\');
        Match('u');
        mHEX();
        mHEX();
        mHEX();
        mHEX();
    }

    public void mSEMI() {
        int _type = SEMI;
        Match(';');
        this.type = _type;
    }

    public void mPLUS() {
        int _type = PLUS;
        Match('+');
        this.type = _type;
    }

    public void mMINUS() {
        int _type = MINUS;
        Match('-');
        this.type = _type;
    }

    public void mDOT() {
        int _type = DOT;
        Match('.');
        this.type = _type;
    }

    public void mLT() {
        int _type = LT;
        // Only '<' followed by something other than '=' reaches here, e.g. "<5". Predict tries
        // "<=" before "<".
        Match('<');
        this.type = _type;
    }

    public void mGT() {
        int _type = GT;
        Match('>');
        this.type = _type;
    }

    public void mLTEQ() {
        int _type = LTEQ;
        // Both characters are taken as one token, so "a<=b" gives three tokens, not four.
        Match("<=");
        this.type = _type;
    }

    public void mGTEQ() {
        int _type = GTEQ;
        Match(">=");
        this.type = _type;
    }

    public void mEQ2() {
        int _type = EQ2;
        // "===" lexes as "==" followed by a lone '=' (T81), because Predict looks at no more than
        // two characters.
        Match("==");
        this.type = _type;
    }

    public void mNOTEQ() {
        int _type = NOTEQ;
        // "!=" is found as a two-character text first. A '!' followed by anything else becomes
        // EXCLAMATION.
        Match("!=");
        this.type = _type;
    }

    public void mSTAR() {
        int _type = STAR;
        Match('*');
        this.type = _type;
    }

    public void mPERCENT() {
        int _type = PERCENT;
        Match('%');
        this.type = _type;
    }

    public void mPLUS2() {
        int _type = PLUS2;
        // "+++" lexes as PLUS2 then PLUS, since each call to Predict starts at the next unread
        // character.
        Match("++");
        this.type = _type;
    }

    public void mMINUS2() {
        int _type = MINUS2;
        Match("--");
        this.type = _type;
    }

    public void mPIPE() {
        int _type = PIPE;
        Match('|');
        this.type = _type;
    }

    public void mCAROT() {
        int _type = CAROT;
        Match('^');
        this.type = _type;
    }

    public void mEXCLAMATION() {
        int _type = EXCLAMATION;
        Match('!');
        this.type = _type;
    }

    public void mTILDE() {
        int _type = TILDE;
        Match('~');
        this.type = _type;
    }

    public void mAMPER() {
        int _type = AMPER;
        Match('&');
        this.type = _type;
    }

    public void mAMPER2() {
        int _type = AMPER2;
        // As with "++", "&&&" gives AMPER2 and then AMPER.
        Match("&&");
        this.type = _type;
    }

    public void mPIPE2() {
        int _type = PIPE2;
        Match("||");
        this.type = _type;
    }

    public void mDIVIDE() {
        int _type = DIVIDE;
        Match('/');
        this.type = _type;
    }

    public void mDIGIT() {
        // MatchRange throws if LA(1) is not a digit. Every caller here checks for a digit first.
        MatchRange('0', '9');
    }

    public void mHEX() {
        // Both letter cases are accepted here, and nothing is consumed unless the character is a
        // hex digit.
        int c = input.LA(1);
        if ((c >= '0' && c <= '9') || (c >= 'A' && c <= 'F') || (c >= 'a' && c <= 'f')) {
            input.Consume();
        }
        else {
            MismatchedSetException mse = new MismatchedSetException(null, input);
            Recover(mse);
            throw mse;
        }
    }

    /// <summary>
    /// Only ASCII letters and '_' are accepted. Any other character, including non-ASCII letters,
    /// throws NoViableAltException before being consumed.
    /// </summary>
    public void mALPHA_CHARACTER() {
        int alt = 3;
        int la = input.LA(1);
        if (la >= 'a' && la <= 'z') {
            alt = 1;
        }
        else if (la >= 'A' && la <= 'Z') {
            alt = 2;
        }
        else if (la == '_') {
            alt = 3;
        }
        else {
            NoViableAltException nvae = new NoViableAltException("344:1: fragment ALPHA_CHARACTER : ( ( 'a' .. 'z' ) | ( 'A' .. 'Z' ) | '_' );", 9, 0, input);
            throw nvae;
        }

        switch (alt) {
            case 1:
                MatchRange('a', 'z');
                break;
            case 2:
                MatchRange('A', 'Z');
                break;
            case 3:
                Match('_');
                break;
        }
    }

    public void mWS() {
        int _type = WS;
        int c = input.LA(1);
        // The accepted characters are tab, LF, FF, CR and space. VT (U+000B) is left out, so
        // Predict sends it to SOURCE_CHAR. Each call takes one character, so three spaces make
        // three WS tokens.
        if ((c >= '\t' && c <= '\n') || (c >= '\f' && c <= '\r') || c == ' ') {
            input.Consume();
        }
        else {
            MismatchedSetException mse = new MismatchedSetException(null, input);
            Recover(mse);
            throw mse;
        }
        // The parser skips tokens on the hidden channel. The channel is read when the token is
        // emitted after this method returns, so it must be set before returning.
        channel = HIDDEN;
        this.type = _type;
    }

    public void mML_COMMENT() {
        int _type = ML_COMMENT;
        Match("/*");
        while (true) {
            int alt = 2;
            int la1 = input.LA(1);
            if (la1 == '*') {
                int la2 = input.LA(2);
                if (la2 == '/') {
                    alt = 2;
                }
                else if ((la2 >= '\u0000' && la2 <= '.') || (la2 >= '0' && la2 <= '\uFFFE')) {
                    alt = 1;
                }
            }
            else if ((la1 >= '\u0000' && la1 <= ')') || (la1 >= '+' && la1 <= '\uFFFE')) {
                alt = 1;
            }

            if (alt != 1) break;
            MatchAny();
        }
        // An unclosed comment reaches end of input, where LA(1) is -1 and fits neither branch. It
        // then fails here.
        Match("*/");
        // As with WS, comments are emitted but the parser does not see them.
        channel = HIDDEN;
        this.type = _type;
    }

    public void mSL_COMMENT() {
        int _type = SL_COMMENT;
        Match("//");
        while (true) {
            int alt = 2;
            int la = input.LA(1);
            // Any character except LF and CR continues the comment, so VT and FF do not end it.
            if ((la >= '\u0000' && la <= '\t') || (la >= '\u000B' && la <= '\f') || (la >= '\u000E' && la <= '\uFFFE')) {
                alt = 1;
            }

            if (alt != 1) break;

            // This repeats the test above before consuming, as in mStringLiteral.
            int c = input.LA(1);
            if ((c >= '\u0000' && c <= '\t') || (c >= '\u000B' && c <= '\f') || (c >= '\u000E' && c <= '\uFFFE')) {
                input.Consume();
            }
            else {
                MismatchedSetException mse = new MismatchedSetException(null, input);
                Recover(mse);
                throw mse;
            }
        }

        // The line break belongs to the comment token, either "\r\n" or "\n". A lone "\r", or end
        // of input right after the text, makes Match('\n') throw, so a // comment on the last line
        // needs a trailing line break.
        int altCr = 2;
        if (input.LA(1) == '\r') {
            altCr = 1;
        }
        if (altCr == 1) {
            Match('\r');
        }
        Match('\n');
        channel = HIDDEN;
        this.type = _type;
    }

    public void mSOURCE_CHAR() {
        int _type = SOURCE_CHAR;
        // This catch-all takes one character and emits it on the default channel, so the parser
        // sees it. Examples are '@', '#', '?', ':' and VT.
        MatchRange('\u0000', '\uFFFE');
        this.type = _type;
    }

    public override void mTokens() {
        // The 62 is overwritten by Predict. It also matches the catch-all SOURCE_CHAR case.
        int alt13 = 62;
        // Only the prediction picks the rule. No rule method looks past its own text, so mT91 on
        // "iffy" would take "if" and mIntegerLiteral on "0x1F" would take "0". Whether a keyword
        // or Identifier wins, "<" or "<=", and integer, decimal or hex is settled by the DFA13
        // tables.
        alt13 = dfa13.Predict(input);
        // Case numbers follow the order of alternatives in DFA13.Description, from 1 for T80 to 62
        // for SOURCE_CHAR. Adding, removing or reordering a rule means changing both of them and
        // the tables together.
        switch (alt13) {
            case 1: mT80(); break;
            case 2: mT81(); break;
            case 3: mT82(); break;
            case 4: mT83(); break;
            case 5: mT84(); break;
            case 6: mT85(); break;
            case 7: mT86(); break;
            case 8: mT87(); break;
            case 9: mT88(); break;
            case 10: mT89(); break;
            case 11: mT90(); break;
            case 12: mT91(); break;
            case 13: mT92(); break;
            case 14: mT93(); break;
            case 15: mT94(); break;
            case 16: mT95(); break;
            case 17: mT96(); break;
            case 18: mT97(); break;
            case 19: mT98(); break;
            case 20: mT99(); break;
            case 21: mT100(); break;
            case 22: mT101(); break;
            case 23: mT102(); break;
            case 24: mT103(); break;
            case 25: mT104(); break;
            case 26: mT105(); break;
            case 27: mT106(); break;
            case 28: mT107(); break;
            case 29: mT108(); break;
            case 30: mT109(); break;
            case 31: mT110(); break;
            case 32: mIdentifier(); break;
            case 33: mIntegerLiteral(); break;
            case 34: mFloatingPointLiteral(); break;
            case 35: mHexLiteral(); break;
            case 36: mStringLiteral(); break;
            case 37: mSEMI(); break;
            case 38: mPLUS(); break;
            case 39: mMINUS(); break;
            case 40: mDOT(); break;
            case 41: mLT(); break;
            case 42: mGT(); break;
            case 43: mLTEQ(); break;
            case 44: mGTEQ(); break;
            case 45: mEQ2(); break;
            case 46: mNOTEQ(); break;
            case 47: mSTAR(); break;
            case 48: mPERCENT(); break;
            case 49: mPLUS2(); break;
            case 50: mMINUS2(); break;
            case 51: mPIPE(); break;
            case 52: mCAROT(); break;
            case 53: mEXCLAMATION(); break;
            case 54: mTILDE(); break;
            case 55: mAMPER(); break;
            case 56: mAMPER2(); break;
            case 57: mPIPE2(); break;
            case 58: mDIVIDE(); break;
            case 59: mWS(); break;
            case 60: mML_COMMENT(); break;
            case 61: mSL_COMMENT(); break;
            // Predict returns only values from 1 to 62, so one of these cases always runs.
            case 62: mSOURCE_CHAR(); break;
        }
    }

    /// <summary>
    /// Every constructor must call this. mTokens dereferences dfa13 and would throw
    /// NullReferenceException if it were left null.
    /// </summary>
    private void InitializeCyclicDFAs() {
        dfa13 = new DFA13(this);
    }

#region DFA
    /// <summary>
    /// Binds the static tables to one lexer. decisionNumber and Description identify this decision
    /// when prediction fails.
    /// </summary>
    protected class DFA13 : DFA {
        
        public DFA13(BaseRecognizer recognizer) {
            // recognizer is this lexer. decisionNumber 13 is the number in the class name.
            this.recognizer = recognizer;
            this.decisionNumber = 13;
            this.eot = fluid_scriptLexer.DFA13_eot;
            this.eof = fluid_scriptLexer.DFA13_eof;
            this.min = fluid_scriptLexer.DFA13_min;
            this.max = fluid_scriptLexer.DFA13_max;
            this.accept = fluid_scriptLexer.DFA13_accept;
            this.special = fluid_scriptLexer.DFA13_special;
            this.transition = fluid_scriptLexer.DFA13_transition;
        }
        public override string Description {
            get {
                // The alternatives appear in the same order as fixedTexts. Entry i of fixedTexts
                // belongs to alternative i + 1.
                return "1:1: Tokens : ( T80 | T81 | T82 | T83 | T84 | T85 | T86 | T87 | T88 | T89 | T90 | T91 | T92 | T93 | T94 | T95 | T96 | T97 | T98 | T99 | T100 | T101 | T102 | T103 | T104 | T105 | T106 | T107 | T108 | T109 | T110 | Identifier | IntegerLiteral | FloatingPointLiteral | HexLiteral | StringLiteral | SEMI | PLUS | MINUS | DOT | LT | GT | LTEQ | GTEQ | EQ2 | NOTEQ | STAR | PERCENT | PLUS2 | MINUS2 | PIPE | CAROT | EXCLAMATION | TILDE | AMPER | AMPER2 | PIPE2 | DIVIDE | WS | ML_COMMENT | SL_COMMENT | SOURCE_CHAR );";
            }
        }

        /// <summary>
        /// The fixed text of each alternative, at its alternative number minus one; null for the
        /// rules that match a pattern.
        /// </summary>
        static readonly string[] fixedTexts = {
            "import", "=", "(", ")", ",", "[", "]", "record", "{", "}", "constant", "if", "else", "for",
            "while", "do", "return", "break", "continue", "in", "list", "hash", "integer", "decimal",
            "string", "bool", "datetime", "var", "null", "true", "false",
            null, null, null, null, null,
            ";", "+", "-", ".", "<", ">", "<=", ">=", "==", "!=", "*", "%", "++", "--", "|", "^", "!",
            "~", "&", "&&", "||", "/", null, "/*", "//", null
        };

        /// <summary>
        /// The tables are not filled, so the alternative is read from the input itself: the longest
        /// token that starts here, and a keyword only when the whole word is the keyword.
        /// </summary>
        public override int Predict(IIntStream input) {
            // Predict only peeks with LA and consumes nothing, so the chosen rule starts reading
            // at the same character Predict started at.
            int c = input.LA(1);
            if ((c >= 'a' && c <= 'z') || (c >= 'A' && c <= 'Z') || c == '_') {
                System.Text.StringBuilder word = new System.Text.StringBuilder();
                // The scan uses the same character set as mIdentifier. For "while(" it builds
                // "while" and stops at '('.
                for (int i = 1; IsWordChar(input.LA(i)); i++)
                    word.Append((char)input.LA(i));
                int k = System.Array.IndexOf(fixedTexts, word.ToString());
                // "while" is at index 14, giving case 15, which is mT94. A word not in the list,
                // such as "whilex" or "iffy", gives 32, which is Identifier.
                return k >= 0 ? k + 1 : 32;
            }
            if (c >= '0' && c <= '9') {
                int x = input.LA(2);
                // "0x1F" gives 35, HexLiteral. For "0x;" the third character is not a hex digit,
                // so the decimal scan below runs: "0" becomes an IntegerLiteral and "x" then
                // starts an Identifier.
                if (c == '0' && (x == 'x' || x == 'X') && System.Uri.IsHexDigit((char)input.LA(3)))
                    return 35;
                int i = 1;
                while (input.LA(i) >= '0' && input.LA(i) <= '9') i++;
                // "12.5" has a digit after the dot, so it gives 34, FloatingPointLiteral. "12.x"
                // and "12;" give 33, IntegerLiteral, and the '.' then becomes DOT.
                return input.LA(i) == '.' && input.LA(i + 1) >= '0' && input.LA(i + 1) <= '9' ? 34 : 33;
            }
            // A double quote always starts a string, whose end is found by mStringLiteral itself.
            if (c == '"') return 36;
            // This is the same set that mWS accepts, so case 59 never sees a character it would
            // reject.
            if ((c >= '\t' && c <= '\n') || (c >= '\f' && c <= '\r') || c == ' ') return 59;
            // The two-character text is tried first so that the longer operator wins. "<=" is at
            // index 42, giving 43 (LTEQ). "<5" is not listed, so the single '<' at index 40 gives
            // 41 (LT).
            int t = System.Array.IndexOf(fixedTexts, "" + (char)c + (char)input.LA(2));
            // A single character that is not a word character and is in fixedTexts, such as '(' at
            // index 2, gives its alternative, which here is 3 (T82).
            if (t < 0) t = System.Array.IndexOf(fixedTexts, "" + (char)c);
            // 62 is SOURCE_CHAR. It covers any character listed nowhere above, such as a non-ASCII
            // letter, which then becomes a one-character token.
            return t >= 0 ? t + 1 : 62;
        }

        static bool IsWordChar(int c) {
            // This set must stay equal to the one tested in mIdentifier's loop. Otherwise the word
            // Predict looks up would differ from the text the rule consumes.
            return (c >= 'a' && c <= 'z') || (c >= 'A' && c <= 'Z') || c == '_' || (c >= '0' && c <= '9');
        }
        
    }
#endregion
}
