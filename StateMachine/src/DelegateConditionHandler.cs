/*
 * Parameterless callback shape whose boolean return is the condition result.
 */
namespace StateMachine
{
    public delegate bool DelegateConditionHandler();
}
