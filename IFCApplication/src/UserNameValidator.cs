using System;
using System.Windows.Forms;
using MobileUI;

namespace IFCApplication
{
  /// <summary>
  /// Validates an existing user name.
  /// </summary>
  public class UserNameValidator : IKeyboardValidator
  {
    AppContext context;

    public UserNameValidator(AppContext ctx)
    {
      context = ctx;
    }

    /// <summary>
    /// As for a new user, except that the user being edited (context["EditUser"]) may keep its name.
    /// </summary>
    public bool Validate(string text, out string errorString, out string warningString)
    {
      warningString = null;
      errorString = NewUserNameValidator.Check(context, text, (User)context["EditUser"]);
      return errorString == null;
    }
  }
}
