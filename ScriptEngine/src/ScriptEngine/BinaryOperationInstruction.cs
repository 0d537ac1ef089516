/*
 * Applies a binary operator to the two topmost stack values and pushes one result in their place.
 * Null data is handled first, and there only Equal and NotEqual are allowed. Otherwise the code
 * branches on the left operand's type: bool, integer, decimal or string, each with its own
 * accepted right types and operators. Integer mixed with decimal is promoted to decimal on either
 * side, and comparisons in every branch yield a bool. Any other pairing, or an operator its branch
 * lacks, throws ScriptRuntimeException.
 */
using System;
using ScriptEngine.LanguageUnits;

namespace ScriptEngine
{
    public class BinaryOperationInstruction : Instruction
    {
        /// <summary>
        /// The chosen operator; which operand types accept it depends on the branches below.
        /// </summary>
        public BinaryOperator Operation;

        public override void Execute(Domain domain)
        {
            // The right operand was pushed last, so it is popped first; for a - b the stack holds
            // a under b.
            RuntimeValue right = domain.PopValue();
            RuntimeValue left = domain.PopValue();
            // Each branch sets Type and Data on this fresh value; Type starts as the branch's
            // arithmetic type and comparisons switch it to bool.
            RuntimeValue result = new RuntimeValue();

            // The check is on RuntimeValue.Data itself, not on the payload inside it; a value from
            // LiteralInstruction always has Data set, even when its payload is null.
            if (right.Data == null || left.Data == null)
            {
                bool lNull = right.Data == null;
                bool rNull = left.Data == null;
                // Equality only asks whether both sides are null: null against null is true, null
                // against a non-null value is false, whatever the types.
                if (Operation == BinaryOperator.Equal)
                {
                    result.Type = "bool";
                    result.Data = new PrimitiveRuntimeData(lNull == rNull);
                }
                else if (Operation == BinaryOperator.NotEqual)
                {
                    result.Type = "bool";
                    result.Data = new PrimitiveRuntimeData(!(lNull == rNull));
                }
                else
                    throw new ScriptRuntimeException("Invalid operator in binary operation");
            }
            else if (left.Type == "bool")
            {
                // Bool combines only with bool; comparing a bool with an integer throws here
                // rather than converting.
                if (right.Type != "bool")
                    throw new ScriptRuntimeException("Type mismatch in binary operation");

                // These casts need the payload to hold exactly that .NET type; the same holds for
                // int, decimal and string in the branches below.
                bool left1 = (bool)(left.Data as PrimitiveRuntimeData).Data;
                bool right1 = (bool)(right.Data as PrimitiveRuntimeData).Data;
                result.Type = "bool";
                switch (Operation)
                {
                    // Both operands were evaluated before this instruction ran, so LogicalOr and
                    // LogicalAnd do not short-circuit here.
                    case BinaryOperator.LogicalOr:
                        result.Data = new PrimitiveRuntimeData(left1 || right1);
                        break;
                    case BinaryOperator.LogicalAnd:
                        result.Data = new PrimitiveRuntimeData(left1 && right1);
                        break;
                    case BinaryOperator.Equal:
                        result.Data = new PrimitiveRuntimeData(left1 == right1);
                        break;
                    case BinaryOperator.NotEqual:
                        result.Data = new PrimitiveRuntimeData(!(left1 == right1));
                        break;
                    default:
                        // Ordering operators such as Less are not defined for bool.
                        throw new ScriptRuntimeException("Invalid operator in binary operation");
                }
            }
            else if (left.Type == "integer")
            {
                // Integer with integer is the only pairing that supports the bitwise operators,
                // and its arithmetic result stays integer.
                if (right.Type == "integer")
                {
                    result.Type = "integer";
                    int left1 = (int)(left.Data as PrimitiveRuntimeData).Data;
                    int right1 = (int)(right.Data as PrimitiveRuntimeData).Data;

                    switch (Operation)
                    {
                        // Bitwise results with 6 and 3: And gives 2, Or gives 7, and Xor below
                        // gives 5.
                        case BinaryOperator.BinaryAnd:
                            result.Data = new PrimitiveRuntimeData(left1 & right1);
                            break;
                        case BinaryOperator.BinaryOr:
                            result.Data = new PrimitiveRuntimeData(left1 | right1);
                            break;
                        case BinaryOperator.Add:
                            result.Data = new PrimitiveRuntimeData(left1 + right1);
                            break;
                        case BinaryOperator.Substract:
                            result.Data = new PrimitiveRuntimeData(left1 - right1);
                            break;
                        case BinaryOperator.Multiply:
                            result.Data = new PrimitiveRuntimeData(left1 * right1);
                            break;
                        // Integer division truncates toward zero: 7 / 2 is 3 and -7 / 2 is -3. A
                        // zero divisor raises the .NET DivideByZeroException rather than a
                        // ScriptRuntimeException.
                        case BinaryOperator.Divide:
                            result.Data = new PrimitiveRuntimeData(left1 / right1);
                            break;
                        // The remainder takes the sign of the left operand: -7 % 2 is -1 and 7 %
                        // -2 is 1.
                        case BinaryOperator.Modulo:
                            result.Data = new PrimitiveRuntimeData(left1 % right1);
                            break;
                        case BinaryOperator.BinaryXor:
                            result.Data = new PrimitiveRuntimeData(left1 ^ right1);
                            break;
                        // Comparisons replace the integer result type with bool, e.g. 3 == 3 gives
                        // bool true.
                        case BinaryOperator.Equal:
                            result.Type = "bool";
                            result.Data = new PrimitiveRuntimeData(left1 == right1);
                            break;
                        case BinaryOperator.NotEqual:
                            result.Type = "bool";
                            result.Data = new PrimitiveRuntimeData(!(left1 == right1));
                            break;
                        case BinaryOperator.Less:
                            result.Type = "bool";
                            result.Data = new PrimitiveRuntimeData(left1 < right1);
                            break;
                        case BinaryOperator.LessOrEqual:
                            result.Type = "bool";
                            result.Data = new PrimitiveRuntimeData(left1 <= right1);
                            break;
                        case BinaryOperator.More:
                            result.Type = "bool";
                            result.Data = new PrimitiveRuntimeData(left1 > right1);
                            break;
                        case BinaryOperator.MoreOrEqual:
                            result.Type = "bool";
                            result.Data = new PrimitiveRuntimeData(left1 >= right1);
                            break;
                        default:
                            throw new ScriptRuntimeException("Invalid operator in binary operation");
                    }
                }
                else if (right.Type == "decimal")
                {
                    // Integer with decimal is promoted to decimal, e.g. 2 + 0.5 gives 2.5 and 7 /
                    // 2.0 gives 3.5, not the truncated 3.
                    result.Type = "decimal";
                    // The payload is unboxed as int first and then converted; unboxing a boxed int
                    // straight to decimal would throw InvalidCastException.
                    decimal left1 = (decimal)(int)(left.Data as PrimitiveRuntimeData).Data;
                    decimal right1 = (decimal)(right.Data as PrimitiveRuntimeData).Data;

                    // There are no bitwise operators here: BinaryAnd, BinaryOr and BinaryXor fall
                    // to the default and throw.
                    switch (Operation)
                    {
                        case BinaryOperator.Add:
                            result.Data = new PrimitiveRuntimeData(left1 + right1);
                            break;
                        case BinaryOperator.Substract:
                            result.Data = new PrimitiveRuntimeData(left1 - right1);
                            break;
                        case BinaryOperator.Multiply:
                            result.Data = new PrimitiveRuntimeData(left1 * right1);
                            break;
                        case BinaryOperator.Divide:
                            // Decimal division by zero also raises DivideByZeroException.
                            result.Data = new PrimitiveRuntimeData(left1 / right1);
                            break;
                        case BinaryOperator.Modulo:
                            // Decimal remainder keeps fractions, e.g. 7.5 % 2 is 1.5.
                            result.Data = new PrimitiveRuntimeData(left1 % right1);
                            break;
                        case BinaryOperator.Equal:
                            result.Type = "bool";
                            result.Data = new PrimitiveRuntimeData(left1 == right1);
                            break;
                        case BinaryOperator.NotEqual:
                            result.Type = "bool";
                            result.Data = new PrimitiveRuntimeData(left1 != right1);
                            break;
                        case BinaryOperator.Less:
                            result.Type = "bool";
                            result.Data = new PrimitiveRuntimeData(left1 < right1);
                            break;
                        case BinaryOperator.LessOrEqual:
                            result.Type = "bool";
                            result.Data = new PrimitiveRuntimeData(left1 <= right1);
                            break;
                        case BinaryOperator.More:
                            result.Type = "bool";
                            result.Data = new PrimitiveRuntimeData(left1 > right1);
                            break;
                        case BinaryOperator.MoreOrEqual:
                            result.Type = "bool";
                            result.Data = new PrimitiveRuntimeData(left1 >= right1);
                            break;
                        default:
                            throw new ScriptRuntimeException("Invalid operator in binary operation");
                    }
                }
                else
                    throw new ScriptRuntimeException("Type mismatch in binary operation");
            }
            else if (left.Type == "decimal")
            {
                // A decimal left accepts a decimal or integer right; either way the arithmetic and
                // the result are decimal.
                if (right.Type == "decimal" || right.Type == "integer")
                {
                    result.Type = "decimal";
                    decimal left1 = (decimal)(left.Data as PrimitiveRuntimeData).Data;
                    decimal right1;

                    // The right payload's boxed type follows its Type tag, so each tag needs its
                    // own unboxing path; integer 4 becomes 4m.
                    if (right.Type == "decimal")
                        right1 = (decimal)(right.Data as PrimitiveRuntimeData).Data;
                    else
                        right1 = (decimal)(int)(right.Data as PrimitiveRuntimeData).Data;


                    // The operator set matches the integer-with-decimal branch above, with the
                    // operands the other way round, e.g. 0.5 - 2 gives -1.5.
                    switch (Operation)
                    {
                        case BinaryOperator.Add:
                            result.Data = new PrimitiveRuntimeData(left1 + right1);
                            break;
                        case BinaryOperator.Substract:
                            result.Data = new PrimitiveRuntimeData(left1 - right1);
                            break;
                        case BinaryOperator.Multiply:
                            result.Data = new PrimitiveRuntimeData(left1 * right1);
                            break;
                        case BinaryOperator.Divide:
                            result.Data = new PrimitiveRuntimeData(left1 / right1);
                            break;
                        case BinaryOperator.Modulo:
                            result.Data = new PrimitiveRuntimeData(left1 % right1);
                            break;
                        case BinaryOperator.Equal:
                            result.Type = "bool";
                            result.Data = new PrimitiveRuntimeData(left1 == right1);
                            break;
                        case BinaryOperator.NotEqual:
                            result.Type = "bool";
                            result.Data = new PrimitiveRuntimeData(left1 != right1);
                            break;
                        case BinaryOperator.Less:
                            result.Type = "bool";
                            result.Data = new PrimitiveRuntimeData(left1 < right1);
                            break;
                        case BinaryOperator.LessOrEqual:
                            result.Type = "bool";
                            result.Data = new PrimitiveRuntimeData(left1 <= right1);
                            break;
                        case BinaryOperator.More:
                            result.Type = "bool";
                            result.Data = new PrimitiveRuntimeData(left1 > right1);
                            break;
                        case BinaryOperator.MoreOrEqual:
                            result.Type = "bool";
                            result.Data = new PrimitiveRuntimeData(left1 >= right1);
                            break;
                        default:
                            throw new ScriptRuntimeException("Invalid operator in binary operation");
                    }
                }
                else
                    throw new ScriptRuntimeException("Type mismatch in binary operation");
            }
            else if (left.Type == "string")
            {
                // Strings pair only with strings; a string plus an integer throws instead of
                // converting the number.
                if (right.Type != "string")
                    throw new ScriptRuntimeException("Type mismatch in binary operation");

                string left1 = (string)(left.Data as PrimitiveRuntimeData).Data;
                string right1 = (string)(right.Data as PrimitiveRuntimeData).Data;
                // String is the result type for Add; Equal and NotEqual override it with bool.
                result.Type = "string";
                switch (Operation)
                {
                    case BinaryOperator.Equal:
                        result.Type = "bool";
                        // C# string equality compares contents ordinally, so "a" and "A" are not
                        // equal.
                        result.Data = new PrimitiveRuntimeData(left1 == right1);
                        break;
                    case BinaryOperator.NotEqual:
                        result.Type = "bool";
                        result.Data = new PrimitiveRuntimeData(left1 != right1);
                        break;
                    case BinaryOperator.Add:
                        // Concatenation, e.g. "ab" + "cd" gives "abcd".
                        result.Data = new PrimitiveRuntimeData(left1 + right1);
                        break;
                    // Ordering operators such as Less are not defined for strings.
                    default:
                        throw new ScriptRuntimeException("Invalid operator in binary operation");
                }
            }
            else
                throw new ScriptRuntimeException("Invalid operator and type combination in binary operation");

            // Reached only after a branch has set both Type and Data; every failing path has
            // thrown before this point.
            domain.PushValue(result);
        }
    }
}
