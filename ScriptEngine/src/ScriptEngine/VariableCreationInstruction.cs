/*
 * Declares a variable in the current call after checking that FindValue returns nothing for that
 * name.
 */
using System;

namespace ScriptEngine
{
    public class VariableCreationInstruction : Instruction
    {
        public string Name;
        public string Type;

        public override void Execute(Domain domain)
        {
            if (domain.CurrentCall.FindValue(Name) != null)
            {
                throw new ScriptRuntimeException(string.Format("{0} is redefining an existing variable", Name));
            }
            RuntimeValue value = new RuntimeValue();
            // Var yields a weakly typed value whose Type stays "var" until AssigmentInstruction
            // copies the source's Type over it.
            if (Type == "var")
            {
                value.IsStronglyTyped = false;
                value.AcceptType = "object";
            }
            value.Name = Name;
            value.Type = Type;
            domain.CurrentCall.Values.Add(value);
        }
    }
}
