/*
 * Builds the group-mode state machine, in which one unit either works alone, serves as a slave
 * locked by another unit, or acts as master that coordinates a group of slave units through
 * locking, chip loading, script selection, running and ejecting. WireGroupModeGUI first nests the
 * states, then adds event-driven transitions, then attaches entry and exit actions that do the
 * work of each state. Screen-showing actions are bound to guiEnv, while the polling checks are
 * bound to slaveEnv; those checks sleep between passes and report their outcome by appending an
 * event to guiEnv, and that event picks the next transition. The states share data through keyed
 * context entries such as "ChipCount", "SlavesErrorList", "SlavesErrorListIncludesMaster" and
 * "SlavesErrorDescription", so a later state reads what an earlier one stored.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Threading;
using System.Text;

using StateMachine;
using System.Data.SqlClient;
using System.Net.Sockets;

namespace IFCApplication
{
    public partial class IFCExecutor : StateMachine.AsynchronousExecutor
    {
        /// <summary>
        /// Must run before the machine receives group events, since it only registers states,
        /// transitions and actions and performs no work itself. In every count below the master's
        /// own unit, read through CurrentSlaveStatus or the gui state, counts as one chip alongside
        /// the slaves.
        /// </summary>
        public void WireGroupModeGUI()
        {
            #region Add states
            // The three top-level group states: singleMode for standalone work, slaveMode while
            // another unit holds this one, and masterMode while this unit drives a group.
            groupMode.States.Add(singleMode);
            groupMode.States.Add(slaveMode);
            groupMode.States.Add(masterMode);
            // The slave side has a single screen; the master side below has one state per screen
            // or per background check.
            slaveMode.States.Add(slaveModeScreen);
            masterMode.States.Add(selectChipCountScreen);
            masterMode.States.Add(waitingForSlavesLock);
            masterMode.States.Add(ejectLoadSlavesScreen);
            masterMode.States.Add(slavesLockError);
            masterMode.States.Add(selectSlavesExperimentScreen);
            masterMode.States.Add(loadSlavesError);
            masterMode.States.Add(ejectSlavesError);
            masterMode.States.Add(verifyingSlavesLoadedState);
            masterMode.States.Add(verifyingSlavesEjectedState);
            masterMode.States.Add(verifyingSlavesLoadedStateAfterError);
            masterMode.States.Add(verifyingSlavesEjectedStateAfterError);
            masterMode.States.Add(slavesConfirmScreen);
            masterMode.States.Add(slavesSelectingScript);
            masterMode.States.Add(slavesRunningScreen);
            masterMode.States.Add(waitingForSlavesScriptDone);
            masterMode.States.Add(slavesDoneCloseScreen);
            masterMode.States.Add(slavesDoneScreen);
            // The two quit states sit at group level rather than under masterMode, so entering
            // them leaves master mode and its nested screens.
            groupMode.States.Add(quitModeOnError);
            groupMode.States.Add(quitMode);
            #endregion

            #region Add transitions
            // The machine starts in singleMode.
            groupMode.Transitions.Add(new Transition(State.DefaultState, singleMode));
            // The transition targets the nested slave screen directly from singleMode.
            groupMode.Transitions.Add(new Transition(singleMode, slaveModeScreen, GUIEvents.EnterSlaveMode));
            groupMode.Transitions.Add(new Transition(slaveMode, singleMode, GUIEvents.ExitSlaveMode));
            // Master mode can only be entered by a logged-in user; with no login the
            // EnterMasterMode event is not taken.
            groupMode.Transitions.Add(new Transition(singleMode, selectChipCountScreen, GUIEvents.EnterMasterMode)
                {
                    Condition = new DelegateCondition(() => { return context.IsLoggedIn; })
                });
            // Leaving master mode is a two-step exit: ExitMasterMode moves to quitMode, whose
            // entry action queues ExitMasterMode again, and that second event takes quitMode to
            // singleMode.
            groupMode.Transitions.Add(new Transition(masterMode, quitMode, GUIEvents.ExitMasterMode));
            groupMode.Transitions.Add(new Transition(quitMode, singleMode, GUIEvents.ExitMasterMode));
            // Any major error, script load error or script error while in master mode goes to
            // quitModeOnError, which tells locked slaves to quit before the normal quit path runs.
            groupMode.Transitions.Add(new Transition(masterMode, quitModeOnError, IFCEvents.MajorError));
            groupMode.Transitions.Add(new Transition(masterMode, quitModeOnError, GUIEvents.ScriptLoadError));
            groupMode.Transitions.Add(new Transition(masterMode, quitModeOnError, ScriptEvents.ScriptError));
            // In slave mode the same three errors go straight back to singleMode; the slaveMode
            // exit actions then restore the previous user and announce that the lock is released.
            groupMode.Transitions.Add(new Transition(slaveMode, singleMode, IFCEvents.MajorError));
            groupMode.Transitions.Add(new Transition(slaveMode, singleMode, GUIEvents.ScriptLoadError));
            groupMode.Transitions.Add(new Transition(slaveMode, singleMode, ScriptEvents.ScriptError));
            // quitModeOnError's entry action queues SlavesModeReleased, so the error path always
            // ends in quitMode and then singleMode. Trace: MajorError, then quitModeOnError, then
            // SlavesModeReleased, then quitMode, then ExitMasterMode, then singleMode.
            groupMode.Transitions.Add(new Transition(quitModeOnError, quitMode, MasterGUIEvents.SlavesModeReleased));

            // Acknowledge on the chip-count screen starts the wait for slave locks. The wait's
            // outcome, SlavesLocked or SlavesLockError, comes from the waitingForSlavesLock entry
            // action.
            masterMode.Transitions.Add(new Transition(selectChipCountScreen, waitingForSlavesLock, MasterGUIEvents.Acknowledge));
            masterMode.Transitions.Add(new Transition(waitingForSlavesLock, ejectLoadSlavesScreen, MasterGUIEvents.SlavesLocked));
            masterMode.Transitions.Add(new Transition(waitingForSlavesLock, slavesLockError, MasterGUIEvents.SlavesLockError));
            // Acknowledging the lock error returns to the chip-count screen, whose entry action
            // releases every lock, so each attempt starts from unlocked slaves.
            masterMode.Transitions.Add(new Transition(slavesLockError, selectChipCountScreen, MasterGUIEvents.Acknowledge));
            // Cancel from the eject/load screen also returns to chip-count selection and so drops
            // all locks.
            masterMode.Transitions.Add(new Transition(ejectLoadSlavesScreen, selectChipCountScreen, MasterGUIEvents.Cancel));
            // SlavesLoad moves to the load check. That check ends by appending SlavesLoaded, which
            // opens script selection, or SlavesLoadError, which opens the load error screen.
            masterMode.Transitions.Add(new Transition(ejectLoadSlavesScreen, verifyingSlavesLoadedState, MasterGUIEvents.SlavesLoad));
            masterMode.Transitions.Add(new Transition(verifyingSlavesLoadedState, loadSlavesError, MasterGUIEvents.SlavesLoadError));
            // From the load error screen the user can go back to the eject/load screen or eject
            // only the units that failed, using the after-error check.
            masterMode.Transitions.Add(new Transition(loadSlavesError, ejectLoadSlavesScreen, MasterGUIEvents.Acknowledge));
            // The after-error eject check polls only the units in the stored error list, not the
            // whole group.
            masterMode.Transitions.Add(new Transition(loadSlavesError, verifyingSlavesEjectedStateAfterError, MasterGUIEvents.SlavesEject));
            masterMode.Transitions.Add(new Transition(ejectLoadSlavesScreen, verifyingSlavesEjectedState, MasterGUIEvents.SlavesEject));
            masterMode.Transitions.Add(new Transition(verifyingSlavesEjectedState, ejectSlavesError, MasterGUIEvents.SlavesEjectError));
            // Both eject checks fall into the same eject error screen, and from there another
            // eject again uses the after-error check, so repeated attempts target the units still
            // failing.
            masterMode.Transitions.Add(new Transition(verifyingSlavesEjectedStateAfterError, ejectSlavesError, MasterGUIEvents.SlavesEjectError));
            masterMode.Transitions.Add(new Transition(ejectSlavesError, ejectLoadSlavesScreen, MasterGUIEvents.Acknowledge));
            // This loop lets the user retry ejecting the failing units as often as needed; each
            // pass replaces the stored error list with the units still failing.
            masterMode.Transitions.Add(new Transition(ejectSlavesError, verifyingSlavesEjectedStateAfterError, MasterGUIEvents.SlavesEject));
            // Only a successful load check reaches script selection.
            masterMode.Transitions.Add(new Transition(verifyingSlavesLoadedState, selectSlavesExperimentScreen, MasterGUIEvents.SlavesLoaded));
            masterMode.Transitions.Add(new Transition(verifyingSlavesEjectedState, ejectLoadSlavesScreen, MasterGUIEvents.SlavesEjected));
            // Both eject checks return to the eject/load screen on success so new chips can be
            // loaded.
            masterMode.Transitions.Add(new Transition(verifyingSlavesEjectedStateAfterError, ejectLoadSlavesScreen, MasterGUIEvents.SlavesEjected));
            masterMode.Transitions.Add(new Transition(selectSlavesExperimentScreen, ejectLoadSlavesScreen, MasterGUIEvents.Cancel));
            // Ejecting from script selection runs the full eject check over the whole group.
            masterMode.Transitions.Add(new Transition(selectSlavesExperimentScreen, verifyingSlavesEjectedState, MasterGUIEvents.SlavesEject));
            masterMode.Transitions.Add(new Transition(selectSlavesExperimentScreen, slavesConfirmScreen, MasterGUIEvents.SlavesScriptSelected));
            masterMode.Transitions.Add(new Transition(slavesConfirmScreen, selectSlavesExperimentScreen, MasterGUIEvents.Cancel));
            // Acknowledging the confirmation screen starts the background step that asks every
            // unit to run the chosen script.
            masterMode.Transitions.Add(new Transition(slavesConfirmScreen, slavesSelectingScript, MasterGUIEvents.Acknowledge));
            // slavesSelectingScript appends SlavesScriptSelected whether or not all units started,
            // so the running screen always follows this step.
            masterMode.Transitions.Add(new Transition(slavesSelectingScript, slavesRunningScreen, MasterGUIEvents.SlavesScriptSelected));
            masterMode.Transitions.Add(new Transition(slavesRunningScreen, waitingForSlavesScriptDone, MasterGUIEvents.RefreshSlavesScriptStatus));
            // This self-transition is how the script-done check repeats: each
            // RefreshSlavesScriptStatus the check queues re-enters waitingForSlavesScriptDone and
            // runs its entry action again.
            masterMode.Transitions.Add(new Transition(waitingForSlavesScriptDone, waitingForSlavesScriptDone, MasterGUIEvents.RefreshSlavesScriptStatus));
            // AllSlavesDone ends the polling and shows the results page.
            masterMode.Transitions.Add(new Transition(waitingForSlavesScriptDone, slavesDoneScreen, GUIEvents.AllSlavesDone));
            // SlavesEject on the results page switches that page to its close mode. SlavesClose
            // then returns to chip-count selection, which releases all locks.
            masterMode.Transitions.Add(new Transition(slavesDoneScreen, slavesDoneCloseScreen, MasterGUIEvents.SlavesEject));
            masterMode.Transitions.Add(new Transition(slavesDoneCloseScreen, selectChipCountScreen, MasterGUIEvents.SlavesClose));
            #endregion

            // Entering slave mode shows the overlay, clears any recorded lock requester, marks the
            // unit as slave and swaps the logged-in user for the slave user.
            slaveMode.EntryActions.Add(new CommandAction(guiEnv, 
                        new DelegateCommand("Show slave mode overlay", () =>
                        {
                            guiEnv.ShowSlaveOverlay();
                            context.CurrentLockRequesterAddress = null;
                            context.CurrentGroupMode = GroupMode.Slave;
                            // The current user is saved only if it differs from the default user;
                            // otherwise null is stored so the exit action logs no one back in.
                            if (context.CurrentUser != context.DefaultUser)
                            {
                                context["PreviousLoggedUser"] = context.CurrentUser;
                            }
                            else
                            {
                                context["PreviousLoggedUser"] = null;
                            }
                            // Logs in as the slave account. The user saved above is restored by
                            // the exit action.
                            context.Login(context.SlaveUser, "<slave-password>");
                        })));
            // Leaving slave mode reverses the entry action: log out the slave user, restore the
            // saved user if any, hide the overlay, return to single mode and announce that the
            // lock is released.
            slaveMode.ExitActions.Add(new CommandAction(guiEnv,
                        new DelegateCommand("Hide slave mode overlay", () =>
                        {
                            context.Logout();
                            // Restores the saved user with the password held on its own User
                            // object.
                            if (context["PreviousLoggedUser"] != null)
                            {
                                User user = (User)context["PreviousLoggedUser"];
                                context.Login(user, user.Password);
                            }
                            guiEnv.HideSlaveOverlay();
                            context.CurrentGroupMode = GroupMode.Single;
                            context.CurrentLockRequesterAddress = null;
                            // The requester address is cleared before SendLockReleased is called.
                            context.SendLockReleased();
                        })));

            // Entering master mode shows the master overlay, marks the unit as master and clears
            // wasGoingIntoMasterMode.
            masterMode.EntryActions.Add(new CommandAction(guiEnv, 
                        new DelegateCommand("Show master mode overlay", () =>
                        {
                            guiEnv.ShowMasterOverlay();
                            context.CurrentGroupMode = GroupMode.Master;
                            wasGoingIntoMasterMode = false;
                        })));
            // quitMode releases every slave, whether or not it was locked, then queues
            // ExitMasterMode to finish the move to singleMode.
            quitMode.EntryActions.Add(new CommandAction(guiEnv, 
                        new DelegateCommand("Hide master mode overlay", () =>
                        {
                            guiEnv.HideMasterOverlay();
                            context.CurrentGroupMode = GroupMode.Single;
                            // Assumes GroupMembership is a GroupMaster while in master mode.
                            // Clearing RequestLock and IsLocked locally keeps later counts from
                            // including these slaves.
                            foreach (SlaveIFC slave in (context.GroupMembership as GroupMaster).Slaves)
                            {
                                slave.RequestLock = false;
                                slave.IsLocked = false;
                                context.SendLockRelease(slave);
                            }
                            // Queued rather than handled inline. This event is the second half of
                            // the two-step exit described at the masterMode to quitMode
                            // transition.
                            QueueEvent(GUIEvents.ExitMasterMode);
                        })));
            // quitModeOnError first sends a QuitSlaveMode command to each slave this master had
            // asked to lock, then hands over to quitMode through SlavesModeReleased, where the
            // locks are released.
            quitModeOnError.EntryActions.Add(new CommandAction(guiEnv, 
                        new DelegateCommand("Hide master mode overlay", () =>
                        {
                            foreach (SlaveIFC slave in (context.GroupMembership as GroupMaster).Slaves)
                            {
                                // Only slaves with RequestLock set receive the command, addressed
                                // by their serial number and sent from this unit's serial number.
                                if (slave.RequestLock)
                                {
                                    UDPExecuteMessage msg = new UDPExecuteMessage(context.SoftwareConfiguration.SerialNumber, slave.SerialNumber, "QuitSlaveMode");
                                    context.SendUDPRequestMessage(msg);
                                }
                            }
                            QueueEvent(MasterGUIEvents.SlavesModeReleased);
                        })));
            // Every time chip-count selection is shown, all slave locks are dropped. That covers
            // first entry, the lock error, Cancel and the close of a finished run.
            selectChipCountScreen.EntryActions.Add(new CommandAction(guiEnv, 
                        new DelegateCommand("Show chip count selector", () =>
                        {
                            foreach (SlaveIFC slave in (context.GroupMembership as GroupMaster).Slaves)
                            {
                                slave.RequestLock = false;
                                slave.IsLocked = false;
                                context.SendLockRelease(slave);
                            }
                            guiEnv.SwitchMasterScreen(Screens.SelectChipCount);
                        })));
            ejectLoadSlavesScreen.EntryActions.Add(new CommandAction(guiEnv, 
                        new DelegateCommand("Show chip count selector", () =>
                        {
                            guiEnv.SwitchMasterScreen(Screens.EjectLoadSlaves);
                        })));
            // The load and eject error screens share one generic screen and differ only in the
            // title stored in context. Both allow ejecting, which leads to the after-error eject
            // check.
            loadSlavesError.EntryActions.Add(new CommandAction(guiEnv, 
                        new DelegateCommand("Show chip count selector", () =>
                        {
                            context["SlavesErrorTitle"] = "Unable to load the following instrument(s)";
                            // True here and for the eject error. The lock error stores false
                            // because there is nothing to eject.
                            context["SlavesErrorShowEject"] = true;
                            guiEnv.SwitchMasterScreen(Screens.GenericSlavesError);
                        })));
            ejectSlavesError.EntryActions.Add(new CommandAction(guiEnv, 
                        new DelegateCommand("Show chip count selector", () =>
                        {
                            context["SlavesErrorTitle"] = "Unable to eject the following instrument(s)";
                            context["SlavesErrorShowEject"] = true;
                            guiEnv.SwitchMasterScreen(Screens.GenericSlavesError);
                        })));
            // Polls the group until enough chips are loaded or every unit has finished trying. Up
            // to 20 passes with 500 ms sleeps gives a wait of about 10 seconds. The check also
            // requires the loaded chips to share a tray prefix and, with RFID hardware, the same
            // script index.
            verifyingSlavesLoadedState.EntryActions.Add(new CommandAction(slaveEnv, 
                        new DelegateCommand("Verify loaded states", () =>
                        {
                            int index = 0;
                            // ChipCount counts the master's unit as well, since the master's own
                            // Loaded status adds to loadedCount below.
                            int chipCount = (int)context["ChipCount"];
                            int loadedCount, doneCount;
                            StringBuilder msg = new StringBuilder();
                            List<SlaveIFC> errorSlaves = new List<SlaveIFC>();
                            bool errorOnMaster = false;
                            string commonTrayId = null;
                            bool incompatibleChips = false;
                            // -2 means no script index seen yet. Any value at or above -1 is a
                            // real reading, and a reading below 0 later fails the check.
                            int scriptIndex = -2;
                            bool differentScripts = false;

                            // Barcodes are cleared and statuses set to Busy before polling, so
                            // Loaded values left from an earlier round are not counted.
                            foreach (SlaveIFC slave in context.GroupMaster.Slaves)
                            {
                                slave.ChipBarcode = "";
                                slave.Status = SlaveStatus.Busy;
                            }
                            // Counts are rebuilt from zero on each pass, but errorSlaves carries
                            // across passes: a slave is added while failing and removed once it
                            // reports Loaded.
                            for (; index < 20; index++)
                            {
                                loadedCount = 0;
                                doneCount = 0;
                                // Clears the message builder so an error text holds only one
                                // pass's message.
                                msg.Length = 0;
                                foreach (SlaveIFC slave in context.GroupMaster.Slaves)
                                {
                                    if (slave.RequestLock)
                                    {
                                        // A requested slave that has vanished or lost its lock is
                                        // listed as failing but not counted as done, so it keeps
                                        // the loop waiting until the passes run out.
                                        if (!slave.IsPresent || !slave.IsLocked)
                                        {
                                            if (!errorSlaves.Contains(slave))
                                            {
                                                errorSlaves.Add(slave);
                                            }
                                        }
                                        else if (slave.Status == SlaveStatus.Loaded)
                                        {
                                            ++loadedCount;
                                            ++doneCount;
                                            // A slave that failed on an earlier pass and has since
                                            // loaded is taken off the error list.
                                            if (errorSlaves.Contains(slave))
                                            {
                                                errorSlaves.Remove(slave);
                                            }
                                            // Only 10-character barcodes are compared, and only by
                                            // their first three characters. Two such barcodes
                                            // whose first three characters differ set
                                            // incompatibleChips; barcodes of any other length are
                                            // ignored.
                                            if (slave.ChipBarcode != null && slave.ChipBarcode.Length == 10)
                                            {
                                                if (commonTrayId == null)
                                                {
                                                    commonTrayId = slave.ChipBarcode.Substring(0, 3);
                                                }
                                                else if (commonTrayId != slave.ChipBarcode.Substring(0, 3))
                                                {
                                                    incompatibleChips = true;
                                                }
                                            }
                                            // Script indexes are compared only when RFID hardware
                                            // is configured. The first loaded unit sets
                                            // scriptIndex, and any later unit with a different
                                            // index sets differentScripts.
                                            if (context.HardwareConfiguration.RFID != null)
                                            {
                                                if (scriptIndex > -2)
                                                {
                                                    if (scriptIndex != slave.ScriptIndex)
                                                    {
                                                        differentScripts = true;
                                                    }
                                                }
                                                else
                                                {
                                                    scriptIndex = slave.ScriptIndex;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // A slave that is still busy or has failed is listed.
                                            // Only LoadError and MajorError count as done, so a
                                            // busy slave keeps the loop polling.
                                            if (!errorSlaves.Contains(slave))
                                            {
                                                errorSlaves.Add(slave);
                                            }
                                            // doneCount counts loaded units plus units that failed
                                            // for good, and lets the loop stop early once nobody
                                            // is still working.
                                            if (slave.Status == SlaveStatus.LoadError || slave.Status == SlaveStatus.MajorError)
                                            {
                                                ++doneCount;
                                            }
                                        }
                                    }
                                }
                                // The master's own unit is checked the same way, using
                                // CurrentBarcode and the current chip status in place of a slave's
                                // fields.
                                if (CurrentSlaveStatus == SlaveStatus.Loaded)
                                {
                                    ++loadedCount;
                                    ++doneCount;
                                    if (context.CurrentBarcode != null && context.CurrentBarcode.Length == 10)
                                    {
                                        if (commonTrayId == null)
                                        {
                                            commonTrayId = context.CurrentBarcode.Substring(0, 3);
                                        }
                                        else if (commonTrayId != context.CurrentBarcode.Substring(0, 3))
                                        {
                                            incompatibleChips = true;
                                        }
                                    }
                                    if (context.HardwareConfiguration.RFID != null)
                                    {
                                        if (scriptIndex > -2)
                                        {
                                            if (scriptIndex != context.CurrentChipStatus.ScriptIndex)
                                            {
                                                differentScripts = true;
                                            }
                                        }
                                        else
                                        {
                                            scriptIndex = context.CurrentChipStatus.ScriptIndex;
                                        }
                                    }
                                }
                                else if (CurrentSlaveStatus == SlaveStatus.LoadError || CurrentSlaveStatus == SlaveStatus.MajorError)
                                {
                                    // A load failure on the master counts as done and marks the
                                    // master as part of the error report.
                                    ++doneCount;
                                    errorOnMaster = true;
                                }

                                // Success is judged only once enough chips are loaded; the
                                // compatibility checks then decide which event to send. Example:
                                // ChipCount 3, two slaves Loaded and the master Loaded gives
                                // loadedCount 3, so the checks run on this pass.
                                if (loadedCount >= chipCount)
                                {
                                    // On mismatched tray prefixes every requested slave and the
                                    // master are reported, since the mismatch cannot be pinned to
                                    // one unit.
                                    if (incompatibleChips && commonTrayId != null)
                                    {
                                        foreach (SlaveIFC slave in context.GroupMaster.Slaves)
                                        {
                                            if (slave.RequestLock && !errorSlaves.Contains(slave))
                                            {
                                                errorSlaves.Add(slave);
                                            }
                                        }
                                        errorOnMaster = true;
                                        context["SlavesErrorList"] = errorSlaves;
                                        context["SlavesErrorListIncludesMaster"] = true;
                                        msg.Append("The loaded chips are not compatible with each other");
                                        context["SlavesErrorDescription"] = msg.ToString();
                                        guiEnv.AppendEvent(MasterGUIEvents.SlavesLoadError);
                                    }
                                    else if (context.HardwareConfiguration.RFID != null)
                                    {
                                        // scriptIndex below 0 also fails. If ChipCount is 0 the
                                        // loaded test passes on the first pass with nothing read,
                                        // scriptIndex stays at -2, and this error is raised when
                                        // RFID is present.
                                        if (differentScripts || scriptIndex < 0)
                                        {
                                            foreach (SlaveIFC slave in context.GroupMaster.Slaves)
                                            {
                                                if (slave.RequestLock && !errorSlaves.Contains(slave))
                                                {
                                                    errorSlaves.Add(slave);
                                                }
                                            }
                                            errorOnMaster = true;
                                            context["SlavesErrorList"] = errorSlaves;
                                            context["SlavesErrorListIncludesMaster"] = true;
                                            msg.Append("Scripts for the loaded chips are different");
                                            context["SlavesErrorDescription"] = msg.ToString();
                                            guiEnv.AppendEvent(MasterGUIEvents.SlavesLoadError);
                                        }
                                        else
                                        {
                                            // With RFID, an Acknowledge is appended ahead of
                                            // SlavesLoaded.
                                            guiEnv.AppendEvent(GUIEvents.Acknowledge);
                                            guiEnv.AppendEvent(MasterGUIEvents.SlavesLoaded);
                                        }
                                    }
                                    else
                                    {
                                        guiEnv.AppendEvent(MasterGUIEvents.SlavesLoaded);
                                    }
                                    return;
                                }
                                // If every unit is loaded or failed but too few loaded, further
                                // polling cannot help, so the loop stops and the error report
                                // below is built.
                                if (doneCount >= chipCount)
                                {
                                    break;
                                }
                                // The sleep runs only when neither exit applies; about 10 seconds
                                // in all before a timeout.
                                Thread.Sleep(500);
                            }
                            // Reached on timeout or early stop. The list, the master flag and the
                            // text built by BuildSlavesError feed the generic error screen and any
                            // later after-error eject check.
                            context["SlavesErrorList"] = errorSlaves;
                            context["SlavesErrorListIncludesMaster"] = errorOnMaster;
                            context["SlavesErrorDescription"] = BuildSlavesError(errorSlaves, errorOnMaster);
                            guiEnv.AppendEvent(MasterGUIEvents.SlavesLoadError);
                        })));
            // Same polling pattern as the load check, but a unit counts only when it reports
            // Ejected; EjectError and MajorError count as done. No tray or script checks apply.
            verifyingSlavesEjectedState.EntryActions.Add(new CommandAction(slaveEnv, 
                        new DelegateCommand("Verify loaded states", () =>
                        {
                            int index = 0;
                            int chipCount = (int)context["ChipCount"];
                            int ejectedCount, doneCount;
                            StringBuilder msg = new StringBuilder();
                            List<SlaveIFC> errorSlaves = new List<SlaveIFC>();
                            bool errorOnMaster = false;

                            // Status is set to Busy first so an Ejected status from an earlier
                            // round is not counted again.
                            foreach (SlaveIFC slave in context.GroupMaster.Slaves)
                            {
                                slave.Status = SlaveStatus.Busy;
                            }
                            for (; index < 20; index++)
                            {
                                ejectedCount = 0;
                                doneCount = 0;
                                foreach (SlaveIFC slave in context.GroupMaster.Slaves)
                                {
                                    if (slave.RequestLock)
                                    {
                                        // A missing or unlocked slave stays on the error list and
                                        // never counts as done.
                                        if (!slave.IsPresent || !slave.IsLocked)
                                        {
                                            if (!errorSlaves.Contains(slave))
                                            {
                                                errorSlaves.Add(slave);
                                            }
                                        }
                                        else if (slave.Status == SlaveStatus.Ejected)
                                        {
                                            ++ejectedCount;
                                            ++doneCount;
                                            if (errorSlaves.Contains(slave))
                                            {
                                                errorSlaves.Remove(slave);
                                            }
                                        }
                                        else
                                        {
                                            if (!errorSlaves.Contains(slave))
                                            {
                                                errorSlaves.Add(slave);
                                            }
                                            if (slave.Status == SlaveStatus.MajorError || slave.Status == SlaveStatus.EjectError)
                                            {
                                                ++doneCount;
                                            }
                                        }
                                    }
                                }
                                // The master's own eject counts toward the total like a slave's.
                                if (CurrentSlaveStatus == SlaveStatus.Ejected)
                                {
                                    ++ejectedCount;
                                    ++doneCount;
                                }
                                else if (CurrentSlaveStatus == SlaveStatus.EjectError || CurrentSlaveStatus == SlaveStatus.MajorError)
                                {
                                    ++doneCount;
                                    errorOnMaster = true;
                                }
                                
                                // Example: ChipCount 2 with one slave and the master Ejected gives
                                // ejectedCount 2, so success is reported.
                                if (ejectedCount >= chipCount)
                                {
                                    guiEnv.AppendEvent(MasterGUIEvents.SlavesEjected);
                                    return;
                                }
                                // Stops early once every unit is ejected or failed, even with some
                                // failed.
                                if (doneCount >= chipCount)
                                {
                                    break;
                                }
                                Thread.Sleep(500);
                            }
                            // Stores the outcome for the eject error screen and for a retry
                            // through the after-error check.
                            context["SlavesErrorList"] = errorSlaves;
                            context["SlavesErrorListIncludesMaster"] = errorOnMaster;
                            context["SlavesErrorDescription"] = BuildSlavesError(errorSlaves, errorOnMaster);
                            guiEnv.AppendEvent(MasterGUIEvents.SlavesEjectError);
                        })));
            // Retries eject only for units named in the previous error report. The target count is
            // rebuilt from that report and ChipCount is not used. Success clears the stored
            // report; failure replaces it with the units that are still failing.
            verifyingSlavesEjectedStateAfterError.EntryActions.Add(new CommandAction(slaveEnv, 
                        new DelegateCommand("Verify ejected states after a load/eject error", () =>
                        {
                            int index = 0;
                            int chipCount = (int)context["ChipCount"];
                            int ejectedCount, doneCount;
                            StringBuilder msg = new StringBuilder();
                            List<SlaveIFC> errorSlaves = new List<SlaveIFC>();
                            bool errorOnMaster = false;
                            // Relies on an earlier load or eject check having stored this flag.
                            // Every path into loadSlavesError and ejectSlavesError comes from such
                            // a check.
                            bool errorOnMasterOld = (bool)context["SlavesErrorListIncludesMaster"];
                            List<SlaveIFC> oldErrorSlaves;
                            // A missing list is read as an empty one.
                            if (context["SlavesErrorList"] != null)
                            {
                                oldErrorSlaves = (List<SlaveIFC>)context["SlavesErrorList"];
                            }
                            else
                            {
                                oldErrorSlaves = new List<SlaveIFC>();
                            }
                            // Overrides ChipCount. Example: two failed slaves plus a failed master
                            // gives a target of 3; two failed slaves alone gives 2.
                            chipCount = oldErrorSlaves.Count;
                            if (errorOnMasterOld)
                            {
                                ++chipCount;
                            }

                            // Only the previously failing slaves are reset and polled; units that
                            // were fine are left untouched.
                            foreach (SlaveIFC slave in oldErrorSlaves)
                            {
                                slave.Status = SlaveStatus.Busy;
                            }
                            for (; index < 20; index++)
                            {
                                ejectedCount = 0;
                                doneCount = 0;
                                // Same per-slave rules as the full eject check, applied to the old
                                // error list only.
                                foreach (SlaveIFC slave in oldErrorSlaves)
                                {
                                    if (slave.RequestLock)
                                    {
                                        if (!slave.IsPresent || !slave.IsLocked)
                                        {
                                            if (!errorSlaves.Contains(slave))
                                            {
                                                errorSlaves.Add(slave);
                                            }
                                        }
                                        else if (slave.Status == SlaveStatus.Ejected)
                                        {
                                            ++ejectedCount;
                                            ++doneCount;
                                            if (errorSlaves.Contains(slave))
                                            {
                                                errorSlaves.Remove(slave);
                                            }
                                        }
                                        else
                                        {
                                            if (!errorSlaves.Contains(slave))
                                            {
                                                errorSlaves.Add(slave);
                                            }
                                            if (slave.Status == SlaveStatus.MajorError || slave.Status == SlaveStatus.EjectError)
                                            {
                                                ++doneCount;
                                            }
                                        }
                                    }
                                }
                                // The master's own status counts only if the master was in the
                                // previous error report.
                                if (errorOnMasterOld && CurrentSlaveStatus == SlaveStatus.Ejected)
                                {
                                    ++ejectedCount;
                                    ++doneCount;
                                }
                                else if (errorOnMasterOld && (CurrentSlaveStatus == SlaveStatus.EjectError || CurrentSlaveStatus == SlaveStatus.MajorError))
                                {
                                    ++doneCount;
                                    errorOnMaster = true;
                                }
                                
                                // With an empty old list and no master error the target is 0, so
                                // this passes on the first pass.
                                if (ejectedCount >= chipCount)
                                {
                                    // Clears the stored report so a later after-error check does
                                    // not reuse stale failures.
                                    context["SlavesErrorList"] = null;
                                    context["SlavesErrorListIncludesMaster"] = false;
                                    guiEnv.AppendEvent(MasterGUIEvents.SlavesEjected);
                                    return;
                                }
                                if (doneCount >= chipCount)
                                {
                                    break;
                                }
                                Thread.Sleep(500);
                            }
                            // The new list holds only units still failing, so the next retry
                            // narrows to them.
                            context["SlavesErrorList"] = errorSlaves;
                            context["SlavesErrorListIncludesMaster"] = errorOnMaster;
                            context["SlavesErrorDescription"] = BuildSlavesError(errorSlaves, errorOnMaster);
                            guiEnv.AppendEvent(MasterGUIEvents.SlavesEjectError);
                        })));
            // Fills the generic confirmation screen with the chosen script's name and description;
            // a null or empty description becomes an empty string.
            slavesConfirmScreen.EntryActions.Add(new CommandAction(guiEnv, 
                        new DelegateCommand("Show running page", () =>
                        {
                            context["SlavesConfirmInfo"] = string.Format("The following script was selected:\n {0}", context.CurrentScript.Name);
                            context["SlavesConfirmDescription"] = string.IsNullOrEmpty(context.CurrentScript.Description)?"":context.CurrentScript.Description;
                            guiEnv.SwitchMasterScreen(Screens.GenericSlavesConfirm);
                        })));
            // Switching to the running screen and appending RefreshSlavesScriptStatus starts the
            // script-done polling in waitingForSlavesScriptDone.
            slavesRunningScreen.EntryActions.Add(new CommandAction(guiEnv, 
                        new DelegateCommand("Show running page", () =>
                        {
                            guiEnv.SwitchMasterScreen(Screens.SlavesRunning);
                            guiEnv.AppendEvent(MasterGUIEvents.RefreshSlavesScriptStatus);
                        })));
            // Counts units that finished their script to choose the results message, then shows
            // the results page in EJECT mode.
            slavesDoneScreen.EntryActions.Add(new CommandAction(guiEnv, 
                        new DelegateCommand("Show script done page", () =>
                        {
                            int chipCount = (int)context["ChipCount"];
                            int doneCount = 0;
                            // Up to five counting passes with no pause between them; the loop
                            // exits as soon as enough units report ScriptDone.
                            for (int index = 0; index < 5; ++index)
                            {
                                doneCount = 0;
                                foreach (SlaveIFC slave in (context.GroupMembership as GroupMaster).Slaves)
                                {
                                    if (slave.RequestLock && slave.IsPresent && slave.IsLocked && slave.Status == SlaveStatus.ScriptDone)
                                    {
                                        ++doneCount;
                                    }
                                }
                                // The master counts as done when its own gui state is
                                // runCompleteScreen.
                                if (currentActiveStates[gui] == runCompleteScreen)
                                {
                                    ++doneCount;
                                }
                                if (doneCount >= chipCount)
                                {
                                    break;
                                }
                            }
                            // Example: ChipCount 3 with two slaves at ScriptDone and the master on
                            // runCompleteScreen gives 3, so the success message is used.
                            if (doneCount >= chipCount)
                            {
                                context["SlavesDoneMessage"] = "All scripts successfully completed";
                            }
                            else
                            {
                                context["SlavesDoneMessage"] = "Not all scripts completed - check workers for errors";
                            }
                            // The same SlavesDone screen serves both steps; this key tells it
                            // whether to offer eject or close.
                            context["SlavesDonePageMode"] = "EJECT";
                            guiEnv.SwitchMasterScreen(Screens.SlavesDone);
                        })));
            // Reached after SlavesEject on the results page. The page switches to CLOSE mode, and
            // SlavesClose then returns to chip-count selection.
            slavesDoneCloseScreen.EntryActions.Add(new CommandAction(guiEnv, 
                        new DelegateCommand("Show script done page", () =>
                        {
                            context["SlavesDonePageMode"] = "CLOSE";
                            guiEnv.SwitchMasterScreen(Screens.SlavesDone);
                        })));
            // One check per entry rather than a loop: if enough units are no longer running it
            // appends AllSlavesDone, otherwise it sleeps and queues RefreshSlavesScriptStatus so
            // the self-transition runs it again.
            waitingForSlavesScriptDone.EntryActions.Add(new CommandAction(slaveEnv, 
                        new DelegateCommand("Wait for end of scripts", () =>
                        {
                            int chipCount = (int)context["ChipCount"];
                            int doneCount = 0;

                            // A requested slave counts as done when it is missing, unlocked or in
                            // any status other than RunningScript, so a unit that drops out does
                            // not stall the wait.
                            foreach (SlaveIFC slave in (context.GroupMembership as GroupMaster).Slaves)
                            {
                                if (slave.RequestLock)
                                {
                                    if (!slave.IsPresent || !slave.IsLocked || slave.Status != SlaveStatus.RunningScript)
                                    {
                                        ++doneCount;
                                    }
                                }
                            }
                            // The master counts as done once its own status leaves RunningScript.
                            if (CurrentSlaveStatus != SlaveStatus.RunningScript)
                            {
                                ++doneCount;
                            }
                            if (doneCount >= chipCount)
                            {
                                guiEnv.AppendEvent(GUIEvents.AllSlavesDone);
                                return;
                            }
                            // The one-second sleep sets the pace of the polling, since each pass
                            // is a new entry into this state.
                            Thread.Sleep(1000);
                            QueueEvent(MasterGUIEvents.RefreshSlavesScriptStatus);
                            // While monitor is in monitorOff, an UpdateScreen event is also queued
                            // on each pass.
                            if (currentActiveStates[monitor] == monitorOff)
                            {
                                QueueEvent(GUIEvents.UpdateScreen);
                            }
                        })));
            // Waits up to 10 passes of 500 ms, about 5 seconds, for enough requested slaves to be
            // present and locked, then appends SlavesLocked or SlavesLockError.
            waitingForSlavesLock.EntryActions.Add(new CommandAction(slaveEnv, 
                        new DelegateCommand("Wait for lock acks", () =>
                        {
                            int index = 0;
                            int chipCount = (int)context["ChipCount"];
                            for (; index < 10; index++)
                            {
                                int count = 0;
                                foreach (SlaveIFC slave in (context.GroupMembership as GroupMaster).Slaves)
                                {
                                    if (slave.IsPresent && slave.RequestLock && slave.IsLocked)
                                    {
                                        ++count;
                                    }
                                }
                                // One less than ChipCount is needed, because the master's own unit
                                // supplies the remaining chip. Example: ChipCount 3 needs two
                                // locked slaves.
                                if (count >= chipCount - 1)
                                {
                                    guiEnv.AppendEvent(MasterGUIEvents.SlavesLocked);
                                    return;
                                }
                                Thread.Sleep(500);
                            }
                            // Reached only after all passes without enough locks; this leads to
                            // the "not enough worker units" screen.
                            guiEnv.AppendEvent(MasterGUIEvents.SlavesLockError);
                        })));
            // Broadcasts the run command and steers the master's own gui into running the same
            // script. It waits up to 10 one-second passes for every unit to report RunningScript,
            // then moves on.
            slavesSelectingScript.EntryActions.Add(new CommandAction(slaveEnv, 
                        new DelegateCommand("Wait for lock acks", () =>
                        {
                            int index = 0;
                            int chipCount = (int)context["ChipCount"];
                            // Records when the group run was started.
                            context["SlavesScriptStartTime"] = DateTime.Now;
                            for (; index < 10; index++)
                            {
                                int count = 0;
                                // The command is resent on every pass to target "*", presumably
                                // all units, carrying the current script's name, so a unit that
                                // missed one message can still start.
                                UDPExecuteMessage msg = new UDPExecuteMessage(context.SoftwareConfiguration.SerialNumber, "*", "RunScript", context.CurrentScript.Name);
                                context.SendUDPRequestMessage(msg);
                                foreach (SlaveIFC slave in (context.GroupMembership as GroupMaster).Slaves)
                                {
                                    if (slave.IsPresent && slave.IsLocked && slave.Status == SlaveStatus.RunningScript)
                                    {
                                        ++count;
                                    }
                                }
                                // Pushes the master's own gui forward: from experimentScreen it
                                // queues ScriptSelected, and from runScriptConfirmScreen it queues
                                // LoadScript. Over the passes this walks the master through its
                                // normal start sequence.
                                if (CurrentActiveStates[gui] == experimentScreen)
                                {
                                    QueueEvent(GUIEvents.ScriptSelected);
                                }
                                if (CurrentActiveStates[gui] == runScriptConfirmScreen)
                                {
                                    QueueEvent(GUIEvents.LoadScript);
                                }
                                if (CurrentSlaveStatus == SlaveStatus.RunningScript)
                                {
                                    ++count;
                                }
                                // Example: ChipCount 3 needs two slaves running plus the master
                                // running.
                                if (count >= chipCount)
                                {
                                    guiEnv.AppendEvent(MasterGUIEvents.SlavesScriptSelected);
                                    return;
                                }
                                Thread.Sleep(1000);
                            }
                            // On timeout the same event is appended as on success, so the running
                            // screen is shown either way and its polling counts units that never
                            // started as done.
                            guiEnv.AppendEvent(MasterGUIEvents.SlavesScriptSelected);
                        })));
            // Shown after the lock wait times out. There is no chip to eject yet, so the eject
            // option is turned off.
            slavesLockError.EntryActions.Add(new CommandAction(guiEnv, 
                        new DelegateCommand("Show chip count selector", () =>
                        {
                            context["SlavesErrorTitle"] = "Not enough worker units";
                            context["SlavesErrorDescription"] = "There are not enough worker units available to continue.";
                            context["SlavesErrorShowEject"] = false;
                            guiEnv.SwitchMasterScreen(Screens.GenericSlavesError);
                        })));
            // Shown after a successful load check or when cancelling the confirmation screen;
            // choosing a script raises SlavesScriptSelected and leads to the confirmation screen.
            selectSlavesExperimentScreen.EntryActions.Add(new CommandAction(guiEnv, 
                        new DelegateCommand("Show script selector", () =>
                        {
                            guiEnv.SwitchMasterScreen(Screens.SelectSlavesScript);
                        })));
        }
    }
}
