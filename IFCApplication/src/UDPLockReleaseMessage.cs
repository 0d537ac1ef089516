/*
 * Names a lock target and a requester as the argument text target|name, with only the name
 * escaped. A null name becomes an empty string, so the text always has the two parts Parse needs.
 * Parse restores the target and unescapes the name.
 */
using System;

namespace IFCApplication
{
    public class UDPLockReleaseMessage : UDPRequestMessage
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

        UDPLockReleaseMessage()
            : base(null)
        {
        }

        public UDPLockReleaseMessage(string address, string target, string name)
            : base(address)
        {
            this.target = target;
            if (name == null)
                requesterName = "";
            else
                requesterName = name;
            argumentContent = target + "|" + Escape(requesterName);
        }

        public static UDPLockReleaseMessage Parse(string text)
        {
            UDPLockReleaseMessage msg = new UDPLockReleaseMessage();
            msg.ParseHeader(text);

            string[] argsParts = msg.argumentContent.Split('|');
            msg.target = argsParts[0];
            // An empty name arrives as an empty part and parses back to an empty string.
            msg.requesterName = Unescape(argsParts[1]);

            return msg;
        }
    }
}
