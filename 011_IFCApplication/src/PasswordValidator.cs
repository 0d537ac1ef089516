using System;
using System.Windows.Forms;
using MobileUI;

namespace IFCApplication
{
  /// <summary>
  /// Validates a new password for a user.
  /// </summary>
  public class PasswordValidator : IKeyboardValidator
  {
    public PasswordValidator(AppContext ctx)
    {
    }

    public bool Validate(string text, out string errorString, out string warningString)
    {
      throw new NotImplementedException();
    }
  }
}
