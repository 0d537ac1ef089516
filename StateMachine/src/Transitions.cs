using System;
using System.Collections.Generic;

namespace StateMachine
{
    /// <summary>
    /// Represents a conditional transition from a source node
    /// to a destination node
    /// </summary>
    public class Transition
    {
        public Transition()
            : base()
        {

        }

        List<TriggerEvent> events = new List<TriggerEvent>();
        private Condition condition;
        List<Action> conditionActions = new List<Action>();
        List<Action> transitionActions = new List<Action>();
        private Node sourceNode;
        private Node destinationNode;

        /// <summary>
        /// Gets the trigger events
        /// </summary>
        public List<TriggerEvent> Events
        {
            get { return events; }
        }

        public Condition Condition
        {
            get { return condition; }
            set { condition = value; }
        }

        public Node SourceNode
        {
            get { return sourceNode; }
            set { sourceNode = value; }
        }

        public Node DestinationNode
        {
            get { return destinationNode; }
            set { destinationNode = value; }
        }

        /// <summary>
        /// Gets the actions run if the condition evaluates true
        /// but the actual transition is not taken.
        /// </summary>
        public List<Action> ConditionActions
        {
            get { return conditionActions; }
        }

        /// <summary>
        /// Gets the actions run if the actual transition is taken.
        /// (Condition may or may not have been evaluated)
        /// </summary>
        public List<Action> TransitionActions
        {
            get { return transitionActions; }
        }

        /// <summary>
        /// Does not call the parameterless constructor, though field initialisers still run.
        /// </summary>
        public Transition(Node srcNode, Node destNode)
        {
            this.SourceNode = srcNode;
            this.DestinationNode = destNode;
        }

        public Transition(Node srcNode, Node destNode, TriggerEvent te) : this()
        {
        	this.SourceNode = srcNode;
        	this.DestinationNode = destNode;
        	
        	// A null event is skipped, leaving a transition with no trigger events.
        	if (te != null)
        	    Events.Add(te);
        }

        public Transition(Node srcNode, Node destNode, string triggerEventName) : this()
        {
            this.SourceNode = srcNode;
            this.DestinationNode = destNode;

            TriggerEvent te = new TriggerEvent(triggerEventName);
            te.UseNameEquality = true;
            Events.Add(te);
        }

        /// <summary>
        /// Adds a trigger event that is matched by name
        /// </summary>
        public void AddEvent(string triggerEventName)
        {
            TriggerEvent te = new TriggerEvent(triggerEventName);
            te.UseNameEquality = true;
            Events.Add(te);
        }

        /// <summary>
        /// Checks if the Transition is triggered by the specified TriggerEvent
        /// </summary>
        public bool IsMatch(TriggerEvent te)
        {
            // Reference match first; name match needs UseNameEquality on either side.
            if (events.Contains(te))
                return true;

            foreach (TriggerEvent evt in events)
            {
                if (te.UseNameEquality || evt.UseNameEquality)
                {
                    if (evt.Name == te.Name)
                    {
                        return true;
                    }
                }
            }

            return false;
        }
    }

    public class TransitionJunction : Node
    {
        public TransitionJunction()
            : base()
        {

        }
    }

    public class HistoryJunction
    {
    }
}
