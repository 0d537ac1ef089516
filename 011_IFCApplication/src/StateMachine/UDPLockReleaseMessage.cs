/*
 * Holds UDPMessagePrefixes, an abstract class whose static AddUDPMessage pairs a message type with
 * a keyword, and a lock-release request exposing read-only Target and RequesterName.
 */
namespace StateMachine
{
	public abstract class UDPMessagePrefixes
	{
		public static void AddUDPMessage(System.Type messageType, string messageKeyword)
		{}
		public UDPMessagePrefixes()
		{}
	}
	public class UDPLockReleaseMessage: UDPRequestMessage
	{
		public string Target
		{
			get
			{
				return default(string);
			}
		}
		public string RequesterName
		{
			get
			{
				return default(string);
			}
		}
	}
}
