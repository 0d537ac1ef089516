/*
 * Pops a condition and unwraps it if it is a property accessor by reading the native property. It
 * then reduces the value to a bool and moves the current call's instruction index to one of two
 * targets.
 */
using System;

namespace ScriptEngine
{
    public class ConditionalJumpInstruction : Instruction
    {
        public int TrueInstructionIndex;
        public int FalseInstructionIndex;

        public override void Execute(Domain domain)
        {
            RuntimeValue tempValue = domain.PopValue();
            RuntimeValue value = null;
            if (tempValue.Type == "property_accessor")
            {
                ClassRuntimeData class1 = tempValue.Data as ClassRuntimeData;
                object nativeValue = class1.PropertyAccessor.GetValue(class1.Data, class1.PropertyAccessorArguments);
                value = TypeImplementation.FromNativeObject(nativeValue);
            }
            else
                value = tempValue;
            bool condition = false;

            // Truth rules: null data is false and a bool is used as is. Integer and decimal are
            // true when non-zero, e.g. 0 is false and 0.5 is true. Other primitives are true when
            // their payload is non-null, a record is true when it has members, and any other data
            // stays false.
            if (value.Data == null)
                condition = false;
            else if (value.Data is PrimitiveRuntimeData) {
                switch (value.Type)
                {
                    case "bool":
                        condition = (bool)value.GetAsPrimitive();
                        break;
                    case "integer":
                        condition = (int)value.GetAsPrimitive() != 0;
                        break;
                    case "decimal":
                        condition = (decimal)value.GetAsPrimitive() != (decimal)0;
                        break;
                    default:
                        condition = (value.Data as PrimitiveRuntimeData).Data != null;
                        break;
                }
            }
            else if (value.Data is RecordRuntimeData)
                condition = (value.Data as RecordRuntimeData).Members.Count > 0;

            // Targets are stored minus one, e.g. index 12 stores 11, the same convention
            // JumpInstruction uses.
            FunctionStackCall current = domain.CurrentCall;
            if (condition)
                current.InstructionIndex = TrueInstructionIndex - 1;
            else
                current.InstructionIndex = FalseInstructionIndex - 1;
            
        }
    }
}
