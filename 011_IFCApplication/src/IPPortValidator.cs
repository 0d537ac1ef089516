using System;
using System.Windows.Forms;
using MobileUI;

namespace IFCApplication
{
  /// <summary>
  /// Validates IP port numbers.
  /// </summary>
  public class IPPortValidator
  {
    public IPPortValidator(AppContext ctx)
    {
    }
  }
}
