using System;
using System.Windows.Forms;
using MobileUI;

namespace IFCApplication
{
  /// <summary>
  /// Validates script names entered on the keyboard.
  /// </summary>
  public class ScriptNameValidator
  {
    public ScriptNameValidator(AppContext ctx)
    {
    }
  }
}
