using System;

namespace StateMachine
{
	/// <summary>
	/// Allows the user to execute a function defined by them at various
	/// trigger points in the state machine.
	/// </summary>
	/// <remarks>
	/// This is the preferred way for the user to create custom actions.
	/// </remarks>
	public class DelegateAction : Action
	{
		DelegateActionHandler handler;
		public DelegateActionHandler Handler
		{
			get { return handler; }
			set { handler = value; }
		}

		public DelegateAction(string name, DelegateActionHandler h)
		{
			this.Name = name;
			Handler = h;
		}

		public DelegateAction(DelegateActionHandler h)
			: this(null, h)
		{
		}

		public DelegateAction()
		{
		}

		/// <summary>
		/// Handler is called without a null check, so an action built with the parameterless
		/// constructor throws when run.
		/// </summary>
		public override void Do(StateMachineEnvironment environment, TriggerEvent sourceEvent)
		{
			Handler(environment, sourceEvent);
		}
	}
}
