/*
 * Guard condition whose result comes only from a parameterless user delegate, which the executor
 * calls when testing transitions.
 */
namespace StateMachine
{
    public class DelegateCondition : Condition
    {
        DelegateConditionHandler handler;
        public DelegateConditionHandler Handler
        {
            get { return handler; }
            set { handler = value; }
        }

        public DelegateCondition()
        {
        }

        public DelegateCondition(DelegateConditionHandler h) : this()
        {
            Handler = h;
        }

        public override bool Evaluate(StateMachineEnvironment environment)
        {
            // The environment is not passed on, and a null Handler throws NullReferenceException.
            return(Handler());
        }
    }
}
