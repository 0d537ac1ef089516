/*
 * Notice with no argument text whose only content is its header; Parse restores the requester
 * address and ID from received text.
 */
namespace IFCApplication
{
    public class UDPLockReleasedMessage : UDPRequestMessage
    {
        UDPLockReleasedMessage()
            : base(null)
        {
        }

        public UDPLockReleasedMessage(string address)
            : base(address)
        {
        }

        public static UDPLockReleasedMessage Parse(string text)
        {
            UDPLockReleasedMessage msg = new UDPLockReleasedMessage();
            msg.ParseHeader(text);
            return msg;
        }
    }
}
