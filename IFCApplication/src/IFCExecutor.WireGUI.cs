using System;
using StateMachine;
using System.Windows.Forms;
using System.IO;
using MobileUI;
using Logger;
using IFCInterface;
using Automation;

namespace IFCApplication
{
  public partial class IFCExecutor : AsynchronousExecutor
  {
    #region Wire Machine

    /// <summary>
    /// Only builds the graph. The anonymous delegates passed in here do not run now; they run
    /// later, when a state is entered or left, a transition is taken or an event arrives, and
    /// because C# closures capture variables rather than values, each one reads context, env and
    /// guiEnv as they are at that moment.
    /// </summary>
    private void WireGUI()
    {
      // The boot screens, selfTestErrorScreen and errorScreen sit directly under gui. Every screen
      // reachable after startup is added to guiOn, which is itself one of gui's states, so
      // transitions declared on guiOn.Transitions connect screens inside that composite.
      gui.States.Add(startupScreenLicense);
      gui.States.Add(startupScreen);
      gui.States.Add(guiOn);
      gui.States.Add(startupEjectedScreen);
      gui.States.Add(startupAskEjectScreen);
      gui.States.Add(selfTestErrorScreen);

      // experimentScreen is the script selection screen that most load paths end on; errorScreen,
      // added next, stays at the gui level beside the startup screens.
      guiOn.States.Add(experimentScreen);
      gui.States.Add(errorScreen);
      
      // Tray screens: closed, ejected and their close, eject and load error variants, plus the
      // barcode error and manual barcode entry screens that a failed barcode read leads to.
      guiOn.States.Add(closedScreen);
      guiOn.States.Add(ejectedScreen);
      guiOn.States.Add(closeErrorScreen);
      guiOn.States.Add(ejectErrorScreen);
      guiOn.States.Add(loadErrorScreen);
      guiOn.States.Add(loadBarcodeErrorScreen);
      guiOn.States.Add(loadEnterBarcodeScreen);
      guiOn.States.Add(loadChipStatusScreen);
      // Run lifecycle screens from loading a script through starting, running, pausing, ending and
      // completing, with paused variants for a tray that is ejected or fails while the run is
      // paused, and the abort confirmation screens for running, paused and ejected-while-paused
      // cases.
      guiOn.States.Add(runningScreen);
      guiOn.States.Add(loadingScriptScreen);
      guiOn.States.Add(startingRunScreen);
      guiOn.States.Add(endingRunScreen);
      guiOn.States.Add(pausingScreen);
      guiOn.States.Add(pausedScreen);
      guiOn.States.Add(resumingScreen);
      guiOn.States.Add(ejectedPauseScreen);
      guiOn.States.Add(ejectErrorPausedScreen);
      guiOn.States.Add(loadErrorPausedScreen);
      guiOn.States.Add(scriptLoadErrorScreen);
      guiOn.States.Add(runScriptConfirmScreen);
      guiOn.States.Add(abortScriptConfirmEjectedScreen);
      guiOn.States.Add(abortScriptConfirmScreen);
      guiOn.States.Add(abortScriptConfirmPausedScreen);
      guiOn.States.Add(enterBarcodeScreen);
      guiOn.States.Add(runCompleteScreen);
      guiOn.States.Add(endingRunOnScriptRuntimeErrorScreen);
      guiOn.States.Add(scriptRuntimeErrorScreen);
      guiOn.States.Add(pausingAndAbortingScriptScreen);

      // These login, password, user source and chip run screens are used only on the path from
      // selecting a script to confirming its run. They are separate from the general login screens
      // below, so their Cancel transitions can return to experimentScreen instead of going through
      // the exit junction.
      guiOn.States.Add(runScriptEnterPassword);
      guiOn.States.Add(runScriptLoginScreen);
      guiOn.States.Add(runScriptChooseUserSourceScreen);
      guiOn.States.Add(runScriptTopazDatabaseErrorScreen);
      guiOn.States.Add(runScriptChooseChipRun);
      guiOn.States.Add(runScriptGetChipRunErrorScreen);

      // General login and logout screens. The two Junction states get no entry action in this
      // method; they are entered and left by transitions that carry no event, so the choice of
      // where to go rests only on their conditions.
      guiOn.States.Add(chooseUserSourceScreen);
      guiOn.States.Add(topazDatabaseErrorScreen);
      guiOn.States.Add(loginUserScreen);
      guiOn.States.Add(logoutUserScreen);
      guiOn.States.Add(enterPasswordScreen);
      guiOn.States.Add(editPasswordScreen);
      guiOn.States.Add(exitUserScreenJunction);
      guiOn.States.Add(enterUserScreenJunction);

      guiOn.States.Add(toolScreen);

      // User management screens: the list, the two-step new user flow (name, then details and
      // password), editing an existing user's name, password and e-mail or SMS notification, and
      // delete confirmation.
      guiOn.States.Add(dateTimeScreen);
      guiOn.States.Add(manageUsersScreen);
      guiOn.States.Add(editNewUserNameScreen);
      guiOn.States.Add(editNewUserScreen);
      guiOn.States.Add(editUserScreen);
      guiOn.States.Add(confirmDeleteUserScreen);
      guiOn.States.Add(editUserPassword);
      guiOn.States.Add(editUserName);
      guiOn.States.Add(chooseEditUserEmailNotification);
      guiOn.States.Add(editUserEmailNotification);
      guiOn.States.Add(editUserSMSNotification);
      guiOn.States.Add(editUserCarrierNotification);
      guiOn.States.Add(editNewUserPassword);

      // Settings, manual control with its confirmation and error screens, and the two keyboard
      // screens that read a new pressure or temperature value.
      guiOn.States.Add(editSettingScreen);
      guiOn.States.Add(manualControlScreen);
      guiOn.States.Add(confirmManualControlScreen);
      guiOn.States.Add(manualControlErrorScreen);
      guiOn.States.Add(editManualPressureScreen);
      guiOn.States.Add(editManualTemperatureScreen);

      // Script management: copying scripts between local storage and the thumbdrive, renaming,
      // deleting, confirmations, and the synchronization progress and done screens.
      guiOn.States.Add(manageScriptsScreen);
      guiOn.States.Add(scriptIOErrorScreen);
      guiOn.States.Add(addScriptScreen);
      guiOn.States.Add(copyScriptScreen);
      guiOn.States.Add(editLocalScriptScreen);
      guiOn.States.Add(editScriptName);
      guiOn.States.Add(editUSBScriptScreen);
      guiOn.States.Add(confirmScriptDelete);

      // Confirmation screens for adding a script locally and for saving a script on the
      // thumbdrive; both decide on entry whether to word the dialog as an overwrite.
      guiOn.States.Add(confirmScriptAdd);
      guiOn.States.Add(confirmScriptSave);

      guiOn.States.Add(confirmSynchronizeScript);
      guiOn.States.Add(confirmSynchronizeStep);
      guiOn.States.Add(scriptSynchronizingScreen);
      guiOn.States.Add(scriptSynchronizationDone);

      // Log export is four states: ask for the USB key, copy, then success or error, with both
      // outcomes returning to the tool screen on Acknowledge.
      guiOn.States.Add(exportLogScreen);
      guiOn.States.Add(exportingLogScreen);
      guiOn.States.Add(exportLogSuccess);
      guiOn.States.Add(exportLogError);

      // Cleaning wizard states: eject and wait for the purge plate, close, run the purge sequence,
      // then eject again for interface plate cleaning, plus error, abort and reboot-recommendation
      // screens.
      guiOn.States.Add(ejectingForCleaningScreen);
      guiOn.States.Add(closingForPurgingScreen);
      guiOn.States.Add(ejectingForInterfaceScreen);
      guiOn.States.Add(purgingScreen);
      guiOn.States.Add(endingPurgeScreen);
      guiOn.States.Add(interfaceCleaningScreen);
      guiOn.States.Add(waitingForPurgePlateScreen);
      guiOn.States.Add(purgingErrorScreen);
      guiOn.States.Add(purgingAbortScreen);
      guiOn.States.Add(endingPurgeOnRuntimeErrorScreen);
      guiOn.States.Add(requireSelfCalInfoScreen);

      // Network and mail server field editors, the mail and Topaz database connection tests, and
      // the group mode editors for the slave list.
      guiOn.States.Add(editNetworkErrorScreen);
      guiOn.States.Add(editNetworkScreen);
      guiOn.States.Add(editNetworkIPAddressScreen);
      guiOn.States.Add(editNetworkMaskAddressScreen);
      guiOn.States.Add(editNetworkDNSAddressScreen);
      guiOn.States.Add(editTopazAddressScreen);
      guiOn.States.Add(editNetworkNameScreen);
      guiOn.States.Add(editMailServerAddress);
      guiOn.States.Add(editMailServerPort);
      guiOn.States.Add(editMailServerUsername);
      guiOn.States.Add(editMailServerFrom);
      guiOn.States.Add(editMailServerPassword);
      guiOn.States.Add(testMailServer);
      guiOn.States.Add(testMailServerDone);
      guiOn.States.Add(testTopazDatabaseSuccess);
      guiOn.States.Add(testTopazDatabaseError);
      guiOn.States.Add(editGroupModeScreen);
      guiOn.States.Add(editSlaveListScreen);
      guiOn.States.Add(addMoreSlavesScreen);
      guiOn.States.Add(editSlaveScreen);

      // While any screen inside guiOn is current, IFCEvents.UpdateStatus just redraws the screen
      // through guiEnv.UpdateScreen without changing state.
      guiOn.AddEventAction(IFCEvents.UpdateStatus, new CommandAction(guiEnv, new DelegateCommand("Update screen", delegate()
      {
        guiEnv.UpdateScreen();
      })));

      // The four startup screens are children of gui, not guiOn, so each needs its own
      // UpdateStatus handler; selfTestErrorScreen and errorScreen get none.
      startupScreen.AddEventAction(IFCEvents.UpdateStatus, new CommandAction(guiEnv, new DelegateCommand("Update screen", delegate()
      {
        guiEnv.UpdateScreen();
      })));

      startupScreenLicense.AddEventAction(IFCEvents.UpdateStatus, new CommandAction(guiEnv, new DelegateCommand("Update screen", delegate()
      {
        guiEnv.UpdateScreen();
      })));

      startupEjectedScreen.AddEventAction(IFCEvents.UpdateStatus, new CommandAction(guiEnv, new DelegateCommand("Update screen", delegate()
      {
        guiEnv.UpdateScreen();
      })));

      startupAskEjectScreen.AddEventAction(IFCEvents.UpdateStatus, new CommandAction(guiEnv, new DelegateCommand("Update screen", delegate()
      {
        guiEnv.UpdateScreen();
      })));

      // Startup order: the default state enters the license screen first, and LicenseDisplayDone
      // moves to startupScreen, which then waits for the hardware to report IFCStateSaved or ask
      // for an eject.
      gui.Transitions.Add(new Transition(State.DefaultState, startupScreenLicense));
      gui.Transitions.Add(new Transition(startupScreenLicense, startupScreen, IFCEvents.LicenseDisplayDone));

      // IFCStateSaved leaves startupScreen by one of two transitions whose conditions are exact
      // opposites on context.HasSelfTestErrors. No errors goes straight to closedScreen inside
      // guiOn; errors go to selfTestErrorScreen at the gui level.
      Transition startupToClosed = new Transition(startupScreen, closedScreen, IFCEvents.IFCStateSaved);
      startupToClosed.Condition = new DelegateCondition(delegate()
      {
        return !context.HasSelfTestErrors;
      });
      gui.Transitions.Add(startupToClosed);

      // When boot reports that the interface plate is missing or a plate is inside, the user is
      // asked to eject. EjectDone shows the ejected startup screen, and Close from there returns
      // to startupScreen, where IFCStateSaved is awaited again.
      gui.Transitions.Add(new Transition(startupScreen, startupAskEjectScreen, IFCEvents.BootDoneInterfacePlateMissingOrPlateInside));
      gui.Transitions.Add(new Transition(startupAskEjectScreen, startupEjectedScreen, IFCEvents.EjectDone));

      gui.Transitions.Add(new Transition(startupEjectedScreen, startupScreen, IFCEvents.Close));

      // The opposite condition to the one above, so a self-test failure sends the same
      // IFCStateSaved event to selfTestErrorScreen instead of closedScreen.
      Transition startupToSelfTestError = new Transition(startupScreen, selfTestErrorScreen, IFCEvents.IFCStateSaved);
      startupToSelfTestError.Condition = new DelegateCondition(delegate()
      {
        return context.HasSelfTestErrors;
      });
      gui.Transitions.Add(startupToSelfTestError);


      // Both Ignore and Acknowledge lead to closedScreen, so whichever button the error screen
      // offers, the flow continues into guiOn.
      gui.Transitions.Add(new Transition(selfTestErrorScreen, closedScreen, GUIEvents.Ignore));
      gui.Transitions.Add(new Transition(selfTestErrorScreen, closedScreen, GUIEvents.Acknowledge));

      // A close error during startup already lands on the guiOn close error screen, while
      // majorError from either startup screen goes to errorScreen.
      gui.Transitions.Add(new Transition(startupScreen, closeErrorScreen, closeError));
      gui.Transitions.Add(new Transition(startupScreen, errorScreen, majorError));
      gui.Transitions.Add(new Transition(startupEjectedScreen, errorScreen, majorError));
      // Declared on guiOn itself, the parent of all post-startup screens, rather than on each
      // screen, so one transition handles majorError for them.
      Transition guiOnToError = new Transition(guiOn, errorScreen, majorError);
      gui.Transitions.Add(guiOnToError);



      // From the closed tray, ejectDone and ejectError go to the matching screens; loadDone is
      // handled by the RFID-split pair that follows.
      guiOn.Transitions.Add(new Transition(closedScreen, ejectedScreen, ejectDone));
      guiOn.Transitions.Add(new Transition(closedScreen, ejectErrorScreen, ejectError));

      // loadDone goes to experimentScreen when HardwareConfiguration.RFID is null and to
      // loadChipStatusScreen when it is set. The same pair of opposite conditions is repeated for
      // every screen that can receive loadDone, so a configuration without RFID never shows the
      // chip status step.
      Transition closedToExperiment = new Transition(closedScreen, experimentScreen, loadDone);
      closedToExperiment.Condition = new DelegateCondition(delegate()
      {
        return context.HardwareConfiguration.RFID == null;
      });
      guiOn.Transitions.Add(closedToExperiment);

      Transition closedToLoadChipStatus = new Transition(closedScreen, loadChipStatusScreen, loadDone);
      closedToLoadChipStatus.Condition = new DelegateCondition(delegate()
      {
        return context.HardwareConfiguration.RFID != null;
      });
      guiOn.Transitions.Add(closedToLoadChipStatus);


      // Load failures keep two screens: loadError for a general failure and loadBarcodeError for a
      // barcode problem, which offers manual entry or skipping.
      guiOn.Transitions.Add(new Transition(closedScreen, loadErrorScreen, loadError));
      guiOn.Transitions.Add(new Transition(closedScreen, loadBarcodeErrorScreen, loadBarcodeError));

      // Loading straight from the ejected screen follows the same RFID rule: null shows script
      // selection, non-null shows chip status first.
      Transition ejectedToExperiment = new Transition(ejectedScreen, experimentScreen, loadDone);
      ejectedToExperiment.Condition = new DelegateCondition(delegate()
      {
        return context.HardwareConfiguration.RFID == null;
      });
      guiOn.Transitions.Add(ejectedToExperiment);

      Transition ejectedToLoadChipStatus = new Transition(ejectedScreen, loadChipStatusScreen, loadDone);
      ejectedToLoadChipStatus.Condition = new DelegateCondition(delegate()
      {
        return context.HardwareConfiguration.RFID != null;
      });
      guiOn.Transitions.Add(ejectedToLoadChipStatus);

      guiOn.Transitions.Add(new Transition(ejectedScreen, loadErrorScreen, loadError));
      guiOn.Transitions.Add(new Transition(ejectedScreen, loadBarcodeErrorScreen, loadBarcodeError));

      // closeDone returns the ejected screen to closedScreen, and closeError shows the close error
      // screen from which the user can retry.
      guiOn.Transitions.Add(new Transition(ejectedScreen, closeErrorScreen, closeError));
      guiOn.Transitions.Add(new Transition(ejectedScreen, closedScreen, closeDone));

      // The eject error screen lets the user retry: another ejectError re-enters the same screen,
      // and a later ejectDone, closeDone or closeError moves to the screen for that outcome.
      guiOn.Transitions.Add(new Transition(ejectErrorScreen, ejectedScreen, ejectDone));
      guiOn.Transitions.Add(new Transition(ejectErrorScreen, ejectErrorScreen, ejectError));
      guiOn.Transitions.Add(new Transition(ejectErrorScreen, closedScreen, closeDone));
      guiOn.Transitions.Add(new Transition(ejectErrorScreen, closeErrorScreen, closeError));

      // A retried load that succeeds from the load error screen uses the same RFID split as the
      // other loadDone transitions.
      Transition loadErrorToExperiment = new Transition(loadErrorScreen, experimentScreen, loadDone);
      loadErrorToExperiment.Condition = new DelegateCondition(delegate()
      {
        return context.HardwareConfiguration.RFID == null;
      });
      guiOn.Transitions.Add(loadErrorToExperiment);

      Transition loadErrorToLoadChipStatus = new Transition(loadErrorScreen, loadChipStatusScreen, loadDone);
      loadErrorToLoadChipStatus.Condition = new DelegateCondition(delegate()
      {
        return context.HardwareConfiguration.RFID != null;
      });
      guiOn.Transitions.Add(loadErrorToLoadChipStatus);

      // A repeated load failure re-enters loadErrorScreen, so each attempt runs its entry action
      // again.
      guiOn.Transitions.Add(new Transition(loadErrorScreen, loadErrorScreen, loadError));


      // Success after a barcode error follows the same RFID split.
      Transition loadBarcodeErrorToExperiment = new Transition(loadBarcodeErrorScreen, experimentScreen, loadDone);
      loadBarcodeErrorToExperiment.Condition = new DelegateCondition(delegate()
      {
        return context.HardwareConfiguration.RFID == null;
      });
      guiOn.Transitions.Add(loadBarcodeErrorToExperiment);

      Transition loadBarcodeErrorToLoadChipStatus = new Transition(loadBarcodeErrorScreen, loadChipStatusScreen, loadDone);
      loadBarcodeErrorToLoadChipStatus.Condition = new DelegateCondition(delegate()
      {
        return context.HardwareConfiguration.RFID != null;
      });
      guiOn.Transitions.Add(loadBarcodeErrorToLoadChipStatus);

      // The two load error screens can swap into each other, depending on which failure the next
      // attempt reports.
      guiOn.Transitions.Add(new Transition(loadBarcodeErrorScreen, loadErrorScreen, loadError));
      guiOn.Transitions.Add(new Transition(loadErrorScreen, loadBarcodeErrorScreen, loadBarcodeError));

      // EditBarcode opens manual barcode entry; Cancel returns to the barcode error screen without
      // changing context.
      guiOn.Transitions.Add(new Transition(loadBarcodeErrorScreen, loadEnterBarcodeScreen, GUIEvents.EditBarcode));
      guiOn.Transitions.Add(new Transition(loadEnterBarcodeScreen, loadBarcodeErrorScreen, GUIEvents.Cancel));

      // Acknowledge here is an event action, not a transition: the typed text becomes
      // context.ManualBarcode and a new Load is queued while loadEnterBarcodeScreen stays current,
      // so the outcome arrives as loadDone, loadError or loadBarcodeError and is routed by the
      // transitions wired just below.
      loadEnterBarcodeScreen.AddEventAction(GUIEvents.Acknowledge, new CommandAction(guiEnv, new DelegateCommand("Set barcode and try load again", delegate()
      {
        context.ManualBarcode = (string)context["EditText"];
        QueueEvent(IFCEvents.Load);
      })));

      // Skipping clears both the scanned and the manually entered barcode and sets SkipBarcodeScan
      // before queueing Load again, so the retry carries no barcode value from the failed attempt.
      loadBarcodeErrorScreen.AddEventAction(GUIEvents.SkipBarcode, new CommandAction(guiEnv, new DelegateCommand("Skip barcode scan", delegate()
      {
        context.CurrentBarcode = null;
        context.ManualBarcode = null;
        context.SkipBarcodeScan = true;
        QueueEvent(IFCEvents.Load);
      })));

      // Result of a load retried with a typed barcode: success uses the RFID split, while further
      // failures go back to one of the two error screens.
      Transition enterBarcodeToExperiment = new Transition(loadEnterBarcodeScreen, experimentScreen, loadDone);
      enterBarcodeToExperiment.Condition = new DelegateCondition(delegate()
      {
        return context.HardwareConfiguration.RFID == null;
      });
      guiOn.Transitions.Add(enterBarcodeToExperiment);

      Transition enterBarcodeToLoadChipStatus = new Transition(loadEnterBarcodeScreen, loadChipStatusScreen, loadDone);
      enterBarcodeToLoadChipStatus.Condition = new DelegateCondition(delegate()
      {
        return context.HardwareConfiguration.RFID != null;
      });
      guiOn.Transitions.Add(enterBarcodeToLoadChipStatus);
      guiOn.Transitions.Add(new Transition(loadEnterBarcodeScreen, loadErrorScreen, loadError));
      guiOn.Transitions.Add(new Transition(loadEnterBarcodeScreen, loadBarcodeErrorScreen, loadBarcodeError));

      // Both load error screens still accept an eject, so the user can remove the chip instead of
      // retrying.
      guiOn.Transitions.Add(new Transition(loadBarcodeErrorScreen, ejectedScreen, ejectDone));
      guiOn.Transitions.Add(new Transition(loadBarcodeErrorScreen, ejectErrorScreen, ejectError));

      guiOn.Transitions.Add(new Transition(loadErrorScreen, ejectedScreen, ejectDone));
      guiOn.Transitions.Add(new Transition(loadErrorScreen, ejectErrorScreen, ejectError));

      // The close error screen retries in the same way as the eject error screen: a further
      // closeError re-enters it, and closeDone, ejectDone or ejectError move to the screen for
      // that outcome.
      guiOn.Transitions.Add(new Transition(closeErrorScreen, closedScreen, closeDone));
      guiOn.Transitions.Add(new Transition(closeErrorScreen, closeErrorScreen, closeError));
      guiOn.Transitions.Add(new Transition(closeErrorScreen, ejectedScreen, ejectDone));
      guiOn.Transitions.Add(new Transition(closeErrorScreen, ejectErrorScreen, ejectError));

      // With a chip loaded, ejecting from script selection or from chip status returns to the
      // ejected or eject error screen.
      guiOn.Transitions.Add(new Transition(experimentScreen, ejectErrorScreen, ejectError));
      guiOn.Transitions.Add(new Transition(experimentScreen, ejectedScreen, ejectDone));

      guiOn.Transitions.Add(new Transition(loadChipStatusScreen, ejectErrorScreen, ejectError));
      guiOn.Transitions.Add(new Transition(loadChipStatusScreen, ejectedScreen, ejectDone));

      // Acknowledging the chip status screen (with the ack event) runs
      // context.CurrentChipStatus.GetScriptIndex as a transition action before experimentScreen is
      // entered.
      Transition loadChipStatusToExperiment = new Transition(loadChipStatusScreen, experimentScreen, ack);
      loadChipStatusToExperiment.TransitionActions.Add(new CommandAction(guiEnv, new DelegateCommand("Get script index", delegate()
      {
        context.CurrentChipStatus.GetScriptIndex();
      })));
      guiOn.Transitions.Add(loadChipStatusToExperiment);

      // Users and Tools are also reachable from chip status; the exit junction later returns here
      // only when context["ChipLoadedScreen"] names loadChipStatusScreen.
      guiOn.Transitions.Add(new Transition(loadChipStatusScreen, enterUserScreenJunction, GUIEvents.Users));
      guiOn.Transitions.Add(new Transition(loadChipStatusScreen, toolScreen, GUIEvents.Tools));

      // ScriptSelected leaves experimentScreen by four transitions: confirm, choose user source,
      // login and choose chip run. This one needs, when login is required or Topaz is configured,
      // a logged-in user, and if that user is a TopazUser whose script declares a ChipRun
      // parameter, a chip run already chosen. Example: a logged-in TopazUser, a script with a
      // parameter named "chiprun" and context["ChipRun"] null give condChip true,
      // condChipAvailable false, so this returns false and chip run selection takes the event.
      Transition experimentToConfirm = new Transition(experimentScreen, runScriptConfirmScreen, GUIEvents.ScriptSelected);
      experimentToConfirm.Condition = new DelegateCondition(delegate()
      {
        // The parameter lookup uses string.Compare with ignoreCase true, so "ChipRun", "chiprun"
        // and "CHIPRUN" all count.
        bool condChip = (context.CurrentScript.Parameters.Find(delegate(ScriptParameter sp)
        {
          return string.Compare(sp.Name, "ChipRun", true) == 0;
        }) != null);
        // Starting at true means a script without a ChipRun parameter never waits for a chip run,
        // even for a TopazUser.
        bool condChipAvailable = true;
        if (condChip)
        {
          condChipAvailable = context["ChipRun"] != null;
        }

        // topaz or md require login
        if (context.UserManager.LoginRequired || (context.SoftwareConfiguration.IsTopazEnabled && !String.IsNullOrEmpty(context.NetworkConfiguration.TopazDatabaseAddress)))
        {
          // Not logged in while login or Topaz is required returns false, leaving ScriptSelected
          // to the user source or login transitions; a logged-in local user passes without any
          // chip run check.
          if (context.IsLoggedIn)
          {
            // topaz is enabled, check it user is topaz
            if (context["LoginUser"] as TopazUser != null)
            {
              return condChipAvailable;
            }
            return true;
          }
          return false;
        }
        return true;
      });
      guiOn.Transitions.Add(experimentToConfirm);

      // Not logged in, Topaz enabled and a database address set: the user first picks local or
      // Topaz users. This is the same test used for the general Users junction.
      Transition experimentToChooseUserSource = new Transition(experimentScreen, runScriptChooseUserSourceScreen, GUIEvents.ScriptSelected);
      experimentToChooseUserSource.Condition = new DelegateCondition(delegate()
      {
        return !context.IsLoggedIn &&
          context.SoftwareConfiguration.IsTopazEnabled &&
          !String.IsNullOrEmpty(context.NetworkConfiguration.TopazDatabaseAddress);
      });
      guiOn.Transitions.Add(experimentToChooseUserSource);

      guiOn.Transitions.Add(new Transition(runScriptChooseUserSourceScreen, experimentScreen, GUIEvents.Cancel));
      // LocalUsers and TopazUsers lead to the same run-script login screen; the source choice
      // itself is not stored by these transitions.
      guiOn.Transitions.Add(new Transition(runScriptChooseUserSourceScreen, runScriptLoginScreen, GUIEvents.LocalUsers));
      guiOn.Transitions.Add(new Transition(runScriptChooseUserSourceScreen, runScriptLoginScreen, GUIEvents.TopazUsers));

      runScriptChooseUserSourceScreen.EntryActions.Add(new CommandAction(guiEnv, new DelegateCommand("Show user source selector", delegate()
      {
        guiEnv.SwitchScreen(Screens.UserSourceSelection);
      })));

      // A database error while choosing the source shows a generic error, and Acknowledge returns
      // to script selection rather than to the login flow.
      guiOn.Transitions.Add(new Transition(runScriptChooseUserSourceScreen, runScriptTopazDatabaseErrorScreen, IFCEvents.DatabaseError));

      runScriptTopazDatabaseErrorScreen.EntryActions.Add(new CommandAction(guiEnv, new DelegateCommand("Show topaz db error", delegate()
      {
        guiEnv.SwitchScreen(Screens.GenericError);
      })));
      guiOn.Transitions.Add(new Transition(runScriptTopazDatabaseErrorScreen, experimentScreen, GUIEvents.Acknowledge));

      // A DatabaseError while experimentScreen is current opens a confirm dialog on entry whose
      // CANCEL and IGNORE buttons raise Cancel and Acknowledge.
      guiOn.Transitions.Add(new Transition(experimentScreen, runScriptGetChipRunErrorScreen, IFCEvents.DatabaseError));

      runScriptTopazDatabaseErrorScreen.EntryActions.Add(new CommandAction(guiEnv, new DelegateCommand("Show topaz db error", delegate()
      {
        guiEnv.SwitchScreen(Screens.GenericError);
      })));
      guiOn.Transitions.Add(new Transition(runScriptGetChipRunErrorScreen, experimentScreen, GUIEvents.Cancel));

      // Ignoring the chip run error still honours login: if login is required and nobody is logged
      // in the user must log in first, otherwise the run goes straight to confirmation. The two
      // conditions are exact complements.
      Transition chipRunErrorToLogin = new Transition(runScriptGetChipRunErrorScreen, runScriptLoginScreen, GUIEvents.Acknowledge);
      chipRunErrorToLogin.Condition = new DelegateCondition(delegate()
      {
        return context.UserManager.LoginRequired && !context.IsLoggedIn;
      });
      guiOn.Transitions.Add(chipRunErrorToLogin);

      Transition chipRunErrorToConfirm = new Transition(runScriptGetChipRunErrorScreen, runScriptConfirmScreen, GUIEvents.Acknowledge);
      chipRunErrorToConfirm.Condition = new DelegateCondition(delegate()
      {
        return !context.UserManager.LoginRequired || context.IsLoggedIn;
      });
      guiOn.Transitions.Add(chipRunErrorToConfirm);

      runScriptGetChipRunErrorScreen.EntryActions.Add(new CommandAction(guiEnv, new DelegateCommand("db error", delegate()
      {
        context.RootForm.ShowConfirmScreen("Topaz database error",
                    "There was an error trying to get chip runs from the topaz database. " +
                    "You can cancel or you can ignore and run the script without the topaz database. " +
                    "However, ignoring and running the script without the database will prevent the system from entering important information.",
                    "CANCEL", "IGNORE", GUIEvents.Cancel, GUIEvents.Acknowledge);
      })));

      // Plain login without the source step: login required, nobody logged in, and Topaz either
      // disabled or without a database address, which is the complement of the user source
      // condition within the not-logged-in case.
      Transition experimentToLogin = new Transition(experimentScreen, runScriptLoginScreen, GUIEvents.ScriptSelected);
      experimentToLogin.Condition = new DelegateCondition(delegate()
      {
        return context.UserManager.LoginRequired && !context.IsLoggedIn &&
          ( !context.SoftwareConfiguration.IsTopazEnabled ||
            String.IsNullOrEmpty(context.NetworkConfiguration.TopazDatabaseAddress)
          );
      });
      guiOn.Transitions.Add(experimentToLogin);


      guiOn.Transitions.Add(new Transition(runScriptLoginScreen, experimentScreen, GUIEvents.Cancel));

      // LoginUser on the run-script login screen branches on the chosen user's IsPasswordEmpty: a
      // password leads to runScriptEnterPassword, an empty one logs in during the transition
      // itself. context["LoginUser"] must hold a User here, since the cast and property read run
      // unguarded.
      Transition loginToEnterPassword = new Transition(runScriptLoginScreen, runScriptEnterPassword, GUIEvents.LoginUser);
      loginToEnterPassword.Condition = new DelegateCondition(delegate()
      {
        return !((User)context["LoginUser"]).IsPasswordEmpty;
      });
      guiOn.Transitions.Add(loginToEnterPassword);

      // A user already logged in as a TopazUser goes straight to chip run selection when the
      // script declares a ChipRun parameter; a ChipRun already set in context returns false first
      // and skips the step.
      Transition experimentToChooseChipRun = new Transition(experimentScreen, runScriptChooseChipRun, GUIEvents.ScriptSelected);
      experimentToChooseChipRun.Condition = new DelegateCondition(delegate()
      {
        if (context["ChipRun"] != null)
        {
          return false;
        }

        return context.IsLoggedIn && 
          context["LoginUser"] as TopazUser != null &&
          context.CurrentScript.Parameters.Find(delegate(ScriptParameter sp)
          {
            return string.Compare(sp.Name, "ChipRun", true) == 0;
          }) != null;
      });
      guiOn.Transitions.Add(experimentToChooseChipRun);

      // The passwordless counterpart: the user logs in during this transition with whatever
      // context["LoginPassword"] holds, then picks a chip run if the same TopazUser and ChipRun
      // parameter tests pass.
      Transition loginToChooseChipRun = new Transition(runScriptLoginScreen, runScriptChooseChipRun, GUIEvents.LoginUser);
      loginToChooseChipRun.Condition = new DelegateCondition(delegate()
      {
        if (context["ChipRun"] != null)
        {
          return false;
        }

        return ((User)context["LoginUser"]).IsPasswordEmpty &&
          context["LoginUser"] as TopazUser != null &&
          context.CurrentScript.Parameters.Find(delegate(ScriptParameter sp)
          {
            return string.Compare(sp.Name, "ChipRun", true) == 0;
          }) != null;
      });
      loginToChooseChipRun.TransitionActions.Add(new CommandAction(guiEnv, new DelegateCommand("Login user", delegate()
      {
        context.Login((User)context["LoginUser"], (string)context["LoginPassword"]);
      })));
      guiOn.Transitions.Add(loginToChooseChipRun);

      // Entering chip run selection only switches the screen; the chosen run reaches context
      // through that screen, and the events below move on.
      runScriptChooseChipRun.EntryActions.Add(new CommandAction(guiEnv, new DelegateCommand("Show chip run select", delegate()
      {
        guiEnv.SwitchScreen(Screens.ChipRunSelection);
      })));

      // Choosing a chip run and skipping the choice both lead to run confirmation; only Cancel
      // returns to script selection.
      guiOn.Transitions.Add(new Transition(runScriptChooseChipRun, runScriptConfirmScreen, GUIEvents.ChipRunSelected));
      guiOn.Transitions.Add(new Transition(runScriptChooseChipRun, runScriptConfirmScreen, GUIEvents.SkipChipRunSelection));
      guiOn.Transitions.Add(new Transition(runScriptChooseChipRun, experimentScreen, GUIEvents.Cancel));

      // Passwordless login straight to confirmation, with Login run as a transition action before
      // runScriptConfirmScreen is entered.
      Transition loginToConfirm = new Transition(runScriptLoginScreen, runScriptConfirmScreen, GUIEvents.LoginUser);
      loginToConfirm.Condition = new DelegateCondition(delegate()
      {
        return ((User)context["LoginUser"]).IsPasswordEmpty;
      });
      loginToConfirm.TransitionActions.Add(new CommandAction(guiEnv, new DelegateCommand("Login user", delegate()
      {
        context.Login((User)context["LoginUser"], (string)context["LoginPassword"]);
      })));
      guiOn.Transitions.Add(loginToConfirm);


      guiOn.Transitions.Add(new Transition(runScriptEnterPassword, runScriptLoginScreen, GUIEvents.Cancel));

      // A Topaz user whose script still needs a chip run goes to chip run selection (below);
      // everyone else goes straight to run confirmation.
      DelegateConditionHandler needsChipRun = delegate()
      {
        if (context["ChipRun"] != null)
        {
          return false;
        }

        return context["LoginUser"] as TopazUser != null &&
          context.CurrentScript.Parameters.Find(delegate(ScriptParameter sp)
          {
            return string.Compare(sp.Name, "ChipRun", true) == 0;
          }) != null;
      };

      // After the password is accepted, Login runs as a transition action on either branch.
      // needsChipRun picks the target, and negating the same delegate here keeps the two
      // conditions exact complements.
      Transition enterPasswordToConfirm = new Transition(runScriptEnterPassword, runScriptConfirmScreen, GUIEvents.Acknowledge);
      enterPasswordToConfirm.Condition = new DelegateCondition(delegate() { return !needsChipRun(); });
      
      enterPasswordToConfirm.TransitionActions.Add(new CommandAction(guiEnv, new DelegateCommand("Login user", delegate()
      {
        context.Login((User)context["LoginUser"], (string)context["LoginPassword"]);
      })));
      guiOn.Transitions.Add(enterPasswordToConfirm);

      Transition enterPasswordToChooseChipRun = new Transition(runScriptEnterPassword, runScriptChooseChipRun, GUIEvents.Acknowledge);
      enterPasswordToChooseChipRun.Condition = new DelegateCondition(needsChipRun);
      enterPasswordToChooseChipRun.TransitionActions.Add(new CommandAction(guiEnv, new DelegateCommand("Login user", delegate()
      {
        context.Login((User)context["LoginUser"], (string)context["LoginPassword"]);
      })));
      guiOn.Transitions.Add(enterPasswordToChooseChipRun);

      // From confirmation, Cancel goes back to selection and LoadScript starts the run.
      guiOn.Transitions.Add(new Transition(runScriptConfirmScreen, experimentScreen, GUIEvents.Cancel));
      guiOn.Transitions.Add(new Transition(runScriptConfirmScreen, loadingScriptScreen, GUIEvents.LoadScript));

      // A script that fails to load shows an error, and ack returns to script selection.
      guiOn.Transitions.Add(new Transition(loadingScriptScreen, scriptLoadErrorScreen, GUIEvents.ScriptLoadError));
      guiOn.Transitions.Add(new Transition(scriptLoadErrorScreen, experimentScreen, ack));

      // Clears any pause or abort request left from an earlier run before env.LoadScript starts,
      // so the new run begins with neither request set.
      DelegateCommandHandler loadScript = delegate()
      {
        context.IsPauseRequested = false;
        context.IsAbortRequested = false;
        env.LoadScript();
      };
      // Bound to env, the object whose LoadScript it calls, rather than guiEnv like most screen
      // actions here.
      loadingScriptScreen.AddEntryCommandAction(env, "Load script", loadScript);


      guiOn.Transitions.Add(new Transition(loadingScriptScreen, startingRunScreen, GUIEvents.ScriptLoaded));
      // Cleared again on every entry to startingRunScreen because resuming from pausedScreen also
      // comes through here, and IsPauseRequested is still true from the pause; without this the
      // resumed run would see the old request.
      DelegateCommandHandler disablePauseAbort = delegate()
      {
        context.IsPauseRequested = false;
        context.IsAbortRequested = false;
      };
      startingRunScreen.AddEntryCommandAction(env, "Disable pause/abort", disablePauseAbort);

      // startingRunScreen triggers LoadIFCState on entry and waits for Ready; runningScreen then
      // triggers ScriptEvents.StepNext on entry to advance the script.
      guiOn.Transitions.Add(new Transition(startingRunScreen, runningScreen, IFCEvents.Ready));

      startingRunScreen.EntryActions.Add(new TriggerEventAction(IFCEvents.LoadIFCState));

      runningScreen.EntryActions.Add(new TriggerEventAction(ScriptEvents.StepNext));

      // Pausing is a handshake: entering pausingScreen sets IsPauseRequested, the script answers
      // with ScriptIdle, that triggers SaveIFCState, and the resulting IFCStateSaved moves to
      // pausedScreen.
      guiOn.Transitions.Add(new Transition(runningScreen, pausingScreen, GUIEvents.PauseScript));
      guiOn.Transitions.Add(new Transition(pausingScreen, pausedScreen, IFCEvents.IFCStateSaved));

      DelegateCommandHandler requestPauseScript = delegate()
      {
        context.IsPauseRequested = true;
      };
      pausingScreen.AddEntryCommandAction(guiEnv, "Request pause script", requestPauseScript);

      pausingScreen.AddEventAction(ScriptEvents.ScriptIdle, new TriggerEventAction(IFCEvents.SaveIFCState));

      // Abort uses the same pause handshake; the difference is only where IFCStateSaved leads,
      // which for this screen is experimentScreen.
      DelegateCommandHandler requestPauseForAbortScript = delegate()
      {
        context.IsPauseRequested = true;
      };
      pausingAndAbortingScriptScreen.AddEntryCommandAction(guiEnv, "Request pause for abort script", requestPauseForAbortScript);

      pausingAndAbortingScriptScreen.AddEventAction(ScriptEvents.ScriptIdle, new TriggerEventAction(IFCEvents.SaveIFCState));

      // Normal completion and runtime errors leave runningScreen for two different ending screens,
      // both of which save IFC state before going further.
      guiOn.Transitions.Add(new Transition(runningScreen, endingRunScreen, ScriptEvents.ScriptDone));
      guiOn.Transitions.Add(new Transition(runningScreen, endingRunOnScriptRuntimeErrorScreen, ScriptEvents.ScriptError));

      endingRunOnScriptRuntimeErrorScreen.EntryActions.Add(new TriggerEventAction(IFCEvents.SaveIFCState));

      // Marks the run aborted. When a TopazDatabaseAddress is configured and the logged-in
      // CurrentUser is a TopazUser, the abort is also logged through ScriptIFCServer; local users
      // or an empty address skip that call.
      DelegateCommandHandler requestAbortOnRuntimeError = delegate()
      {
        context.IsAbortRequested = true;

        if (!String.IsNullOrEmpty(context.NetworkConfiguration.TopazDatabaseAddress) &&
            context.IsLoggedIn &&
            (context.CurrentUser as TopazUser) != null)
        {
          context.ScriptIFCServer.LogChipRunAbort();
        }
      };
      endingRunOnScriptRuntimeErrorScreen.AddEntryCommandAction(guiEnv, "Request abort script", requestAbortOnRuntimeError);

      // The runtime error is shown only after IFC state is saved; Acknowledge then returns to
      // script selection.
      guiOn.Transitions.Add(new Transition(endingRunOnScriptRuntimeErrorScreen, scriptRuntimeErrorScreen, IFCEvents.IFCStateSaved));
      guiOn.Transitions.Add(new Transition(scriptRuntimeErrorScreen, experimentScreen, GUIEvents.Acknowledge));

      // Ending a normal run triggers SaveIFCState and sets IsAbortRequested. Only after
      // IFCStateSaved is LowerTray triggered, and LowerTrayDone then shows runCompleteScreen,
      // while an EjectError during the tray move goes to the eject error screen.
      endingRunScreen.EntryActions.Add(new TriggerEventAction(IFCEvents.SaveIFCState));

      DelegateCommandHandler requestAbortOnRunEnd = delegate()
      {
        context.IsAbortRequested = true;
      };
      endingRunScreen.AddEntryCommandAction(guiEnv, "Request abort script", requestAbortOnRunEnd);

      endingRunScreen.AddEventAction(IFCEvents.IFCStateSaved, new TriggerEventAction(IFCEvents.LowerTray));

      guiOn.Transitions.Add(new Transition(endingRunScreen, runCompleteScreen, IFCEvents.LowerTrayDone));
      guiOn.Transitions.Add(new Transition(endingRunScreen, ejectErrorScreen, IFCEvents.EjectError));


      // From the completion screen, Acknowledge returns to the closed screen, and a tray eject
      // that has happened moves to the ejected or eject error screen.
      guiOn.Transitions.Add(new Transition(runCompleteScreen, closedScreen, GUIEvents.Acknowledge));
      guiOn.Transitions.Add(new Transition(runCompleteScreen, ejectedScreen, ejectDone));
      guiOn.Transitions.Add(new Transition(runCompleteScreen, ejectErrorScreen, ejectError));


      // Resume goes back through startingRunScreen, so IFC state is reloaded and the pause request
      // cleared before running resumes.
      guiOn.Transitions.Add(new Transition(pausedScreen, startingRunScreen, GUIEvents.ResumeScript));
      // Cancel on the paused screen means abort: it opens a confirmation whose Cancel returns to
      // paused and whose AbortScript ends on experimentScreen.
      guiOn.Transitions.Add(new Transition(pausedScreen, abortScriptConfirmPausedScreen, GUIEvents.Cancel));
      guiOn.Transitions.Add(new Transition(abortScriptConfirmPausedScreen, pausedScreen, GUIEvents.Cancel));
      guiOn.Transitions.Add(new Transition(abortScriptConfirmPausedScreen, experimentScreen, GUIEvents.AbortScript));

      // Ejecting while paused keeps the run: loadDone returns to pausedScreen. Cancel there also
      // asks to abort, and aborting from the ejected state lands on ejectedScreen since the tray
      // is out.
      guiOn.Transitions.Add(new Transition(pausedScreen, ejectedPauseScreen, ejectDone));
      guiOn.Transitions.Add(new Transition(pausedScreen, ejectErrorPausedScreen, ejectError));

      guiOn.Transitions.Add(new Transition(ejectedPauseScreen, pausedScreen, loadDone));
      guiOn.Transitions.Add(new Transition(ejectedPauseScreen, abortScriptConfirmEjectedScreen, GUIEvents.Cancel));
      guiOn.Transitions.Add(new Transition(abortScriptConfirmEjectedScreen, ejectedPauseScreen, GUIEvents.Cancel));
      guiOn.Transitions.Add(new Transition(abortScriptConfirmEjectedScreen, ejectedScreen, GUIEvents.AbortScript));

      guiOn.Transitions.Add(new Transition(ejectErrorPausedScreen, ejectedPauseScreen, ejectDone));
      guiOn.Transitions.Add(new Transition(ejectErrorPausedScreen, pausedScreen, loadDone));

      // Load and eject failures while paused have their own screens that retry on repeated errors
      // and return to pausedScreen on loadDone, keeping the paused run alive.
      guiOn.Transitions.Add(new Transition(ejectedPauseScreen, loadErrorPausedScreen, loadError));
      guiOn.Transitions.Add(new Transition(loadErrorPausedScreen, pausedScreen, loadDone));
      guiOn.Transitions.Add(new Transition(loadErrorPausedScreen, ejectedPauseScreen, ejectDone));
      guiOn.Transitions.Add(new Transition(loadErrorPausedScreen, ejectErrorPausedScreen, ejectError));
      guiOn.Transitions.Add(new Transition(loadErrorPausedScreen, loadErrorPausedScreen, loadError));
      guiOn.Transitions.Add(new Transition(ejectErrorPausedScreen, ejectErrorPausedScreen, ejectError));

      // Abort from running needs confirmation. If the script finishes with ScriptDone while the
      // question is shown, the normal ending path takes over.
      guiOn.Transitions.Add(new Transition(runningScreen, abortScriptConfirmScreen, GUIEvents.PauseAndAbortScript));
      guiOn.Transitions.Add(new Transition(abortScriptConfirmScreen, runningScreen, GUIEvents.Cancel));
      guiOn.Transitions.Add(new Transition(abortScriptConfirmScreen, endingRunScreen, ScriptEvents.ScriptDone));
      guiOn.Transitions.Add(new Transition(abortScriptConfirmScreen, pausingAndAbortingScriptScreen, GUIEvents.Acknowledge));

      // Once the pause for abort has saved state, the run ends on experimentScreen without passing
      // through endingRunScreen, so LowerTray is not triggered for it.
      guiOn.Transitions.Add(new Transition(pausingAndAbortingScriptScreen, experimentScreen, IFCEvents.IFCStateSaved));

      // The cleaning wizard chooses its route from two flags: SystemPurgeRequired first, and
      // interface plate cleaning only when no purge is required. From closed and experiment
      // screens the tray is ejected first; from the ejected screen the wizard starts directly.
      Transition ejectedToWaitingForPurgePlate = new Transition(ejectedScreen, waitingForPurgePlateScreen, GUIEvents.StartCleaningWizard);
      ejectedToWaitingForPurgePlate.Condition = new DelegateCondition(delegate()
                                                                          {
                                                                            return context.SystemPurgeRequired;
                                                                          });
      guiOn.Transitions.Add(ejectedToWaitingForPurgePlate);
      Transition ejectedToInterfaceCleaning = new Transition(ejectedScreen, interfaceCleaningScreen, GUIEvents.StartCleaningWizard);
      ejectedToInterfaceCleaning.Condition = new DelegateCondition(delegate()
                                                                          {
                                                                            return !context.SystemPurgeRequired && context.InterfacePlateCleaningRequired;
                                                                          });
      guiOn.Transitions.Add(ejectedToInterfaceCleaning);
      Transition closedToEjectingForCleaning = new Transition(closedScreen, ejectingForCleaningScreen, GUIEvents.StartCleaningWizard);
      closedToEjectingForCleaning.Condition = new DelegateCondition(delegate()
                                                                          {
                                                                            return context.SystemPurgeRequired;
                                                                          });
      guiOn.Transitions.Add(closedToEjectingForCleaning);
      Transition closedToEjectingForInterface = new Transition(closedScreen, ejectingForInterfaceScreen, GUIEvents.StartCleaningWizard);
      closedToEjectingForInterface.Condition = new DelegateCondition(delegate()
                                                                          {
                                                                            return !context.SystemPurgeRequired && context.InterfacePlateCleaningRequired;
                                                                          });
      guiOn.Transitions.Add(closedToEjectingForInterface);
      Transition experimentToEjectingForCleaning = new Transition(experimentScreen, ejectingForCleaningScreen, GUIEvents.StartCleaningWizard);
      experimentToEjectingForCleaning.Condition = new DelegateCondition(delegate()
                                                                          {
                                                                            return context.SystemPurgeRequired;
                                                                          });
      guiOn.Transitions.Add(experimentToEjectingForCleaning);
      Transition experimentToEjectingForInterface = new Transition(experimentScreen, ejectingForInterfaceScreen, GUIEvents.StartCleaningWizard);
      experimentToEjectingForInterface.Condition = new DelegateCondition(delegate()
                                                                          {
                                                                            return !context.SystemPurgeRequired && context.InterfacePlateCleaningRequired;
                                                                          });
      guiOn.Transitions.Add(experimentToEjectingForInterface);
      // From the tool screen the wizard always starts with the purge route, with no condition on
      // the flags.
      Transition toolToEjectingForCleaning = new Transition(toolScreen, ejectingForCleaningScreen, GUIEvents.StartCleaningWizard);
      guiOn.Transitions.Add(toolToEjectingForCleaning);
      // The interface cleaning instructions lead back to ejectedScreen on both Cancel and
      // WizardNextStep; only the purge plate wait can be cancelled back to ejected before any
      // purge.
      guiOn.Transitions.Add(new Transition(interfaceCleaningScreen, ejectedScreen, GUIEvents.Cancel));
      guiOn.Transitions.Add(new Transition(interfaceCleaningScreen, ejectedScreen, GUIEvents.WizardNextStep));
      guiOn.Transitions.Add(new Transition(waitingForPurgePlateScreen, ejectedScreen, GUIEvents.Cancel));
      guiOn.Transitions.Add(new Transition(ejectingForInterfaceScreen, ejectErrorScreen, IFCEvents.EjectError));
      guiOn.Transitions.Add(new Transition(ejectingForCleaningScreen, ejectErrorScreen, IFCEvents.EjectError));
      // After the post-purge eject, InterfacePlateCleaningRequired decides between the interface
      // cleaning instructions and the ejected screen; the two conditions are opposites.
      Transition ejectingForInterfaceToInterfaceCleaning = new Transition(ejectingForInterfaceScreen, interfaceCleaningScreen, IFCEvents.EjectDone);
      ejectingForInterfaceToInterfaceCleaning.Condition = new DelegateCondition(delegate()
                                                                          {
                                                                            return context.InterfacePlateCleaningRequired;
                                                                          });
      guiOn.Transitions.Add(ejectingForInterfaceToInterfaceCleaning);
      Transition ejectingForInterfaceToEjected = new Transition(ejectingForInterfaceScreen, ejectedScreen, IFCEvents.EjectDone);
      ejectingForInterfaceToEjected.Condition = new DelegateCondition(delegate()
                                                                          {
                                                                            return !context.InterfacePlateCleaningRequired;
                                                                          });
      guiOn.Transitions.Add(ejectingForInterfaceToEjected);
      guiOn.Transitions.Add(new Transition(ejectingForCleaningScreen, waitingForPurgePlateScreen, IFCEvents.EjectDone));
      // WizardNextStep only advances when context.IsPlateIn; otherwise no transition here matches
      // and the instructions stay up.
      Transition waitingForPurgePlateToClosing = new Transition(waitingForPurgePlateScreen, closingForPurgingScreen, GUIEvents.WizardNextStep);
      waitingForPurgePlateToClosing.Condition = new DelegateCondition(delegate()
                                                                          {
                                                                            return context.IsPlateIn;
                                                                          });
      guiOn.Transitions.Add(waitingForPurgePlateToClosing);
      // closingForPurgingScreen queues Close on entry; CloseDone starts the purge and CloseError
      // falls back to the normal close error screen.
      guiOn.Transitions.Add(new Transition(closingForPurgingScreen, closeErrorScreen, IFCEvents.CloseError));
      guiOn.Transitions.Add(new Transition(closingForPurgingScreen, purgingScreen, IFCEvents.CloseDone));
      // Normal purge end: ScriptDone goes to endingPurgeScreen, whose IFCStateSaved leads on to
      // the interface plate eject.
      guiOn.Transitions.Add(new Transition(purgingScreen, endingPurgeScreen, ScriptEvents.ScriptDone));
      guiOn.Transitions.Add(new Transition(endingPurgeScreen, ejectingForInterfaceScreen, IFCEvents.IFCStateSaved));
      // Aborting the purge pauses the script and, once state is saved, returns to closedScreen
      // without the interface cleaning step.
      guiOn.Transitions.Add(new Transition(purgingScreen, purgingAbortScreen, GUIEvents.PauseAndAbortScript));
      guiOn.Transitions.Add(new Transition(purgingAbortScreen, closedScreen, IFCEvents.IFCStateSaved));
      // A SystemPurgeError shows the purge error screen directly, and a script runtime error first
      // saves state through endingPurgeOnRuntimeErrorScreen; Acknowledge on the error screen
      // returns to closed.
      guiOn.Transitions.Add(new Transition(purgingScreen, purgingErrorScreen, IFCEvents.SystemPurgeError));
      guiOn.Transitions.Add(new Transition(purgingScreen, endingPurgeOnRuntimeErrorScreen, ScriptEvents.ScriptError));
      guiOn.Transitions.Add(new Transition(endingPurgeOnRuntimeErrorScreen, purgingErrorScreen, IFCEvents.IFCStateSaved));
      guiOn.Transitions.Add(new Transition(purgingScreen, closedScreen, ScriptEvents.ScriptError));
      guiOn.Transitions.Add(new Transition(purgingErrorScreen, closedScreen, GUIEvents.Acknowledge));
      
      // Same saving handshake as the run's runtime error path: trigger SaveIFCState and set
      // IsAbortRequested, then IFCStateSaved moves to purgingErrorScreen.
      endingPurgeOnRuntimeErrorScreen.EntryActions.Add(new TriggerEventAction(IFCEvents.SaveIFCState));
      DelegateCommandHandler requestAbortOnPurgeError = delegate()
      {
        context.IsAbortRequested = true;
      };
      endingPurgeOnRuntimeErrorScreen.AddEntryCommandAction(guiEnv, "Request abort script", requestAbortOnPurgeError);

      // Ending a purge marks the script aborted, shows the running screen, queues SaveIFCState
      // whose IFCStateSaved leads to ejectingForInterfaceScreen, resets
      // CurrentScriptRunCountSincePurging to 0, saves the registry and logs "System cleaned".
      endingPurgeScreen.EntryActions.Add(new CommandAction(guiEnv, new DelegateCommand("save ifc state", delegate()
      {
        context.IsAbortRequested = true;
        guiEnv.SwitchScreen(Screens.ExperimentRunning);

        QueueEvent(IFCEvents.SaveIFCState);
        context.CurrentScriptRunCountSincePurging = 0;
        RootForm.SaveRegistry();
        Log.Append(LogEventLevel.Information, "System cleaned");
      })));

      // Each wizard step that needs the tray moved only queues the hardware event on entry; the
      // answering CloseDone, EjectDone or error event drives the next transition.
      closingForPurgingScreen.EntryActions.Add(new CommandAction(guiEnv, new DelegateCommand("Close", delegate()
      {
        QueueEvent(IFCEvents.Close);
      })));
      ejectingForInterfaceScreen.EntryActions.Add(new CommandAction(guiEnv, new DelegateCommand("Eject", delegate()
      {
        QueueEvent(IFCEvents.Eject);
      })));
      ejectingForCleaningScreen.EntryActions.Add(new CommandAction(guiEnv, new DelegateCommand("Eject", delegate()
      {
        QueueEvent(IFCEvents.Eject);
      })));
      waitingForPurgePlateScreen.EntryActions.Add(new CommandAction(guiEnv, new DelegateCommand("Show wait for plate purge screen", delegate()
      {
        guiEnv.SwitchScreen(Screens.SystemPurgeInstructions);
      })));
      // Entering the interface cleaning instructions clears ForceInterfacePlateCleaning, so a
      // forced cleaning request is consumed once shown.
      interfaceCleaningScreen.EntryActions.Add(new CommandAction(guiEnv, new DelegateCommand("Show interface cleaning help", delegate()
      {
        context.ForceInterfacePlateCleaning = false;
        guiEnv.SwitchScreen(Screens.InterfacePlateCleaningInstructions);
      })));

      // Runs on env: clears pause and abort requests and ForceSystemPurge, then calls
      // env.PrepareSystemCleaning. The purge then follows the run handshake: IFCStateLoaded
      // switches to the running screen and Ready triggers StepNext.
      purgingScreen.EntryActions.Add(new CommandAction(env, new DelegateCommand("Run purging sequence", delegate()
      {
        context.IsPauseRequested = false;
        context.IsAbortRequested = false;
        context.ForceSystemPurge = false;
        env.PrepareSystemCleaning();
      })));
      CommandAction showPurgeRunning = new CommandAction(guiEnv, new DelegateCommand("Run purging sequence", delegate()
      {
        guiEnv.SwitchScreen(Screens.ExperimentRunning);
      }));
      purgingScreen.AddEventAction(IFCEvents.IFCStateLoaded, showPurgeRunning);
      purgingScreen.AddEventAction(IFCEvents.Ready, new TriggerEventAction(ScriptEvents.StepNext));


      CommandAction showSystemCleaningError = new CommandAction(guiEnv, new DelegateCommand("system cleaning error", delegate()
      {
        guiEnv.SwitchScreen(Screens.GenericError);
      }));
      purgingErrorScreen.EntryActions.Add(showSystemCleaningError);
      // Aborting the purge shows the interface cleaning instructions and sets IsPauseRequested;
      // ScriptIdle triggers SaveIFCState, and IFCStateSaved moves to closedScreen.
      CommandAction requestPurgePause = new CommandAction(guiEnv, new DelegateCommand("request pause", delegate()
      {
        guiEnv.SwitchScreen(Screens.InterfacePlateCleaningInstructions);
        context.IsPauseRequested = true;
      }));
      purgingAbortScreen.EntryActions.Add(requestPurgePause);
      purgingAbortScreen.AddEventAction(ScriptEvents.ScriptIdle, new TriggerEventAction(IFCEvents.SaveIFCState));

      // DisplayInfo from the closed or ejected screen opens a reboot recommendation with "Reboot
      // Later" raising Cancel and "Reboot Now" raising Acknowledge.
      guiOn.Transitions.Add(new Transition(closedScreen, requireSelfCalInfoScreen, GUIEvents.DisplayInfo));
      guiOn.Transitions.Add(new Transition(ejectedScreen, requireSelfCalInfoScreen, GUIEvents.DisplayInfo));
      requireSelfCalInfoScreen.EntryActions.Add(new CommandAction(guiEnv, new DelegateCommand("Require Reboot Info", delegate()
      {
          // With a LastSelfCalDate the message reports DaysWithoutSelfCal, for example "turned on
          // for 12 days"; with none it says no system check has succeeded.
          string message = null;
          if (context.LastSelfCalDate != null)
          {
              message = String.Format("The instrument has been turned on for {0} days. It is recommended to reboot the instrument to perform regular system check.", context.DaysWithoutSelfCal);
          }
          else
          {
              message = String.Format("The instrument has not gone through system check successfully. It is recommended to reboot the instrument to perform regular system check.");
          }
          context.RootForm.ShowConfirmScreen("Reboot IFC",
                          message,
                          "Reboot Later", "Reboot Now", GUIEvents.Cancel, GUIEvents.Acknowledge);


      })));
      // Cancel returns to the screen matching the device state in currentActiveStates[ifc]: closed
      // or ejecting goes to closedScreen, ejected or loading to ejectedScreen.
      Transition selfCalInfoToClosed = new Transition(requireSelfCalInfoScreen, closedScreen, GUIEvents.Cancel);
      selfCalInfoToClosed.Condition = new DelegateCondition(delegate()
                                                                          {
                                                                            return currentActiveStates[ifc] == closed || currentActiveStates[ifc] == ejecting;
                                                                          });
      guiOn.Transitions.Add(selfCalInfoToClosed);
      Transition selfCalInfoToEjected = new Transition(requireSelfCalInfoScreen, ejectedScreen, GUIEvents.Cancel);
      selfCalInfoToEjected.Condition = new DelegateCondition(delegate()
                                                                          {
                                                                            return currentActiveStates[ifc] == ejected || currentActiveStates[ifc] == loading;
                                                                          });
      guiOn.Transitions.Add(selfCalInfoToEjected);

      // Users is accepted from closed, ejected, experiment and both error screens, and from chip
      // status above; all enter the junction, which decides the next screen.
      guiOn.Transitions.Add(new Transition(closedScreen, enterUserScreenJunction, GUIEvents.Users));
      guiOn.Transitions.Add(new Transition(ejectedScreen, enterUserScreenJunction, GUIEvents.Users));
      guiOn.Transitions.Add(new Transition(experimentScreen, enterUserScreenJunction, GUIEvents.Users));
      guiOn.Transitions.Add(new Transition(loadErrorScreen, enterUserScreenJunction, GUIEvents.Users));
      guiOn.Transitions.Add(new Transition(ejectErrorScreen, enterUserScreenJunction, GUIEvents.Users));

      // Three transitions leave the entry junction and their conditions cover every case once:
      // logged in goes to logout, not logged in with Topaz enabled and an address set goes to the
      // source choice, and any other not-logged-in case goes to the local login screen.
      Transition enterUserToLoginUser = new Transition(enterUserScreenJunction, loginUserScreen);
      enterUserToLoginUser.Condition = new DelegateCondition(delegate()
      {
        return !context.IsLoggedIn && (!context.SoftwareConfiguration.IsTopazEnabled || String.IsNullOrEmpty(context.NetworkConfiguration.TopazDatabaseAddress));
      });
      guiOn.Transitions.Add(enterUserToLoginUser);

      Transition enterUserToChooseUserSource = new Transition(enterUserScreenJunction, chooseUserSourceScreen);
      enterUserToChooseUserSource.Condition = new DelegateCondition(delegate()
      {
        return !context.IsLoggedIn &&
          context.SoftwareConfiguration.IsTopazEnabled &&
          !String.IsNullOrEmpty(context.NetworkConfiguration.TopazDatabaseAddress);
      });
      guiOn.Transitions.Add(enterUserToChooseUserSource);

      chooseUserSourceScreen.EntryActions.Add(new CommandAction(guiEnv, new DelegateCommand("Show user source selector", delegate()
      {
        guiEnv.SwitchScreen(Screens.UserSourceSelection);
      })));

      // Both user sources lead to the same login screen; a database error shows a generic error
      // and Acknowledge leaves through the exit junction.
      guiOn.Transitions.Add(new Transition(chooseUserSourceScreen, loginUserScreen, GUIEvents.LocalUsers));
      guiOn.Transitions.Add(new Transition(chooseUserSourceScreen, loginUserScreen, GUIEvents.TopazUsers));

      guiOn.Transitions.Add(new Transition(chooseUserSourceScreen, topazDatabaseErrorScreen, IFCEvents.DatabaseError));

      topazDatabaseErrorScreen.EntryActions.Add(new CommandAction(guiEnv, new DelegateCommand("Show topaz db error", delegate()
      {
        guiEnv.SwitchScreen(Screens.GenericError);
      })));

      guiOn.Transitions.Add(new Transition(topazDatabaseErrorScreen, exitUserScreenJunction, GUIEvents.Acknowledge));

      // Cancel from the login, source choice or logout screen goes through the exit junction, so
      // the user returns to the screen matching the device state rather than to a fixed screen.
      guiOn.Transitions.Add(new Transition(loginUserScreen, exitUserScreenJunction, GUIEvents.Cancel));
      guiOn.Transitions.Add(new Transition(chooseUserSourceScreen, exitUserScreenJunction, GUIEvents.Cancel));

      Transition enterUserToLogoutUser = new Transition(enterUserScreenJunction, logoutUserScreen);
      enterUserToLogoutUser.Condition = new DelegateCondition(delegate()
      {
        return context.IsLoggedIn;
      });
      guiOn.Transitions.Add(enterUserToLogoutUser);

      // These events each start a device or script operation, so guiOn disables the action buttons
      // as soon as one arrives; experimentScreen re-enables them on LoadDone.
      guiOn.AddEventAction(IFCEvents.Eject, new CommandAction(guiEnv, new DelegateCommand("disable buttons", context.RootForm.DisableActionButtons)));
      guiOn.AddEventAction(IFCEvents.Load, new CommandAction(guiEnv, new DelegateCommand("disable buttons", context.RootForm.DisableActionButtons)));
      guiOn.AddEventAction(IFCEvents.Close, new CommandAction(guiEnv, new DelegateCommand("disable buttons", context.RootForm.DisableActionButtons)));
      guiOn.AddEventAction(GUIEvents.PauseAndAbortScript, new CommandAction(guiEnv, new DelegateCommand("disable buttons", context.RootForm.DisableActionButtons)));
      guiOn.AddEventAction(GUIEvents.AbortScript, new CommandAction(guiEnv, new DelegateCommand("disable buttons", context.RootForm.DisableActionButtons)));
      guiOn.AddEventAction(GUIEvents.PauseScript, new CommandAction(guiEnv, new DelegateCommand("disable buttons", context.RootForm.DisableActionButtons)));
      guiOn.AddEventAction(GUIEvents.ResumeScript, new CommandAction(guiEnv, new DelegateCommand("disable buttons", context.RootForm.DisableActionButtons)));
      guiOn.AddEventAction(GUIEvents.LoadScript, new CommandAction(guiEnv, new DelegateCommand("disable buttons", context.RootForm.DisableActionButtons)));
      


      // Leaving the user screens returns to the screen matching the device state in
      // currentActiveStates[ifc]: closed or ejecting to closedScreen, ejected or loading to
      // ejectedScreen, ejectingError and loadingError to their error screens, and loaded to
      // whichever screen context["ChipLoadedScreen"] names.
      Transition exitUserToClosed = new Transition(exitUserScreenJunction, closedScreen);
      exitUserToClosed.Condition = new DelegateCondition(delegate()
      {
        return currentActiveStates[ifc] == closed || currentActiveStates[ifc] == ejecting;
      });
      // Each exit transition re-queues GUIEvents.EnterMasterMode when the user is now logged in
      // and wasGoingIntoMasterMode is set, so the request is resumed after the login.
      exitUserToClosed.TransitionActions.Add(new CommandAction(guiEnv, new DelegateCommand("active master mode", delegate()
      {
        if (context.IsLoggedIn && wasGoingIntoMasterMode)
          QueueEvent(GUIEvents.EnterMasterMode);
      })));
      guiOn.Transitions.Add(exitUserToClosed);

      Transition exitUserToEjected = new Transition(exitUserScreenJunction, ejectedScreen);
      exitUserToEjected.Condition = new DelegateCondition(delegate()
      {
        return currentActiveStates[ifc] == ejected || currentActiveStates[ifc] == loading;
      });
      exitUserToEjected.TransitionActions.Add(new CommandAction(guiEnv, new DelegateCommand("active master mode", delegate()
      {
        if (context.IsLoggedIn && wasGoingIntoMasterMode)
          QueueEvent(GUIEvents.EnterMasterMode);
      })));
      guiOn.Transitions.Add(exitUserToEjected);

      Transition exitUserToEjectError = new Transition(exitUserScreenJunction, ejectErrorScreen);
      exitUserToEjectError.Condition = new DelegateCondition(delegate()
      {
        return currentActiveStates[ifc] == ejectingError;
      });
      exitUserToEjectError.TransitionActions.Add(new CommandAction(guiEnv, new DelegateCommand("active master mode", delegate()
      {
        if (context.IsLoggedIn && wasGoingIntoMasterMode)
          QueueEvent(GUIEvents.EnterMasterMode);
      })));
      guiOn.Transitions.Add(exitUserToEjectError);

      Transition exitUserToLoadError = new Transition(exitUserScreenJunction, loadErrorScreen);
      exitUserToLoadError.Condition = new DelegateCondition(delegate()
      {
        return currentActiveStates[ifc] == loadingError;
      });
      exitUserToLoadError.TransitionActions.Add(new CommandAction(guiEnv, new DelegateCommand("active master mode", delegate()
      {
        if (context.IsLoggedIn && wasGoingIntoMasterMode)
          QueueEvent(GUIEvents.EnterMasterMode);
      })));
      guiOn.Transitions.Add(exitUserToLoadError);

      // context["ChipLoadedScreen"] is written by the entry actions of experimentScreen and
      // loadChipStatusScreen, so a loaded tray returns to whichever of the two was shown last. If
      // the slot is still null, neither condition holds.
      Transition exitUserToExperiment = new Transition(exitUserScreenJunction, experimentScreen);
      exitUserToExperiment.Condition = new DelegateCondition(delegate()
      {
        return currentActiveStates[ifc] == loaded && (State)context["ChipLoadedScreen"] == experimentScreen;
      });
      exitUserToExperiment.TransitionActions.Add(new CommandAction(guiEnv, new DelegateCommand("active master mode", delegate()
      {
        if (context.IsLoggedIn && wasGoingIntoMasterMode)
          QueueEvent(GUIEvents.EnterMasterMode);
      })));
      guiOn.Transitions.Add(exitUserToExperiment);


      Transition exitUserToLoadChipStatus = new Transition(exitUserScreenJunction, loadChipStatusScreen);
      exitUserToLoadChipStatus.Condition = new DelegateCondition(delegate()
      {
        return currentActiveStates[ifc] == loaded && (State)context["ChipLoadedScreen"] == loadChipStatusScreen;
      });
      exitUserToLoadChipStatus.TransitionActions.Add(new CommandAction(guiEnv, new DelegateCommand("active master mode", delegate()
      {
        if (context.IsLoggedIn && wasGoingIntoMasterMode)
          QueueEvent(GUIEvents.EnterMasterMode);
      })));
      guiOn.Transitions.Add(exitUserToLoadChipStatus);


      guiOn.Transitions.Add(new Transition(logoutUserScreen, exitUserScreenJunction, GUIEvents.Cancel));
      // LoginUser branches on IsPasswordEmpty: a password opens enterPasswordScreen, an empty one
      // logs in during the transition and leaves through the exit junction.
      Transition loginUserToEnterPassword = new Transition(loginUserScreen, enterPasswordScreen, GUIEvents.LoginUser);
      loginUserToEnterPassword.Condition = new DelegateCondition(delegate()
      {
        return !((User)context["LoginUser"]).IsPasswordEmpty;
      });
      guiOn.Transitions.Add(loginUserToEnterPassword);

      Transition loginUserToExitUser = new Transition(loginUserScreen, exitUserScreenJunction, GUIEvents.LoginUser);
      loginUserToExitUser.Condition = new DelegateCondition(delegate()
      {
        return ((User)context["LoginUser"]).IsPasswordEmpty;
      });
      loginUserToExitUser.TransitionActions.Add(new CommandAction(guiEnv, new DelegateCommand("Login user", delegate()
      {
        context.Login((User)context["LoginUser"], (string)context["LoginPassword"]);
      })));
      guiOn.Transitions.Add(loginUserToExitUser);

      // Also declared for LoginUser with no condition, alongside the two conditioned transitions
      // above.
      guiOn.Transitions.Add(new Transition(loginUserScreen, enterPasswordScreen, GUIEvents.LoginUser));
      guiOn.Transitions.Add(new Transition(enterPasswordScreen, loginUserScreen, GUIEvents.Cancel));

      // Acknowledge logs in unconditionally with the stored user and password; the typed password
      // was already checked by context.LoginValidator on the keyboard.
      Transition enterPasswordToExitUser = new Transition(enterPasswordScreen, exitUserScreenJunction, GUIEvents.Acknowledge);
      enterPasswordToExitUser.TransitionActions.Add(new CommandAction(guiEnv, new DelegateCommand("Login user", delegate()
      {
        context.Login((User)context["LoginUser"], (string)context["LoginPassword"]);
      })));
      guiOn.Transitions.Add(enterPasswordToExitUser);

      // Logout runs as a transition action, so the exit junction already sees IsLoggedIn false and
      // does not re-queue EnterMasterMode.
      Transition logoutUserToExitUser = new Transition(logoutUserScreen, exitUserScreenJunction, GUIEvents.LogoutUser);
      logoutUserToExitUser.TransitionActions.Add(new CommandAction(guiEnv, new DelegateCommand("Logout user", delegate()
      {
        context.Logout();
      })));
      guiOn.Transitions.Add(logoutUserToExitUser);

      // Tools is accepted from the same screens as Users; Cancel on the tool screen leaves through
      // the exit junction.
      guiOn.Transitions.Add(new Transition(closedScreen, toolScreen, GUIEvents.Tools));
      guiOn.Transitions.Add(new Transition(ejectedScreen, toolScreen, GUIEvents.Tools));
      guiOn.Transitions.Add(new Transition(experimentScreen, toolScreen, GUIEvents.Tools));
      guiOn.Transitions.Add(new Transition(loadErrorScreen, toolScreen, GUIEvents.Tools));
      guiOn.Transitions.Add(new Transition(ejectErrorScreen, toolScreen, GUIEvents.Tools));

      guiOn.Transitions.Add(new Transition(toolScreen, editUserScreen, GUIEvents.EditPassword));
      // context["EditUserOwner"] separates editing one's own account from the tool screen (true)
      // from editing through user management. A missing value counts as false here, so Cancel and
      // Save return to the tool screen only for the personal edit.
      Transition editUserToToolOnCancel = new Transition(editUserScreen, toolScreen, GUIEvents.Cancel);
      editUserToToolOnCancel.Condition = new DelegateCondition(delegate()
      {
        object editUserOwnerVar = context["EditUserOwner"];
        if (editUserOwnerVar == null)
          return false;
        return (bool)editUserOwnerVar;
      });
      guiOn.Transitions.Add(editUserToToolOnCancel);

      Transition editUserToToolOnSave = new Transition(editUserScreen, toolScreen, GUIEvents.SaveUser);
      editUserToToolOnSave.Condition = new DelegateCondition(delegate()
      {
        object editUserOwnerVar = context["EditUserOwner"];
        if (editUserOwnerVar == null)
          return false;
        return (bool)editUserOwnerVar;
      });
      // The personal edit saves the user object held in context["EditUser"] through
      // UserManager.UpdateUser before returning to the tool screen.
      editUserToToolOnSave.TransitionActions.Add(new CommandAction(guiEnv, new DelegateCommand("Update user", delegate()
      {
        context.UserManager.UpdateUser((User)context["EditUser"]);
      })));
      guiOn.Transitions.Add(editUserToToolOnSave);

      // Sets EditUserOwner to true on the way in, which the tool screen Cancel and Save conditions
      // read.
      Transition toolToEditUser = new Transition(toolScreen, editUserScreen, GUIEvents.EditPassword);
      toolToEditUser.TransitionActions.Add(new CommandAction(guiEnv, new DelegateCommand("Set personal edit", delegate()
      {
        context["EditUserOwner"] = true;
      })));
      guiOn.Transitions.Add(toolToEditUser);

      guiOn.Transitions.Add(new Transition(toolScreen, exitUserScreenJunction, GUIEvents.Cancel));
      guiOn.Transitions.Add(new Transition(toolScreen, dateTimeScreen, GUIEvents.EditDateTime));
      guiOn.Transitions.Add(new Transition(dateTimeScreen, toolScreen, GUIEvents.Cancel));
      guiOn.Transitions.Add(new Transition(dateTimeScreen, toolScreen, GUIEvents.Acknowledge));

      guiOn.Transitions.Add(new Transition(toolScreen, manageUsersScreen, GUIEvents.ManagerUsers));
      guiOn.Transitions.Add(new Transition(manageUsersScreen, toolScreen, GUIEvents.Cancel));

      guiOn.Transitions.Add(new Transition(manageUsersScreen, editNewUserNameScreen, GUIEvents.AddUser));
      guiOn.Transitions.Add(new Transition(editNewUserNameScreen, manageUsersScreen, GUIEvents.Cancel));

      // Adding a user takes two steps: the typed name is stored in context["EditUserName"], then
      // the detail screen edits the rest.
      Transition newUserNameToNewUser = new Transition(editNewUserNameScreen, editNewUserScreen, GUIEvents.Acknowledge);
      newUserNameToNewUser.TransitionActions.Add(new CommandAction(guiEnv, new DelegateCommand("Update name", delegate()
      {
        context["EditUserName"] = context["EditText"];
      })));
      guiOn.Transitions.Add(newUserNameToNewUser);

      guiOn.Transitions.Add(new Transition(editNewUserScreen, manageUsersScreen, GUIEvents.Cancel));
      guiOn.Transitions.Add(new Transition(editNewUserScreen, editNewUserPassword, GUIEvents.EditPassword));
      guiOn.Transitions.Add(new Transition(editNewUserPassword, editNewUserScreen, GUIEvents.Cancel));

      // The new user's password is copied from context["Password"], not from "EditText".
      Transition newUserPasswordToNewUser = new Transition(editNewUserPassword, editNewUserScreen, GUIEvents.Acknowledge);
      newUserPasswordToNewUser.TransitionActions.Add(new CommandAction(guiEnv, new DelegateCommand("Update password", delegate()
      {
        context["EditUserPassword"] = (string)context["Password"];
      })));
      guiOn.Transitions.Add(newUserPasswordToNewUser);

      // Saving adds context["EditUser"] through UserManager.AddUser.
      Transition editNewUserToManageUsers = new Transition(editNewUserScreen, manageUsersScreen, GUIEvents.SaveUser);
      editNewUserToManageUsers.TransitionActions.Add(new CommandAction(guiEnv, new DelegateCommand("Save new user", delegate()
      {
        context.UserManager.AddUser((User)context["EditUser"]);
      })));
      guiOn.Transitions.Add(editNewUserToManageUsers);

      guiOn.Transitions.Add(new Transition(manageUsersScreen, editUserScreen, GUIEvents.EditUser));
      guiOn.Transitions.Add(new Transition(editUserScreen, manageUsersScreen, GUIEvents.Cancel));

      // The complement of the personal edit test: EditUserOwner null or false saves through
      // UpdateUser and returns to the user list.
      Transition editUserToManageUsers = new Transition(editUserScreen, manageUsersScreen, GUIEvents.SaveUser);
      editUserToManageUsers.Condition = new DelegateCondition(delegate()
      {
        object editUserOwnerVar = context["EditUserOwner"];
        if (editUserOwnerVar == null)
          return true;
        return !(bool)editUserOwnerVar;
      });
      editUserToManageUsers.TransitionActions.Add(new CommandAction(guiEnv, new DelegateCommand("Update user", delegate()
      {
        context.UserManager.UpdateUser((User)context["EditUser"]);
      })));
      guiOn.Transitions.Add(editUserToManageUsers);

      guiOn.Transitions.Add(new Transition(editUserScreen, editUserPassword, GUIEvents.EditPassword));
      guiOn.Transitions.Add(new Transition(editUserPassword, editUserScreen, GUIEvents.Cancel));
      // The existing user's password is taken from context["EditText"].
      Transition userPasswordToEditUser = new Transition(editUserPassword, editUserScreen, GUIEvents.Acknowledge);
      userPasswordToEditUser.TransitionActions.Add(new CommandAction(guiEnv, new DelegateCommand("Update pasword", delegate()
      {
        context["EditUserPassword"] = (string)context["EditText"];
      })));
      guiOn.Transitions.Add(userPasswordToEditUser);

      guiOn.Transitions.Add(new Transition(editUserScreen, editUserName, GUIEvents.EditUserName));
      guiOn.Transitions.Add(new Transition(editUserName, editUserScreen, GUIEvents.Cancel));
      Transition userNameToEditUser = new Transition(editUserName, editUserScreen, GUIEvents.Acknowledge);
      userNameToEditUser.TransitionActions.Add(new CommandAction(guiEnv, new DelegateCommand("Update name", delegate()
      {
        context["EditUserName"] = (string)context["EditText"];
      })));
      guiOn.Transitions.Add(userNameToEditUser);

      // Notification editing first asks for a mode. The SMS path reads a phone number, then a
      // cellular provider, and each Cancel steps back toward the mode choice.
      guiOn.Transitions.Add(new Transition(editUserScreen, chooseEditUserEmailNotification, GUIEvents.EditEmailNotification));
      guiOn.Transitions.Add(new Transition(chooseEditUserEmailNotification, editUserScreen, GUIEvents.Cancel));
      guiOn.Transitions.Add(new Transition(chooseEditUserEmailNotification, editUserSMSNotification, GUIEvents.EditSMSNotification));
      guiOn.Transitions.Add(new Transition(editUserSMSNotification, chooseEditUserEmailNotification, GUIEvents.Cancel));
      guiOn.Transitions.Add(new Transition(editUserSMSNotification, editUserCarrierNotification, GUIEvents.Acknowledge));
      guiOn.Transitions.Add(new Transition(editUserCarrierNotification, chooseEditUserEmailNotification, GUIEvents.Cancel));

      chooseEditUserEmailNotification.EntryActions.Add(new CommandAction(guiEnv, new DelegateCommand("Show email notification choose modes", delegate()
      {
        guiEnv.SwitchScreen(Screens.ChooseEmailNotification);
      })));

      editUserCarrierNotification.EntryActions.Add(new CommandAction(guiEnv, new DelegateCommand("Show cellular provider selection", delegate()
      {
        guiEnv.SwitchScreen(Screens.ChooseCellularProvider);
      })));
      editUserSMSNotification.EntryActions.Add(new CommandAction(guiEnv, new DelegateCommand("edit SMS notification", delegate()
      {
        context.RootForm.InputText(KeyboardMode.NumPad,
                          "Enter phone number",
                          "", null, "OK", false);
      })));
      // Every keyboard screen hides the keyboard on exit, so leaving by Cancel or by Acknowledge
      // both close it.
      editUserSMSNotification.ExitActions.Add(new CommandAction(guiEnv, new DelegateCommand("Hide keyboard", delegate()
      {
        context.RootForm.HideKeyboard();
      })));
      // Builds the notification address from context["EditText"], the phone number entered on the
      // SMS screen, and the provider in context["EditCellularProvider"] through
      // MailSender.FormatSMSAddress, and stores it where the e-mail address is kept.
      Transition carrierNotificationToEditUser = new Transition(editUserCarrierNotification, editUserScreen, GUIEvents.Acknowledge);
      carrierNotificationToEditUser.TransitionActions.Add(new CommandAction(guiEnv, new DelegateCommand("Update email notification", delegate()
      {
        // this is an sms address
        context["EditUserEmailNotification"] = context.MailSender.FormatSMSAddress((string)context["EditText"], (CellularProviders)context["EditCellularProvider"]);
      })));
      guiOn.Transitions.Add(carrierNotificationToEditUser);

      // The e-mail path stores the typed address directly in context["EditUserEmailNotification"],
      // the same slot the SMS path fills.
      guiOn.Transitions.Add(new Transition(chooseEditUserEmailNotification, editUserEmailNotification, GUIEvents.EditEmailNotification));
      guiOn.Transitions.Add(new Transition(editUserEmailNotification, editUserScreen, GUIEvents.Cancel));
      Transition emailNotificationToEditUser = new Transition(editUserEmailNotification, editUserScreen, GUIEvents.Acknowledge);
      emailNotificationToEditUser.TransitionActions.Add(new CommandAction(guiEnv, new DelegateCommand("Update email notification", delegate()
      {
        context["EditUserEmailNotification"] = (string)context["EditText"];
      })));
      guiOn.Transitions.Add(emailNotificationToEditUser);

      editUserEmailNotification.EntryActions.Add(new CommandAction(guiEnv, new DelegateCommand("edit email notification", delegate()
      {
        context.RootForm.InputText(KeyboardMode.Alphabetic,
                          "Change email notification",
                          (string)context["EditUserEmailNotification"], null, "OK", false);
      })));
      editUserEmailNotification.ExitActions.Add(new CommandAction(guiEnv, new DelegateCommand("Hide keyboard", delegate()
      {
        context.RootForm.HideKeyboard();
      })));

      // Deleting asks for confirmation and then removes context["EditUser"] through
      // UserManager.DeleteUser before returning to the user list.
      guiOn.Transitions.Add(new Transition(editUserScreen, confirmDeleteUserScreen, GUIEvents.DeleteUser));
      guiOn.Transitions.Add(new Transition(confirmDeleteUserScreen, editUserScreen, GUIEvents.Cancel));
      Transition confirmDeleteUserToManageUsers = new Transition(confirmDeleteUserScreen, manageUsersScreen, GUIEvents.Acknowledge);
      confirmDeleteUserToManageUsers.TransitionActions.Add(new CommandAction(guiEnv, new DelegateCommand("Delete user", delegate()
      {
        context.UserManager.DeleteUser((User)context["EditUser"]);
      })));
      guiOn.Transitions.Add(confirmDeleteUserToManageUsers);


      // Group mode editing is navigation only in this method; saving, adding and deleting slaves
      // raise events whose handling is not attached here.
      guiOn.Transitions.Add(new Transition(toolScreen, editGroupModeScreen, GUIEvents.EditGroupMode));
      guiOn.Transitions.Add(new Transition(editGroupModeScreen, toolScreen, GUIEvents.Cancel));
      guiOn.Transitions.Add(new Transition(editGroupModeScreen, toolScreen, GUIEvents.SaveGroupMode));
      guiOn.Transitions.Add(new Transition(editGroupModeScreen, editSlaveListScreen, GUIEvents.EditGroupSlave));
      guiOn.Transitions.Add(new Transition(editSlaveListScreen, editGroupModeScreen, GUIEvents.Cancel));
      guiOn.Transitions.Add(new Transition(editSlaveListScreen, addMoreSlavesScreen, GUIEvents.AddGroupSlave));
      guiOn.Transitions.Add(new Transition(addMoreSlavesScreen, editSlaveListScreen, GUIEvents.Cancel));
      guiOn.Transitions.Add(new Transition(addMoreSlavesScreen, editSlaveListScreen, GUIEvents.Acknowledge));
      guiOn.Transitions.Add(new Transition(editSlaveListScreen, editSlaveScreen, GUIEvents.EditGroupSlave));
      guiOn.Transitions.Add(new Transition(editSlaveScreen, editSlaveListScreen, GUIEvents.Cancel));
      guiOn.Transitions.Add(new Transition(editSlaveScreen, editSlaveListScreen, GUIEvents.Acknowledge));
      guiOn.Transitions.Add(new Transition(editSlaveScreen, editSlaveListScreen, GUIEvents.DeleteSlave));

      editGroupModeScreen.EntryActions.Add(new CommandAction(guiEnv, new DelegateCommand("Show group mode settings", delegate()
      {
        guiEnv.SwitchScreen(Screens.EditGroupMode);
      })));

      editSlaveListScreen.EntryActions.Add(new CommandAction(guiEnv, new DelegateCommand("Show slave list", delegate()
      {
        guiEnv.SwitchScreen(Screens.EditSlaveList);
      })));

      addMoreSlavesScreen.EntryActions.Add(new CommandAction(guiEnv, new DelegateCommand("Show add more slaves", delegate()
      {
        guiEnv.SwitchScreen(Screens.AddMoreSlaves);
      })));

      editSlaveScreen.EntryActions.Add(new CommandAction(guiEnv, new DelegateCommand("Edit slave", delegate()
      {
        guiEnv.SwitchScreen(Screens.EditSlave);
      })));

      // The settings screen returns to tools on Cancel or Acknowledge with no transition action.
      guiOn.Transitions.Add(new Transition(toolScreen, editSettingScreen, GUIEvents.EditSettings));


      guiOn.Transitions.Add(new Transition(editSettingScreen, toolScreen, GUIEvents.Cancel));
      Transition editSettingToTool = new Transition(editSettingScreen, toolScreen, GUIEvents.Acknowledge);
      guiOn.Transitions.Add(editSettingToTool);

      editSettingScreen.EntryActions.Add(new CommandAction(guiEnv, new DelegateCommand("Show settings", delegate()
      {
        guiEnv.SwitchScreen(Screens.Settings);
      })));

      editNetworkScreen.EntryActions.Add(new CommandAction(guiEnv, new DelegateCommand("Show settings", delegate()
      {
        guiEnv.SwitchScreen(Screens.NetworkSettings);
      })));

      editNetworkErrorScreen.EntryActions.Add(new CommandAction(guiEnv, new DelegateCommand("Show settings error", delegate()
      {
        guiEnv.SwitchScreen(Screens.GenericError);
      })));

      // Export asks the user to insert a USB key; EXPORT raises Acknowledge, which enters
      // exportingLogScreen where the copy is done.
      guiOn.Transitions.Add(new Transition(toolScreen, exportLogScreen, GUIEvents.ExportLog));
      exportLogScreen.EntryActions.Add(new CommandAction(guiEnv, new DelegateCommand("Export logs", delegate()
      {
        context.RootForm.ShowConfirmScreen("Export logs", 
          "Please insert a USB key and press Export to copy the instrument logs on the USB key inside a directory named 'IFC_Controller_Logs', or press Cancel",
                                           "CANCEL", "EXPORT", GUIEvents.Cancel, GUIEvents.Acknowledge);
      })));

      exportingLogScreen.EntryActions.Add(new CommandAction(guiEnv, new DelegateCommand("Export logs", delegate()
      {
        // Stops with ExportError when no thumbdrive is found, setting LastErrorTitle and LastError
        // for the generic error screen.
        if (!context.ScriptManager.SearchOnlyForThumbdrive())
        {
          context.LastErrorTitle = "Unable to export log";
          context.LastError = "The USB key is missing or not properly inserted";

          context.Executor.QueueEvent(GUIEvents.ExportError);
          return;
        }

        try
        {
          // The export directory is created under PathManager.USBKeyPath before any copy; a
          // failure here also stores the exception in LastException.
          Directory.CreateDirectory(Path.Combine(PathManager.USBKeyPath, PathManager.ExportLogPath));
        }
        catch (Exception ex)
        {
          context.LastErrorTitle = "Unable to export log";
          context.LastError = "There was an error while trying to create the 'IFC_Controller_Logs' directory on the USB key root";
          context.LastException = ex;

          context.Executor.QueueEvent(GUIEvents.ExportError);
          return;
        }

        try
        {
          String exportPath = Path.Combine(PathManager.USBKeyPath, PathManager.ExportLogPath);

          // Get the files in the log source directory and copy to the destination directory
          String[] fileList = Directory.GetFiles(PathManager.LogPath, "*.txt");
          // Each *.txt file in PathManager.LogPath is copied with the serial number appended and
          // overwrite set, for example "system.txt" with serial "A123" becomes "system_A123.txt",
          // so a second export replaces the earlier copies.
          foreach (String file in fileList)
          {
            String targetName = String.Format("{0}_{1}.txt", Path.GetFileNameWithoutExtension(file), context.SoftwareConfiguration.SerialNumber);
            File.Copy(file, Path.Combine(exportPath, targetName), true);
          }

          // critical.txt is read from a fixed path outside LogPath and is copied only if it
          // exists, renamed the same way.
          String criticalLogPath = "\\Hard Disk\\critical.txt";
          if (File.Exists(criticalLogPath))
          {
            String criticalTargetName = String.Format("{0}_{1}.txt", Path.GetFileNameWithoutExtension(criticalLogPath), context.SoftwareConfiguration.SerialNumber);
            File.Copy(criticalLogPath, Path.Combine(exportPath, criticalTargetName), true);
          }
        }
        catch (Exception ex)
        {
          context.LastErrorTitle = "Unable to export log";
          context.LastError = "There was an error while copying logs on the UBS key";
          context.LastException = ex;

          context.Executor.QueueEvent(GUIEvents.ExportError);
          return;
        }

        // ExportSuccess is queued only after every copy succeeded; any exception queued
        // ExportError and returned first.
        context.Executor.QueueEvent(GUIEvents.ExportSuccess);

      })));

      guiOn.Transitions.Add(new Transition(exportLogScreen, exportingLogScreen, GUIEvents.Acknowledge));
      guiOn.Transitions.Add(new Transition(exportLogScreen, toolScreen, GUIEvents.Cancel));
      guiOn.Transitions.Add(new Transition(exportingLogScreen, exportLogError, GUIEvents.ExportError));
      guiOn.Transitions.Add(new Transition(exportingLogScreen, exportLogSuccess, GUIEvents.ExportSuccess));
      guiOn.Transitions.Add(new Transition(exportLogSuccess, toolScreen, GUIEvents.Acknowledge));
      guiOn.Transitions.Add(new Transition(exportLogError, toolScreen, GUIEvents.Acknowledge));

      // EditNetworkError can come from the tool screen or from the network screen, and both show a
      // generic error that returns to tools.
      guiOn.Transitions.Add(new Transition(toolScreen, editNetworkScreen, GUIEvents.EditNetwork));
      guiOn.Transitions.Add(new Transition(toolScreen, editNetworkErrorScreen, GUIEvents.EditNetworkError));
      guiOn.Transitions.Add(new Transition(editNetworkErrorScreen, toolScreen, GUIEvents.Acknowledge));
      guiOn.Transitions.Add(new Transition(editNetworkScreen, toolScreen, GUIEvents.Cancel));
      guiOn.Transitions.Add(new Transition(editNetworkScreen, toolScreen, GUIEvents.SaveNetwork));
      guiOn.Transitions.Add(new Transition(editNetworkScreen, editNetworkErrorScreen, GUIEvents.EditNetworkError));
      guiOn.Transitions.Add(new Transition(editNetworkScreen, editNetworkIPAddressScreen, GUIEvents.EditNetworkIPAddress));
      guiOn.Transitions.Add(new Transition(editNetworkIPAddressScreen, editNetworkScreen, GUIEvents.Cancel));
      // Every network field uses the same pattern: the entry action opens the keyboard prefilled
      // with the current Edit* value, Acknowledge copies context["EditText"] into that slot, and
      // Cancel leaves the slot as it was.
      Transition ipAddressToEditNetwork = new Transition(editNetworkIPAddressScreen, editNetworkScreen, GUIEvents.Acknowledge);
      ipAddressToEditNetwork.TransitionActions.Add(new CommandAction(guiEnv, new DelegateCommand("Update ip address", delegate()
      {
        context["EditIPAddress"] = (string)context["EditText"];
      })));
      guiOn.Transitions.Add(ipAddressToEditNetwork);

      guiOn.Transitions.Add(new Transition(editNetworkScreen, editNetworkMaskAddressScreen, GUIEvents.EditNetworkMaskAddress));
      guiOn.Transitions.Add(new Transition(editNetworkMaskAddressScreen, editNetworkScreen, GUIEvents.Cancel));
      Transition maskAddressToEditNetwork = new Transition(editNetworkMaskAddressScreen, editNetworkScreen, GUIEvents.Acknowledge);
      maskAddressToEditNetwork.TransitionActions.Add(new CommandAction(guiEnv, new DelegateCommand("Update mask address", delegate()
      {
        context["EditMaskAddress"] = (string)context["EditText"];
      })));
      guiOn.Transitions.Add(maskAddressToEditNetwork);

      guiOn.Transitions.Add(new Transition(editNetworkScreen, editNetworkDNSAddressScreen, GUIEvents.EditNetworkDNSAddress));
      guiOn.Transitions.Add(new Transition(editNetworkDNSAddressScreen, editNetworkScreen, GUIEvents.Cancel));
      Transition dnsAddressToEditNetwork = new Transition(editNetworkDNSAddressScreen, editNetworkScreen, GUIEvents.Acknowledge);
      dnsAddressToEditNetwork.TransitionActions.Add(new CommandAction(guiEnv, new DelegateCommand("Update dns address", delegate()
      {
        context["EditDNSAddress"] = (string)context["EditText"];
      })));
      guiOn.Transitions.Add(dnsAddressToEditNetwork);

      guiOn.Transitions.Add(new Transition(editNetworkScreen, editTopazAddressScreen, GUIEvents.EditTopazAddress));
      guiOn.Transitions.Add(new Transition(editTopazAddressScreen, editNetworkScreen, GUIEvents.Cancel));
      Transition topazAddressToEditNetwork = new Transition(editTopazAddressScreen, editNetworkScreen, GUIEvents.Acknowledge);
      topazAddressToEditNetwork.TransitionActions.Add(new CommandAction(guiEnv, new DelegateCommand("Update topaz address", delegate()
      {
        context["EditTopazAddress"] = (string)context["EditText"];
      })));
      guiOn.Transitions.Add(topazAddressToEditNetwork);

      guiOn.Transitions.Add(new Transition(editNetworkScreen, editNetworkNameScreen, GUIEvents.EditNetworkName));
      guiOn.Transitions.Add(new Transition(editNetworkNameScreen, editNetworkScreen, GUIEvents.Cancel));
      Transition networkNameToEditNetwork = new Transition(editNetworkNameScreen, editNetworkScreen, GUIEvents.Acknowledge);
      networkNameToEditNetwork.TransitionActions.Add(new CommandAction(guiEnv, new DelegateCommand("Update network name", delegate()
      {
        context["EditNetworkName"] = (string)context["EditText"];
      })));
      guiOn.Transitions.Add(networkNameToEditNetwork);

      guiOn.Transitions.Add(new Transition(editNetworkScreen, editMailServerAddress, GUIEvents.EditMailServerAddress));
      guiOn.Transitions.Add(new Transition(editMailServerAddress, editNetworkScreen, GUIEvents.Cancel));
      Transition mailServerAddressToEditNetwork = new Transition(editMailServerAddress, editNetworkScreen, GUIEvents.Acknowledge);
      mailServerAddressToEditNetwork.TransitionActions.Add(new CommandAction(guiEnv, new DelegateCommand("Update mail server address", delegate()
      {
        context["EditMailServerAddress"] = (string)context["EditText"];
      })));
      guiOn.Transitions.Add(mailServerAddressToEditNetwork);

      guiOn.Transitions.Add(new Transition(editNetworkScreen, editMailServerPort, GUIEvents.EditMailServerPort));
      guiOn.Transitions.Add(new Transition(editMailServerPort, editNetworkScreen, GUIEvents.Cancel));
      Transition mailServerPortToEditNetwork = new Transition(editMailServerPort, editNetworkScreen, GUIEvents.Acknowledge);
      mailServerPortToEditNetwork.TransitionActions.Add(new CommandAction(guiEnv, new DelegateCommand("Update mail server port", delegate()
      {
        // Int32.Parse failure stores 465 instead of the text, so context["EditMailServerPort"]
        // always holds an int, which the port editor's entry action and the mail test cast back.
        // Example: "587" stores 587, "abc" stores 465.
        String port = (String)context["EditText"];

        try
        {
          context["EditMailServerPort"] = Int32.Parse(port);
        }
        catch
        {
          context["EditMailServerPort"] = 465;
        }
      })));
      guiOn.Transitions.Add(mailServerPortToEditNetwork);

      guiOn.Transitions.Add(new Transition(editNetworkScreen, editMailServerUsername, GUIEvents.EditMailServerUsername));
      guiOn.Transitions.Add(new Transition(editMailServerUsername, editNetworkScreen, GUIEvents.Cancel));
      Transition mailServerUsernameToEditNetwork = new Transition(editMailServerUsername, editNetworkScreen, GUIEvents.Acknowledge);
      mailServerUsernameToEditNetwork.TransitionActions.Add(new CommandAction(guiEnv, new DelegateCommand("Update mail server username", delegate()
      {
        context["EditMailServerUsername"] = (string)context["EditText"];
      })));
      guiOn.Transitions.Add(mailServerUsernameToEditNetwork);

      guiOn.Transitions.Add(new Transition(editNetworkScreen, editMailServerPassword, GUIEvents.EditMailServerPassword));
      guiOn.Transitions.Add(new Transition(editMailServerPassword, editNetworkScreen, GUIEvents.Cancel));
      Transition mailServerPasswordToEditNetwork = new Transition(editMailServerPassword, editNetworkScreen, GUIEvents.Acknowledge);
      mailServerPasswordToEditNetwork.TransitionActions.Add(new CommandAction(guiEnv, new DelegateCommand("Update mail server password", delegate()
      {
        context["EditMailServerPassword"] = (string)context["EditText"];
      })));
      guiOn.Transitions.Add(mailServerPasswordToEditNetwork);

      guiOn.Transitions.Add(new Transition(editNetworkScreen, editMailServerFrom, GUIEvents.EditMailServerFrom));
      guiOn.Transitions.Add(new Transition(editMailServerFrom, editNetworkScreen, GUIEvents.Cancel));
      Transition mailServerFromToEditNetwork = new Transition(editMailServerFrom, editNetworkScreen, GUIEvents.Acknowledge);
      mailServerFromToEditNetwork.TransitionActions.Add(new CommandAction(guiEnv, new DelegateCommand("Update mail server from", delegate()
      {
        context["EditMailServerFrom"] = (string)context["EditText"];
      })));
      guiOn.Transitions.Add(mailServerFromToEditNetwork);


      // Each field keyboard is prefilled from its context slot and checked by the validator passed
      // here; the Topaz address, network name and mail server address fields also pass
      // context.IPAddressValidator.
      editNetworkIPAddressScreen.EntryActions.Add(new CommandAction(guiEnv, new DelegateCommand("edit ip address", delegate()
      {
        context.RootForm.InputText(KeyboardMode.IPAddress,
                          "Change static IP address",
                          (string)context["EditIPAddress"], context.IPAddressValidator, "OK", false);
      })));
      editNetworkIPAddressScreen.ExitActions.Add(new CommandAction(guiEnv, new DelegateCommand("Hide keyboard", delegate()
      {
        context.RootForm.HideKeyboard();
      })));

      editNetworkMaskAddressScreen.EntryActions.Add(new CommandAction(guiEnv, new DelegateCommand("edit mask address", delegate()
      {
        context.RootForm.InputText(KeyboardMode.IPAddress,
                          "Change subnet mask",
                          (string)context["EditMaskAddress"], context.IPAddressValidator, "OK", false);
      })));
      editNetworkMaskAddressScreen.ExitActions.Add(new CommandAction(guiEnv, new DelegateCommand("Hide keyboard", delegate()
      {
        context.RootForm.HideKeyboard();
      })));

      editNetworkDNSAddressScreen.EntryActions.Add(new CommandAction(guiEnv, new DelegateCommand("edit dns address", delegate()
      {
        context.RootForm.InputText(KeyboardMode.IPAddress,
                          "Change dns address",
                          (string)context["EditDNSAddress"], context.IPAddressValidator, "OK", false);
      })));
      editNetworkDNSAddressScreen.ExitActions.Add(new CommandAction(guiEnv, new DelegateCommand("Hide keyboard", delegate()
      {
        context.RootForm.HideKeyboard();
      })));

      editTopazAddressScreen.EntryActions.Add(new CommandAction(guiEnv, new DelegateCommand("edit topaz address", delegate()
      {
        context.RootForm.InputText(KeyboardMode.Alphabetic,
                          "Change topaz address",
                          (string)context["EditTopazAddress"], context.IPAddressValidator, "OK", false);
      })));
      editTopazAddressScreen.ExitActions.Add(new CommandAction(guiEnv, new DelegateCommand("Hide keyboard", delegate()
      {
        context.RootForm.HideKeyboard();
      })));

      editNetworkNameScreen.EntryActions.Add(new CommandAction(guiEnv, new DelegateCommand("edit network name", delegate()
      {
        context.RootForm.InputText(KeyboardMode.Alphabetic,
                          "Change network unit name",
                          (string)context["EditNetworkName"], context.IPAddressValidator, "OK", false);
      })));
      editNetworkNameScreen.ExitActions.Add(new CommandAction(guiEnv, new DelegateCommand("Hide keyboard", delegate()
      {
        context.RootForm.HideKeyboard();
      })));

      editMailServerAddress.EntryActions.Add(new CommandAction(guiEnv, new DelegateCommand("edit mail server address", delegate()
      {
        context.RootForm.InputText(KeyboardMode.Alphabetic,
                          "Change mail server address",
                          (string)context["EditMailServerAddress"], context.IPAddressValidator, "OK", false);
      })));
      editMailServerAddress.ExitActions.Add(new CommandAction(guiEnv, new DelegateCommand("Hide keyboard", delegate()
      {
        context.RootForm.HideKeyboard();
      })));

      // The cast requires context["EditMailServerPort"] to be set to an int before this screen is
      // entered.
      editMailServerPort.EntryActions.Add(new CommandAction(guiEnv, new DelegateCommand("edit mail server port", delegate()
      {
        context.RootForm.InputText(KeyboardMode.NumPad,
                          "Change mail server port",
                          ((int)context["EditMailServerPort"]).ToString(), context.IPPortValidator, "OK", false);
      })));
      editMailServerPort.ExitActions.Add(new CommandAction(guiEnv, new DelegateCommand("Hide keyboard", delegate()
      {
        context.RootForm.HideKeyboard();
      })));

      editMailServerUsername.EntryActions.Add(new CommandAction(guiEnv, new DelegateCommand("edit mail server username", delegate()
      {
        context.RootForm.InputText(KeyboardMode.Alphabetic,
                          "Change mail server username",
                          (string)context["EditMailServerUsername"], null, "OK", false);
      })));
      editMailServerUsername.ExitActions.Add(new CommandAction(guiEnv, new DelegateCommand("Hide keyboard", delegate()
      {
        context.RootForm.HideKeyboard();
      })));

      editMailServerPassword.EntryActions.Add(new CommandAction(guiEnv, new DelegateCommand("edit mail server password", delegate()
      {
        context.RootForm.InputText(KeyboardMode.Alphabetic,
                          "Change mail server password",
                          (string)context["EditMailServerPassword"], null, "OK", false);
      })));
      editMailServerPassword.ExitActions.Add(new CommandAction(guiEnv, new DelegateCommand("Hide keyboard", delegate()
      {
        context.RootForm.HideKeyboard();
      })));

      editMailServerFrom.EntryActions.Add(new CommandAction(guiEnv, new DelegateCommand("edit mail server from", delegate()
      {
        context.RootForm.InputText(KeyboardMode.Alphabetic,
                          "Change mail server From address",
                          (string)context["EditMailServerFrom"], null, "OK", false);
      })));
      editMailServerFrom.ExitActions.Add(new CommandAction(guiEnv, new DelegateCommand("Hide keyboard", delegate()
      {
        context.RootForm.HideKeyboard();
      })));


      // The test opens an empty keyboard for a destination address; Acknowledge then enters
      // testMailServerDone, which sends the mail.
      testMailServer.EntryActions.Add(new CommandAction(guiEnv, new DelegateCommand("test mail server", delegate()
      {
        context.RootForm.InputText(KeyboardMode.Alphabetic,
                          "Enter an e-mail address",
                          "", null, "OK", false);
      })));
      testMailServer.ExitActions.Add(new CommandAction(guiEnv, new DelegateCommand("Hide keyboard", delegate()
      {
        context.RootForm.HideKeyboard();
      })));

      testMailServerDone.EntryActions.Add(new CommandAction(guiEnv, new DelegateCommand("test mail server done", delegate()
      {
        // Copies the Edit* mail settings collected by the network screens into context.MailSender
        // and sends a test mail to the address just typed.
        String testAddress = (String)context["EditText"];

        MailSender mailSender = context.MailSender;
        mailSender.ServerName = (String)context["EditMailServerAddress"];
        mailSender.Username = (String)context["EditMailServerUsername"];
        mailSender.From = (String)context["EditMailServerFrom"];
        mailSender.Password = (String)context["EditMailServerPassword"];
        mailSender.ServerPort = (Int32) context["EditMailServerPort"];

        // The result only changes the message in context["InfoMessage"]; both outcomes show the
        // generic info screen, and the failure text includes MailSender.LastError.
        Boolean success = mailSender.SendMail(testAddress, "ifc test", String.Format("This is a test e-mail sent from  {0}", context.SoftwareConfiguration.SerialNumber), false);

        if (success)
        {
          context["InfoMessage"] = String.Format("A test e-mail was sent to {0}", (String)context["EditText"]);
          guiEnv.SwitchScreen(Screens.GenericInfo);
        }
        else
        {
          context["InfoMessage"] = String.Format("There was an error while trying to send a test-email to {0}:\n{1}\n\n\nPlease check the settings and try again", (String)context["EditText"], context.MailSender.LastError);
          guiEnv.SwitchScreen(Screens.GenericInfo);
        }


      })));
      guiOn.Transitions.Add(new Transition(editNetworkScreen, testMailServer, GUIEvents.TestMailServer));
      guiOn.Transitions.Add(new Transition(testMailServer, editNetworkScreen, GUIEvents.Cancel));
      guiOn.Transitions.Add(new Transition(testMailServer, testMailServerDone, GUIEvents.Acknowledge));
      guiOn.Transitions.Add(new Transition(testMailServerDone, editNetworkScreen, GUIEvents.Acknowledge));

      // The Topaz connection test outcome arrives as an event from the network screen; these two
      // states only show the success text or set LastError and LastErrorTitle for the generic
      // error screen.
      guiOn.Transitions.Add(new Transition(editNetworkScreen, testTopazDatabaseSuccess, GUIEvents.TestTopazDatabaseSuccess));
      guiOn.Transitions.Add(new Transition(editNetworkScreen, testTopazDatabaseError, GUIEvents.TestTopazDatabaseError));
      guiOn.Transitions.Add(new Transition(testTopazDatabaseSuccess, editNetworkScreen, GUIEvents.Acknowledge));
      guiOn.Transitions.Add(new Transition(testTopazDatabaseError, editNetworkScreen, GUIEvents.Acknowledge));

      testTopazDatabaseSuccess.EntryActions.Add(new CommandAction(guiEnv, new DelegateCommand("test mail server", delegate()
      {
        context["InfoMessage"] = "The Topaz database connection test was successfully completed";
        guiEnv.SwitchScreen(Screens.GenericInfo);
      })));

      testTopazDatabaseError.EntryActions.Add(new CommandAction(guiEnv, new DelegateCommand("test mail server", delegate()
      {
        context.LastError = "Unable to connect to the Topaz database";
        context.LastErrorTitle = "Test failed";
        guiEnv.SwitchScreen(Screens.GenericError);
      })));

      // Manual control requires confirmation first; YES raises Acknowledge and enters
      // manualControlScreen.
      guiOn.Transitions.Add(new Transition(toolScreen, confirmManualControlScreen, GUIEvents.EnterManualControl));
      guiOn.Transitions.Add(new Transition(confirmManualControlScreen, toolScreen, GUIEvents.Cancel));
      guiOn.Transitions.Add(new Transition(confirmManualControlScreen, manualControlScreen, GUIEvents.Acknowledge));

      confirmManualControlScreen.EntryActions.Add(new CommandAction(guiEnv, new DelegateCommand("Confirm manual control", delegate()
      {
        context.RootForm.ShowConfirmScreen(
          "Are you sure you want to use manual control?",
          "Warning! Once manual control is used, you could have to reboot the instrument to be able to run scripts",
          "CANCEL", "YES", GUIEvents.Cancel, GUIEvents.Acknowledge);
      })));

      guiOn.Transitions.Add(new Transition(manualControlScreen, manualControlErrorScreen, GUIEvents.ManualControlError));
      guiOn.Transitions.Add(new Transition(manualControlErrorScreen, manualControlScreen, GUIEvents.Acknowledge));
      // Leaving manual control queues StartMonitor and forces both on.CurrentState and
      // currentActiveStates[ifc] to closed, so conditions that read currentActiveStates[ifc], such
      // as the exit junction, route as for a closed tray.
      Transition manualControlToClosed = new Transition(manualControlScreen, closedScreen, GUIEvents.ExitManualControl);
      manualControlToClosed.TransitionActions.Add(new CommandAction(guiEnv, new DelegateCommand("Restart monitoring", delegate()
      {
        QueueEvent(IFCEvents.StartMonitor);
        on.CurrentState = closed;
        currentActiveStates[ifc] = closed;
      })));
      guiOn.Transitions.Add(manualControlToClosed);

      manualControlScreen.EntryActions.Add(new CommandAction(guiEnv, new DelegateCommand("Show manual control", delegate()
      {
        // disable monitor when in manual control
        QueueEvent(IFCEvents.StopMonitor);
        QueueEvent(IFCEvents.StopMonitor);

        guiEnv.SwitchScreen(Screens.ManualControl);
      })));
      guiOn.Transitions.Add(new Transition(manualControlScreen, editManualPressureScreen, GUIEvents.EditManualPressure));
      guiOn.Transitions.Add(new Transition(editManualPressureScreen, manualControlScreen, GUIEvents.Cancel));
      guiOn.Transitions.Add(new Transition(editManualPressureScreen, manualControlErrorScreen, GUIEvents.ManualControlError));

      editManualPressureScreen.EntryActions.Add(new CommandAction(guiEnv, new DelegateCommand("Ask pressure", delegate()
      {
        context.RootForm.InputText(KeyboardMode.NumPad,
                          "Enter new pressure for " + ((SinglePressureControl)context["SinglePressureControl"]).PressureName,
                          "", null, "SET");
      })));
      editManualPressureScreen.ExitActions.Add(new CommandAction(guiEnv, new DelegateCommand("Hide keyboard", delegate()
      {
        context.RootForm.HideKeyboard();
      })));

      // Parses the typed pressure, and on a parse failure stores the error and queues
      // ManualControlError. Example: "12" sets 12; "1.5" fails Int32.Parse and shows the error.
      Transition manualPressureToManualControl = new Transition(editManualPressureScreen, manualControlScreen, GUIEvents.Acknowledge);
      manualPressureToManualControl.TransitionActions.Add(new CommandAction(guiEnv, new DelegateCommand("Set pressure", delegate()
      {
        SinglePressureControl pc = (SinglePressureControl)context["SinglePressureControl"];

        int newPressure;

        try
        {
          newPressure = Int32.Parse((String)context["EditText"]);
        }
        catch (Exception ex)
        {
          context.LastException = ex;
          context.LastErrorTitle = "Unable to set pressure for " + pc.PressureName;
          context.LastError = "Details of error:" + "\n" + ex.ToString();

          QueueEvent(GUIEvents.ManualControlError);
          return;
        }

        // The hardware write happens only when env is an IFCController: the regulator is found by
        // the control's PressureName and written. When env is something else, the write is skipped
        // but the on-screen value below is still updated.
        if (env is IFCController)
        {
          IFCController ifcController = env as IFCController;

          try
          {
            PressureRegulator pr = context.HardwareConfiguration.FindRegulator(pc.PressureName);
            ifcController.WriteRegulator(pr, newPressure);
          }
          catch (Exception ex)
          {
            context.LastException = ex;
            context.LastErrorTitle = "Unable to set pressure for " + pc.PressureName;
            context.LastError = "Details of error:" + "\n" + ex.ToString();
            QueueEvent(GUIEvents.ManualControlError);
            return;
          }
        }

        // The control's Pressure is set through BeginInvoke, so the assignment runs on the
        // control's UI thread rather than on the thread running this action.
        pc.BeginInvoke(new MethodInvoker(delegate()
        {
          pc.Pressure = newPressure;
        }));
      })));
      guiOn.Transitions.Add(manualPressureToManualControl);



      guiOn.Transitions.Add(new Transition(manualControlScreen, editManualTemperatureScreen, GUIEvents.EditManualTemperature));
      guiOn.Transitions.Add(new Transition(editManualTemperatureScreen, manualControlScreen, GUIEvents.Cancel));
      guiOn.Transitions.Add(new Transition(editManualTemperatureScreen, manualControlErrorScreen, GUIEvents.ManualControlError));

      editManualTemperatureScreen.EntryActions.Add(new CommandAction(guiEnv, new DelegateCommand("Ask temperature", delegate()
      {
        context.RootForm.InputText(KeyboardMode.NumPad,
                          "Enter new temperature for " + ((SingleTemperatureControl)context["SingleTemperatureControl"]).TemperatureName,
                          "", context.TemperatureValidator, "SET");
      })));
      editManualTemperatureScreen.ExitActions.Add(new CommandAction(guiEnv, new DelegateCommand("Hide keyboard", delegate()
      {
        context.RootForm.HideKeyboard();
      })));

      // Same steps as the pressure editor, except that the typed value was also checked by
      // context.TemperatureValidator before Acknowledge could be raised.
      Transition manualTemperatureToManualControl = new Transition(editManualTemperatureScreen, manualControlScreen, GUIEvents.Acknowledge);
      manualTemperatureToManualControl.TransitionActions.Add(new CommandAction(guiEnv, new DelegateCommand("Set Temperature", delegate()
      {
        SingleTemperatureControl tc = (SingleTemperatureControl)context["SingleTemperatureControl"];

        int newTemperature;

        try
        {
          newTemperature = Int32.Parse((String)context["EditText"]);
        }
        catch (Exception ex)
        {
          context.LastException = ex;
          context.LastErrorTitle = "Unable to set temperature for " + tc.TemperatureName;
          context.LastError = "Details of error:" + "\n" + ex.ToString();

          QueueEvent(GUIEvents.ManualControlError);
          return;
        }

        if (env is IFCController)
        {
          IFCController ifcController = env as IFCController;

          try
          {
            // SetHeaterTemperature takes only the value; tc.TemperatureName is used only in the
            // error messages.
            ifcController.SetHeaterTemperature(newTemperature);
          }
          catch (Exception ex)
          {
            context.LastException = ex;
            context.LastErrorTitle = "Unable to set temperature for " + tc.TemperatureName;
            context.LastError = "Details of error:" + "\n" + ex.ToString();

            QueueEvent(GUIEvents.ManualControlError);
            return;
          }
        }

        tc.BeginInvoke(new MethodInvoker(delegate()
        {
          tc.Temprature = newTemperature;
        }));
      })));
      guiOn.Transitions.Add(manualTemperatureToManualControl);

      manualControlErrorScreen.EntryActions.Add(new CommandAction(guiEnv, new DelegateCommand("Manual control error", delegate()
      {
        guiEnv.SwitchScreen(Screens.GenericError);
      })));



      loginUserScreen.EntryActions.Add(new CommandAction(guiEnv, new DelegateCommand("Show login", delegate()
      {
        guiEnv.SwitchScreen(Screens.UserLogin);
      })));


      runScriptLoginScreen.EntryActions.Add(new CommandAction(guiEnv, new DelegateCommand("Show login", delegate()
      {
        guiEnv.SwitchScreen(Screens.UserLogin);
      })));


      // The keyboard mode follows the user type: a TopazUser gets an alphabetic keyboard and a
      // local user a numeric pad. Both pass true as the last argument and check input with
      // context.LoginValidator.
      enterPasswordScreen.EntryActions.Add(new CommandAction(guiEnv, new DelegateCommand("Ask password", delegate()
      {
        if (context["LoginUser"] as TopazUser != null)
        {
          context.RootForm.InputText(KeyboardMode.Alphabetic,
                            "Enter password for " + ((User)context["LoginUser"]).Name,
                            "", context.LoginValidator, "LOGIN", true);
        }
        else
        {
          context.RootForm.InputText(KeyboardMode.NumPad,
                            "Enter password for " + ((User)context["LoginUser"]).Name,
                            "", context.LoginValidator, "LOGIN", true);
        }
      })));
      enterPasswordScreen.ExitActions.Add(new CommandAction(guiEnv, new DelegateCommand("Hide keyboard", delegate()
      {
        context.RootForm.HideKeyboard();
      })));


      // Prefilled with the current user's Password and checked by context.PasswordValidator.
      editPasswordScreen.EntryActions.Add(new CommandAction(guiEnv, new DelegateCommand("Ask password", delegate()
      {

        context.RootForm.InputText(KeyboardMode.NumPad,
                          "Edit password for " + context.CurrentUser.Name,
                          context.CurrentUser.Password, context.PasswordValidator, "SAVE", true);
      })));
      editPasswordScreen.ExitActions.Add(new CommandAction(guiEnv, new DelegateCommand("Hide keyboard", delegate()
      {
        context.RootForm.HideKeyboard();
      })));

      runScriptEnterPassword.EntryActions.Add(new CommandAction(guiEnv, new DelegateCommand("Ask password", delegate()
      {
        if (context["LoginUser"] as TopazUser != null)
        {
          context.RootForm.InputText(KeyboardMode.Alphabetic,
                            "Enter password for " + ((User)context["LoginUser"]).Name,
                            "", context.LoginValidator, "LOGIN", true);
        }
        else
        {
          context.RootForm.InputText(KeyboardMode.NumPad,
                            "Enter password for " + ((User)context["LoginUser"]).Name,
                            "", context.LoginValidator, "LOGIN", true);
        }

      })));
      runScriptEnterPassword.ExitActions.Add(new CommandAction(guiEnv, new DelegateCommand("Hide keyboard", delegate()
      {
        context.RootForm.HideKeyboard();
      })));



      logoutUserScreen.EntryActions.Add(new CommandAction(guiEnv, new DelegateCommand("Show logout", delegate()
      {
        guiEnv.SwitchScreen(Screens.UserLogout);
      })));

      toolScreen.EntryActions.Add(new CommandAction(guiEnv, new DelegateCommand("Show tools", delegate()
      {
        guiEnv.SwitchScreen(Screens.Tools);
      })));

      dateTimeScreen.EntryActions.Add(new CommandAction(guiEnv, new DelegateCommand("Show datetime editor", delegate()
      {
        guiEnv.SwitchScreen(Screens.DateTime);
      })));

      manageUsersScreen.EntryActions.Add(new CommandAction(guiEnv, new DelegateCommand("Show user manager", delegate()
      {
        guiEnv.SwitchScreen(Screens.ManagerUsers);
      })));

      // The new user name is checked by context.NewUserValidator, while renaming an existing user
      // uses context.UserValidator.
      editNewUserNameScreen.EntryActions.Add(new CommandAction(guiEnv, new DelegateCommand("Ask new user name", delegate()
      {
        context.RootForm.InputText(KeyboardMode.Alphabetic,
                          "Type new user name",
                          "", context.NewUserValidator, "NEXT");
      })));
      editNewUserNameScreen.ExitActions.Add(new CommandAction(guiEnv, new DelegateCommand("Hide keyboard", delegate()
      {
        context.RootForm.HideKeyboard();
      })));

      editNewUserScreen.EntryActions.Add(new CommandAction(guiEnv, new DelegateCommand("Edit new user", delegate()
      {
        guiEnv.SwitchScreen(Screens.EditUser);
      })));

      editNewUserPassword.EntryActions.Add(new CommandAction(guiEnv, new DelegateCommand("Ask password", delegate()
      {
        context.RootForm.InputText(KeyboardMode.NumPad,
                          "Edit password for " + (String)context["EditUserName"],
                          (String)context["EditUserPassword"], context.PasswordValidator, "CHANGE", true);
      })));
      editNewUserPassword.ExitActions.Add(new CommandAction(guiEnv, new DelegateCommand("Hide keyboard", delegate()
      {
        context.RootForm.HideKeyboard();
      })));

      editUserScreen.EntryActions.Add(new CommandAction(guiEnv, new DelegateCommand("Edit user", delegate()
      {
        guiEnv.SwitchScreen(Screens.EditUser);
      })));

      editUserName.EntryActions.Add(new CommandAction(guiEnv, new DelegateCommand("Ask user name", delegate()
      {
        context.RootForm.InputText(KeyboardMode.Alphabetic,
                          "Type new user name for " + (String)context["EditUserName"],
                          (String)context["EditUserName"], context.UserValidator, "CHANGE");
      })));
      editUserName.ExitActions.Add(new CommandAction(guiEnv, new DelegateCommand("Hide keyboard", delegate()
      {
        context.RootForm.HideKeyboard();
      })));

      editUserPassword.EntryActions.Add(new CommandAction(guiEnv, new DelegateCommand("Ask password", delegate()
      {
        context.RootForm.InputText(KeyboardMode.NumPad,
                          "Edit password for " + ((User)context["EditUser"]).Name,
                          (String)context["EditUserPassword"], context.PasswordValidator, "CHANGE", true);
      })));
      editUserPassword.ExitActions.Add(new CommandAction(guiEnv, new DelegateCommand("Hide keyboard", delegate()
      {
        context.RootForm.HideKeyboard();
      })));


      confirmDeleteUserScreen.EntryActions.Add(new CommandAction(guiEnv, new DelegateCommand("Confirm delete user", delegate()
      {
        context.RootForm.ShowConfirmScreen("Confirm Delete",
                                           "Are you sure you want to delete user " + (String)context["EditUserName"] + " ?",
                                           "CANCEL", "DELETE", GUIEvents.Cancel, GUIEvents.Acknowledge);
      })));

      exportLogSuccess.EntryActions.Add(new CommandAction(guiEnv, new DelegateCommand("export success", delegate()
      {
        context["InfoMessage"] = String.Format("The logs were successfully exported to the USB key inside '{0}'. You can now remove the USB key", PathManager.ExportLogPath);
        guiEnv.SwitchScreen(Screens.GenericInfo);
      })));

      exportLogError.EntryActions.Add(new CommandAction(guiEnv, new DelegateCommand("export error", delegate()
      {
        guiEnv.SwitchScreen(Screens.GenericError);
      })));

      guiOn.Transitions.Add(new Transition(toolScreen, manageScriptsScreen, GUIEvents.ManagerScripts));
      guiOn.Transitions.Add(new Transition(manageScriptsScreen, toolScreen, GUIEvents.Cancel));
      guiOn.Transitions.Add(new Transition(manageScriptsScreen, addScriptScreen, GUIEvents.AddScriptsFromThumbdrive));
      guiOn.Transitions.Add(new Transition(manageScriptsScreen, copyScriptScreen, GUIEvents.CopyScriptsToThumbdrive));
      guiOn.Transitions.Add(new Transition(copyScriptScreen, manageScriptsScreen, GUIEvents.Cancel));
      guiOn.Transitions.Add(new Transition(scriptIOErrorScreen, manageScriptsScreen, GUIEvents.Acknowledge));
      guiOn.Transitions.Add(new Transition(manageScriptsScreen, scriptIOErrorScreen, GUIEvents.ScriptIOError));
      guiOn.Transitions.Add(new Transition(addScriptScreen, manageScriptsScreen, GUIEvents.Cancel));
      guiOn.Transitions.Add(new Transition(addScriptScreen, scriptIOErrorScreen, GUIEvents.ScriptIOError));
      guiOn.Transitions.Add(new Transition(copyScriptScreen, scriptIOErrorScreen, GUIEvents.ScriptIOError));

      guiOn.Transitions.Add(new Transition(addScriptScreen, confirmScriptAdd, GUIEvents.AddScript));
      guiOn.Transitions.Add(new Transition(confirmScriptAdd, addScriptScreen, GUIEvents.Cancel));
      // Acknowledge adds the script held in context["EditScript"] through ScriptManager.AddScript
      // and returns to the script list.
      Transition confirmScriptAddToManageScripts = new Transition(confirmScriptAdd, manageScriptsScreen, GUIEvents.Acknowledge);
      confirmScriptAddToManageScripts.TransitionActions.Add(new CommandAction(guiEnv, new DelegateCommand("Add script", delegate()
      {
        context.ScriptManager.AddScript((Script)context["EditScript"]);
      })));
      guiOn.Transitions.Add(confirmScriptAddToManageScripts);

      manageScriptsScreen.EntryActions.Add(new CommandAction(guiEnv, new DelegateCommand("Manage scripts", delegate()
      {
        guiEnv.SwitchScreen(Screens.ManageScripts, ScreenStates.ManageScripts);
      })));

      scriptIOErrorScreen.EntryActions.Add(new CommandAction(guiEnv, new DelegateCommand("IO error", delegate()
      {
        guiEnv.SwitchScreen(Screens.GenericError);
      })));

      addScriptScreen.EntryActions.Add(new CommandAction(guiEnv, new DelegateCommand("Add scripts", delegate()
      {
        guiEnv.SwitchScreen(Screens.ManageScripts, ScreenStates.AddScripts);
      })));

      copyScriptScreen.EntryActions.Add(new CommandAction(guiEnv, new DelegateCommand("Copy scripts", delegate()
      {
        guiEnv.SwitchScreen(Screens.ManageScripts, ScreenStates.CopyScripts);
      })));

      // ScriptManager.WillOverwrite selects the dialog wording and button: an existing script with
      // the same name gets "OVERWRITE", otherwise "ADD"; both buttons raise the same Cancel and
      // Acknowledge events.
      confirmScriptAdd.EntryActions.Add(new CommandAction(guiEnv, new DelegateCommand("Confirm add script", delegate()
      {
        Script script = (Script)context["EditScript"];

        String title;
        String message;
        String button2Text;

        if (context.ScriptManager.WillOverwrite(script))
        {
          title = "Confirm Overwrite Script";
          message = "There is already a script with the same name '" + script.Name + "'. Are you sure you want to overwrite it?";
          button2Text = "OVERWRITE";
        }
        else
        {
          title = "Confirm Add Script";
          message = "Are you sure you want to add the script " + script.Name + " ?";
          button2Text = "ADD";
        }

        context.RootForm.ShowConfirmScreen(title,
                                           message,
                                           "CANCEL", button2Text, GUIEvents.Cancel, GUIEvents.Acknowledge);
      })));

      guiOn.Transitions.Add(new Transition(manageScriptsScreen, editLocalScriptScreen, GUIEvents.EditScript));
      guiOn.Transitions.Add(new Transition(editLocalScriptScreen, manageScriptsScreen, GUIEvents.Cancel));
      guiOn.Transitions.Add(new Transition(editLocalScriptScreen, confirmScriptDelete, GUIEvents.DeleteScript));
      guiOn.Transitions.Add(new Transition(confirmScriptDelete, editLocalScriptScreen, GUIEvents.Cancel));
      // Deletion and renaming act on context["EditScript"]; the new name comes from
      // context["EditText"], checked by context.ScriptNameValidator.
      Transition confirmScriptDeleteToManageScripts = new Transition(confirmScriptDelete, manageScriptsScreen, GUIEvents.Acknowledge);
      confirmScriptDeleteToManageScripts.TransitionActions.Add(new CommandAction(guiEnv, new DelegateCommand("Delete script", delegate()
      {
        context.ScriptManager.DeleteScript((Script)context["EditScript"]);
      })));
      guiOn.Transitions.Add(confirmScriptDeleteToManageScripts);

      guiOn.Transitions.Add(new Transition(editLocalScriptScreen, editScriptName, GUIEvents.EditScriptName));
      guiOn.Transitions.Add(new Transition(editScriptName, editLocalScriptScreen, GUIEvents.Cancel));
      Transition scriptNameToEditLocalScript = new Transition(editScriptName, editLocalScriptScreen, GUIEvents.Acknowledge);
      scriptNameToEditLocalScript.TransitionActions.Add(new CommandAction(guiEnv, new DelegateCommand("Rename script", delegate()
      {
        context.ScriptManager.RenameScript((Script)context["EditScript"], (String)context["EditText"]);
      })));
      guiOn.Transitions.Add(scriptNameToEditLocalScript);

      editScriptName.EntryActions.Add(new CommandAction(guiEnv, new DelegateCommand("Ask password", delegate()
      {
        context.RootForm.InputText(KeyboardMode.Alphabetic,
                          "Edit name for " + ((Script)context["EditScript"]).Name,
                          ((Script)context["EditScript"]).Name, context.ScriptNameValidator, "CHANGE");
      })));
      editScriptName.ExitActions.Add(new CommandAction(guiEnv, new DelegateCommand("Hide keyboard", delegate()
      {
        context.RootForm.HideKeyboard();
      })));

      editLocalScriptScreen.EntryActions.Add(new CommandAction(guiEnv, new DelegateCommand("Edit local script", delegate()
      {
        guiEnv.SwitchScreen(Screens.EditScript);
      })));
      confirmScriptDelete.EntryActions.Add(new CommandAction(guiEnv, new DelegateCommand("Confirm delete script", delegate()
      {
        context.RootForm.ShowConfirmScreen("Confirm Delete",
                      "Are you sure you want to delete script " + ((Script)context["EditScript"]).Name + " ?",
                                           "CANCEL", "DELETE", GUIEvents.Cancel, GUIEvents.Acknowledge);
      })));

      guiOn.Transitions.Add(new Transition(copyScriptScreen, confirmScriptSave, GUIEvents.CopyScript));
      guiOn.Transitions.Add(new Transition(confirmScriptSave, copyScriptScreen, GUIEvents.Cancel));
      // The copy runs as an event action on Acknowledge. Success queues ScriptCopiedOnThumbdrive,
      // which returns to the copy screen; any exception stores the details and queues
      // ScriptIOError instead.
      confirmScriptSave.AddEventAction(GUIEvents.Acknowledge, new CommandAction(guiEnv, new DelegateCommand("Save script on thumbdrive", delegate()
      {
        try
        {

          context.ScriptManager.CopyScriptOnThumbdrive((Script)context["EditScript"]);
          context.Executor.QueueEvent(GUIEvents.ScriptCopiedOnThumbdrive);

        }
        catch (Exception ex)
        {

          context.LastErrorTitle = "Error Copying";
          context.LastError = "There was an unexpected error while trying to copy the script on the thumbdrive\nVerify the thumbdrive is not full and properly formatted and inserted";
          context.LastException = ex;
          context.Executor.QueueEvent(GUIEvents.ScriptIOError);

        }
      })));
      guiOn.Transitions.Add(new Transition(confirmScriptSave, scriptIOErrorScreen, GUIEvents.ScriptIOError));
      guiOn.Transitions.Add(new Transition(confirmScriptSave, copyScriptScreen, GUIEvents.ScriptCopiedOnThumbdrive));

      confirmScriptSave.EntryActions.Add(new CommandAction(guiEnv, new DelegateCommand("Confirm save script", delegate()
      {
        Script script = (Script)context["EditScript"];

        String title;
        String message;
        String button2Text;

        // Reading the thumbdrive can throw; in that case ScriptIOError is queued and no confirm
        // dialog is shown, so the error screen follows instead.
        Boolean willOverwrite;
        try
        {
          willOverwrite = context.ScriptManager.WillOverwriteOnThumbdrive(script);
        }
        catch (Exception ex)
        {
          context.LastErrorTitle = "Thumbdrive Error";
          context.LastError = "There was an unexpected error while accessing the thumbdrive\nVerify the thumbdrive is properly formatted and inserted";
          context.LastException = ex;

          context.Executor.QueueEvent(GUIEvents.ScriptIOError);
          return;

        }


        if (willOverwrite)
        {
          title = "Confirm Overwrite Script";
          message = "There is already a script with the same name '" + script.Name + "' on the thumbdrive";
          button2Text = "OVERWRITE";
        }
        else
        {
          title = "Confirm Copy Script";
          message = "Are you sure you want to copy the script " + script.Name + " on the thumbdrive?";
          button2Text = "YES";
        }

        context.RootForm.ShowConfirmScreen(title,
                                           message,
                                           "CANCEL", button2Text, GUIEvents.Cancel, GUIEvents.Acknowledge);
      })));

      guiOn.Transitions.Add(new Transition(manageScriptsScreen, scriptIOErrorScreen, GUIEvents.ScriptIOError));


      // SynchronizeScript enters the progress screen, each ScriptSynchronized re-enters it, and
      // AllScriptSynchronized, which can also arrive directly from the add or copy screen, shows
      // the done message.
      guiOn.Transitions.Add(new Transition(addScriptScreen, scriptSynchronizingScreen, GUIEvents.SynchronizeScript));
      guiOn.Transitions.Add(new Transition(addScriptScreen, scriptSynchronizationDone, GUIEvents.AllScriptSynchronized));
      guiOn.Transitions.Add(new Transition(copyScriptScreen, scriptSynchronizingScreen, GUIEvents.SynchronizeScript));
      guiOn.Transitions.Add(new Transition(copyScriptScreen, scriptSynchronizationDone, GUIEvents.AllScriptSynchronized));

      guiOn.Transitions.Add(new Transition(scriptSynchronizingScreen, scriptSynchronizingScreen, GUIEvents.ScriptSynchronized));
      guiOn.Transitions.Add(new Transition(scriptSynchronizingScreen, scriptIOErrorScreen, GUIEvents.ScriptIOError));
      guiOn.Transitions.Add(new Transition(scriptSynchronizingScreen, manageScriptsScreen, GUIEvents.Cancel));
      guiOn.Transitions.Add(new Transition(scriptSynchronizingScreen, scriptSynchronizationDone, GUIEvents.AllScriptSynchronized));
      guiOn.Transitions.Add(new Transition(scriptSynchronizationDone, manageScriptsScreen, GUIEvents.Acknowledge));

      scriptSynchronizingScreen.EntryActions.Add(new CommandAction(guiEnv, new DelegateCommand("synchronize", delegate()
      {
        guiEnv.SwitchScreen(Screens.SynchronizationStep);
      })));

      scriptSynchronizationDone.EntryActions.Add(new CommandAction(guiEnv, new DelegateCommand("Synchronization done message", delegate()
      {
        guiEnv.SwitchScreen(Screens.GenericInfo);
      })));

      // The boot screen is shared: the license and startup states pass different ScreenStates to
      // the same Screens.Boot.
      startupScreen.EntryActions.Add(new CommandAction(guiEnv, new DelegateCommand("Show startup", delegate()
      {
        guiEnv.SwitchScreen(Screens.Boot, ScreenStates.BootInit);

      })));

      startupScreenLicense.EntryActions.Add(new CommandAction(guiEnv, new DelegateCommand("Show startup", delegate()
      {
        guiEnv.SwitchScreen(Screens.Boot, ScreenStates.BootLicense);
      })));


      startupAskEjectScreen.EntryActions.Add(new CommandAction(guiEnv, new DelegateCommand("Show startup ejected", delegate()
      {
        guiEnv.SwitchScreen(Screens.NeedBootEject);
      })));

      startupEjectedScreen.EntryActions.Add(new CommandAction(guiEnv, new DelegateCommand("Show startup ejected", delegate()
      {
        guiEnv.SwitchScreen(Screens.BootEjected);
      })));

      closedScreen.EntryActions.Add(new CommandAction(guiEnv, new DelegateCommand("Show closed", delegate()
      {
        guiEnv.SwitchScreen(Screens.EjectLoad, ScreenStates.Closed);
      })));

      // The tray screens share Screens.EjectLoad with a ScreenStates value per case; most also
      // pass a named event string to context.DispatchEvent.
      ejectedScreen.EntryActions.Add(new CommandAction(guiEnv, new DelegateCommand("Show ejected", delegate()
      {
        guiEnv.SwitchScreen(Screens.EjectLoad, ScreenStates.Ejected);
        context.DispatchEvent("EJECT_DONE");
      })));

      ejectErrorScreen.EntryActions.Add(new CommandAction(guiEnv, new DelegateCommand("Show eject error", delegate()
      {
        guiEnv.SwitchScreen(Screens.EjectLoad, ScreenStates.EjectError);
        context.DispatchEvent("EJECT_ERROR");
      })));
      closeErrorScreen.EntryActions.Add(new CommandAction(guiEnv, new DelegateCommand("Show close error", delegate()
      {
        guiEnv.SwitchScreen(Screens.EjectLoad, ScreenStates.CloseError);
      })));
      loadErrorScreen.EntryActions.Add(new CommandAction(guiEnv, new DelegateCommand("Show load error", delegate()
      {
        guiEnv.SwitchScreen(Screens.EjectLoad, ScreenStates.LoadError);
        context.DispatchEvent("LOAD_ERROR");
      })));
      loadBarcodeErrorScreen.EntryActions.Add(new CommandAction(guiEnv, new DelegateCommand("Show barcode error", delegate()
      {
        guiEnv.SwitchScreen(Screens.LoadBarcodeError);
        context.DispatchEvent("LOAD_BARCODE_ERROR");
      })));
      // Manual barcode entry uses the numeric pad with context.BarcodeValidator; the text reaches
      // context.ManualBarcode only through the Acknowledge event action above.
      loadEnterBarcodeScreen.EntryActions.Add(new CommandAction(guiEnv, new DelegateCommand("Ask barcode", delegate()
      {
        context.RootForm.InputText(KeyboardMode.NumPad,
                          "Enter the 10 digits barcode",
                          "", context.BarcodeValidator, "LOAD");
      })));
      loadEnterBarcodeScreen.ExitActions.Add(new CommandAction(guiEnv, new DelegateCommand("Hide keyboard", delegate()
      {
        context.RootForm.HideKeyboard();
      })));

      scriptLoadErrorScreen.EntryActions.Add(new CommandAction(guiEnv, new DelegateCommand("Show closed", delegate()
      {
        guiEnv.SwitchScreen(Screens.ScriptError);
        context.DispatchEvent("SCRIPT_ERROR");
      })));


      // Besides showing selection, records experimentScreen in context["ChipLoadedScreen"] so the
      // exit junction can come back here.
      experimentScreen.EntryActions.Add(new CommandAction(guiEnv, new DelegateCommand("Show script selection", delegate()
      {
        guiEnv.SwitchScreen(Screens.ExperimentSelection);
        context.DispatchEvent("LOAD_DONE");
        context["ChipLoadedScreen"] = experimentScreen;
      })));

      // Re-enables the action buttons that guiOn disabled when Load or another operation was
      // raised.
      experimentScreen.AddEventAction(IFCEvents.LoadDone, new CommandAction(guiEnv, new DelegateCommand("Re-enable buttons", delegate()
      {
        guiEnv.EnableActionButtons();
      })));

      // Records loadChipStatusScreen as the screen to return to after the user or tool screens.
      loadChipStatusScreen.EntryActions.Add(new CommandAction(guiEnv, new DelegateCommand("Show chip status", delegate()
      {
        guiEnv.SwitchScreen(Screens.LoadChipStatus);
        context["ChipLoadedScreen"] = loadChipStatusScreen;
  
      })));

      runScriptConfirmScreen.EntryActions.Add(new CommandAction(guiEnv, new DelegateCommand("Confirm script selection", delegate()
      {
        guiEnv.SwitchScreen(Screens.RunScriptConfirm);
        context.DispatchEvent("RUN_SCRIPT_CONFIRMATION");
      })));

      // Sets the title shown for a script that fails to load, then shows the generic error screen.
      scriptLoadErrorScreen.EntryActions.Add(new CommandAction(guiEnv, new DelegateCommand("Show script load error", delegate()
      {
        context.LastErrorTitle = "This script appears to be invalid or corrupted";
        guiEnv.SwitchScreen(Screens.GenericError);
        context.DispatchEvent("SCRIPT_ERROR");

      })));

      // Logs the chip run error to ScriptIFCServer under the same test as the abort logging: a
      // TopazDatabaseAddress set and a logged-in TopazUser as CurrentUser.
      scriptRuntimeErrorScreen.EntryActions.Add(new CommandAction(guiEnv, new DelegateCommand("Show script runtime error", delegate()
      {
        if (!String.IsNullOrEmpty(context.NetworkConfiguration.TopazDatabaseAddress) &&
            context.IsLoggedIn &&
            (context.CurrentUser as TopazUser) != null)
        {
          context.ScriptIFCServer.LogChipRunError();
        }

        context.LastErrorTitle = "There was an error while running the script";
        guiEnv.SwitchScreen(Screens.GenericError);
        context.DispatchEvent("SCRIPT_ERROR");

      })));


      runningScreen.EntryActions.Add(new CommandAction(guiEnv, new DelegateCommand("Show running status screen", delegate()
      {
        guiEnv.SwitchScreen(Screens.ExperimentRunning);
      })));

      // Logs the chip run end under the same TopazUser test before anything else on this screen.
      runCompleteScreen.EntryActions.Add(new CommandAction(guiEnv, new DelegateCommand("Show run done screen", delegate()
      {
        if (!String.IsNullOrEmpty(context.NetworkConfiguration.TopazDatabaseAddress) &&
            context.IsLoggedIn &&
            (context.CurrentUser as TopazUser) != null)
        {
          context.ScriptIFCServer.LogChipRunEnd();
        }

        // Slaves in group mode send no notification mail. Any exception from SendNotificationMail
        // is swallowed, so a mail failure never stops the screen switch and the SCRIPT_DONE
        // dispatch below.
        if (context.CurrentGroupMode != GroupMode.Slave)
        {
            try
            {
                context.SendNotificationMail();
            }
            catch
            {}
        }

        guiEnv.SwitchScreen(Screens.RunComplete);
        context.DispatchEvent("SCRIPT_DONE");

      })));



      // Paused and ejected-while-paused states keep showing the running screen rather than a
      // screen of their own.
      pausedScreen.EntryActions.Add(new CommandAction(guiEnv, new DelegateCommand("Show running status screen", delegate()
      {
        guiEnv.SwitchScreen(Screens.ExperimentRunning);
      })));

      ejectedPauseScreen.EntryActions.Add(new CommandAction(guiEnv, new DelegateCommand("Show running status screen", delegate()
      {
        guiEnv.SwitchScreen(Screens.ExperimentRunning);
      })));

      ejectErrorPausedScreen.EntryActions.Add(new CommandAction(guiEnv, new DelegateCommand("Show running status screen", delegate()
      {
        guiEnv.SwitchScreen(Screens.ExperimentRunning);
      })));

      loadErrorPausedScreen.EntryActions.Add(new CommandAction(guiEnv, new DelegateCommand("Show running status screen", delegate()
      {
        guiEnv.SwitchScreen(Screens.ExperimentRunning);
      })));


      // The three abort dialogs differ only in the event behind ABORT: the running one raises
      // Acknowledge, which leads to the pause-for-abort handshake, while the paused and ejected
      // ones raise AbortScript and end immediately.
      abortScriptConfirmScreen.EntryActions.Add(new CommandAction(guiEnv, new DelegateCommand("Confirm abort", delegate()
      {
        guiEnv.ShowConfirmScreen("Are you sure you want to abort this script?",
                                    "Press Cancel to return to previous screen\nPress Abort to confirm",
                                    null, "ABORT", GUIEvents.Cancel, GUIEvents.Acknowledge);
      })));
      abortScriptConfirmPausedScreen.EntryActions.Add(new CommandAction(guiEnv, new DelegateCommand("Confirm abort paused", delegate()
      {
        guiEnv.ShowConfirmScreen("Are you sure you want to abort this script?",
                                    "Press Cancel to return to previous screen\nPress Abort to confirm",
                                    null, "ABORT", GUIEvents.Cancel, GUIEvents.AbortScript);
      })));
      abortScriptConfirmEjectedScreen.EntryActions.Add(new CommandAction(guiEnv, new DelegateCommand("Confirm abort on ejected", delegate()
      {
        guiEnv.ShowConfirmScreen("Are you sure you want to abort this script?",
                                    "Press Cancel to return to previous screen\nPress Abort to confirm",
                                    null, "ABORT", GUIEvents.Cancel, GUIEvents.AbortScript);
      })));


      // Major errors show their own screen and dispatch "MAJOR_ERROR".
      errorScreen.EntryActions.Add(new CommandAction(guiEnv, new DelegateCommand("Show major error", delegate()
      {
        guiEnv.SwitchScreen(Screens.MajorError);
        context.DispatchEvent("MAJOR_ERROR");
      })));

      // The message text is prefixed to the LastError already in context, separated by a blank
      // line. When AllowSelfTestErrors is false the major error screen is shown; when it is true
      // the generic error screen is shown instead.
      selfTestErrorScreen.EntryActions.Add(new CommandAction(guiEnv, new DelegateCommand("Show major error", delegate()
      {
          if (!context.SoftwareConfiguration.AllowSelfTestErrors)
          {
              context.LastErrorTitle = "Self-test found instrument error(s)";
              context.LastError = "This prevents the instrument from correctly loading chips." +
                 "\n\n" + context.LastError;

              guiEnv.SwitchScreen(Screens.MajorError);
          }
          else
          {
              context.LastErrorTitle = "Self-test found error(s)";
              context.LastError = "Please contact technical support" + 
                 "\n\n" + context.LastError;

              guiEnv.SwitchScreen(Screens.GenericError);
          }
        
      })));
    }



    #endregion
  }
}
