/*
 * Drives the Tools screens of the running program end to end: settings, date and time, network,
 * manual control, system cleaning, script synchronization with the USB key, and log export.
 * AtTools boots a RunningProgram and logs in as technical support. Each test then taps named
 * controls, waits with Reach or Until for a screen and state, and types on the keyboard with Type,
 * which returns the refusal message or null when the entry is accepted. Run executes a lambda
 * inside the program's domain against the form and a context object, and returns its value. The
 * static helpers at the end run there too, computing tap points from control sizes.
 */
using System;
using System.Collections;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using IFCApplication;
using MobileUI;
using OpenNETCF.WindowsCE;
using Tests.Boot;
using Tests.MobileUI;
using static Tests.App.RunningProgram;
using Xunit;

namespace Tests.App
{
    /// <summary>
    /// The Tools jobs, reached from the footer's TOOLS button as the built-in technical support
    /// account, by the program's own buttons and keyboard.
    /// </summary>
    public class ToolsTests
    {
        [Fact]
        public void SettingsDateTimeAndNetworkAreSavedAndReadBack()
        {
            // Passing null means the instrument needs no preparation before boot.
            using (RunningProgram program = AtTools(null))
            {
                program.Tap(Screens.Tools, "settingButton");
                program.Reach(Screens.Settings);
                // The software version is 1.0 of the day the compiler built the program.
                Assert.Equal("1.0-" + File.GetLastWriteTime(typeof(RootForm).Assembly.Location).ToString("yyyy-MM-dd"),
                    program.Run((f, c) => Control(f, Screens.Settings, "labelSoftwareVersion").Text));
                // After saving, logging is expected to read back as VeryVerbose and UseBarcode as
                // False.
                program.Tap(Screens.Settings, "radioButtonEnableFullLogging");
                program.Tap(Screens.Settings, "radioButtonEnableBarcode");
                program.Tap(Screens.Settings, "saveButton");
                program.Reach(Screens.Tools);
                Assert.Equal("VeryVerbose False", program.Run((f, c) =>
                {
                    // The configuration is loaded again before reading, so the check depends on
                    // what saveButton wrote and not on values still held in memory.
                    c.IFC.LoadSoftwareConfiguration();
                    return global::Logger.Log.ActiveLog.Level + " " + c.SoftwareConfiguration.UseBarcode;
                }));

                // 12 AM is midnight and 12 PM noon, on saving and on showing the clock again.
                program.Tap(Screens.Tools, "changeDateTime");
                program.Reach(Screens.DateTime);
                // Hour 12 with half 0 (AM) must be saved as hour 0, and showing the screen again
                // must bring back "12 AM".
                program.Run((f, c) => SetClock(f, 12, 0));
                program.Reach(Screens.Tools);
                Assert.Equal(0, program.Run((f, c) => DateTimeHelper.LocalTime.Hour));
                program.Tap(Screens.Tools, "changeDateTime");
                program.Reach(Screens.DateTime);
                Assert.Equal("12 AM", program.Run((f, c) => Clock(f)));
                // Hour 12 with half 1 (PM) must be saved as hour 12.
                program.Run((f, c) => SetClock(f, 12, 1));
                program.Reach(Screens.Tools);
                Assert.Equal(12, program.Run((f, c) => DateTimeHelper.LocalTime.Hour));
                program.Tap(Screens.Tools, "changeDateTime");
                program.Reach(Screens.DateTime);
                Assert.Equal("12 PM", program.Run((f, c) => Clock(f)));
                program.Tap(Screens.DateTime, "backButton");
                program.Reach(Screens.Tools);

                program.Tap(Screens.Tools, "fluidButtonNetwork");
                program.Reach(Screens.NetworkSettings);
                program.Tap(Screens.NetworkSettings, "editIPButton");
                // "300.1.2" is refused (three parts, one above 255) with the message returned by
                // Type; the valid address returns null and then appears on the label.
                Assert.Equal("The IP address must be four numbers from 0 to 255 separated by dots", program.Type("300.1.2"));
                Assert.Null(program.Type("10.0.0.5"));
                program.Shows(Screens.NetworkSettings, "labelIPAddress", "10.0.0.5");
                program.Tap(Screens.NetworkSettings, "editMaskButton");
                Assert.Null(program.Type("255.255.255.0"));
                program.Shows(Screens.NetworkSettings, "labelMask", "255.255.255.0");
                // The mail server port is on the second tab (index 1).
                program.Run((f, c) => TapTab(f, Control(f, Screens.NetworkSettings, "tabSelector"), 1));
                program.Tap(Screens.NetworkSettings, "editMailServerPort");
                Assert.Null(program.Type("25"));
                program.Shows(Screens.NetworkSettings, "labelMailServerPort", "25");
                Assert.Equal("SAVE & REBOOT", program.Run((f, c) => Control(f, Screens.NetworkSettings, "saveButton").Text));
                // Stderr captures the program's error output during the tap, so the reboot request
                // is observed there and the test process keeps running.
                Assert.Contains("reboot requested", Instrument.Stderr(() => program.Tap(Screens.NetworkSettings, "saveButton")));
                // Both configurations are loaded again so that the saved port, address and mask
                // are the ones read back, with DHCP off.
                Assert.Equal("25 10.0.0.5 255.255.255.0 False", program.Run((f, c) =>
                {
                    c.IFC.LoadNetworkConfiguration();
                    NetworkSetting setting = NetworkSetting.Load();
                    return c.NetworkConfiguration.MailServerPort + " " + setting.IPAddress + " " + setting.Mask + " " + setting.EnableDHCP;
                }));
            }
        }

        [Fact]
        public void ManualControlSetsAValveAndAPressureAndIsLeftInSimulationThenCleanSystemStartsTheWizard()
        {
            using (RunningProgram program = AtTools(null))
            {
                program.Tap(Screens.Tools, "manualButton");
                // Entering manual control first asks for confirmation.
                program.Reach(Screens.GenericConfirm);
                program.Tap(Screens.GenericConfirm, "runButton");
                program.Reach(Screens.ManualControl);
                // Tapping the first pressure control's set button opens the keyboard, where 25 is
                // typed.
                program.Run((f, c) => Tap(f, Field(ManualControl(f, "pressureControls"), "setButton"), 2, 2));
                Assert.Null(program.Type("25"));
                // Because of the &&, the valve is set on only if the tap on the second tab
                // succeeded; both happen in one Run.
                program.Run((f, c) => TapTab(f, Control(f, Screens.ManualControl, "tabSelector"), 1) && Tap(f, Field(ManualControl(f, "valveControls"), "radioButtonOn"), 2, 2));
                // Until keeps checking until the pressure reads 25, and fails with the message
                // otherwise.
                program.Until((f, c) => ((SinglePressureControl)ManualControl(f, "pressureControls")).Pressure == 25, "The pressure was not set");
                Assert.Equal("Regulator1 AccuIsolation On", program.Run((f, c) =>
                    ((SinglePressureControl)ManualControl(f, "pressureControls")).PressureName + " " + ((SingleValveControl)ManualControl(f, "valveControls")).ValveName + " " + ((SingleValveControl)ManualControl(f, "valveControls")).State));

                // The exit button is on the third tab (index 2).
                program.Run((f, c) => TapTab(f, Control(f, Screens.ManualControl, "tabSelector"), 2));
                program.Tap(Screens.ManualControl, "fluidButtonExitManualMode");
                // Leaving manual mode returns to the load screen in its Closed state.
                program.Reach(Screens.EjectLoad, ScreenStates.Closed);

                // Screens.None addresses the footer, whose buttons are shown on every screen.
                program.Tap(Screens.None, "toolButton");
                program.Reach(Screens.Tools);
                program.Tap(Screens.Tools, "cleanButton");
                program.Reach(Screens.SystemPurgeInstructions);
                // Cancelling the purge instructions leaves the load screen in its Ejected state.
                program.Tap(Screens.SystemPurgeInstructions, "cancelButton");
                program.Reach(Screens.EjectLoad, ScreenStates.Ejected);
            }
        }

        [Fact]
        public void ScriptsComeFromAndGoToTheUsbKeyAndLogsAreExported()
        {
            // Runs before boot: key_test exists only on the key, and the key's self_cleaning and
            // self_test are older than the disk's copies. critical.txt is placed on the disk for
            // the export.
            using (RunningProgram program = AtTools(instrument =>
            {
                string scripts = Directory.CreateDirectory(Path.Combine(instrument.Key, "Scripts")).FullName;
                File.WriteAllText(Path.Combine(scripts, "key_test.txt"), "// Description: From the key\n= main() {\n}\n");
                foreach (string name in new string[] { "self_cleaning.txt", "self_test.txt" })
                {
                    File.WriteAllText(Path.Combine(scripts, name), "// older\n");
                    File.SetLastWriteTime(Path.Combine(scripts, name), new DateTime(2020, 1, 1));
                }
                File.WriteAllText(Path.Combine(instrument.Disk, "critical.txt"), "critical\n");
            }))
            {
                // The folder holding the scripts on the disk, and the key's Scripts folder.
                string disk = Path.Combine(program.Instrument.Disk, "IFC/Scripts"), key = Path.Combine(program.Instrument.Key, "Scripts");
                program.Tap(Screens.Tools, "scriptButton");
                program.Reach(Screens.ManageScripts, ScreenStates.ManageScripts);
                program.Tap(Screens.ManageScripts, "addScriptButton");
                program.Reach(Screens.ManageScripts, ScreenStates.AddScripts);
                // Only the script missing here is added: the key's copies of the others are older.
                program.Tap(Screens.ManageScripts, "synchronizeButton");
                program.Reach(Screens.GenericInfo);
                program.Tap(Screens.GenericInfo, "okButton");
                program.Reach(Screens.ManageScripts, ScreenStates.ManageScripts);
                // The disk's scripts plus key_test, which is the only one added; the key's
                // self_test file is left as it was.
                Assert.Equal("chip_run hold_run empty_self_test key_test self_cleaning self_test", string.Join(" ", program.Listed(Screens.ManageScripts, "scriptList")));
                Assert.Equal("// older\n", File.ReadAllText(Path.Combine(key, "self_test.txt")));

                // Renamed (an empty name refused) and deleted from its screen.
                program.TapItem(Screens.ManageScripts, "scriptList", "key_test");
                program.Reach(Screens.EditScript);
                program.Tap(Screens.EditScript, "nameButton");
                // An empty name is refused; "renamed" is accepted and the file on disk follows the
                // new name.
                Assert.Equal("The script name is empty", program.Type(""));
                Assert.Null(program.Type("renamed"));
                program.Shows(Screens.EditScript, "labelName", "renamed");
                Assert.True(File.Exists(Path.Combine(disk, "renamed.txt")) && !File.Exists(Path.Combine(disk, "key_test.txt")));
                program.Tap(Screens.EditScript, "deleteScriptButton");
                program.Reach(Screens.GenericConfirm);
                program.Tap(Screens.GenericConfirm, "runButton");
                program.Reach(Screens.ManageScripts, ScreenStates.ManageScripts);
                Assert.Equal("chip_run hold_run empty_self_test self_cleaning self_test", string.Join(" ", program.Listed(Screens.ManageScripts, "scriptList")));
                Assert.False(File.Exists(Path.Combine(disk, "renamed.txt")));

                // Copied to the key: the ones it lacks without a question, the older copies each asked
                // for (self_cleaning skipped, self_test copied).
                program.Tap(Screens.ManageScripts, "synchronizeButton");
                program.Reach(Screens.ManageScripts, ScreenStates.CopyScripts);
                program.Tap(Screens.ManageScripts, "synchronizeButton");
                // Each script asked about is answered in turn; self_cleaning is skipped, so the
                // key keeps its older text.
                program.Until((f, c) => Asked(f) == "self_cleaning", "self_cleaning was not asked for");
                program.Tap(Screens.SynchronizationStep, "skipButton");
                program.Until((f, c) => Asked(f) == "self_test", "self_test was not asked for");
                program.Tap(Screens.SynchronizationStep, "copyButton");
                program.Reach(Screens.GenericInfo);
                // empty_self_test was missing on the key and is copied without a question.
                Assert.Equal(File.ReadAllText(Path.Combine(disk, "empty_self_test.txt")), File.ReadAllText(Path.Combine(key, "empty_self_test.txt")));
                Assert.Equal(File.ReadAllText(Path.Combine(disk, "self_test.txt")), File.ReadAllText(Path.Combine(key, "self_test.txt")));
                Assert.Equal("// older\n", File.ReadAllText(Path.Combine(key, "self_cleaning.txt")));
                program.Tap(Screens.GenericInfo, "okButton");
                program.Reach(Screens.ManageScripts, ScreenStates.ManageScripts);
                program.Tap(Screens.ManageScripts, "backButton");
                program.Reach(Screens.Tools);

                // Without the key the export reports it; with the key in, the logs and critical.txt
                // are copied, named after the instrument's serial number.
                Directory.Delete(program.Instrument.Key, true);
                program.Tap(Screens.Tools, "exportLogButton");
                program.Reach(Screens.GenericConfirm);
                program.Tap(Screens.GenericConfirm, "runButton");
                program.Reach(Screens.GenericError);
                Assert.Equal("The USB key is missing or not properly inserted", program.Run((f, c) => c.LastError));
                program.Tap(Screens.GenericError, "okButton");
                program.Reach(Screens.Tools);
                Directory.CreateDirectory(program.Instrument.Key);
                program.Tap(Screens.Tools, "exportLogButton");
                program.Reach(Screens.GenericConfirm);
                program.Tap(Screens.GenericConfirm, "runButton");
                program.Reach(Screens.GenericInfo);
                // Exported files are named after the instrument's serial number, and the log file
                // taken is the first one in the disk's log folder.
                string exported = Path.Combine(program.Instrument.Key, "IFC_Controller_Logs");
                Assert.Equal("critical\n", File.ReadAllText(Path.Combine(exported, "critical_IFC-0001.txt")));
                string log = Directory.GetFiles(Path.Combine(program.Instrument.Disk, "IFC/Log"))[0];
                Assert.True(File.Exists(Path.Combine(exported, Path.GetFileNameWithoutExtension(log) + "_IFC-0001.txt")));
            }
        }

        /// <summary>
        /// The program booted and logged in as its built-in technical support account (listed on the
        /// login screen after six touches of its hidden corner; password 000000), on the Tools screen.
        /// </summary>
        static RunningProgram AtTools(Action<Instrument> prepare)
        {
            // The prepare action is handed to the RunningProgram constructor.
            RunningProgram program = new RunningProgram(prepare);
            // If any step before the Tools screen fails, the booted program is disposed, and the
            // rethrow keeps the original exception.
            try
            {
                program.Tap(Screens.None, "userButton");
                program.Reach(Screens.UserLogin);
                program.LogInAsTechnicalSupport();
                program.Reach(Screens.EjectLoad, ScreenStates.Closed);
                program.Tap(Screens.None, "toolButton");
                program.Reach(Screens.Tools);
                return program;
            }
            catch
            {
                program.Dispose();
                throw;
            }
        }

        // What follows runs in the program's domain.

        /// <summary>The first control of one of the manual control screen's lists.</summary>
        static object ManualControl(RootForm form, string list)
        {
            // Reads the screen's named list and casts its first entry, which tests then cast to
            // the pressure or valve control.
            return ((IList)RunningProgram.Field(Screen(form, Screens.ManualControl), list))[0];
        }

        /// <summary>
        /// Tabs are laid out from TabShift with a TabShift gap after each tab, and the tap hits the
        /// middle of the wanted tab. Example: TabShift 4 and widths 60 and 70, index 1: x = 4 + 60
        /// + 4 = 68, then 68 + 35 = 103.
        /// </summary>
        static bool TapTab(RootForm form, Control tabs, int index)
        {
            FluidTabSelector selector = (FluidTabSelector)tabs;
            int x = selector.TabShift;
            for (int i = 0; i < index; i++)
                x += selector.Items[i].Width + selector.TabShift;
            return Tap(form, tabs, x + selector.Items[index].Width / 2, tabs.Height / 2);
        }

        /// <summary>Steps the hour up to the hour and AM/PM to the half (0 AM, 1 PM), then saves.</summary>
        static bool SetClock(RootForm form, int hour, int half)
        {
            // Each tap 2 pixels from a spinner's top steps its value, and the loops tap until the
            // value matches; the parity of ampm.Value selects the half.
            FluidUpDownSpinner hours = (FluidUpDownSpinner)Control(form, Screens.DateTime, "hour"), ampm = (FluidUpDownSpinner)Control(form, Screens.DateTime, "ampm");
            while (hours.Value != hour)
                Tap(form, hours, hours.Width / 2, 2);
            while (ampm.Value % 2 != half)
                Tap(form, ampm, ampm.Width / 2, 2);
            return Tap(form, Control(form, Screens.DateTime, "saveButton"), 2, 2);
        }

        static string Clock(RootForm form)
        {
            FluidUpDownSpinner ampm = (FluidUpDownSpinner)Control(form, Screens.DateTime, "ampm");
            // The hour value followed by the AM/PM text from the spinner's converter, in upper
            // case, such as "12 PM".
            return ((FluidUpDownSpinner)Control(form, Screens.DateTime, "hour")).Value + " " + ampm.ValueConverter.Convert(ampm.Value).ToUpperInvariant();
        }

        /// <summary>The script the synchronization step asks about, or null while it asks nothing.</summary>
        static string Asked(RootForm form)
        {
            // Both must hold, the skip button shown and the synchronization step being the current
            // screen; otherwise nothing is being asked.
            if (!Control(form, Screens.SynchronizationStep, "skipButton").Visible || (Screens)RunningProgram.Field(form, "currentScreen") != Screens.SynchronizationStep)
                return null;
            return Control(form, Screens.SynchronizationStep, "labelName").Text;
        }
    }
}
