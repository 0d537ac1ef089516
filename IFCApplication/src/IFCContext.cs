/*
 * Holds the application's shared runtime state. It keeps references to the executor, GUI, device
 * interface and script environment, along with the running script's progress, timing, pause and
 * abort flags, its error list and messages, and the software, network and hardware configurations.
 * Most members are plain properties that other components read and write, so one IFCContext
 * carries this state between them. The three script run counters are read from the registry on
 * first access and written back on every set. InterfacePlateCleaningRequired, SystemPurgeRequired
 * and SelfCalRequired combine those counters, the force flags and the last self-calibration date
 * with the limits in SoftwareConfiguration. HeaterTemperatureValidator checks a typed heater
 * setpoint against hardware limits.
 */
using System;
using System.Collections.Generic;
using IFCInterface;
using MobileUI;
using Microsoft.Win32;
namespace IFCApplication
{
    public class IFCContext
    {
        private IFCExecutor executor;
        private GUI gui;
        private IFCBase ifc;
        private ScriptEnvironment scriptEnvironment;
        /// <summary>
        /// These fields, and isPlateIn and isInterfacePlateIn below, are protected, so derived
        /// classes can change them directly without going through the properties.
        /// </summary>
        protected bool isBusy;


        private string boardSerialNumber;
        private string firmwareVersion;
        private string softwareVersion;
        protected bool isPlateIn;
        protected bool isInterfacePlateIn;
        private bool skipBarcodeScan;
        private string manualBarcode;
        private string currentBarcode;
        private Script currentScript;
        private float scriptProgress;
        private float stepProgress;
        private ScriptStepDescription currentScriptStepDescription;
        private DateTime scriptStartTime;
        private DateTime stepStartTime;
        private DateTime scriptEndTime;
        private DateTime stepEndTime;
        private DateTime lastPauseTime;
        private int cumulatedPauseTime;
        private int cumulatedStepPauseTime;
        /// <summary>
        /// currentChipStatus, ifcState and the three configuration objects start as new instances,
        /// so their properties return non-null objects until a caller assigns null. Most other
        /// reference fields start null.
        /// </summary>
        private ChipStatus currentChipStatus = new ChipStatus();
        private Exception lastException;
        private string lastError;
        /// <summary>
        /// The Errors setter replaces the whole list, so code still holding the old list reference
        /// won't see entries added after the swap.
        /// </summary>
        private List<string> errors = new List<string>();
        /// <summary>
        /// ScriptMessages has no setter, so callers add and clear entries in this one list, which
        /// lives as long as the context.
        /// </summary>
        private List<string> scriptMessages = new List<string>();
        private bool hasSelfTestErrors;
        private string lastErrorTitle;
        private bool isPauseRequested;
        private bool isAbortRequested;
        private SleepAsyncOperationResult currentSleepOperation;
        private decimal regulatorRampRate;
        private IFCState ifcState = new IFCState();
        private SoftwareConfiguration softConfiguration = new SoftwareConfiguration();
        private NetworkConfiguration networkConfiguration = new NetworkConfiguration();
        private HardwareConfiguration hardConfiguration = new HardwareConfiguration();
        /// <summary>
        /// The script runtime is created once with the context and exposed read-only through
        /// ScriptRuntime.
        /// </summary>
        protected ScriptEngine.Runtime runtime = new ScriptEngine.Runtime();
        private IFCServerBase scriptIFCServer;
        private ScriptTimeEstimator timeEstimator;
        protected TopazDatabase topazDatabase;
        /// <summary>
        /// PlateAdaptors exposes this list without a setter, so adaptors are added or removed in
        /// place.
        /// </summary>
        List<PlateAdaptor> plateAdaptors = new List<PlateAdaptor>();
        private bool monitorReadPressure;
        /// <summary>
        /// Each flag makes its run-count getter read the registry only on the first get; later gets
        /// return the cached field. The setters leave the flags alone, which stays consistent
        /// because a set writes the same value to both the field and the registry.
        /// </summary>
        private bool firstTimeGettingScriptRunCount = true;
        private bool firstTimeGettingScriptRunCountSinceCleaning = true;
        private bool firstTimeGettingScriptRunCountSincePurging = true;

        public IFCExecutor Executor
        {
            get { return executor; }
            set { executor = value; }
        }
        public GUI GUI
        {
            get { return gui; }
            set { gui = value; }
        }
        public IFCBase IFC
        {
            get { return ifc; }
            set { ifc = value; }
        }
        public ScriptEnvironment ScriptEnvironment
        {
            get { return scriptEnvironment; }
            set { scriptEnvironment = value; }
        }
        public bool IsBusy
        {
            get { return isBusy; }
            set { isBusy = value; }
        }
        public string BoardSerialNumber
        {
            get { return boardSerialNumber; }
            set { boardSerialNumber = value; }
        }
        public string FirmwareVersion
        {
            get { return firmwareVersion; }
            set { firmwareVersion = value; }
        }
        public string SoftwareVersion
        {
            get { return softwareVersion; }
            set { softwareVersion = value; }
        }
        public bool IsPlateIn
        {
            get { return isPlateIn; }
            set { isPlateIn = value; }
        }
        public bool IsInterfacePlateIn
        {
            get { return isInterfacePlateIn; }
            set { isInterfacePlateIn = value; }
        }
        public bool SkipBarcodeScan
        {
            get { return skipBarcodeScan; }
            set { skipBarcodeScan = value; }
        }
        public string ManualBarcode
        {
            get { return manualBarcode; }
            set { manualBarcode = value; }
        }
        public string CurrentBarcode
        {
            get { return currentBarcode; }
            set { currentBarcode = value; }
        }
        public Script CurrentScript
        {
            get { return currentScript; }
            set { currentScript = value; }
        }
        public float ScriptProgress
        {
            get { return scriptProgress; }
            set { scriptProgress = value; }
        }
        public float StepProgress
        {
            get { return stepProgress; }
            set { stepProgress = value; }
        }
        public ScriptStepDescription CurrentScriptStepDescription
        {
            get { return currentScriptStepDescription; }
            set { currentScriptStepDescription = value; }
        }
        public DateTime ScriptStartTime
        {
            get { return scriptStartTime; }
            set { scriptStartTime = value; }
        }
        public DateTime StepStartTime
        {
            get { return stepStartTime; }
            set { stepStartTime = value; }
        }
        public DateTime ScriptEndTime
        {
            get { return scriptEndTime; }
            set { scriptEndTime = value; }
        }
        public DateTime StepEndTime
        {
            get { return stepEndTime; }
            set { stepEndTime = value; }
        }
        public DateTime LastPauseTime
        {
            get { return lastPauseTime; }
            set { lastPauseTime = value; }
        }
        public int CumulatedPauseTime
        {
            get { return cumulatedPauseTime; }
            set { cumulatedPauseTime = value; }
        }
        public int CumulatedStepPauseTime
        {
            get { return cumulatedStepPauseTime; }
            set { cumulatedStepPauseTime = value; }
        }
        public ChipStatus CurrentChipStatus
        {
            get { return currentChipStatus; }
            set { currentChipStatus = value; }
        }
        public Exception LastException
        {
            get { return lastException; }
            set { lastException = value; }
        }
        public string LastError
        {
            get { return lastError; }
            set { lastError = value; }
        }
        public List<string> Errors
        {
            get { return errors; }
            set { errors = value; }
        }
        public List<string> ScriptMessages
        {
            get { return scriptMessages; }
        }
        public bool HasSelfTestErrors
        {
            get { return hasSelfTestErrors; }
            set { hasSelfTestErrors = value; }
        }
        
        public string LastErrorTitle
        {
            get { return lastErrorTitle; }
            set { lastErrorTitle = value; }
        }
        public bool IsPauseRequested
        {
            get { return isPauseRequested; }
            set { isPauseRequested = value; }
        }
        public bool IsAbortRequested
        {
            get { return isAbortRequested; }
            set { isAbortRequested = value; }
        }
        public IFCState IFCState
        {
            get { return ifcState; }
            set { ifcState = value; }
        }
        public SleepAsyncOperationResult CurrentSleepOperation
        {
            get { return currentSleepOperation; }
            set { currentSleepOperation = value; }
        }
        public SoftwareConfiguration SoftwareConfiguration
        {
            get { return softConfiguration; }
            set { softConfiguration = value; }
        }
        public NetworkConfiguration NetworkConfiguration
        {
            get { return networkConfiguration; }
            set { networkConfiguration = value; }
        }
        public HardwareConfiguration HardwareConfiguration
        {
            get { return hardConfiguration; }
            set { hardConfiguration = value; }
        }
        public decimal RegulatorRampRate
        {
            get { return regulatorRampRate; }
            set { regulatorRampRate = value; }
        }
        public ScriptEngine.Runtime ScriptRuntime
        {
            get { return runtime; }
        }
        public IFCServerBase ScriptIFCServer
        {
            get { return scriptIFCServer; }
            set { scriptIFCServer = value; }
        }
        public ScriptTimeEstimator TimeEstimator
        {
            get { return timeEstimator; }
            set { timeEstimator = value; }
        }
        public TopazDatabase TopazDatabase
        {
            get { return topazDatabase; }
        }
        public List<PlateAdaptor> PlateAdaptors
        {
            get { return plateAdaptors; }
        }
        public bool MonitorReadPressure
        {
            get { return monitorReadPressure; }
            set { monitorReadPressure = value; }
        }

        /// <summary>
        /// Total number of script runs. It is stored in the registry under ScriptRunCount so it
        /// survives restarts.
        /// </summary>
        public int CurrentScriptRunCount
        {
            get
            {
                if (firstTimeGettingScriptRunCount)
                {

                    // Registry.GetValue returns null when the key at PathManager.RegistryRoot
                    // doesn't exist, and returns the default 0 when the key exists but lacks the
                    // value. Both cases give a count of 0.
                    if (Registry.GetValue(PathManager.RegistryRoot,  "ScriptRunCount", 0) == null)
                    {
                        this.currentScriptRunCount = 0;
                    }
                    else
                    {
                        // The cast to int requires the value to be stored as a DWORD, which is how
                        // the setter writes it.
                        this.currentScriptRunCount = (int)Registry.GetValue(PathManager.RegistryRoot, "ScriptRunCount", 0);
                    }
                    firstTimeGettingScriptRunCount = false;
                }
                return currentScriptRunCount;  
            }
            set { 
                this.currentScriptRunCount = value;
                // Writes through on every set, so each increment is persisted immediately.
                Registry.SetValue(PathManager.RegistryRoot, "ScriptRunCount", currentScriptRunCount, RegistryValueKind.DWord);
            }
        
        }
        public int CurrentScriptRunCountSinceCleaning
        {
            get
            {
                if (firstTimeGettingScriptRunCountSinceCleaning)
                {

                    // Unlike the total count, the default here is 200. A missing key gives 0, but
                    // an existing key without this value gives 200, which already reaches the
                    // default limit of 100, so cleaning is then reported as required.
                    if (Registry.GetValue(PathManager.RegistryRoot, "ScriptRunCountSinceLastCleaning", 200) == null)
                    {
                        this.currentScriptRunCountSinceCleaning = 0;
                    }
                    else
                    {
                        this.currentScriptRunCountSinceCleaning = (int)Registry.GetValue(PathManager.RegistryRoot, "ScriptRunCountSinceLastCleaning", 200);
                    }
                    firstTimeGettingScriptRunCountSinceCleaning = false;
                }
                return currentScriptRunCountSinceCleaning;
            }
            set
            {
                this.currentScriptRunCountSinceCleaning = value;
                Registry.SetValue(PathManager.RegistryRoot, "ScriptRunCountSinceLastCleaning", currentScriptRunCountSinceCleaning, RegistryValueKind.DWord);
            }

        }
        public int CurrentScriptRunCountSincePurging
        {
            get
            {
                if (firstTimeGettingScriptRunCountSincePurging)
                {

                    // Same scheme as the cleaning counter. A missing key gives 0, while an
                    // existing key without the value gives 200, which is at or above the default
                    // purge limit of 100.
                    if (Registry.GetValue(PathManager.RegistryRoot, "ScriptRunCountSinceLastPurging", 200) == null)
                    {
                        this.currentScriptRunCountSincePurging = 0;
                    }
                    else
                    {
                        this.currentScriptRunCountSincePurging = (int)Registry.GetValue(PathManager.RegistryRoot, "ScriptRunCountSinceLastPurging", 200);
                    }
                    firstTimeGettingScriptRunCountSincePurging= false;
                }
                return currentScriptRunCountSincePurging;
            }
            set
            {
                this.currentScriptRunCountSincePurging = value;
                Registry.SetValue(PathManager.RegistryRoot, "ScriptRunCountSinceLastPurging", currentScriptRunCountSincePurging, RegistryValueKind.DWord);
            }

        }

        /// <summary>
        /// These backing fields hold meaningful values only once the matching first-time flag has
        /// been cleared by a get, or once a set has written them.
        /// </summary>
        private int currentScriptRunCount;
        private int currentScriptRunCountSinceCleaning;
        private int currentScriptRunCountSincePurging;

        /// <summary>
        /// Each ++ runs the getter and then the setter, so it loads from the registry if needed and
        /// writes the new value back. For example, counts of 5, 99 and 99 become 6, 100 and 100,
        /// and with limits of 100 both a purge and a cleaning are now required.
        /// RootForm.SaveRegistry is called once, after all three writes.
        /// </summary>
        public void IncrementScriptRunCount()
        {
            CurrentScriptRunCount++;
            CurrentScriptRunCountSincePurging++;
            CurrentScriptRunCountSinceCleaning++;
            RootForm.SaveRegistry();
        }
        /// <summary>
        /// Zeroing the cleaning and purging counters means InterfacePlateCleaningRequired and
        /// SystemPurgeRequired then depend only on their force flags, until runs accumulate again.
        /// </summary>
        public void ResetScriptRunCount()
        {
            CurrentScriptRunCount = 0;
            CurrentScriptRunCountSincePurging = 0;
            CurrentScriptRunCountSinceCleaning = 0;
            RootForm.SaveRegistry();
        }

        /// <summary>
        /// The force flags live only in this object and are not written to the registry. They start
        /// false for each new context, and ResetScriptRunCount leaves them unchanged; only
        /// CancelFullCleaning or the setters clear them.
        /// </summary>
        public void ForceFullCleaning()
        {
            forceInterfacePlateCleaning = true;
            forceSystemPurge = true;

        }

        public void CancelFullCleaning()
        {
            forceInterfacePlateCleaning = false;
            forceSystemPurge = false;
        }

        private bool forceInterfacePlateCleaning;
        private bool forceSystemPurge;

        public bool ForceInterfacePlateCleaning
        {
            get { return forceInterfacePlateCleaning; }
            set { forceInterfacePlateCleaning = value; }
        }
        public bool ForceSystemPurge
        {
            get { return forceSystemPurge; }
            set { forceSystemPurge = value; }
        }
        /// <summary>
        /// True once the runs since the last cleaning reach the configured limit, or when cleaning
        /// is forced. For example, with a limit of 100, a count of 99 gives false and 100 gives
        /// true.
        /// </summary>
        public bool InterfacePlateCleaningRequired
        {
            get
            {
                // The test is >=, so a count equal to the limit already triggers cleaning, and a
                // limit of 0 makes cleaning always required.
                bool cond1 = (this.CurrentScriptRunCountSinceCleaning >= this.softConfiguration.MaxScriptRunBeforeCleaning);

                return cond1 || forceInterfacePlateCleaning;
            }
        }
        public bool SystemPurgeRequired
        {
            get
            {
                // Same rule for purging: for example, a limit of 100 with 100 runs since the last
                // purge gives true, even with forceSystemPurge false.
                bool cond1 = (this.CurrentScriptRunCountSincePurging >= this.softConfiguration.MaxScriptRunBeforePurging );
                return cond1 || forceSystemPurge;
            }
        }
        /// <summary>
        /// lastSelfCalDateTime is updated only when a non-null date string is set.
        /// DaysWithoutSelfCal checks the string first, so a stale DateTime is ignored after a null
        /// is set.
        /// </summary>
        private DateTime lastSelfCalDateTime;
        private string lastSelfCalDate;
        public string LastSelfCalDate
        {
            get { return lastSelfCalDate; }
            set 
            {
                lastSelfCalDate = value;
                // DateTime.Parse follows the current culture. An unparseable string throws
                // FormatException after lastSelfCalDate already holds the new text, so the string
                // and the parsed date can then disagree.
                if (value != null) lastSelfCalDateTime = DateTime.Parse(this.lastSelfCalDate);
            }
        }
        public int DaysWithoutSelfCal
        {
            get
            {
                // 999999 stands for "never calibrated". It is far above any day limit, so
                // SelfCalRequired is true when no date is known.
                if (this.lastSelfCalDate == null) return 999999;
                // Whole days from today's midnight back to the stored date, with the fraction
                // truncated. A date 3.5 days back gives 3.
                return (int)(DateTime.Today - this.lastSelfCalDateTime).TotalDays;
            }
        }

        public bool SelfCalRequired
        {
            get
            {
                // The comparison is strict. With the default limit of 14, a date 14 days back
                // gives false and 15 days back gives true.
                return this.DaysWithoutSelfCal > this.softConfiguration.MaxDaysWithoutSelfCal;
            }
        }
    }
   
    /// <summary>
    /// Validates keyboard input for a heater temperature setpoint.
    /// </summary>
    public class HeaterTemperatureValidator : IKeyboardValidator
    {
        /// <summary>
        /// The limits are read from this context's hardware configuration on every Validate call,
        /// so changes to the limits take effect without recreating the validator.
        /// </summary>
        AppContext context;
        public HeaterTemperatureValidator( AppContext context)
        {
            this.context = context;
         
        }
        #region IKeyboardValidator Members

        /// <summary>
        /// Returns false with an error message for empty text, non-numeric text or a value above
        /// the range. warningString is always returned null.
        /// </summary>
        public bool Validate(string text, out string errorString, out string warningString)
        {
            errorString = null;
            warningString = null;
            if (string.IsNullOrEmpty(text))
            {
                errorString = "Temperature setting is empty";
                return false;
            }
            // Text that is not a decimal is rejected with an error message.
            decimal temperature;
            try
            {
                // Convert.ToDecimal parses using the current culture, so the accepted decimal
                // separator depends on the system settings.
                temperature = Convert.ToDecimal( text);
            }
            catch (FormatException)
            {
                errorString = "Temperature setting is not a number";
                return false;
            }
            decimal min = context.HardwareConfiguration.Heater.LowerLimit;
            decimal max = context.HardwareConfiguration.Heater.UpperLimit;
            // For example, with limits of 30 and 60, "45" passes, "70" fails, and "0" is outside
            // the range but still passes through the check below.
            if (temperature < min || temperature > max)
            {
                // Out-of-range values at or below 0.1 are accepted so that 0 can switch the heater
                // off. Any value in that band, including values below the lower limit that are no
                // greater than 0.1, returns true.
                if (temperature > 0.1M)
                {
                    errorString = "Temperature should between " + min + "°C and " + max + "°C.Or set to 0°C to turn off heater.";
                    return false;
                }
            }

            return true;
        }

        #endregion
    }
}
