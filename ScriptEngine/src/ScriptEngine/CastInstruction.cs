using System;

namespace ScriptEngine
{
    public class CastInstruction : Instruction
    {
        public string Type;

        /// <summary>
        /// Replaces the top value with its value as Type: the same type passes unchanged, decimal to
        /// integer drops the fraction and integer to decimal widens.
        /// </summary>
        public override void Execute(Domain domain)
        {
            RuntimeValue value = domain.PopValue();
            RuntimeValue result = new RuntimeValue();
            result.Type = Type;
            if (value.Type == Type || value.Data == null)
                result.Data = value.Data;
            else if (Type == "integer" && value.Type == "decimal")
                result.Data = new PrimitiveRuntimeData((int)(decimal)value.GetAsPrimitive());
            else if (Type == "decimal" && value.Type == "integer")
                result.Data = new PrimitiveRuntimeData((decimal)(int)value.GetAsPrimitive());
            domain.PushValue(result);
        }
    }
}
