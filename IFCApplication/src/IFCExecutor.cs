/*
 * Exposes read-only status properties that turn the active states of the gui, ifc and
 * pressureSystem machines into simple values such as flags, SlaveStatus and ScriptRunStatus. It
 * also declares the fields for every state, sub-machine, junction and trigger event.
 * BuildIFCStates creates the IFC, load-system and pressure-system machines and their states.
 * BuildIFCEvents creates the trigger events and the monitor machine, and registers the events with
 * base.Environment. Each property indexes base.CurrentActiveStates by a machine field, so that
 * field must hold the machine before the property is read.
 */
using System;
using StateMachine;
using System.Data.SqlClient;
using System.IO.Ports;

namespace IFCApplication 
{
    public partial class IFCExecutor : AsynchronousExecutor
    {
        #region Data member

        #region Properties

        /// <summary>
        /// True only when the gui machine's active state is the ejectedScreen object itself; the
        /// comparison is by reference, so a different State with the same name would not match.
        /// </summary>
        public bool IsEjected
        {
            get 
            {
                State state = base.CurrentActiveStates[gui];
                return (state == ejectedScreen);
            }
        }

        /// <summary>
        /// True when the gui machine rests on one of four screens: ejected, experiment, closed or
        /// chip-status. Every other screen reads as not idle, including run, pause, purge, error
        /// and settings screens.
        /// </summary>
        public bool IsIdle
        {
            get 
            { 
                // A single lookup is reused for all four comparisons, so the answer reflects one
                // moment of the gui machine even if it changes concurrently.
                State state = base.CurrentActiveStates[gui];
                return (state == ejectedScreen || state == experimentScreen || state == closedScreen || state == loadChipStatusScreen);
            }
        }

        /// <summary>
        /// The order of the checks sets priority between the ifc and gui machines. Example: with
        /// ifc in loadingError and gui on runningScreen, the result is LoadError, not
        /// RunningScript. With ifc in criticalError and gui on runningScreen, the result is
        /// RunningScript, because the run-screen check comes before MajorError. Any combination
        /// matched by no branch falls through to Busy.
        /// </summary>
        public SlaveStatus CurrentSlaveStatus
        {
            get
            {
                State guiState = base.CurrentActiveStates[gui];
                State ifcState = base.CurrentActiveStates[ifc];

                // Eject and load faults in the ifc machine come first, so they are reported
                // whatever screen the gui shows.
                if (ifcState == ejectingError)
                {
                    return SlaveStatus.EjectError;
                }
                else if (ifcState == loadingError)
                {
                    return SlaveStatus.LoadError;
                }
                else if (guiState == closedScreen)
                {
                    return SlaveStatus.Closed;
                }
                else if (guiState == ejectedScreen)
                {
                    return SlaveStatus.Ejected;
                }
                else if (ifcState == closingError)
                {
                    return SlaveStatus.CloseError;
                }
                else if (guiState == scriptLoadErrorScreen || guiState == scriptRuntimeErrorScreen)
                {
                    return SlaveStatus.ScriptError;
                }
                else if (guiState == loadingScriptScreen || guiState == startingRunScreen || guiState == runningScreen || guiState == endingRunScreen || guiState == endingRunOnScriptRuntimeErrorScreen)
                {
                    return SlaveStatus.RunningScript;
                }
                else if (guiState == runCompleteScreen)
                {
                    return SlaveStatus.ScriptDone;
                }
                else if (ifcState == forceShutdown || ifcState == criticalError)
                {
                    return SlaveStatus.MajorError;
                }
                else if (guiState == experimentScreen || guiState == loadChipStatusScreen)
                {
                    return SlaveStatus.Loaded;
                }
                else
                {
                    return SlaveStatus.Busy;
                }
            }
        }

        /// <summary>
        /// Gui screens are checked first, and the ifc state decides only when the gui is on none of
        /// the listed run-related screens. Example: gui on pausedScreen while ifc is ejecting
        /// returns Paused, not Ejecting. Purging screens count as Running, and purgingAbortScreen
        /// counts as Aborting.
        /// </summary>
        public ScriptRunStatus CurrentScriptRunStatus
        {
            get
            {
                State myIFCState = base.CurrentActiveStates[ifc];
                State myGUIState = base.CurrentActiveStates[gui];

                // Ending a run or a purge after a runtime error still reports Running, not
                // Finishing.
                if (myGUIState == runningScreen || myGUIState == endingRunOnScriptRuntimeErrorScreen || myGUIState == purgingScreen || myGUIState == endingPurgeOnRuntimeErrorScreen)
                {
                    return ScriptRunStatus.Running;
                }
                else if (myGUIState == startingRunScreen || myGUIState == loadingScriptScreen)
                {
                    return ScriptRunStatus.LoadingScript;
                }
                else if (myGUIState == pausingScreen)
                {
                    return ScriptRunStatus.Pausing; 
                }
                else if (myGUIState == pausingAndAbortingScriptScreen || myGUIState == purgingAbortScreen)
                {
                    return ScriptRunStatus.Aborting;
                }
                else if (myGUIState == endingPurgeScreen || myGUIState == endingRunScreen || myGUIState == ejectingForInterfaceScreen)
                {
                    return ScriptRunStatus.Finishing;
                }
                else if (myGUIState == pausedScreen)
                {
                    return ScriptRunStatus.Paused;
                }

                // Reached only when the gui shows none of the run screens above, so ifc states
                // describe the tray mechanism between runs.
                if (myIFCState == loading)
                {
                    return ScriptRunStatus.Loading;
                }
                else if (myIFCState == loadingError)
                {
                    return ScriptRunStatus.LoadingError;
                }
                else if (myIFCState == ejectingError)
                {
                    return ScriptRunStatus.EjectingError;
                }
                else if (myIFCState == ejecting)
                {
                    return ScriptRunStatus.Ejecting;
                }
                else if (myIFCState == ejected)
                {
                    return ScriptRunStatus.Ejected;
                }
                else if (myIFCState == criticalError)
                {
                    return ScriptRunStatus.Error;
                }
                else
                {
                    return ScriptRunStatus.Idle;
                }
            }
        }

        /// <summary>
        /// True only while the gui is on runningScreen and the context reports no abort request.
        /// Because &amp;&amp; short-circuits, context is read only when the gui is on
        /// runningScreen; context starts null, so it must be assigned before that screen can become
        /// active.
        /// </summary>
        public bool AllowForTankLeakCheck
        {
            get 
            {
                State myGUIState = base.CurrentActiveStates[gui];

                if (myGUIState == runningScreen && !context.IsAbortRequested && !context.IsAbortRequested)
                {
                    return true;
                }

                return false;
            }
        }

        /// <summary>
        /// Compares the pressureSystem machine's active state with ready. Any other pressure state,
        /// including the one named PRESSURE_SYSTEM_NOT_READY, gives false.
        /// </summary>
        public bool IsReadyForOperation
        {
            get { return (base.CurrentActiveStates[pressureSystem] == ready); }
        }

        #endregion

        public bool wasGoingIntoMasterMode = false;
        
        /// <summary>
        /// Shared application context, read by AllowForTankLeakCheck for its abort flag; starts
        /// null until assigned.
        /// </summary>
        private AppContext context = null;
        private IFCBase env = null;
        private GUI guiEnv = null;
        private ScriptEnvironment scriptEnv = null;
        private SlaveEnvironment slaveEnv = null;

        /// <summary>
        /// Each State field below that belongs to the IFC, load or pressure system is created in
        /// BuildIFCStates; the declaration order here does not match the creation order there.
        /// </summary>
        private State preBoot;
        private State boot;
        private State prepareSelfTesting;
        private State selfTesting;
        private State finishSelfTesting;
        private State forceShutdown;
        private State closed;
        private State ejected;
        private State loaded;
        private State ejecting;
        private State loading;
        private State closing;
        private State ejectingError;
        private State loweringTray;
        /// <summary>
        /// These four states are created without names in BuildIFCStates, unlike the other IFC
        /// states.
        /// </summary>
        private State needEjectBeforeSelftest;
        private State ejectingBeforeSelftest;
        private State ejectedBeforeSelfTest;
        private State closingBeforeSelfTest;
        private State loadingError;
        private State closingError;
        private State criticalError;
        private State loadingCurrentIFCState;
        private State savingCurrentIFCState;
        private State ready;
        private State pressureSystemOff;
        private State pressureSystemIdle;
        private State settingValve;
        private State settingPressure;
        private State readingValve;
        private State settingTemperature;
        private State readingPressure;
        private State sleeping;
        private State pausingSleep;
        private State resumingSleep;
        private State readingTemperature;
        private State estimatingTime;
        private State updatingRegulatorCalibration;

        private State settingChipRFIDStatus;
        private State readingChipRFIDStatus;

        /// <summary>
        /// Junction created in BuildIFCStates with no transitions attached there.
        /// </summary>
        private TransitionJunction resumingJunction;

        /// <summary>
        /// Sub-machines of the IFC side. loadSystem is set to the same instance as ifc, and monitor
        /// is created in BuildIFCEvents rather than BuildIFCStates.
        /// </summary>
        private StateMachine.StateMachine on;           //child state of boot startup
        private StateMachine.StateMachine ifc;          
        private StateMachine.StateMachine monitor;
        private StateMachine.StateMachine monitorOn;
        private StateMachine.StateMachine pressureSystemOn;
        private StateMachine.StateMachine pressureSystem;
        private StateMachine.StateMachine loadSystem;
        private State monitorOff;
        private State monitorReading;
        private State monitorIdle;
        /// <summary>
        /// Timer-driven and script-driven machines; none of them is constructed in the methods
        /// shown here.
        /// </summary>
        private TimerStateMachine monitorTimer;
        private TimerStateMachine licenseTimer;
        private ScriptStateMachine scripting;

        /// <summary>
        /// Trigger events created in BuildIFCEvents from IFCEvents values and registered there with
        /// base.Environment.
        /// </summary>
        private TriggerEvent reboot;
        private TriggerEvent majorError;
        private TriggerEvent bootDone;
        private TriggerEvent eject;
        private TriggerEvent load;
        private TriggerEvent close;
        private TriggerEvent ejectDone;
        private TriggerEvent loadDone;
        private TriggerEvent closeDone;
        private TriggerEvent loadError;
        private TriggerEvent loadBarcodeError;
        private TriggerEvent ejectError;
        private TriggerEvent closeError;
        private TriggerEvent shutdownDone;
        private TriggerEvent startMonitor;
        private TriggerEvent stopMonitor;
        private TriggerEvent monitorReadDone;
        private TriggerEvent monitorRead;

        /// <summary>
        /// Gui machine whose active state drives most of the status properties; it is used as a key
        /// into base.CurrentActiveStates.
        /// </summary>
        private StateMachine.StateMachine gui;

        private StateMachine.StateMachine guiOn;
        /// <summary>
        /// Screen states of the gui machine. The status properties compare against a subset of them
        /// by reference.
        /// </summary>
        private State startupScreenLicense;
        private State startupScreen;
        private State experimentScreen;
        private State errorScreen;
        private State selfTestErrorScreen;
        private State startupEjectedScreen;
        private State startupAskEjectScreen;
        private State loadChipStatusScreen;

        private State ejectedScreen;
        private State closedScreen;
        private State loadingScriptScreen;
        private State loadErrorScreen;
        private State loadBarcodeErrorScreen;
        private State ejectErrorScreen;
        private State closeErrorScreen;
        
        private State runningScreen;
        private State pausingScreen;
        private State resumingScreen;
        private State endingRunScreen;
        private State pausedScreen;
        private State startingRunScreen;
        private State loadEnterBarcodeScreen;
        private State enterBarcodeScreen;
        private State ejectErrorPausedScreen;
        private State loadErrorPausedScreen;
        private State ejectedPauseScreen;
        private State scriptLoadErrorScreen;
        private State runScriptConfirmScreen;
        private State abortScriptConfirmScreen;
        private State abortScriptConfirmEjectedScreen;
        private State abortScriptConfirmPausedScreen;
        private State runScriptLoginScreen;
        private State runScriptEnterPassword;
        private State runCompleteScreen;
        private State endingRunOnScriptRuntimeErrorScreen;
        private State scriptRuntimeErrorScreen;
        private State toolScreen;
        private State dateTimeScreen;
        private State manageUsersScreen;
        private State editNewUserNameScreen;
        private State editNewUserScreen;
        private State editUserScreen;
        private State confirmDeleteUserScreen;
        private State editNewUserPassword;
        private State editUserPassword;
        private State editUserName;
        private State editSettingScreen;
        private State chooseEditUserEmailNotification;
        private State editUserSMSNotification;
        private State editUserCarrierNotification;
        private State editUserEmailNotification;
        private State exportLogScreen;
        private State exportLogSuccess;
        private State exportLogError;
        private State exportingLogScreen;

        /// <summary>
        /// Gui-side trigger events; they are not created or registered by BuildIFCEvents.
        /// </summary>
        private TriggerEvent updateScreen;
        private TriggerEvent ack;
        private TriggerEvent ignore;

        private TransitionJunction enterUserScreenJunction;
        private TransitionJunction exitUserScreenJunction;
        private State chooseUserSourceScreen;
        private State loginUserScreen;
        private State logoutUserScreen;
        private State enterPasswordScreen;
        private State editPasswordScreen;
        private State topazDatabaseErrorScreen;
        private State runScriptGetChipRunErrorScreen;
        private State runScriptChooseUserSourceScreen;
        private State runScriptTopazDatabaseErrorScreen;
        private State runScriptChooseChipRun;

        private State manageScriptsScreen;
        private State addScriptScreen;
        private State copyScriptScreen;
        private State editLocalScriptScreen;
        private State editUSBScriptScreen;
        private State confirmScriptDelete;
        private State confirmScriptAdd;
        private State confirmSynchronizeScript;
        private State confirmSynchronizeStep;
        private State scriptIOErrorScreen;
        private State editScriptName;
        private State confirmScriptSave;
        private State scriptSynchronizingScreen;
        private State scriptSynchronizationDone;

        private State confirmManualControlScreen;
        private State manualControlScreen;
        private State manualControlErrorScreen;
        private State editManualPressureScreen;
        private State editManualTemperatureScreen;
        private State editNetworkErrorScreen;
        private State editNetworkScreen;
        private State editNetworkIPAddressScreen;
        private State editNetworkMaskAddressScreen;
        private State editNetworkDNSAddressScreen;
        private State editTopazAddressScreen;
        private State editNetworkNameScreen;
        private State editMailServerAddress;
        private State editMailServerPort;
        private State editMailServerUsername;
        private State editMailServerPassword;
        private State editMailServerFrom;
        private State testMailServer;
        private State testMailServerDone;
        private State testTopazDatabaseSuccess;
        private State testTopazDatabaseError;
        private State editGroupModeScreen;
        private State editSlaveListScreen;
        private State addMoreSlavesScreen;
        private State editSlaveScreen;
        private State pausingAndAbortingScriptScreen;
        private State ejectingForCleaningScreen;
        private State waitingForPurgePlateScreen;
        private State purgingScreen;
        private State purgingErrorScreen;
        private State ejectingForInterfaceScreen;
        private State interfaceCleaningScreen;
        private State closingForPurgingScreen;
        private State purgingAbortScreen;
        private State endingPurgeScreen;
        private State endingPurgeOnRuntimeErrorScreen;
        private State requireSelfCalInfoScreen;

        private StateMachine.StateMachine groupMode;     //child state of guiService
        private StateMachine.StateMachine masterMode;
        private StateMachine.StateMachine slaveMode;
        private State singleMode;
        private State slaveModeScreen;
        private State quitModeOnError;
        private State quitMode;
        private State selectChipCountScreen;
        private State slavesLockError;
        private State waitingForSlavesLock;
        private State ejectLoadSlavesScreen;
        private State selectSlavesExperimentScreen;
        private State slavesRunningScreen;
        private State slavesDoneScreen;
        private State verifyingSlavesLoadedState;
        private State verifyingSlavesEjectedState;
        private State loadSlavesError;
        private State ejectSlavesError;
        private State verifyingSlavesLoadedStateAfterError;
        private State verifyingSlavesEjectedStateAfterError;
        private State slavesConfirmScreen;
        private State slavesSelectingScript;
        private State waitingForSlavesScriptDone;
        private State slavesDoneCloseScreen;

        #endregion

        #region Private methods

        /// <summary>
        /// Creates the ifc and pressureSystem machines, the on and pressureSystemOn sub-machines,
        /// every IFC, load and pressure State, and the resuming junction. It only constructs
        /// objects: no state is added to a machine and no transition is defined here. The
        /// properties above rely on these fields later, because a state field that is still null
        /// never equals an active state.
        /// </summary>
        private void BuildIFCStates()
        {
            ifc = new StateMachine.StateMachine();
            ifc.Name = "IFC";
            // loadSystem and ifc now point to the same machine object, so anything done through
            // one is seen through the other, and CurrentActiveStates[loadSystem] equals
            // CurrentActiveStates[ifc].
            this.loadSystem = ifc;

            pressureSystem = new StateMachine.StateMachine();
            pressureSystem.Name = "PRESSURE_SYSTEM";

            // ifc child state.
            boot = new State("BOOT");
            // The named states carry their string into the State constructor; the four states
            // created next use the parameterless constructor instead.
            preBoot = new State("PRE_BOOT");
            needEjectBeforeSelftest = new State();
            ejectingBeforeSelftest = new State();
            ejectedBeforeSelfTest = new State();
            closingBeforeSelfTest = new State();

            selfTesting = new State("SELF_TESTING");
            prepareSelfTesting = new State("PREPARE_SELF_TESTING");
            finishSelfTesting = new State("FINISH_SELF_TESTING");
            
            forceShutdown = new State("FORCE_SHUTDOWN");

            // on and pressureSystemOn are machines rather than plain states, so each can later
            // hold its own child states.
            on = new StateMachine.StateMachine();
            on.Name = "ON";
            pressureSystemOff = new State("PRESSURE_SYSTEM_OFF");

            pressureSystemOn = new StateMachine.StateMachine();
            pressureSystemOn.Name = "PRESSURE_SYSTEM_ON";

            // load system child state.
            loaded = new State("LOADED");
            // Load-system states; the error states here are the ones tested first by
            // CurrentSlaveStatus and CurrentScriptRunStatus.
            ejecting = new State("EJECTING");
            ejected = new State("EJECTED");
            loading = new State("LOADING");
            closed = new State("CLOSED");
            closing = new State("CLOSING");
            loweringTray = new State("LOWERING_TRAY");
            closingError = new State("CLOSING_ERROR");
            ejectingError = new State("EJECTING_ERROR");
            loadingError = new State("LOADING_ERROR");

            // Separate states for loading and saving the stored IFC state.
            loadingCurrentIFCState = new State("LOADING_IFC_STATE");
            savingCurrentIFCState = new State("SAVING_IFC_STATE");

            // pressure system states
            ready = new State("READY");
            // The field name pressureSystemIdle and the state name PRESSURE_SYSTEM_NOT_READY
            // differ; code should refer to the field.
            pressureSystemIdle = new State("PRESSURE_SYSTEM_NOT_READY");
            readingPressure = new State("READING_PRESSURE");
            settingPressure = new State("SETTING_PRESSURE");
            readingValve = new State("READING_VALVE");
            settingValve = new State("SETTING_VALVE");
            readingTemperature = new State("READING_TEMPERATURE");
            settingTemperature = new State("SETTING_TEMPERATURE");
            updatingRegulatorCalibration = new State("UPDATING_REG_CALIBRATION");

            // Sleep states with pause and resume counterparts, alongside the separately created
            // resumingJunction.
            sleeping = new State("SLEEPING");
            pausingSleep = new State("PAUSING_SLEEP");
            resumingSleep = new State("RESUMING_SLEEP");

            estimatingTime = new State("ESTIMATING_TIME");

            // Read and write states for the chip RFID status.
            settingChipRFIDStatus = new State("SETTING_CHIP_RFID_STS");
            readingChipRFIDStatus = new State("READING_CHIP_RFID_STS");

            // setting transition
            resumingJunction = new TransitionJunction();

            // criticalError is tested by both CurrentSlaveStatus (MajorError) and
            // CurrentScriptRunStatus (Error).
            criticalError = new State("CRITICAL_ERROR");
        }

        /// <summary>
        /// Creates one TriggerEvent per IFCEvents value used on the IFC side, plus the monitor
        /// machine, then registers all 18 events with base.Environment. It reads base.Environment,
        /// so that must exist before this runs. Registration follows a different order from
        /// creation, but every created event is registered exactly once.
        /// </summary>
        private void BuildIFCEvents()
        {
            reboot = new TriggerEvent(IFCEvents.Reboot);
            bootDone = new TriggerEvent(IFCEvents.BootDone);
            majorError = new TriggerEvent(IFCEvents.MajorError);
            shutdownDone = new TriggerEvent(IFCEvents.ShutdownDone);

            eject = new TriggerEvent(IFCEvents.Eject);
            load = new TriggerEvent(IFCEvents.Load);
            close = new TriggerEvent(IFCEvents.Close);
            
            ejectDone = new TriggerEvent(IFCEvents.EjectDone);
            closeDone = new TriggerEvent(IFCEvents.CloseDone);
            loadDone = new TriggerEvent(IFCEvents.LoadDone);
            loadError = new TriggerEvent(IFCEvents.LoadError);
            loadBarcodeError = new TriggerEvent(IFCEvents.LoadBarcodeError);
            ejectError = new TriggerEvent(IFCEvents.EjectError);
            closeError = new TriggerEvent(IFCEvents.CloseError);

            // The monitor machine is created here with the monitor events rather than in
            // BuildIFCStates; its states monitorOff, monitorReading and monitorIdle are not
            // created in either method.
            monitor = new StateMachine.StateMachine();
            monitor.Name = "IFC_MONITOR";
            startMonitor = new TriggerEvent(IFCEvents.StartMonitor);
            stopMonitor = new TriggerEvent(IFCEvents.StopMonitor);
            monitorReadDone = new TriggerEvent(IFCEvents.MonitorReadDone);
            monitorRead = new TriggerEvent(IFCEvents.MonitorRead);

            //make sure all new event is added in IFCEvent enums
            base.Environment.AddEvent(reboot);
            // Registration continues for the remaining events; the reboot event was registered on
            // the line just before this one.
            base.Environment.AddEvent(bootDone);
            base.Environment.AddEvent(ejectDone);
            base.Environment.AddEvent(loadDone);
            base.Environment.AddEvent(closeDone);
            base.Environment.AddEvent(loadError);
            base.Environment.AddEvent(loadBarcodeError);
            base.Environment.AddEvent(ejectError);
            base.Environment.AddEvent(closeError);
            base.Environment.AddEvent(majorError);
            base.Environment.AddEvent(shutdownDone);
            base.Environment.AddEvent(eject);
            base.Environment.AddEvent(load);
            base.Environment.AddEvent(close);
            // The four monitor events are registered last.
            base.Environment.AddEvent(startMonitor);
            base.Environment.AddEvent(stopMonitor);
            base.Environment.AddEvent(monitorReadDone);
            base.Environment.AddEvent(monitorRead);
        }

        #endregion
    }
}
