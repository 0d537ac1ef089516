using System.Drawing;

namespace IFCApplication
{
  public class ChooseCellularProviderScreen : HalfScreenControl
  {
    public ChooseCellularProviderScreen()
    {
    }

    public override void ShowScreen()
    {
    }

    public void DrawItem(Graphics g, int index, int y, object item)
    {
    }

    protected override void Dispose(bool disposing)
    {
    }
  }

  /// <summary>
  /// Pairs a cellular provider with its e-mail suffix for text notifications.
  /// </summary>
  public class CellularProviderInfo
  {
    public CellularProviderInfo(CellularProviders provider, string emailSuffix)
    {
    }
  }
}
