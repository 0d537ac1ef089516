/*
 * One queued entry: the command to run, the event that caused it and an ID from NextCommandID, so
 * the same Command queued twice gets two distinct IDs.
 */
namespace StateMachine
{
    public class CommandItem
    {
        private Command command;
        private TriggerEvent sourceEvent;
        private int id;

        public CommandItem()
        {
            
        }

        public Command Command
        {
            get { return command; }
            set { command = value; }
        }

        public TriggerEvent SourceEvent
        {
            get { return sourceEvent; }
            set { sourceEvent = value; }
        }

        public int ID
        {
            get { return id; }
            set { id = value; }
        }
    }
}
