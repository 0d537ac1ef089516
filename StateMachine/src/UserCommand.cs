namespace StateMachine
{
    /// <summary>
    /// Represents a user task.  Triggers the named
    /// event with the arguments of the source event.
    /// </summary>
    public class UserCommand : Command
    {
        private string triggerEventName;

        public string TriggerEventName
        {
            get { return triggerEventName; }
            set { triggerEventName = value; }
        }

        /// <summary>
        /// Assumes the item has a source event; a null one throws here.
        /// </summary>
        public override void Run(StateMachineEnvironment env, CommandItem item)
        {
            env.AppendEvent(triggerEventName, item.SourceEvent.Arguments);
        }
    }
}
