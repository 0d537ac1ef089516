/*
 * Applies a unary operator to the top stack value and pushes the result. Only integer, decimal and
 * bool primitives are accepted; null data, list, hash, other primitive types and non-primitive
 * data throw ScriptRuntimeException. Minus, BitInverse and LogicalInverse build a new value, and
 * None and Plus push the popped value itself. Increment and Decrement replace the popped value's
 * data before pushing it back.
 */
using System;
using ScriptEngine.LanguageUnits;

namespace ScriptEngine
{
    public class UnaryOperationInstruction : Instruction
    {
        public UnaryOperator Operation;

        public override void Execute(Domain domain)
        {
            RuntimeValue value = domain.PopValue();

            // Unlike BinaryOperationInstruction, null data is never accepted here, not even for
            // LogicalInverse.
            if (value.Data == null)
            {
                throw new ScriptRuntimeException("Invalid null value for unary operator");
            }

            // Result starts as a new value of the same type; branches that push the operand itself
            // replace it.
            RuntimeValue result = new RuntimeValue();
            result.Type = value.Type;
            // List and hash are excluded by name before the switch, so they reach the invalid-type
            // error even when their data is PrimitiveRuntimeData.
            if (value.Data is PrimitiveRuntimeData && value.Type != "list" && value.Type != "hash")
            {
                PrimitiveRuntimeData primitive = value.Data as PrimitiveRuntimeData;
                switch (value.Type)
                {
                    case "integer":
                        switch (Operation)
                        {
                            case UnaryOperator.None:
                                // None and Plus push the popped object itself, not a copy.
                                result = value;
                                break;
                            case UnaryOperator.Plus:
                                result = value;
                                break;
                            case UnaryOperator.Minus:
                                // Negation builds new data, so the operand keeps its own value; 5
                                // pushes -5 and the operand still holds 5.
                                result.Data = new PrimitiveRuntimeData(-(int)primitive.Data);
                                break;
                            case UnaryOperator.Increment:
                                // Increment and Decrement give the popped value new data, so the
                                // variable that owns this value sees the change, values assigned
                                // from it keep theirs, and the same object is pushed.
                                value.Data = new PrimitiveRuntimeData((int)primitive.Data + 1);
                                result = value;
                                break;
                            case UnaryOperator.Decrement:
                                value.Data = new PrimitiveRuntimeData((int)primitive.Data - 1);
                                result = value;
                                break;
                            case UnaryOperator.BitInverse:
                                // Bitwise complement equals -x - 1, e.g. 5 gives -6 and 0 gives
                                // -1.
                                result.Data = new PrimitiveRuntimeData(~(int)primitive.Data);
                                break;
                            case UnaryOperator.LogicalInverse:
                                // LogicalInverse on numbers yields a bool that is true only for
                                // zero, e.g. 5 gives false and 0 gives true.
                                result.Data = new PrimitiveRuntimeData((int)primitive.Data == 0);
                                result.Type = "bool";
                                break;
                            default:
                                throw new ScriptRuntimeException("Invalid unary operator for type");
                        }
                        break;
                    case "decimal":
                        // Decimal has no BitInverse, so that operator falls to the default and
                        // throws.
                        switch (Operation)
                        {
                            case UnaryOperator.None:
                                result = value;
                                break;
                            case UnaryOperator.Plus:
                                result = value;
                                break;
                            case UnaryOperator.Minus:
                                result.Data = new PrimitiveRuntimeData(-(decimal)primitive.Data);
                                break;
                            case UnaryOperator.Increment:
                                // Adds 1.0m, e.g. 2.5 becomes 3.5; as with integers, the popped
                                // value receives the new data.
                                value.Data = new PrimitiveRuntimeData((decimal)primitive.Data + 1.0m);
                                result = value;
                                break;
                            case UnaryOperator.Decrement:
                                value.Data = new PrimitiveRuntimeData((decimal)primitive.Data - 1.0m);
                                result = value;
                                break;
                            case UnaryOperator.LogicalInverse:
                                // Zero compares equal at any scale, so 0.00 also gives true.
                                result.Data = new PrimitiveRuntimeData((decimal)primitive.Data == (decimal)0);
                                result.Type = "bool";
                                break;
                            default:
                                throw new ScriptRuntimeException("Invalid unary operator for type");
                        }
                        break;
                    case "bool":
                        // Bool accepts only None and LogicalInverse; Minus, Plus or Increment on a
                        // bool throws.
                        switch (Operation)
                        {
                            case UnaryOperator.None:
                                result = value;
                                break;
                            case UnaryOperator.LogicalInverse:
                                // Result keeps type bool from the copy of value.Type above, e.g.
                                // true becomes false.
                                result.Data = new PrimitiveRuntimeData(!(bool)primitive.Data);
                                break;
                            default:
                                throw new ScriptRuntimeException("Invalid unary operator for type");
                        }
                        break;
                    default:
                        // Other primitive types, such as string, are rejected here.
                        throw new ScriptRuntimeException("Invalid type for unary operator");
                }
            }
            else
                throw new ScriptRuntimeException("Invalid type for unary operator");
            // Every path that reaches this line has set result, either to a new value or to the
            // popped one.
            domain.PushValue(result);
        }
    }
}
