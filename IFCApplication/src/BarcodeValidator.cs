/*
 * Checks a barcode typed on the keyboard: the text must be ten characters long and match a
 * digits-only pattern, otherwise it fails with one error and never a warning.
 */
using MobileUI;

namespace IFCApplication
{
  /// <summary>
  /// Used by the keyboard input to check entered barcodes.
  /// </summary>
  public class BarcodeValidator : IKeyboardValidator
  {
    public BarcodeValidator()
    {
    }

    public bool Validate(string text, out string errorString, out string warningString)
    {
      errorString = null;
      warningString = null;
      if (text == null || text.Length != 10 || !System.Text.RegularExpressions.Regex.IsMatch(text, "^[0-9]+$"))
      {
        errorString = "The barcode must have 10 digits";
        return false;
      }
      return true;
    }
  }
}
