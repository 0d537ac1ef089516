/*
 * Checks a port typed on the keyboard: it must parse as an Int32 from 1 to 65535, so null, empty,
 * "0", "65536" and "80a" are all rejected with the same error.
 */
using System;
using System.Windows.Forms;
using MobileUI;

namespace IFCApplication
{
  /// <summary>
  /// Validates IP port numbers.
  /// </summary>
  public class IPPortValidator : IKeyboardValidator
  {
    public IPPortValidator(AppContext ctx)
    {
    }

    public bool Validate(string text, out string errorString, out string warningString)
    {
      errorString = null;
      warningString = null;
      int port;
      if (!Int32.TryParse(text, out port) || port < 1 || port > 65535)
      {
        errorString = "The port must be a number from 1 to 65535";
        return false;
      }
      return true;
    }
  }
}
