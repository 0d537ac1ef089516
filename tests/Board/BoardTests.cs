using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using IFCApplication;
using Tests.Boot;
using Xunit;

namespace Tests.Board
{
    /// <summary>
    /// The main program started from the shipped data without \Hard Disk\use_simulation.txt, so that
    /// IFCExecutor joins the real controller (IFCController) on the simulated board, with the boot
    /// delay shortened. The self-test script sets a regulator, opens an isolator and checks the
    /// pressure the board reads behind it. It runs in an AppDomain of its own, as Tests.App.BootTests
    /// does.
    /// </summary>
    public class Program : IDisposable
    {
        const string SelfTest = @"
= wait(asyncresult op) {
    while (!op.IsCompleted()) {
    }
}
= main() {
    ifc.UpdateStep(""System check"", """", 0);
    wait(ifc.BeginSetPressureName(""Regulator1"", 20.0));
    wait(ifc.BeginSetValveName(""AccuIsolation"", true));
    asyncresult accumulator = ifc.BeginReadPressureName(""Accumulator"");
    wait(accumulator);
    decimal pressure = accumulator.GetResult(""Value"");
    if (pressure < 19.9 || pressure > 20.1) {
        ifc.AddError(""The accumulator does not follow Regulator1"");
    }
}";
        internal readonly Instrument Instrument = new Instrument();
        public readonly Running Run;
        public readonly string Home;
        readonly AppDomain domain;

        public Program() : this("<BootDelay>-6</BootDelay>", "<BootDelay>-6</BootDelay>", Screens.EjectLoad)
        {
        }

        /// <summary>Starts the program with a text of the hardware configuration replaced, until it shows a screen.</summary>
        public Program(string hardwareText, string replacement, Screens home)
        {
            string main = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../008_IFCApplication"));
            string ifc = Path.Combine(Instrument.Disk, "IFC");
            Process.Start("cp", "-r \"" + main + "/data\" \"" + ifc + "\"").WaitForExit();
            string hardware = Path.Combine(ifc, "Configuration/HardwareConfig.xml");
            File.WriteAllText(hardware, File.ReadAllText(hardware).Replace("<BootDelay>3</BootDelay>", "<BootDelay>-6</BootDelay>").Replace(hardwareText, replacement));
            File.WriteAllText(Path.Combine(ifc, "Scripts/self_test.txt"), SelfTest);
            string key = "SOFTWARE\\Pelmemex\\IFCApplication";
            foreach (string line in File.ReadAllLines(Path.Combine(main, "registry.txt")))
            {
                string[] seed = line.Split(new char[] { ' ' }, 3);
                Instrument.Set(key, seed[0], seed[1] == "int" ? (object)int.Parse(seed[2]) : seed[2]);
            }
            using (UdpClient probe = new UdpClient(0))
                Instrument.Set(key, "UDPGroupPort", ((IPEndPoint)probe.Client.LocalEndPoint).Port);
            Instrument.Set(key, "AutomationPort", 0);

            domain = AppDomain.CreateDomain("IFCApplication", null, AppDomain.CurrentDomain.SetupInformation);
            Run = (Running)domain.CreateInstanceAndUnwrap(typeof(Running).Assembly.FullName, typeof(Running).FullName);
            Home = Run.Start(home, 40);
        }

        public void Dispose()
        {
            try { Run.Stop(); }
            finally
            {
                AppDomain.Unload(domain);
                Instrument.Dispose();
            }
        }
    }

    /// <summary>The booted program that ejects the tray and loads the chip put on it.</summary>
    public sealed class LoadedProgram : Program
    {
        public readonly string Ejected, Loaded, Barcode;

        public LoadedProgram()
        {
            Ejected = Run.Do(IFCEvents.Eject, Screens.EjectLoad, 10);
            Loaded = Run.Do(IFCEvents.Load, Screens.ExperimentSelection, 10);
            Barcode = Run.Get("CurrentBarcode");
        }
    }

    /// <summary>The program's RootForm, run on a thread of the test's AppDomain.</summary>
    public class Running : MarshalByRefObject
    {
        RootForm form;
        Thread ui;
        string failure = "no home screen";

        IFCApplication.AppContext Context { get { return (IFCApplication.AppContext)Field(form, "context"); } }

        Screens Screen { get { return (Screens)Field(form, "currentScreen"); } }

        /// <summary>Starts the program and waits for a screen; returns the screen and its state, or the error.</summary>
        public string Start(Screens home, int seconds)
        {
            ui = new Thread(delegate ()
            {
                try { form = new RootForm(); Application.Run(form); }
                catch (Exception e) { failure = e.ToString(); }
            });
            ui.SetApartmentState(ApartmentState.STA);
            ui.Start();
            for (DateTime end = DateTime.Now.AddSeconds(seconds); DateTime.Now < end; Thread.Sleep(100))
                if (form != null && Screen == home)
                    return home + " " + Context.ScreenState;
            return form == null ? failure : Screen + " " + Context.LastErrorTitle + ": " + Context.LastError;
        }

        /// <summary>Queues an event as the screens do and waits for the screen it leads to.</summary>
        public string Do(string ifcEvent, Screens screen, int seconds)
        {
            Screens from = Screen;
            ScreenStates state = Context.ScreenState;
            Context.Executor.QueueEvent(ifcEvent);
            for (DateTime end = DateTime.Now.AddSeconds(seconds); DateTime.Now < end; Thread.Sleep(100))
                if (Screen == screen && (screen != from || Context.ScreenState != state))
                    return screen + " " + Context.ScreenState;
            return Screen + " " + Context.LastErrorTitle + ": " + Context.LastError;
        }

        /// <summary>Waits for the program to leave a screen; returns the screen it went to.</summary>
        public string Leave(Screens screen, int seconds)
        {
            for (DateTime end = DateTime.Now.AddSeconds(seconds); DateTime.Now < end && Screen == screen; Thread.Sleep(100)) { }
            return Screen + " " + Context.LastErrorTitle + ": " + Context.LastError;
        }

        /// <summary>A property of the program's context, as text.</summary>
        public string Get(string property)
        {
            return Convert.ToString(Context.GetType().GetProperty(property).GetValue(Context, null));
        }

        /// <summary>Logs the support user in and chooses a script file, as the experiment screen's list does.</summary>
        public void Choose(string file)
        {
            Context.Login(Context.UserManager.Users[0], "000000");
            Script script = new Script();
            script.Name = "run";
            script.FileName = file;
            Context.CurrentScript = script;
        }

        public void Stop()
        {
            if (form == null)
                return;
            // Every screen is disposed on the form's thread before the unload (see BootTests).
            form.Invoke((Action)delegate
            {
                foreach (Control screen in ((IDictionary)Field(form, "screenControls")).Values)
                    screen.Dispose();
                form.Close();
            });
            ui.Join();
        }

        static object Field(object o, string name)
        {
            return o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);
        }
    }

    public class BoardTests : IClassFixture<LoadedProgram>
    {
        const string Script = @"
= wait(asyncresult op) {
    while (!op.IsCompleted()) {
    }
}
= main() {
    ifc.SetStep(""Run"", """", 0);
    wait(ifc.BeginSetPressureName(""Regulator2"", 10.0));
    wait(ifc.BeginSetValveName(""PortIsolation"", true));
    wait(ifc.BeginSetValveName(""Port1"", true));
    wait(ifc.BeginSleep(0, 3));
    wait(ifc.BeginSetValveName(""Port1"", false));
    wait(ifc.BeginSetValveName(""PortIsolation"", false));
    wait(ifc.BeginSetPressureName(""Regulator2"", 0.0));
}";
        readonly LoadedProgram program;

        public BoardTests(LoadedProgram program)
        {
            this.program = program;
        }

        [Fact]
        public void BootsOnTheSimulatedBoardToTheClosedHomeScreen()
        {
            Assert.Equal("EjectLoad Closed", program.Home);
            Assert.Equal("IFCBOARD-01-1001", program.Run.Get("BoardSerialNumber"));
            // The first boot of a board caches the calibration read from its EEPROM.
            Assert.True(File.Exists(Path.Combine(program.Instrument.Disk, "IFC/Configuration/HardwareCalibration_IFCBOARD-01-1001.xml")));
        }

        [Fact]
        public void SelfTestScriptsValveAndPressureOperationsReachTheBoard()
        {
            Assert.Equal("EjectLoad Closed", program.Home);
            Assert.Equal("False", program.Run.Get("HasSelfTestErrors"));
        }

        [Fact]
        public void LoadReadsTheBarcodeOfTheChipPutOnTheEjectedTray()
        {
            Assert.Equal("EjectLoad Ejected", program.Ejected);
            Assert.StartsWith("ExperimentSelection ", program.Loaded);
            Assert.Equal("1130000001", program.Barcode);
        }

        [Fact]
        public void ScriptRunsToCompletionWhileTheTankIsWatchedForLeaks()
        {
            // The shipped hardware configuration has a leak window of 0 readings.
            File.WriteAllText(Path.Combine(program.Instrument.Disk, "IFC/Scripts/run.txt"), Script);
            program.Run.Choose("\\Hard Disk\\IFC\\Scripts\\run.txt");
            Assert.StartsWith("RunScriptConfirm ", program.Run.Do(GUIEvents.ScriptSelected, Screens.RunScriptConfirm, 10));
            Assert.StartsWith("ExperimentRunning ", program.Run.Do(GUIEvents.LoadScript, Screens.ExperimentRunning, 10));
            Assert.Equal("RunComplete : ", program.Run.Leave(Screens.ExperimentRunning, 30));
        }
    }

    public class BoardErrorTests
    {
        [Fact]
        public void BootStopsWithAMajorErrorWhenThePumpCannotFillTheTankInTime()
        {
            using (Program program = new Program("<Timeout>200</Timeout>", "<Timeout>0</Timeout>", Screens.MajorError))
            {
                Assert.StartsWith("MajorError ", program.Home);
                Assert.Equal("Pump timeout error", program.Run.Get("LastErrorTitle"));
            }
        }
    }
}
