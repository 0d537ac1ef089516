/*
 * Extends SqlDatabase with an IFCContext constructor, chip definition loading, chip run updates
 * and activity logging. Its Open() and Open(string) are new overloads, not overrides, so a
 * SqlDatabase reference sees only the base's four-argument Open.
 */
using System;
using System.Data.SqlClient;

using IFCInterface;

namespace IFCApplication
{
  public class TopazDatabase : SqlDatabase
  {
    public TopazDatabase(IFCContext ctx)
    {
    }

    public void Open()
    {
    }

    public void Open(string address)
    {
    }

    public void LoadChipDefinitions()
    {
    }

    /// <summary>
    /// Script times are ints, estimated here and actual in the FID updates, while start times are
    /// DateTime.
    /// </summary>
    public void UpdateChipRunAfterLoad(ChipRun chipRun, int slaveIndex, string scriptName, DateTime startDateTime, int estimatedScriptTime)
    {
    }

    public void UpdateChipRunFIDStart(ChipRun chipRun, int slaveIndex, string barcode, string chipType, DateTime fidStartDateTime)
    {
    }

    public void UpdateChipRunFIDEnd(ChipRun chipRun, int slaveIndex, string barcode, string chipType, int actualScriptTime)
    {
    }

    public void UpdateChipRunAfterFID(ChipRun chipRun, int slaveIndex, string barcode, string chipType, DateTime fidStartDateTime, int actualScriptTime)
    {
    }

    public void LogActivity(User user, Script script, string barcode, ChipRun chipRun, string deviceSerialNumber, DateTime dateTime)
    {
    }
  }
}
