using System;

namespace ScriptEngine
{
    public class DestroyVariablesInstruction : Instruction
    {
        public override void Execute(Domain domain)
        {
            FunctionStackCall current = domain.CurrentCall;
            // Uses the most recently saved count and removes it, so the enclosing block trims to
            // its own count.
            int c = current.ValueCounts[current.ValueCounts.Count - 1];
            current.ValueCounts.RemoveAt(current.ValueCounts.Count - 1);
            // Variables declared after the mark are dropped; if some were already destroyed,
            // nothing is removed.
            if (c < current.Values.Count)
            {
                current.Values.RemoveRange(c, current.Values.Count - c);
            }
        }
    }
}
