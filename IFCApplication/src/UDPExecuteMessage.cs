/*
 * Request to run a command on a target, which defaults to *, carried as the argument text
 * command|target|arg|arg. Only the arguments are escaped, so command and target travel as given.
 * Parse restores all three and unescapes the arguments. The three constructors differ in how
 * arguments are given: as an array, as one object, or not at all.
 */
using System;
using System.Text;

namespace IFCApplication
{
    public class UDPExecuteMessage : UDPRequestMessage
    {
        string target = "*";
        string command;
        /// <summary>
        /// On the sender only the array constructor fills this. The single-object constructor
        /// writes its argument into the text but leaves this null.
        /// </summary>
        string[] arguments;

        public string Target
        {
            get { return target; }
            set { target = value; }
        }

        public string Command
        {
            get { return command; }
        }

        public string[] Arguments
        {
            get { return arguments; }
        }

        UDPExecuteMessage()
            : base(null)
        {
        }

        public UDPExecuteMessage(string address, string target, string command, object[] args)
            : base(address)
        {
            this.target = target;
            this.command = command;
            if (args != null && args.Length > 0)
            {
                // Example: command SET, target * and arguments a|b and 5 give SET|*|a%7Cb|5. The
                // builder starts non-empty, so a separator goes before every argument.
                StringBuilder sb = new StringBuilder(command + "|" + target);

                arguments = new string[args.Length];
                for (int index = 0; index < args.Length; index++)
                {
                    if (sb.Length > 0)
                        sb.Append('|');
                    arguments[index] = args[index].ToString();
                    sb.Append(Escape(arguments[index]));
                }
                argumentContent = sb.ToString();
            }
            else
                argumentContent = command + "|" + target;
        }

        public UDPExecuteMessage(string address, string target, string command, object arg)
            : base (address)
        {
            this.target = target;
            this.command = command;
            if (arg != null)
                argumentContent = command + "|" + target + "|" + Escape(arg);
            else
                argumentContent = command + "|" + target;
        }

        public UDPExecuteMessage(string address, string target, string command)
            : base(address)
        {
            this.target = target;
            this.command = command;
            argumentContent = command + "|" + target;
        }

        public static UDPExecuteMessage Parse(string text)
        {
            UDPExecuteMessage msg = new UDPExecuteMessage();
            msg.ParseHeader(text);

            string[] argsParts = msg.argumentContent.Split('|');
            msg.command = argsParts[0];
            msg.target = argsParts[1];
            // Needs at least the command and target parts. With only those two, Arguments is an
            // empty array rather than null.
            msg.arguments = new string[argsParts.Length - 2];
            for (int index = 0; index < msg.arguments.Length; index++)
                msg.arguments[index] = Unescape(argsParts[index + 2]);

            return msg;
        }


    }
}
