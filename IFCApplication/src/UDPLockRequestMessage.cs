/*
 * Carries a lock target and a requester name as target|name, escaping only the name. A null name
 * is sent as an empty string so that the second part always exists. Parse reads the target and the
 * unescaped name back at the same two positions.
 */
using System;

namespace IFCApplication
{
    public class UDPLockRequestMessage : UDPRequestMessage
    {
        string target;
        string requesterName;

        public string Target
        {
            get { return target;  }
        }

        public string RequesterName
        {
            get { return requesterName;  }
        }

        UDPLockRequestMessage()
            : base(null)
        {
        }

        public UDPLockRequestMessage(string address, string target, string name)
            : base(address)
        {
            this.target = target;
            if (name == null)
                requesterName = "";
            else
                requesterName = name;
            argumentContent = target + "|" + Escape(requesterName);
        }

        public static UDPLockRequestMessage Parse(string text)
        {
            UDPLockRequestMessage msg = new UDPLockRequestMessage();
            msg.ParseHeader(text);

            string[] argsParts = msg.argumentContent.Split('|');
            msg.target = argsParts[0];
            // Fewer than two parts would make this index throw IndexOutOfRangeException.
            msg.requesterName = Unescape(argsParts[1]);

            return msg;
        }
    }
}
