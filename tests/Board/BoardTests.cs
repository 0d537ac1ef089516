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
    /// IFCExecutor joins the real controller (IFCController) on the simulated board. The boot delay is
    /// shortened, and the self-test script sets a regulator, opens an isolator and checks the pressure
    /// the board reads back behind it. It runs in an AppDomain of its own, as Tests.App.BootTests does.
    /// </summary>
    public sealed class Program : IDisposable
    {
        public const string SelfTest = @"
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

        public Program()
        {
            string main = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../008_IFCApplication"));
            string ifc = Path.Combine(Instrument.Disk, "IFC");
            Process.Start("cp", "-r \"" + main + "/data\" \"" + ifc + "\"").WaitForExit();
            string hardware = Path.Combine(ifc, "Configuration/HardwareConfig.xml");
            File.WriteAllText(hardware, File.ReadAllText(hardware).Replace("<BootDelay>3</BootDelay>", "<BootDelay>-6</BootDelay>"));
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
            Home = Run.Start(40);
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

    /// <summary>The program's RootForm, run on a thread of the test's AppDomain.</summary>
    public class Running : MarshalByRefObject
    {
        RootForm form;
        Thread ui;
        string failure = "no home screen";

        IFCApplication.AppContext Context { get { return (IFCApplication.AppContext)Field(form, "context"); } }

        /// <summary>A property of the program's context, as text.</summary>
        public string Get(string property)
        {
            return Convert.ToString(Context.GetType().GetProperty(property).GetValue(Context, null));
        }

        /// <summary>Starts the program and waits for its home screen; returns the screen and its state.</summary>
        public string Start(int seconds)
        {
            ui = new Thread(delegate ()
            {
                try { form = new RootForm(); Application.Run(form); }
                catch (Exception e) { failure = e.ToString(); }
            });
            ui.SetApartmentState(ApartmentState.STA);
            ui.Start();
            if (!Wait(Screens.EjectLoad, seconds))
                return form == null ? failure : Context.LastErrorTitle + ": " + Context.LastError;
            return Screens.EjectLoad + " " + Context.ScreenState;
        }

        /// <summary>Queues an IFC event as the screen's buttons do and waits for the screen it leads to.</summary>
        public string Do(string ifcEvent, Screens screen, int seconds)
        {
            Screens from = Screen;
            ScreenStates state = Context.ScreenState;
            Context.Executor.QueueEvent(ifcEvent);
            for (DateTime end = DateTime.Now.AddSeconds(seconds); DateTime.Now < end; Thread.Sleep(100))
                if (Screen == screen && (screen != from || Context.ScreenState != state))
                    return screen + " " + Context.ScreenState;
            return Screen + " " + Context.ScreenState + " " + Context.LastError;
        }

        /// <summary>The logical state of a position sensor of the configuration, read from the board.</summary>
        public bool Position(string sensor)
        {
            IFCController controller = (IFCController)Context.IFC;
            return controller.ReadPosition(Context.HardwareConfiguration.FindPositionSensor(sensor));
        }

        Screens Screen { get { return (Screens)Field(form, "currentScreen"); } }

        bool Wait(Screens screen, int seconds)
        {
            for (DateTime end = DateTime.Now.AddSeconds(seconds); DateTime.Now < end; Thread.Sleep(100))
                if (form != null && Screen == screen)
                    return true;
            return false;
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

    public class BoardTests : IClassFixture<Program>
    {
        readonly Program program;

        public BoardTests(Program program)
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
            Assert.Equal("EjectLoad Closed", program.Home);
            Assert.Equal("EjectLoad Ejected", program.Run.Do(IFCEvents.Eject, Screens.EjectLoad, 10));
            Assert.True(program.Run.Position("ChipPresence"));
            Assert.StartsWith("ExperimentSelection ", program.Run.Do(IFCEvents.Load, Screens.ExperimentSelection, 10));
            Assert.Equal("1130000001", program.Run.Get("CurrentBarcode"));
        }
    }
}
