/*
 * Half-screen control with only a constructor and a Dispose override.
 */
using System.Windows.Forms;
namespace IFCApplication
{
	public class LoadBarcodeErrorScreen: HalfScreenControl
	{
		public LoadBarcodeErrorScreen()
		{}
		protected override void Dispose(bool disposing)
		{}
	}
}
