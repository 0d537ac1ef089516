/*
 * A group member with last-seen time and presence, lock state and lock request, chip and interface
 * plate presence, chip barcode, status, last error, script times, master and script index.
 * IsPresent returns false and every other property is write-only.
 */
using System;

namespace IFCApplication
{
  public class SlaveIFC : GroupMember
  {
    public SlaveIFC()
    {
    }

    public DateTime LastSeenAt { set {} }
    public bool IsPresent { get {return default(System.Boolean);} }

    public bool LastIsPresent { set {} }

    public bool IsLocked { set {} }
    public DateTime LastLockedAt { set {} }

    public bool RequestLock { set {} }

    public bool IsChipPresent { set {} }
    public string ChipBarcode { set {} }
    public bool IsInterfacePlatePresent { set {} }

    public SlaveStatus Status { set {} }
    public string LastError { set {} }

    public DateTime ScriptStartTime { set {} }
    public DateTime ScriptEndTime { set {} }

    public GroupMaster Master { set {} }

    public int ScriptIndex { set {} }
  }
}
