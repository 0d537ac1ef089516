/*
 * Takes an AppContext and holds write-only mail server settings: name, port, user name, password
 * and sender. LastError returns null, SendThread is empty, and the nested Email class has only a
 * constructor.
 */
using System;
using System.Net.Sockets;

namespace IFCApplication
{
  public class MailSender
  {
    public MailSender(AppContext ctx)
    {
    }

    public string ServerName { set {} }
    public int ServerPort { set {} }
    public string Username { set {} }
    public string Password { set {} }
    public string From { set {} }

    public string LastError { get {return default(System.String);} }

    public void SendThread()
    {
    }

    public class Email
    {
      public Email()
      {
      }
    }
  }
}
