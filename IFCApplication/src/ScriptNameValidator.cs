using System;
using System.Windows.Forms;
using MobileUI;

namespace IFCApplication
{
  /// <summary>
  /// Validates script names entered on the keyboard.
  /// </summary>
  public class ScriptNameValidator : IKeyboardValidator
  {
    AppContext context;

    public ScriptNameValidator(AppContext ctx)
    {
      context = ctx;
    }

    /// <summary>
    /// The name becomes the script's file name; it may not be another script's (ignoring case,
    /// as the instrument's file system does). The script being renamed keeps its own name.
    /// </summary>
    public bool Validate(string text, out string errorString, out string warningString)
    {
      errorString = null;
      warningString = null;
      if (text == null || text.Trim().Length == 0)
        errorString = "The script name is empty";
      else if (!IsFileName(text))
        errorString = "The script name cannot contain any of \\ / : * ? \" < > |";
      else
      {
        foreach (Script script in context.ScriptManager.Scripts)
        {
          if (script != context["EditScript"] && String.Compare(script.Name.Trim(), text.Trim(), true) == 0)
            errorString = "There is already a script named " + script.Name;
        }
      }
      return errorString == null;
    }

    /// <summary>
    /// True when the name holds none of the characters a Windows file name cannot hold.
    /// </summary>
    internal static bool IsFileName(string name)
    {
      foreach (char c in name)
      {
        if (c < ' ' || "\\/:*?\"<>|".IndexOf(c) >= 0)
          return false;
      }
      return true;
    }
  }
}
