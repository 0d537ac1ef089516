/*
 * Event handler shape taking the sender and the trigger event arguments.
 */
namespace StateMachine
{
    public delegate void TriggerEventHandler(object sender, TriggerEventArgs args);
}
