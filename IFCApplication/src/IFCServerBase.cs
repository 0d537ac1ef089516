/*
 * Exposes the hardware, GUI and database operations that scripts call. Each Begin method first
 * checks the target name against the current ifc environment and throws ScriptRuntimeException for
 * an unknown name. It then creates an AsyncOperationResult with a fresh ID in the Issued state,
 * packs its arguments and that result into a named-parameter dictionary, and appends an IFC event.
 * The method returns at once, and the script follows the returned result while whatever handles
 * the event does the work. The other methods act directly on the shared AppContext, the GUI or the
 * Topaz database. Database failures are logged and turned into script messages instead of being
 * thrown. Every public operation except IsRegulator and PauseDisabled is virtual, so a subclass
 * can redirect or silence it.
 */
using System;
using System.Collections.Generic;
using StateMachine;
using IFCInterface;
using ScriptEngine;
using OpenNETCF.WindowsCE;

namespace IFCApplication
{
    public class IFCServerBase
    {
        protected AppContext context;
        /// <summary>
        /// The target of every appended hardware event. It starts as context.IFC, and a subclass
        /// may replace it.
        /// </summary>
        protected IFCBase ifc;
        protected GUI gui;
        private bool pauseDisabled;

        #region Properties

        /// <summary>
        /// Readiness is decided by the executor reached through the context, so context.Executor
        /// must be set before this is read.
        /// </summary>
        public virtual bool IsReady { get { return context.Executor.IsReadyForOperation; } }

        #endregion

        #region Constructor

        public IFCServerBase(AppContext context)
        {
            this.context = context;
            ifc = context.IFC;            
            gui = context.GUI;
        }

        /// <summary>
        /// When true, Pause does nothing; nothing else in this class reads the flag.
        /// </summary>
        public bool PauseDisabled
        {
            get
            {
                return pauseDisabled;
            }
            set
            {
                pauseDisabled = value;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Any failure of the configuration lookup is replaced by a script error that names the
        /// requested value, and the original exception is dropped.
        /// </summary>
        public virtual decimal GetConfigurationDecimalValue(string valueName)
        {
            try
            {
                return context.SoftwareConfiguration.GetDecimalValue(valueName);
            }
            catch
            {
                throw new ScriptRuntimeException(string.Format("Unknown value: {0}", valueName));
            }
        }

        /// <summary>
        /// The regulator name is checked case-insensitively through IsRegulator. The dictionary
        /// keys are the names the event handler reads the arguments by, so they must not change.
        /// </summary>
        [AsyncOperation]
        public virtual AsyncOperationResult BeginUpdateRegulatorCalibration(string regulatorName, decimal lowReading, decimal lowPressure, decimal highReading, decimal highPressure)
        {
            if (!IsRegulator(regulatorName))
                throw new ScriptRuntimeException(string.Format("Unknown regulator in BeginUpdateRegulatorCalibration: {0}", regulatorName));
            AsyncOperationResult result = new AsyncOperationResult();
            // Every operation takes a new ID so the script can tell concurrent operations apart.
            result.ID = AsyncOperationResult.NextID;
            result.State = AsyncOperationState.Issued;

            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("Name", regulatorName);
            parameters.Add("LowReading", lowReading);
            parameters.Add("HighReading", highReading);
            parameters.Add("LowPressure", lowPressure);
            parameters.Add("HighPressure", highPressure);
            parameters.Add("AsyncOperation", result);
            ifc.AppendEvent(IFCEvents.UpdateRegulatorCalibration, parameters);
            return result;            
        }

        /// <summary>
        /// The bounds are inclusive: 0 and 100 are accepted, and 100.01 is rejected. The rate is
        /// only stored in the context here; no event is sent.
        /// </summary>
        public virtual void SetRegulatorRampRate(decimal newRate)
        {
            if (newRate < 0.0m || newRate > 100.0m)
                throw new ScriptRuntimeException(string.Format("Ramp rate outside of 0-100 psi/sec range: {0}", newRate));
            context.RegulatorRampRate = newRate;
        }

        public virtual decimal GetRegulatorRampRate()
        {
            return context.RegulatorRampRate;
        }

        public virtual void AddError(string s)
        {
            context.Errors.Add(s);
        }

        public virtual void AddMessage(string s)
        {
            context.ScriptMessages.Add(s);
        }

        public virtual void KeepPortPressurized()
        {
            ifc.KeepPortPressurized();            
        }

        public virtual void QuickSleep(int seconds)
        {
            ifc.QuickSleep(seconds);
        }

        public virtual void SubQuickSleep(int milliseconds)
        {            
            ifc.SubQuickSleep(milliseconds);
        }

        public virtual void LogWarning(string name, string message)
        {
            Logger.Log.Append(Logger.LogEventLevel.Warning, name, message);
        }

        public virtual void LogMessage(string name, string message)
        {
            Logger.Log.Append(name, message);
        }
        /// <summary>
        /// When pausing is disabled the call is silently ignored. Otherwise PauseScript is queued
        /// on ifc rather than on gui.
        /// </summary>
        public virtual void Pause()
        {
            if (pauseDisabled == false) ifc.AppendEvent(GUIEvents.PauseScript);
        }
        
        /// <summary>
        /// Minutes are folded into seconds, so 2 minutes and 30 seconds become 150, and 0 minutes
        /// and 90 seconds become 90. Either value being negative is rejected.
        /// </summary>
        [AsyncOperation]
        public virtual AsyncOperationResult BeginSleep(int minutes, int seconds)
        {
            if (minutes < 0 || seconds < 0) throw new ScriptRuntimeException("Invalid parameters in Sleep command");
            SleepAsyncOperationResult result = new SleepAsyncOperationResult();
            result.ID = AsyncOperationResult.NextID;
            result.State = AsyncOperationState.Issued;
            // The remaining time starts at the full duration requested.
            result.RemainingTime = (minutes * 60) + seconds;

            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("Seconds", minutes * 60 + seconds);
            // Sleep uses a separate key and result type, so its handler can report the time left.
            parameters.Add("SleepAsyncOperation", result);
            ifc.AppendEvent(IFCEvents.Sleep, parameters);
            return result;
        }

        [AsyncOperation]
        public virtual AsyncOperationResult BeginSetValveName(string valveName, bool state)
        {
            // A name is accepted if it matches a valve, an isolator or a pin. The same check
            // guards the read and try-set variants below.
            if (ifc.FindValve(valveName) == null && ifc.FindIsolator(valveName) == null && ifc.FindPin(valveName) == null)
                throw new ScriptRuntimeException(string.Format("Unknown valve/isolator/pin name in BeginSetValve: {0}", valveName));
            AsyncOperationResult result = new AsyncOperationResult();
            result.ID = AsyncOperationResult.NextID;
            result.State = AsyncOperationState.Issued;

            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("Name", valveName);
            parameters.Add("State", state);
            parameters.Add("AsyncOperation", result);
            ifc.AppendEvent(IFCEvents.SetValve, parameters);
            return result;
        }
        /// <summary>
        /// Sends the same SetValve event as BeginSetValveName; the only difference is the extra
        /// ErrorMessage entry in the parameters.
        /// </summary>
        [AsyncOperation]
        public virtual AsyncOperationResult BeginTrySetValveName(string valveName, bool state, string errorMessage)
        {
            if (ifc.FindValve(valveName) == null && ifc.FindIsolator(valveName) == null && ifc.FindPin(valveName) == null)
                throw new ScriptRuntimeException(string.Format("Unknown valve/isolator/pin name in BeginSetValve: {0}", valveName));
            AsyncOperationResult result = new AsyncOperationResult();
            result.ID = AsyncOperationResult.NextID;
            result.State = AsyncOperationState.Issued;

            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("Name", valveName);
            parameters.Add("State", state);
            parameters.Add("ErrorMessage", errorMessage);
            parameters.Add("AsyncOperation", result);
            ifc.AppendEvent(IFCEvents.SetValve, parameters);
            return result;
        }
        [AsyncOperation]
        public virtual AsyncOperationResult BeginReadValveName(string valveName)
        {
            if (ifc.FindValve(valveName) == null && ifc.FindIsolator(valveName) == null && ifc.FindPin(valveName) == null)
                throw new ScriptRuntimeException(string.Format("Unknown valve/isolator/pin name in BeginReadValve: {0}", valveName));
            AsyncOperationResult result = new AsyncOperationResult();
            result.ID = AsyncOperationResult.NextID;
            result.State = AsyncOperationState.Issued;

            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("Name", valveName);
            parameters.Add("AsyncOperation", result);
            ifc.AppendEvent(IFCEvents.ReadValve, parameters);
            return result;
        }
        [AsyncOperation]
        public virtual AsyncOperationResult BeginReadPressureName(string name)
        {
            if (ifc.FindPressureSensor(name) == null)
                throw new ScriptRuntimeException(string.Format("Unknown pressure sensor in BeginReadPressure: {0}", name));
            AsyncOperationResult result = new AsyncOperationResult();
            result.ID = AsyncOperationResult.NextID;
            result.State = AsyncOperationState.Issued;

            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("Name", name);
            parameters.Add("AsyncOperation", result);
            ifc.AppendEvent(IFCEvents.ReadPressure, parameters);
            return result;
        }
        [AsyncOperation]
        public virtual AsyncOperationResult BeginSetChipRFID(string segName, int Value)
        {
            if (ifc.FindRFIDSegment(segName) == null)
                    throw new ScriptRuntimeException(string.Format("Unknown RFID segment name in BeginSetChipRFID: {0}", segName));
            // Only values above 255 are rejected here, before the narrowing cast below. For
            // example, 200 is sent as byte 200.
            if (Value > 255) throw new ScriptRuntimeException(string.Format("Invalid setting value BeginSetChipRFID: {0}. Value should be between 0 and 255", Value));    
            AsyncOperationResult result = new AsyncOperationResult();
            result.ID = AsyncOperationResult.NextID;
            result.State = AsyncOperationState.Issued;

            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("Name", segName);
            parameters.Add("Value", (byte)Value);
            parameters.Add("AsyncOperation", result);
            ifc.AppendEvent(IFCEvents.SetChipRFID, parameters);
            return result;
        }
        [AsyncOperation]
        public virtual AsyncOperationResult BeginReadChipRFID(string segName)
        {
            if (ifc.FindRFIDSegment(segName) == null)
                    throw new ScriptRuntimeException(string.Format("Unknown RFID segment name in BeginSetChipRFID: {0}", segName));
            AsyncOperationResult result = new AsyncOperationResult();
            result.ID = AsyncOperationResult.NextID;
            result.State = AsyncOperationState.Issued;

            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("Name", segName);
            parameters.Add("AsyncOperation", result);
            ifc.AppendEvent(IFCEvents.ReadChipRFID, parameters);
            return result;
        }
        /// <summary>
        /// A linear scan over the main tank's regulators with a case-insensitive comparison, so
        /// "reg1" matches a regulator named "REG1". An unknown name returns false and does not
        /// throw.
        /// </summary>
        public bool IsRegulator(string name)
        {
            foreach (PressureRegulator reg in context.HardwareConfiguration.MainTank.Regulators)
                if (string.Compare(reg.Name, name, true) == 0) return true;
            return false;
        }
        [AsyncOperation]
        public virtual AsyncOperationResult BeginSetPressureName(string name, decimal value)
        {
            if (!IsRegulator(name))
                throw new ScriptRuntimeException(string.Format("Unknown regulator in BeginSetPressure: {0}", name));
            AsyncOperationResult result = new AsyncOperationResult();
            result.ID = AsyncOperationResult.NextID;
            result.State = AsyncOperationState.Issued;

            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("Name", name);
            parameters.Add("Value", value);
            parameters.Add("AsyncOperation", result);
            ifc.AppendEvent(IFCEvents.SetPressure, parameters);
            return result;
        }
        /// <summary>
        /// Shares the SetPressure event with BeginSetPressureName and adds a "Rate" entry. The rate
        /// goes through the same 0 to 100 check as SetRegulatorRampRate, but it is not stored in
        /// context.RegulatorRampRate.
        /// </summary>
        [AsyncOperation]
        public virtual AsyncOperationResult BeginSetPressureNameWithRampRate(string name, decimal value, decimal newRate)
        {
            if (!IsRegulator(name))
                throw new ScriptRuntimeException(string.Format("Unknown regulator in BeginSetPressureWithRampRate: {0}", name));
            if (newRate < 0.0m || newRate > 100.0m)
                throw new ScriptRuntimeException(string.Format("Ramp rate outside of 0-100 psi/sec range: {0}", newRate));
            AsyncOperationResult result = new AsyncOperationResult();
            result.ID = AsyncOperationResult.NextID;
            result.State = AsyncOperationState.Issued;

            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("Name", name);
            parameters.Add("Value", value);
            parameters.Add("Rate", newRate);
            parameters.Add("AsyncOperation", result);
            ifc.AppendEvent(IFCEvents.SetPressure, parameters);
            return result;
        }
        /// <summary>
        /// No name or range check is made, because the event carries only the value.
        /// </summary>
        [AsyncOperation]
        public virtual AsyncOperationResult BeginSetHeaterTemperature(decimal value)
        {
            AsyncOperationResult result = new AsyncOperationResult();
            result.ID = AsyncOperationResult.NextID;
            result.State = AsyncOperationState.Issued;

            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("Value", value);
            parameters.Add("AsyncOperation", result);
            ifc.AppendEvent(IFCEvents.SetTemperature, parameters);
            return result;
        }
        [AsyncOperation]
        public virtual AsyncOperationResult BeginReadTemperature(string name)
        {
            if (ifc.FindTemperatureSensor(name) == null)
                throw new ScriptRuntimeException(string.Format("Unknown temperature sensor in BeginReadTemperature: {0}", name));
            AsyncOperationResult result = new AsyncOperationResult();
            result.ID = AsyncOperationResult.NextID;
            result.State = AsyncOperationState.Issued;

            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("Name", name);
            parameters.Add("AsyncOperation", result);
            ifc.AppendEvent(IFCEvents.ReadTemperature, parameters);
            return result;
        }

        /// <summary>
        /// Replaces the step description without resetting progress or timing, then asks the GUI to
        /// redraw.
        /// </summary>
        public virtual void UpdateStep(string name, string bitmapPrefix, int bitmapIndex)
        {
            context.CurrentScriptStepDescription = new ScriptStepDescription(name, bitmapPrefix, bitmapIndex);
            gui.AppendEvent(GUIEvents.UpdateScreen);
        }

        /// <summary>
        /// Keeps the current bitmap prefix and index and changes only the name, so a step
        /// description must already exist in the context.
        /// </summary>
        public virtual void UpdateStepName(string name)
        {
            context.CurrentScriptStepDescription = new ScriptStepDescription(name, context.CurrentScriptStepDescription.BitmapPrefix, 
                context.CurrentScriptStepDescription.BitmapIndex);
            gui.AppendEvent(GUIEvents.UpdateScreen);
        }

        /// <summary>
        /// Starts a new step: progress and accumulated pause time go back to zero and the start
        /// time is recorded. A time estimate is queued on the GUI before the screen update.
        /// </summary>
        public virtual void SetStep(string name, string bitmapPrefix, int bitmapIndex)
        {
            context.StepProgress = 0.0f;
            context.CumulatedStepPauseTime = 0;
            context.CurrentScriptStepDescription = new ScriptStepDescription(name, bitmapPrefix, bitmapIndex);
            context.StepStartTime = DateTimeHelper.LocalTime;
            gui.AppendEvent(IFCEvents.EstimateTime);
            gui.AppendEvent(GUIEvents.UpdateScreen);
        }
        /// <summary>
        /// Does nothing when the context holds no chip run. If the current user is not a TopazUser,
        /// -1 is sent as the user ID. The load duration is truncated to whole seconds, so 90.7
        /// seconds is stored as 90.
        /// </summary>
        public virtual void UpdateChipRunAfterLoad(DateTime startLoad, DateTime endLoad)
        {
            if (context["ChipRun"] == null) return;
            int userID = -1;
            User user = context.CurrentUser;
            if (user is TopazUser) userID = (user as TopazUser).ID;
            ChipRun chipRun = (ChipRun)context["ChipRun"];
            TimeSpan loadTime = endLoad - startLoad;
            string barcode = context.CurrentBarcode;
            try
            {
                // A database failure does not stop the script. The exception is kept in the
                // context, the database's own error text is logged, and a message is shown to the
                // operator.
                context.TopazDatabase.UpdateChipRunAfterLoad(chipRun, userID, barcode, startLoad, (int)loadTime.TotalSeconds);
            }
            catch (Exception e)
            {
                context.LastException = e;
                Logger.Log.AppendError("Topaz database error", context.TopazDatabase.LastError);
                AddMessage("Unable to update chip run loading duration in Topaz database");
            }
        }
        /// <summary>
        /// Same pattern as UpdateChipRunAfterLoad, with the instrument serial number added and the
        /// duration measured from startFID to endFID.
        /// </summary>
        public virtual void UpdateChipRunAfterFID(DateTime startFID, DateTime endFID)
        {
            if (context["ChipRun"] == null) return;
            int userID = -1;
            User user = context.CurrentUser;
            if (user is TopazUser) userID = (user as TopazUser).ID;
            ChipRun chipRun = (ChipRun)context["ChipRun"];
            TimeSpan FIDTime = endFID - startFID;
            string barcode = context.CurrentBarcode;
            try
            {
                context.TopazDatabase.UpdateChipRunAfterFID(chipRun, userID, context.SoftwareConfiguration.SerialNumber, barcode, 
                    startFID, (int)FIDTime.TotalSeconds);
            }
            catch (Exception e)
            {
                context.LastException = e;
                Logger.Log.AppendError("Topaz database error", context.TopazDatabase.LastError);
                AddMessage("Unable to update chip run FID duration in Topaz database");
            }

        }
        /// <summary>
        /// Records only the FID start time; it follows the same no-chip-run and non-Topaz-user
        /// rules as the other updates.
        /// </summary>
        public virtual void UpdateChipRunFIDStart(DateTime startFID)
        {
            if (context["ChipRun"] == null) return;
            int userID = -1;
            User user = context.CurrentUser;
            if (user is TopazUser) userID = (user as TopazUser).ID;
            ChipRun chipRun = (ChipRun)context["ChipRun"];
            string barcode = context.CurrentBarcode;
            try
            {
                context.TopazDatabase.UpdateChipRunFIDStart(chipRun, userID, context.SoftwareConfiguration.SerialNumber, barcode, startFID);
            }
            catch (Exception e)
            {
                context.LastException = e;
                Logger.Log.AppendError("Topaz database error", context.TopazDatabase.LastError);
                AddMessage("Unable to update chip run FID start time in Topaz database");
            }
        }
        /// <summary>
        /// The duration is measured from the start time stored on the chip run, not from a
        /// parameter. If that start time is still DateTime.MinValue, nothing is written.
        /// </summary>
        public virtual void UpdateChipRunFIDEnd(DateTime endFID)
        {
            if (context["ChipRun"] == null) return;
            int userID = -1;
            User user = context.CurrentUser;
            if (user is TopazUser) userID = (user as TopazUser).ID;
            ChipRun chipRun = (ChipRun)context["ChipRun"];
            if (chipRun.FIDStartTime != DateTime.MinValue)
            {
                TimeSpan FIDTime = endFID - chipRun.FIDStartTime;
                string barcode = context.CurrentBarcode;
                try
                {
                    context.TopazDatabase.UpdateChipRunFIDEnd(chipRun, userID, context.SoftwareConfiguration.SerialNumber, barcode, (int)FIDTime.TotalSeconds);
                }
                catch (Exception e)
                {
                    context.LastException = e;
                    Logger.Log.AppendError("Topaz database error", context.TopazDatabase.LastError);
                    AddMessage("Unable to update chip run FID end time in Topaz database");
                }
            }
        }
        /// <summary>
        /// The four activity loggers differ only in the activity text and the failure message. Each
        /// one stamps the entry with DateTime.Now and skips the write when there is no chip run.
        /// </summary>
        public virtual void LogChipRunStart()
        {
            if (context["ChipRun"] == null) return;
            ChipRun chipRun = (ChipRun)context["ChipRun"];
            try
            {
                context.TopazDatabase.LogActivity(context.CurrentUser, context.CurrentScript, context.SoftwareConfiguration.SerialNumber, 
                    chipRun, "IFC script started", DateTime.Now);
            }
            catch (Exception e)
            {
                context.LastException = e;
                Logger.Log.AppendError("Topaz database error", context.TopazDatabase.LastError);
                AddMessage("Unable to log chip run start in Topaz database");
            }
        }
        public virtual void LogChipRunEnd()
        {
            if (context["ChipRun"] == null) return;
            ChipRun chipRun = (ChipRun)context["ChipRun"];
            try
            {
                context.TopazDatabase.LogActivity(context.CurrentUser, context.CurrentScript, context.SoftwareConfiguration.SerialNumber,
                         chipRun, "IFC script finished", DateTime.Now);
            }
            catch (Exception e)
            {
                context.LastException = e;
                Logger.Log.AppendError("Topaz database error", context.TopazDatabase.LastError);
                AddMessage("Unable to log chip run end in Topaz database");
            }
        }
        public virtual void LogChipRunError()
        {
            if (context["ChipRun"] == null) return;
            ChipRun chipRun = (ChipRun)context["ChipRun"];
            try
            {
                context.TopazDatabase.LogActivity(context.CurrentUser, context.CurrentScript, context.SoftwareConfiguration.SerialNumber,
                         chipRun, "IFC script error", DateTime.Now);
            }
            catch (Exception e)
            {
                context.LastException = e;
                Logger.Log.AppendError("Topaz database error", context.TopazDatabase.LastError);
                AddMessage("Unable to log chip run error in Topaz database");
            }
        }
        public virtual void LogChipRunAbort()
        {
            if (context["ChipRun"] == null) return;
            ChipRun chipRun = (ChipRun)context["ChipRun"];
            try
            {
                context.TopazDatabase.LogActivity(context.CurrentUser, context.CurrentScript, context.SoftwareConfiguration.SerialNumber,
                         chipRun, "IFC script aborted", DateTime.Now);
            }
            catch (Exception e)
            {
                context.LastException = e;
                Logger.Log.AppendError("Topaz database error", context.TopazDatabase.LastError);
                AddMessage("Unable to log chip run abort in Topaz database");
            }
        }
        #endregion
    }
}
