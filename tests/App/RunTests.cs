/*
 * End-to-end tests that start the IFC program with a prepared instrument disk and drive it only
 * through its own screens. Each test builds a RunningProgram, passing a setup action that edits
 * that instrument's configuration, users and scripts before the program starts. It then taps
 * buttons or list items and waits for screens, screen states or conditions read from the form and
 * the application context. Run counters are read back from the registry through Instrument.Get
 * under RunningProgram.Key. The mail and Topaz tests also start a small server on a loopback
 * address, so the program talks to a local service.
 */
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
        /// <summary>
        /// Assigned by each test's using statement, so EjectAndLoad, Shows and Port1IsOpen's
        /// callers act on the program of the test now running.
        /// </summary>
        RunningProgram program;

        /// <summary>A user without a password who asked for a mail at the end of each run.</summary>
        static void AddLabUser(Instrument instrument)
        {
            // Its EmailNotification address is the one the first test expects to find in the
            // mail's RCPT TO line.
            User lab = new User();
            lab.Type = UserType.Normal;
            lab.Name = "Lab";
            lab.Password = "";
            lab.EmailNotification = "lab@instrument.test";
            // The Users folder may not exist on a fresh disk, and File.CreateText throws when the
            // folder is missing, so it is created first.
            Directory.CreateDirectory(Path.Combine(instrument.Disk, "IFC/Users"));
            using (StreamWriter writer = File.CreateText(Path.Combine(instrument.Disk, "IFC/Users/user_lab.txt")))
                new XmlSerializer(typeof(User)).Serialize(writer, lab);
        }

        /// <summary>EJECT, then LOAD CHIP on the home screen.</summary>
        void EjectAndLoad()
        {
            // The same secondButton serves both steps; waiting for the Ejected state in between
            // makes the second tap find it offering LOAD CHIP rather than EJECT.
            program.Tap(Screens.EjectLoad, "secondButton", "EJECT");
            program.Reach(Screens.EjectLoad, ScreenStates.Ejected);
            program.Tap(Screens.EjectLoad, "secondButton", "LOAD CHIP");
        }

        /// <summary>Waits until the running screen shows the run status (its buttons are then set for it).</summary>
        void Shows(ScriptRunStatus status)
        {
            // Reads the running screen's private lastStatus through RunningProgram.Field and
            // compares it with status, failing with the given message if the two do not match
            // within 10.
            program.Until((f, c, a) => a.Equals(RunningProgram.Field(Screen(f, Screens.ExperimentRunning), "lastStatus")), status, "The run did not show " + status, 10);
        }

        /// <summary>
        /// A plain SMTP server on port 25 of a loopback address of its own (the tests run as root,
        /// as the instrument's own programs): it takes one mail and keeps what was sent.
        /// </summary>
        sealed class MailServer : IDisposable
        {
            /// <summary>
            /// Listening on an address of its own lets port 25 be bound without meeting any other
            /// listener on that port.
            /// </summary>
            public readonly string Address = LoopbackAddress();
            readonly TcpListener listener;
            /// <summary>
            /// Set once the exchange has ended; Mail waits on it, so mail is only read after the
            /// thread has stored it.
            /// </summary>
            readonly ManualResetEvent received = new ManualResetEvent(false);
            string mail;

            public MailServer()
            {
                listener = new TcpListener(IPAddress.Parse(Address), 25);
                listener.Start();
                // A single background thread takes exactly one client; IsBackground keeps it from
                // holding the test process open if no mail ever comes.
                new Thread(() =>
                {
                    TcpClient client;
                    // Dispose stops the listener, which makes a pending AcceptTcpClient throw
                    // SocketException; the thread then ends without storing a mail.
                    try { client = listener.AcceptTcpClient(); }
                    catch (SocketException) { return; }
                    using (client)
                    using (StreamReader reader = new StreamReader(client.GetStream(), Encoding.ASCII))
                    using (StreamWriter writer = new StreamWriter(client.GetStream(), Encoding.ASCII) { NewLine = "\r\n", AutoFlush = true })
                    {
                        StringBuilder text = new StringBuilder();
                        // The client waits for this 220 greeting before it sends its first
                        // command.
                        writer.WriteLine("220 test");
                        // The loop records every line the client sends and ends at QUIT or when
                        // the client closes the connection.
                        for (string line; (line = reader.ReadLine()) != null;)
                        {
                            text.AppendLine(line);
                            string command = line.Split(' ')[0].ToUpperInvariant();
                            if (command == "DATA")
                            {
                                // After 354 the message body is taken line by line up to the lone
                                // "." that ends it; the dot itself is not kept, and control then
                                // falls through to the 250 that accepts the message.
                                writer.WriteLine("354 go on");
                                while ((line = reader.ReadLine()) != null && line != ".")
                                    text.AppendLine(line);
                            }
                            if (command == "QUIT")
                                break;
                            writer.WriteLine(command == "QUIT" ? "221 bye" : "250 ok");
                        }
                        // The text holds only the client's side: its commands and the message
                        // body, which is what the test searches.
                        mail = text.ToString();
                        received.Set();
                    }
                }) { IsBackground = true }.Start();
            }

            /// <summary>The mail's SMTP exchange, or null when none came in that time.</summary>
            public string Mail(int seconds)
            {
                // WaitOne takes milliseconds; on timeout the null makes the caller's
                // Assert.Contains fail.
                return received.WaitOne(seconds * 1000) ? mail : null;
            }

            public void Dispose()
            {
                // Also unblocks the accept thread if no client connected.
                listener.Stop();
            }
        }

        [Fact]
        public void ALoadedChipRunsAScriptToTheRunCompleteScreenAndTheUserGetsAMail()
        {
            // The server is declared first, so it is disposed after the program and stays up while
            // the program sends.
            using (MailServer server = new MailServer())
            using (program = new RunningProgram(instrument =>
            {
                AddLabUser(instrument);
                string network = Path.Combine(instrument.Disk, "IFC/Configuration/NetworkConfig.xml");
                // The shipped NetworkConfig has a MailServerPort of 0; replacing that element adds
                // the server's address and sender and sets port 25. If the text is not found
                // exactly, the file is left as it was.
                File.WriteAllText(network, File.ReadAllText(network).Replace("<MailServerPort>0</MailServerPort>",
                    "<MailServerAddress>" + server.Address + "</MailServerAddress><MailServerFrom>ifc@instrument.test</MailServerFrom><MailServerPort>25</MailServerPort>"));
            }))
            {
                EjectAndLoad();
                program.Reach(Screens.ExperimentSelection);
                // The system scripts are hidden; the simulated chip's barcode fits hold_run's prefix.
                Assert.Equal(new[] { "chip_run", "hold_run" }, program.Listed(Screens.ExperimentSelection, "scriptList"));
                program.TapItem(Screens.ExperimentSelection, "scriptList", "chip_run");
                program.Reach(Screens.UserLogin);
                program.TapItem(Screens.UserLogin, "userList", "Lab");
                program.Reach(Screens.RunScriptConfirm);
                program.Tap(Screens.RunScriptConfirm, "runButton");
                program.Reach(Screens.ExperimentRunning);
                // The estimate, from the script run without time: three sleeps of 2 s.
                double estimate = program.Run((f, c) => (c.ScriptEndTime - c.ScriptStartTime).TotalSeconds);
                Assert.InRange(estimate, 5, 9);
                // A non-null StepBitmap on the running panel shows the current step's picture was
                // drawn.
                program.Until((f, c) => ((RunningScriptPanel)RunningProgram.Field(Screen(f, Screens.ExperimentRunning), "runningScriptPanel1")).StepBitmap != null, "No step bitmap was shown");

                // Up to 25 allowed, since the run has to finish its sleeps first.
                program.Reach(Screens.RunComplete, ScreenStates.None, 25);
                Assert.Equal(new[] { "The chip held pressure" }, program.Run((f, c) => c.ScriptMessages.ToArray()));
                // The registry counter counts completed runs: one here.
                Assert.Equal(1, Instrument.Get(RunningProgram.Key, "ScriptRunCount"));
                string mail = server.Mail(10);
                Assert.Contains("RCPT TO:<lab@instrument.test>", mail);
                // The body names the script and the chip's barcode, 1601555555 being the simulated
                // chip's label.
                Assert.Contains("Script chip_run just finished on chip 1601555555", mail);
                program.Tap(Screens.RunComplete, "okButton");
                // OK after the run returns to the home screen with the tray closed.
                program.Reach(Screens.EjectLoad, ScreenStates.Closed);
            }
        }

        [Fact]
        public void TechnicalSupportPausesResumesAndAbortsARunButCannotPauseAScriptThatDisablesIt()
        {
            // The run's regulator is the compression one: a pause closes its valves and the resume opens them again.
            using (program = new RunningProgram(instrument =>
            {
                // The name is changed in the hardware configuration and in both scripts together,
                // so the scripts still find their regulator under the new name.
                foreach (string file in new[] { "IFC/Configuration/HardwareConfig.xml", "IFC/Scripts/chip_run.txt", "IFC/Scripts/hold_run.txt" })
                    File.WriteAllText(Path.Combine(instrument.Disk, file), File.ReadAllText(Path.Combine(instrument.Disk, file)).Replace("Regulator2", "Compression"));
            }))
            {
                EjectAndLoad();
                program.TapItem(Screens.ExperimentSelection, "scriptList", "chip_run");
                program.Reach(Screens.UserLogin);
                // Pause and abort are offered to technical support.
                program.LogInAsTechnicalSupport();
                program.Tap(Screens.RunScriptConfirm, "runButton");

                Shows(ScriptRunStatus.Running);
                // Pausing only after Port1 is open gives the pause an open valve to close; the
                // later wait shows the resume opened it again.
                program.Until((f, c) => Port1IsOpen(c), "Port1 did not open");
                program.Tap(Screens.ExperimentRunning, "fluidButtonPause", "PAUSE");
                Shows(ScriptRunStatus.Paused);
                program.Tap(Screens.ExperimentRunning, "fluidButtonPause", "RESUME");
                Shows(ScriptRunStatus.Running);
                program.Until((f, c) => Port1IsOpen(c), "Port1 was not opened again");
                program.Tap(Screens.ExperimentRunning, "fluidButtonAbort", "ABORT");
                // The abort is confirmed on the generic confirm screen before it takes effect.
                program.Tap(Screens.GenericConfirm, "runButton", "ABORT");
                program.Reach(Screens.ExperimentSelection);
                // Aborted before its last step.
                Assert.NotEqual("Vent", program.Run((f, c) => c.CurrentScriptStepDescription.Name));

                // hold_run disables pause: no PAUSE, and an abort waits for its end.
                program.TapItem(Screens.ExperimentSelection, "scriptList", "hold_run");
                program.Tap(Screens.RunScriptConfirm, "runButton");
                Shows(ScriptRunStatus.Running);
                program.Tap(Screens.ExperimentRunning, "fluidButtonAbort", "ABORT");
                // Read on the form's screen while the confirmation is up: with hold_run the PAUSE
                // button stays hidden.
                Assert.False(program.Run((f, c) => ((Control)RunningProgram.Field(Screen(f, Screens.ExperimentRunning), "fluidButtonPause")).Visible));
                program.Tap(Screens.GenericConfirm, "runButton", "ABORT");
                // 20 allowed, since the abort waits for hold_run to reach its end.
                program.Reach(Screens.ExperimentSelection, ScreenStates.None, 20);
                Assert.Equal(new[] { "The chip was held for 3 seconds" }, program.Run((f, c) => c.ScriptMessages.ToArray()));
                // Both runs count, the aborted chip_run and the hold_run, giving 2.
                Assert.Equal(2, Instrument.Get(RunningProgram.Key, "ScriptRunCount"));
            }
        }

        /// <summary>
        /// Reads the controller's private currentState by reflection and reports the State of the
        /// valve named Port1, true meaning open.
        /// </summary>
        static bool Port1IsOpen(IFCApplication.AppContext context)
        {
            return ((global::IFCInterface.HardwareConfiguration)RunningProgram.Field(context.IFC, "currentState")).FindValve("Port1").State;
        }

        /// <summary>On the real controller, whose simulated board's barcode reader reads no label.</summary>
        [Fact]
        public void AnUnreadBarcodeIsEnteredByHandOrSkippedAndTheEmptyTrayCloses()
        {
            // Prepare sets up the real controller over the simulated board, whose barcode reader
            // is the one ReadsNothing switches off.
            using (program = new RunningProgram(Tests.Board.BoardProgram.Prepare))
            {
                // ReadsNothing is a static field, so setting it once makes every later read in the
                // process return no label.
                program.Run((f, c) => global::IFCInterface.BarcodeReader.ReadsNothing = true);
                EjectAndLoad();
                program.Reach(Screens.LoadBarcodeError);

                // The entry must have 10 digits; a chip of type 113 does not fit hold_run's prefix 16.
                program.Tap(Screens.LoadBarcodeError, "editBarcode");
                // Type's result is non-null when the entry is refused, as the 3-digit "113" is,
                // and null when it is taken, as the 10-digit one is.
                Assert.NotNull(program.Type("113"));
                Assert.Null(program.Type("1130000001"));
                program.Reach(Screens.ExperimentSelection);
                Assert.Equal("1130000001", program.Run((f, c) => c.CurrentBarcode));
                // The typed barcode limits the list: hold_run needs prefix 16, so only chip_run is
                // left.
                Assert.Equal(new[] { "chip_run" }, program.Listed(Screens.ExperimentSelection, "scriptList"));

                program.Tap(Screens.ExperimentSelection, "fluidButtonEject");
                program.Reach(Screens.EjectLoad, ScreenStates.Ejected);
                program.Tap(Screens.EjectLoad, "secondButton", "LOAD CHIP");
                program.Tap(Screens.LoadBarcodeError, "skipButton");
                program.Reach(Screens.ExperimentSelection);
                // Skipped, there is no barcode, so nothing limits the list and both scripts are
                // shown.
                Assert.Null(program.Run((f, c) => c.CurrentBarcode));
                Assert.Equal(new[] { "chip_run", "hold_run" }, program.Listed(Screens.ExperimentSelection, "scriptList"));

                // The simulated board puts a chip on the tray each time it goes out; CLOSE TRAY queues Close when it is empty.
                program.Tap(Screens.ExperimentSelection, "fluidButtonEject");
                program.Reach(Screens.EjectLoad, ScreenStates.Ejected);
                // Close is queued straight on the executor; the lambda returns true only because
                // Run needs a value.
                program.Run((f, c) => { c.Executor.QueueEvent(IFCEvents.Close); return true; });
                program.Reach(Screens.EjectLoad, ScreenStates.Closed);
            }
        }

        [Fact]
        public void TheCleaningWizardPurgesAndResetsTheCountsAndAChipWithRFIDShowsItsStatusAndItsScripts()
        {
            using (program = new RunningProgram(instrument =>
            {
                AddLabUser(instrument);
                // Both counts at 100 make the home screen ask for cleaning, and the wizard is
                // expected to reset them to 0.
                Instrument.Set(RunningProgram.Key, "ScriptRunCountSinceLastCleaning", 100);
                Instrument.Set(RunningProgram.Key, "ScriptRunCountSinceLastPurging", 100);
                string scripts = Path.Combine(instrument.Disk, "IFC/Scripts");
                // A short cleaning script: it starts a sleep and loops until it completes.
                File.WriteAllText(Path.Combine(scripts, "self_cleaning.txt"), "= main() {\n    asyncresult op = ifc.BeginSleep(0, 1);\n    while (!op.IsCompleted()) {\n    }\n}\n");
                // Its SetStep call has no closing semicolon, so the script fails to load; its
                // display order of 1 puts it first on the list.
                File.WriteAllText(Path.Combine(scripts, "broken.txt"), "// DisplayOrder: 1\n= main() {\n    ifc.SetStep(\"Prime\", \"\", 0)\n}\n");
                string hardware = Path.Combine(instrument.Disk, "IFC/Configuration/HardwareConfig.xml");
                // The RFID reader's description is inserted just before the configuration's
                // closing tag.
                File.WriteAllText(hardware, File.ReadAllText(hardware).Replace("</HardwareConfiguration>", Rfid + "</HardwareConfiguration>"));
            }))
            {
                program.Shows(Screens.EjectLoad, "labelCleaning", "Interface Plate and System Cleaning Required");
                program.Tap(Screens.EjectLoad, "ButtonClean");
                // The purge starts once the plate is seen on the ejected tray.
                program.Until((f, c) => c.IsPlateIn, "No plate was seen on the tray", 5);
                program.Tap(Screens.SystemPurgeInstructions, "startButton");
                program.Reach(Screens.ExperimentRunning);
                program.Tap(Screens.InterfacePlateCleaningInstructions, "doneButton");
                program.Reach(Screens.EjectLoad, ScreenStates.Ejected);
                Assert.Equal(0, Instrument.Get(RunningProgram.Key, "ScriptRunCountSinceLastPurging"));
                Assert.Equal(0, Instrument.Get(RunningProgram.Key, "ScriptRunCountSinceLastCleaning"));

                // A new chip, not primed: its first script is the one of display order 1.
                program.Tap(Screens.EjectLoad, "secondButton", "LOAD CHIP");
                program.Reach(Screens.LoadChipStatus);
                // Serials come from the RFID block of 10 units of 4 bits, one digit each, which
                // gives the ten-digit 1601555555.
                Assert.Equal("1601555555", program.Run((f, c) => c.CurrentChipStatus.Serials));
                Assert.False(program.Run((f, c) => c.CurrentChipStatus.IsPrimed));
                program.Tap(Screens.LoadChipStatus, "fluidButtonContinue");
                program.Reach(Screens.ExperimentSelection);
                // A chip that is not primed starts at script index 1, the script of display order
                // 1.
                Assert.Equal(1, program.Run((f, c) => c.CurrentChipStatus.ScriptIndex));
                Assert.Equal(new[] { "broken", "chip_run" }, program.Listed(Screens.ExperimentSelection, "scriptList"));

                program.TapItem(Screens.ExperimentSelection, "scriptList", "broken");
                program.TapItem(Screens.UserLogin, "userList", "Lab");
                program.Tap(Screens.RunScriptConfirm, "runButton");
                // The load error is shown on the generic error screen, titled as a script error.
                program.Reach(Screens.GenericError);
                // The title identifies a script error even though the error screen is the generic
                // one.
                Assert.Equal("This script appears to be invalid or corrupted", program.Run((f, c) => c.LastErrorTitle));
                program.Tap(Screens.GenericError, "okButton");
                program.Reach(Screens.ExperimentSelection);
            }
        }

        [Fact]
        public void ATopazUserRunsAScriptOnAChipRunOfTheDatabaseAndTheRunIsWrittenThere()
        {
            // The shipped topaz.tsv is copied to a temporary file so the server's writes leave the
            // original untouched; the finally block deletes the copy.
            string data = Path.GetTempFileName(), address = LoopbackAddress();
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../stubs/TopazServer/topaz.tsv"), data, true);
            try
            {
                using (new TopazServer.Server(data, IPAddress.Parse(address)))
                using (program = new RunningProgram(instrument =>
                {
                    string network = Path.Combine(instrument.Disk, "IFC/Configuration/NetworkConfig.xml");
                    File.WriteAllText(network, File.ReadAllText(network).Replace("</NetworkConfiguration>", "<TopazDatabaseAddress>" + address + "</TopazDatabaseAddress></NetworkConfiguration>"));
                    // The ChipRun parameter makes the program ask for a chip run before the script
                    // starts; the script then updates that run with its load time.
                    File.WriteAllText(Path.Combine(instrument.Disk, "IFC/Scripts/topaz_run.txt"), "// Parameter: ChipRun\n= main() {\n    datetime load = datetime.now();\n    ifc.UpdateChipRunAfterLoad(load, load);\n}\n");
                }))
                {
                    program.Tap(Screens.None, "userButton");
                    program.Tap(Screens.UserSourceSelection, "fluidButtonTopaz");
                    program.TapItem(Screens.UserLogin, "userList", "anna");
                    // A null result means the password was accepted.
                    Assert.Null(program.Type("1234", "Enter password for anna"));
                    program.Reach(Screens.EjectLoad);
                    EjectAndLoad();
                    program.TapItem(Screens.ExperimentSelection, "scriptList", "topaz_run");
                    // The runs waiting for a chip of the barcode's part 16, templates left out.
                    program.Reach(Screens.ChipRunSelection);
                    // Logged out, the script asks for a user: anna, with her password, then chooses the run.
                    program.Tap(Screens.ChipRunSelection, "fluidButtonCancel");
                    program.Tap(Screens.None, "userButton");
                    program.Tap(Screens.UserLogout, "fluidButtonLogout");
                    program.Reach(Screens.ExperimentSelection);
                    program.TapItem(Screens.ExperimentSelection, "scriptList", "topaz_run");
                    program.Tap(Screens.UserSourceSelection, "fluidButtonTopaz");
                    program.TapItem(Screens.UserLogin, "userList", "anna");
                    Assert.Null(program.Type("1234", "Enter password for anna"));
                    program.Reach(Screens.ChipRunSelection);
                    // Only Run B and Run C are listed, as runs waiting for a chip of part 16.
                    Assert.Equal(new[] { "Run B", "Run C" }, program.Listed(Screens.ChipRunSelection, "chipRunList"));
                    program.TapItem(Screens.ChipRunSelection, "chipRunList", "Run B");
                    program.Tap(Screens.RunScriptConfirm, "runButton");
                    program.Reach(Screens.RunComplete);
                    // The program writes the run's end to the data file after the RunComplete
                    // screen appears, so the test waits for it before reading the rows.
                    program.Until((f, c, file) => File.ReadAllText(file).Contains("IFC script finished"), data, "The run's end was not logged");
                }
                string[] rows = File.ReadAllLines(data);
                // Run B, now of the chip's definition and barcode, loaded by anna (user 1) with a start and load time.
                Assert.Single(rows, row => System.Text.RegularExpressions.Regex.IsMatch(row, "^2\t1\t1\tRun B\t[^\t]*\t1601555555\tOpen\t[^\t]+\t[^\t]+\t0\t1\t"));
                // Exactly one started row and one finished row, each attributed to anna in its
                // last field.
                Assert.Single(rows, row => row.StartsWith("2\tIFC script started\tIFC-0001\ttopaz_run\t") && row.EndsWith("\tanna"));
                Assert.Single(rows, row => row.StartsWith("2\tIFC script finished\tIFC-0001\ttopaz_run\t") && row.EndsWith("\tanna"));
            }
            finally
            {
                File.Delete(data);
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
