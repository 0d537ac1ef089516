/*
 * Discovery request with no arguments of its own. The public constructor stamps a new ID and the
 * requester address, and Parse rebuilds a message from received text through the header parser
 * alone.
 */
namespace IFCApplication
{
    public class UDPDiscoveryRequestMessage : UDPRequestMessage
    {
        static UDPDiscoveryRequestMessage()
        {
        }

        UDPDiscoveryRequestMessage()
            : base(null)
        {
        }

        public UDPDiscoveryRequestMessage(string address)
            : base(address)
        {
        }

        public static UDPDiscoveryRequestMessage Parse(string text)
        {
            UDPDiscoveryRequestMessage msg = new UDPDiscoveryRequestMessage();
            msg.ParseHeader(text);
            return msg;
        }

    }
}
