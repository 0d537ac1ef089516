/*
 * Selects whether combined boolean conditions are joined by OR or AND.
 */
namespace StateMachine
{
    public enum BooleanConditionOperator
    {
        OR = 0,
        AND = 1,
    }
}
