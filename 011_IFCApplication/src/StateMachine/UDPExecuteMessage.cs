/*
 * Request message with a write-only Target property and read-only Command and Arguments
 * properties.
 */
namespace StateMachine
{
	using ScriptEngine;
	public class UDPExecuteMessage: UDPRequestMessage
	{
		public string Target
		{
			set
			{}
		}
		public string Command
		{
			get
			{
				return default(string);
			}
		}
		public string[] Arguments
		{
			get
			{
				return default(string[]);
			}
		}
	}
}
