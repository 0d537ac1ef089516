/*
 * A ScreenControl subclass overriding ShowScreen, HideScreen, the parameterless UpdateScreen and
 * Dispose, all with empty bodies.
 */
using System.Windows.Forms;

namespace IFCApplication
{
  public class BootScreen : ScreenControl
  {
    public BootScreen()
    {
    }

    public override void ShowScreen()
    {
    }

    public override void HideScreen()
    {
    }

    public override void UpdateScreen()
    {
    }

    protected override void Dispose(bool disposing)
    {
    }
  }
}
