/*
 * Loads and saves TCP/IP settings for one network adapter through the registry key in
 * RegistryRoot. Load builds an instance from whichever value set matches the stored DHCP flag. The
 * caller edits the properties and then calls Apply, which writes them back, asks
 * User32.SaveRegistry to persist them and waits one second. No state is shared between instances
 * except the static registry path.
 */
using System;
using System.Net;
using Microsoft.Win32;
using IFCApplication.Native;

namespace IFCApplication
{
    public class NetworkSetting
    {
        private static string AdapterName = "RTL81392";
        private static string RegistryRoot = @"HKEY_LOCAL_MACHINE\Comm\PCI\RTL81392\Parms\TCPIP";
        private static bool useRegistry = true;

        private OpenNETCF.Net.NetworkInformation.INetworkInterface net;
        private IPAddress ipAddress;
        private IPAddress mask;
        private IPAddress dns;
        private bool enableDHCP;
        private IPAddress gateway;

        public IPAddress IPAddress
        {
            get { return ipAddress; }
            set { ipAddress = value;} 
        }

        public bool EnableDHCP 
        {
            get { return enableDHCP; }
            set { enableDHCP = value;}
        }

        public IPAddress Mask
        {
            get { return mask;}
            set { mask = value;}
        }

        public IPAddress DNS
        {
            get { return dns; }
            set { dns = value; }
        }

        public IPAddress Gateway
        {
            get { return gateway; }
            set { gateway = value; }
        }

        public static NetworkSetting Load()
        {
            NetworkSetting networkSetting = new NetworkSetting();
            // A missing EnableDHCP value falls back to 0, so the adapter is read as statically
            // configured.
            networkSetting.enableDHCP = (int)Registry.GetValue(RegistryRoot, "EnableDHCP", 0) > 0 ? true : false;
            if (networkSetting.enableDHCP)
            {
                // just keep track of current in case already DHCP
                networkSetting.ipAddress = IPAddress.Parse((string)Registry.GetValue(RegistryRoot, "DhcpIPAddress", "0.0.0.0"));
                networkSetting.mask = IPAddress.Parse((string)Registry.GetValue(RegistryRoot, "DhcpSubnetMask", "0.0.0.0"));
                // Only the first DNS entry is kept, and an empty or missing list leaves DNS null
                // instead of a zero address.
                string[] dns = (string[])Registry.GetValue(RegistryRoot, "DhcpDNS", new string[] { });
                if (dns.Length > 0)
                {
                    networkSetting.dns = IPAddress.Parse(dns[0]);
                }
                else
                {
                    networkSetting.dns = null;
                }
                string[] dhcpGateways = (string[])Registry.GetValue(RegistryRoot, "DhcpDefaultGateway", new string[] { });
                networkSetting.gateway = dhcpGateways.Length > 0 ? IPAddress.Parse(dhcpGateways[0]) : null;
            }
            else
            {
                // Static values are multi-strings, so only the first entry is used. For example,
                // an IpAddress list with two entries yields just the first one.
                string[] ipaddresses = (string[])Registry.GetValue(RegistryRoot, "IpAddress", new string[] { });
                if (ipaddresses.Length > 0)
                {
                    networkSetting.ipAddress = IPAddress.Parse(ipaddresses[0]);
                }
                else
                {
                    networkSetting.ipAddress = new IPAddress(0);
                }
                string[] subnets = (string[])Registry.GetValue(RegistryRoot, "Subnetmask", new string[] { });
                if (subnets.Length > 0)
                {
                    networkSetting.mask = IPAddress.Parse(subnets[0]);
                }
                else
                {
                    networkSetting.mask = new IPAddress(0);
                }

                string[] dnss = (string[])Registry.GetValue(RegistryRoot, "DNS", new string[] { });
                if (dnss.Length > 0)
                {
                    networkSetting.dns = IPAddress.Parse(dnss[0]);
                }
                else
                {
                    networkSetting.dns = null;
                }
                string[] gateways = (string[])Registry.GetValue(RegistryRoot, "DefaultGateway", new string[] { });
                // A missing gateway stays null, which Apply reads as "leave DefaultGateway
                // untouched".
                networkSetting.gateway = gateways.Length > 0 ? IPAddress.Parse(gateways[0]) : null;
            }
            return networkSetting;
        }

        public void Apply()
        {
            // do not assume that a 0 setting is dhcp, could be they do not want DHCP!
            Registry.SetValue(RegistryRoot, "EnableDHCP", enableDHCP ? 1 : 0, RegistryValueKind.DWord);
            // Turning DHCP on clears the static IpAddress, Subnetmask and DNS lists.
            // DefaultGateway is not cleared, and the IPAddress, Mask and DNS properties are
            // ignored.
            if (enableDHCP)
            {
                Registry.SetValue(RegistryRoot, "IpAddress", new string[] { }, RegistryValueKind.MultiString);
                Registry.SetValue(RegistryRoot, "Subnetmask", new string[] { }, RegistryValueKind.MultiString);
                Registry.SetValue(RegistryRoot, "DNS", new string[] { }, RegistryValueKind.MultiString);
            }
            else
            {
                // Null fields are skipped, so the registry keeps whatever value it already had for
                // them.
                if (ipAddress != null)
                {
                    Registry.SetValue(RegistryRoot, "IpAddress", new string[] { ipAddress.ToString() }, RegistryValueKind.MultiString);
                }
                if (mask != null)
                {
                    Registry.SetValue(RegistryRoot, "Subnetmask", new string[] { mask.ToString() }, RegistryValueKind.MultiString);
                }
                if (dns != null)
                {
                    Registry.SetValue(RegistryRoot, "DNS", new string[] { dns.ToString() }, RegistryValueKind.MultiString);
                }
                else
                {
                    // DNS is the exception: a null DNS writes an empty list and removes any
                    // previous static DNS.
                    Registry.SetValue(RegistryRoot, "DNS", new string[] {}, RegistryValueKind.MultiString);
                }
                if (gateway != null)
                {
                    Registry.SetValue(RegistryRoot, "DefaultGateway", new string[] { gateway.ToString() }, RegistryValueKind.MultiString);
                }
            }
            // The values above are already in the registry when this runs, and a false result from
            // SaveRegistry only raises the exception without undoing them.
            if (!User32.SaveRegistry())
            {
                throw new ApplicationException("Unable to apply network settings");
            }

            // Blocks the calling thread for one second after a successful save.
            System.Threading.Thread.Sleep(1000);
        }
    }
}
