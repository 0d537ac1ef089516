using System.Collections.Generic;

namespace ScriptEngine.LanguageUnits
{
    /// <summary>
    /// A constant declared at file level; Data holds the literal value.
    /// </summary>
    public class ConstantDeclaration
    {
        public string Type;
        public string Name;
        public object Data;
    }

    /// <summary>
    /// A local variable; Expression is the initial value, or null when none is given.
    /// </summary>
    public class VariableDeclaration : Statement
    {
        public string Type;
        public string Name;
        public Expression Expression;
    }

    public class Block : Statement
    {
        public List<Statement> Statements = new List<Statement>();
    }

    /// <summary>
    /// FalseStatement is null when there is no else branch.
    /// </summary>
    public class IfStatement : Statement
    {
        public Expression Condition;
        public Block TrueStatement;
        public Block FalseStatement;
    }

    public class WhileStatement : Statement
    {
        public Expression Condition;
        public Block Statement;
    }

    public class DoWhileStatement : Statement
    {
        public Expression Condition;
        public Block Statement;
    }

    public class ForStatement : Statement
    {
        public ForControl Control;
        public Block Statement;
    }

    public class ForControl
    {
    }

    /// <summary>
    /// The parts of for (init; condition; update).
    /// </summary>
    public class ForLoopControl : ForControl
    {
        public VariableDeclaration VariableInit;
        public List<Expression> Inits = new List<Expression>();
        public List<Expression> Conditions = new List<Expression>();
        public List<Expression> Updates = new List<Expression>();
    }

    public class ForInControl : ForControl
    {
    }

    public class ReturnStatement : Statement
    {
        public Expression Expression;
    }

    public class BreakStatement : Statement
    {
    }

    public class ContinueStatement : Statement
    {
    }
}
