/*
 * Shared state for a run: the executor, GUI, IFC and script environment, version strings, plate
 * and barcode flags, the current script with its progress and step, timings, chip status, errors
 * and messages, and pause and abort requests. It also holds saved state and configurations, the
 * script runtime and server, the database, plate adaptors, run counters and the self-calibration
 * date. Nearly every property has only an empty setter; the few getters return defaults, and the
 * four methods are empty.
 */
using System;
using System.Collections.Generic;

using IFCInterface;

namespace IFCApplication
{
  public class IFCContext
  {
    public IFCContext()
    {
    }

    public IFCExecutor Executor { set {} }
    public GUI GUI { set {} }
    public IFCBase IFC { set {} }
    public ScriptEnvironment ScriptEnvironment { set {} }

    public bool IsBusy { set {} }

    public string BoardSerialNumber { set {} }
    public string FirmwareVersion { set {} }
    public string SoftwareVersion { set {} }

    public bool IsPlateIn { set {} }
    public bool IsInterfacePlateIn { set {} }

    public bool SkipBarcodeScan { set {} }
    public string ManualBarcode { set {} }
    public string CurrentBarcode { set {} }

    public Script CurrentScript { set {} }
    public float ScriptProgress { set {} }
    public float StepProgress { set {} }
    public ScriptStepDescription CurrentScriptStepDescription { set {} }

    /// <summary>
    /// LastPauseTime is a DateTime like the times above, while the two cumulated pause values below
    /// are ints.
    /// </summary>
    public DateTime ScriptStartTime { set {} }
    public DateTime StepStartTime { set {} }
    public DateTime ScriptEndTime { set {} }
    public DateTime StepEndTime { set {} }
    public DateTime LastPauseTime { set {} }
    public int CumulatedPauseTime { set {} }
    public int CumulatedStepPauseTime { set {} }

    public ChipStatus CurrentChipStatus { set {} }

    public Exception LastException { set {} }
    public string LastError { set {} }
    /// <summary>
    /// Errors can only be set and ScriptMessages only read, so they are separate lists;
    /// ScriptMessages returns null.
    /// </summary>
    public List<string> Errors { set {} }
    public List<string> ScriptMessages { get {return default(System.Collections.Generic.List<System.String>);} }
    public bool HasSelfTestErrors { set {} }
    public string LastErrorTitle { set {} }

    public bool IsPauseRequested { set {} }
    public bool IsAbortRequested { set {} }

    public IFCState IFCState { set {} }
    public SleepAsyncOperationResult CurrentSleepOperation { set {} }

    public SoftwareConfiguration SoftwareConfiguration { set {} }
    public NetworkConfiguration NetworkConfiguration { set {} }
    public HardwareConfiguration HardwareConfiguration { set {} }

    /// <summary>
    /// The same decimal is taken by IFCServerBase.SetRegulatorRampRate and held as
    /// SoftwareConfiguration.DefaultRegulatorRampRate.
    /// </summary>
    public decimal RegulatorRampRate { set {} }

    public ScriptEngine.Runtime ScriptRuntime { get {return default(ScriptEngine.Runtime);} }
    public IFCServerBase ScriptIFCServer { set {} }
    public ScriptTimeEstimator TimeEstimator { set {} }

    public TopazDatabase TopazDatabase { get {return default(IFCApplication.TopazDatabase);} }
    public List<PlateAdaptor> PlateAdaptors { get {return default(System.Collections.Generic.List<IFCApplication.PlateAdaptor>);} }

    public bool MonitorReadPressure { set {} }

    public int CurrentScriptRunCount { set {} }
    public int CurrentScriptRunCountSinceCleaning { set {} }
    public int CurrentScriptRunCountSincePurging { set {} }

    public bool ForceInterfacePlateCleaning { set {} }
    public bool ForceSystemPurge { set {} }
    /// <summary>
    /// Both getters return false whatever was assigned to ForceInterfacePlateCleaning or
    /// ForceSystemPurge.
    /// </summary>
    public bool InterfacePlateCleaningRequired { get {return default(System.Boolean);} }
    public bool SystemPurgeRequired { get {return default(System.Boolean);} }

    public string LastSelfCalDate { set {} }
    /// <summary>
    /// DaysWithoutSelfCal returns 0 and SelfCalRequired returns false; LastSelfCalDate above is a
    /// string, not a DateTime.
    /// </summary>
    public int DaysWithoutSelfCal { get {return default(System.Int32);} }
    public bool SelfCalRequired { get {return default(System.Boolean);} }

    public void IncrementScriptRunCount()
    {
    }

    public void ResetScriptRunCount()
    {
    }

    public void ForceFullCleaning()
    {
    }

    public void CancelFullCleaning()
    {
    }
  }
}
