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
    /// context["EditField"]: the unit name must not be empty, the DNS address may be left empty (not
    /// used), the database and mail server addresses are not checked, and the other fields are IP
    /// addresses.
    /// </summary>
    public bool Validate(string text, out string errorString, out string warningString)
    {
      errorString = null;
      warningString = null;
      text = text ?? "";
      switch ((string)context["EditField"])
      {
        case "NetworkName":
          if (text.Trim().Length == 0)
            errorString = "The unit name must not be empty";
          break;
        case "TopazAddress":
        case "MailServerAddress":
          break;
        case "DNSAddress":
          if (text.Length > 0 && !IsIPAddress(text))
            errorString = "The DNS address must be four numbers from 0 to 255 separated by dots, or empty";
          break;
        case "MaskAddress":
          if (!IsIPAddress(text))
            errorString = "The subnet mask must be four numbers from 0 to 255 separated by dots";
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
