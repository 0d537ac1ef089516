using System;
using System.Collections.Generic;

namespace StateMachine
{
	/// <summary>
	/// Executes a state machine step in the calling thread.	
	/// </summary>
	/// <remarks>
	/// The executor class steps a state machine by aggregating all events within the state machine environment
	/// and executing the state machine step.  Any remaining events are then queued to be executed in the next step.
	/// </remarks>
	public class StateMachineExecutor : ParallelStateMachine
	{
        /// <summary>
        /// A queue for accumulating additional TriggerEvents during execution for subsequent steps.
        /// </summary>
		protected Queue<TriggerEventArgs> eventQueue = new Queue<TriggerEventArgs>();
		
		/// <summary>
		/// A value indicating whether or not the state machine executor is running.
		/// </summary>
		protected bool isRunning = false;

		/// <summary>
		/// Environments added here are hooked up alongside the primary Environment, so events from
		/// all of them land in the same queue.
		/// </summary>
		protected List<StateMachineEnvironment> environments = new List<StateMachineEnvironment>();
      
		/// <summary>
		/// Called anytime the state machine takes a complete step.
		/// </summary>
		public event EventHandler StepDone;

		protected StateMachineEnvironment environment;
		public StateMachineEnvironment Environment
		{
			get { return environment; }
			set
            {
				// Handlers are moved from the old environment to the new one, so a replaced
				// environment stops feeding this executor.
				if (environment != value)
				{
                    if (environment != null)
                    {
	                    environment.EventTriggered -= environment_EventTriggered;
	                    environment.UnhandledEnvironmentException -= environment_UnhandledEnvironmentException;
                    }

                    environment = value;

                    if (environment != null)
                    {
	                    environment.EventTriggered += environment_EventTriggered;
	                    environment.UnhandledEnvironmentException += environment_UnhandledEnvironmentException;
                    }
				}
			}
        }
		
		/// <summary>
		/// Monitor changes to the current state of the state machine by keeping track of the current (leaf) state for each
		/// of the parent state machines in a dictionary.
		/// </summary>
        protected Dictionary<StateMachine, State> currentActiveStates = new Dictionary<StateMachine, State>();

        public Dictionary<StateMachine, State> CurrentActiveStates
        {
            get { return currentActiveStates; }
        }

        public virtual void AddEnvironment(StateMachineEnvironment env)
        {
            environments.Add(env);
            env.EventTriggered += environment_EventTriggered;
            env.UnhandledEnvironmentException += environment_UnhandledEnvironmentException;
        }

        public virtual void RemoveEnvironment(StateMachineEnvironment env)
        {
            environments.Remove(env);
            env.EventTriggered -= environment_EventTriggered;
            env.UnhandledEnvironmentException -= environment_UnhandledEnvironmentException;
        }

        protected virtual void environment_UnhandledEnvironmentException(object sender, UnhandledEnvironmentExceptionArgs args)
        {
            QueueEvent(new UnhandledExceptionEvent());
        }

        void environment_EventTriggered(object sender, TriggerEventArgs args)
		{
			// The sender is recorded so later code can tell which environment raised the event.
			args.SourceEnvironment = sender as StateMachineEnvironment;
            QueueEvent(args);
        }

		/// <summary>
		/// Initializes the state machine and allows for stepping.
		/// Should be called after instantiation, creation of the cloneable environment setting, adding transitions and states for
		/// the state machine, and creation of the actions and events.
		/// </summary>
		public virtual void Start()
		{
			// Every machine is first set to null so CurrentActiveStates has a key for each machine
			// before any entry action runs.
			foreach (StateMachine sm in stateMachines)
			{
				currentActiveStates[sm] = null;
			}

			// IsActive is set before initialisation, so entry actions that step the machine see it
			// as active.
			IsActive = true;

			foreach (StateMachine sm in stateMachines)
			{
                lock (currentActiveStates)
                {
                    currentActiveStates[sm] = InitMachine(sm);
                }
			}
			isRunning = true;

			OnStepDone();
		}

		/// <summary>
		/// Resets all of the state machines to a neutral state.
		/// </summary>
		public virtual void Stop()
		{
			IsActive = false;

			foreach (StateMachine sm in stateMachines)
			{
                lock (currentActiveStates)
                {
                    currentActiveStates[sm] = null;
                }
			}

			// StepDone fires while isRunning is still true; subscribers see the cleared states
			// before the flag drops.
			OnStepDone();

			isRunning = false;
		}

		/// <summary>
		/// This follows the first transition leaving DefaultState, descending through nested
		/// machines, and sets CurrentState on each ancestor. Entry actions then run from the
		/// outermost ancestor down to the target. A machine with no default transition yields null.
		/// </summary>
		State InitMachine(StateMachine machine)
		{
			foreach (Transition t in machine.Transitions)
			{
				if (t.SourceNode == State.DefaultState)
				{
					State target = t.DestinationNode as State;

                    if (target is StateMachine)
                    {
                        return InitMachine(target as StateMachine);
                    }

					// Build the list of all children state machines for this target
					// starting from the oldest ancestor, all the way to the source machine
					List<StateMachine> childMachines = new List<StateMachine>();
					StateMachine childMachine = target.ParentStateMachine;
					State lastByParent = target;
					while (childMachine != null)
					{
						// CurrentState is set on each ancestor before any entry action runs, so
						// those actions already see the final nesting.
						childMachine.CurrentState = lastByParent;

						childMachines.Insert(0, childMachine);
						lastByParent = childMachine;
						childMachine = childMachine.ParentStateMachine;
					}

					// run entry actions from the top down
					foreach (StateMachine childStateMachine in childMachines)
					{
						childStateMachine.IsActive = true;
						foreach (Action entryAction in childStateMachine.EntryActions)
						{
							entryAction.Do(environment, environments);
							Trace(machine, StateOperations.Entering, childStateMachine, entryAction, ActionType.Entry);
						}
						childStateMachine.OnEntered();
					}
			
					// run entry actions for this state
					target.IsActive = true;
					foreach (Action entryAction in target.EntryActions)
					{
						entryAction.Do(environment, environments);
						Trace(machine, StateOperations.Entering, target, entryAction, ActionType.Entry);
					}
					target.OnEntered();

					return target;
				}
			}

			return null;
		}

		protected void OnStepDone()
		{
			if (StepDone != null)
			{
				StepDone(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Steps the state machine through finding an enabled transition, changing states and
		/// executing enabled actions.
		/// </summary>
		public void Step(TriggerEventArgs e)
		{
			// Events that arrive while the executor is inactive are dropped, not deferred.
			if (!IsActive) return;

			State newState;
            foreach (StateMachine machine in stateMachines)
			{
				// Every top-level machine receives the same event; a null result leaves its
				// recorded active state unchanged.
				newState = StepMachine(machine, e);
				if (newState != null)
				{
                    lock (currentActiveStates)
                    {
                        currentActiveStates[machine] = newState;
                    }
				}
			}

			OnStepDone();
		}

		/// <summary>
		/// Tracing hook called for each action run on a state; currently does nothing.
		/// </summary>
		/// <param name="operation"></param>
		/// <param name="state"></param>
		/// <param name="actionType"></param>
		private void Trace(StateMachine root, StateOperations operation, State state, Action action, ActionType actionType)
		{
		}

		/// <summary>
		/// Tracing hook called for each action run on a transition; currently does nothing.
		/// </summary>
		/// <param name="operation"></param>
		/// <param name="transition"></param>
		/// <param name="actionType"></param>
		private void Trace(StateMachine root, StateOperations operation, Transition transition, Action action, ActionType actionType)
		{
		}

		enum ActionType
		{
			Event,
			Transition,
            Entry,
            Exit,
            During
		}

		enum StateOperations
		{
			Entering,
			Leaving,
			Running,
            Traversing
		}

		/// <summary>
		/// Nested machines are stepped innermost first, and the first one to change state wins.
		/// Event actions of the machine run before those of its current state, and then the first
		/// enabled outgoing transition of the current state is taken. With e.State set, only the
		/// named machine or state reacts.
		/// </summary>
		State StepMachine(StateMachine machine, TriggerEventArgs e)
		{
			State currentState = machine.CurrentState;

			// first see if the current state is a state machine, if so, iterate into it
			if (currentState is StateMachine)
			{
				State newState = StepMachine(currentState as StateMachine, e);
				if (newState != null) return newState;
			}

            // check parent state machine event actions for given triggereventargs
            if (e.State == null || e.State == machine)
            {
                foreach (KeyValuePair<TriggerEvent, Action> kvp in machine.EventActions)
                {
                    // A match is either the same event object or, when either side has
                    // UseNameEquality set, the same event name.
                    if (kvp.Key == e.TriggerEvent || (e.TriggerEvent.UseNameEquality || kvp.Key.UseNameEquality) && kvp.Key.Name == e.TriggerEvent.Name)
                    {
                        kvp.Value.Do(environment, environments, e.TriggerEvent);
                        Trace(machine, StateOperations.Running, machine, kvp.Value, ActionType.Event);
                    }
                }
            }

            // check state event actions for given triggereventargs, 
            if (e.State == null || e.State == machine || e.State == currentState)
            {
                // if it's a state machine, skip event actions on state machine itself because parent state machine evaluates currentstate event
                if (!(currentState is StateMachine))
                {
	                foreach (KeyValuePair<TriggerEvent, Action> kvp in currentState.EventActions)
	                {
		                if (kvp.Key == e.TriggerEvent || (e.TriggerEvent.UseNameEquality || kvp.Key.UseNameEquality) && kvp.Key.Name == e.TriggerEvent.Name)
		                {
			                kvp.Value.Do(environment, environments, e.TriggerEvent);
			                Trace(machine, StateOperations.Running, currentState, kvp.Value, ActionType.Event);
		                }
	                }
                }

                // check state transition event fired
                foreach (Transition t in currentState.OutgoingTransitions)
                {
                    // A transition with no events fires on any event once its guard passes.
                    if (t.Events == null || t.Events.Count == 0 || t.IsMatch(e.TriggerEvent))
                    {
                        // check transition condition evaluation
                        if (t.Condition == null || t.Condition.Evaluate(environment))
                        {
                            State newState = TraverseTransition(machine, t, e.TriggerEvent);
                            if (newState != null)
                            {
                                newState = ChangeState(machine, currentState, newState, e.TriggerEvent);
                                return newState;
                            }
                        }
                    }
                }
			}

			return null;
		}

		/// <summary>
		/// Entering a machine follows its default transition until a plain state is reached. Then
		/// the ancestor chains of source and target are compared: states below the deepest shared
		/// level are exited innermost first, and the new ones are entered outermost first.
		/// </summary>
		State ChangeState(StateMachine rootMachine, State srcState, State state, TriggerEvent sourceEvent)
		{
			State newState = state;

			// if default state encountered, try to traverse out of the machine
			while (newState is StateMachine)
			{
				bool found = false;
				foreach (Transition t in (newState as StateMachine).Transitions)
				{
					if (t.SourceNode == State.DefaultState)
					{
						newState = TraverseTransition(rootMachine, t, sourceEvent);
						// A junction with no way out gives null. The loop then breaks without
						// setting found and the next line throws.
						if (newState == null) break;

						found = true;
						break;
					}
				}
				if (!found)
				{
					throw new ArgumentException(String.Format("No reachable state found in state machine {0}", newState.Name));
				}
			}

			// build state machine hierarchy lists for the source state and destination state
			List<State> fromStates = new List<State>();
			List<State> toStates = new List<State>();

			fromStates.Add(srcState);
			toStates.Add(newState);

			// from
			StateMachine parentMachine = srcState.ParentStateMachine;
			while (parentMachine != null)
			{
				fromStates.Insert(0, parentMachine);
				parentMachine = parentMachine.ParentStateMachine;
			}

			// to
			parentMachine = newState.ParentStateMachine;
			while (parentMachine != null)
			{
				toStates.Insert(0, parentMachine);
				parentMachine = parentMachine.ParentStateMachine;
			}

			// find common state machine
			int i = 0;
			// A self-transition sets i to the level just above the source, so the source itself is
			// exited and entered again. With chains [M, A] and A to A, i = 0, so only A is exited
			// and re-entered.
			if (srcState == state) i = fromStates.Count - 2;
			else
			{
                // find the deepest machine that the two states are sharing
				while (i < fromStates.Count && i < toStates.Count)
				{
					if (fromStates[i] != toStates[i])
					{
						// i steps back to the last shared index. With chains [M, S1, A] and [M,
						// S1, B], i ends at 1, so only A is exited and only B is entered.
						i--;
						break;
					}
					i++;
				}

				// something serious happened, normally shouldn't happen unless the state machines are broken
				if (i >= fromStates.Count || i >= toStates.Count)
				{
					throw new ArgumentException(String.Format("Could not find common state machine for state {0} and state {1}", srcState.Name, newState.Name));
				}
			}

			// A composite source is left from its active inner states outward.
			for (StateMachine composite = srcState as StateMachine; composite != null && composite.CurrentState != null; composite = composite.CurrentState as StateMachine)
			{
				fromStates.Add(composite.CurrentState);
			}

            // start exiting from the old states at the lowest level of common machine
			for (int j = fromStates.Count - 1; j > i; j--)
			{
				State oldState = fromStates[j];

				// run exit actions for old states from the inside out
				foreach (Action exitAction in oldState.ExitActions)
				{
					exitAction.Do(environment, environments, sourceEvent);
					Trace(rootMachine, StateOperations.Leaving, oldState, exitAction, ActionType.Exit);
				}
				oldState.IsActive = false;
			}

            // done exiting states

			// run entry actions for new states from the outside in
			for (int j = i + 1; j < toStates.Count; j++)
			{
				State s = toStates[j];
				s.IsActive = true;
                // Each entered state becomes its parent's CurrentState before its entry actions
                // run.
                s.ParentStateMachine.CurrentState = s;
				foreach (Action entryAction in s.EntryActions)
				{
					entryAction.Do(environment, environments, sourceEvent);
					Trace(rootMachine, StateOperations.Entering, s, entryAction, ActionType.Entry);
				}
                s.OnEntered();
			}
			
			// done entering states

			return newState;
		}

		/// <summary>
		/// Transition actions run before the destination is resolved, so they run even when a
		/// junction finds no way out and null is returned.
		/// </summary>
		State TraverseTransition(StateMachine rootMachine, Transition t, TriggerEvent sourceEvent)
		{
			// run transition actions first
			foreach (Action action in t.TransitionActions)
			{
				action.Do(environment, environments, sourceEvent);
				Trace(rootMachine, StateOperations.Traversing, t, action, ActionType.Transition);
			}

			Node targetNode = t.DestinationNode;

			// if the target node is a transition junction, check all outgoing transitions from here
			// and take the first transition that evaluates to true based on the guard conditions
			while(targetNode is TransitionJunction)
			{
				if(targetNode.OutgoingTransitions == null || targetNode.OutgoingTransitions.Count == 0)
				{
					return null;
				}
				Transition emptyTransition = null;
				// The first junction branch whose guard passes wins. A branch with no guard is a
				// fallback used only when none pass, and with several, the last one listed is
				// used.
				foreach(Transition junctionTransition in targetNode.OutgoingTransitions)
				{
					if (junctionTransition.Condition != null && junctionTransition.Condition.Evaluate(environment))
					{
						return TraverseTransition(rootMachine, junctionTransition, sourceEvent);
					}

					if(junctionTransition.Condition == null)
					{
						emptyTransition = junctionTransition;
					}
				}

				if(emptyTransition != null)
				{
					return TraverseTransition(rootMachine, emptyTransition, sourceEvent);
				}

				return null;
			}

			return targetNode as State;
		}

        /// <summary>
        /// This base queue has no lock; only AsynchronousExecutor adds one.
        /// </summary>
        public override void QueueEvent(TriggerEventArgs triggerEventArgs)
        {
            eventQueue.Enqueue(triggerEventArgs);
        }

        /// <summary>
        /// Returns true if triggerEvent will change the state of the state machine that includes state
        /// </summary>
        /// <param name="state"></param>
        /// <param name="triggerEvent"></param>
        /// <returns></returns>
        bool TestTriggerEvent(State state, TriggerEvent triggerEvent)
        {
            foreach (Transition t in state.OutgoingTransitions)
            {
                if (t.Events == null || t.Events.Count == 0 || t.IsMatch(triggerEvent))
                {
                    // check transition condition evaluation
                    if (t.Condition == null || t.Condition.Evaluate(environment))
                    {
                        return true;
                    }
                }
            }

            // if this is a state machine, recursively check for transition
            if (state is StateMachine && TestTriggerEvent((state as StateMachine).CurrentState, triggerEvent))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns true if triggerEvent will change the state of the state machine that includes state, not testing guard conditions
        /// </summary>
        /// <param name="state"></param>
        /// <param name="triggerEvent"></param>
        /// <returns></returns>
        bool TestTriggerEventWithoutCondition(State state, TriggerEvent triggerEvent)
        {
            foreach (Transition t in state.OutgoingTransitions)
            {
                if (t.Events == null || t.Events.Count == 0 || t.IsMatch(triggerEvent))
                {
                    return true;
                }
            }

            // if this is a state machine, recursively check for transition
            if (state is StateMachine && TestTriggerEventWithoutCondition((state as StateMachine).CurrentState, triggerEvent))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Tests if a triggerEventName will result in a change of any state machine, guard conditions included
        /// </summary>
        /// <param name="triggerEventName"></param>
        /// <returns></returns>
        public bool PreviewTriggerEvent(string triggerEventName)
        {
            TriggerEvent te;
            if (environment.Events.ContainsKey(triggerEventName))
            {
                te = environment.Events[triggerEventName];
            }
            else
            {
                // A name not registered in the environment is compared by name only.
                te = new TriggerEvent(triggerEventName);
                te.UseNameEquality = true;
            }

            foreach (StateMachine sm in stateMachines)
            {
                if (TestTriggerEvent(sm.CurrentState, te))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Tests if a triggerEventName will result in a change of any state machine,  guard condition not tested to allow preprocessing of transition events
        /// </summary>
        /// <param name="triggerEventName"></param>
        /// <returns></returns>
        public bool PreviewTriggerEventWithoutCondition(string triggerEventName)
        {
            TriggerEvent te;
            if (environment.Events.ContainsKey(triggerEventName))
            {
                te = environment.Events[triggerEventName];
            }
            else
            {
                te = new TriggerEvent(triggerEventName);
                te.UseNameEquality = true;
            }

            foreach (StateMachine sm in stateMachines)
            {
                if (TestTriggerEventWithoutCondition(sm.CurrentState, te))
                {
                    return true;
                }
            }

            return false;
        }
	}
}
