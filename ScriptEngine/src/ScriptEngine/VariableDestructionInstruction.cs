/*
 * Removes one named variable from the current call's values and throws if FindValue cannot find
 * it. Unlike DestroyVariablesInstruction, it targets a single name rather than a saved count.
 */
using System.Collections.Generic;

namespace ScriptEngine
{
    public class VariableDestructionInstruction : Instruction
    {
        public string Name;

        public override void Execute(Domain domain)
        {
            RuntimeValue value = domain.CurrentCall.FindValue(Name);
            if (value != null)
                domain.CurrentCall.Values.Remove(value);
            else
                throw new ScriptRuntimeException(string.Format("Could not find local variable {0} for destruction", Name));
        }
    }
}
