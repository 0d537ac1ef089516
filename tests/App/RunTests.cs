using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Serialization;
using IFCApplication;
using MobileUI;
using Tests.Boot;
using Tests.MobileUI;
using static Tests.App.RunningProgram;
using Xunit;

namespace Tests.App
{
    /// <summary>
    /// The chip and script-run jobs in simulation, from the home screen, through the program's
    /// own buttons (tapped on the form's thread) and the shipped scripts.
    /// </summary>
    public class RunTests
    {
        RunningProgram program;

        /// <summary>A user without a password who asked for a mail at the end of each run.</summary>
        static void AddLabUser(Instrument instrument)
        {
            User lab = new User();
            lab.Type = UserType.Normal;
            lab.Name = "Lab";
            lab.Password = "";
            lab.EmailNotification = "lab@instrument.test";
            Directory.CreateDirectory(Path.Combine(instrument.Disk, "IFC/Users"));
            using (StreamWriter writer = File.CreateText(Path.Combine(instrument.Disk, "IFC/Users/user_lab.txt")))
                new XmlSerializer(typeof(User)).Serialize(writer, lab);
        }

        void Reach(Screens screen, ScreenStates state = ScreenStates.None, int seconds = 15)
        {
            string reached = program.WaitFor(screen, state, seconds);
            Assert.StartsWith(screen + " " + (state == ScreenStates.None ? "" : state.ToString()), reached);
        }

        /// <summary>Taps the control (a field of the screen) once it is shown with that text (any text when null).</summary>
        void Tap(Screens screen, string control, string text = null)
        {
            Shown(screen, control, text, true);
        }

        /// <summary>Waits until the control (a field of the screen) is shown with that text; taps it when asked.</summary>
        void Shown(Screens screen, string control, string text, bool tap = false)
        {
            for (DateTime end = DateTime.Now.AddSeconds(10); ; Thread.Sleep(100))
            {
                if (program.Run((f, c, a) => Current(f, (Screens)a[0]) && TapWhenShown(f, (Control)RunningProgram.Field(Screen(f, (Screens)a[0]), (string)a[1]), (string)a[2], (bool)a[3]), new object[] { screen, control, text, tap }))
                    return;
                Assert.True(DateTime.Now < end, screen + "." + control + " was not shown" + (text == null ? "" : " as " + text));
            }
        }

        /// <summary>Taps the item of that name in the list (a field of the screen) once it is listed.</summary>
        void TapItem(Screens screen, string list, string name)
        {
            for (DateTime end = DateTime.Now.AddSeconds(10); ; Thread.Sleep(100))
            {
                if (program.Run((f, c, a) => Current(f, (Screens)a[0]) && TapListed(f, (FluidPagedList)RunningProgram.Field(Screen(f, (Screens)a[0]), (string)a[1]), (string)a[2]), new object[] { screen, list, name }))
                    return;
                Assert.True(DateTime.Now < end, name + " was not listed");
            }
        }

        /// <summary>Types on the on-screen keyboard once it is shown, then presses its OK key (labelled ok).</summary>
        void Type(string text, string ok)
        {
            foreach (char key in text + "\n")
                for (DateTime end = DateTime.Now.AddSeconds(10); !program.Run((f, c, k) => ((Control)RunningProgram.Field(f, "keyboard")).Parent == f && TapWhenShown(f, Key((Control)RunningProgram.Field(f, "keyboard"), k), null, true), key == '\n' ? ok : key.ToString()); Thread.Sleep(100))
                    Assert.True(DateTime.Now < end, "The keyboard's " + key + " was not shown");
        }

        /// <summary>Waits until the condition (a lambda that captures nothing) holds in the program.</summary>
        void Until(Func<RootForm, IFCApplication.AppContext, bool> condition, string what)
        {
            for (DateTime end = DateTime.Now.AddSeconds(10); !program.Run(condition); Thread.Sleep(100))
                Assert.True(DateTime.Now < end, what);
        }

        /// <summary>Waits until the running screen shows the run status (its buttons are then set for it).</summary>
        void Shows(ScriptRunStatus status)
        {
            for (DateTime end = DateTime.Now.AddSeconds(10); !program.Run((f, c, a) => a.Equals(RunningProgram.Field(Screen(f, Screens.ExperimentRunning), "lastStatus")), status); Thread.Sleep(100))
                Assert.True(DateTime.Now < end, "The run did not show " + status);
        }

        /// <summary>The names listed once the list is filled.</summary>
        string[] Listed(Screens screen, string list)
        {
            string[] names;
            for (DateTime end = DateTime.Now.AddSeconds(5); (names = program.Run((f, c, a) => Names((FluidPagedList)RunningProgram.Field(Screen(f, (Screens)a[0]), (string)a[1])), new object[] { screen, list })).Length == 0 && DateTime.Now < end; Thread.Sleep(100))
            {
            }
            return names;
        }

        static bool Current(RootForm form, Screens screen)
        {
            return (Screens)RunningProgram.Field(form, "currentScreen") == screen;
        }

        static Control Key(Control keyboard, string text)
        {
            foreach (Control key in keyboard.Controls)
                if (key.Text == text)
                    return key;
            return null;
        }

        static bool TapWhenShown(RootForm form, Control control, string text, bool tap)
        {
            return (bool)form.Invoke((Func<bool>)delegate
            {
                if (control == null || !control.Visible || !control.Enabled || (text != null && control.Text != text))
                    return false;
                if (tap)
                    Touch.Tap(control, 5, 5);
                return true;
            });
        }

        static string[] Names(FluidPagedList list)
        {
            List<string> names = new List<string>();
            foreach (object item in list.Items)
                names.Add((string)item.GetType().GetProperty("Name").GetValue(item, null));
            return names.ToArray();
        }

        /// <summary>Taps the middle of the item's cell (it must be on the first page).</summary>
        static bool TapListed(RootForm form, FluidPagedList list, string name)
        {
            int index = (int)form.Invoke((Func<int>)(() => list.Visible ? Array.IndexOf(Names(list), name) : -1));
            return index >= 0 && TapCell(form, list, index);
        }

        /// <summary>EJECT, then LOAD CHIP on the home screen, to the script list.</summary>
        void EjectAndLoad()
        {
            Tap(Screens.EjectLoad, "secondButton", "EJECT");
            Reach(Screens.EjectLoad, ScreenStates.Ejected);
            Tap(Screens.EjectLoad, "secondButton", "LOAD CHIP");
        }

        /// <summary>
        /// A plain SMTP server on port 25 of a loopback address of its own (the tests run as root,
        /// as the instrument's own programs): it takes one mail and keeps what was sent.
        /// </summary>
        sealed class MailServer : IDisposable
        {
            public readonly string Address = "127.25." + new Random().Next(1, 255) + "." + new Random().Next(1, 255);
            readonly TcpListener listener;
            readonly ManualResetEvent received = new ManualResetEvent(false);
            string mail;

            public MailServer()
            {
                listener = new TcpListener(IPAddress.Parse(Address), 25);
                listener.Start();
                new Thread(() =>
                {
                    TcpClient client;
                    try { client = listener.AcceptTcpClient(); }
                    catch (SocketException) { return; }
                    using (client)
                    using (StreamReader reader = new StreamReader(client.GetStream(), Encoding.ASCII))
                    using (StreamWriter writer = new StreamWriter(client.GetStream(), Encoding.ASCII) { NewLine = "\r\n", AutoFlush = true })
                    {
                        StringBuilder text = new StringBuilder();
                        writer.WriteLine("220 test");
                        for (string line; (line = reader.ReadLine()) != null;)
                        {
                            text.AppendLine(line);
                            string command = line.Split(' ')[0].ToUpperInvariant();
                            if (command == "DATA")
                            {
                                writer.WriteLine("354 go on");
                                while ((line = reader.ReadLine()) != null && line != ".")
                                    text.AppendLine(line);
                            }
                            if (command == "QUIT")
                                break;
                            writer.WriteLine(command == "QUIT" ? "221 bye" : "250 ok");
                        }
                        mail = text.ToString();
                        received.Set();
                    }
                }) { IsBackground = true }.Start();
            }

            /// <summary>The mail's SMTP exchange, or null when none came in that time.</summary>
            public string Mail(int seconds)
            {
                return received.WaitOne(seconds * 1000) ? mail : null;
            }

            public void Dispose()
            {
                listener.Stop();
            }
        }

        [Fact]
        public void ALoadedChipRunsAScriptToTheRunCompleteScreenAndTheUserGetsAMail()
        {
            using (MailServer server = new MailServer())
            using (program = new RunningProgram(instrument =>
            {
                AddLabUser(instrument);
                string network = Path.Combine(instrument.Disk, "IFC/Configuration/NetworkConfig.xml");
                File.WriteAllText(network, File.ReadAllText(network).Replace("<MailServerPort>0</MailServerPort>",
                    "<MailServerAddress>" + server.Address + "</MailServerAddress><MailServerFrom>ifc@instrument.test</MailServerFrom><MailServerPort>25</MailServerPort>"));
            }))
            {
                EjectAndLoad();
                Reach(Screens.ExperimentSelection);
                // The system scripts are hidden; the simulated chip's barcode fits hold_run's prefix.
                Assert.Equal(new[] { "chip_run", "hold_run" }, Listed(Screens.ExperimentSelection, "scriptList"));
                TapItem(Screens.ExperimentSelection, "scriptList", "chip_run");
                Reach(Screens.UserLogin);
                TapItem(Screens.UserLogin, "userList", "Lab");
                Reach(Screens.RunScriptConfirm);
                Tap(Screens.RunScriptConfirm, "runButton");
                Reach(Screens.ExperimentRunning);
                // The estimate, from the script run without time: three sleeps of 2 s.
                double estimate = program.Run((f, c) => (c.ScriptEndTime - c.ScriptStartTime).TotalSeconds);
                Assert.InRange(estimate, 5, 9);
                Until((f, c) => ((RunningScriptPanel)RunningProgram.Field(Screen(f, Screens.ExperimentRunning), "runningScriptPanel1")).StepBitmap != null, "No step bitmap was shown");

                Reach(Screens.RunComplete, ScreenStates.None, 25);
                Assert.Equal(new[] { "The chip held pressure" }, program.Run((f, c) => c.ScriptMessages.ToArray()));
                Assert.Equal(1, Instrument.Get(RunningProgram.Key, "ScriptRunCount"));
                string mail = server.Mail(10);
                Assert.Contains("RCPT TO:<lab@instrument.test>", mail);
                Assert.Contains("Script chip_run just finished on chip 1601555555", mail);
                Tap(Screens.RunComplete, "okButton");
                Reach(Screens.EjectLoad, ScreenStates.Closed);
            }
        }

        [Fact]
        public void TechnicalSupportPausesResumesAndAbortsARunButCannotPauseAScriptThatDisablesIt()
        {
            using (program = new RunningProgram())
            {
                EjectAndLoad();
                TapItem(Screens.ExperimentSelection, "scriptList", "chip_run");
                Reach(Screens.UserLogin);
                // Technical support is listed after six taps on the hidden corner.
                for (int i = 0; i < 6; i++)
                    Tap(Screens.UserLogin, "panelSecret");
                TapItem(Screens.UserLogin, "userList", "Technical Support");
                Type("000000", "LOGIN");
                Tap(Screens.RunScriptConfirm, "runButton");

                Shows(ScriptRunStatus.Running);
                Tap(Screens.ExperimentRunning, "fluidButtonPause", "PAUSE");
                Shows(ScriptRunStatus.Paused);
                Tap(Screens.ExperimentRunning, "fluidButtonPause", "RESUME");
                Shows(ScriptRunStatus.Running);
                Tap(Screens.ExperimentRunning, "fluidButtonAbort", "ABORT");
                Tap(Screens.GenericConfirm, "runButton", "ABORT");
                Reach(Screens.ExperimentSelection);
                // Aborted before its last step.
                Assert.NotEqual("Vent", program.Run((f, c) => c.CurrentScriptStepDescription.Name));

                // hold_run disables pause: no PAUSE, and an abort waits for its end.
                TapItem(Screens.ExperimentSelection, "scriptList", "hold_run");
                Tap(Screens.RunScriptConfirm, "runButton");
                Shows(ScriptRunStatus.Running);
                Tap(Screens.ExperimentRunning, "fluidButtonAbort", "ABORT");
                Assert.False(program.Run((f, c) => ((Control)RunningProgram.Field(Screen(f, Screens.ExperimentRunning), "fluidButtonPause")).Visible));
                Tap(Screens.GenericConfirm, "runButton", "ABORT");
                Reach(Screens.ExperimentSelection, ScreenStates.None, 20);
                Assert.Equal(new[] { "The chip was held for 3 seconds" }, program.Run((f, c) => c.ScriptMessages.ToArray()));
                Assert.Equal(2, Instrument.Get(RunningProgram.Key, "ScriptRunCount"));
            }
        }
        [Fact]
        public void AnUnreadBarcodeIsEnteredByHandOrSkippedAndTheEmptyTrayCloses()
        {
            using (program = new RunningProgram())
            {
                Tap(Screens.EjectLoad, "secondButton", "EJECT");
                Reach(Screens.EjectLoad, ScreenStates.Ejected);
                program.Run((f, c) => ((IFCSimulation)c.IFC).SimulatedBarcode = null);
                Tap(Screens.EjectLoad, "secondButton", "LOAD CHIP");
                Reach(Screens.LoadBarcodeError);

                // The entry must have 10 digits; a chip of type 113 does not fit hold_run's prefix 16.
                Tap(Screens.LoadBarcodeError, "editBarcode");
                Type("113", "LOAD");
                Type("0000001", "LOAD");
                Reach(Screens.ExperimentSelection);
                Assert.Equal("1130000001", program.Run((f, c) => c.CurrentBarcode));
                Assert.Equal(new[] { "chip_run" }, Listed(Screens.ExperimentSelection, "scriptList"));

                Tap(Screens.ExperimentSelection, "fluidButtonEject");
                Reach(Screens.EjectLoad, ScreenStates.Ejected);
                Tap(Screens.EjectLoad, "secondButton", "LOAD CHIP");
                Tap(Screens.LoadBarcodeError, "skipButton");
                Reach(Screens.ExperimentSelection);
                Assert.Null(program.Run((f, c) => c.CurrentBarcode));
                Assert.Equal(new[] { "chip_run", "hold_run" }, Listed(Screens.ExperimentSelection, "scriptList"));

                // The simulated tray always holds a chip when out; CLOSE TRAY queues Close when it is empty.
                Tap(Screens.ExperimentSelection, "fluidButtonEject");
                Reach(Screens.EjectLoad, ScreenStates.Ejected);
                program.Run((f, c) => { c.Executor.QueueEvent(IFCEvents.Close); return true; });
                Reach(Screens.EjectLoad, ScreenStates.Closed);
            }
        }

        [Fact]
        public void TheCleaningWizardPurgesAndResetsTheCountsAndAChipWithRFIDShowsItsStatusAndItsScripts()
        {
            using (program = new RunningProgram(instrument =>
            {
                AddLabUser(instrument);
                Instrument.Set(RunningProgram.Key, "ScriptRunCountSinceLastCleaning", 100);
                Instrument.Set(RunningProgram.Key, "ScriptRunCountSinceLastPurging", 100);
                string scripts = Path.Combine(instrument.Disk, "IFC/Scripts");
                File.WriteAllText(Path.Combine(scripts, "self_cleaning.txt"), "= main() {\n    asyncresult op = ifc.BeginSleep(0, 1);\n    while (!op.IsCompleted()) {\n    }\n}\n");
                File.WriteAllText(Path.Combine(scripts, "broken.txt"), "// DisplayOrder: 1\n= main() {\n    ifc.SetStep(\"Prime\", \"\", 0)\n}\n");
                string hardware = Path.Combine(instrument.Disk, "IFC/Configuration/HardwareConfig.xml");
                File.WriteAllText(hardware, File.ReadAllText(hardware).Replace("</HardwareConfiguration>", Rfid + "</HardwareConfiguration>"));
            }))
            {
                Shown(Screens.EjectLoad, "labelCleaning", "Interface Plate and System Cleaning Required");
                Tap(Screens.EjectLoad, "ButtonClean");
                // The purge starts once the plate is seen on the ejected tray.
                for (DateTime end = DateTime.Now.AddSeconds(5); !program.Run((f, c) => c.IsPlateIn) && DateTime.Now < end; Thread.Sleep(100))
                {
                }
                Tap(Screens.SystemPurgeInstructions, "startButton");
                Reach(Screens.ExperimentRunning);
                Tap(Screens.InterfacePlateCleaningInstructions, "doneButton");
                Reach(Screens.EjectLoad, ScreenStates.Ejected);
                Assert.Equal(0, Instrument.Get(RunningProgram.Key, "ScriptRunCountSinceLastPurging"));
                Assert.Equal(0, Instrument.Get(RunningProgram.Key, "ScriptRunCountSinceLastCleaning"));

                // A new chip, not primed: its first script is the one of display order 1.
                Tap(Screens.EjectLoad, "secondButton", "LOAD CHIP");
                Reach(Screens.LoadChipStatus);
                Assert.Equal("1601555555", program.Run((f, c) => c.CurrentChipStatus.Serials));
                Assert.False(program.Run((f, c) => c.CurrentChipStatus.IsPrimed));
                Tap(Screens.LoadChipStatus, "fluidButtonContinue");
                Reach(Screens.ExperimentSelection);
                Assert.Equal(1, program.Run((f, c) => c.CurrentChipStatus.ScriptIndex));
                Assert.Equal(new[] { "broken", "chip_run" }, Listed(Screens.ExperimentSelection, "scriptList"));

                TapItem(Screens.ExperimentSelection, "scriptList", "broken");
                TapItem(Screens.UserLogin, "userList", "Lab");
                Tap(Screens.RunScriptConfirm, "runButton");
                // The load error is shown on the generic error screen, titled as a script error.
                Reach(Screens.GenericError);
                Assert.Equal("This script appears to be invalid or corrupted", program.Run((f, c) => c.LastErrorTitle));
                Tap(Screens.GenericError, "okButton");
                Reach(Screens.ExperimentSelection);
            }
        }

        /// <summary>
        /// An RFID reader whose chip memory holds the chip's state in one checked word (prime, load,
        /// wash count and limit, wash step) and its serial and expiry date in blocks of digits.
        /// </summary>
        const string Rfid = "<RFID><Name>RFID</Name><CRCBlock><RecordSegments>" +
            "<RFIDRecordSegment><Name>Prime</Name><StartBit>0</StartBit><Length>1</Length></RFIDRecordSegment>" +
            "<RFIDRecordSegment><Name>Load Mix</Name><StartBit>1</StartBit><Length>1</Length></RFIDRecordSegment>" +
            "<RFIDRecordSegment><Name>CurrentWashCycle</Name><StartBit>2</StartBit><Length>4</Length></RFIDRecordSegment>" +
            "<RFIDRecordSegment><Name>MaxWashCyclesAllowed</Name><StartBit>6</StartBit><Length>4</Length></RFIDRecordSegment>" +
            "<RFIDRecordSegment><Name>WashStep</Name><StartBit>10</StartBit><Length>3</Length></RFIDRecordSegment>" +
            "</RecordSegments></CRCBlock><RecordBlocks>" +
            "<RFIDRecordBlock><Name>Serials</Name><WordLength>3</WordLength><BitsPerUnit>4</BitsPerUnit><NumOfUnits>10</NumOfUnits><StartWord>0</StartWord></RFIDRecordBlock>" +
            "<RFIDRecordBlock><Name>ExpireDate</Name><WordLength>2</WordLength><BitsPerUnit>4</BitsPerUnit><NumOfUnits>8</NumOfUnits><StartWord>3</StartWord></RFIDRecordBlock>" +
            "</RecordBlocks></RFID>";
    }
}
