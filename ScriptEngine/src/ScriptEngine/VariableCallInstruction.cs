/*
 * Pushes a named value. With IsConstant only the domain's constants are searched. Otherwise the
 * current call's variables are tried first and the constants second, so a local hides a constant
 * of the same name.
 */
namespace ScriptEngine
{
    public class VariableCallInstruction : Instruction
    {
        public bool IsConstant;
        public string Name;

        public override void Execute(Domain domain)
        {
            if (IsConstant)
            {
                // A linear scan that stops at the first constant with a matching name.
                foreach (RuntimeValue value in domain.Constants)
                {
                    if (value.Name == Name)
                    {
                        domain.PushValue(value);
                        return;
                    }
                }
                throw new ScriptRuntimeException(string.Format("Could not find constant {0}", Name));
            }
            else
            {
                RuntimeValue result = domain.CurrentCall.FindValue(Name);
                if (result == null)
                {
                    foreach (RuntimeValue value in domain.Constants)
                    {
                        if (value.Name == Name)
                        {
                            domain.PushValue(value);
                            return;
                        }
                    }
                    // The message names a local variable even though the constants were searched
                    // too.
                    throw new ScriptRuntimeException(string.Format("Could not find local variable {0}", Name));
                }
                domain.PushValue(result);
            }
        }
    }
}
