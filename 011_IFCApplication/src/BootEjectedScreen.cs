/*
 * A half-screen control derived from HalfScreenControl; ShowScreen, UpdateScreen(), the
 * constructor and Dispose have empty bodies.
 */
using System.Windows.Forms;

namespace IFCApplication
{
  public class BootEjectedScreen : HalfScreenControl
  {
    public BootEjectedScreen()
    {
    }

    public override void ShowScreen()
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
