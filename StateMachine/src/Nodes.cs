/*
 * Models the graph of a hierarchical state machine. Node carries lists of incoming and outgoing
 * transitions; State adds entry, during, exit and per-event action lists plus EventTriggered and
 * Entered events; StateMachine is itself a State that owns child states and transitions. Adding or
 * removing transitions through StateMachine.Transitions keeps each node's incoming and outgoing
 * lists in step. Adding a state subscribes the machine to that state's EventTriggered, so events
 * raised by any nested state bubble up, with the original sender, to the outermost machine's
 * subscribers.
 */
using System;
using System.Collections.Generic;

namespace StateMachine
{
    public class Node
    {
        protected string name;
        /// <summary>
        /// These lists are filled by StateMachine's transition handler, not by Node itself; editing
        /// them directly bypasses that bookkeeping.
        /// </summary>
        List<Transition> incomingTransitions = new List<Transition>();
        List<Transition> outgoingTransitions = new List<Transition>();

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public List<Transition> IncomingTransitions
        {
            get { return incomingTransitions; }
        }

        public List<Transition> OutgoingTransitions
        {
            get { return outgoingTransitions; }
        }
    }

    public class State : Node
    {
        /// <summary>
        /// A single instance shared by every machine as the source of initial transitions;
        /// StateMachine never adds to its outgoing list, so machines do not see each other's start
        /// transitions through it.
        /// </summary>
        private static State defaultState = new State("DEFAULT");
        private StateMachine parentStateMachine;
        private bool isActive;

        public static State DefaultState
        {
            get { return defaultState; }
        }

        public StateMachine ParentStateMachine
        {
          get { return parentStateMachine;  }
          set { parentStateMachine = value; }
        }

      public bool IsActive
      {
        get { return isActive; }
        set { isActive = value; }
      }

        protected List<Action> entryActions = new List<Action>();
        protected List<Action> duringActions = new List<Action>();
        protected List<Action> exitActions = new List<Action>();
        /// <summary>
        /// TriggerEvent does not override Equals or GetHashCode, so keys are compared by reference;
        /// a lookup needs the same key instance, and adding the same name twice creates two entries
        /// rather than throwing.
        /// </summary>
        protected Dictionary<TriggerEvent, Action> eventActions = new Dictionary<TriggerEvent, Action>();

        private event TriggerEventHandler s_EventTriggered;
        private event EventHandler s_Entered;

        public State() : base()
        {
        
        }

        public State(string name) : this()
        {
            this.name = name;
        }

        public List<Action> EntryActions
        {
            get { return entryActions; }
        }

        public List<Action> DuringActions
        {
            get { return duringActions; }
        }

        public List<Action> ExitActions
        {
            get { return exitActions; }
        }

        public Dictionary<TriggerEvent, Action> EventActions
        {
            get { return eventActions; }
        }

        public void AddEventAction(string triggerEventName, Action action)
        {
            TriggerEvent te = new TriggerEvent(triggerEventName);
            te.UseNameEquality = true;
            eventActions.Add(te, action);
        }

        /// <summary>
        /// Entry actions built here are bound to asyncEnv, so when they are run for another
        /// environment they act only if asyncEnv is in the supplied list, and then enqueue a
        /// DelegateCommand there.
        /// </summary>
        public void AddEntryCommandAction(AsynchronousEnvironment asyncEnv, string description, 
            DelegateCommandHandler method)
        {
            entryActions.Add(new CommandAction(
                    asyncEnv, 
                    new DelegateCommand(description, method)));
        }

        public void AddEntryCommandAction(AsynchronousEnvironment asyncEnv, string description,
            DelegateAsyncCommandHandler method)
        {
            entryActions.Add(new CommandAction(
                    asyncEnv,
                    new DelegateCommand(description, method)));
        }

        public void AddExitCommandAction(AsynchronousEnvironment asyncEnv, string description, 
            DelegateCommandHandler method)
        {
            exitActions.Add(new CommandAction(
                    asyncEnv, 
                    new DelegateCommand(description, method)));
        }

        /// <summary>
        /// Nothing is stored: the event is raised straight away, on the caller's thread, through
        /// EventTriggered with this state as sender.
        /// </summary>
        public virtual void QueueEvent(TriggerEventArgs triggerEventArgs)
        {
            OnEventTriggered(this, triggerEventArgs);
        }

        public virtual void QueueEvent(TriggerEvent triggerEvent)
        {
            // A null target marks the event as not aimed at any particular state.
            TriggerEventArgs args = new TriggerEventArgs(null, triggerEvent);
            OnEventTriggered(this, args);
        }

        public event TriggerEventHandler EventTriggered
        {
            add
            {
                s_EventTriggered += value;
            }
            remove
            {
                s_EventTriggered -= value;
            }
        }

        public virtual void OnEventTriggered(object sender, TriggerEventArgs args)
        {
            if (s_EventTriggered != null)
            {
                s_EventTriggered(sender, args);
            }
        }

        
        #region Entered

            public event EventHandler Entered
            {
                add
                {
                    s_Entered += value;
                }
                remove
                {
                    s_Entered -= value;
                }
            }

            public void OnEntered()
            {
                if (s_Entered != null)
                {
                    s_Entered(this, EventArgs.Empty);
                }
            }

        #endregion
    }


    public class StateMachine : State
    {
        protected ObservableCollection<Node> states = new ObservableCollection<Node>();
        protected ObservableCollection<Transition> transitions = new ObservableCollection<Transition>();

        protected State currentState;

        public ObservableCollection<Node> States
        {
            get { return states; }
        }

        public ObservableCollection<Transition> Transitions
        {
            get { return transitions; }
        }

        public State CurrentState
        {
            get { return currentState; }
            set { currentState = value; }
        }

        public StateMachine()
          : base()
        {
            // Both collections are hooked in the constructor so that every later add, replace,
            // remove or clear keeps node links and event subscriptions consistent.
            states.CollectionChanged += new EventHandler<CollectionChangedEventArgs<Node>>(states_CollectionChanged);
            transitions.CollectionChanged +=new EventHandler<CollectionChangedEventArgs<Transition>>(transitions_CollectionChanged);
        }

        private void transitions_CollectionChanged(object sender, CollectionChangedEventArgs<Transition> e)
        {
            // OldItems is handled before NewItems, so a replaced transition is unlinked before its
            // successor is linked.
            foreach (Transition t in e.OldItems)
            {
                //Remove from source's outgoing list (unless source is the default state)
                if (t.SourceNode != State.DefaultState)
                {
                    t.SourceNode.OutgoingTransitions.Remove(t);
                }

                //Remove from destination's incoming list
                t.DestinationNode.IncomingTransitions.Remove(t);
            }

            foreach (Transition t in e.NewItems)
            {
                //Add to source's outgoing list (unless source is the default state)
                if (t.SourceNode != State.DefaultState)
                {
                    t.SourceNode.OutgoingTransitions.Add(t);
                }

                //Add to destination's incoming list
                t.DestinationNode.IncomingTransitions.Add(t);
            }
        }

        /// <summary>
        /// Only State nodes are wired; other nodes, such as junctions, join the list without a
        /// subscription or a parent.
        /// </summary>
        void states_CollectionChanged(object sender, CollectionChangedEventArgs<Node> e)
        {
            foreach (Node n in e.OldItems)
            {
                if (n is State)
                {
                    State s = (State)n;
                    // Removing with a freshly made delegate works because delegates compare equal
                    // when their target and method match.
                    s.EventTriggered -= new TriggerEventHandler(s_EventTriggered);
                  s.ParentStateMachine = null;
                }
            }
            foreach (Node n in e.NewItems)
            {
                if (n is State)
                {
                    State s = (State)n;
                    s.EventTriggered += new TriggerEventHandler(s_EventTriggered);
                    s.ParentStateMachine = this;
                }
            }
        }

        /// <summary>
        /// Re-raises through this machine's own EventTriggered and keeps the original sender, so
        /// each nesting level forwards the event one step up.
        /// </summary>
        void s_EventTriggered(object sender, TriggerEventArgs args)
        {
            OnEventTriggered(sender, args);
        }

        /// <summary>
        /// Finds the state with the specified name
        /// </summary>
        public State FindState(string name)
        {
            // Depth-first, first match wins: this machine's own name is checked first, then its
            // children in order, recursing into nested machines, which check their own names too.
            // Example: searching for B in machine M with children [A, N containing B] returns N's
            // child B. A ParallelStateMachine child matches only by its own name, and plain Nodes
            // are never returned.
            if (this.Name == name)
                return this;
            
            foreach (Node n in states)
            {
                if (n is StateMachine)
                {
                    State s = (n as StateMachine).FindState(name);

                    if (s != null)
                        return s;
                }
                else if ((n is State) && n.Name == name)
                {
                    return n as State;
                }
            }

            return null;
        }
        
    }
}
