using System;

namespace StateMachine
{
	/// <summary>
	/// Allows the user to execute a function defined by them at various
	/// trigger points in the state machine. 
	/// The environment passed is expected to be asynchronous.
	/// </summary>
	/// <remarks>
	/// This is the preferred way for the user to create custom actions.
	/// </remarks>
	public class AsyncDelegateAction : Action
	{
		AsyncDelegateActionHandler handler;
		public AsyncDelegateActionHandler Handler
		{
			get { return handler; }
			set { handler = value; }
		}

		public AsyncDelegateAction(AsyncDelegateActionHandler h)
		{
			Handler = h;
		}

		public AsyncDelegateAction()
		{
		}

		public override void Do(StateMachineEnvironment environment, TriggerEvent sourceEvent)
		{
			// Only an AsynchronousEnvironment is accepted; any other environment throws here
			// before the handler runs.
			if (!(environment is AsynchronousEnvironment))
            {
                throw new ArgumentException("Environment must be asynchronous for asynchronous delegate actions");
            }

            Handler(environment as AsynchronousEnvironment, sourceEvent);
		}
	}
}
