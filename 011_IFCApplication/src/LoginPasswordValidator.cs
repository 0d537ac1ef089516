using System;
using System.Windows.Forms;
using MobileUI;

namespace IFCApplication
{
  /// <summary>
  /// Validates the password entered at login.
  /// </summary>
  public class LoginPasswordValidator
  {
    public LoginPasswordValidator(AppContext ctx)
    {
    }
  }
}
