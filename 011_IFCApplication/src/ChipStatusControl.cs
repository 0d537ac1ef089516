/*
 * A UserControl whose only member is a Dispose override with an empty body.
 */
using System.Windows.Forms;

namespace IFCApplication
{
  public class ChipStatusControl : UserControl
  {
    protected override void Dispose(bool disposing)
    {
    }
  }
}
