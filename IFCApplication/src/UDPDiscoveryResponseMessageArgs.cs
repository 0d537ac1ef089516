/*
 * Event data that hands one received discovery response to handlers; the message is fixed at
 * construction.
 */
using System;

namespace IFCApplication
{
    public class UDPDiscoveryResponseMessageArgs : System.EventArgs
    {
        UDPDiscoveryResponseMessage message;

        public UDPDiscoveryResponseMessage Message
        {
            get { return message; }
        }

        public UDPDiscoveryResponseMessageArgs(UDPDiscoveryResponseMessage msg)
        {
            message = msg;
        }
    }
}
