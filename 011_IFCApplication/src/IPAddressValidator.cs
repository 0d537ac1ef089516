using System;
using System.Text.RegularExpressions;
using MobileUI;

namespace IFCApplication
{
  /// <summary>
  /// Validates IP addresses entered on the keyboard.
  /// </summary>
  public class IPAddressValidator : IKeyboardValidator
  {
    AppContext context;

    public IPAddressValidator(AppContext ctx)
    {
      context = ctx;
    }

    /// <summary>
    /// The same keyboard edits every field of the network screen, which names the field in
    /// context["EditField"]: each is checked by its own rule. The DNS, database and mail server
    /// addresses may be left empty (not used).
    /// </summary>
    public bool Validate(string text, out string errorString, out string warningString)
    {
      errorString = null;
      warningString = null;
      text = text ?? "";
      switch ((string)context["EditField"])
      {
        case "NetworkName":
          // ';' and '|' separate the fields of the group mode UDP messages that carry the name.
          if (text.Trim().Length == 0 || text.IndexOfAny(new char[] { ';', '|' }) >= 0)
            errorString = "The unit name must not be empty nor contain ';' or '|'";
          break;
        case "TopazAddress":
          // A server name or address, optionally with an instance name and a port.
          if (text.Length > 0 && !Regex.IsMatch(text, @"^[A-Za-z0-9.-]+(\\[A-Za-z0-9_$]+)?(,[0-9]{1,5})?$"))
            errorString = "The database address must be a server name or IP address, optionally followed by \\instance and ,port";
          break;
        case "MailServerAddress":
          if (text.Length > 0 && !Regex.IsMatch(text, "^[A-Za-z0-9.-]+$"))
            errorString = "The mail server must be a server name or IP address";
          break;
        case "DNSAddress":
          if (text.Length > 0 && !IsIPAddress(text))
            errorString = "The DNS address must be four numbers from 0 to 255 separated by dots, or empty";
          break;
        case "MaskAddress":
          if (!IsIPAddress(text))
            errorString = "The subnet mask must be four numbers from 0 to 255 separated by dots";
          else
          {
            // The mask's bits are ones then zeros: inverted, they are a run of low ones.
            byte[] b = System.Net.IPAddress.Parse(text).GetAddressBytes();
            uint inverted = ~(((uint)b[0] << 24) | ((uint)b[1] << 16) | ((uint)b[2] << 8) | b[3]);
            if ((inverted & (inverted + 1)) != 0)
              errorString = "The subnet mask must be ones followed by zeros, e.g. 255.255.255.0";
          }
          break;
        default:
          if (!IsIPAddress(text))
            errorString = "The IP address must be four numbers from 0 to 255 separated by dots";
          break;
      }
      return errorString == null;
    }

    static bool IsIPAddress(string text)
    {
      if (!Regex.IsMatch(text, @"^[0-9]{1,3}(\.[0-9]{1,3}){3}$"))
        return false;
      foreach (string part in text.Split('.'))
      {
        if (Int32.Parse(part) > 255)
          return false;
      }
      return true;
    }
  }
}
