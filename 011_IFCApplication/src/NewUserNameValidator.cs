using System;
using System.Windows.Forms;
using MobileUI;

namespace IFCApplication
{
  /// <summary>
  /// Validates a name for a user being created.
  /// </summary>
  public class NewUserNameValidator : IKeyboardValidator
  {
    public NewUserNameValidator(AppContext ctx)
    {
    }

    public bool Validate(string text, out string errorString, out string warningString)
    {
      throw new NotImplementedException();
    }
  }
}
