/*
 * Tests for the program's automation server, driven remotely over loopback. One booted program is
 * shared by every test of the class. Its server's URL is built from the port its own "tcp" channel
 * bound. Each test gets a new proxy and a new GUID, and attaches a client object that receives the
 * server's events. The test locks the server before any command that changes the instrument, and
 * releases the lock and detaches at the end. Reads are answered without the lock.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Drawing;
using System.IO;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Runtime.Serialization.Formatters;
using AutomationInterface;
using Tests.Automation;
using IFCApplication;
using Logger;
using Xunit;

namespace Tests.App
{
    /// <summary>The booted program, shared by the automation tests, and the address of its automation server.</summary>
    public sealed class AutomationProgram : IDisposable
    {
        /// <summary>
        /// Shared across the class's tests, whose order is not fixed, so each test must leave the
        /// server unlocked and its client detached.
        /// </summary>
        internal readonly RunningProgram Program = new RunningProgram();
        public readonly string Server;

        public AutomationProgram()
        {
            Server = "tcp://127.0.0.1:" + Program.Run((form, context) => new Uri(((IChannelReceiver)ChannelServices.GetChannel("tcp")).GetUrlsForUri("")[0]).Port) + "/ifcserver.rem";
        }

        public void Dispose()
        {
            Program.Dispose();
        }
    }

    /// <summary>
    /// A remote client of the program's automation server over loopback, through the proxies of
    /// Automation: it serves its client object on a channel of the test's domain and keeps the events.
    /// </summary>
    public class AutomationJobTests : IClassFixture<AutomationProgram>
    {
        /// <summary>
        /// Static, so it is registered once per domain, since a second channel under the same name
        /// cannot be registered. Port 0 lets the system choose a port. The Full filter level lets
        /// incoming event calls carry the types that Low rejects.
        /// </summary>
        static readonly IChannel channel = Register();
        readonly AutomationProgram program;
        readonly AutomationServerClient server;
        readonly AutomationClient client = new AutomationClient();
        /// <summary>
        /// xUnit makes a new instance for each test, so each test attaches under its own identity.
        /// </summary>
        readonly string guid = Guid.NewGuid().ToString();

        public AutomationJobTests(AutomationProgram program)
        {
            this.program = program;
            server = new AutomationServerClient(program.Server);
            server.AttachClient("test", guid, client);
        }

        static IChannel Register()
        {
            var provider = new BinaryServerFormatterSinkProvider { TypeFilterLevel = TypeFilterLevel.Full };
            var channel = new TcpChannel(new Hashtable { { "name", "automation client" }, { "port", 0 }, { "bindTo", "127.0.0.1" } }, new BinaryClientFormatterSinkProvider(), provider);
            ChannelServices.RegisterChannel(channel, false);
            return channel;
        }

        /// <summary>
        /// Sends every command as this test's client.
        /// </summary>
        ExecuteResult Execute(string command, params object[] arguments)
        {
            return server.Execute("test", guid, command, arguments);
        }

        [Fact]
        public void ALockedClientEjectsLoadsRunsAScriptAndSeesTheEventsAndLogLines()
        {
            // EJECT, LOAD, ADDSCRIPT and Set below are refused without this lock, as the second
            // test shows.
            Assert.True(server.Lock("test", guid));
            try
            {
                Assert.Equal(ExecuteResult.Success, Execute("ADDSCRIPT", "remote", "// Description: From a client\n= main() {\n    ifc.UpdateStep(\"Remote\", \"\", 0);\n}\n"));
                // Execute only reports whether the command was accepted. Completion arrives later
                // as a named event, which WaitFor awaits for up to the given seconds.
                client.WaitFor("ADDSCRIPT_DONE", 5);
                Assert.Contains("remote", (string[])server.Get("SCRIPT_LIST"));
                Assert.Equal(new[] { "Set_Regulator1", "Set_Regulator2" }, (string[])server.Get("PRESSURECONFIG"));
                Assert.Contains("Tank", (string[])server.Get("READPRESSURECONFIG"));

                Assert.Equal(ExecuteResult.Success, Execute("EJECT"));
                client.WaitFor("EJECT_DONE", 10);
                // Besides the command's own event, this waits for the eject's log line.
                client.WaitFor("Eject done", 5);
                Assert.False((bool)server.Get("IS_AUTO_RUN_READY"));
                // After an eject, auto-run is not ready until a user logs in, so a login is done
                // directly in the program's domain.
                program.Program.Run((form, context) => context.Login(new User { Type = UserType.Normal, Name = "Ann", Password = "1234" }, "1234"));
                Assert.True((bool)server.Get("IS_AUTO_RUN_READY"));

                server.Set("test", guid, "MONITOR_READ_PRESSURE", true);
                // The event's third element holds the log event. The first item of its content is
                // the array of pressure names.
                object[] pressures = ((RemoteLogEvent)client.WaitFor("PressureMonitor", 5)[2]).Content.ToArray();
                Assert.Contains("Tank", (string[])pressures[0]);
                // Turned off again so that no pressure events arrive during the script run.
                server.Set("test", guid, "MONITOR_READ_PRESSURE", false);

                Assert.Equal(ExecuteResult.Success, Execute("LOAD"));
                client.WaitFor("LOAD_DONE", 15);
                Assert.Equal(ExecuteResult.Success, Execute("RUN_SCRIPT", "Remote"));
                client.WaitFor("RUN_SCRIPT_CONFIRMATION", 5);
                Assert.Equal(ExecuteResult.Success, Execute("CONFIRM_RUN_SCRIPT"));
                // This allows up to 20 seconds for the loaded script to finish.
                client.WaitFor("SCRIPT_DONE", 20);

                Assert.Equal(ExecuteResult.Success, Execute("TAKE_SNAPSHOT"));
                // The snapshot's image bytes come as the third element of its event and are
                // decoded as a bitmap.
                using (Bitmap snapshot = new Bitmap(new MemoryStream((byte[])client.WaitFor("SNAPSHOT_TAKEN", 5)[2])))
                {
                    Assert.Equal(new Size(640, 480), snapshot.Size);
                    Assert.Equal(Color.White.ToArgb(), snapshot.GetPixel(320, 240).ToArgb());
                }
            }
            finally
            {
                // This runs even when an assertion fails, so the shared program is left free for
                // the other tests.
                server.Release("test", guid);
                server.DetachClient("test", guid);
            }
        }

        [Fact]
        public void WithoutTheLockCommandsAndSettingsAreRefusedAndReadsAnswered()
        {
            // Without the lock, a command is answered with CannotExecute, while a setting fails
            // with an exception.
            Assert.Equal(ExecuteResult.CannotExecute, Execute("EJECT"));
            Assert.Throws<RemotingException>(() => server.Set("test", guid, "MONITOR_READ_PRESSURE", true));
            Assert.Contains("self_test", (string[])server.Get("SCRIPT_LIST"));
            // Confirms that the refused setting did not reach the program.
            Assert.False(program.Program.Run((form, context) => context.MonitorReadPressure));
            server.DetachClient("test", guid);
        }

        [Fact]
        public void CommandsThatCannotBeDoneSayWhy()
        {
            Assert.True(server.Lock("test", guid));
            // A script name that climbs out of its folder is refused with Error.
            Assert.Equal(ExecuteResult.Error, Execute("ADDSCRIPT", "../outside", "= main() {\n}\n"));
            Assert.Equal(ExecuteResult.Error, Execute("RUN_SCRIPT", "no_such_script"));
            // An unknown command gives InvalidCommand, not Error.
            Assert.Equal(ExecuteResult.InvalidCommand, Execute("FLY"));
            // Checks that the refused script left no file one level up, on the instrument's disk.
            Assert.False(File.Exists(Path.Combine(program.Program.Instrument.Disk, "IFC/outside.txt")));
            server.Release("test", guid);
            server.DetachClient("test", guid);
        }
    }
}
