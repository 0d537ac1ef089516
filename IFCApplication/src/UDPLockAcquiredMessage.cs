/*
 * Reply to a lock request with no argument text. The constructor copies the request's requester
 * address and ID into the header, and Parse restores them from received text.
 */
namespace IFCApplication
{
    public class UDPLockAcquiredMessage : UDPResponseMessage
    {
        UDPLockAcquiredMessage()
            : base(null, null)
        {
        }

        public UDPLockAcquiredMessage(UDPLockRequestMessage msg, string address)
            : base(msg, address)
        {
        }

        public static UDPLockAcquiredMessage Parse(string text)
        {
            UDPLockAcquiredMessage msg = new UDPLockAcquiredMessage();
            msg.ParseHeader(text);
            return msg;
        }
    }
}
