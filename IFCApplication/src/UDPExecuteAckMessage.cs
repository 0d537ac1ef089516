/*
 * Acknowledges an execute message by echoing its command and optional results as
 * command|result|result. The three constructors differ only in how results are given: as an array,
 * as one object, or not at all. Parse splits the text back apart.
 */
using System;
using System.Text;

namespace IFCApplication
{
    public class UDPExecuteAckMessage : UDPResponseMessage
    {
        string command;
        /// <summary>
        /// On the sending side only the array constructor fills this. After Parse it is an array,
        /// and it is empty when only the command arrived.
        /// </summary>
        string[] results;

        public string Command
        {
            get { return command; }
        }

        public string[] Results
        {
            get { return results; }
        }

        UDPExecuteAckMessage()
            : base(null,null)
        {
        }

        public UDPExecuteAckMessage(UDPExecuteMessage exmsg, string address, string command, object[] res)
            : base(exmsg, address)
        {
            this.command = command;
            if (res != null && res.Length > 0)
            {
                StringBuilder sb = new StringBuilder(command);
                
                results = new string[res.Length];
                // Results are written without escaping, unlike execute arguments. Example: command
                // RUN with results 1 and true gives RUN|1|True.
                for (int index = 0; index < res.Length; index++)
                {
                    if (sb.Length > 0)
                        sb.Append('|');
                    results[index] = res[index].ToString();
                    sb.Append(results[index]);
                }
                argumentContent = sb.ToString();
            }
            else
                argumentContent = command;
        }

        public UDPExecuteAckMessage(UDPExecuteMessage exmsg, string address, string command, object res)
            : base(exmsg, address)
        {
            this.command = command;
            if (res != null)
                argumentContent = command + "|" + res.ToString();
            else
                argumentContent = command;
        }

        public UDPExecuteAckMessage(UDPExecuteMessage exmsg, string address, string command)
            : base(exmsg, address)
        {
            this.command = command;
            argumentContent = command;
        }

        /// <summary>
        /// Everything after the first '|' becomes a result, in order.
        /// </summary>
        public static UDPExecuteAckMessage Parse(string text)
        {
            UDPExecuteAckMessage msg = new UDPExecuteAckMessage();
            msg.ParseHeader(text);

            string[] argsParts = msg.argumentContent.Split('|');
            msg.command = argsParts[0];
            msg.results = new string[argsParts.Length - 1];
            for (int index = 0; index < msg.results.Length; index++)
                msg.results[index] = argsParts[index + 1];
            return msg;
        }


    }
}
