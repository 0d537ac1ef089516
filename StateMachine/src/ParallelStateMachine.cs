/*
 * Groups state machines that are meant to run side by side. Any event raised by a child machine is
 * forwarded through this state's QueueEvent, so it reappears as this state's own EventTriggered
 * with this state as sender. FindState asks each child in insertion order and returns the first
 * match, or null; the parallel state's own name is not checked.
 */
using System;

namespace StateMachine
{
    public class ParallelStateMachine : State
    {
        protected ObservableCollection<StateMachine> stateMachines = new ObservableCollection<StateMachine>();

        public ObservableCollection<StateMachine> StateMachines
        {
            get { return stateMachines; }
        }

        public ParallelStateMachine() : base()
        {
            stateMachines.CollectionChanged += new EventHandler<CollectionChangedEventArgs<StateMachine>>(stateMachines_CollectionChanged);
        }

        void stateMachines_CollectionChanged(object sender, CollectionChangedEventArgs<StateMachine> e)
        {
            foreach (StateMachine sm in e.OldItems)
            {
                sm.EventTriggered -= new TriggerEventHandler(s_EventTriggered);
                sm.ParentStateMachine = null;
            }

            foreach (StateMachine sm in e.NewItems)
            {
                sm.EventTriggered += new TriggerEventHandler(s_EventTriggered);
                sm.ParentStateMachine = null;
            }

        }

        void s_EventTriggered(object sender, TriggerEventArgs args)
        {
            // Unlike StateMachine's forwarding, the original sender is replaced here, because
            // QueueEvent raises the event with this state as sender.
            this.QueueEvent(args);
        }


        /// <summary>
        /// Finds the state with the specified name
        /// </summary>
        public State FindState(string name)
        {
            foreach (StateMachine sm in stateMachines)
            {
                State s = sm.FindState(name);

                if (s != null)
                    return s;
            }

            return null;
        }

    }
}
