using System;

namespace StateMachine
{
	/// <summary>
	/// Allows the user to attach a log message to a trigger point.
	/// Example: LogEventAction leActivatingOutlet = new LogEventAction("Activating Outlet");
	/// </summary>
	public class LogEventAction : Action
	{
		string message;
		/// <summary>
		/// The log message.
		/// </summary>
		public string Message
		{
			get { return message; }
			set { message = value; }
		}

		public LogEventAction(string msg)
		{
			Message = msg;
		}

        /// <summary>
        /// Do is empty, so the message is never written anywhere.
        /// </summary>
        public override void Do(StateMachineEnvironment environment, TriggerEvent sourceEvent)
        {
        }
    }
}
