/*
 * Holds the network settings as a serializable object: the Topaz database address, the mail server
 * address, credentials, sender and port, and a network name. CreateDefaultConfiguration builds an
 * instance whose network name is derived from a machine type value read from the registry.
 */
using System;
using Microsoft.Win32;
using IFCInterface;


namespace IFCApplication
{
    [Serializable]
    public class NetworkConfiguration
    {
        private string topazDatabaseAddress;
        private string mailServerAddress;
        private string mailServerUsername;
        private string mailServerPassword;
        private string mailServerFrom;
        /// <summary>
        /// The mail server port defaults to 0 unless it is set.
        /// </summary>
        private int mailServerPort;
        private string networkName;
        public string TopazDatabaseAddress
        {
            get { return topazDatabaseAddress; }
            set { topazDatabaseAddress = value; }
        }
        public string MailServerAddress
        {
            get { return mailServerAddress; }
            set { mailServerAddress = value; }
        }
        public string MailServerUsername
        {
            get { return mailServerUsername; }
            set { mailServerUsername = value; }
        }
        public string MailServerPassword
        {
            get { return mailServerPassword; }
            set { mailServerPassword = value; }
        }
        public string MailServerFrom
        {
            get { return mailServerFrom; }
            set { mailServerFrom = value; }
        }
        public int MailServerPort
        {
            get { return mailServerPort; }
            set { mailServerPort = value; }
        }
        public string NetworkName
        {
            get { return networkName; }
            set
            {
                networkName = value;
            }
        }



        /// <summary>
        /// The database address stays null. When the registry key exists but has no MachineType
        /// value, the default given to GetValue is used. When the key is absent, GetValue returns
        /// null and NetworkName stays null. Otherwise the name is the lowercased type plus "-1", so
        /// a type of "AB" gives "ab-1".
        /// </summary>
        public static NetworkConfiguration CreateDefaultConfiguration()
        {
            NetworkConfiguration nc = new NetworkConfiguration();
            nc.topazDatabaseAddress = null;
           string type =  (string)Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Pelmemex\IFCApplication", "MachineType", "MX");
          if (type != null)
              nc.NetworkName = type.ToLower() + "-1";
            return nc;
        }




    }

}
