using System;
using System.Collections;
using System.IO;
using System.Runtime.InteropServices;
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
            using (RunningProgram program = AtTools(null))
            {
                program.Run((f, c) => Tap(f, Screens.Tools, "settingButton"));
                Reach(program, Screens.Settings);
                program.Run((f, c) => Tap(f, Screens.Settings, "radioButtonEnableFullLogging") && Tap(f, Screens.Settings, "radioButtonEnableBarcode") && Tap(f, Screens.Settings, "saveButton"));
                Reach(program, Screens.Tools);
                Assert.Equal("VeryVerbose False", program.Run((f, c) =>
                {
                    c.IFC.LoadSoftwareConfiguration();
                    return global::Logger.Log.ActiveLog.Level + " " + c.SoftwareConfiguration.UseBarcode;
                }));

                // 12 AM is midnight and 12 PM noon, on saving and on showing the clock again.
                program.Run((f, c) => Tap(f, Screens.Tools, "changeDateTime"));
                Reach(program, Screens.DateTime);
                program.Run((f, c) => SetClock(f, 12, 0));
                Reach(program, Screens.Tools);
                Assert.Equal(0, program.Run((f, c) => DateTimeHelper.LocalTime.Hour));
                program.Run((f, c) => Tap(f, Screens.Tools, "changeDateTime"));
                Reach(program, Screens.DateTime);
                Assert.Equal("12 AM", program.Run((f, c) => Clock(f)));
                program.Run((f, c) => SetClock(f, 12, 1));
                Reach(program, Screens.Tools);
                Assert.Equal(12, program.Run((f, c) => DateTimeHelper.LocalTime.Hour));
                program.Run((f, c) => Tap(f, Screens.Tools, "changeDateTime"));
                Reach(program, Screens.DateTime);
                Assert.Equal("12 PM", program.Run((f, c) => Clock(f)));
                program.Run((f, c) => Tap(f, Screens.DateTime, "backButton"));
                Reach(program, Screens.Tools);

                program.Run((f, c) => Tap(f, Screens.Tools, "fluidButtonNetwork"));
                Reach(program, Screens.NetworkSettings);
                program.Run((f, c) => Tap(f, Screens.NetworkSettings, "editIPButton"));
                Until(program, (f, c) => KeyboardShown(f));
                Assert.Equal("The IP address must be four numbers from 0 to 255 separated by dots", program.Run((f, c) => Type(f, 7, "300.1.2")));
                program.Run((f, c) => Type(f, 7, "10.0.0.5"));
                Until(program, (f, c) => !KeyboardShown(f) && Control(f, Screens.NetworkSettings, "labelIPAddress").Text == "10.0.0.5");
                program.Run((f, c) => Tap(f, Screens.NetworkSettings, "editMaskButton"));
                Until(program, (f, c) => KeyboardShown(f));
                program.Run((f, c) => Type(f, 7, "255.255.255.0"));
                Until(program, (f, c) => !KeyboardShown(f) && Control(f, Screens.NetworkSettings, "labelMask").Text == "255.255.255.0");
                program.Run((f, c) => TapTab(f, Control(f, Screens.NetworkSettings, "tabSelector"), 1) && Tap(f, Screens.NetworkSettings, "editMailServerPort"));
                Until(program, (f, c) => KeyboardShown(f));
                program.Run((f, c) => Type(f, 1, "25"));
                Until(program, (f, c) => !KeyboardShown(f) && Control(f, Screens.NetworkSettings, "labelMailServerPort").Text == "25");
                Assert.Equal("SAVE & REBOOT", program.Run((f, c) => Control(f, Screens.NetworkSettings, "saveButton").Text));
                Assert.Contains("reboot requested", Stderr(() => program.Run((f, c) => Tap(f, Screens.NetworkSettings, "saveButton"))));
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
                program.Run((f, c) => Tap(f, Screens.Tools, "manualButton"));
                Reach(program, Screens.GenericConfirm);
                program.Run((f, c) => Tap(f, Screens.GenericConfirm, "runButton"));
                Reach(program, Screens.ManualControl);
                program.Run((f, c) => Tap(f, (Control)RunningProgram.Field(ManualControl(f, "pressureControls"), "setButton")));
                Until(program, (f, c) => KeyboardShown(f));
                program.Run((f, c) => Type(f, 0, "25"));
                program.Run((f, c) => TapTab(f, Control(f, Screens.ManualControl, "tabSelector"), 1) && Tap(f, (Control)RunningProgram.Field(ManualControl(f, "valveControls"), "radioButtonOn")));
                Until(program, (f, c) => !KeyboardShown(f) && ((SinglePressureControl)ManualControl(f, "pressureControls")).Pressure == 25);
                Assert.Equal("Regulator1 AccuIsolation On", program.Run((f, c) =>
                    ((SinglePressureControl)ManualControl(f, "pressureControls")).PressureName + " " + ((SingleValveControl)ManualControl(f, "valveControls")).ValveName + " " + ((SingleValveControl)ManualControl(f, "valveControls")).State));

                program.Run((f, c) => TapTab(f, Control(f, Screens.ManualControl, "tabSelector"), 2) && Tap(f, Screens.ManualControl, "fluidButtonExitManualMode"));
                Reach(program, Screens.EjectLoad, ScreenStates.Closed);

                program.Run((f, c) => Tap(f, Screens.None, "toolButton"));
                Reach(program, Screens.Tools);
                program.Run((f, c) => Tap(f, Screens.Tools, "cleanButton"));
                Reach(program, Screens.SystemPurgeInstructions);
                program.Run((f, c) => Tap(f, Screens.SystemPurgeInstructions, "cancelButton"));
                Reach(program, Screens.EjectLoad, ScreenStates.Ejected);
            }
        }

        [Fact]
        public void ScriptsComeFromAndGoToTheUsbKeyAndLogsAreExported()
        {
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
                string disk = Path.Combine(program.Instrument.Disk, "IFC/Scripts"), key = Path.Combine(program.Instrument.Key, "Scripts");
                program.Run((f, c) => Tap(f, Screens.Tools, "scriptButton"));
                Reach(program, Screens.ManageScripts, ScreenStates.ManageScripts);
                program.Run((f, c) => Tap(f, Screens.ManageScripts, "addScriptButton"));
                Reach(program, Screens.ManageScripts, ScreenStates.AddScripts);
                // Only the script missing here is added: the key's copies of the others are older.
                program.Run((f, c) => Tap(f, Screens.ManageScripts, "synchronizeButton"));
                Reach(program, Screens.GenericInfo);
                program.Run((f, c) => Tap(f, Screens.GenericInfo, "okButton"));
                Reach(program, Screens.ManageScripts, ScreenStates.ManageScripts);
                Assert.Equal("chip_run hold_run empty_self_test key_test self_cleaning self_test", program.Run((f, c) => Listed(f)));
                Assert.Equal("// older\n", File.ReadAllText(Path.Combine(key, "self_test.txt")));

                // Renamed (an empty name refused) and deleted from its screen.
                program.Run((f, c) => TapItem(f, 3));
                Reach(program, Screens.EditScript);
                program.Run((f, c) => Tap(f, Screens.EditScript, "nameButton"));
                Until(program, (f, c) => KeyboardShown(f));
                Assert.Equal("The script name is empty", program.Run((f, c) => Type(f, 8, "")));
                program.Run((f, c) => Type(f, 0, "renamed"));
                Until(program, (f, c) => !KeyboardShown(f) && Control(f, Screens.EditScript, "labelName").Text == "renamed");
                Assert.True(File.Exists(Path.Combine(disk, "renamed.txt")) && !File.Exists(Path.Combine(disk, "key_test.txt")));
                program.Run((f, c) => Tap(f, Screens.EditScript, "deleteScriptButton"));
                Reach(program, Screens.GenericConfirm);
                program.Run((f, c) => Tap(f, Screens.GenericConfirm, "runButton"));
                Reach(program, Screens.ManageScripts, ScreenStates.ManageScripts);
                Assert.Equal("chip_run hold_run empty_self_test self_cleaning self_test", program.Run((f, c) => Listed(f)));
                Assert.False(File.Exists(Path.Combine(disk, "renamed.txt")));

                // Copied to the key: the ones it lacks without a question, the older copies each asked
                // for (self_cleaning skipped, self_test copied).
                program.Run((f, c) => Tap(f, Screens.ManageScripts, "synchronizeButton"));
                Reach(program, Screens.ManageScripts, ScreenStates.CopyScripts);
                program.Run((f, c) => Tap(f, Screens.ManageScripts, "synchronizeButton"));
                Until(program, (f, c) => Asked(f) == "self_cleaning");
                program.Run((f, c) => Tap(f, Screens.SynchronizationStep, "skipButton"));
                Until(program, (f, c) => Asked(f) == "self_test");
                program.Run((f, c) => Tap(f, Screens.SynchronizationStep, "copyButton"));
                Reach(program, Screens.GenericInfo);
                Assert.Equal(File.ReadAllText(Path.Combine(disk, "empty_self_test.txt")), File.ReadAllText(Path.Combine(key, "empty_self_test.txt")));
                Assert.Equal(File.ReadAllText(Path.Combine(disk, "self_test.txt")), File.ReadAllText(Path.Combine(key, "self_test.txt")));
                Assert.Equal("// older\n", File.ReadAllText(Path.Combine(key, "self_cleaning.txt")));
                program.Run((f, c) => Tap(f, Screens.GenericInfo, "okButton"));
                Reach(program, Screens.ManageScripts, ScreenStates.ManageScripts);
                program.Run((f, c) => Tap(f, Screens.ManageScripts, "backButton"));
                Reach(program, Screens.Tools);

                // Without the key the export reports it; with the key in, the logs and critical.txt
                // are copied, named after the instrument's serial number.
                Directory.Delete(program.Instrument.Key, true);
                program.Run((f, c) => Tap(f, Screens.Tools, "exportLogButton"));
                Reach(program, Screens.GenericConfirm);
                program.Run((f, c) => Tap(f, Screens.GenericConfirm, "runButton"));
                Reach(program, Screens.GenericError);
                Assert.Equal("The USB key is missing or not properly inserted", program.Run((f, c) => c.LastError));
                program.Run((f, c) => Tap(f, Screens.GenericError, "okButton"));
                Reach(program, Screens.Tools);
                Directory.CreateDirectory(program.Instrument.Key);
                program.Run((f, c) => Tap(f, Screens.Tools, "exportLogButton"));
                Reach(program, Screens.GenericConfirm);
                program.Run((f, c) => Tap(f, Screens.GenericConfirm, "runButton"));
                Reach(program, Screens.GenericInfo);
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
            RunningProgram program = new RunningProgram(prepare);
            try
            {
                program.Run((f, c) => Tap(f, Screens.None, "userButton"));
                Reach(program, Screens.UserLogin);
                program.Run((f, c) =>
                {
                    for (int i = 0; i < 6; i++)
                        Tap(f, Screens.UserLogin, "panelSecret");
                    return TapItem(f, Control(f, Screens.UserLogin, "userList"), 0);
                });
                Until(program, (f, c) => KeyboardShown(f));
                program.Run((f, c) => Type(f, 0, "000000"));
                Reach(program, Screens.EjectLoad, ScreenStates.Closed);
                Until(program, (f, c) => Control(f, Screens.None, "toolButton").Visible);
                program.Run((f, c) => Tap(f, Screens.None, "toolButton"));
                Reach(program, Screens.Tools);
                return program;
            }
            catch
            {
                program.Dispose();
                throw;
            }
        }

        static void Reach(RunningProgram program, Screens screen, ScreenStates state = ScreenStates.None)
        {
            string reached = program.WaitFor(screen, state, 15);
            Assert.True(reached.StartsWith(screen + " ") && (state == ScreenStates.None || reached == screen + " " + state), reached);
            // The screen is shown by the switch that set it, on the form's thread.
            program.Run((f, c) => (bool)f.Invoke((Func<bool>)delegate { return true; }));
        }

        static void Until(RunningProgram program, Func<RootForm, IFCApplication.AppContext, bool> condition)
        {
            for (DateTime end = DateTime.Now.AddSeconds(15); !program.Run(condition); Thread.Sleep(100))
                Assert.True(DateTime.Now < end, "The program did not reach the expected state");
        }

        // What follows runs in the program's domain.

        /// <summary>A control of a screen, or of the form for Screens.None, by its field name.</summary>
        static Control Control(RootForm form, Screens screen, string name)
        {
            return (Control)RunningProgram.Field(screen == Screens.None ? form : Screen(form, screen), name);
        }

        /// <summary>The first control of one of the manual control screen's lists.</summary>
        static object ManualControl(RootForm form, string list)
        {
            return ((IList)RunningProgram.Field(Screen(form, Screens.ManualControl), list))[0];
        }

        static bool Tap(RootForm form, Screens screen, string name)
        {
            return Tap(form, Control(form, screen, name));
        }

        static bool Tap(RootForm form, Control control)
        {
            return Tap(form, control, control.Width / 2, control.Height / 2);
        }

        static bool Tap(RootForm form, Control control, int x, int y)
        {
            return RunningProgram.Tap(form, control, x, y);
        }

        static bool TapTab(RootForm form, Control tabs, int index)
        {
            FluidTabSelector selector = (FluidTabSelector)tabs;
            int x = selector.TabShift;
            for (int i = 0; i < index; i++)
                x += selector.Items[i].Width + selector.TabShift;
            return Tap(form, tabs, x + selector.Items[index].Width / 2, tabs.Height / 2);
        }

        /// <summary>Taps the item of a paged list's first page at that place.</summary>
        static bool TapItem(RootForm form, Control list, int slot)
        {
            return TapCell(form, (FluidPagedList)list, slot);
        }

        static bool TapItem(RootForm form, int slot)
        {
            return TapItem(form, Control(form, Screens.ManageScripts, "scriptList"), slot);
        }

        static Control Keyboard(RootForm form)
        {
            return Control(form, Screens.None, "keyboard");
        }

        static bool KeyboardShown(RootForm form)
        {
            return (bool)form.Invoke((Func<bool>)delegate { return form.Controls.Contains(Keyboard(form)); });
        }

        /// <summary>Taps DEL so many times, the keys of the text, then OK; returns the keyboard's error.</summary>
        static string Type(RootForm form, int deletes, string text)
        {
            Control keyboard = Keyboard(form);
            for (int i = 0; i < deletes + text.Length; i++)
            {
                string key = i < deletes ? "DEL" : text[i - deletes].ToString();
                foreach (Control c in keyboard.Controls)
                {
                    if (key.Equals(c.Tag))
                    {
                        Tap(form, c);
                        break;
                    }
                }
            }
            Tap(form, (Control)RunningProgram.Field(keyboard, "okButton"));
            return (string)RunningProgram.Field(keyboard, "errorText");
        }

        /// <summary>Steps the hour up to the hour and AM/PM to the half (0 AM, 1 PM), then saves.</summary>
        static bool SetClock(RootForm form, int hour, int half)
        {
            FluidUpDownSpinner hours = (FluidUpDownSpinner)Control(form, Screens.DateTime, "hour"), ampm = (FluidUpDownSpinner)Control(form, Screens.DateTime, "ampm");
            while (hours.Value != hour)
                Tap(form, hours, hours.Width / 2, 2);
            while (ampm.Value % 2 != half)
                Tap(form, ampm, ampm.Width / 2, 2);
            return Tap(form, Screens.DateTime, "saveButton");
        }

        static string Clock(RootForm form)
        {
            FluidUpDownSpinner ampm = (FluidUpDownSpinner)Control(form, Screens.DateTime, "ampm");
            return ((FluidUpDownSpinner)Control(form, Screens.DateTime, "hour")).Value + " " + ampm.ValueConverter.Convert(ampm.Value).ToUpperInvariant();
        }

        static string Listed(RootForm form)
        {
            string names = "";
            foreach (Script script in ((FluidPagedList)Control(form, Screens.ManageScripts, "scriptList")).Items)
                names += (names.Length > 0 ? " " : "") + script.Name;
            return names;
        }

        /// <summary>The script the synchronization step asks about, or null while it asks nothing.</summary>
        static string Asked(RootForm form)
        {
            if (!Control(form, Screens.SynchronizationStep, "skipButton").Visible || (Screens)RunningProgram.Field(form, "currentScreen") != Screens.SynchronizationStep)
                return null;
            return Control(form, Screens.SynchronizationStep, "labelName").Text;
        }

        [DllImport("libc")]
        static extern int dup(int fd);
        [DllImport("libc")]
        static extern int dup2(int fd, int to);
        [DllImport("libc")]
        static extern int open(string path, int flags, int mode);
        [DllImport("libc")]
        static extern int close(int fd);

        /// <summary>
        /// Runs the action with this process's stderr, where the coredll stand-in records a reboot
        /// request, going to a file; returns what was written.
        /// </summary>
        static string Stderr(Action action)
        {
            string path = Path.GetTempFileName();
            int file = open(path, 1 | 64 | 512, 420), saved = dup(2);
            dup2(file, 2);
            try
            {
                action();
            }
            finally
            {
                dup2(saved, 2);
                close(saved);
                close(file);
            }
            string written = File.ReadAllText(path);
            File.Delete(path);
            return written;
        }
    }
}
