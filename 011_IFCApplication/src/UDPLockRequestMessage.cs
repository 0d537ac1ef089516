/*
 * A UDP request with a target and the requester's name, both returning null.
 */
using System;

namespace IFCApplication
{
  public class UDPLockRequestMessage : UDPRequestMessage
  {
    public string Target { get {return default(System.String);} }
    public string RequesterName { get {return default(System.String);} }
  }
}
