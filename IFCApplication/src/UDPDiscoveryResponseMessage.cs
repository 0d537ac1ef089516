/*
 * Reply to a discovery request that carries the responder's serial number, network name and group
 * mode as the argument text serial|name|mode. Only the name is escaped. Parse rebuilds all three
 * from received text.
 */
using System;

namespace IFCApplication
{
    public class UDPDiscoveryResponseMessage : UDPResponseMessage
    {
        string serialNumber;
        string networkName;
        GroupMode mode;

        public string SerialNumber
        {
            get { return serialNumber; }
        }

        public string NetworkName
        {
            get { return networkName;  }
        }

        public GroupMode Mode
        {
            get { return mode; }
        }

        public UDPDiscoveryResponseMessage()
            : base(null, null)
        {
        }

        public UDPDiscoveryResponseMessage(UDPDiscoveryRequestMessage message, string address, string serialNumber, string networkName, GroupMode mode)
            : base(message, address)
        {
            this.mode = mode;
            this.serialNumber = serialNumber;
            this.networkName = networkName;
            // Example: serial S1 and name Lab|2 give S1|Lab%7C2 followed by the mode's enum name;
            // the mode is written by name, not by number.
            argumentContent = String.Format("{0}|{1}|{2}", serialNumber, Escape(networkName), mode);
        }

        public static UDPDiscoveryResponseMessage Parse(string text)
        {
            UDPDiscoveryResponseMessage msg = new UDPDiscoveryResponseMessage();
            msg.ParseHeader(text);

            string[] argsParts = msg.argumentContent.Split('|');
            msg.serialNumber = argsParts[0];
            msg.networkName = Unescape(argsParts[1]);
            // Matches the mode name without regard to case. Fewer than three parts throws
            // IndexOutOfRangeException, and an unknown name throws ArgumentException.
            msg.mode = (GroupMode) Enum.Parse(typeof(GroupMode), argsParts[2], true);

            return msg;
        }
    }
}
