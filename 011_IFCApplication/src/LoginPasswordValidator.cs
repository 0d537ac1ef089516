using System;
using System.Windows.Forms;
using MobileUI;

namespace IFCApplication
{
  /// <summary>
  /// Validates the password entered at login.
  /// </summary>
  public class LoginPasswordValidator : IKeyboardValidator
  {
    public LoginPasswordValidator(AppContext ctx)
    {
    }

    public bool Validate(string text, out string errorString, out string warningString)
    {
      throw new NotImplementedException();
    }
  }
}
