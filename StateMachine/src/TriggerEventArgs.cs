using System;
using System.Collections.Generic;

namespace StateMachine
{
    /// <summary>
    /// Contains the instance of the TriggerEvent that is passed by an action to the TriggerEvent Queue.
    /// </summary>
    public class TriggerEventArgs : EventArgs
    {
        StateMachineEnvironment sourceEnvironment;

        /// <summary>
        /// Source state machine environment that the event came from (if it came through the environment).
        /// </summary>
        public StateMachineEnvironment SourceEnvironment
        {
            get { return sourceEnvironment; }
            set { sourceEnvironment = value; }
        }

        /// <summary>
        /// A null state sends the event to every machine; otherwise only the named machine or the
        /// current state reacts.
        /// </summary>
        State state;
        /// <summary>
        /// Gets the state machine state if this TriggerEvent was sent via the state, rather than the whole state machine
        /// </summary>
        public State State
        {
            get { return state; }
            set { state = value; }
        }

        /// <summary>
        /// The event is read-only after construction; the executor dereferences it without a null
        /// check.
        /// </summary>
        TriggerEvent triggerEvent;
        /// <summary>
        /// Gets the TriggerEvent
        /// </summary>
        public TriggerEvent TriggerEvent
        {
            get { return triggerEvent; }
        }

        /// <summary>
        /// Constructs a TriggerEventArgs from a TriggerEvent having no state machine state context (event is for entire state machine)
        /// </summary>
        /// <param name="triggerEvent"></param>
        public TriggerEventArgs(TriggerEvent triggerEvent) : this(null, triggerEvent)
        {
        }

        /// <summary>
        /// Constructs a TriggerEventArgs from a TriggerEvent and State
        /// </summary>
        /// <param name="state">The TriggerEvent will be sent to a specific state machine that the State belonngs to (state or state machine check, action or transition)</param>
        /// <param name="triggerEvent"></param>
        public TriggerEventArgs(State state, TriggerEvent triggerEvent )
        {
            this.state = state;
            this.triggerEvent = triggerEvent;
        }

    }
}
