/*
 * A unit of work that is queued on an AsynchronousEnvironment and executed by Run on its command
 * thread; the base Run does nothing. The cancellation flag is written from other threads through
 * AppendCommand, CancelCommand and Stop and read by the command thread, so both accessors lock on
 * the instance.
 */
namespace StateMachine
{
    public class Command
    {
        bool isCancellable = true;
        TriggerEvent sourceEvent;

        bool cancelRequested = false;
        protected string name;
        
        public TriggerEvent SourceEvent
        {
            get { return sourceEvent; }
            set { sourceEvent = value; }
        }

        public bool CancellationRequested
        {
            get
            {
                bool isCancelled = false;
                lock (this)
                {
                    isCancelled = cancelRequested;
                }
                return isCancelled;
            }
            set
            {
                lock (this)
                {
                    cancelRequested = value;
                }
            }
        }

        public bool IsCancellable
        {
            get { return isCancellable; }
        }

        public string Name
        {
            get
            {
                return name;
            }
            set { name = value; }
        }

        public virtual void Run(StateMachineEnvironment env, CommandItem commandItem)
        {

        }
    }
}
