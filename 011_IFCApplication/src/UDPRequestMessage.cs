/*
 * Base of the UDP messages, with an ID, the requester's address, and virtual Content and
 * ParseHeader that UDPResponseMessage overrides. The protected constructor lets subclasses build
 * one without an address.
 */
using System;

namespace IFCApplication
{
  public class UDPRequestMessage
  {
    protected UDPRequestMessage()
    {
    }

    public UDPRequestMessage(string requesterAddress)
    {
    }

    public int ID { get {return default(System.Int32);} }
    public string RequesterAddress { get {return default(System.String);} }

    public virtual string Content { get {return default(System.String);} }

    public virtual void ParseHeader(string text)
    {
    }
  }
}
