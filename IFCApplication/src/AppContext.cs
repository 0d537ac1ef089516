/*
 * Runs the application's shared context: the signed-in user, validators, script and user managers,
 * a key/value scratch store, group (master/slave) networking over UDP, and the remote automation
 * command interface. The constructor loads scripts and users, starts the automation server, binds
 * one UdpClient and starts two background threads. UDPReceiveThread decodes incoming group
 * messages and updates lock and presence state. SlavePresenceThread either broadcasts this
 * device's presence as a slave or ages the slaves' lock and presence flags as a master. Both
 * threads send through the same client under syncUDPObj, and they share the slave objects and the
 * scratch store with the UI-facing members.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics;
using System.Collections.Generic;
using Microsoft.Win32;
using System.Threading;
using System.Text;
using System.Xml.Serialization;
using System.Net;
using System.Net.Sockets;

using IFCInterface;
using Automation;
using AutomationInterface;
using StateMachine;
using Logger;
using System.Drawing;
using System.Drawing.Imaging;

namespace IFCApplication
{
   #region AppContexts

    /// <summary>
    /// This class represents the application context.
    /// </summary>
    public class AppContext : IFCContext, IAutomationServer
    {
        // Mail
        private MailSender sender;
        /// <summary>
        /// Created on first access and then reused, so every notification shares one sender whose
        /// server settings are copied in just before each send.
        /// </summary>
        public MailSender MailSender
        { get { if (sender == null) sender = new MailSender(this); return sender; } }

        // Current user. By default it's DefaultUser.
        protected static User defaultUser = new User(UserType.Normal);
        /// <summary>
        /// Null means nobody is signed in; readers should go through CurrentUser, which substitutes
        /// the shared default user in that case.
        /// </summary>
        protected User currentUser;
        public User DefaultUser
        { get { return defaultUser; } }
        // Slave user
        protected static SlaveUser slaveUser = new SlaveUser();
        public SlaveUser SlaveUser
        { get { return slaveUser; } }
        /// <summary>
        /// Never returns null: with no login it yields the static defaultUser, which every
        /// AppContext shares and which the constructor resets to a normal user with a placeholder
        /// name.
        /// </summary>
        public User CurrentUser { get { if (currentUser == null) return defaultUser; else return currentUser; } set { currentUser = value; } }
        /// <summary>
        /// Compares by reference, so it is true only when a user other than the shared default
        /// object has been stored through Login or the CurrentUser setter.
        /// </summary>
        public bool IsLoggedIn { get { return currentUser != null && currentUser != defaultUser; } }

        //UI
        protected RootForm rootForm;
        protected Panel rootPanel;
        public RootForm RootForm
        { get { return rootForm; } }
        public Panel RootPanel
        { get { return rootPanel; } }

        // Dictionary of temporary values.
        private Dictionary<string, object> tempValues = new Dictionary<string, object>();

        // Access to temporary values. Setting a null value removes an existing key.
        public object this[string keyName]
        {
            // A missing key reads as null, so callers cannot tell an absent key from one stored
            // with a null value.
            get
            {
                if (tempValues.ContainsKey(keyName))
                    return tempValues[keyName];
                return null;
            }
            // Setting a new key adds it even when the value is null. Setting an existing key to
            // null removes it, and a non-null value replaces the old one.
            set
            {
                if (tempValues.ContainsKey(keyName))
                {
                    if (value != null)
                        tempValues[keyName] = value;
                    else
                        tempValues.Remove(keyName);
                }
                else
                    tempValues.Add(keyName, value);
            }
        }

        // Script manager
        protected ScriptManager scriptManager;
        public ScriptManager ScriptManager
        { get { return scriptManager; } }

        // User manager
        protected UserManager userManager;
        public UserManager UserManager
        { get { return userManager; } }

        // Current state
        protected ScreenStates screenState;
        public ScreenStates ScreenState
        { get { return screenState; } set { screenState = value; } }

        // Barcode validator
        protected BarcodeValidator barcodeValidator = new BarcodeValidator();
        public BarcodeValidator BarcodeValidator
        { get { return barcodeValidator; } }

        // Validators
        protected LoginPasswordValidator loginValidator;
        protected PasswordValidator passwordValidator;
        protected NewUserNameValidator newUserValidator;
        protected UserNameValidator userValidator;
        protected ScriptNameValidator scriptNameValidator;
        protected IPAddressValidator ipAddressValidator;
        protected IPPortValidator ipPortValidator;
        protected HeaterTemperatureValidator temperatureValidator;
        public LoginPasswordValidator LoginValidator { get { return loginValidator; } }
        public PasswordValidator PasswordValidator { get { return passwordValidator; } }
        public NewUserNameValidator NewUserValidator { get { return newUserValidator; } }
        public UserNameValidator UserValidator { get { return userValidator; } }
        public ScriptNameValidator ScriptNameValidator { get { return scriptNameValidator; } set { scriptNameValidator = value; } }
        public IPAddressValidator IPAddressValidator { get { return ipAddressValidator; } set { ipAddressValidator = value; } }
        public IPPortValidator IPPortValidator { get { return ipPortValidator; } set { ipPortValidator = value; } }
        public HeaterTemperatureValidator TemperatureValidator { get { return temperatureValidator; } set { temperatureValidator = value; } }

        // Current UDP network settings
        protected NetworkSetting currentNetworkSetting;
        public NetworkSetting CurrentNetworkSetting { get { return currentNetworkSetting; } set { currentNetworkSetting = value; } }

        // IP adress
        protected string currentIPAddress;
        public string CurrentIPAddress
        { get { return currentIPAddress; } set { currentIPAddress = value; } }

        // UDP threads for group messages and slave presence
        protected Thread udpThread;
        protected Thread slavePresenceThread;

        /// <summary>
        /// Bound to the group port in the constructor and used both to receive and to send, so this
        /// device also receives its own broadcasts; the receive handlers skip messages carrying
        /// this device's serial number for that reason.
        /// </summary>
        protected UdpClient udp;
        // Where group messages go and the port they are received on: settings, by default the instrument's broadcast
        protected IPEndPoint udpGroup = new IPEndPoint(IPAddress.Parse((string)Registry.GetValue(PathManager.RegistryRoot, "UDPGroupAddress", "255.255.255.255")),
            (int)Registry.GetValue(PathManager.RegistryRoot, "UDPGroupPort", 9050));

        #region ======> Group mode ( master / slave) management
        // Current mode (Single, Master, Slave)
        protected GroupMember groupMembership;
        /// <summary>
        /// Null means single mode. A SlaveIFC instance makes this device a slave, and any other
        /// member makes it a master.
        /// </summary>
        public GroupMember GroupMembership { get { return groupMembership; } set { groupMembership = value; } }
        /// <summary>
        /// Null unless the current membership is a GroupMaster.
        /// </summary>
        public GroupMaster GroupMaster { get { return groupMembership as GroupMaster; } }
        /// <summary>
        /// Derived only from the runtime type of groupMembership: for example, a MasterIFC instance
        /// reports Master and no membership reports Single. It is what discovery responses
        /// advertise.
        /// </summary>
        public GroupMode GroupMode 
        {
            get
            {
                if (groupMembership == null)
                    return GroupMode.Single;
                else 
                {
                    if (groupMembership is SlaveIFC)
                        return GroupMode.Slave;
                    else
                        return GroupMode.Master;
                }
            }
        }

        // Current group mode in case we are running under "One Platform" mode (master + slave in same device)
        protected GroupMode currentGroupMode;
        /// <summary>
        /// Kept separately from GroupMode. A lock request is accepted only when this field, not the
        /// membership type, says Slave.
        /// </summary>
        public GroupMode CurrentGroupMode
        {
            get { return currentGroupMode; }
            set { currentGroupMode = value; }
        }

        // Current lock
        protected string currentLockRequesterAddress;
        /// <summary>
        /// Holds the serial number of the master that owns this slave's lock; null means unlocked.
        /// Setting it to null through this property also clears the requester name, but the receive
        /// thread writes the fields directly and clears both itself.
        /// </summary>
        public string CurrentLockRequesterAddress { get { return currentLockRequesterAddress; } set { currentLockRequesterAddress = value; if (value == null) currentLockRequesterName = null; } }

        protected string currentLockRequesterName;
        public string CurrentLockRequesterName { get { return currentLockRequesterName; } }

        public DateTime LastCurrentLockRequestDateTime { get { return lastCurrentLockRequestDateTime; } }

        /// <summary>
        /// Set each time a lock request is accepted, including renewals from the same holder; the
        /// presence thread drops the lock when this timestamp is more than 20 seconds old.
        /// </summary>
        protected DateTime lastCurrentLockRequestDateTime;

        public SlaveEnvironment SlaveEnv { get { return slaveEnv; } set { slaveEnv = value; } }
        protected SlaveEnvironment slaveEnv;

        /// <summary>
        /// Lock requests are accepted from a new requester only while the executor reports idle.
        /// </summary>
        public bool IsIdle { get { return Executor.IsIdle; } }

        /// <summary>
        /// Serializes sends on the shared UdpClient, because the receive thread sends replies and
        /// the presence thread sends presence and lock requests.
        /// </summary>
        protected object syncUDPObj = new object();

        /// <summary>
        /// Filled by the discovery-response handler on the UDP thread and guarded by locking the
        /// collection itself.
        /// </summary>
        protected ObservableCollection<SlaveIFC> currentDiscoveredSlaves = new ObservableCollection<SlaveIFC>();

        /// <summary>
        /// Event raised, when a discovery response comes in
        /// </summary>
        public event EventHandler<UDPDiscoveryResponseMessageArgs> DiscoveryResponseMessageReceived;

        /// <summary>
        /// Event raised, when a presence message comes in
        /// </summary>
        public event EventHandler SlavePresenceMessageReceived;

        /// <summary>
        /// Event raised, when the presence of a slave changes
        /// </summary>
        public event EventHandler SlavePresenceChanged;

        /// <summary>
        /// The same collection instance is returned each time, so any reader sharing it with the
        /// UDP thread should lock on it while reading.
        /// </summary>
        public ObservableCollection<SlaveIFC> CurrentDiscoveredSlaves
        {
            get { return currentDiscoveredSlaves; }
        }
        #endregion

        /// <summary>
        /// The order matters: validators receive this context first, and scripts and users are
        /// loaded before the automation server starts accepting commands that read them. The
        /// UdpClient is created before the threads that use it.
        /// </summary>
        public AppContext(RootForm rootForm, Panel rootPanel)
        {
            // The default user is static, so each new context overwrites its type and name.
            defaultUser.Type = UserType.Normal;
            defaultUser.Name = "No user logged in";

            // Validators
            loginValidator = new LoginPasswordValidator(this);
            passwordValidator = new PasswordValidator(this);
            newUserValidator = new NewUserNameValidator(this);
            userValidator = new UserNameValidator(this);
            scriptNameValidator = new ScriptNameValidator(this);
            ipAddressValidator = new IPAddressValidator(this);
            ipPortValidator = new IPPortValidator(this);
            temperatureValidator = new HeaterTemperatureValidator(this);

            this.rootForm = rootForm;
            this.rootPanel = rootPanel;

            // The script list must be loaded here because remote RUN_SCRIPT, SCRIPT_LIST and slave
            // RunScript commands look scripts up in it.
            scriptManager = new ScriptManager();
            this.ScriptManager.Load();

            userManager = new UserManager();
            userManager.Load();

            topazDatabase = new TopazDatabase(this);

            runtime = new ScriptEngine.Runtime();

            // Add available adaptors
            PlateAdaptors.Add(new SmartChipAdaptor());
            PlateAdaptors.Add(new M48Adaptor());
            PlateAdaptors.Add(new M96Adaptor());

            // The automation port comes from the registry, falling back to 7998 when the value is
            // absent.
            AutomationServer.Setup("ifcserver.rem", (int)Registry.GetValue(PathManager.RegistryRoot, "AutomationPort", 7998), this);

            // Groups and slave management
            groupMembership = null;
            // Binding to the configured group port (9050 by default) lets this client both receive
            // group traffic and send to udpGroup.
            udp = new UdpClient(udpGroup.Port);
            // A group address setting at a network's broadcast is sent only when broadcasts are allowed
            udp.EnableBroadcast = true;
            // Both loops run until the thread is aborted, and they catch ThreadAbortException so
            // they end quietly.
            udpThread = new Thread(UDPReceiveThread);
            udpThread.Start();

            slavePresenceThread = new Thread(SlavePresenceThread);
            slavePresenceThread.Start();

            // Subscribed after the receive thread starts, so a response that arrives before this
            // line is not added to the discovered list.
            DiscoveryResponseMessageReceived += new EventHandler<UDPDiscoveryResponseMessageArgs>(AppContext_DiscoveryResponseMessageReceived);

            // Only the log that is active at construction time gets the BARCODE tag hook.
            if (Logger.Log.ActiveLog != null)
                Logger.Log.ActiveLog.ProcessConfigurationTag += new ProcessConfigurationTagHandler(ActiveLog_ProcessConfigurationTag);        
        }

        /// <summary>
        /// Runs on the UDP receive thread for each discovery response from another device. Only
        /// responders that report Slave mode are turned into SlaveIFC entries.
        /// </summary>
        protected void AppContext_DiscoveryResponseMessageReceived(object sender, UDPDiscoveryResponseMessageArgs e)
        {
            lock (currentDiscoveredSlaves)
            {
                // Masters and single-mode devices also answer discovery, so their responses are
                // skipped here.
                if (e.Message.Mode == GroupMode.Slave)
                {
                    SlaveIFC slave = new SlaveIFC();
                    slave.IPAddress = e.Message.ResponderAddress;
                    slave.SerialNumber = e.Message.SerialNumber;
                    slave.Name = e.Message.NetworkName;

                    // Nothing is de-duplicated: the same slave answering two discovery requests
                    // appears twice, unless the list is cleared between rounds.
                    currentDiscoveredSlaves.Add(slave);
                }
            }
        }


        #region UDP message management
        /// <summary>
        /// Send a UDP message
        /// </summary>
        /// <param name="msg"></param>
        public void SendUDPRequestMessage(UDPRequestMessage msg)
        {
            // The message text is encoded as ASCII, so any non-ASCII character, for example in a
            // network name, becomes '?' on the wire.
            byte[] tr2 = Encoding.ASCII.GetBytes(msg.Content);

            IPEndPoint server;
            // Sent to the group endpoint rather than to a specific peer; receivers filter by the
            // serial numbers inside the message.
            lock (syncUDPObj)
            {
                server = udpGroup;
                udp.Send(tr2, tr2.Length, server);
            }
        }

        /// <summary>
        /// Send a UDP message
        /// </summary>
        /// <param name="msg"></param>
        public void SendUDPResponseMessage(UDPResponseMessage msg)
        {
            // Identical transport to SendUDPRequestMessage; the two names only separate replies
            // from requests at the call sites.
            byte[] tr2 = Encoding.ASCII.GetBytes(msg.Content);

            IPEndPoint server;
            lock (syncUDPObj)
            {
                server = udpGroup;
                udp.Send(tr2, tr2.Length, server);
            }
        }

        /// <summary>
        /// Send a discovery request
        /// </summary>
        public void SendDiscoveryRequest()
        {
            // The requester field carries this device's serial number, which lets this device
            // recognize and skip its own request when it loops back.
            UDPDiscoveryRequestMessage msg = new UDPDiscoveryRequestMessage(SoftwareConfiguration.SerialNumber);
            SendUDPRequestMessage(msg);
        }

        /// <summary>
        /// Send a lock request
        /// </summary>
        public void SendLockRequest(SlaveIFC slave)
        {
            // Send a message to the slave
            UDPLockRequestMessage msg = new UDPLockRequestMessage(SoftwareConfiguration.SerialNumber, slave.SerialNumber, NetworkConfiguration.NetworkName);
            // The slave accepts only when the target serial matches its own and it is either free
            // and idle or already locked by this same requester.
            SendUDPRequestMessage(msg);
        }

        /// <summary>
        /// Send a lock release request
        /// </summary>
        public void SendLockRelease(SlaveIFC slave)
        {
            // Send a message to the slave
            UDPLockReleaseMessage msg = new UDPLockReleaseMessage(SoftwareConfiguration.SerialNumber, slave.SerialNumber, NetworkConfiguration.NetworkName);
            // The slave clears its lock only if this device's serial is the one that currently
            // holds it.
            SendUDPRequestMessage(msg);
        }

        /// <summary>
        /// Sent with this device's own serial. Masters match it against their slave list and clear
        /// that slave's IsLocked flag.
        /// </summary>
        public void SendLockReleased()
        {
            // Send a message to the slave
            UDPLockReleasedMessage msg = new UDPLockReleasedMessage(SoftwareConfiguration.SerialNumber);
            SendUDPRequestMessage(msg);
        }

        /// <summary>
        /// Receive incoming group messages
        /// </summary>
        public void UDPReceiveThread()
        {
            // The outer try only catches ThreadAbortException, so an error from Receive itself
            // ends the thread, while parse and handling errors are caught inside the loop.
            try
            {
                while (true)
                {
                    // Receive fills this endpoint with the sender's address, which no handler
                    // reads; peers are identified by serial numbers inside the message text.
                    IPEndPoint endpoint = new IPEndPoint(IPAddress.Any, 0);
                    // Blocks until a datagram arrives on the group port.
                    byte[] data = udp.Receive(ref endpoint);
                    // Any exception while parsing or handling a datagram is swallowed, so one
                    // malformed message is dropped and the loop carries on.
                    try
                    {
                        string message = Encoding.ASCII.GetString(data, 0, data.Length);
                        // The message type is chosen from the text's prefix; a text whose prefix
                        // matches none of the branches below falls through and is ignored.
                        Type t = UDPMessagePrefixes.GetType(message);

                        if (t == typeof(UDPDiscoveryRequestMessage))
                        {
                            // Someone is looking for a master / slave IFC, Reply only if I'm not that person !
                            UDPDiscoveryRequestMessage msgDiscovery = UDPDiscoveryRequestMessage.Parse(message);
                            // Discovery requests are broadcast, so without this check a device
                            // would answer its own request.
                            if (msgDiscovery.RequesterAddress != SoftwareConfiguration.SerialNumber)
                            {
                                UDPDiscoveryResponseMessage msgResponse = new UDPDiscoveryResponseMessage(msgDiscovery, SoftwareConfiguration.SerialNumber,
                                    SoftwareConfiguration.SerialNumber, NetworkConfiguration.NetworkName, GroupMode);
                                SendUDPResponseMessage(msgResponse);
                            }                            
                        }
                        else if (t == typeof(UDPDiscoveryResponseMessage))
                        {
                            // Someone is responding to master discovery
                            UDPDiscoveryResponseMessage msgResponse = UDPDiscoveryResponseMessage.Parse(message);
                            // Only responses from other devices raise the event; the constructor's
                            // handler then adds reporting slaves to CurrentDiscoveredSlaves.
                            if (msgResponse.ResponderAddress != SoftwareConfiguration.SerialNumber)
                            {
                                // Maunally raise the event
                                if (DiscoveryResponseMessageReceived != null)
                                   DiscoveryResponseMessageReceived(this, new UDPDiscoveryResponseMessageArgs(msgResponse));
                            }
                        }
                        else if (t == typeof(UDPPresenceMessage))
                        {
                            UDPPresenceMessage msgPresence;
                            // The parser is chosen by this device's own RFID setting, so the form
                            // that carries a script index is read only when RFID hardware is
                            // configured here.
                            if (HardwareConfiguration.RFID == null)
                                msgPresence = UDPPresenceMessage.Parse(message);
                            else
                                msgPresence = UDPPresenceMessage.Parse_Ex(message);

                            // Find the corresponding slave
                            UpdateSlavePresences(msgPresence);
                        }
                        else if (t == typeof(UDPExecuteAckMessage))
                        {
                            UDPExecuteAckMessage msgAck = UDPExecuteAckMessage.Parse(message);
                        }
                        else if (t == typeof(UDPExecuteMessage))
                        {
                            // Execute commands are acted on only when the target is missing, "*"
                            // or this device's serial, and each command also requires the sender
                            // to hold this slave's lock.
                            UDPExecuteMessage msgExecute = UDPExecuteMessage.Parse(message);
                            // Is it for me ?
                            if (msgExecute.Target == null || msgExecute.Target == "*" || msgExecute.Target == SoftwareConfiguration.SerialNumber)  
                            {
                                // The first argument is the event name passed to the executor
                                // queue.
                                if (msgExecute.Command == "QueueEvent")
                                {
                                    // It is for me and i'm locked, then I could request to run an event
                                    if (msgExecute.RequesterAddress == currentLockRequesterAddress)
                                        Executor.QueueEvent(msgExecute.Arguments[0]);
                                }
                                else if (msgExecute.Command == "RunScript")
                                {
                                    // Same lock-holder check as QueueEvent: commands from a master
                                    // that does not hold the lock are ignored.
                                    if (msgExecute.RequesterAddress == currentLockRequesterAddress)
                                    {
                                        Script script=null;
                                        // Case-sensitive exact match on the first argument, and
                                        // the first match wins; if nothing matches, the command is
                                        // ignored without any reply.
                                        foreach (Script s in this.ScriptManager.Scripts)
                                        {
                                            if (s.Name == msgExecute.Arguments[0])
                                            {
                                                script = s;
                                                break;
                                            }
                                        }

                                        if (script != null)
                                        {
                                            // The current script is reassigned only when it
                                            // differs, so a repeated run of the same script keeps
                                            // the existing selection.
                                            if (CurrentScript != script)
                                                CurrentScript = script;

                                            // The executor receives the command name itself
                                            // ("RunScript"), not the script name; the script is
                                            // conveyed through CurrentScript set just above.
                                            Executor.ExecuteSlaveCommand(msgExecute.Command);
                                        }
                                    }
                                }
                                else if ( msgExecute.Command == "QuitSlaveMode")
                                {
                                    // It is for me and i'm locked, then I could request to quit slave mode
                                    if (msgExecute.RequesterAddress == currentLockRequesterAddress)
                                        Executor.QueueEvent(GUIEvents.ExitSlaveMode);
                                }
                            }
                        }
                        else if (t == typeof(UDPLockRequestMessage))
                        {
                            // Lock handshake, slave side: accept, then record the holder and reply
                            // with LockAcquired so the master can mark this slave as locked.
                            UDPLockRequestMessage msgLockRequest = UDPLockRequestMessage.Parse(message);
                            // A request is accepted when it targets this serial, the current group
                            // mode is Slave, and either the slave is free and idle or the same
                            // master is renewing. For example, with master A holding the lock, a
                            // request from master B is ignored, while A's periodic re-request
                            // refreshes the timestamp.
                            if ( msgLockRequest.Target == SoftwareConfiguration.SerialNumber &&
                               currentGroupMode == GroupMode.Slave &&
                               ( ( currentLockRequesterAddress == null && IsIdle ) ||  currentLockRequesterAddress == msgLockRequest.RequesterAddress ))

                            {   // OK here, lets accept the lock
                                // Assigned through the fields rather than the property, so the
                                // name is stored explicitly alongside the address.
                                currentLockRequesterAddress = msgLockRequest.RequesterAddress;
                                currentLockRequesterName = msgLockRequest.RequesterName;
                                lastCurrentLockRequestDateTime = DateTime.Now;

                                UDPLockAcquiredMessage msgLockAcquired = new UDPLockAcquiredMessage(msgLockRequest, SoftwareConfiguration.SerialNumber);
                                SendUDPResponseMessage(msgLockAcquired);
                            }
                        }
                        else if (t == typeof(UDPLockReleaseMessage))
                        {
                            // Only the current holder can release. A release from any other
                            // serial, or one that arrives when no lock is held, leaves the state
                            // unchanged.
                            UDPLockReleaseMessage msgLockRelease = UDPLockReleaseMessage.Parse(message);
                            if (msgLockRelease.RequesterAddress == currentLockRequesterAddress)
                            {   // Release the lock ...
                                currentLockRequesterAddress = null;
                                currentLockRequesterName = null;
                            }
                        }
                        else if (t == typeof(UDPLockReleasedMessage))
                        {
                            // A slave announcing it freed itself; masters clear the matching
                            // slave's IsLocked flag.
                            UDPLockReleasedMessage msgLockReleased = UDPLockReleasedMessage.Parse(message);
                            UpdateSlaveLocks(msgLockReleased);
                        }
                        else if (t == typeof(UDPLockAcquiredMessage))
                        {
                            UDPLockAcquiredMessage msgLockAcquired = UDPLockAcquiredMessage.Parse(message);
                            // LockAcquired replies are broadcast, so each master checks that the
                            // original requester was itself before marking the slave as locked.
                            if (msgLockAcquired.RequesterAddress == SoftwareConfiguration.SerialNumber)
                            {   // Lock acquired ...
                                UpdateSlaveLocks(msgLockAcquired);
                            }
                        }
                    }
                    catch
                    {
                    }
                }
            }
            catch (ThreadAbortException)
            {
            }
        }

        /// <summary>
        /// This thread do the following
        /// - 1. If machine is slave
        /// - ===> Send presence message to master, check the age of the current lock and sleep 1 second.
        /// - 2. If machine is a master
        /// - ===> Update the state of the slave(s) from their last presence messages, then sleep 3 seconds.
        /// </summary>
        public void SlavePresenceThread()
        {
            // Each pass takes one of two branches by membership type: a slave sends presence and
            // ages its lock every second, and any other mode runs the master branch and waits 3
            // seconds.
            try
            {
                while (true)
                {
                    // Raises the debug indent level from 0 to 1 at the start of every pass.
                    if (Debug.IndentLevel == 0)
                        Debug.IndentLevel++;

                    // Set only when the master branch has handled the scratch-store "SlaveList". A
                    // true value skips the second scratch-store block below so that list is not
                    // processed twice in the same pass.
                    bool errorRaised = false;

                    // Slave side: one presence broadcast per second carries the plate flags,
                    // status, barcode and last error so masters can refresh their view.
                    if (groupMembership != null && groupMembership is SlaveIFC)
                    {
                        SlaveStatus status = Executor.CurrentSlaveStatus;

                        UDPPresenceMessage msgSlave;
                        // Four message shapes: with RFID hardware the message adds the chip's
                        // script index, and while a script is running it also adds the script
                        // start and end times.
                        if (HardwareConfiguration.RFID == null)
                        {
                            if (status != SlaveStatus.RunningScript)
                                msgSlave = new UDPPresenceMessage(SoftwareConfiguration.SerialNumber, NetworkConfiguration.NetworkName, IsPlateIn, IsInterfacePlateIn, Executor.CurrentSlaveStatus, CurrentBarcode, LastError);
                            else
                                msgSlave = new UDPPresenceMessage(SoftwareConfiguration.SerialNumber, NetworkConfiguration.NetworkName, IsPlateIn, IsInterfacePlateIn, Executor.CurrentSlaveStatus, CurrentBarcode, LastError, ScriptStartTime, ScriptEndTime);
                        }
                        else
                        {
                            if (status != SlaveStatus.RunningScript)
                                msgSlave = new UDPPresenceMessage(SoftwareConfiguration.SerialNumber, NetworkConfiguration.NetworkName, IsPlateIn, IsInterfacePlateIn, Executor.CurrentSlaveStatus, CurrentBarcode, CurrentChipStatus.ScriptIndex, LastError);
                            else
                                msgSlave = new UDPPresenceMessage(SoftwareConfiguration.SerialNumber, NetworkConfiguration.NetworkName, IsPlateIn, IsInterfacePlateIn, Executor.CurrentSlaveStatus, CurrentBarcode, CurrentChipStatus.ScriptIndex, LastError, ScriptStartTime, ScriptEndTime);
                        }

                        // Presence goes out through the group endpoint like any request; masters
                        // match it by the serial inside.
                        SendUDPRequestMessage(msgSlave);

                        // Look for last lock request
                        DateTime now = DateTime.Now;
                        // A lock expires when no request has been accepted for more than 20
                        // seconds. Masters re-request every 3 seconds while RequestLock is set, so
                        // an active holder keeps renewing well within that window.
                        TimeSpan ts = now - lastCurrentLockRequestDateTime;
                        if (ts.TotalSeconds > 20.0)
                            currentLockRequesterAddress = null;

                        // This sleep sets the presence rate masters rely on for slave liveness.
                        Thread.Sleep(1000);
                    }
                    else
                    {
                        // Single mode reaches the else branch too but does nothing here except
                        // sleep.
                        if (groupMembership != null && groupMembership is MasterIFC)
                        {
                            MasterIFC master = groupMembership as MasterIFC;

                            bool changed = false;

                            DateTime now = DateTime.Now;

                            // Each registered slave gets three updates: a presence-flip check,
                            // expiry of the lock flag 8 seconds after the last LockAcquired, and a
                            // fresh lock request while RequestLock is set.
                            foreach (SlaveIFC slave in master.Slaves)
                            {
                                // Update connect flag
                                if (slave.LastIsPresent != slave.IsPresent)
                                {
                                    changed = true;
                                    slave.LastIsPresent = slave.IsPresent;
                                }

                                // setup the lock flag
                                if ((now - slave.LastLockedAt).TotalSeconds > 8)
                                    slave.IsLocked = false;

                                // check lock request from the user
                                if (slave.RequestLock == true)
                                    SendLockRequest(slave);
                            }

                            // The scratch-store "SlaveList" holds a second set of slave objects;
                            // only their presence flags are refreshed here.
                            if (this["SlaveList"] != null)
                            {
                                foreach (SlaveIFC slave in (List<SlaveIFC>)this["SlaveList"])
                                {
                                    // Update connect flag
                                    if (slave.LastIsPresent != slave.IsPresent)
                                    {
                                        changed = true;
                                        slave.LastIsPresent = slave.IsPresent;
                                    }
                                }

                                // Marks that the scratch-store list was already handled this pass,
                                // so the block below is skipped.
                                errorRaised = true;
                            }

                            if (changed == true)
                            { 
                                // Call interested user to update its screen
                                if (SlavePresenceChanged != null)
                                   SlavePresenceChanged(this, EventArgs.Empty);
                            }
                        }

                        // Master and single modes both pass 3 seconds per cycle, which also paces
                        // the lock re-requests.
                        Thread.Sleep(3000);
                    }

                    // Runs in slave mode, single mode, or master mode without a scratch-store
                    // "SlaveList". It uses the scratch-store "GroupMode" and "MasterMember"
                    // entries rather than groupMembership.
                    if (errorRaised == false)
                    {
                        // Nullable so that a missing "GroupMode" entry simply fails the Master
                        // comparison below.
                        GroupMode? groupMode = null;
                        if (this["GroupMode"] != null)
                            groupMode = (GroupMode)this["GroupMode"];

                        GroupMember member = null;
                        // Only a "GroupMode" entry of Master together with a "MasterMember" entry
                        // enables this block; the cast assumes that entry holds a GroupMaster.
                        if (groupMode == GroupMode.Master && this["MasterMember"] != null)
                            member = (GroupMaster)this["MasterMember"];

                        if (member != null)
                        {
                            if (member is GroupMaster)
                            {
                                // Case for testing script on slave
                                bool changed = false;

                                if (this["SlaveList"] != null)
                                {
                                    foreach (SlaveIFC slave in (List<SlaveIFC>)this["SlaveList"])
                                    {
                                        // Update connect flag
                                        if (slave.LastIsPresent != slave.IsPresent)
                                        {
                                            changed = true;
                                            slave.LastIsPresent = slave.IsPresent;
                                        }
                                    }
                                }

                                if (changed == true)
                                {
                                    // Call interested user to update its screen
                                    if (SlavePresenceChanged != null)
                                        SlavePresenceChanged(this, EventArgs.Empty);
                                }
                            }
                        }
                    }
                }
            }
            catch(ThreadAbortException)
            {
            }
        }

        /// <summary>
        /// Update slave locks to all screen that may be use it.
        /// </summary>
        /// <param name="msg"></param>
        public void UpdateSlaveLocks(UDPLockAcquiredMessage msg)
        {
            // Only a master tracks slave locks; other modes ignore the acquired message.
            if (groupMembership is MasterIFC)
            {
                MasterIFC master = groupMembership as MasterIFC;
                // Fill slaves tree view
                foreach (SlaveIFC slave in master.Slaves)
                {
                    // Find slave bucket
                    if (slave.SerialNumber == msg.ResponderAddress)
                    {
                        // LastLockedAt starts the 8-second window after which the presence thread
                        // clears IsLocked unless another LockAcquired arrives. Only the first
                        // slave with the matching serial is updated.
                        slave.IsLocked = true;
                        slave.LastLockedAt = DateTime.Now;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Update slave locks to all screen that may be use it.
        /// </summary>
        /// <param name="msg"></param>
        public void UpdateSlaveLocks(UDPLockReleasedMessage msg)
        {
            // Matches on the requester address because a LockReleased message carries the
            // releasing slave's own serial in that field.
            if (groupMembership is MasterIFC)
            {
                // Fill slaves tree view
                foreach (SlaveIFC slave in GroupMaster.Slaves)
                {
                    // Find slave bucket
                    if (slave.SerialNumber == msg.RequesterAddress)
                    {
                        slave.IsLocked = false;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Update slave presence to all screen that may use this info
        /// </summary>
        /// <param name="msg"></param>
        public void UpdateSlavePresences(UDPPresenceMessage msg)
        {
            // Becomes true when the master branch handled the scratch-store "SlaveList"; it stops
            // the later fallback from updating that list a second time.
            bool done = false;
            
            // Master path: copy the message fields into every registered slave with the matching
            // serial, then do the same for the scratch-store list.
            if (groupMembership is MasterIFC)
            {
                MasterIFC master = groupMembership as MasterIFC;

                bool changed = false;

                foreach (SlaveIFC slave in master.Slaves)
                {
                    // Found the bucket ....
                    if (slave.SerialNumber == msg.RequesterAddress)
                    {
                        // Update presence information
                        slave.LastSeenAt = DateTime.Now;
                        
                        // A rename counts as a change so that listeners redraw the slave's label.
                        if (slave.Name != msg.NetworkName)
                            changed = true;

                        slave.Name = msg.NetworkName;
                        
                        slave.IsChipPresent = msg.IsChipPresent;
                        slave.IsInterfacePlatePresent = msg.IsInterfacePlatePresent;
                        slave.Status = msg.Status;
                        slave.ChipBarcode = msg.ChipBarcode;
                        // The script index is copied only with RFID hardware configured, matching
                        // the parser choice made on receipt.
                        if( HardwareConfiguration.RFID != null )
                            slave.ScriptIndex = msg.ScriptIndex;
                        slave.LastError = msg.LastError;

                        // Only this loop over the registered slaves copies the script start and
                        // end times; the scratch-store loops below leave them as they were.
                        slave.ScriptStartTime = msg.StartTime;
                        slave.ScriptEndTime = msg.EndTime;

                        // Update connect flag
                        if (slave.LastIsPresent != slave.IsPresent)
                        {
                            changed = true;
                            slave.LastIsPresent = slave.IsPresent;
                        }
                    }
                }
                
                // The scratch-store list gets the same field updates; its presence also sets done.
                if ( this["SlaveList"] != null)
                {
                    foreach (SlaveIFC slave in (List<SlaveIFC>)this["SlaveList"])
                    {
                        // Found the bucket ....
                        if (slave.SerialNumber == msg.RequesterAddress)
                        {
                            // Update presence information
                            slave.LastSeenAt = DateTime.Now;
                            if (slave.Name != msg.NetworkName)
                                changed = true;

                            slave.Name = msg.NetworkName;
                            
                            slave.IsChipPresent = msg.IsChipPresent;
                            slave.IsInterfacePlatePresent = msg.IsInterfacePlatePresent;
                            slave.Status = msg.Status;
                            slave.ChipBarcode = msg.ChipBarcode;
                            if (HardwareConfiguration.RFID != null)
                                slave.ScriptIndex = msg.ScriptIndex;
                            slave.LastError = msg.LastError;

                            // Update connect flag
                            if (slave.LastIsPresent != slave.IsPresent)
                            {
                                changed = true;
                                slave.LastIsPresent = slave.IsPresent;
                            }
                        }
                    }

                    // Set even when no slave in the list matched the serial.
                    done = true;
                }

                if (changed == true)
                {
                    // Call interested user to update its screen
                    if (SlavePresenceChanged != null)
                        SlavePresenceChanged(this, EventArgs.Empty);
                }
            }

            // Raised for every presence message in every mode, whether or not any slave matched or
            // changed.
            if (SlavePresenceMessageReceived != null)
                SlavePresenceMessageReceived(this, EventArgs.Empty);

            // Hacky but needed : handle case when user test script on Slave Mode
            {
                // Fallback for a device that is not a registered master or has no scratch-store
                // list: it applies the update only when the scratch store says Master and holds a
                // "MasterMember", and the same "SlaveList" key must exist for anything to change.
                if (done == false)
                {
                    GroupMode? groupMode = null;
                    if (this["GroupMode"] != null)
                        groupMode = (GroupMode)this["GroupMode"];

                    GroupMember member = null;
                    if (groupMode == GroupMode.Master && this["MasterMember"] != null)
                        member = (GroupMaster)this["MasterMember"];

                    if (member != null)
                    {
                        if (member is GroupMaster)
                        {
                            bool changed = false;

                            if (this["SlaveList"] != null)
                            {
                                foreach (SlaveIFC slave in (List<SlaveIFC>)this["SlaveList"])
                                {
                                    // Found the bucket ....
                                    if (slave.SerialNumber == msg.RequesterAddress)
                                    {
                                        // Update presence information
                                        slave.LastSeenAt = DateTime.Now;
                                        
                                        if (slave.Name != msg.NetworkName)
                                            changed = true;

                                        slave.Name = msg.NetworkName;
                                        
                                        slave.IsChipPresent = msg.IsChipPresent;
                                        slave.IsInterfacePlatePresent = msg.IsInterfacePlatePresent;
                                        slave.Status = msg.Status;
                                        slave.ChipBarcode = msg.ChipBarcode;
                                        if (HardwareConfiguration.RFID != null)
                                            slave.ScriptIndex = msg.ScriptIndex;
                                        slave.LastError = msg.LastError;
                                        
                                        // Update connect flag
                                        if (slave.LastIsPresent != slave.IsPresent)
                                        {
                                            changed = true;
                                            slave.LastIsPresent = slave.IsPresent;
                                        }
                                    }
                                }
                            }

                            if (changed == true)
                            {
                                // Call interested user to update its screen
                                if (SlavePresenceChanged != null)
                                    SlavePresenceChanged(this, EventArgs.Empty);
                            }
                        }
                    }

                    done = true;
                }
            }
        }
        #endregion

        /// <summary>
        /// Supplies the current barcode for the BARCODE log configuration tag.
        /// </summary>
        private void ActiveLog_ProcessConfigurationTag(Object sender, ProcessConfigurationTagArgs args)
        {
            // Only the exact tag "BARCODE" (case-sensitive) is filled; all other tags are left for
            // other handlers.
            if (string.Compare(args.Tag, "BARCODE") == 0)
                args.TagValue = CurrentBarcode;
        }

        #region Overrides of IFCContext
        /// <summary>
        /// Logs in the given user.
        /// </summary>
        /// <param name="user">User to log in.</param>
        /// <param name="password">Password of the user.</param>
        /// <returns>True if user was logged in, false otherwise.</returns>
        public bool Login(User user, string password)
        {
            // A failed authentication leaves the current user as it was, so a wrong password does
            // not sign out an existing session.
            if (userManager.Authenticate(user, password))
            {
                currentUser = user;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Logs out the current user.
        /// </summary>
        public void Logout()
        {
            // CurrentUser then falls back to the shared default user and IsLoggedIn becomes false.
            currentUser = null;
        }

        public void ChangePassword(User user, string newPassword)
        {
            // Only the user object is updated here; this method does not call the user manager to
            // store the change.
            user.Password = newPassword;
        }
        #endregion

        #region Implementation of IAutomationServer
        public void AttachClient(string name, string guid, IAutomationClient client)
        {
            // Every automation member below forwards to the server singleton and does nothing (or
            // reports false) when the server has not been set up.
            if (AutomationServer.Instance != null)
                AutomationServer.Instance.AttachClient(name, guid, client);            
        }

        public void AttachClient(string address, string guid)
        {
            if (AutomationServer.Instance != null)
                AutomationServer.Instance.AttachClient(address, guid);
        }

        public void DetachClient(string address, string guid)
        {
            if (AutomationServer.Instance != null)
                AutomationServer.Instance.DetachClient(address, guid);
        }

        public bool HasLock
        {
            get 
            { 
                // With no server instance, nobody can hold the automation lock.
                if( AutomationServer.Instance == null )
                    return false;
                return AutomationServer.Instance.HasLock;
            }
        }

        public bool Lock(string address, string guid)
        {
            if( AutomationServer.Instance == null)
                return false;

            // The result comes from the server; with no instance the caller always gets false.
            return AutomationServer.Instance.Lock(address, guid);
        }

        public void Release(string address, string guid)
        {
            if (AutomationServer.Instance != null)
                AutomationServer.Instance.Release(address, guid);
        }

        /// <summary>
        /// Dispatches on the exact command string. Results: Success, Error for bad arguments or
        /// failures, and InvalidCommand for unknown names. Queued commands return Success as soon
        /// as the event is queued, not when it completes.
        /// </summary>
        public ExecuteResult Execute(string address, string guid, string command, object[] arguments)
        { 
            if(command == "HELLO")
            {
                // Answers HELLO by broadcasting the event "YO" to automation clients.
                DispatchEvent("YO");
                return ExecuteResult.Success;
            }
            else if (command == "ADDSCRIPT" )
            {
                try
                {
                    // A missing argument or a non-string argument throws, and the catch below
                    // turns that into Error.
                    string scriptName = (string)arguments[0];
                    string scriptContent = (string)arguments[1];

                    // Names with a directory, drive or separator are refused before any file is
                    // written.
                    if (!IsPlainFileName(scriptName))
                        return ExecuteResult.Error;

                    Script s = new Script();
                    s.Name = scriptName;
                    // The file name is the script name plus ".txt" inside the script folder; for
                    // example, "Mix" is written to Mix.txt there, replacing any existing file of
                    // that name.
                    s.FileName = Path.Combine(PathManager.ScriptPath, scriptName + ".txt");
                    s.CreatedDateTime = DateTime.Now;
                    s.ModifiedDateTime = DateTime.Now;

                    // The using block closes the file before the script manager is updated with
                    // the new entry.
                    using (StreamWriter sr = File.CreateText(s.FileName))
                    {
                        sr.Write(scriptContent);
                    }

                    // The new Script object carries only the name, file name and timestamps; the
                    // content stays in the file just written.
                    ScriptManager.UpdateScript(s);

                    DispatchEvent("ADDSCRIPT_DONE");
                    return ExecuteResult.Success;
                }
                catch
                {
                    return ExecuteResult.Error;
                }
            }
            else if (command == "TAKE_SNAPSHOT")
            {
                try
                {
                    // Take screen shot
                    Image img = ScreenCapture.Snapshot();

                    // Encoded as an uncompressed BMP, so the byte array scales with the screen
                    // resolution.
                    MemoryStream stream = new MemoryStream();
                    img.Save(stream, ImageFormat.Bmp);

                    byte[] data;
                    data = stream.ToArray();

                    // The image bytes reach clients as the event's single parameter.
                    DispatchEvent("SNAPSHOT_TAKEN", data);
                    return ExecuteResult.Success;
                }
                catch
                {
                    return ExecuteResult.Error;
                }
            }
            else if (command == "CONFIRM_RUN_SCRIPT")
            {
                // CONFIRM_RUN_SCRIPT, LOAD and EJECT only queue an event; whether the state
                // machine acts on it depends on its current state.
                Executor.QueueEvent(GUIEvents.LoadScript);
                return ExecuteResult.Success;
            }
            else if (command == "LOAD")
            {
                Executor.QueueEvent(IFCEvents.Load);
                return ExecuteResult.Success;
            }
            else if (command == "EJECT")
            {
                Executor.QueueEvent(IFCEvents.Eject);
                return ExecuteResult.Success;
            }
            else if (command == "RUN_SCRIPT")
            {
                // No guard here: a missing or non-string argument throws out of Execute instead of
                // returning Error.
                string scriptName = (string)arguments[0];

                foreach (Script script in ScriptManager.Scripts)
                {
                    // Case-insensitive, unlike the slave RunScript lookup; for example, "mix"
                    // selects a script named "Mix". The first match is used.
                    if (string.Compare(scriptName, script.Name, true) == 0)
                    {
                        CurrentScript = script;

                        Executor.QueueEvent(GUIEvents.ScriptSelected);
                        return ExecuteResult.Success;
                    }
                }
                
                // Error when no script name matches.
                return ExecuteResult.Error;
            }
            else
                return ExecuteResult.InvalidCommand;
        }

        /// <summary>
        /// True only for a non-empty, non-rooted name with no directory or volume separator; for
        /// example, "run1" passes, while "a/b" and "C:x" fail.
        /// </summary>
        private static bool IsPlainFileName(string name)
        {
            if (string.IsNullOrEmpty(name) || Path.IsPathRooted(name))
                return false;
            char[] separators = new char[] { Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar, Path.VolumeSeparatorChar };
            return name.IndexOfAny(separators) < 0;
        }

        public void Set(string address, string guid, string parameter, object value)
        { 
            // MONITOR_READ_PRESSURE is the only parameter handled; any other name is ignored. A
            // value that is not a bool throws from the cast.
            if(parameter == "MONITOR_READ_PRESSURE")
            {
                MonitorReadPressure = (bool)value;
            }
        }

        public object Get(string parameter)
        {
            // Each name returns a string array, except IS_AUTO_RUN_READY, which returns a bool;
            // unknown names return null. The hardware lists come back empty when no hardware
            // configuration exists.
            if (parameter == "PRESSURECONFIG")
            {
                List<string> regulatorsNames = new List<string>();
                if (HardwareConfiguration == null)
                    return regulatorsNames.ToArray();

                foreach (PressureRegulator r in HardwareConfiguration.AllRegulators)
                {
                    // The Compression regulator is left out, and the others are prefixed:
                    // regulators "Main" and "Compression" give ["Set_Main"].
                    if (string.Compare(r.Name, "Compression", true) != 0)
                        regulatorsNames.Add("Set_" + r.Name);
                }
                return regulatorsNames.ToArray();
            }
            else if (parameter == "READPRESSURECONFIG")
            {
                List<string> sensorsNames = new List<string>();
                if (HardwareConfiguration == null)
                    return sensorsNames.ToArray();

                foreach (PressureSensor s in HardwareConfiguration.AllSensors)
                {
                    sensorsNames.Add(s.Name);
                }

                // Only in simulation are the current plate adaptor's port outputs listed after the
                // real sensors.
                if (this.IFC is IFCSimulation)
                {
                    IFCSimulation sim = this.IFC as IFCSimulation;
                    if (sim.CurrentPlateAdaptor != null)
                    {
                        foreach (PlateAdaptorPort port in sim.CurrentPlateAdaptor.Ports)
                        {
                            sensorsNames.Add(port.OutputName);
                        }
                    }
                }
                return sensorsNames.ToArray();
            }
            else if (parameter == "TEMPERATURESENSORCONFIG")
            {
                List<string> sensorsNames = new List<string>();
                // A configuration without a heater yields an empty list rather than an error.
                if (HardwareConfiguration == null || HardwareConfiguration.Heater == null)
                    return sensorsNames.ToArray();

                foreach (TemperatureSensor s in HardwareConfiguration.Heater.TemperatureSensors)
                {
                    sensorsNames.Add(s.Name);
                }
                return sensorsNames.ToArray();
            }
            else if (parameter == "VALVECONFIG")
            {
                List<string> valvesNames = new List<string>();
                if (HardwareConfiguration == null)
                    return valvesNames.ToArray();

                // Walks two levels of isolators under each main-tank regulator. Each isolator name
                // comes first, then each of its valves followed by that valve's actuator if it has
                // one, then each child isolator in the same pattern. Deeper nesting is not listed.
                foreach (PressureRegulator r in HardwareConfiguration.MainTank.Regulators)
                {
                    foreach (Isolator i in r.Isolators)
                    {
                        valvesNames.Add(i.Name);
                        foreach (Valve v in i.Valves)
                        {
                            valvesNames.Add(v.Name);
                            if (v.Actuator != null)
                                valvesNames.Add(v.Actuator.Name);
                        }
                        foreach (Isolator ii in i.Isolators)
                        {
                            valvesNames.Add(ii.Name);
                            foreach (Valve v in ii.Valves)
                            {
                                valvesNames.Add(v.Name);
                                if (v.Actuator != null)
                                    valvesNames.Add(v.Actuator.Name);
                            }
                        }
                    }
                }
                
                return valvesNames.ToArray();
            }
            else if (parameter == "LOGCONFIG")
            {
                // A fixed list; it does not depend on the hardware configuration.
                return new string[] { "Events" };
            }
            else if (parameter == "SCRIPT_LIST")
            {
                List<string> scriptNames = new List<string>();
                foreach (Script s in ScriptManager.Scripts)
                {
                    scriptNames.Add(s.Name);
                }

                return scriptNames.ToArray();
            }
            else if (parameter == "IS_AUTO_RUN_READY")
            {
                // Checks the raw field, so any stored user, including one assigned through the
                // CurrentUser setter, counts as signed in; the instrument must also be ejected.
                if (currentUser != null && Executor.IsEjected == true)
                    return true;
                else
                    return false;
            }
            else
                return null;
        }

        public object Get(string parameter, object[] arguments)
        {
            // Every parameter returns null from this overload.
            return null;
        }

        public void DispatchEvent(string name)
        {
            if (AutomationServer.Instance != null)
                AutomationServer.Instance.DispatchEvent(name);
        }

        public void DispatchEvent(string name, object parameter)
        {
            // Passes null as the first argument, so the event goes through the server's
            // three-argument overload with a single parameter object.
            if (AutomationServer.Instance != null)
                AutomationServer.Instance.DispatchEvent(null, name, parameter);
        }

        public void DispatchEvent(string name, object[] parameters)
        {
            // The cast makes the whole array travel as one parameter instead of binding to a
            // params-style overload.
            if (AutomationServer.Instance != null)
                AutomationServer.Instance.DispatchEvent(null, name, (object)parameters);
        }
        #endregion
        
        // Notification
        public void SendNotificationMail()
        {
            // Sends only when the signed-in user has a notification address and a mail server is
            // configured; otherwise it silently skips.
            if (currentUser != null && string.IsNullOrEmpty(currentUser.EmailNotification) == false)
            {
                if (string.IsNullOrEmpty(this.NetworkConfiguration.MailServerAddress) == false )
                {
                    // The server settings are copied from the network configuration on every call,
                    // so changes there take effect on the next mail.
                    MailSender.Username = NetworkConfiguration.MailServerUsername;
                    MailSender.ServerName = NetworkConfiguration.MailServerAddress;
                    MailSender.ServerPort = NetworkConfiguration.MailServerPort;
                    MailSender.Password = NetworkConfiguration.MailServerPassword;

                    MailSender.From = NetworkConfiguration.MailServerFrom;
                    // Both CurrentScript and CurrentBarcode are read at send time; for example,
                    // script "Mix" on barcode "1234" gives the body "Script Mix just finished on
                    // chip 1234".
                    MailSender.SendMail(currentUser.EmailNotification, "IFC Notification",
                        string.Format("Script {0} just finished on chip {1}", CurrentScript.Name, CurrentBarcode), true);
                }
            }
        }
    }
#endregion
}
