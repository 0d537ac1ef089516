/*
 * Discards temporary values from the value stack. With one call frame the whole stack is cleared.
 * Otherwise everything above the caller's saved LastValueStackCount is removed, e.g. a mark of 4
 * with 9 values removes 5.
 */
namespace ScriptEngine
{
    public class CleanDataStackInstruction : Instruction
    {
        public override void Execute(Domain domain)
        {
            InternalExecute(domain);
        }

        public static void InternalExecute(Domain domain)
        {
            if (domain.Calls.Count == 1)
            {
                domain.ValueStack.Clear();
            }
            else
            {
                FunctionStackCall function = domain.Calls[domain.Calls.Count - 2];
                domain.ValueStack.RemoveRange(function.LastValueStackCount, domain.ValueStack.Count - function.LastValueStackCount);
            }
        }
    }
}
