/*
 * Base for replies, whose header adds the ID of the request being answered and the responder's
 * address: prefix;requester;requestID;responder;id;arguments. The requester address and request ID
 * come from the request passed to the constructor.
 */
using System;

namespace IFCApplication
{
    public class UDPResponseMessage : UDPRequestMessage
    {
        protected int requestID;
        protected string responderAddress;

        public int RequestID
        {
            get { return requestID; }
        }

        public string ResponderAddress
        {
            get { return responderAddress; }
        }

        public override string Content
        {
            get
            {
                if (content == null)
                    content = String.Format("{0};{1};{2};{3};{4}", UDPMessagePrefixes.GetPrefix(this.GetType()), requesterAddress, requestID, responderAddress, id);
                return String.Format("{0};{1}", content, argumentContent);
            }
        }

        public override void ParseHeader(string receivedString)
        {
            string[] parts = receivedString.Split(';');
            requesterAddress = parts[1];
            requestID = Int32.Parse(parts[2]);
            responderAddress = parts[3];
            id = Int32.Parse(parts[4]);
            // Arguments exist only when there are exactly six parts.
            if (parts.Length == 6)
                argumentContent = parts[5];
        }

        public UDPResponseMessage(UDPRequestMessage requestMessage, string address)
            : base(address)
        {
            // The base constructor has already taken one ID, so each response advances the shared
            // counter twice; with the counter at 5, the reply gets ID 7.
            UDPRequestMessage.currentID++;
            id = UDPRequestMessage.currentID;
            // The parsers pass a null request, which leaves the requester and request ID for
            // ParseHeader to fill.
            if (requestMessage != null)
            {
                requesterAddress = requestMessage.RequesterAddress;
                requestID = requestMessage.ID;
            }
            responderAddress = address;
        }
    }
}
