/*
 * An overlay half-screen control that RootForm exposes as MasterModeOverlay; its constructor,
 * ShowScreen and Dispose are empty.
 */
using System.Windows.Forms;

namespace IFCApplication
{
  public class MasterModeScreen : OverlayHalfScreenControl
  {
    public MasterModeScreen()
    {
    }

    public override void ShowScreen()
    {
    }

    protected override void Dispose(bool disposing)
    {
    }
  }
}
