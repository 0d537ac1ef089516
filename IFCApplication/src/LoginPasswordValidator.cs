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
    AppContext context;

    public LoginPasswordValidator(AppContext ctx)
    {
      context = ctx;
    }

    /// <summary>
    /// Accepts the password of the user chosen for login (context["LoginUser"]) and leaves it in
    /// context["LoginPassword"], where the login reads it.
    /// </summary>
    public bool Validate(string text, out string errorString, out string warningString)
    {
      errorString = null;
      warningString = null;
      if (!context.UserManager.Authenticate((User)context["LoginUser"], text ?? ""))
      {
        errorString = "Wrong password";
        return false;
      }
      context["LoginPassword"] = text;
      return true;
    }
  }
}
