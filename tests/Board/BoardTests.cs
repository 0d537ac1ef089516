/*
 * Starts the main program once for the whole test class through the BoardProgram fixture, after
 * Prepare has changed the instrument's disk. The fixture's constructor ejects the tray and then
 * loads it, in that order, and keeps the two screen texts and the barcode for later checks. All
 * tests share that one running program and read its state through Run, which calls a lambda with
 * the form and the context and returns the lambda's value. WaitFor waits up to the given number of
 * seconds for a screen and state, and returns text that begins with the screen's name.
 */
using System;
using System.IO;
using IFCApplication;
using Tests.App;
using Tests.Boot;
using Xunit;

namespace Tests.Board
{
    /// <summary>
    /// The main program started as run.sh starts it with IFC_BOARD=1 (no use_simulation.txt), so that
    /// IFCExecutor joins the real controller (IFCController) on the simulated board, with the boot delay
    /// shortened. Its self-test script sets a regulator, opens an isolator and checks the pressure the
    /// board reads behind it. Once booted, the program ejects the tray and loads the chip put on it.
    /// </summary>
    public sealed class BoardProgram : IDisposable
    {
        /// <summary>
        /// wait spins until its async result completes, and each Begin call is waited on before the
        /// next. The regulator is therefore set before the isolator opens, and the read comes last.
        /// A reading outside 19.9 to 20.1 around the 20.0 set calls AddError.
        /// </summary>
        const string SelfTest = @"// Hidden: true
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
        /// <summary>
        /// Prepare is static because a field initializer cannot refer to an instance method.
        /// </summary>
        internal readonly RunningProgram Program = new RunningProgram(Prepare);
        public readonly string Ejected, Loaded, Barcode;

        internal static void Prepare(Instrument instrument)
        {
            // The BootDelay Replace only takes effect if the file holds that exact element text.
            // Otherwise the configuration is written back unchanged and no error is raised.
            File.Delete(Path.Combine(instrument.Disk, "use_simulation.txt"));
            string hardware = Path.Combine(instrument.Disk, "IFC/Configuration/HardwareConfig.xml");
            File.WriteAllText(hardware, File.ReadAllText(hardware).Replace("<BootDelay>3</BootDelay>", "<BootDelay>-6</BootDelay>"));
            File.WriteAllText(Path.Combine(instrument.Disk, "IFC/Scripts/self_test.txt"), SelfTest);
        }

        public BoardProgram()
        {
            // The lambda returns 0 only because Run needs a value. Waiting for the Ejected state
            // before queuing Load keeps the load from starting before the tray is out.
            Program.Run((f, c) => { c.Executor.QueueEvent(IFCEvents.Eject); return 0; });
            Ejected = Program.WaitFor(Screens.EjectLoad, ScreenStates.Ejected, 10);
            Program.Run((f, c) => { c.Executor.QueueEvent(IFCEvents.Load); return 0; });
            Loaded = Program.WaitFor(Screens.ExperimentSelection, ScreenStates.None, 10);
            // Read only after ExperimentSelection is reached, so the barcode is the one from this
            // load.
            Barcode = Program.Run((f, c) => c.CurrentBarcode);
        }

        public void Dispose()
        {
            Program.Dispose();
        }
    }

    /// <summary>
    /// xUnit builds one BoardProgram for this class, passes the same instance to every test and
    /// disposes it after the last test.
    /// </summary>
    public class BoardTests : IClassFixture<BoardProgram>
    {
        /// <summary>
        /// Sets Regulator2, opens PortIsolation and then Port1, sleeps, then closes both valves in
        /// reverse order and returns the regulator to 0.
        /// </summary>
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
        readonly BoardProgram program;

        public BoardTests(BoardProgram program)
        {
            this.program = program;
        }

        [Fact]
        public void BootsOnTheSimulatedBoardWithItsCalibration()
        {
            // The type name IFCController shows that the real controller was used, and the serial
            // comes from the board.
            Assert.Equal("IFCController IFCBOARD-01-1001", program.Program.Run((f, c) => c.IFC.GetType().Name + " " + c.BoardSerialNumber));
            // The first boot of a board caches the calibration read from its EEPROM.
            Assert.True(File.Exists(Path.Combine(program.Program.Instrument.Disk, "IFC/Configuration/HardwareCalibration_IFCBOARD-01-1001.xml")));
        }

        [Fact]
        public void SelfTestScriptsValveAndPressureOperationsReachTheBoard()
        {
            // False here means the self-test's pressure check made no AddError call.
            Assert.False(program.Program.Run((f, c) => c.HasSelfTestErrors));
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
            File.WriteAllText(Path.Combine(program.Program.Instrument.Disk, "IFC/Scripts/run.txt"), Script);
            program.Program.Run((f, c) =>
            {
                // Logs in with the first user and selects run.txt. The file name uses the
                // program's own path form for the file written above. ScriptSelected should lead
                // to RunScriptConfirm, and LoadScript then starts the run.
                c.Login(c.UserManager.Users[0], "000000");
                c.CurrentScript = new Script();
                c.CurrentScript.Name = "run";
                c.CurrentScript.FileName = "\\Hard Disk\\IFC\\Scripts\\run.txt";
                c.Executor.QueueEvent(GUIEvents.ScriptSelected);
                return 0;
            });
            Assert.StartsWith("RunScriptConfirm ", program.Program.WaitFor(Screens.RunScriptConfirm, ScreenStates.None, 10));
            program.Program.Run((f, c) => { c.Executor.QueueEvent(GUIEvents.LoadScript); return 0; });
            Assert.StartsWith("RunComplete ", program.Program.WaitFor(Screens.RunComplete, ScreenStates.None, 30));
            // A null LastError means that reaching RunComplete was not the result of a failure.
            Assert.Null(program.Program.Run((f, c) => c.LastError));
        }
    }
}
