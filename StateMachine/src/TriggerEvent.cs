/*
 * A named event that drives transitions and carries optional arguments and results. With
 * UseNameEquality false, an event matches only the very instance a transition holds; when either
 * side has it set, Transition.IsMatch compares names instead. Results are created lazily and
 * filled by AddResult, which DelegateCommand uses to record command IDs.
 */
using System.Collections.Generic;

namespace StateMachine
{
    public class TriggerEvent
    {
        private string name;
        private event TriggerEventHandler TriggeredEvent;
        private bool useNameEquality;

        /// <summary>
        /// Null unless the two-argument constructor is used; UserCommand forwards this dictionary
        /// unchanged.
        /// </summary>
        private Dictionary<string, object> arguments;
        /// <summary>
        /// Stays null until the first AddResult call, so readers of Results must handle null.
        /// </summary>
        private Dictionary<string, object> results; 

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public bool UseNameEquality
        {
            get { return useNameEquality; }
            set { this.useNameEquality = value; }
        }

        public TriggerEvent(string name) : this()
        {
            this.name = name;
        }

        public TriggerEvent(string name, Dictionary<string, object> args) : this()
        {
            this.name = name;
            this.arguments = args;
        }

        public TriggerEvent()
            : base()
        {

        }

        public override string ToString()
        {
            return "Trigger event - " + this.name;
        }

        public event TriggerEventHandler Triggered
        {
            add
            {
                TriggeredEvent += value;
            }
            remove
            {
                TriggeredEvent -= value;
            }
        }

        /// <summary>
        /// Raises Triggered with the given state both as sender and as the event's target.
        /// </summary>
        public void OnTriggered(State sender)
        {
            if (TriggeredEvent != null)
            {
                TriggeredEvent(sender, new TriggerEventArgs(sender, this));
            }
        }

        public Dictionary<string, object> Arguments
        {
            get { return arguments; }
        }

        public Dictionary<string, object> Results
        {
            get { return results; }
        }

        /// <summary>
        /// Adds a result name and value.  If the name already exists,
        /// the associated result is updated with the most recent value.
        /// </summary>
        public void AddResult(string name, object value)
        {
            if (results == null)
                results = new Dictionary<string, object>();
            // Removing and then adding makes a repeated name overwrite: AddResult("CommandID", 2)
            // followed by AddResult("CommandID", 5) leaves 5.
            if (results.ContainsKey(name))
                results.Remove(name);
            results.Add(name, value);
        }
    }

    public class CommandCompletedEvent : TriggerEvent
    {
        public CommandCompletedEvent()
        {
        }
    }

    public class CommandFailedEvent : TriggerEvent
    {
        public CommandFailedEvent()
        {
            Name = "COMMAND_FAILED";
        }
    }

    public class UnhandledExceptionEvent : TriggerEvent
    {
        public UnhandledExceptionEvent()
        {
            Name = DefaultName;
        }

        /// <summary>
        /// Read when each instance is constructed, so changing it affects only events created
        /// afterwards.
        /// </summary>
        public static string DefaultName = "UNHANDLED_EXCEPTION";
        
    }
}
