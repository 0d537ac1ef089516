/*
 * A UDP request carrying network name, chip and plate presence, idle flag, status, barcode, error,
 * times and script index, all write-only; AppContext.UpdateSlavePresences takes one.
 */
using System;

namespace IFCApplication
{
  public class UDPPresenceMessage : UDPRequestMessage
  {
    public string NetworkName { set {} }
    public bool IsChipPresent { set {} }
    public bool IsInterfacePlatePresent { set {} }
    public bool IsIdle { set {} }
    public SlaveStatus Status { set {} }
    public string ChipBarcode { set {} }
    public string LastError { set {} }

    public DateTime StartTime { set {} }
    public DateTime EndTime { set {} }

    public int ScriptIndex { set {} }
  }
}
