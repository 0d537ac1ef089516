/*
 * Serializable settings for the database address, mail server address, user name, password, sender
 * and port, and the unit's network name, each write-only. IPAddressValidator handles fields named
 * for the network name and both server addresses.
 */
using System;
using System.Xml.Serialization;

namespace IFCApplication
{
  [Serializable]
  public class NetworkConfiguration
  {
    public NetworkConfiguration()
    {
    }

    public string TopazDatabaseAddress { set {} }
    public string MailServerAddress { set {} }
    public string MailServerUsername { set {} }
    public string MailServerPassword { set {} }
    public string MailServerFrom { set {} }
    public int MailServerPort { set {} }
    public string NetworkName { set {} }
  }
}
