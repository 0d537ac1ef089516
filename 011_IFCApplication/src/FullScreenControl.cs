/*
 * A ScreenControl subclass marked desktop-compatible for the Compact Framework designer; it
 * overrides ShowScreen and HideScreen with empty bodies.
 */
using System.Windows.Forms;

namespace IFCApplication
{
  [Microsoft.CompactFramework.Design.DesktopCompatible(true)]
  public class FullScreenControl : ScreenControl
  {
    public FullScreenControl()
    {
    }

    public override void ShowScreen()
    {
    }

    public override void HideScreen()
    {
    }
  }
}
