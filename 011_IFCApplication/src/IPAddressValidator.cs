using System;
using MobileUI;

namespace IFCApplication
{
  /// <summary>
  /// Validates IP addresses entered on the keyboard.
  /// </summary>
  public class IPAddressValidator : IKeyboardValidator
  {
    public IPAddressValidator(AppContext ctx)
    {
    }

    public bool Validate(string text, out string errorString, out string warningString)
    {
      throw new NotImplementedException();
    }
  }
}
