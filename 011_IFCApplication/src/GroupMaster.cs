/*
 * A group member that also lists SlaveIFC objects; the Slaves getter returns null.
 */
using System.Collections.Generic;

namespace IFCApplication
{
  public class GroupMaster : GroupMember
  {
    public GroupMaster()
    {
    }

    public List<SlaveIFC> Slaves { get {return default(System.Collections.Generic.List<IFCApplication.SlaveIFC>);} }
  }
}
