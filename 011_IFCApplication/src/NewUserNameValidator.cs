using System;
using System.Windows.Forms;
using MobileUI;

namespace IFCApplication
{
  /// <summary>
  /// Validates a name for a user being created.
  /// </summary>
  public class NewUserNameValidator
  {
    public NewUserNameValidator(AppContext ctx)
    {
    }
  }
}
