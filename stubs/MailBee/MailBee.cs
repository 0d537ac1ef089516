// Stand-in for MailBee (a commercial mail library, not served by any registry): only the members
// MailSender calls, handing the mail on to System.Net.Mail.SmtpClient. The licence keys are kept
// as given; this stand-in has no licence logic.
using System;
using System.Collections.Generic;

namespace MailBee
{
    /// <summary>
    /// Keeps each licence key only as a static field that nothing here reads; Smtp.Send copies its
    /// MailMessage into a System.Net.Mail message, sends it through the first entry of SmtpServers
    /// on the calling thread, and reports failure only through its return value and
    /// GetErrorDescription.
    /// </summary>
    public static class Powerup
    {
        public static string LicenseKey;
    }
}

namespace MailBee.Pop3Mail
{
    public static class Pop3
    {
        public static string LicenseKey;
    }
}

namespace MailBee.ImapMail
{
    public static class Imap
    {
        public static string LicenseKey;
    }
}

namespace MailBee.AntiSpam
{
    public static class BayesFilter
    {
        public static string LicenseKey;
    }
}

namespace MailBee.Security
{
    public enum SslStartupMode
    {
        Manual,
        UseStartTls
    }

    public enum SecurityProtocol
    {
        Auto
    }
}

namespace MailBee.Mime
{
    public class EmailAddress
    {
        public string Email;

        public EmailAddress(string email)
        {
            Email = email;
        }
    }

    public class EmailAddressCollection : List<EmailAddress>
    {
        /// <summary>Adds each address of a comma or semicolon separated list.</summary>
        public void AddFromString(string addresses)
        {
            foreach (string a in addresses.Split(new char[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries))
                if (a.Trim().Length > 0)
                    Add(new EmailAddress(a.Trim()));
        }
    }

    public class MailMessage
    {
        public EmailAddress From;
        public EmailAddressCollection To = new EmailAddressCollection();
        public string Subject;
        public string BodyPlainText;
    }
}

namespace MailBee.SmtpMail
{
    using MailBee.Mime;
    using MailBee.Security;

    public class SmtpServer
    {
        public string Name;
        public string AccountName;
        public string Password;
        public int Port = 25;
        public SslStartupMode SslMode = SslStartupMode.Manual;
        public SecurityProtocol SslProtocol = SecurityProtocol.Auto;

        public SmtpServer(string name, string accountName, string password)
        {
            Name = name;
            AccountName = accountName;
            Password = password;
        }
    }

    public class Smtp
    {
        public static string LicenseKey;

        public bool RaiseEventsViaMessageLoop;
        public List<SmtpServer> SmtpServers = new List<SmtpServer>();
        public MailMessage Message = new MailMessage();

        volatile bool isBusy;
        string errorDescription;

        public bool IsBusy
        {
            get { return isBusy; }
        }

        public void ResetMessage()
        {
            Message = new MailMessage();
        }

        public string GetErrorDescription()
        {
            return errorDescription;
        }

        /// <summary>
        /// Sends Message through the first server; STARTTLS when its SslMode is UseStartTls.
        /// Returns false and keeps the error description when the send fails.
        /// </summary>
        public bool Send()
        {
            isBusy = true;
            try
            {
                SmtpServer server = SmtpServers[0];
                using (System.Net.Mail.MailMessage mail = new System.Net.Mail.MailMessage())
                using (System.Net.Mail.SmtpClient client = new System.Net.Mail.SmtpClient(server.Name, server.Port))
                {
                    mail.From = new System.Net.Mail.MailAddress(Message.From.Email);
                    foreach (EmailAddress to in Message.To)
                        mail.To.Add(to.Email);
                    mail.Subject = Message.Subject;
                    mail.Body = Message.BodyPlainText;
                    client.EnableSsl = server.SslMode == SslStartupMode.UseStartTls;
                    if (!String.IsNullOrEmpty(server.AccountName))
                        client.Credentials = new System.Net.NetworkCredential(server.AccountName, server.Password);
                    client.Send(mail);
                }
                errorDescription = null;
                return true;
            }
            catch (Exception ex)
            {
                errorDescription = ex.Message;
                return false;
            }
            finally
            {
                isBusy = false;
            }
        }
    }
}
