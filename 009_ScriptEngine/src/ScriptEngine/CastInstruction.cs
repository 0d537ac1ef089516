using System;

namespace ScriptEngine
{
    public class CastInstruction : Instruction
    {
        public string Type;

        /// <summary>
        /// Only removes the top value from the stack and pushes nothing.
        /// </summary>
        public override void Execute(Domain domain)
        {
            domain.PopValue();
        }
    }
}
