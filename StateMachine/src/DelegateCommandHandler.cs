/*
 * Command callbacks: one without parameters, and one taking a command ID and event.
 */
namespace StateMachine
{
    public delegate void DelegateCommandHandler();
    public delegate void DelegateAsyncCommandHandler(int commandID, TriggerEvent sourceEvent);
}
