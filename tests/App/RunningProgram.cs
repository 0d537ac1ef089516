using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using IFCApplication;
using MobileUI;
using Tests.Boot;
using Xunit;

namespace Tests.App
{
    /// <summary>
    /// The main program as run.sh starts it for the first time (the shipped data, use_simulation.txt,
    /// the seeded registry), started by its Main and booted to its home screen, for the job tests.
    /// Group messages go to a free port of this machine, the automation server to a free port. The
    /// program runs in an AppDomain of its own: the form registers process-wide remoting channels and
    /// starts threads that only the domain's unload ends. Run hands a body (a lambda that captures
    /// nothing) to the program's domain. The job tests reach, tap, type and wait through the helpers
    /// below, with the screens' controls named by their fields.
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
            string main = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../IFCApplication"));
            Process.Start("cp", "-r \"" + main + "/data\" \"" + Instrument.Disk + "/IFC\"").WaitForExit();
            File.WriteAllText(Path.Combine(Instrument.Disk, "use_simulation.txt"), "");
            foreach (string line in File.ReadAllLines(Path.Combine(main, "registry.txt")))
            {
                string[] seed = line.Split(new char[] { ' ' }, 3);
                Instrument.Set(Key, seed[0], seed[1] == "int" ? (object)int.Parse(seed[2]) : seed[2]);
            }
            Instrument.Set(Key, "UDPGroupPort", FreePort());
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

        /// <summary>Waits for the screen (and the state, unless None), then for the switch's work on the form's thread.</summary>
        public void Reach(Screens screen, ScreenStates state = ScreenStates.None, int seconds = 15)
        {
            string reached = WaitFor(screen, state, seconds);
            Assert.True(reached.StartsWith(screen + " ") && (state == ScreenStates.None || reached == screen + " " + state), reached);
            Run((f, c) => (bool)f.Invoke((Func<bool>)(() => true)));
        }

        /// <summary>Waits until the condition (a lambda that captures nothing) holds in the program.</summary>
        public void Until(Func<RootForm, IFCApplication.AppContext, bool> condition, string what, int seconds = 15)
        {
            for (DateTime end = DateTime.Now.AddSeconds(seconds); !Run(condition); Thread.Sleep(100))
                Assert.True(DateTime.Now < end, what);
        }

        public void Until<A>(Func<RootForm, IFCApplication.AppContext, A, bool> condition, A argument, string what, int seconds = 15)
        {
            for (DateTime end = DateTime.Now.AddSeconds(seconds); !Run(condition, argument); Thread.Sleep(100))
                Assert.True(DateTime.Now < end, what);
        }

        /// <summary>Waits until the control (a field of the screen, or of the form for Screens.None) shows the text.</summary>
        public void Shows(Screens screen, string control, string text)
        {
            Until((f, c, a) => Control(f, (Screens)a[0], (string)a[1]).Text == (string)a[2], new object[] { screen, control, text }, screen + "." + control + " did not show " + text);
        }

        /// <summary>
        /// Taps the middle of the control (a field of the screen, or of the form for Screens.None) once
        /// the screen is shown and the control is visible and enabled, with that text unless null.
        /// </summary>
        public void Tap(Screens screen, string control, string text = null)
        {
            Until((f, c, a) => TapShown(f, (Screens)a[0], (string)a[1], (string)a[2]), new object[] { screen, control, text },
                screen + "." + control + " was not shown" + (text == null ? "" : " as " + text));
        }

        /// <summary>Taps the item of the list (a field of the screen) that has that label, once it is listed on the list's page.</summary>
        public void TapItem(Screens screen, string list, string label)
        {
            Until((f, c, a) => TapListed(f, (Screens)a[0], (string)a[1], (string)a[2]), new object[] { screen, list, label }, label + " was not listed");
        }

        /// <summary>The labels of the list (a field of the screen) as the screen shows it.</summary>
        public string[] Listed(Screens screen, string list)
        {
            return Run((f, c, a) => (string[])f.Invoke((Func<string[]>)(() => Labels((FluidPagedList)Control(f, (Screens)a[0], (string)a[1])))), new object[] { screen, list });
        }

        /// <summary>
        /// Once the on-screen keyboard is shown with its keys enabled (asking the question, unless
        /// null), clears its text, taps the keys of the text and its OK key; returns the error it
        /// then shows, or null once the text is accepted and the keyboard has gone.
        /// </summary>
        public string Type(string text, string question = null)
        {
            Until((f, c, q) => (bool)f.Invoke((Func<bool>)(() => KeyboardAsks(f, q))), question, "The keyboard did not ask " + (question ?? "for a text"));
            string error = Run((f, c, t) => (string)f.Invoke((Func<string>)(() => TypeKeys(f, t))), text);
            if (error == null)
                Until((f, c) => !(bool)f.Invoke((Func<bool>)(() => f.Controls.Contains((Control)Field(f, "keyboard")))), "The keyboard stayed");
            return error;
        }

        /// <summary>On the login screen: six taps on its hidden corner list the built-in technical support account, whose password is 000000.</summary>
        public void LogInAsTechnicalSupport()
        {
            for (int i = 0; i < 6; i++)
                Tap(Screens.UserLogin, "panelSecret");
            TapItem(Screens.UserLogin, "userList", "Technical Support");
            Assert.Null(Type("000000", "Enter password for Technical Support"));
        }

        public static int FreePort()
        {
            using (UdpClient probe = new UdpClient(0))
                return ((IPEndPoint)probe.Client.LocalEndPoint).Port;
        }

        /// <summary>A loopback address of its own (127.x.y.z), so that servers of tests side by side do not share a port.</summary>
        public static string LoopbackAddress()
        {
            Random r = new Random();
            return string.Format("127.{0}.{1}.{2}", r.Next(1, 255), r.Next(1, 255), r.Next(1, 255));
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

        /// <summary>The screen's control, or the master mode page's.</summary>
        public static Control Screen(RootForm form, Screens screen)
        {
            return (Control)(((IDictionary)Field(form, "screenControls"))[screen] ?? ((IDictionary)Field(form, "masterScreenControls"))[screen]);
        }

        /// <summary>A control of a screen, or of the form for Screens.None, by its field name.</summary>
        public static Control Control(RootForm form, Screens screen, string name)
        {
            return (Control)Field(screen == Screens.None ? form : Screen(form, screen), name);
        }

        static bool Shown(RootForm form, Screens screen)
        {
            return screen == Screens.None || (Screens)Field(form, "currentScreen") == screen || (Screens)Field(form, "currentMasterScreen") == screen;
        }

        static bool TapShown(RootForm form, Screens screen, string name, string text)
        {
            return (bool)form.Invoke((Func<bool>)delegate
            {
                Control control = Control(form, screen, name);
                if (!Shown(form, screen) || !control.Visible || !control.Enabled || (text != null && control.Text != text))
                    return false;
                Tests.MobileUI.Touch.Tap(control, control.Width / 2, control.Height / 2);
                return true;
            });
        }

        static string[] Labels(FluidPagedList list)
        {
            List<string> labels = new List<string>();
            foreach (object item in list.Items)
                labels.Add(item is CellularProviderInfo ? ((CellularProviderInfo)item).Provider.ToString() : (string)item.GetType().GetProperty("Name").GetValue(item, null));
            return labels.ToArray();
        }

        static bool TapListed(RootForm form, Screens screen, string list, string label)
        {
            FluidPagedList items = (FluidPagedList)Control(form, screen, list);
            int slot = (int)form.Invoke((Func<int>)(() => Shown(form, screen) && items.Visible ? Array.IndexOf(Labels(items), label) : -1));
            return slot >= 0 && TapCell(form, items, slot);
        }

        static bool KeyboardAsks(RootForm form, string question)
        {
            FluidKeyboard keyboard = (FluidKeyboard)Field(form, "keyboard");
            return form.Controls.Contains(keyboard) && ((Control)Field(keyboard, "okButton")).Enabled && (question == null || (string)Field(keyboard, "message") == question);
        }

        static string TypeKeys(RootForm form, string text)
        {
            FluidKeyboard keyboard = (FluidKeyboard)Field(form, "keyboard");
            Dictionary<string, Control> keys = new Dictionary<string, Control>();
            foreach (Control key in keyboard.Controls)
                if (key.Tag is string)
                    keys[(string)key.Tag] = key;
            while (keyboard.EditText.Length > 0)
                Tests.MobileUI.Touch.Tap(keys["DEL"], 2, 2);
            foreach (char key in text)
                Tests.MobileUI.Touch.Tap(keys[key.ToString()], 2, 2);
            Tests.MobileUI.Touch.Tap((Control)Field(keyboard, "okButton"), 2, 2);
            return (string)Field(keyboard, "errorText");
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
                // The executor re-arms the monitor's timer every second. Stopped first, it leaves the
                // domain's timer thread waiting, not sorting its timers, when the unload aborts that
                // thread: an abort that lands in the sort is an unhandled exception, which ends the run.
                ((IFCApplication.AppContext)Field(form, "context")).Executor.Stop();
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
