/*
 * Creates the objects of the GUI's hierarchical state model and its trigger events, as one part of
 * the partial IFCExecutor class. BuildGUIStates gives each GUI field a new StateMachine, State or
 * TransitionJunction, in groups: main and run screens, user and tools screens, script management,
 * purge, network and mail settings, and group mode. It only assigns fields: it adds no state to a
 * machine and links no states. BuildGUIEvents turns three GUIEvents values into TriggerEvent
 * objects and registers them with guiEnv. Code that reads these fields needs the build methods to
 * have run first, and each new call replaces every object with a new one.
 */
using ScriptEngine;
using IFCInterface;


namespace IFCApplication
{
	public partial class IFCExecutor : StateMachine.AsynchronousExecutor
	{
		//BUILD GUI STATES

		#region BuildGUIStates
		private void BuildGUIStates()
		{
			//TOP-LEVEL OR-STATES
			gui = new StateMachine.StateMachine();
			// gui is a StateMachine rather than a plain State, so it can act as a container; as
			// used here the StateMachine constructor takes no string, so its name is set through
			// the Name property instead.
			gui.Name = "GUI";

			// guiOn is a second StateMachine, named GUI_ON in the same way; which states end up
			// inside gui or guiOn is not decided in this method.
			guiOn = new StateMachine.StateMachine();
			guiOn.Name = "GUI_ON";
			// The strings passed to the State constructors are upper case and mostly end in
			// _SCREEN, but they do not always match the field name: pausingScreen gets
			// PAUSING_RUN_SCREEN and runCompleteScreen gets RUN_SCRIPT_COMPLETE, so search by
			// field name, not by string.
			startupScreenLicense = new StateMachine.State("STARTUP_SCREEN_LICENSE");
			startupScreen = new StateMachine.State("STARTUP_SCREEN");
			// startupEjectedScreen and startupAskEjectScreen use the parameterless State
			// constructor, so unlike their neighbours they are given no string; many later screens
			// are built the same way.
			startupEjectedScreen = new StateMachine.State();
			startupAskEjectScreen = new StateMachine.State();
			selfTestErrorScreen = new StateMachine.State("SELF_TEST_ERROR_SCREEN");
			closedScreen = new StateMachine.State("CLOSED_SCREEN");			
			ejectErrorScreen = new StateMachine.State("EJECT_ERROR_SCREEN");
			ejectedScreen = new StateMachine.State("EJECTED_SCREEN");
			closeErrorScreen = new StateMachine.State("CLOSE_ERROR_SCREEN");
			loadErrorScreen = new StateMachine.State("LOAD_ERROR_SCREEN");
			loadBarcodeErrorScreen = new StateMachine.State("LOAD_BARCODE_ERROR_SCREEN");		
			loadEnterBarcodeScreen = new StateMachine.State("LOAD_ENTER_BARCODE_SCREEN");
			loadChipStatusScreen = new StateMachine.State("LOAD_CHIP_STATUS_SCREEN");
			experimentScreen = new StateMachine.State("EXPERIMENT_SCREEN");
			errorScreen = new StateMachine.State("ERROR_SCREEN");			
			runningScreen = new StateMachine.State("RUNNING_SCREEN");
			loadingScriptScreen = new StateMachine.State("LOADING_SCRIPT_SCREEN");
			startingRunScreen = new StateMachine.State("STARTING_RUN_SCREEN");
            endingRunScreen = new StateMachine.State("ENDING_RUN_SCREEN");
			pausingScreen = new StateMachine.State("PAUSING_RUN_SCREEN");
			resumingScreen = new StateMachine.State("RESUMING_RUN_SCREEN");
			pausedScreen = new StateMachine.State("PAUSED_SCREEN");
			ejectErrorPausedScreen = new StateMachine.State("EJECT_ERROR_PAUSED_SCREEN");
			loadErrorPausedScreen = new StateMachine.State("LOAD_ERROR_PAUSED_SCREEN");		
			ejectedPauseScreen = new StateMachine.State("EJECTED_PAUSE_SCREEN");
			scriptLoadErrorScreen = new StateMachine.State("SCRIPT_LOAD_ERROR_SCREEN");
			enterBarcodeScreen = new StateMachine.State("ENTER_BARCODE_SCREEN");
            runCompleteScreen = new StateMachine.State("RUN_SCRIPT_COMPLETE");
			endingRunOnScriptRuntimeErrorScreen = new StateMachine.State("ENDING_RUN_ON_SCRIPT_RUNTIME_ERROR");
			scriptRuntimeErrorScreen = new StateMachine.State("SCRIPT_ERROR_SCREEN");
			runScriptConfirmScreen = new StateMachine.State("RUN_SCRIPT_CONFIRMATION_SCREEN");
			abortScriptConfirmScreen = new StateMachine.State("ABORT_SCRIPT_CONFIRMATION_SCREEN");
			abortScriptConfirmEjectedScreen = new StateMachine.State("EJECTED_ABORT_SCRIPT_CONFIRMATION_SCREEN");
			abortScriptConfirmPausedScreen = new StateMachine.State("PAUSED_ABORT_SCRIPT_CONFIRMATION_SCREEN");
			pausingAndAbortingScriptScreen = new StateMachine.State("PAUSING_AND_ABORTING_SCREEN");
			chooseUserSourceScreen = new StateMachine.State("CHOOSE_USER_SOURCE_SCREEN");
			topazDatabaseErrorScreen = new StateMachine.State("DATABASE_ERROR_SCREEN");
			loginUserScreen = new StateMachine.State("LOGIN_USER_SCREEN");
			logoutUserScreen = new StateMachine.State("LOGOUT_USER_SCREEN");
			enterPasswordScreen = new StateMachine.State("ENTER_PASSWORD_SCREEN");
			editPasswordScreen = new StateMachine.State("EDIT_PASSWORD_SCREEN");
			// The run-script screens from here down mirror the login, password, user-source and
			// database-error screens above under a RUN_SCRIPT_ prefix, so a change to one of those
			// screens may need the same change in its twin.
			runScriptLoginScreen = new StateMachine.State("RUN_SCRIPT_LOGIN_SCREEN");
			runScriptEnterPassword = new StateMachine.State("RUN_SCRIPT_ENTER_PASSWORD");
			runScriptChooseUserSourceScreen = new StateMachine.State("RUN_SCRIPT_CHOOSE_USER_SOURCE_SCREEN");
			runScriptTopazDatabaseErrorScreen = new StateMachine.State("RUN_SCRIPT_DATABASE_ERROR_SCREEN");
			runScriptChooseChipRun = new StateMachine.State("RUN_SCRIPT_CHOOSE_CHIP_RUN");		
			// runScriptGetChipRunErrorScreen closes the run-script group but, unlike the rest of
			// it, is built without a string.
			runScriptGetChipRunErrorScreen = new StateMachine.State();
			
			
			// exitUserScreenJunction and enterUserScreenJunction are TransitionJunction objects, a
			// different type from State, and take no name; they are the only junctions this method
			// creates.
			exitUserScreenJunction = new StateMachine.TransitionJunction();
			enterUserScreenJunction = new StateMachine.TransitionJunction();


			// In the tools group the screens carry strings up to editUserName, while the
			// notification editors from chooseEditUserEmailNotification on are unnamed.
			toolScreen = new StateMachine.State("TOOLS_SCREEN");
			dateTimeScreen = new StateMachine.State("EDIT_DATETIME_SCREEN");
			manageUsersScreen = new StateMachine.State("MANAGE_USERS_SCREEN");
			editNewUserNameScreen = new StateMachine.State("EDIT_NEW_USERNAME_SCREEN");
			editNewUserScreen = new StateMachine.State("EDIT_NEW_USER_SCREEN");
			editUserScreen = new StateMachine.State("EDIT_USER_SCREEN");
			confirmDeleteUserScreen = new StateMachine.State("CONFIRM_DELETE_USER_SCREEN");
			editNewUserPassword = new StateMachine.State("EDIT_NEW_USER_PASSWORD_SCREEN");
			editUserPassword = new StateMachine.State("EDIT_USER_PASSWORD_SCREEN");
			editUserName = new StateMachine.State("EDIT_USERNAME_SCREEN");
			chooseEditUserEmailNotification = new StateMachine.State();
			editUserEmailNotification = new StateMachine.State();
			editUserSMSNotification = new StateMachine.State();			
			editUserCarrierNotification = new StateMachine.State();

			//script manager state screens
			manageScriptsScreen = new StateMachine.State("MANAGE_SCRIPTS_SCREEN");
			// In the script manager group only manageScriptsScreen has a string; the add, copy,
			// edit, confirm, synchronize and error screens that follow are all unnamed.
			addScriptScreen = new StateMachine.State();
			copyScriptScreen = new StateMachine.State();
			editLocalScriptScreen = new StateMachine.State();
			editUSBScriptScreen = new StateMachine.State();
			confirmScriptDelete = new StateMachine.State();
			confirmScriptAdd = new StateMachine.State();
			confirmSynchronizeScript = new StateMachine.State();
			confirmSynchronizeStep = new StateMachine.State();
			scriptIOErrorScreen = new StateMachine.State();
			editScriptName = new StateMachine.State();
			confirmScriptSave = new StateMachine.State();
			scriptSynchronizingScreen = new StateMachine.State();
			scriptSynchronizationDone = new StateMachine.State();

			// Of the settings, manual control and log export screens that follow, only
			// manualControlScreen is given a string.
			editSettingScreen = new StateMachine.State();
			manualControlScreen = new StateMachine.State("MANUAL_CONTROL_SCREEN");
			confirmManualControlScreen = new StateMachine.State();
			manualControlErrorScreen = new StateMachine.State();
			editManualPressureScreen = new StateMachine.State();
			editManualTemperatureScreen = new StateMachine.State();
			exportLogScreen = new StateMachine.State();
			exportingLogScreen = new StateMachine.State();
			exportLogError = new StateMachine.State();
			exportLogSuccess = new StateMachine.State();

			//GUI Purge State Screens
			ejectingForCleaningScreen = new StateMachine.State();
			// Together with ejectingForCleaningScreen above, the purge screens down to
			// requireSelfCalInfoScreen, eleven in all, use the parameterless constructor.
			ejectingForInterfaceScreen = new StateMachine.State();
			waitingForPurgePlateScreen = new StateMachine.State();
			purgingScreen = new StateMachine.State();
			interfaceCleaningScreen = new StateMachine.State();
			closingForPurgingScreen = new StateMachine.State();
			purgingErrorScreen = new StateMachine.State();
			purgingAbortScreen = new StateMachine.State();
			endingPurgeScreen = new StateMachine.State();
			endingPurgeOnRuntimeErrorScreen = new StateMachine.State();
			requireSelfCalInfoScreen = new StateMachine.State();
			
			// Every network, mail server, database test and group-mode setting screen from here
			// through editSlaveScreen is unnamed.
			editNetworkErrorScreen = new StateMachine.State();
			editNetworkScreen = new StateMachine.State();
			editNetworkIPAddressScreen = new StateMachine.State();
			editNetworkMaskAddressScreen = new StateMachine.State();
			editNetworkDNSAddressScreen = new StateMachine.State();
			editTopazAddressScreen = new StateMachine.State();
			editNetworkNameScreen = new StateMachine.State();

			editMailServerAddress = new StateMachine.State();
			editMailServerPort = new StateMachine.State();
			editMailServerUsername = new StateMachine.State();
			editMailServerPassword = new StateMachine.State();
			editMailServerFrom = new StateMachine.State();
			testMailServer = new StateMachine.State();
			testMailServerDone = new StateMachine.State();
			testTopazDatabaseSuccess = new StateMachine.State();
			testTopazDatabaseError = new StateMachine.State();

			editGroupModeScreen = new StateMachine.State();
			editSlaveListScreen = new StateMachine.State();
			addMoreSlavesScreen = new StateMachine.State();
			editSlaveScreen = new StateMachine.State();

			//SLAVE MODE STATES
			groupMode = new StateMachine.StateMachine();
			// groupMode is a StateMachine named GROUP_MODE_GUI; slaveMode and masterMode below are
			// StateMachine containers as well but receive no Name, while singleMode is a plain
			// named State.
			groupMode.Name = "GROUP_MODE_GUI";
			singleMode = new StateMachine.State("SINGLE_MODE");
			slaveMode = new StateMachine.StateMachine();
			masterMode = new StateMachine.StateMachine();
			// Among the group-mode screens only slaveModeScreen has a string; the slave lock,
			// load, eject, script and quit states after it are unnamed.
			slaveModeScreen = new StateMachine.State("SLAVE_MODE_SCREEN");
			selectChipCountScreen = new StateMachine.State();
			slavesLockError = new StateMachine.State();
			waitingForSlavesLock = new StateMachine.State();
			selectSlavesExperimentScreen = new StateMachine.State();
			ejectLoadSlavesScreen = new StateMachine.State();
			slavesRunningScreen = new StateMachine.State();
			slavesDoneScreen = new StateMachine.State();
			// The verifying states come in pairs for loaded and ejected, each with a plain form
			// and an AfterError form, so error handling for these checks has states of its own.
			verifyingSlavesLoadedState = new StateMachine.State();
			verifyingSlavesEjectedState = new StateMachine.State();
			verifyingSlavesLoadedStateAfterError = new StateMachine.State();
			verifyingSlavesEjectedStateAfterError = new StateMachine.State();
			loadSlavesError = new StateMachine.State();
			ejectSlavesError = new StateMachine.State();
			slavesSelectingScript = new StateMachine.State();
			slavesConfirmScreen = new StateMachine.State();
			waitingForSlavesScriptDone = new StateMachine.State();
			slavesDoneCloseScreen = new StateMachine.State();
			quitModeOnError = new StateMachine.State();
			quitMode = new StateMachine.State();


		}
		#endregion
		//BUILD GUI EVENTS

		#region BuildGUIEvents
		private void BuildGUIEvents()
		{
			// All three events are built before any AddEvent call, so each registration receives a
			// newly made object rather than one left in the field by an earlier call.
			updateScreen = new StateMachine.TriggerEvent(GUIEvents.UpdateScreen);
			ack = new StateMachine.TriggerEvent(GUIEvents.Acknowledge);
			ignore = new StateMachine.TriggerEvent(GUIEvents.Ignore);
            // Each event is added to guiEnv once per call of BuildGUIEvents; guiEnv is only read
            // here, so it must already be set before this method runs.
            guiEnv.AddEvent(updateScreen);
            guiEnv.AddEvent(ack);
            guiEnv.AddEvent(ignore);
		}
		#endregion

	}
}
