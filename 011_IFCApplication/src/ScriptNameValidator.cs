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
    public ScriptNameValidator(AppContext ctx)
    {
    }

    public bool Validate(string text, out string errorString, out string warningString)
    {
      throw new NotImplementedException();
    }
  }
}
