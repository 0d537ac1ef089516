/*
 * A half-screen control overriding the UpdateScreen overload that takes a force flag; its
 * constructor and Dispose are empty.
 */
using System.Windows.Forms;

namespace IFCApplication
{
  public class EditScriptScreen : HalfScreenControl
  {
    public EditScriptScreen()
    {
    }

    public override void UpdateScreen(bool force)
    {
    }

    protected override void Dispose(bool disposing)
    {
    }
  }
}
