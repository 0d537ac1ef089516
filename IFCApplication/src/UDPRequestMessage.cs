/*
 * Base of every UDP message. It holds a numeric ID, the requester's address and a '|'-separated
 * argument text, and renders them as prefix;address;id;arguments. Subclasses fill argumentContent
 * in their constructors and read it back after ParseHeader, using Escape and Unescape for text
 * fields.
 */
using System;

namespace IFCApplication
{
    public class UDPRequestMessage
    {
        protected int id;
        protected string requesterAddress;
        protected string content;
        protected string argumentContent;

        /// <summary>
        /// Shared by all message types, responses included. The constructor increments before
        /// assigning, so the first message gets ID 2.
        /// </summary>
        protected static int currentID = 1;

        public int ID
        {
            get { return id; }
        }

        public string RequesterAddress
        {
            get { return requesterAddress; }
        }

        public virtual string Content
        {
            get
            {
                // The header is built once and cached, while the argument text is appended on
                // every read.
                if (content == null)
                    content = String.Format("{0};{1};{2}", UDPMessagePrefixes.GetPrefix(this.GetType()), requesterAddress, id);
                return String.Format("{0};{1}", content, argumentContent);
            }
        }

        public virtual void ParseHeader(string receivedString)
        {
            string[] parts = receivedString.Split(';');
            requesterAddress = parts[1];
            id = Int32.Parse(parts[2]);
            // An argument section exists only when there are exactly four parts, which holds
            // because text fields have ';' escaped.
            if (parts.Length == 4)
                argumentContent = parts[3];
        }

        /// <summary>
        /// A text field of the arguments, with the separators ';' and '|' (and '%') percent-encoded,
        /// so that a text holding them keeps the message's part counts.
        /// </summary>
        protected static string Escape(object field)
        {
            // '%' is encoded first so the later codes are not encoded again: 50%;x becomes
            // 50%25%3Bx. Unescape undoes the codes in reverse order, with '%25' last.
            return field == null ? null : field.ToString().Replace("%", "%25").Replace(";", "%3B").Replace("|", "%7C");
        }

        protected static string Unescape(string field)
        {
            return field.Replace("%7C", "|").Replace("%3B", ";").Replace("%25", "%");
        }

        public UDPRequestMessage(string address)
        {
            UDPRequestMessage.currentID++;
            id = UDPRequestMessage.currentID;
            requesterAddress = address;
        }
    }
}
