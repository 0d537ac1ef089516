using System;

namespace StateMachine
{
	/// <summary>
	/// Defines an action where a given event contained in the local environment
	/// is queued with the parent statemachines appropriately for execution.
	/// Can also be passed an event created in code to queue on a state and it's
	/// statemachines, or to queue an event not setup in the machine.
	/// </summary>
	public class TriggerEventAction : Action
	{
		State target;
		public State Target
		{
			get { return target; }
			set { target = value; }
		}

		TriggerEvent triggerEvent;
		public TriggerEvent TriggerEvent
		{
			get { return triggerEvent; }
			set { triggerEvent = value; }
		}

		string triggerEventName;
		public string TriggerEventname
		{
			get { return triggerEventName; }
			set { triggerEventName = value; }
		}
		
		public TriggerEventAction(string eventName)
		{
			Target = null;
			TriggerEventname = eventName;
			TriggerEvent = null;
		}

		public TriggerEventAction(TriggerEvent te)
		{
			Target = null;
			TriggerEvent = te;
			TriggerEventname = null;
		}

		public TriggerEventAction(State target, TriggerEvent te)
		{
			Target = target;
			TriggerEvent = te;
			TriggerEventname = null;
		}

		public TriggerEventAction(string name, State target, TriggerEvent te)
		{
			Name = name;
			Target = target;
			TriggerEvent = te;
			TriggerEventname = null;
		}

		public override void Do(StateMachineEnvironment environment, TriggerEvent sourceEvent)
		{
			// The name form applies only when no event object is set; otherwise the event object
			// is appended with Target, which may be null.
			if (triggerEventName != null && triggerEvent == null)
			{
				environment.AppendEvent(triggerEventName);
			}
			else
			{
				environment.AppendEvent(target, triggerEvent);				
			}
		}
	}
}
