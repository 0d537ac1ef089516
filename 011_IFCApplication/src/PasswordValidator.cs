using System;
using System.Windows.Forms;
using MobileUI;

namespace IFCApplication
{
  /// <summary>
  /// Validates a new password for a user.
  /// </summary>
  public class PasswordValidator
  {
    public PasswordValidator(AppContext ctx)
    {
    }
  }
}
