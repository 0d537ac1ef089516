/*
 * Pushes a new value built from the stored Type and Data. Each run wraps Data in a fresh
 * PrimitiveRuntimeData, so RuntimeValue.Data is set even when Data is null.
 */
using System;

namespace ScriptEngine
{
    public class LiteralInstruction : Instruction
    {
        public object Data;
        public string Type;

        public override void Execute(Domain domain)
        {
            RuntimeValue value = new RuntimeValue();
            value.Type = Type;
            PrimitiveRuntimeData primitive = new PrimitiveRuntimeData();
            primitive.Data = Data;
            value.Data = primitive;
            domain.PushValue(value);
        }
    }
}
