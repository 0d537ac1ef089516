/*
 * Defines the string names of the events that drive the application's state machine, in three
 * holder classes: instrument events (IFCEvents), operator interface events (GUIEvents) and
 * master-side group-mode events (MasterGUIEvents). Other code passes these values rather than
 * literal strings. For example, the simulation in this document appends IFCEvents.SleepDone and
 * IFCEvents.SetPressureDone when its handlers finish, and GUI.ShowConfirmScreen takes event names
 * for its two buttons. Many entries pair a request with a matching _DONE or _ERROR name. Two
 * fields sharing one value could not be told apart by anything comparing the strings, so a new
 * entry needs a value not used in any of the three classes.
 */
namespace IFCApplication
{
    /// <summary>
    /// Instrument events: boot and self test, tray movement, state save and load, pressure,
    /// temperature, valve, sleep, RFID and monitor commands with their completions, plus error
    /// names. Every member is static, so the public constructor yields an object with no state of
    /// its own.
    /// </summary>
    public class IFCEvents
	{
		public IFCEvents()
		{}

		/// <summary>
		/// The fields are static but neither const nor readonly, so any code can reassign one at
		/// run time, and every later reader of that field then gets the new value.
		/// </summary>
		public static string Reboot = "REBOOT";
		public static string BootDone = "BOOT_DONE";
        /// <summary>
        /// The field name and its value differ here: the value says an eject is needed before self
        /// test. Code that matches raw strings must use the value, not the field name.
        /// </summary>
        public static string BootDoneInterfacePlateMissingOrPlateInside = "BOOT_DONE_NEEDS_EJECT_BEFORE_SELF_TEST";
        public static string SelfTestDone = "SELF_TEST_DONE";
        public static string SelfTestError = "SELF_TEST_ERROR";
        public static string SystemPurgeError = "SYSTEM_PURGE_ERROR";
        public static string SystemPurgeDone = "SYSTEM_PURGE_DONE";
        public static string ShutdownDone = "SHUTDOWN_DONE";

		/// <summary>
		/// Eject, Load and Close pair with EjectDone, LoadDone and CloseDone on success and with
		/// EjectError, LoadError and CloseError further down. LoadBarcodeError is a separate
		/// failure name for loading.
		/// </summary>
		public static string Eject = "EJECT";
		public static string Load = "LOAD";
		public static string Close = "CLOSE";
		public static string EjectDone = "EJECT_DONE";
		public static string LoadDone = "LOAD_DONE";
		public static string CloseDone = "CLOSE_DONE";

        public static string LowerTray = "LOWER_TRAY";
        public static string LowerTrayDone = "LOWER_TRAY_DONE";

        public static string Error = "ERROR";
		public static string MajorError = "MAJOR_ERROR";
        public static string EjectError = "EJECT_ERROR";
        public static string LoadError = "LOAD_ERROR";
        public static string LoadBarcodeError = "LOAD_BARCODE_ERROR";
        public static string CloseError = "CLOSE_ERROR";

		/// <summary>
		/// The value wording differs from the field names: IFCStateSaved holds SAVE_IFC_STATE_DONE
		/// and IFCStateLoaded holds LOAD_IFC_STATE_DONE, so the request-then-_DONE pattern shows in
		/// the values, not the names.
		/// </summary>
		public static string LoadIFCState = "LOAD_IFC_STATE";
		public static string SaveIFCState = "SAVE_IFC_STATE";
		public static string IFCStateSaved = "SAVE_IFC_STATE_DONE";
		public static string IFCStateLoaded = "LOAD_IFC_STATE_DONE";

        public static string UpdateRegulatorCalibration            = "UPDATE_REGULATOR_CALIBRATION";
        public static string UpdateRegulatorCalibrationDone        = "UPDATE_REGULATOR_CALIBRATION_DONE";
		/// <summary>
		/// IFCTimelessSimulation.SetPressure in this document handles this event and finishes by
		/// appending SetPressureDone.
		/// </summary>
		public static string SetPressure                           = "SET_PRESSURE";
        public static string ReadPressure                          = "READ_PRESSURE";
		public static string SetPressureDone                       = "SET_PRESSURE_DONE";
		public static string SetTemperature                        = "SET_TEMPERATURE";
		public static string SetTemperatureDone                    = "SET_TEMPERATURE_DONE";

		public static string ReadPressureDone = "READ_PRESSURE_DONE";
		/// <summary>
		/// The values use the shortened TEMP, so a string such as READ_TEMPERATURE would not match
		/// ReadTemperature.
		/// </summary>
		public static string ReadTemperature = "READ_TEMP";
		public static string ReadTemperatureDone = "READ_TEMP_DONE";

		public static string SetValve = "SET_VALVE";
		public static string ReadValve = "READ_VALVE";
		public static string SetValveDone = "SET_VALVE_DONE";
		public static string ReadValveDone = "READ_VALVE_DONE";

		/// <summary>
		/// Sleep's value carries a DO_ prefix. IFCTimelessSimulation.Sleep answers it with
		/// SleepDone, and SleepResumed and SleepPaused below share the same DO_SLEEP stem.
		/// </summary>
		public static string Sleep = "DO_SLEEP";
		public static string SleepDone = "DO_SLEEP_DONE";

        public static string EstimateTime = "DO_ESTIMATE_SCRIPT_TIME";
        public static string EstimateTimeDone = "DO_ESTIMATE_SCRIPT_TIME_DONE";

		/// <summary>
		/// IFC_READY is the only value in this class that starts with IFC_.
		/// </summary>
		public static string Ready = "IFC_READY";
		public static string ReadChipRFID = "READ_CHIP_RFID";
		public static string ReadChipRFIDDone = "READ_CHIP_RFID_DONE";
		public static string SetChipRFID = "SET_CHIP_RFID";
		public static string SetChipRFIDDone = "SET_CHIP_RFID_DONE";

		public static string SleepResumed = "DO_SLEEP_RESUMED";
		public static string SleepPaused = "DO_SLEEP_PAUSED";

		/// <summary>
		/// The monitor values put MONITOR first, the reverse of the field names StartMonitor and
		/// StopMonitor.
		/// </summary>
		public static string StartMonitor = "MONITOR_START";
		public static string StopMonitor = "MONITOR_STOP";
		public static string MonitorReadDone = "MONITOR_READ_DONE";
		public static string MonitorRead = "MONITOR_READ";

		public static string UpdateStatus = "UPDATE_STATUS";

        public static string DatabaseError = "DATABASE_ERROR";

        public static string LicenseDisplayDone = "LICENSE_DISPLAY_DONE";
    }

    /// <summary>
    /// Events raised through the operator interface: acknowledgements, users, scripts and
    /// thumbdrive copies, settings, manual control, wizard steps, log export, network and mail
    /// settings, and group mode. Most values carry a GUI_ prefix.
    /// </summary>
    public class GUIEvents
    {
        public GUIEvents() { }

		public static string UpdateScreen = "UPDATE_SCREEN";
		/// <summary>
		/// Acknowledge, Ignore and Cancel have counterparts in MasterGUIEvents with different
		/// values (GUI_ACK against M_GUI_ACK), so they are separate events.
		/// </summary>
		public static string Acknowledge = "GUI_ACK";
		public static string Ignore = "GUI_IGNORE";
		public static string Cancel = "GUI_CANCEL";
		public static string ScriptSelected = "GUI_SCRIPT_SELECTED";

		public static string Users = "GUI_USER";
		public static string LoginUser = "GUI_LOGIN_USER";
		public static string LogoutUser = "GUI_LOGOUT_USER"; 
		public static string AddUser = "GUI_ADD_USER";
		public static string DeleteUser = "GUI_DELETE_USER";
		public static string EditUser = "GUI_EDIT_USER";
		public static string SaveUser = "GUI_SAVE_USER";
        public static string SkipBarcode = "GUI_SKIP_BARCODE";
        public static string EditBarcode = "GUI_EDIT_BARCODE";
		public static string EditPassword = "GUI_EDIT_PASSWORD";
		public static string EditUserName = "GUI_EDIT_USERNAME";
		public static string EditEmailNotification = "GUI_EDIT_USER_EMAIL_NOTIFICATION";
		public static string EditSMSNotification = "GUI_EDIT_USER_SMS_NOTIFICATION";

		public static string LoadScript = "GUI_LOAD_SCRIPT";
		public static string ScriptLoaded = "GUI_SCRIPT_LOADED";
		public static string ScriptLoadError = "GUI_SCRIPT_LOAD_ERROR";
		public static string RunScript = "GUI_RUN_SCRIPT";
		public static string AbortScript = "GUI_ABORT_SCRIPT";
        public static string PauseAndAbortScript = "GUI_PAUSE_AND_ABORT_SCRIPT";
		public static string ResumeScript = "GUI_RESUME_SCRIPT";
		public static string PauseScript = "GUI_PAUSE_SCRIPT";

		public static string Tools = "GUI_TOOL";
		public static string EditDateTime = "GUI_EDIT_DATETIME";
        
		public static string ManagerUsers = "GUI_MANAGE_USERS";
		public static string ManagerScripts = "GUI_MANAGE_SCRIPTS";
		public static string EditScript = "GUI_EDIT_SCRIPT";
		public static string AddScript = "GUI_ADD_SCRIPT";
		public static string SynchronizeScript = "GUI_SYNCHRONIZE_SCRIPT";
		public static string DeleteScript = "GUI_DELETE_SCRIPT";
		public static string CopyScript = "GUI_COPY_SCRIPT";
		public static string EditScriptName = "GUI_EDIT_SCRIPT_NAME";
		public static string AddScriptsFromThumbdrive = "GUI_ADD_SCRIPTS_FROM_THUMBDRIVE";
		public static string ScriptCopiedOnThumbdrive = "GUI_SCRIPT_COPIED_ON_THUMBDRIVE";
		public static string CopyScriptsToThumbdrive = "GUI_COPY_SCRIPTS_TO_THUMBDRIVE";
        public static string ScriptIOError = "GUI_SCRIPT_IO_ERROR";
        public static string ScriptIOErrorNoScript = "GUI_SCRIPT_IO_ERROR_NO_SCRIPT";
		public static string ScriptSynchronized = "GUI_SCRIPT_SYNCHRONIZED";
        public static string AllScriptSynchronized = "GUI_ALL_SCRIPT_SYNCHRONIZED";
        public static string AskScriptSynchronize = "GUI_ASK_SCRIPT_SYNCHRONIZE";

        public static string EditSettings = "GUI_EDIT_SETTINGS";
        public static string EnterManualControl = "GUI_ENTER_MANUAL_CONTROL";
        public static string ExitManualControl = "GUI_EXIT_MANUAL_CONTROL";
        public static string ManualControlError = "GUI_MANUAL_CONTROL_ERROR";
		public static string EditManualPressure = "GUI_EDIT_MANUAL_PRESSURE";
		public static string EditManualTemperature = "GUI_EDIT_MANUAL_TEMPERATURE";
        public static string StartCleaningWizard = "GUI_START_CLEANING_WIZARD";
        public static string WizardNextStep = "GUI_WIZARD_NEXT_STEP";
        public static string WizardPreviousStep = "GUI_WIZARD_PREVIOUS_STEP";
        public static string WizardCancel = "GUI_WIZARD_CANCEL";

        /// <summary>
        /// DisplayInfo has no GUI_ prefix, unlike its neighbours.
        /// </summary>
        public static string DisplayInfo = "DISPLAY_INFO";

        public static string ExportLog = "GUI_EXPORT_LOGS";
        public static string ExportError = "GUI_EXPORT_ERROR";
        public static string ExportSuccess = "GUI_EXPORT_SUCCESS";

        public static string TopazUsers = "GUI_USE_TOPAZ_USERS";
        public static string LocalUsers = "GUI_USE_LOCAL_USERS";

        public static string SaveNetwork = "GUI_SAVE_NETWORK_SETTINGS";
        public static string EditNetworkError = "GUI_EDIT_NETWORK_SETTINGS_ERROR";
        public static string EditNetwork = "GUI_EDIT_NETWORK_SETTINGS";
        public static string EditNetworkField = "GUI_EDIT_NETWORK_SETTINGS_FIELD";
        public static string EditTopazAddress = "GUI_EDIT_TOPAZ_ADDRESS";
        public static string EditNetworkIPAddress = "GUI_EDIT_NETWORK_SETTINGS_IPADDRESS";
        public static string EditNetworkMaskAddress = "GUI_EDIT_NETWORK_SETTINGS_MASKADDRESS";
        public static string EditNetworkDNSAddress = "GUI_EDIT_NETWORK_SETTINGS_DNSADDRESS";
        public static string EditMailServerAddress = "GUI_EDIT_MAIL_SERVER_ADDRESS";
        public static string EditMailServerPort = "GUI_EDIT_MAIL_SERVER_PORT";
        public static string EditMailServerUsername = "GUI_EDIT_MAIL_SERVER_USERNAME";
        public static string EditMailServerPassword = "GUI_EDIT_MAIL_SERVER_PASSWORD";
        public static string EditMailServerFrom = "GUI_EDIT_MAIL_SERVER_FROM";
        public static string TestMailServer = "GUI_TEST_MAIL_SERVER";
        public static string TestTopazDatabaseSuccess = "GUI_TEST_TOPAZ_DATABASE_SUCCESS";
        public static string TestTopazDatabaseError = "GUI_TEST_TOPAZ_DATABASE_ERROR";

        public static string EditGroupMode                  = "GUI_EDIT_GROUP_MODE";
        /// <summary>
        /// AddGroupSlave's value reads ADD_MORE_SLAVES rather than following the field name.
        /// </summary>
        public static string AddGroupSlave                  = "GUI_ADD_MORE_SLAVES";
        public static string EditGroupSlave                 = "GUI_EDIT_GROUP_SLAVE";
        public static string SaveGroupMode                  = "GUI_SAVE_GROUP_MODE";
        public static string DeleteSlave                    = "GUI_DELETE_SLAVE";
        public static string EditNetworkName                = "GUI_EDIT_NETWORK_NAME";
        public static string SkipChipRunSelection           = "GUI_SKIP_CHIP_RUN_SELECTION";
        public static string ChipRunSelected                = "GUI_CHIP_RUN_SELECTED";

        public static string EnterSlaveMode                 = "GUI_ENTER_SLAVE_MODE";
        public static string ExitSlaveMode                  = "GUI_EXIT_SLAVE_MODE";
        public static string EnterMasterMode                = "GUI_ENTER_MASTER_MODE";
        public static string ExitMasterMode                 = "GUI_EXIT_MASTER_MODE";

        /// <summary>
        /// These two values use a GROUP_MODE_ prefix instead of GUI_.
        /// </summary>
        public static string AllSlavesDone                  = "GROUP_MODE_ALL_SLAVES_DONE";
        public static string SelectChipCount                = "GROUP_MODE_SELECT_CHIP_COUNT";
    }

    /// <summary>
    /// Events for the master side of group mode: locking, loading, ejecting, closing and selecting
    /// scripts across the slaves, and releasing slave mode. Every value is prefixed M_GUI_.
    /// </summary>
    public class MasterGUIEvents
    {
        public MasterGUIEvents() { }

        public static string Acknowledge = "M_GUI_ACK";
        public static string Ignore = "M_GUI_IGNORE";
        public static string Cancel = "M_GUI_CANCEL";

        public static string SlavesLocked = "M_GUI_SLAVES_LOCKED";
        public static string SlavesLockError = "M_GUI_SLAVES_LOCK_ERROR";
        public static string SlavesLoadError        = "M_GUI_SLAVES_LOAD_ERROR";
        public static string SlavesEjectError       = "M_GUI_SLAVES_EJECT_ERROR";
        public static string SlavesLoaded           = "M_GUI_SLAVES_LOADED";
        public static string SlavesEjected          = "M_GUI_SLAVES_EJECTED";
        public static string SlavesEject            = "M_GUI_SLAVES_EJECT";
        public static string SlavesLoad             = "M_GUI_SLAVES_LOAD";
        public static string SlavesClose            = "M_GUI_SLAVES_CLOSE";
        public static string SlavesScriptSelected   = "M_GUI_SLAVES_SCRIPT_SELECTED";
        /// <summary>
        /// This value leaves SLAVES out: M_GUI_REFRESH_SCRIPT_STATUS.
        /// </summary>
        public static string RefreshSlavesScriptStatus   = "M_GUI_REFRESH_SCRIPT_STATUS";
        public static string SlavesScriptSelectError= "M_GUI_SLAVES_SCRIPT_SELECT_ERROR";
        public static string SlavesModeReleased     = "M_GUI_SLAVES_MODE_RELEASED";
    }


}
