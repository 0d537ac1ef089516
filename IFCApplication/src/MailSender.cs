/*
 * Sends plain-text email through one SMTP connection object that every instance shares, either at
 * once on the caller's thread or by queueing it for a background thread. SendMail first makes sure
 * the shared connection points at the host, account, password and port currently set in the
 * properties. It then either sends under a lock on that connection, or enqueues a copy of the
 * message and starts the sender thread on first use. The sender thread drains the queue one
 * message at a time and records each outcome in lastSendSuccess and lastError. SMS goes out as
 * email to an address built from a per-carrier template.
 */
using System;
using System.Collections.Generic;
using MailBee;
using MailBee.ImapMail;
using MailBee.Mime;
using MailBee.Pop3Mail;
using MailBee.SmtpMail;
using MailBee.Security;
using MailBee.AntiSpam;

namespace IFCApplication
{
    public class MailSender
    {
        /// <summary>
        /// Snapshot of one queued message, copied from SendMail's arguments and the From property
        /// when it is queued, so later property changes do not alter it.
        /// </summary>
        public class Email
        {
            public string To;
            public string Subject;
            public string Body;
            public string From;
        }

        AppContext context;
        string serverName;
        string username;
        string password;
        /// <summary>
        /// In SendMail, port 25 selects manual TLS start and any other port switches the connection
        /// to STARTTLS.
        /// </summary>
        int serverPort = 25;
        string from;
        /// <summary>
        /// Static, so the connection and its server entry are shared by every MailSender; SendMail
        /// creates it on the first call, and both send paths lock on it.
        /// </summary>
        static Smtp mailer;
        static SmtpServer server;
        string lastError;
        /// <summary>
        /// Reset to false each time a message is queued and set by the sender thread after each
        /// attempt, so it reflects only the latest queued send.
        /// </summary>
        public bool lastSendSuccess;
        /// <summary>
        /// Maps each carrier to an address template in which the phone number replaces the {0}
        /// placeholder.
        /// </summary>
        Dictionary<CellularProviders, string> providerMails = new Dictionary<CellularProviders, string>() ;
        /// <summary>
        /// Holds messages waiting for SendThread; every access takes a lock on the queue itself.
        /// </summary>
        Queue<Email> toSend = new Queue<Email>();
        /// <summary>
        /// Created and started by the first asynchronous SendMail and never replaced; as a
        /// background thread it does not keep the process alive.
        /// </summary>
        System.Threading.Thread sendThread;

        public string ServerName
        {
            get { return serverName;  }
            set { serverName = value; }
        }

        public int ServerPort
        {
            get { return serverPort; }
            set { serverPort = value; }
        }

        public string Username
        {
            get { return username; }
            set { username = value; }
        }

        public string Password
        {
            get { return password; }
            set { password = value; }
        }

        public string From
        {
            get { return from; }
            set { from = value; }
        }

		public string LastError
		{
			get { return lastError; }
		}

        /// <summary>
        /// Sets the mail library's license keys, which are static and so apply to the whole
        /// process, then fills the carrier template table.
        /// </summary>
        public MailSender(AppContext context)
        {
            Pop3.LicenseKey = "YOUR-MAILBEE-LICENSE-KEY";
            Imap.LicenseKey = "YOUR-MAILBEE-LICENSE-KEY";
            Smtp.LicenseKey = "YOUR-MAILBEE-LICENSE-KEY";
            Powerup.LicenseKey = "YOUR-MAILBEE-LICENSE-KEY";
            BayesFilter.LicenseKey = "YOUR-MAILBEE-LICENSE-KEY";

            this.context = context;

            providerMails.Add(CellularProviders.Tmobile, @"{0}@tmomail.net");
            providerMails.Add(CellularProviders.VirginMobile, @"{0}@vmobl.com");
            providerMails.Add(CellularProviders.Cingular, @"{0}@cingularme.com");
            providerMails.Add(CellularProviders.Sprint, @"{0}@messaging.sprintpcs.com");
            providerMails.Add(CellularProviders.Verizon, @"{0}@vtext.com");
            providerMails.Add(CellularProviders.Nextel, @"{0}@messaging.nextel.com");
            providerMails.Add(CellularProviders.Att, @"{0}@txt.att.net");
            providerMails.Add(CellularProviders.Alltel, @"{0}@message.alltel.com");
            providerMails.Add(CellularProviders.MetroPCS, @"{0}@MyMetroPcs.com");
            providerMails.Add(CellularProviders.SFR, @"{0}@sfr.fr");
            providerMails.Add(CellularProviders.Orange, @"{0}@orange.net");
        }

        /// <summary>
        /// An asynchronous call returns true as soon as the message is queued, before any delivery
        /// attempt. A synchronous call returns the library's send result and stores the error text
        /// when it fails.
        /// </summary>
        public bool SendMail(string address, string subject, string message, bool async)
        {
            if (mailer == null)
            {
                mailer = new Smtp();
                mailer.RaiseEventsViaMessageLoop = false;
            }

            // Only the first configured server is compared. A new entry replaces it when host,
            // account, password or port differs, so a changed property takes effect on the next
            // send.
            SmtpServer oldServer = mailer.SmtpServers.Count > 0 ? mailer.SmtpServers[0] : null;
            if (oldServer == null || oldServer.Name != serverName || oldServer.AccountName != username ||
                oldServer.Password != password || oldServer.Port != serverPort)
            {
                if (oldServer != null)
                    mailer.SmtpServers.Clear();
                server = new SmtpServer(serverName, username, password);
                server.AccountName = username;
                server.Password = password;
                server.Port = serverPort;
                // Example: port 587 gives STARTTLS, and port 25 gives manual mode.
                if (serverPort != 25)
                    server.SslMode = SslStartupMode.UseStartTls;
                else
                    server.SslMode = SslStartupMode.Manual;
                
                server.SslProtocol = SecurityProtocol.Auto;
                mailer.SmtpServers.Add(server);
            }

            try
            {
                if (async)
                {
                    lastSendSuccess = false;
                    Email em = new Email();
                    em.From = from;
                    em.Body = message;
                    em.To = address;
                    em.Subject = subject;
                    lock (toSend)
                        toSend.Enqueue(em);
                    if (sendThread == null)
                    {
                        sendThread = new System.Threading.Thread(SendThread);
                        sendThread.IsBackground = true;
                        sendThread.Start();
                    }
                    return true;
                }
                else
                {
                    // The lock keeps this send from interleaving with the sender thread, which
                    // builds its message on the same shared object.
                    lock (mailer)
                    {
                        mailer.ResetMessage();
                        // With no From set, the account name is used as the sender address.
                        if (String.IsNullOrEmpty(from))
                        {
                            mailer.Message.From = new MailBee.Mime.EmailAddress(username);
                        }
                        else
                        {
                            mailer.Message.From = new MailBee.Mime.EmailAddress(from);
                        }
                        mailer.Message.To.AddFromString(address);
                        mailer.Message.Subject = subject;
                        mailer.Message.BodyPlainText = message;
                        if (mailer.Send())
                        {
                            return true;
                        }
                        else
                        {
                            lastError = mailer.GetErrorDescription();
                            return false;
                        }
                    }
                }
            }
			catch (Exception)
            {
				lastError = mailer.GetErrorDescription();
                return false;
            }
        }

        /// <summary>
        /// Runs forever. Each pass dequeues one message under the queue lock, waits in one-second
        /// steps while the connection is busy, then builds and sends the message under the
        /// connection lock. An empty queue makes it sleep five seconds, so a newly queued message
        /// can wait that long. Exceptions are caught for each pass, so the loop keeps going.
        /// </summary>
        public void SendThread()
        {
            lastSendSuccess = false;
            while (true)
            {
                try
                {
                    Email email = null;
                    lock (toSend)
                    {
                        if (toSend.Count > 0)
                            email = toSend.Dequeue();
                    }
                    if (email != null)
                    {
                        while (mailer.IsBusy)
                            System.Threading.Thread.Sleep(1000);
                        lock (mailer)
                        {
                            mailer.ResetMessage();
                            if (String.IsNullOrEmpty(email.From))
                                mailer.Message.From = new MailBee.Mime.EmailAddress(username);
                            else
                                mailer.Message.From = new MailBee.Mime.EmailAddress(email.From);
                            mailer.Message.To.AddFromString(email.To);
                            mailer.Message.Subject = email.Subject;
                            mailer.Message.BodyPlainText = email.Body;
                            lastSendSuccess = mailer.Send();
                            if (!lastSendSuccess)
                                lastError = mailer.GetErrorDescription();
                        }
                    }
                    else
                    {
                        System.Threading.Thread.Sleep(5000);
                    }
                }
                catch (Exception)
                {
                    lastError = mailer.GetErrorDescription();
                    lastSendSuccess = false;
                }
            }
        }

        /// <summary>
        /// Sends to the carrier address built by the same rule as FormatSMSAddress. A provider
        /// missing from the table makes the dictionary lookup throw KeyNotFoundException before
        /// anything is sent.
        /// </summary>
        public bool SendSMS(string phoneNumber, CellularProviders provider, string subject, string message, bool async)
        {
            return SendMail(String.Format(providerMails[provider], phoneNumber), subject, message, async);
        }

        /// <summary>
        /// Example: the number 5551234567 is put in place of {0} in the chosen carrier's template.
        /// </summary>
        public string FormatSMSAddress(string phoneNumber, CellularProviders provider)
        {
            return String.Format(providerMails[provider], phoneNumber);
        }
    }
}
