/*
 * Pushes a named value, searching the domain's constants before the current call's variables. This
 * is the reverse of VariableCallInstruction, so here a constant hides a local of the same name.
 */
namespace ScriptEngine
{
    public class VariableReferenceInstruction : Instruction
    {
        public string Name;

        public override void Execute(Domain domain)
        {
            foreach (RuntimeValue value in domain.Constants)
            {
                if (value.Name == Name)
                {
                    domain.PushValue(value);
                    return;
                }
            }
            RuntimeValue result = domain.CurrentCall.FindValue(Name);
            if (result == null)
            {
                throw new ScriptRuntimeException(string.Format("Could not find local variable {0}", Name));
            }
            domain.PushValue(result);
        }
    }
}
