/*
 * Guards for transitions: the base Condition always evaluates false, and AlwaysCondition always
 * evaluates true, whatever environment is passed.
 */
namespace StateMachine
{
    public class Condition
    {
        public Condition()
            : base()
        {

        }

        public virtual bool Evaluate(StateMachineEnvironment environment)
        {
            return false;
        }
    }

    public class AlwaysCondition : Condition
    {
        public AlwaysCondition()
            : base()
        {

        }

        public override bool Evaluate(StateMachineEnvironment environment)
        {
            return true;
        }
    }
}
