/*
 * UDPResponseMessage adds a request ID and responder address and overrides Content and
 * ParseHeader. UDPDiscoveryResponseMessage adds a serial number, network name and group mode. The
 * event args carry one discovery response for AppContext.DiscoveryResponseMessageReceived; all
 * getters return defaults.
 */
using System;

namespace IFCApplication
{
  public class UDPDiscoveryResponseMessageArgs : EventArgs
  {
    public UDPDiscoveryResponseMessage Message { get {return default(IFCApplication.UDPDiscoveryResponseMessage);} }
  }

  public class UDPResponseMessage : UDPRequestMessage
  {
    public int RequestID { get {return default(System.Int32);} }
    public string ResponderAddress { get {return default(System.String);} }

    public override string Content { get {return default(System.String);} }

    public override void ParseHeader(string text)
    {
    }
  }

  public class UDPDiscoveryResponseMessage : UDPResponseMessage
  {
    public string SerialNumber { get {return default(System.String);} }
    public string NetworkName { get {return default(System.String);} }
    public GroupMode Mode { get {return default(IFCApplication.GroupMode);} }
  }
}
