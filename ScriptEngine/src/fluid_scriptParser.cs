/*
 * Declares the token type numbers of a script parser built on the ANTLR runtime, and sets up the
 * state its rules share. The constructor hands the token stream to the base parser and creates a
 * memo table. The adaptor decides what tree nodes the rules produce. Syntax error messages are
 * routed into LastErrors instead of the runtime's default output, so a caller can read them after
 * parsing.
 */
using System.Collections;
using System.Collections.Generic;

public partial class fluid_scriptParser : Antlr.Runtime.Parser {
    /// <summary>
    /// Each constant is a token or tree node type; EOF is -1, the type the runtime reports once the
    /// token stream is exhausted.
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
    public const int EOF = -1;
    public const int ARRAYCALL = 34;
    public const int BREAK = 21;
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
    /// Every rule builds its tree nodes through this adaptor, a CommonTreeAdaptor that keeps an empty
    /// rule result's nil root. Replacing it changes the node type of every tree that is returned.
    /// </summary>
    protected Antlr.Runtime.Tree.ITreeAdaptor adaptor = new OldTreeAdaptor();

    public fluid_scriptParser(Antlr.Runtime.ITokenStream input) : base(input) {
        InitializeCyclicDFAs();
        // One memo slot per rule index, 133 in all, lets the base recognizer cache rule results
        // while backtracking; a rule index of 133 or more would not fit in this array.
        ruleMemo = new System.Collections.IDictionary[133];
    }

    /// <summary>
    /// Every decision of this parser is predicted inline, so there are no cyclic DFAs to build.
    /// </summary>
    private void InitializeCyclicDFAs() {
    }

    /// <summary>
    /// The error messages of the current parse, one per reported syntax error.
    /// </summary>
    public List<string> LastErrors = new List<string>();

    /// <summary>
    /// Replaces the runtime's default reporting, which writes to the error stream, so each message
    /// is kept in the order it occurred.
    /// </summary>
    public override void EmitErrorMessage(string msg) {
        LastErrors.Add(msg);
    }

    /// <summary>
    /// Set this before invoking a rule; trees that were already built keep the nodes of the adaptor
    /// that made them.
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
    /// Lets the runtime turn a token type number into a readable name when it formats error
    /// messages.
    /// </summary>
    public override string[] TokenNames {
        get {
            return tokenNames;
        }
    }

    /// <summary>
    /// Returned verbatim as the grammar source name; the runtime can include it in diagnostics, and
    /// nothing in this class reads it.
    /// </summary>
    public override string GrammarFileName {
        get {
            return "C:\\Documents and Settings\\zenvator.telnezo\\My Documents\\Visual Studio 2005\\Projects\\ScriptEngine\\fluid_script.g";
        }
    }
}
