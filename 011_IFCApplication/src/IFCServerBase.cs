/*
 * Takes an AppContext and declares readiness, pause control, the regulator ramp rate, errors and
 * messages, pressure hold, short sleeps, logging, step display, and chip run timing and logging.
 * IFCContext holds one as ScriptIFCServer. Each method is virtual with an empty body, and IsReady
 * returns false.
 */
using System;

using IFCInterface;

namespace IFCApplication
{
  public class IFCServerBase
  {
    public IFCServerBase(AppContext ctx)
    {
    }

    public virtual bool IsReady { get {return default(bool);} }
    /// <summary>
    /// Script has a PauseDisabled flag of the same name, which ScriptManager.ReadHeaders sets from
    /// a "// PauseDisabled: true" header line.
    /// </summary>
    public bool PauseDisabled { set {} }

    public virtual void SetRegulatorRampRate(decimal rampRate)
    {
    }

    public virtual void AddError(string error)
    {
    }

    public virtual void AddMessage(string msg)
    {
    }

    public virtual void KeepPortPressurized()
    {
    }

    public virtual void QuickSleep(int milliseconds)
    {
    }

    public virtual void SubQuickSleep(int milliseconds)
    {
    }
    
    public virtual void LogWarning(string location, string message)
    {
    }

    public virtual void LogMessage(string location, string message)
    {
    }
    

    public virtual void Pause()
    {
    }

    /// <summary>
    /// UpdateStep and SetStep take the same three arguments as ScriptStepDescription's constructor.
    /// </summary>
    public virtual void UpdateStep(string bitmapPrefix, string name, int bitmapIndex)
    {
    }

    public virtual void UpdateStepName(string name)
    {
    }

    public virtual void SetStep(string bitmapPrefix, string name, int bitmapIndex)
    {
    }

    // Chip run

    public virtual void UpdateChipRunAfterLoad(DateTime loadTime, DateTime fidEstimatedTime)
    {
    }

    /// <summary>
    /// The TopazDatabase methods of the same names also take the ChipRun, slave index, barcode and
    /// chip type; only the times are passed here.
    /// </summary>
    public virtual void UpdateChipRunAfterFID(DateTime fidStartTime, DateTime fidEndTime)
    {
    }
    
    public virtual void UpdateChipRunFIDStart(DateTime fidStartTime)
    {
    }

    public virtual void UpdateChipRunFIDEnd(DateTime fidEndTime)
    {
    }

    /// <summary>
    /// The four chip run log methods take no arguments.
    /// </summary>
    public virtual void LogChipRunStart()
    {
    }

    public virtual void LogChipRunEnd()
    {
    }

    public virtual void LogChipRunError()
    {
    }

    public virtual void LogChipRunAbort()
    {
    }
  }
}
