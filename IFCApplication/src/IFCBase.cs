/*
 * Serves as the base environment for the instrument controller: it looks up hardware components by
 * name, checks 16-bit RFID records against a CRC16, writes run information to the chip's RFID tag,
 * and prepares scripts to run. Self test, system cleaning and user scripts all pass through the
 * same three steps: compile, bind the IFC server as the script constant "ifc" and run the domain,
 * then estimate the run time. Any failing step records the error in the shared AppContext and
 * queues an error event. Success resets the timing fields and queues LoadIFCState. It also runs a
 * pausable sleep on a one-shot timer, loads and saves the XML configuration files, and leaves many
 * virtual hooks empty for subclasses.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;
using System.Xml.Serialization;

using Microsoft.Win32;

using ScriptEngine;
using StateMachine;
using AutomationInterface;
using IFCInterface;

namespace IFCApplication
{
    /// <summary>
    /// Holds no results of its own: each method reads and writes the shared AppContext and reports
    /// its outcome by queueing a state-machine event through AppendEvent.
    /// </summary>
    public class IFCBase : AsynchronousEnvironment
    {
        protected AppContext context;
        /// <summary>
        /// Created lazily by Sleep or ResumeSleep and then reused; it is always armed with period
        /// -1, so it fires once per arming.
        /// </summary>
        private Timer sleepTimer;
        protected HardwareConfiguration config;

        #region Pneumatic Management
        /// <summary>
        /// Set only by KeepPortPressurized and never cleared in this class.
        /// </summary>
        protected bool keepPortPressurized;
        #endregion

        #region RFID Management
        /// <summary>
        ///   The CRC16 computation engine will be stored in an instance of this object.
        /// </summary>
        private Crc16 CRC16;

        /// <summary>
        ///   The RFID record checksum and expected checksum.
        /// </summary>
        protected UInt16 RFIDCRCData;
        protected UInt16 RFIDCRCCheckSum;
        protected Int32 RFIDCRCDataAddress;
        protected Int32 RFIDCRCCheckSumAddress;
        #endregion

        /// <summary>
        /// Filled by GetInstruSerials, usually as six zero-padded characters; LogChipRunRFID
        /// appends two more characters to it before writing the Log block.
        /// </summary>
        protected string instSerials;

        #region Constructor

        /// <summary>
        /// Only stores the context and creates the CRC engine; the hardware configuration in config
        /// is not set here.
        /// </summary>
        public IFCBase(AppContext context)
        {
            this.context = context;
            CRC16 = new Crc16();
        }

        #endregion

        public void KeepPortPressurized()
        {
            keepPortPressurized = true;
        }

        /// <summary>
        /// Each Find method passes the name straight to the hardware configuration held in config,
        /// so config must be assigned before any lookup.
        /// </summary>
        public PressureRegulator FindRegulator(string name)
        {
            return config.FindRegulator(name);
        }

        public PressureSensor FindPressureSensor(string name)
        {
            return config.FindPressureSensor(name);
        }

        public TemperatureSensor FindTemperatureSensor(string name)
        {
            return config.FindTemperatureSensor(name);
        }

        public Valve FindValve(string name)
        {
            return config.FindValve(name);
        }

        public Isolator FindIsolator(string name)
        {
            return config.FindIsolator(name);
        }

        public PinActuator FindPin(string name)
        {
            return config.FindPin(name);
        }

        /// <summary>
        /// Returns null when the hardware configuration has no RFID section, and does not query the
        /// configuration in that case.
        /// </summary>
        public RFIDRecordSegment FindRFIDSegment(string name)
        {
            if (config.RFID != null)
                return config.RFID.FindSegment(name);
            return null;
        }

        public RFIDRecordBlock FindRFIDBlock(string name)
        {
            if (config.RFID != null)
                return config.RFID.FindBlock(name);
            return null;
        }

        /// <summary>
        /// The comparison ignores case, so a name "Valve1" matches an object named "VALVE1".
        /// </summary>
        public bool IsNameMatch(IFCInterface.IFCObject obj, string name)
        {
            return String.Compare(obj.Name, name, true) == 0;
        }

        #region RFID CRC16 Calculation
        /// <summary>
        /// Recomputes the CRC16 of the 16-bit record and reports whether it equals the stored
        /// checksum.
        /// </summary>
        public bool IsCorrectRFIDCRC16(UInt16 record, UInt16 checksum)
        {
            UInt16 computedCRC = CRC16.ComputeChecksum(record);

            if (computedCRC == checksum)
                return true;
            else
                return false;
        }

        public UInt16 CalculateRFIDCRC16(UInt16 record)
        {
            return CRC16.ComputeChecksum(record);
        }
        #endregion

        /// <summary>
        /// Takes the text after the last hyphen of the configured serial number and left-pads it
        /// with zeros to six characters. For "ABC-123", lastIndex is 3, the tail is "123", and the
        /// result is "000123". It throws when there is no hyphen (index -1) or the hyphen is the
        /// first character. Tails longer than six characters are kept whole, and a null serial
        /// number gives "000000".
        /// </summary>
        public void GetInstruSerials()
        {
            if (context.SoftwareConfiguration.SerialNumber != null)
            {
                string fullString = context.SoftwareConfiguration.SerialNumber;
                int lastIndex = fullString.LastIndexOf('-');
                if (lastIndex <= 0 || lastIndex >= fullString.Length)
                {
                    throw new Exception("Invalide formate of instrument serial number!");
                }
                // The length runs to the end of the string; a trailing hyphen yields an empty
                // tail, which the loop below pads to "000000".
                instSerials = fullString.Substring(lastIndex + 1, fullString.Length - lastIndex - 1);
                int i = instSerials.Length; int position = 0;
                // Inserting each zero at an advancing position still pads on the left, because
                // every inserted character is a zero placed ahead of the original tail.
                while (i < 6)
                {
                    instSerials = instSerials.Insert(position, "0");
                    i++; position++;
                }
            }
            else
            {
                instSerials = "000000";
            }
        }

        /// <summary>
        /// Returns silently when there is no RFID hardware, no chip status, no chip serials, no
        /// barcode, or no plate in place. Otherwise it writes the barcode into the Serials block
        /// for the current wash, then writes the Log block.
        /// </summary>
        public void LogChipRunRFID()
        {
            if (context.HardwareConfiguration.RFID == null)
                return;
            if (context.CurrentChipStatus == null)
                return;
            if (context.CurrentChipStatus.Serials == null
                || context.CurrentBarcode == null
                || context.IsPlateIn == false)
                return;

            try
            {
                // Logging the run number with serials number
                if (context.CurrentChipStatus.CurrentWash > 0 &&
                   context.CurrentChipStatus.CurrentWash < 8) // Present only V2 chips, so between 1 and 7
                { 
                    int i = context.CurrentChipStatus.CurrentWash;
                    ReadRFIDBlock("Serials", i); // We need to read this block before writting, so if we need to rewrite the same record again, there is no problem.
                    WriteRFID("Serials", context.CurrentBarcode, i);
                }

                // The Log value is the instrument serial plus the script index as uppercase hex
                // with at least two digits. For "000123" and index 10 it is "0001230A"; an index
                // of 300 gives "12C" and so a longer value; an index of 0 or below gives "00".
                string serials = instSerials;
                if (context.CurrentChipStatus.ScriptIndex > 0)
                {
                    string str = context.CurrentChipStatus.ScriptIndex.ToString("X2");
                    serials += str;
                }
                else
                {
                    serials += "00";
                }

                WriteRFID("Log", serials);
            }
            catch (Exception e)
            {
                // Errors are only logged, so a failed RFID access never propagates to the caller.
                Logger.Log.AppendError("LogChipRunRFID: Unable to access RFID: " + e.Message);
            }
        }

        #region PreCheck RFID

        /// <summary>
        /// Refreshes the chip status from the tag. The ExpireDate block is read as two digits, two
        /// digits and four digits, so "12345678" gives 12, 34 and 5678. Any failure sets ReadError
        /// and keeps the message, including a short or non-numeric block. In this class
        /// ReadRFIDBlock returns null, which makes the parse throw unless a subclass overrides the
        /// reads.
        /// </summary>
        public virtual void UpdateChipStatusFromRFID()
        {
            try
            {
                // ReadAllChipStatus must move at the very beginning of this method
                // because it creates the object for CurrentChipStatus
                ReadAllChipStatus();

                context.CurrentChipStatus.Serials = ReadRFIDBlock("Serials", 0);
      
                string str = null;
                str = ReadRFIDBlock("ExpireDate");
                context.CurrentChipStatus.ExpireDate = int.Parse(str.Substring(0, 2));
                context.CurrentChipStatus.ExpireMonth = int.Parse(str.Substring(2, 2));
                context.CurrentChipStatus.ExpireYear = int.Parse(str.Substring(4, 4));

                context.CurrentChipStatus.ReadError = false;
            }
            catch (Exception e)
            {
                context.CurrentChipStatus.ReadError = true;
                context.CurrentChipStatus.LastError = e.Message;
            }
        }

        #endregion

        /// <summary>
        /// Stores the full exception text, not just its message, so the log and LastError include
        /// the stack trace before MajorError is queued.
        /// </summary>
        public virtual void HandleException(string errorTitle, Exception ex)
        {
            context.LastException = ex;
            context.LastError = ex.ToString();
            context.LastErrorTitle = errorTitle;
            Logger.Log.AppendError(String.Format("Major error - {0}\n{1}", errorTitle, context.LastError));
            AppendEvent(IFCEvents.MajorError);
        }

        public virtual void Boot() { }

        /// <summary>
        /// Clears the busy flag set by PrepareSelfTest, then queues SaveIFCState if the executor is
        /// ready or IFCStateSaved if it is not.
        /// </summary>
        public virtual void FinishSelfTest()
        {
            Free();
            if (context.Executor.IsReadyForOperation)
                AppendEvent(IFCEvents.SaveIFCState);
            else
                AppendEvent(IFCEvents.IFCStateSaved);
        }

        /// <summary>
        /// The self test passes only if the script run left context.Errors empty; on a pass the
        /// date string is stored in the registry value SystemCheckDate. On a failure each error
        /// becomes a "  - message" line in LastError.
        /// </summary>
        public virtual void SelfTest()
        {
            if (context.Errors.Count == 0)
            {
                context.LastSelfCalDate = DateTime.Now.Date.ToShortDateString();
                Registry.SetValue(PathManager.RegistryRoot, "SystemCheckDate", context.LastSelfCalDate, RegistryValueKind.String);
                AppendEvent(IFCEvents.SelfTestDone);
            }
            else
            {
                StringBuilder errors = new StringBuilder();
                foreach (string error in context.Errors)
                    errors.Append("  - " + error + "\n");
                context.LastError = errors.ToString();
                context.HasSelfTestErrors = true;
                Logger.Log.AppendError("Self test error: " + context.LastError);
                AppendEvent(IFCEvents.SelfTestError);
            }
        }

        /// <summary>
        /// Each of the three phases has its own catch. Every failure sets HasSelfTestErrors, queues
        /// SelfTestError and returns, so later phases never run on a broken script. On success the
        /// timing is reset, the controller is marked busy, and LoadIFCState is queued.
        /// </summary>
        public virtual void PrepareSelfTest()
        {
            try
            {
                // Clearing the runtime's files, units and lookups first keeps anything left from a
                // previously compiled script out of this compile.
                context.Errors.Clear();
                context.ScriptMessages.Clear();
                context.ScriptRuntime.Files.Clear();
                context.ScriptRuntime.ScriptUnits.Clear();
                context.ScriptRuntime.Lookups.Clear();
                bool skipSelfTest = false;
                // A marker file on either disk selects the empty self-test script; an exception
                // while checking counts as no marker, so the full test runs.
                try
                {
                    if (File.Exists("\\Hard Disk2\\skip_self_test.txt")
                        || File.Exists("\\Hard Disk\\skip_self_test.txt")) 
                        skipSelfTest = true;
                }
                catch
                {
                    skipSelfTest = false;
                }

                if(skipSelfTest == false)
                    context.ScriptRuntime.Files.Add(ScriptFile.Load(Path.Combine(PathManager.ScriptPath, "self_test.txt")));
                else
                    context.ScriptRuntime.Files.Add(ScriptFile.Load(Path.Combine(PathManager.ScriptPath, "empty_self_test.txt")));

                context.ScriptRuntime.ProcessScriptFiles();
                context.ScriptRuntime.Compile();
            }
            catch (Exception e)
            {
                context.LastException = e;
                context.LastError = "Self-test script is invalid:\n" + e.Message;
                Logger.Log.AppendError(context.LastError);
                context.HasSelfTestErrors = true;
                AppendEvent(IFCEvents.SelfTestError);
                return;
            }
    
            try
            {
                // The server object is bound as a constant named "ifc" before Run, so the script's
                // main function can call into the controller.
                RuntimeValue rt = new RuntimeValue();
                rt.Name = "ifc";
                rt.Type = "IFCServerBase";
                rt.IsStronglyTyped = true;
                rt.IsConstant = true;
                rt.Data = new ClassRuntimeData(context.ScriptIFCServer);

                context.ScriptRuntime.Domain.Constants.Add(rt);
                context.ScriptRuntime.Domain.Run();
            }
            catch (Exception e)
            {
                context.LastException = e;
                context.LastError = "Self-test script is invalid:\n" + e.Message;
                Logger.Log.AppendError(context.LastError);
                context.HasSelfTestErrors = true;
                AppendEvent(IFCEvents.SelfTestError);
                return;
            }
    
            context.IFCState = null;
            context.RegulatorRampRate = context.SoftwareConfiguration.DefaultRegulatorRampRate;
    
            // The estimator is created once and reused; Init must come before Estimate so figures
            // from the previous script do not carry over.
            if (context.TimeEstimator == null)
                context.TimeEstimator = new ScriptTimeEstimator(context);
            context.TimeEstimator.Init();
            try
            {
                context.TimeEstimator.Estimate();
            }
            catch (Exception e)
            {
                context.LastException = e;
                context.LastError = "Self-test script is invalid:\n" + e.Message;
                Logger.Log.AppendError(context.LastError);
                context.HasSelfTestErrors = true;
                AppendEvent(IFCEvents.SelfTestError);
                return;
            }

            // Pause counters are zeroed and the start time is taken now, while both end times come
            // from the estimator's figures for the compiled script.
            context.CumulatedPauseTime = 0;
            context.CumulatedStepPauseTime = 0;
            context.LastPauseTime = DateTime.MinValue;
            context.ScriptStartTime = OpenNETCF.WindowsCE.DateTimeHelper.LocalTime;
            context.StepStartTime = context.ScriptStartTime;
            context.ScriptEndTime = context.TimeEstimator.EstimatedScriptEndTime;
            context.StepEndTime = context.TimeEstimator.EstimatedStepEndTime;
            context.RegulatorRampRate = context.SoftwareConfiguration.DefaultRegulatorRampRate;
            context.CurrentScriptStepDescription = null;

            // Unlike system cleaning, the self test marks the controller busy; FinishSelfTest
            // clears the flag.
            Busy();
            AppendEvent(IFCEvents.LoadIFCState);
    }

        /// <summary>
        /// Follows the same pipeline as PrepareSelfTest with the cleaning script, but failures
        /// queue SystemPurgeError and do not set HasSelfTestErrors. The busy flag is not set.
        /// </summary>
        public virtual void PrepareSystemCleaning()
        {
            try
            {
                context.Errors.Clear();
                context.ScriptMessages.Clear();
                context.ScriptRuntime.Files.Clear();
                context.ScriptRuntime.ScriptUnits.Clear();
                context.ScriptRuntime.Lookups.Clear();
                context.ScriptRuntime.Files.Add(ScriptFile.Load(Path.Combine(PathManager.ScriptPath, "self_cleaning.txt")));
                context.ScriptRuntime.ProcessScriptFiles();
                context.ScriptRuntime.Compile();
            }
            catch (Exception e)
            {
                context.LastException = e;
                context.LastError = "Self-cleaning script is invalid:\n" + e.Message;
                Logger.Log.AppendError(context.LastError);
                AppendEvent(IFCEvents.SystemPurgeError);
                return;
            }

            try
            {
                RuntimeValue rt = new RuntimeValue();
                rt.Name = "ifc";
                rt.Type = "IFCServerBase";
                rt.IsStronglyTyped = true;
                rt.IsConstant = true;
                rt.Data = new ClassRuntimeData(context.ScriptIFCServer);

                context.ScriptRuntime.Domain.Constants.Add(rt);
                context.ScriptRuntime.Domain.Run();
            }
            catch (Exception e)
            {
                context.LastException = e;
                context.LastError = "Self-cleaning script is invalid:\n" + e.Message;
                Logger.Log.AppendError(context.LastError);
                AppendEvent(IFCEvents.SystemPurgeError);
                return;
            }

            // CurrentScript is replaced only after compile and run succeed, and its PauseDisabled
            // setting is copied to the server.
            context.CurrentScript = new Script("System cleaning");
            context.ScriptIFCServer.PauseDisabled = context.CurrentScript.PauseDisabled;
            context.IFCState = null;
            context.RegulatorRampRate = context.SoftwareConfiguration.DefaultRegulatorRampRate;

            if (context.TimeEstimator == null)
                context.TimeEstimator = new ScriptTimeEstimator(context);
            context.TimeEstimator.Init();
            try
            {
                context.TimeEstimator.Estimate();
            }
            catch (Exception e)
            {
                context.LastException = e;
                context.LastError = "Self-cleaning script is invalid:\n" + e.Message;
                Logger.Log.AppendError(context.LastError);
                AppendEvent(IFCEvents.SystemPurgeError);
                return;
            }
            context.CumulatedPauseTime = 0;
            context.CumulatedStepPauseTime = 0;
            context.LastPauseTime = DateTime.MinValue;
            context.ScriptStartTime = OpenNETCF.WindowsCE.DateTimeHelper.LocalTime;
            context.StepStartTime = context.ScriptStartTime;
            context.ScriptEndTime = context.TimeEstimator.EstimatedScriptEndTime;
            context.StepEndTime = context.TimeEstimator.EstimatedStepEndTime;
            context.RegulatorRampRate = context.SoftwareConfiguration.DefaultRegulatorRampRate;
            context.CurrentScriptStepDescription = null;
            AppendEvent(IFCEvents.LoadIFCState);
        }

        public virtual void ForceShutdown() { }

        public virtual void EjectPaused() { }

        public virtual void Eject() { }

        public virtual void LoadPaused() { }

        public virtual void Load() { }

        public virtual void Close() { }

        public virtual void LowerTray() { }

        public virtual void Monitor() { }

        public virtual void Busy()
        {
            context.IsBusy = true;
        }

        public virtual void Free()
        {
            context.IsBusy = false;
        }

        /// <summary>
        /// Runs the user's CurrentScript through the same compile, run and estimate steps. Each
        /// failure sets a title naming the phase and queues ScriptLoadError. A null script is
        /// rejected before any runtime state is cleared.
        /// </summary>
        public virtual void LoadScript()
        {
            context.LastError = null;
            if (context.CurrentScript == null)
            {
                context.LastError = "Script is empty";
                AppendEvent(GUIEvents.ScriptLoadError);
                return;
            }

            try
            {
                context.Errors.Clear();
                context.ScriptMessages.Clear();
                context.ScriptRuntime.Files.Clear();
                context.ScriptRuntime.ScriptUnits.Clear();
                context.ScriptRuntime.Lookups.Clear();
                context.ScriptRuntime.Files.Add(ScriptFile.Load(context.CurrentScript.FileName));
                // PauseDisabled is copied before compiling, so the server already has it when the
                // domain runs.
                context.ScriptIFCServer.PauseDisabled = context.CurrentScript.PauseDisabled;
                context.ScriptRuntime.ProcessScriptFiles();
                context.ScriptRuntime.Compile();
            }
            catch (Exception e)
            {
                context.LastException = e;
                context.LastErrorTitle = "Script is invalid - unable to compile";
                context.LastError = e.Message;
                AppendEvent(GUIEvents.ScriptLoadError);
                return;
            }

            try
            {
                RuntimeValue rt = new RuntimeValue();
                rt.Name = "ifc";
                rt.Type = "IFCServerBase";
                rt.IsStronglyTyped = true;
                rt.IsConstant = true;
                rt.Data = new ClassRuntimeData(context.ScriptIFCServer);

                context.ScriptRuntime.Domain.Constants.Add(rt);
                context.ScriptRuntime.Domain.Run();
            }
            catch (Exception e)
            {
                context.LastException = e;
                context.LastErrorTitle = "Script is invalid - unable to start main function";
                context.LastError = e.Message;
                AppendEvent(GUIEvents.ScriptLoadError);
                return;
            }

            context.IFCState = null;
            context.RegulatorRampRate = context.SoftwareConfiguration.DefaultRegulatorRampRate;

            if (context.TimeEstimator == null)
                context.TimeEstimator = new ScriptTimeEstimator(context);
            context.TimeEstimator.Init();
            try
            {
                context.TimeEstimator.Estimate();
            }
            catch (Exception e)
            {
                context.LastException = e;
                context.LastErrorTitle = "Script is invalid";
                // When the estimator recorded where the failing instruction is, that location is
                // put ahead of the error description.
                if (String.IsNullOrEmpty(context.TimeEstimator.LastInstructionErrorLocation) == false)
                    context.LastError = string.Format("The error occured:\n {0}\nThe error description is:\n{1}",
                                                  context.TimeEstimator.LastInstructionErrorLocation,
                                                  e.Message);
                else
                    context.LastError = e.Message;
                Logger.Log.AppendError("Error while loading script - " + context.LastError);
                AppendEvent(GUIEvents.ScriptLoadError);
                return;
            }

            context.CumulatedPauseTime = 0;
            context.CumulatedStepPauseTime = 0;
            context.LastPauseTime = DateTime.MinValue;
            context.ScriptStartTime = OpenNETCF.WindowsCE.DateTimeHelper.LocalTime;
            context.StepStartTime = context.ScriptStartTime;
            context.ScriptEndTime = context.TimeEstimator.EstimatedScriptEndTime;
            context.StepEndTime = context.TimeEstimator.EstimatedStepEndTime;
            context.CurrentScriptStepDescription = null;
            context.RegulatorRampRate = context.SoftwareConfiguration.DefaultRegulatorRampRate;
            // The run count and the run log entry happen only once all three phases have
            // succeeded.
            context.IncrementScriptRunCount();
            Logger.Log.Append(Logger.LogEventLevel.Information, String.Format("Running script {0} on chip {1}",
                                                         context.CurrentScript.Name,
                                                         context.CurrentBarcode));

            // The chip run start is reported only when a database address is configured, a user is
            // logged in, and that user is of the TopazUser type.
            if (!String.IsNullOrEmpty(context.NetworkConfiguration.TopazDatabaseAddress)
                && context.IsLoggedIn && (context.CurrentUser is TopazUser))
                context.ScriptIFCServer.LogChipRunStart();

            AppendEvent(GUIEvents.ScriptLoaded);
        }

        /// <summary>
        /// The RFID and hardware hooks from here on do nothing or return null here; the RFID
        /// methods above rely on subclasses overriding them.
        /// </summary>
        public virtual void WriteRFID(string name, UInt16 content) { }

        public virtual void WriteRFID(string name, string content, int index) { }

        public virtual void WriteRFID(string name, string content) { }

        public virtual void ReadAllChipStatus() { }

        public virtual UInt16? ReadRFIDSegment(string name) { return null; }

        public virtual string ReadRFIDBlock(string name, int index) { return null; }
        public virtual string ReadRFIDBlock(string name) { return null; }

        public virtual void ReadValve(int commandID, TriggerEvent sourceEvent) { }

        public virtual void SetValve(int commandID, TriggerEvent sourceEvent) { }

        public virtual void ReadPressure(int commandID, TriggerEvent sourceEvent) { }

        public virtual void SetPressure(int commandID, TriggerEvent sourceEvent) { }

        public virtual void ReadTemperature(int commandID, TriggerEvent sourceEvent) { }

        public virtual void SetTemperature(int commandID, TriggerEvent sourceEvent) { }

        public virtual void UpdateRegulatorCalibration(int commandID, TriggerEvent sourceEvent) { }

        public virtual void SetChipRFID(int commandID, TriggerEvent sourceEvent) { }

        public virtual void ReadChipRFID(int commandID, TriggerEvent sourceEvent) { }

        /// <summary>
        /// Blocks the calling thread for seconds × 1000 ms, unlike Sleep, which returns at once and
        /// signals completion through an event.
        /// </summary>
        public virtual void QuickSleep(int seconds) { System.Threading.Thread.Sleep(seconds * 1000); }
        public virtual void SubQuickSleep(int milliseconds) { System.Threading.Thread.Sleep(milliseconds); }

        /// <summary>
        /// Takes the operation from the event argument "SleepAsyncOperation" and makes it the
        /// current sleep. It sets EndTime to now plus RemainingTime, then arms the one-shot timer.
        /// For RemainingTime 30 the timer fires after 30000 ms, and OnSleepDone queues SleepDone.
        /// </summary>
        public virtual void Sleep(int commandID, TriggerEvent sourceEvent)
        {
            SleepAsyncOperationResult result
                = (SleepAsyncOperationResult)sourceEvent.Arguments["SleepAsyncOperation"];
            context.CurrentSleepOperation = result;
            result.State = AsyncOperationState.Started;
            result.EndTime 
                = OpenNETCF.WindowsCE.DateTimeHelper.LocalTime.AddSeconds(result.RemainingTime);
            if (sleepTimer == null)
                sleepTimer = new Timer(OnSleepDone, null, result.RemainingTime * 1000, -1);
            else
                sleepTimer.Change(result.RemainingTime * 1000, -1);
        }

        /// <summary>
        /// Runs on a timer thread. The operation is marked Done and cleared from the context
        /// before SleepDone is queued.
        /// </summary>
        public void OnSleepDone(object o)
        {
            context.CurrentSleepOperation.State = AsyncOperationState.Done;
            context.CurrentSleepOperation = null;
            // SleepDone is queued only after the current sleep is cleared, so its handler sees no
            // sleep in progress.
            AppendEvent(IFCEvents.SleepDone);
        }

        /// <summary>
        /// The remaining time is EndTime minus now, truncated to whole seconds, so 12.7 s left is
        /// stored as 12. Change(-1, -1) stops the timer without disposing it, so ResumeSleep can
        /// re-arm the same instance.
        /// </summary>
        public virtual void PauseSleep()
        {
            TimeSpan span = context.CurrentSleepOperation.EndTime - OpenNETCF.WindowsCE.DateTimeHelper.LocalTime;
            context.CurrentSleepOperation.RemainingTime = (int)span.TotalSeconds;
            context.CurrentSleepOperation.State = AsyncOperationState.Paused;
            sleepTimer.Change(-1, -1);
            AppendEvent(IFCEvents.SleepPaused);
        }

        /// <summary>
        /// Re-arms the timer with the stored remaining seconds and moves EndTime to now plus that
        /// amount, so a later pause measures from this resume.
        /// </summary>
        public virtual void ResumeSleep()
        {
            if (sleepTimer == null)
                sleepTimer = new Timer(OnSleepDone, null, context.CurrentSleepOperation.RemainingTime * 1000, -1);
            else
                sleepTimer.Change(context.CurrentSleepOperation.RemainingTime * 1000, -1);
            context.CurrentSleepOperation.EndTime
                = OpenNETCF.WindowsCE.DateTimeHelper.LocalTime.AddSeconds(context.CurrentSleepOperation.RemainingTime);
            context.CurrentSleepOperation.State = AsyncOperationState.Started;
            AppendEvent(IFCEvents.SleepResumed);
        }

        public virtual void LoadIFCState() { }
        public virtual void SaveIFCState() { }
        public virtual void ApplySettings() { }

        /// <summary>
        /// When the file is missing, the default configuration is saved at once, so the next start
        /// finds a file on disk.
        /// </summary>
        public virtual void LoadSoftwareConfiguration()
        {
            if (File.Exists(PathManager.SoftwareConfigurationFile))
            {
                Logger.Log.Append("Software configuration file found on hard drive");
                context.SoftwareConfiguration = (SoftwareConfiguration)IFCInterface.Storage.LoadXml(
                    typeof(SoftwareConfiguration), PathManager.SoftwareConfigurationFile);
            }
            else
            {
                Logger.Log.AppendError("Software configuration file missing - using default");
                context.SoftwareConfiguration = SoftwareConfiguration.CreateDefaultConfiguration();
                SaveSoftwareConfiguration();
            }
        }

        /// <summary>
        /// Follows the same pattern as the software configuration: load the XML if present, or
        /// otherwise create and save the defaults.
        /// </summary>
        public virtual void LoadNetworkConfiguration()
        {
            if (File.Exists(PathManager.NetworkConfigurationFile))
            {
                Logger.Log.Append("Network configuration file found on hard drive");
                context.NetworkConfiguration = (NetworkConfiguration)IFCInterface.Storage.LoadXml(
                    typeof(NetworkConfiguration), PathManager.NetworkConfigurationFile);
            }
            else
            {
                Logger.Log.AppendError("Network configuration file missing - using default");
                context.NetworkConfiguration = NetworkConfiguration.CreateDefaultConfiguration();
                SaveNetworkConfiguration();
            }
        }

        /// <summary>
        /// Single mode, or a missing file, leaves no membership. Slave mode gets a master only when
        /// a master serial is given. Any other mode builds a master whose slaves start with
        /// LastIsPresent false.
        /// </summary>
        public virtual void LoadGroupMembershipConfiguration()
        {
            if (File.Exists(PathManager.GroupMembershipConfigurationFile))
            {
                GroupMembershipConfiguration config = (GroupMembershipConfiguration)IFCInterface.Storage.LoadXml(
                    typeof(GroupMembershipConfiguration), PathManager.GroupMembershipConfigurationFile);
                if (config.GroupMode == GroupMode.Single)
                    context.GroupMembership = null;
                else if (config.GroupMode == GroupMode.Slave)
                {
                    SlaveIFC membership = new SlaveIFC();
                    if (!String.IsNullOrEmpty(config.Master))
                    {
                        membership.Master = new GroupMaster();
                        membership.Master.SerialNumber = config.Master;
                    }
                    context.GroupMembership = membership;
                }
                else
                {
                    MasterIFC membership = new MasterIFC();
                    if (config.Slaves != null)
                    {
                        foreach (string serial in config.Slaves)
                        {
                            SlaveIFC slv = new SlaveIFC();
                            slv.SerialNumber = serial;
                            slv.LastIsPresent = false;
                            membership.Slaves.Add(slv);
                        }
                    }
                    context.GroupMembership = membership;
                }
            }
            else
            {
                context.GroupMembership = null;
            }
        }

        public virtual void SaveSoftwareConfiguration()
        {
            IFCInterface.Storage.SaveXml(context.SoftwareConfiguration, PathManager.SoftwareConfigurationFile);
        }

        public virtual void SaveNetworkConfiguration()
        {
            IFCInterface.Storage.SaveXml(context.NetworkConfiguration, PathManager.NetworkConfigurationFile);
        }

        /// <summary>
        /// Writes the mode from the runtime type of GroupMembership. A slave stores its master's
        /// serial, or "" if it has none, and a master stores its slaves' serials. Anything else is
        /// saved as Single with Master null. Slaves is always written as a list, possibly empty.
        /// </summary>
        public virtual void SaveGroupMembershipConfiguration()
        {
            GroupMembershipConfiguration config = new GroupMembershipConfiguration();
            if (context.GroupMembership != null && context.GroupMembership is SlaveIFC)
            {
                config.GroupMode = GroupMode.Slave;
                GroupMaster master = (context.GroupMembership as SlaveIFC).Master;
                config.Master = master != null ? master.SerialNumber : "";
                config.Slaves = new System.Collections.Generic.List<string>();
            }
            else if (context.GroupMembership != null && context.GroupMembership is GroupMaster)
            {
                config.GroupMode = GroupMode.Master;
                config.Master = "";
                config.Slaves = new System.Collections.Generic.List<string>();
                foreach (SlaveIFC slave in (context.GroupMembership as GroupMaster).Slaves)
                {
                    config.Slaves.Add(slave.SerialNumber);
                }
            }
            else
            {
                config.GroupMode = GroupMode.Single;
                config.Master = null;
                config.Slaves = new System.Collections.Generic.List<string>();
            }
            IFCInterface.Storage.SaveXml(config, PathManager.GroupMembershipConfigurationFile);
        }

        public virtual void Exit() { }
    }

    /// <summary>
    /// EndTime is the wall-clock time at which a running sleep ends. RemainingTime is the number of
    /// seconds used to arm the timer, and PauseSleep updates it.
    /// </summary>
    public class SleepAsyncOperationResult : AsyncOperationResult
    {
        private DateTime endTime;
        public DateTime EndTime
        {
            get { return endTime; }
            set { endTime = value; }
        }

        // If sleep is in pause, keep the remaining time
        private int remainingTime;
        public int RemainingTime
        {
            get { return remainingTime; }
            set { remainingTime = value; }
        }
    }

    /// <summary>
    /// Serialized with the XML root "IFCState"; the sleep operation is excluded from the XML. Each
    /// dictionary maps a component name to its saved state, pressure or temperature.
    /// </summary>
    [Serializable]
    [XmlRoot(ElementName = "IFCState")]
    public class IFCState
    {
        [XmlIgnore]
        public SleepAsyncOperationResult SleepOperation;
        [XmlArray(ElementName = "Valves")]
        [XmlArrayItem(typeof(Dictionary<string, bool>))]
        public Dictionary<string, bool> ValveStates = new Dictionary<string, bool>();
        [XmlArray(ElementName = "Isolator")]
        [XmlArrayItem(typeof(Dictionary<string, bool>))]
        public Dictionary<string, bool> IsolatorStates = new Dictionary<string, bool>();
        [XmlArray(ElementName = "Regulators")]
        [XmlArrayItem(typeof(Dictionary<string, decimal>))]
        public Dictionary<string, decimal> RegulatorPressures = new Dictionary<string, decimal>();
        [XmlArray(ElementName = "PinActuators")]
        [XmlArrayItem(typeof(Dictionary<string, bool>))]
        public Dictionary<string, bool> PinStates = new Dictionary<string, bool>();
        [XmlArray(ElementName = "TemperatureSensors")]
        [XmlArrayItem(typeof(Dictionary<string, decimal>))]
        public Dictionary<string, decimal> Temperatures = new Dictionary<string, decimal>();
    }
}
