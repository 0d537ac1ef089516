/*
 * Base of GroupMaster and SlaveIFC, holding an IP address, name and serial number through
 * write-only setters.
 */
using System.Net;

namespace IFCApplication
{
  public class GroupMember
  {
    public GroupMember()
    {
    }

    public string IPAddress { set {} }
    public string Name { set {} }
    public string SerialNumber { set {} }
  }
}
