/*
 * Unconditional jump that sets the current call's instruction index to the target minus one, e.g.
 * 5 stores 4.
 */
using ScriptEngine.LanguageUnits;

namespace ScriptEngine
{
    public class JumpInstruction : Instruction
    {
        public int InstructionIndex;
        public Statement Statement;

        public override void Execute(Domain domain)
        {
            FunctionStackCall current = domain.CurrentCall;
            current.InstructionIndex = InstructionIndex - 1;
        }
    }
}
