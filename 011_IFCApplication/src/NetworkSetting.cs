/*
 * An IP address, DHCP flag, subnet mask, DNS and gateway as System.Net.IPAddress values, with
 * write-only setters and an empty Apply.
 */
using System.Net;

namespace IFCApplication
{
  public class NetworkSetting
  {
    public NetworkSetting()
    {
    }

    public IPAddress IPAddress { set {} }
    public bool EnableDHCP { set {} }
    public IPAddress Mask { set {} }
    public IPAddress DNS { set {} }
    public IPAddress Gateway { set {} }

    public void Apply()
    {
    }
  }
}
