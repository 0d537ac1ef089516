using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Runtime.Serialization.Formatters;
using Automation;
using AutomationInterface;
using Logger;
using Xunit;

namespace Tests.Automation
{
    /// <summary>
    /// A client of the automation server (IAutomationClient): it keeps the events it receives, each
    /// as its category, name, message and whether a sender came with it.
    /// </summary>
    public class AutomationClient : MarshalByRefObject, IAutomationClient
    {
        public readonly ConcurrentQueue<object[]> Events = new ConcurrentQueue<object[]>();
        public void OnEvent(IAutomationServer sender, string eventCategory, string eventName, object eventMessage)
        {
            Events.Enqueue(new object[] { eventCategory, eventName, eventMessage, sender != null });
        }
        public void Connect(string serverAddress, int port, string serverRelativeAddress) { }
        public void Disconnect() { }
        public string GetAddress() => null;
        public bool IsAlive => true;
        public override object InitializeLifetimeService() => null;

        /// <summary>The first event of that name so far (or of a log line of that name, for INTERNAL LOG), waited for.</summary>
        public object[] WaitFor(string name, int seconds)
        {
            for (DateTime end = DateTime.Now.AddSeconds(seconds); DateTime.Now < end; System.Threading.Thread.Sleep(50))
                foreach (object[] e in Events)
                    if ((string)e[1] == name || (e[2] is RemoteLogEvent && ((RemoteLogEvent)e[2]).Name == name))
                        return e;
            throw new TimeoutException("No event " + name);
        }
    }

    // The automation server over a real loopback TCP channel, reached through the client proxies.
    // Setup registers process-wide channels, so it runs once; port 0 lets the system pick a free port.
    public class AutomationServerTests
    {
        static readonly Implementer implementer = new Implementer();
        static readonly string host;

        static AutomationServerTests()
        {
            AutomationServer.Setup("ifcserver.rem", 0, implementer);
            var channel = (IChannelReceiver)ChannelServices.GetChannel("tcp");
            host = "tcp://127.0.0.1:" + new Uri(channel.GetUrlsForUri("")[0]).Port + "/";
        }

        class Implementer : IAutomationServer
        {
            public ConcurrentQueue<string> Commands = new ConcurrentQueue<string>();
            public ExecuteResult Execute(string address, string guid, string command, object[] arguments)
            {
                Commands.Enqueue(address + " " + command + " " + arguments[0]);
                return ExecuteResult.Success;
            }
            public void AttachClient(string name, string guid, IAutomationClient client) { }
            public void AttachClient(string address, string guid) { }
            public void DetachClient(string address, string guid) { }
            public bool HasLock => false;
            public bool Lock(string address, string guid) => false;
            public void Release(string address, string guid) { }
            public void Set(string address, string guid, string parameter, object value) { }
            public object Get(string parameter) => null;
            public object Get(string parameter, object[] arguments) => null;
        }

        [Fact]
        public void OnlyTheLockHolderExecutesUntilItReleases()
        {
            var a = new AutomationServerClient(host + "ifcserver.rem");
            var b = new AutomationServerClient(host + "ifcserver.rem");
            a.AttachClient("a", "ga", new AutomationClient());
            b.AttachClient("b", "gb", new AutomationClient());

            Assert.True(a.Lock("a", "ga"));
            Assert.False(b.Lock("b", "gb"));
            Assert.Equal(ExecuteResult.Success, a.Execute("a", "ga", "run", new object[] { 7 }));
            Assert.Equal(ExecuteResult.CannotExecute, b.Execute("b", "gb", "run", new object[] { 8 }));
            Assert.Equal(new[] { "a run 7" }, implementer.Commands.ToArray());

            a.Release("a", "ga");
            Assert.True(b.Lock("b", "gb"));
            b.Release("b", "gb");
            a.DetachClient("a", "ga");
            b.DetachClient("b", "gb");
        }

        // A client program's side, in its own application domain as it would be in its own process:
        // it serves its client object on its own loopback channel and keeps the events it receives.
        // (In the server's own domain, Mono would take the server reference OnEvent passes for a client one and lose the service.)
        public class ClientProgram : MarshalByRefObject
        {
            readonly AutomationClient client = new AutomationClient();
            public string Serve()
            {
                var provider = new BinaryServerFormatterSinkProvider { TypeFilterLevel = TypeFilterLevel.Full };
                var channel = new TcpServerChannel(new Hashtable { { "name", "client" }, { "port", 0 }, { "bindTo", "127.0.0.1" } }, provider);
                ChannelServices.RegisterChannel(channel, false);
                RemotingServices.Marshal(client, "client.rem");
                return "tcp://127.0.0.1:" + new Uri(channel.GetChannelUri()).Port + "/client.rem";
            }
            public string NextEvent()
            {
                return string.Join(" ", client.WaitFor("started", 5));
            }
        }

        [Fact]
        public void DispatchEventReachesAClientAttachedByAddress()
        {
            var domain = AppDomain.CreateDomain("client", null, AppDomain.CurrentDomain.SetupInformation);
            var program = (ClientProgram)domain.CreateInstanceAndUnwrap(typeof(ClientProgram).Assembly.FullName, typeof(ClientProgram).FullName);
            string address = program.Serve();
            var server = new AutomationServerClient(host + "ifcserver.rem");
            server.AttachClient(address, "gc");

            Assert.Null(RemotingServices.GetLifetimeService(AutomationServer.Instance));
            AutomationServer.Instance.DispatchEvent("cat", "started", "msg");

            Assert.Equal("cat started msg True", program.NextEvent());
            server.DetachClient(address, "gc");
            AppDomain.Unload(domain);
        }
    }
}
