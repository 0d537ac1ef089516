/*
 * Records the current call's variable count; DestroyVariablesInstruction later pops it and trims
 * the variables back to it.
 */
using System;

namespace ScriptEngine
{
    public class SaveVariableCountInstruction : Instruction
    {
        public override void Execute(Domain domain)
        {
            domain.CurrentCall.ValueCounts.Add(domain.CurrentCall.Values.Count);
        }
    }
}
