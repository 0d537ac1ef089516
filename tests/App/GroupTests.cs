/*
 * Tests group mode in two ways. The first test builds each kind of UDP group message and checks
 * that its prefix maps back to its type. It then parses the message, requires the parsed copy to
 * produce the same content, and compares the fields it carries. The second test boots two programs
 * in this process that share one UDP port on the loopback broadcast address. A master finds, adds,
 * locks, ejects and releases a worker, and each step is awaited by polling state inside the
 * programs.
 */
using System;
using System.Collections;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using IFCApplication;
using Tests.Boot;
using Xunit;

namespace Tests.App
{
    /// <summary>
    /// Group mode: the group messages' text, and a master driving a worker: two programs of this
    /// process whose group messages go to the loopback broadcast on one port that both bind.
    /// </summary>
    public class GroupTests
    {
        /// <summary>
        /// This holds both separator characters and a percent sequence. Every text field must come
        /// back from parsing unchanged.
        /// </summary>
        const string Text = "line 3: expected ';' | got '%7C'";

        [Fact]
        public void MessagesParseTheirContentBackWithSeparatorsInTextFields()
        {
            // The request's ID is generated, so it is read back from the parsed request for the
            // comparison below.
            UDPDiscoveryRequestMessage discovery = RoundTrip(new UDPDiscoveryRequestMessage("IFC-0001"), UDPDiscoveryRequestMessage.Parse);
            // The response is built from the request and carries the request's address and ID.
            UDPDiscoveryResponseMessage response = RoundTrip(new UDPDiscoveryResponseMessage(discovery, "IFC-0002", "IFC-0002", Text, GroupMode.Slave), UDPDiscoveryResponseMessage.Parse);
            Assert.Equal(new object[] { "IFC-0001", discovery.ID, "IFC-0002", "IFC-0002", Text, GroupMode.Slave },
                new object[] { response.RequesterAddress, response.RequestID, response.ResponderAddress, response.SerialNumber, response.NetworkName, response.Mode });

            DateTime start = new DateTime(2026, 1, 2, 3, 4, 5);
            // The barcode holds separators too, and the end time comes 30 minutes after the start.
            UDPPresenceMessage presence = RoundTrip(new UDPPresenceMessage("IFC-0002", Text, true, false, SlaveStatus.RunningScript, "16;01|55", Text, start, start.AddMinutes(30)), UDPPresenceMessage.Parse);
            Assert.Equal(new object[] { "IFC-0002", Text, true, false, SlaveStatus.RunningScript, "16;01|55", Text, start, start.AddMinutes(30) },
                new object[] { presence.RequesterAddress, presence.NetworkName, presence.IsChipPresent, presence.IsInterfacePlatePresent, presence.Status, presence.ChipBarcode, presence.LastError, presence.StartTime, presence.EndTime });
            // This overload carries a script index and is read back with Parse_Ex. Only the index
            // and the error are compared.
            UDPPresenceMessage chip = RoundTrip(new UDPPresenceMessage("IFC-0002", "m48-1", true, true, SlaveStatus.ScriptError, "1601", 3, Text), UDPPresenceMessage.Parse_Ex);
            Assert.Equal(new object[] { 3, Text }, new object[] { chip.ScriptIndex, chip.LastError });

            UDPExecuteMessage execute = RoundTrip(new UDPExecuteMessage("IFC-0001", "*", "RunScript", "wash;rinse"), UDPExecuteMessage.Parse);
            // A "*" target and an argument containing a separator must both come back whole.
            Assert.Equal(new object[] { "RunScript", "*", "wash;rinse" }, new object[] { execute.Command, execute.Target, execute.Arguments[0] });

            UDPLockRequestMessage request = RoundTrip(new UDPLockRequestMessage("IFC-0001", "IFC-0002", Text), UDPLockRequestMessage.Parse);
            Assert.Equal(new object[] { "IFC-0002", Text }, new object[] { request.Target, request.RequesterName });
            UDPLockAcquiredMessage acquired = RoundTrip(new UDPLockAcquiredMessage(request, "IFC-0002"), UDPLockAcquiredMessage.Parse);
            Assert.Equal(new object[] { "IFC-0001", request.ID, "IFC-0002" }, new object[] { acquired.RequesterAddress, acquired.RequestID, acquired.ResponderAddress });
            UDPLockReleaseMessage release = RoundTrip(new UDPLockReleaseMessage("IFC-0001", "IFC-0002", null), UDPLockReleaseMessage.Parse);
            // A null requester name is parsed back as an empty string.
            Assert.Equal(new object[] { "IFC-0002", "" }, new object[] { release.Target, release.RequesterName });
            Assert.Equal("IFC-0002", RoundTrip(new UDPLockReleasedMessage("IFC-0002"), UDPLockReleasedMessage.Parse).RequesterAddress);
        }

        /// <summary>
        /// Three checks run in order: the content's prefix must map to T, parsing must succeed, and
        /// the parsed message must rebuild the same content. Fields are compared by the caller.
        /// </summary>
        static T RoundTrip<T>(T message, Func<string, T> parse) where T : UDPRequestMessage
        {
            Assert.Equal(typeof(T), UDPMessagePrefixes.GetType(message.Content));
            T parsed = parse(message.Content);
            Assert.Equal(message.Content, parsed.Content);
            return parsed;
        }

        [Fact]
        public void MasterFindsLocksAndEjectsAWorkerThenReleasesIt()
        {
            // Both programs are prepared with this one port, so their group messages reach each
            // other.
            int port = RunningProgram.FreePort();
            using (RunningProgram worker = new RunningProgram(instrument => Member(instrument, port, "IFC-0002", GroupMode.Slave)))
            using (RunningProgram master = new RunningProgram(instrument => Member(instrument, port, "IFC-0001", GroupMode.Master)))
            {
                // The worker enters worker mode from its form's mode button.
                worker.Tap(Screens.None, "modeButton");
                worker.Until((form, context) => context.CurrentGroupMode == GroupMode.Slave, "The worker is not in worker mode", 5);

                // Discovery as ADD MORE WORKERS sends it; the worker found is kept as ADD WORKERS and SAVE keep it.
                master.Run((form, context) =>
                {
                    // Every access to the discovered list is done under its lock, as in Found.
                    // Clearing it first means any entry found next answers this request.
                    lock (context.CurrentDiscoveredSlaves)
                        context.CurrentDiscoveredSlaves.Clear();
                    context.SendDiscoveryRequest();
                    // Run needs a result, so 0 is returned.
                    return 0;
                });
                master.Until((form, context) => Found(context) == "IFC-0002 m48-1", "The worker was not found", 5);
                master.Run((form, context) =>
                {
                    lock (context.CurrentDiscoveredSlaves)
                        context.GroupMaster.Slaves.Add(context.CurrentDiscoveredSlaves[0]);
                    return 0;
                });
                // The worker's presence messages mark it present and report it closed.
                master.Until((form, context) => context.GroupMaster.Slaves[0].IsPresent && context.GroupMaster.Slaves[0].Status == SlaveStatus.Closed, "The worker is not present and closed", 5);

                // Master mode for a logged-in user; NEXT with the chip count of master and worker locks the worker.
                master.Run((form, context) => context.Login(context.UserManager.Users[0], "000000"));
                master.Tap(Screens.None, "modeButton");
                master.Tap(Screens.SelectChipCount, "okButton");
                // The master screen is read from a private field. It shows the workers once the
                // lock has been taken.
                master.Until((form, context) => (Screens)RunningProgram.Field(form, "currentMasterScreen") == Screens.EjectLoadSlaves, "The master did not show its workers", 10);
                // The worker records the master's serial as the address holding its lock.
                Assert.Equal("IFC-0001", worker.Run((form, context) => context.CurrentLockRequesterAddress));

                // EJECT reaches the worker's executor; its presence tells the master.
                master.Tap(Screens.EjectLoadSlaves, "fluidButton2");
                // The eject is seen on the worker first, and then on the master through the
                // worker's presence.
                worker.Until((form, context) => context.ScreenState == ScreenStates.Ejected, "The worker did not eject", 10);
                master.Until((form, context) => context.GroupMaster.Slaves[0].Status == SlaveStatus.Ejected, "The master did not see the worker ejected", 5);

                // EXIT releases the worker.
                master.Tap(Screens.None, "modeButton");
                // The worker clears its lock holder once the master leaves master mode.
                worker.Until((form, context) => context.CurrentLockRequesterAddress == null, "The worker was not released", 5);
            }
        }

        /// <summary>A group member of the given mode (GroupConfig.xml) and serial number, its group messages on the loopback broadcast.</summary>
        static void Member(Instrument instrument, int port, string serial, GroupMode mode)
        {
            // Broadcasts to the loopback broadcast address reach both programs in this process,
            // since both bind the same port.
            Instrument.Set(RunningProgram.Key, "UDPGroupAddress", "127.255.255.255");
            Instrument.Set(RunningProgram.Key, "UDPGroupPort", port);
            Instrument.Set(RunningProgram.Key, "InstrumentSerialNumber", serial);
            // This replaces the copied configuration, with the mode's enum name as the element
            // text, for example Master.
            File.WriteAllText(Path.Combine(instrument.Disk, "IFC/Configuration/GroupConfig.xml"), "<GroupMembershipConfiguration><GroupMode>" + mode + "</GroupMode></GroupMembershipConfiguration>");
        }

        /// <summary>
        /// This returns null while nothing has been found. Otherwise it gives the first entry's
        /// serial and name joined by a space, for example "IFC-0002 m48-1".
        /// </summary>
        static string Found(IFCApplication.AppContext context)
        {
            lock (context.CurrentDiscoveredSlaves)
                return context.CurrentDiscoveredSlaves.Count == 0 ? null : context.CurrentDiscoveredSlaves[0].SerialNumber + " " + context.CurrentDiscoveredSlaves[0].Name;
        }
    }
}
