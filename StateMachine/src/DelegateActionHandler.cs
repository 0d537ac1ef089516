/*
 * Callback shape for actions given the state machine environment and triggering event.
 */
namespace StateMachine
{
    public delegate void DelegateActionHandler(StateMachineEnvironment environment, TriggerEvent sourceEvent);
}
