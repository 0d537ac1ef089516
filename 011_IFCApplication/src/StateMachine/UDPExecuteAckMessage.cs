/*
 * Response message that exposes a Command string and a Results array through read-only properties.
 */
namespace StateMachine
{
	using ScriptEngine;
	public class UDPExecuteAckMessage: UDPResponseMessage
	{
		public string Command
		{
			get
			{
				return default(string);
			}
		}
		public string[] Results
		{
			get
			{
				return default(string[]);
			}
		}
	}
}
