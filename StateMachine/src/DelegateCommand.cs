/*
 * Wraps a delegate as a command so that state actions can run arbitrary code on the command
 * thread. Each constructor sets one handler; Run calls the plain handler if one is set, then the
 * async one.
 */
namespace StateMachine
{
    public class DelegateCommand : RobotCommand
    {
        public DelegateCommand()
            : base()
        {

        }

        private DelegateCommandHandler handler;
        private DelegateAsyncCommandHandler asyncHandler;

        public DelegateCommandHandler Handler
        {
            get { return handler; }
            set { handler = value; }
        }

        public DelegateAsyncCommandHandler AsyncHandler
        {
            get { return asyncHandler; }
            set { asyncHandler = value; }
        }

        public DelegateCommand(string name, DelegateCommandHandler h)
        {
            this.name = name;
            this.handler = h;
        }

        public DelegateCommand(string name, DelegateAsyncCommandHandler h)
        {
            this.name = name;
            this.asyncHandler = h;
        }

        public override void Run(StateMachineEnvironment env, CommandItem commandItem)
        {
            if (handler != null)
                handler.Invoke();

            if (asyncHandler != null)
            {
                // The async form writes the item's ID into the source event's results under
                // CommandID and passes it on, so the handler can tie a later completion to this
                // run; SourceEvent must not be null here.
                commandItem.SourceEvent.AddResult("CommandID", commandItem.ID); 
                asyncHandler.Invoke(commandItem.ID, commandItem.SourceEvent);
            }
        }
    }
}
