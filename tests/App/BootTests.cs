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

namespace Tests.App
{
    public class BootTests
    {
        /// <summary>
        /// Starts the program's RootForm and waits for its first switch to the home screen. It runs
        /// in an AppDomain of its own: the form registers process-wide remoting channels
        /// (AutomationServer.Setup, as the Automation tests do) and starts threads that only the
        /// domain's unload ends.
        /// </summary>
        public class Booter : MarshalByRefObject
        {
            public string Boot(int seconds)
            {
                RootForm form = null;
                string reached = "no home screen";
                Thread ui = new Thread(delegate ()
                {
                    try { form = new RootForm(); Application.Run(form); }
                    catch (Exception e) { reached = e.ToString(); }
                });
                ui.SetApartmentState(ApartmentState.STA);
                ui.Start();
                for (DateTime end = DateTime.Now.AddSeconds(seconds); DateTime.Now < end; Thread.Sleep(100))
                {
                    if (form != null && (Screens)Field(form, "currentScreen") == Screens.EjectLoad)
                    {
                        reached = Screens.EjectLoad + " " + ((IFCApplication.AppContext)Field(form, "context")).ScreenState;
                        break;
                    }
                }
                if (form == null)
                    return reached;
                // Every screen is disposed on the form's thread before the unload: the finalizers
                // of painted controls fail once the domain's display connection is gone.
                form.Invoke((Action)delegate
                {
                    foreach (Control screen in ((IDictionary)Field(form, "screenControls")).Values)
                        screen.Dispose();
                    form.Close();
                });
                ui.Join();
                return reached;
            }

            static object Field(object o, string name)
            {
                return o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);
            }
        }

        [Fact]
        public void RootFormBootsInSimulationFromTheShippedDataToTheClosedHomeScreen()
        {
            string main = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../008_IFCApplication"));
            using (Instrument instrument = new Instrument())
            {
                // The disk as run.sh lays it out on a run's first start, and the registry it seeds;
                // group messages go to a free port of this machine, the automation server to any.
                Process.Start("cp", "-r \"" + main + "/data\" \"" + instrument.Disk + "/IFC\"").WaitForExit();
                File.WriteAllText(Path.Combine(instrument.Disk, "use_simulation.txt"), "");
                string key = "SOFTWARE\\Pelmemex\\IFCApplication";
                foreach (string line in File.ReadAllLines(Path.Combine(main, "registry.txt")))
                {
                    string[] seed = line.Split(new char[] { ' ' }, 3);
                    Instrument.Set(key, seed[0], seed[1] == "int" ? (object)int.Parse(seed[2]) : seed[2]);
                }
                using (UdpClient probe = new UdpClient(0))
                    Instrument.Set(key, "UDPGroupPort", ((IPEndPoint)probe.Client.LocalEndPoint).Port);
                Instrument.Set(key, "AutomationPort", 0);

                AppDomain domain = AppDomain.CreateDomain("IFCApplication", null, AppDomain.CurrentDomain.SetupInformation);
                try
                {
                    Booter booter = (Booter)domain.CreateInstanceAndUnwrap(typeof(Booter).Assembly.FullName, typeof(Booter).FullName);
                    Assert.Equal("EjectLoad Closed", booter.Boot(30));
                }
                finally
                {
                    AppDomain.Unload(domain);
                }
            }
        }
    }
}
