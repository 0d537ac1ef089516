/*
 * A half-screen control whose DrawItem takes a Graphics, an item index, a y position and the item;
 * all bodies are empty.
 */
using System.Drawing;

namespace IFCApplication
{
  public class ChipRunSelectionScreen : HalfScreenControl
  {
    public ChipRunSelectionScreen()
    {
    }

    public void DrawItem(Graphics g, int index, int y, object item)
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
