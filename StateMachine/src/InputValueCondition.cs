/*
 * Condition that holds an input/output reference, but Evaluate always returns false, so a
 * transition guarded by it is never taken.
 */
namespace StateMachine
{
    public class InputValueCondition : Condition
    {
        InputOutput input;
        public InputOutput Input
        {
            get { return input; }
            set { input = value; }
        }

        public override bool Evaluate(StateMachineEnvironment environment)
        {
            return false;
        }

        public InputValueCondition()
        {
        }
    }
}
