/*
 * A half-screen control overriding ShowScreen and Dispose; it and its constructor have empty
 * bodies.
 */
using System.Windows.Forms;

namespace IFCApplication
{
  public class DateTimeScreen : HalfScreenControl
  {
    public DateTimeScreen()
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
