/*
 * Extends IFCContext with the application's shared services and state: the root form and panel,
 * users and login, scripts, mail, keyboard validators, network and group settings, lock requests,
 * discovered slaves, and UDP messaging for discovery, presence and locks. Every method and setter
 * body is empty and every getter returns its type's default value. Reads therefore give null,
 * false or zero, assigned values are not kept, and the three events hold no handlers.
 */
using System;
using System.Windows.Forms;

namespace IFCApplication
{
  public class AppContext : IFCContext
  {
    public AppContext(RootForm rootForm, Panel rootPanel)
    {
    }

    public MailSender MailSender { get {return default(IFCApplication.MailSender);} }
    public User DefaultUser { get {return default(IFCApplication.User);} }
    public SlaveUser SlaveUser { get {return default(IFCApplication.SlaveUser);} }
    /// <summary>
    /// CurrentUser has only a setter; IsLoggedIn below is a separate getter that returns false
    /// without reading it.
    /// </summary>
    public User CurrentUser { set {} }
    public bool IsLoggedIn { get {return default(bool);} }
    public RootForm RootForm { get {return default(IFCApplication.RootForm);} }
    public Panel RootPanel { get {return default(System.Windows.Forms.Panel);} }
    public ScriptManager ScriptManager { get {return default(IFCApplication.ScriptManager);} }
    public UserManager UserManager { get {return default(IFCApplication.UserManager);} }
    public ScreenStates ScreenState { set {} }

    /// <summary>
    /// The string-keyed indexer has only a setter, so entries written through it cannot be read
    /// back through this class.
    /// </summary>
    public object this[string index] { set {} }

    public BarcodeValidator BarcodeValidator { get {return default(IFCApplication.BarcodeValidator);} }

    /// <summary>
    /// IPAddressValidator, ScriptNameValidator, HeaterTemperatureValidator and the four validators
    /// read here all take this AppContext in their constructors. Of these eight properties, the
    /// first four have only getters, which return null, and the last four have only setters.
    /// </summary>
    public LoginPasswordValidator LoginValidator { get {return default(IFCApplication.LoginPasswordValidator);} }
    public PasswordValidator        PasswordValidator { get {return default(IFCApplication.PasswordValidator);} }
    public NewUserNameValidator NewUserValidator { get {return default(IFCApplication.NewUserNameValidator);} }
    public UserNameValidator UserValidator { get {return default(IFCApplication.UserNameValidator);} }
    public ScriptNameValidator ScriptNameValidator { set {} }
    public IPAddressValidator IPAddressValidator { set {} }
    public IPPortValidator IPPortValidator { set {} }
    public HeaterTemperatureValidator TemperatureValidator { set {} }

    public NetworkSetting CurrentNetworkSetting { set {} }
    public string CurrentIPAddress { set {} }

    public GroupMember GroupMembership { set {} }
    /// <summary>
    /// GroupMaster is typed as the GroupMember subclass that lists slaves, while GroupMembership
    /// above accepts any GroupMember. Likewise, CurrentGroupMode below only sets and GroupMode only
    /// reads, returning the default whatever was set.
    /// </summary>
    public GroupMaster GroupMaster { get {return default(IFCApplication.GroupMaster);} }
    public GroupMode GroupMode { get {return default(IFCApplication.GroupMode);} }
    public GroupMode CurrentGroupMode { set {} }

    /// <summary>
    /// The lock requester's address can only be set and its name only read; the name returns null
    /// and the request time DateTime.MinValue.
    /// </summary>
    public string                     CurrentLockRequesterAddress { set {} }
    public string                     CurrentLockRequesterName { get {return default(System.String);} }
    public DateTime LastCurrentLockRequestDateTime { get {return default(System.DateTime);} }

    public SlaveEnvironment SlaveEnv { set {} }
    public bool IsIdle { get {return default(bool);} }

    public StateMachine.ObservableCollection<SlaveIFC> CurrentDiscoveredSlaves { get {return default(StateMachine.ObservableCollection<SlaveIFC>);} }

    public bool HasLock { get {return default(bool);} }

    public void SendUDPRequestMessage(UDPRequestMessage m)
    {
    }

    public void SendUDPResponseMessage(UDPResponseMessage m)
    {
    }
    
    /// <summary>
    /// The add and remove accessors are empty, so subscribing stores nothing and no handler is ever
    /// called; the two events below behave the same.
    /// </summary>
    public event EventHandler<UDPDiscoveryResponseMessageArgs> DiscoveryResponseMessageReceived
    {
      add {}
      remove {}
    }

    public event EventHandler SlavePresenceMessageReceived
    {
      add {}
      remove {}
    }

    public event EventHandler SlavePresenceChanged
    {
      add {}
      remove {}
    }


    public void SendDiscoveryRequest()
    {
    }

    public void SendLockRequest(SlaveIFC slave)
    {
    }

    public void SendLockRelease(SlaveIFC slave)
    {
    }

    public void SendLockReleased()
    {
    }

    public void UDPReceiveThread()
    {
    }

    public void SlavePresenceThread()
    {
    }

    /// <summary>
    /// The two UpdateSlaveLocks overloads are chosen at compile time by the message's declared
    /// type, lock acquired or lock released.
    /// </summary>
    public void UpdateSlaveLocks(UDPLockAcquiredMessage lockMessage)
    {
    }

    public void UpdateSlaveLocks(UDPLockReleasedMessage lockMessage)
    {
    }

    /// <summary>
    /// UDPPresenceMessage's IsChipPresent, ChipBarcode, IsInterfacePlatePresent, Status, LastError
    /// and ScriptIndex share their names with SlaveIFC properties.
    /// </summary>
    public void UpdateSlavePresences(UDPPresenceMessage slaveMessage)
    {
    }

    public void Logout()
    {
    }

    public void ChangePassword(User user, string newPassword)
    {
    }

    public void AttachClient(string module, string instance, AutomationInterface.IAutomationClient client)
    {
    }

    public void AttachClient(string module, string instance)
    {
    }

    public void DetachClient(string module, string instance)
    {
    }

    public void Release(string module, string instance)
    {
    }

    public void Set(string module, string instance, string property, object value)
    {
    }

    public void DispatchEvent(string eventName)
    {
    }

    public void DispatchEvent(string eventName, object parameter)
    {
    }

    /// <summary>
    /// A call passing an object[] as the second argument binds to this overload rather than the
    /// single-object one, because object[] is the more specific parameter type.
    /// </summary>
    public void DispatchEvent(string eventName, object[] parameters)
    {
    }

    public void SendNotificationMail()
    {
    }
  }
}
