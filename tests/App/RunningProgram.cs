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

namespace Tests.App
{
    /// <summary>
    /// The main program as run.sh starts it for the first time (the shipped data, use_simulation.txt,
    /// the seeded registry), started by its Main and booted to its home screen, for the job tests.
    /// Group messages go to a free port of this machine, the automation server to a free port. The
    /// program runs in an AppDomain of its own: the form registers process-wide remoting channels and
    /// starts threads that only the domain's unload ends. Run hands a body (a lambda that captures
    /// nothing) to the program's domain.
    /// </summary>
    sealed class RunningProgram : IDisposable
    {
        public const string Key = "SOFTWARE\\Pelmemex\\IFCApplication";
        public readonly Instrument Instrument = new Instrument();
        readonly AppDomain domain;
        readonly Driver driver;

        public RunningProgram() : this(null)
        {
        }

        /// <param name="prepare">Changes the disk or registry before the start.</param>
        public RunningProgram(Action<Instrument> prepare)
        {
            string main = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../008_IFCApplication"));
            Process.Start("cp", "-r \"" + main + "/data\" \"" + Instrument.Disk + "/IFC\"").WaitForExit();
            File.WriteAllText(Path.Combine(Instrument.Disk, "use_simulation.txt"), "");
            foreach (string line in File.ReadAllLines(Path.Combine(main, "registry.txt")))
            {
                string[] seed = line.Split(new char[] { ' ' }, 3);
                Instrument.Set(Key, seed[0], seed[1] == "int" ? (object)int.Parse(seed[2]) : seed[2]);
            }
            using (UdpClient probe = new UdpClient(0))
                Instrument.Set(Key, "UDPGroupPort", ((IPEndPoint)probe.Client.LocalEndPoint).Port);
            Instrument.Set(Key, "AutomationPort", 0);
            if (prepare != null)
                prepare(Instrument);

            domain = AppDomain.CreateDomain("IFCApplication", null, AppDomain.CurrentDomain.SetupInformation);
            try
            {
                driver = (Driver)domain.CreateInstanceAndUnwrap(typeof(Driver).Assembly.FullName, typeof(Driver).FullName);
                string reached = driver.Boot(30);
                if (reached != "EjectLoad Closed")
                    throw new InvalidOperationException("The program did not boot to its home screen: " + reached);
            }
            catch
            {
                Dispose();
                throw;
            }
        }

        /// <summary>Runs the body in the program's domain, on the test's thread.</summary>
        public T Run<T>(Func<RootForm, IFCApplication.AppContext, T> body)
        {
            return driver.Run(body);
        }

        /// <summary>Runs the body in the program's domain with an argument (serializable) from the test.</summary>
        public T Run<A, T>(Func<RootForm, IFCApplication.AppContext, A, T> body, A argument)
        {
            return driver.Run(body, argument);
        }

        /// <summary>Waits for the screen (and the screen state, unless None); returns what was reached.</summary>
        public string WaitFor(Screens screen, ScreenStates state, int seconds)
        {
            return driver.WaitFor(screen, state, seconds);
        }

        public void Dispose()
        {
            try
            {
                if (driver != null)
                    driver.Close();
                AppDomain.Unload(domain);
            }
            finally
            {
                Instrument.Dispose();
            }
        }

        public static object Field(object o, string name)
        {
            return o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(o);
        }

        // What follows runs in the program's domain.

        public static Control Screen(RootForm form, Screens screen)
        {
            return (Control)((IDictionary)Field(form, "screenControls"))[screen];
        }

        /// <summary>Taps the control at x, y on the form's thread.</summary>
        public static bool Tap(RootForm form, object control, int x, int y)
        {
            form.Invoke((Action)delegate { Tests.MobileUI.Touch.Tap((Control)control, x, y); });
            return true;
        }

        /// <summary>Taps the middle of a paged list's cell, on the page it shows, on the form's thread.</summary>
        public static bool TapCell(RootForm form, global::MobileUI.FluidPagedList list, int slot)
        {
            System.Drawing.Rectangle cell = (System.Drawing.Rectangle)typeof(global::MobileUI.FluidPagedList).GetMethod("Cell", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(list, new object[] { slot });
            return Tap(form, list, cell.X + cell.Width / 2, cell.Y + cell.Height / 2);
        }

        public class Driver : MarshalByRefObject
        {
            RootForm form;
            Thread ui;

            public string Boot(int seconds)
            {
                string failed = null;
                ui = new Thread(delegate ()
                {
                    try { typeof(RootForm).Assembly.EntryPoint.Invoke(null, null); }
                    catch (Exception e) { failed = e.ToString(); }
                });
                ui.SetApartmentState(ApartmentState.STA);
                ui.Start();
                string reached = WaitFor(Screens.EjectLoad, ScreenStates.Closed, seconds);
                return failed ?? reached;
            }

            public string WaitFor(Screens screen, ScreenStates state, int seconds)
            {
                string reached = "no screen";
                for (DateTime end = DateTime.Now.AddSeconds(seconds); DateTime.Now < end; Thread.Sleep(100))
                {
                    if (form == null && Application.OpenForms.Count > 0)
                        form = (RootForm)Application.OpenForms[0];
                    if (form == null)
                        continue;
                    IFCApplication.AppContext context = (IFCApplication.AppContext)Field(form, "context");
                    // Screen and state are read once each, as the switch may change them between reads.
                    Screens current = (Screens)Field(form, "currentScreen");
                    ScreenStates currentState = context.ScreenState;
                    reached = current + " " + currentState;
                    if (current == screen && (state == ScreenStates.None || currentState == state))
                        break;
                }
                return reached;
            }

            public T Run<T>(Func<RootForm, IFCApplication.AppContext, T> body)
            {
                return body(form, (IFCApplication.AppContext)Field(form, "context"));
            }

            public T Run<A, T>(Func<RootForm, IFCApplication.AppContext, A, T> body, A argument)
            {
                return body(form, (IFCApplication.AppContext)Field(form, "context"), argument);
            }

            /// <summary>
            /// Every screen is disposed on the form's thread before the unload: the finalizers of
            /// painted controls fail once the domain's display connection is gone.
            /// </summary>
            public void Close()
            {
                if (form == null)
                    return;
                form.Invoke((Action)delegate
                {
                    foreach (Control screen in ((IDictionary)Field(form, "screenControls")).Values)
                        screen.Dispose();
                    form.Close();
                });
                ui.Join();
            }
        }
    }
}
