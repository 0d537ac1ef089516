using System;

namespace StateMachine
{
	/// <summary>
	/// Allows the user to raise regular CLR events as a result of entry or exit actions, transitions, or events.
	/// This is very useful for maintaining closed coding environments when the external processes must be aware of
	/// the state machine's internal operation.
	/// </summary>
	/// <example>
	/// EventAction ea = new EventAction(this, this.MySpecialHandler);
	/// </example>
	public class EventAction : Action
	{
		EventHandler handler;
		public EventHandler Handler
		{
			get { return handler; }
			set { handler = value; }
		}

		object sender;
		public object Sender
		{
			get { return sender; }
			set { sender = value; }
		}

       /// <summary>
       /// A missing handler is skipped silently; the sender passed is the one set at construction,
       /// not the environment.
       /// </summary>
       public override void Do(StateMachineEnvironment environment, TriggerEvent sourceEvent)
       {
			if (handler != null)
				handler(sender, EventArgs.Empty);
        }

		public EventAction(object sender, EventHandler handler)
		{
			this.sender = sender;
			this.handler = handler;
		}

		public EventAction()
		{
		}
	}
}
