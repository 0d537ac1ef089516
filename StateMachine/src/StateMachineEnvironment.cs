/*
 * The base environment in which states and actions run. It holds name-keyed registries of IOs,
 * events and actions, raises EventTriggered for each appended event and reports failures through
 * UnhandledEnvironmentException. Appending an event does not queue it: AppendEvent raises
 * EventTriggered at once on the calling thread, wrapped in TriggerEventArgs with an optional
 * target state. Start, Stop and IsRunning are hooks that subclasses such as
 * AsynchronousEnvironment replace.
 */
using System;
using System.Collections.Generic;

namespace StateMachine
{
    public class StateMachineEnvironment
    {
        private EventHandler<UnhandledEnvironmentExceptionArgs> s_UnhandledEnvironmentException = null;
        /// <summary>
        /// Subclasses set this before calling OnUnhandledException, so handlers and later callers
        /// can read the most recent failure.
        /// </summary>
        private Exception lastUnhandledException;
        private string environmentName;
        private event TriggerEventHandler EventTriggerEvent;

        public event EventHandler<UnhandledEnvironmentExceptionArgs> UnhandledEnvironmentException
                 {
                     add
                     {
                         s_UnhandledEnvironmentException += value;
                     }
                     remove
                     {
                         s_UnhandledEnvironmentException -= value;
                     }
                 }

        public Exception LastUnhandledException
        {
            get { return lastUnhandledException; }
            set { lastUnhandledException = value; }
        }

        public string EnvironmentName
        {
            get { return environmentName; }
            set { environmentName = value; }
        }

        protected Dictionary<string, InputOutput> ios = new Dictionary<string, InputOutput>();
        protected Dictionary<string, TriggerEvent> events = new Dictionary<string, TriggerEvent>();
        protected Dictionary<string, Action> actions = new Dictionary<string, Action>();

        public Dictionary<string, InputOutput> IOs
        {
            get { return ios; }
        }

        public Dictionary<string, TriggerEvent> Events
        {
            get { return events; }
        }

        public Dictionary<string, Action> Actions
        {
            get { return actions; }
        }

        /// <summary>
        /// Dictionary.Add throws on a duplicate or null key, so each IO, event and action needs a
        /// distinct non-null Name; a CommandAction with neither its own name nor a named command
        /// fails here.
        /// </summary>
        public void AddIO(InputOutput io)
        {
            ios.Add(io.Name, io);
        }

        public void AddEvent(TriggerEvent te)
        {
            events.Add(te.Name, te);
        }

        public void AddAction(Action a)
        {
            actions.Add(a.Name, a);
        }

        public event TriggerEventHandler EventTriggered
        {
            add
            {
                EventTriggerEvent += value;
            }
            remove
            {
                EventTriggerEvent -= value;
            }
        }

        public virtual void OnUnhandledException(Exception ex)
        {
            if (s_UnhandledEnvironmentException != null)
            {
                s_UnhandledEnvironmentException(this, new UnhandledEnvironmentExceptionArgs(ex));
            }
        }

        public virtual void OnEventTriggered(TriggerEventArgs args)
        {
            if (EventTriggerEvent != null)
            {
                EventTriggerEvent(this, args);
            }
        }

        /// <summary>
        /// Builds a new name-matched event on every call, so the arguments travel with that
        /// instance and transitions match it by name alone.
        /// </summary>
        public TriggerEvent AppendEvent(string triggerEventName, Dictionary<string, object> args)
        {
            TriggerEvent te = new TriggerEvent(triggerEventName, args);
            te.UseNameEquality = true;
            AppendEvent(te);

            return te;
        }

        public TriggerEvent AppendEvent(State target, string triggerEventName, Dictionary<string, object> args)
        {
            TriggerEvent te = new TriggerEvent(triggerEventName, args);
            te.UseNameEquality = true;
            AppendEvent(target, te);

            return te;
        }

        /// <summary>
        /// When the name is already registered, that event instance is reused so it can match
        /// transitions that hold the same instance; otherwise a name-matched event is created.
        /// Example: after AddEvent(new TriggerEvent("GO")), AppendEvent("GO") raises that exact
        /// object.
        /// </summary>
        public virtual TriggerEvent AppendEvent(string triggerEventName)
        {
            TriggerEvent te;

            if (events.ContainsKey(triggerEventName))
            {
                te = events[triggerEventName];
            }
            else
            {
                te = new TriggerEvent(triggerEventName);
                te.UseNameEquality = true;
            }

            AppendEvent(te);

            return te;
        }

        /// <summary>
        /// A null target means the event is not directed at any state.
        /// </summary>
        public virtual void AppendEvent(TriggerEvent triggerEvent)
        {
            OnEventTriggered(new TriggerEventArgs(null, triggerEvent));
        }

        public virtual void AppendEvent(State target, TriggerEvent triggerEvent)
        {
            OnEventTriggered(new TriggerEventArgs(target, triggerEvent));
        }

        public virtual void Start()
        {
        }

        public virtual void Stop()
        {
        }

        /// <summary>
        /// The base environment has no thread of its own, so it always reports running.
        /// </summary>
        public virtual bool IsRunning { get {return true;} }
    }
}
