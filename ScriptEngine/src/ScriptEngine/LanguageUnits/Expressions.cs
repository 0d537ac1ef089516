using System.Collections.Generic;

namespace ScriptEngine.LanguageUnits
{
    public enum BinaryOperator
    {
        None, Add, Substract, Multiply, Divide, Modulo,
        LogicalAnd, LogicalOr, BinaryAnd, BinaryOr, BinaryXor,
        Equal, NotEqual, More, Less, MoreOrEqual, LessOrEqual
    }

    public enum UnaryOperator
    {
        None, Plus, Minus, Increment, Decrement, BitInverse, LogicalInverse
    }

    /// <summary>
    /// An expression statement: the values of AssignedExpressions, with Assigment (when set) assigned
    /// to them.
    /// </summary>
    public class Expression : Statement
    {
        public List<BasicExpression> AssignedExpressions = new List<BasicExpression>();
        public Expression Assigment;
    }

    public class BasicExpression
    {
        public int Line;
        public int Column;
    }

    public class BinaryExpression : BasicExpression
    {
        public BinaryOperator Operation;
        public BasicExpression Left;
        public BasicExpression Right;
    }

    public class UnaryExpression : BasicExpression
    {
        public UnaryOperator Operation;
        public BasicExpression BasicExpression;
    }

    public class CastExpression : BasicExpression
    {
        public string Type;
        public Expression Expression;
    }

    /// <summary>
    /// A chain of calls, such as a.b(1)[2], one entry per link from left to right.
    /// </summary>
    public class CallExpression : BasicExpression
    {
        public List<AbstractCall> Calls = new List<AbstractCall>();
    }

    public class AbstractCall
    {
        public int Line;
        public int Column;
    }

    public class IdentifierCall : AbstractCall
    {
        public string Name;
        public List<Expression> Arguments = new List<Expression>();
    }

    public class ArrayCall : IdentifierCall
    {
        public Expression IndexExpression;
    }

    public class ExpressionCall : AbstractCall
    {
        public Expression Expression;
    }

    public class LiteralCall : AbstractCall
    {
        public object Data;
        public string Type;
    }
}
