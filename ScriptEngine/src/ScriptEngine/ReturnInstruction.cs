/*
 * Returns from a call. It trims the value stack to the caller's mark and pushes each listed value
 * by running its VariableCallInstruction. Only after these lookups does it remove the last entry
 * of Calls.
 */
using System.Collections.Generic;

namespace ScriptEngine
{
    public class ReturnInstruction : Instruction
    {
        public List<VariableCallInstruction> Instructions = new List<VariableCallInstruction>();

        public override void Execute(Domain domain)
        {
            CleanDataStackInstruction.InternalExecute(domain);
            foreach (VariableCallInstruction instruction in Instructions)
            {
                instruction.Execute(domain);
            }
            domain.Calls.RemoveAt(domain.Calls.Count - 1);
        }
    }
}
