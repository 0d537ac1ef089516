/*
 * Builds the executor's state machines and wires them together. The main machine runs pre-boot,
 * boot, an optional eject-and-close step, the self-test and then the tray cycle of eject, load,
 * lower and close. A pressure-system machine leaves its ready state for one command at a time and
 * returns to it. A timer-driven monitor reads sensors while the main machine is on, and a second
 * timer ends the pre-boot pause. The machines are coupled through shared events: IFCStateLoaded
 * and IFCStateSaved move the main machine through self-test and the pressure system out of its
 * load and save states.
 */
using System.Threading;
using StateMachine;
using ScriptEngine;
using IFCInterface;
using AutomationInterface;
using System.Windows.Forms;

namespace IFCApplication
{
	#region IFCExecutor

	public partial class IFCExecutor: AsynchronousExecutor
	{
		/// <summary>
		/// Attaches children, transitions and actions to state fields set up elsewhere, but creates
		/// the monitor and license timer objects itself, so those fields hold their machines only
		/// after this has run.
		/// </summary>
		private void WireIFC()
		{
			#region States

			// The states form a hierarchy: on holds the tray and self-test states and
			// pressureSystemOn holds the command states. A single transition declared from on or
			// pressureSystemOn is therefore how any of their children is left on a major error.
			ifc.States.Add(boot);
			ifc.States.Add(preBoot);
			ifc.States.Add(on);
			ifc.States.Add(forceShutdown);
			ifc.States.Add(criticalError);
			
			on.States.Add(needEjectBeforeSelftest);
			on.States.Add(ejectingBeforeSelftest);
			on.States.Add(ejectedBeforeSelfTest);
			on.States.Add(closingBeforeSelfTest);
			on.States.Add(prepareSelfTesting);
			on.States.Add(selfTesting);
			on.States.Add(finishSelfTesting);
			on.States.Add(loaded);
			on.States.Add(ejecting);
			on.States.Add(ejected);
			on.States.Add(loading);
			on.States.Add(loweringTray);
			on.States.Add(closed);
			on.States.Add(closing);
			on.States.Add(closingError);
			on.States.Add(ejectingError);
			on.States.Add(loadingError);

			pressureSystem.States.Add(pressureSystemOff);
			pressureSystem.States.Add(pressureSystemOn);

			pressureSystemOn.States.Add(pressureSystemIdle);
			pressureSystemOn.States.Add(loadingCurrentIFCState);
			pressureSystemOn.States.Add(ready);
			pressureSystemOn.States.Add(settingValve);
			pressureSystemOn.States.Add(readingValve);
			pressureSystemOn.States.Add(settingPressure);
			pressureSystemOn.States.Add(readingPressure);
			pressureSystemOn.States.Add(readingTemperature);
			pressureSystemOn.States.Add(settingTemperature);
			pressureSystemOn.States.Add(updatingRegulatorCalibration);
			pressureSystemOn.States.Add(sleeping);
			pressureSystemOn.States.Add(estimatingTime);
			pressureSystemOn.States.Add(resumingSleep);
			pressureSystemOn.States.Add(resumingJunction);
			pressureSystemOn.States.Add(pausingSleep);
			pressureSystemOn.States.Add(savingCurrentIFCState);
			pressureSystemOn.States.Add(settingChipRFIDStatus);
			pressureSystemOn.States.Add(readingChipRFIDStatus);			

			#endregion

			#region IFC

			// A transition from State.DefaultState with no event picks each machine's starting
			// state; the same pattern starts pressureSystem in pressureSystemOff and monitor in
			// monitorOff.
			ifc.Transitions.Add(new Transition(State.DefaultState, preBoot));

			// LicenseDisplayDone is raised by licenseTimer when it times out after its DueTime of
			// 2000, so preBoot lasts one timer period before boot.
			ifc.Transitions.Add(new Transition(preBoot, boot, IFCEvents.LicenseDisplayDone));
			// Boot ends one of two ways: this event first runs an eject and close before
			// self-test, while bootDone on the transition further down goes straight to
			// prepareSelfTesting.
			ifc.Transitions.Add(new Transition(boot, needEjectBeforeSelftest, IFCEvents.BootDoneInterfacePlateMissingOrPlateInside));
			ifc.Transitions.Add(new Transition(needEjectBeforeSelftest, ejectingBeforeSelftest, IFCEvents.Eject));
			ifc.Transitions.Add(new Transition(ejectingBeforeSelftest, ejectedBeforeSelfTest, IFCEvents.EjectDone));
			// An eject or close failure before self-test is turned into MajorError. On that error
			// the main machine leaves on for forceShutdown, and pressureSystemOn drops to
			// pressureSystemOff.
			ejectingBeforeSelftest.AddEventAction(IFCEvents.EjectError, new TriggerEventAction(IFCEvents.MajorError));

			ifc.Transitions.Add(new Transition(ejectedBeforeSelfTest, closingBeforeSelfTest, IFCEvents.Close));
			ifc.Transitions.Add(new Transition(closingBeforeSelfTest, prepareSelfTesting, IFCEvents.CloseDone));

			closingBeforeSelfTest.AddEventAction(IFCEvents.CloseError, new TriggerEventAction(IFCEvents.MajorError));

			ifc.Transitions.Add(new Transition(boot, prepareSelfTesting, bootDone));
			// SelfTestError here skips selfTesting and goes straight to finishSelfTesting.
			// IFCStateLoaded, which also moves the pressure system out of loadingCurrentIFCState,
			// is what starts the test itself.
			ifc.Transitions.Add(new Transition(prepareSelfTesting, finishSelfTesting, IFCEvents.SelfTestError));
			ifc.Transitions.Add(new Transition(prepareSelfTesting, selfTesting, IFCEvents.IFCStateLoaded));
			ifc.Transitions.Add(new Transition(selfTesting, finishSelfTesting, IFCEvents.SelfTestDone));
			ifc.Transitions.Add(new Transition(selfTesting, finishSelfTesting, IFCEvents.SelfTestError));
			// IFCStateSaved ends self-test in closed; the same event takes savingCurrentIFCState
			// back to pressureSystemIdle.
			ifc.Transitions.Add(new Transition(finishSelfTesting, closed, IFCEvents.IFCStateSaved));

			// A close error during boot lands in closingError inside on, where eject or close can
			// be retried like any later close failure.
			ifc.Transitions.Add(new Transition(boot, closingError, closeError));
			ifc.Transitions.Add(new Transition(boot, forceShutdown, majorError));
			ifc.Transitions.Add(new Transition(on, forceShutdown, majorError));
			// None of the transitions wired here leave criticalError.
			ifc.Transitions.Add(new Transition(forceShutdown, criticalError, shutdownDone));
			
			// Tray cycle: each error state accepts eject, and loadingError also accepts load, as a
			// retry. Both loadError and loadBarcodeError end in the same loadingError state.
			on.Transitions.Add(new Transition(closed, ejecting, eject));
			on.Transitions.Add(new Transition(closed, loading, load));
			on.Transitions.Add(new Transition(ejecting, ejected, ejectDone));
			on.Transitions.Add(new Transition(ejecting, ejectingError, ejectError));
			on.Transitions.Add(new Transition(ejectingError, ejecting, eject));
			on.Transitions.Add(new Transition(ejectingError, closing, close));
			on.Transitions.Add(new Transition(ejected, ejecting, eject));
			on.Transitions.Add(new Transition(ejected, loading, load));
			on.Transitions.Add(new Transition(loading, loaded, loadDone));
			on.Transitions.Add(new Transition(loading, loadingError, loadError));
			on.Transitions.Add(new Transition(loading, loadingError, loadBarcodeError));
			on.Transitions.Add(new Transition(loadingError, ejecting, eject));
			on.Transitions.Add(new Transition(loadingError, loading, load));
			on.Transitions.Add(new Transition(loadingError, closing, close));
			on.Transitions.Add(new Transition(loaded, ejecting, eject));
			// A repeated request in a state it already reached raises the matching Done event, so
			// a caller waiting for that event still gets it. For loaded and closed no transition
			// follows LoadDone or CloseDone, so the state stays put.
			loaded.AddEventAction(IFCEvents.Load, new TriggerEventAction(IFCEvents.LoadDone));
			ejected.AddEventAction(IFCEvents.Eject, new TriggerEventAction(IFCEvents.EjectDone));
			closed.AddEventAction(IFCEvents.Close, new TriggerEventAction(IFCEvents.CloseDone));
			// LowerTray is only taken from loaded. An EjectError while lowering goes to
			// ejectingError, from which eject or close recovers.
			on.Transitions.Add(new Transition(loaded, loweringTray, IFCEvents.LowerTray));
			on.Transitions.Add(new Transition(loweringTray, closed, IFCEvents.LowerTrayDone));
			on.Transitions.Add(new Transition(loweringTray, ejectingError, IFCEvents.EjectError));
			on.Transitions.Add(new Transition(ejected,  closing, close));
			on.Transitions.Add(new Transition(closing, closed, closeDone));
			on.Transitions.Add(new Transition(closing, closingError, closeError));
			on.Transitions.Add(new Transition(closingError, ejecting, eject));
			on.Transitions.Add(new Transition(closingError, closing, close));
			#endregion

			#region PressureSystem

			// The pressure system stays off until either boot outcome event arrives; both lead to
			// pressureSystemIdle.
			pressureSystem.Transitions.Add(new Transition(State.DefaultState, pressureSystemOff));
			pressureSystem.Transitions.Add(new Transition(pressureSystemOff, pressureSystemIdle, IFCEvents.BootDone));
			pressureSystem.Transitions.Add(new Transition(pressureSystemOff, pressureSystemIdle, IFCEvents.BootDoneInterfacePlateMissingOrPlateInside));
			pressureSystem.Transitions.Add(new Transition(pressureSystemOn, pressureSystemOff, IFCEvents.MajorError));

			// From idle the saved state is loaded by env.LoadIFCState on entry, then
			// resumingJunction decides where to continue.
			pressureSystemOn.Transitions.Add(new Transition(pressureSystemIdle, loadingCurrentIFCState, IFCEvents.LoadIFCState));
			pressureSystemOn.Transitions.Add(new Transition(loadingCurrentIFCState, resumingJunction, IFCEvents.IFCStateLoaded));
			// Both transitions out of resumingJunction fire without an event. This conditional
			// one, added ahead of the plain one to ready, is for a saved state whose
			// SleepOperation is Paused. Each null check lets a missing IFCState or SleepOperation
			// fall through to ready.
			Transition t = new Transition(resumingJunction, resumingSleep);
			t.Condition = new DelegateCondition(delegate()
			{
				return context.IFCState != null && context.IFCState.SleepOperation != null && context.IFCState.SleepOperation.State == AsyncOperationState.Paused;
			}
			);
			pressureSystemOn.Transitions.Add(t);
			pressureSystemOn.Transitions.Add(new Transition(resumingJunction, ready));
			pressureSystemOn.Transitions.Add(new Transition(ready, savingCurrentIFCState, IFCEvents.SaveIFCState));
			
			// Every return to ready re-checks pause and abort, so a request made during a long
			// command takes effect at the next idle point. It saves the state and drops to
			// pressureSystemIdle instead of announcing Ready. A pause request is not taken while the
			// script disables pause, as ScriptEnvironment.CheckPause does not take it.
			ready.AddEntryCommandAction(env, "check pause", delegate() {
            // check pause
            if((context.IsPauseRequested && !context.ScriptIFCServer.PauseDisabled) || context.IsAbortRequested)
            {
               env.AppendEvent(IFCEvents.SaveIFCState);
            }
            else
            {
               env.AppendEvent(IFCEvents.Ready);
            }
			   });

			// A save request during sleep first pauses it through env.PauseSleep, then saves via
			// SleepPaused. That puts the paused operation into the state that resumingJunction
			// later checks.
			pressureSystemOn.Transitions.Add(new Transition(sleeping, pausingSleep, IFCEvents.SaveIFCState));
			// This path reaches sleeping without passing through ready, whose entry action
			// otherwise announces Ready, so the transition raises Ready itself.
			t = new Transition(resumingSleep, sleeping, IFCEvents.SleepResumed);
			t.TransitionActions.Add(new TriggerEventAction(IFCEvents.Ready));
			pressureSystemOn.Transitions.Add(t);
			pressureSystemOn.Transitions.Add(new Transition(pausingSleep, savingCurrentIFCState, IFCEvents.SleepPaused));

			resumingSleep.AddEntryCommandAction(env, "Resume sleep", new DelegateCommandHandler(env.ResumeSleep));
			pausingSleep.AddEntryCommandAction(env, "Pause sleep", new DelegateCommandHandler(env.PauseSleep));

			// Each command follows the same pattern: an event leaves ready, the entry action runs
			// the env call, and its Done event returns to ready. Re-entering ready reruns the
			// pause and abort check above.
			pressureSystemOn.Transitions.Add(new Transition(ready, settingPressure, IFCEvents.SetPressure));
			pressureSystemOn.Transitions.Add(new Transition(settingPressure, ready, IFCEvents.SetPressureDone));
			settingPressure.AddEntryCommandAction(env, "setting pressure", new DelegateAsyncCommandHandler(env.SetPressure));

			pressureSystemOn.Transitions.Add(new Transition(ready, estimatingTime, IFCEvents.EstimateTime));
			pressureSystemOn.Transitions.Add(new Transition(estimatingTime, ready, IFCEvents.EstimateTimeDone));
			// Unlike the other commands, the time estimate is run on scriptEnv rather than env.
			estimatingTime.AddEntryCommandAction(scriptEnv, "Estimating remaining time", new DelegateCommandHandler(scriptEnv.EstimateTime));

			pressureSystemOn.Transitions.Add(new Transition(ready, updatingRegulatorCalibration, IFCEvents.UpdateRegulatorCalibration));
			pressureSystemOn.Transitions.Add(new Transition(updatingRegulatorCalibration, ready, IFCEvents.UpdateRegulatorCalibrationDone));
			updatingRegulatorCalibration.AddEntryCommandAction(env, "Update regulator calibration", new DelegateAsyncCommandHandler(env.UpdateRegulatorCalibration));

			pressureSystemOn.Transitions.Add(new Transition(ready, readingPressure, IFCEvents.ReadPressure));
			pressureSystemOn.Transitions.Add(new Transition(readingPressure, ready, IFCEvents.ReadPressureDone));
			readingPressure.AddEntryCommandAction(env, "Read pressure", new DelegateAsyncCommandHandler(env.ReadPressure));

			pressureSystemOn.Transitions.Add(new Transition(ready, readingTemperature, IFCEvents.ReadTemperature));
			pressureSystemOn.Transitions.Add(new Transition(readingTemperature, ready, IFCEvents.ReadTemperatureDone));
			readingTemperature.AddEntryCommandAction(env, "Read temperature", new DelegateAsyncCommandHandler(env.ReadTemperature));

			pressureSystemOn.Transitions.Add(new Transition(ready, settingTemperature, IFCEvents.SetTemperature));
			pressureSystemOn.Transitions.Add(new Transition(settingTemperature, ready, IFCEvents.SetTemperatureDone));
			settingTemperature.AddEntryCommandAction(env, "Set temperature", new DelegateAsyncCommandHandler(env.SetTemperature));

			pressureSystemOn.Transitions.Add(new Transition(ready, settingValve, IFCEvents.SetValve));
			pressureSystemOn.Transitions.Add(new Transition(settingValve, ready, IFCEvents.SetValveDone));
			settingValve.AddEntryCommandAction(env, "Set valve", new DelegateAsyncCommandHandler(env.SetValve));

			pressureSystemOn.Transitions.Add(new Transition(ready, settingChipRFIDStatus, IFCEvents.SetChipRFID));
			pressureSystemOn.Transitions.Add(new Transition(settingChipRFIDStatus, ready, IFCEvents.SetChipRFIDDone));
			settingChipRFIDStatus.AddEntryCommandAction(env, "Set Chip RFID Status", new DelegateAsyncCommandHandler(env.SetChipRFID));

			pressureSystemOn.Transitions.Add(new Transition(ready, readingChipRFIDStatus, IFCEvents.ReadChipRFID));
			pressureSystemOn.Transitions.Add(new Transition(readingChipRFIDStatus, ready, IFCEvents.ReadChipRFIDDone));
			readingChipRFIDStatus.AddEntryCommandAction(env, "Read Chip RFID Status", new DelegateAsyncCommandHandler(env.ReadChipRFID));

			pressureSystemOn.Transitions.Add(new Transition(ready, readingValve, IFCEvents.ReadValve));
			pressureSystemOn.Transitions.Add(new Transition(readingValve, ready, IFCEvents.ReadValveDone));
			readingValve.AddEntryCommandAction(env, "Read valve", new DelegateAsyncCommandHandler(env.ReadValve));

			// env.Sleep is attached to this transition instead of to sleeping's entry, so reaching
			// sleeping from resumingSleep does not start a new sleep.
			t = new Transition(ready, sleeping, IFCEvents.Sleep);
			t.TransitionActions.Add(new CommandAction(env, new DelegateCommand("Sleep", new DelegateAsyncCommandHandler(env.Sleep))));
			pressureSystemOn.Transitions.Add(t);
			pressureSystemOn.Transitions.Add(new Transition(sleeping, ready, IFCEvents.SleepDone));
			
			// After a save the machine waits in pressureSystemIdle; only LoadIFCState brings it
			// back through the junction.
			pressureSystemOn.Transitions.Add(new Transition(savingCurrentIFCState, pressureSystemIdle, IFCEvents.IFCStateSaved));

			loadingCurrentIFCState.AddEntryCommandAction(env, "Load running state and restore everything", new DelegateCommandHandler(env.LoadIFCState));
			savingCurrentIFCState.AddEntryCommandAction(env, "Save running state and close everything", new DelegateCommandHandler(env.SaveIFCState));


			// The monitor runs only while the main machine is in on; leaving on, for example
			// through majorError, stops it.
			on.EntryActions.Add(new TriggerEventAction(monitor, startMonitor));
			on.ExitActions.Add(new TriggerEventAction(monitor, stopMonitor));
			// Tray and self-test states start their env command on entry. Only selfTesting's
			// command is bound to context.ScriptEnvironment.
			boot.EntryActions.Add(new CommandAction(new DelegateCommand("Boot", new DelegateCommandHandler(env.Boot))));
			prepareSelfTesting.EntryActions.Add(new CommandAction(new DelegateCommand("Prepare Self-Test", new DelegateCommandHandler(env.PrepareSelfTest))));
			selfTesting.EntryActions.Add(new CommandAction(context.ScriptEnvironment, new DelegateCommand("Self-Test", new DelegateCommandHandler(env.SelfTest))));
			finishSelfTesting.EntryActions.Add(new CommandAction(new DelegateCommand("Finish Self-Test", new DelegateCommandHandler(env.FinishSelfTest))));
			ejecting.EntryActions.Add(new CommandAction(new DelegateCommand("Eject", new DelegateCommandHandler(env.Eject))));
			loading.EntryActions.Add(new CommandAction(new DelegateCommand("Load", new DelegateCommandHandler(env.Load))));
			closing.EntryActions.Add(new CommandAction(new DelegateCommand("Close", new DelegateCommandHandler(env.Close))));
			loweringTray.EntryActions.Add(new CommandAction(new DelegateCommand("Lower tray", new DelegateCommandHandler(env.LowerTray))));

			// The pre-self-test eject and close reuse env.Eject and env.Close but report into
			// states whose errors become MajorError.
			ejectingBeforeSelftest.EntryActions.Add(new CommandAction(new DelegateCommand("Eject", new DelegateCommandHandler(env.Eject))));
			closingBeforeSelfTest.EntryActions.Add(new CommandAction(new DelegateCommand("Close", new DelegateCommandHandler(env.Close))));

			#endregion

			#region Monitor

			// Unlike the states above, the monitor machine's parts are created here.
			monitorTimer = new TimerStateMachine();
			monitorTimer.Name = "MONITOR_TIMER";
			monitorTimer.DueTime = 1000;
			monitorOn = new StateMachine.StateMachine();
			monitorOn.Name = "IFC_MONITOR_ON";
			monitorOff = new State("MONITOR_OFF");
			monitorReading = new State("MONITOR_READING");
			monitorIdle = new State("MONITOR_IDLE");

			monitor.States.Add(monitorOff);
			monitor.States.Add(monitorOn);
			monitorOn.States.Add(monitorReading);
			monitorOn.States.Add(monitorIdle);

			monitor.Transitions.Add(new Transition(State.DefaultState, monitorOff));
			// startMonitor enters monitorOn directly at monitorIdle, whose entry action starts the
			// timer.
			monitor.Transitions.Add(new Transition(monitorOff, monitorIdle, startMonitor));
			monitor.Transitions.Add(new Transition(monitorOn, monitorOff, stopMonitor));
			monitorOn.Transitions.Add(new Transition(monitorReading, monitorIdle, monitorReadDone));
			monitorOn.Transitions.Add(new Transition(monitorIdle, monitorReading, monitorRead));

			// Reading queues UpdateStatus after each env.Monitor call. Entering monitorIdle again
			// restarts monitorTimer, so reads repeat about once per DueTime of 1000 plus the read
			// time.
			monitorReading.EntryActions.Add(new CommandAction(new DelegateCommand("Read sensors",
				new DelegateCommandHandler(delegate()
				{
					env.Monitor();
					QueueEvent(IFCEvents.UpdateStatus);
				}
				))));
			// The timeout raises MonitorRead, which takes monitorIdle to monitorReading.
			monitorTimer.TimeoutActions.Add(new TriggerEventAction(IFCEvents.MonitorRead));
			monitorIdle.EntryActions.Add(new TriggerEventAction(monitorTimer, TimerTriggerEvents.Start));
			// Stopping the timer on leaving monitorOn ends the loop when stopMonitor arrives.
			monitorOn.ExitActions.Add(new TriggerEventAction(monitorTimer, TimerTriggerEvents.Stop));
			#endregion

			#region LicenseTimer

			// licenseTimer is started on entering preBoot and stopped on leaving it, so leaving
			// preBoot by any route also ends the timer.
			licenseTimer = new TimerStateMachine();
			licenseTimer.Name = "LICENSE_TIMER";
			licenseTimer.DueTime = 2000;
			licenseTimer.TimeoutActions.Add(new TriggerEventAction(IFCEvents.LicenseDisplayDone));
			preBoot.EntryActions.Add( new TriggerEventAction(licenseTimer, TimerTriggerEvents.Start));
			preBoot.ExitActions.Add( new TriggerEventAction(licenseTimer, TimerTriggerEvents.Stop));

			#endregion
		}

	}
	#endregion
}
