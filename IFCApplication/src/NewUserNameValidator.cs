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
    AppContext context;

    public NewUserNameValidator(AppContext ctx)
    {
      context = ctx;
    }

    public bool Validate(string text, out string errorString, out string warningString)
    {
      warningString = null;
      errorString = Check(context, text, null);
      return errorString == null;
    }

    /// <summary>
    /// The error for a user name, or null: not empty, usable in the user's file name
    /// (user_&lt;name&gt;.txt) and no other user's than the one being edited (ignoring case).
    /// </summary>
    internal static string Check(AppContext context, string text, User editedUser)
    {
      if (text == null || text.Trim().Length == 0)
        return "The user name is empty";
      if (!ScriptNameValidator.IsFileName(text))
        return "The user name cannot contain any of \\ / : * ? \" < > |";
      foreach (User user in context.UserManager.Users)
      {
        if (user != editedUser && String.Compare(user.Name.Trim(), text.Trim(), true) == 0)
          return "There is already a user named " + user.Name;
      }
      return null;
    }
  }
}
