using MobileUI;

namespace IFCApplication
{
  /// <summary>
  /// Used by the keyboard input to check entered barcodes.
  /// </summary>
  public class BarcodeValidator
  {
    public BarcodeValidator()
    {
    }
  }
}
