using System;
using MobileUI;

namespace IFCApplication
{
  /// <summary>
  /// Validates IP addresses entered on the keyboard.
  /// </summary>
  public class IPAddressValidator
  {
    public IPAddressValidator(AppContext ctx)
    {
    }
  }
}
