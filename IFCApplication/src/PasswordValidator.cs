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
    AppContext context;

    public PasswordValidator(AppContext ctx)
    {
      context = ctx;
    }

    /// <summary>
    /// At least the user manager's minimum length (a password is kept trimmed). The accepted
    /// password is left in context["Password"] for the new user's password step.
    /// </summary>
    public bool Validate(string text, out string errorString, out string warningString)
    {
      errorString = null;
      warningString = null;
      int minimum = context.UserManager.MinimumPasswordLength;
      if (text == null || text.Trim().Length < minimum)
      {
        errorString = "The password must have at least " + minimum + " characters";
        return false;
      }
      context["Password"] = text;
      return true;
    }
  }
}
