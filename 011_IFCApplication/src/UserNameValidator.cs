using System;
using System.Windows.Forms;
using MobileUI;

namespace IFCApplication
{
  /// <summary>
  /// Validates an existing user name.
  /// </summary>
  public class UserNameValidator
  {
    public UserNameValidator(AppContext ctx)
    {
    }
  }
}
