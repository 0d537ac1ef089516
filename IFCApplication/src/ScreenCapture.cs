/*
 * Copies the primary screen's full bounds into a new bitmap of the same size.
 */
using System.Drawing;
using System.Windows.Forms;
namespace IFCApplication
{
	public class ScreenCapture
	{
		public ScreenCapture()
		{}
		/// <summary>
		/// An image of the whole screen.
		/// </summary>
		public static Image Snapshot()
		{
			Rectangle bounds = Screen.PrimaryScreen.Bounds;
			Bitmap bitmap = new Bitmap(bounds.Width, bounds.Height);
			using (Graphics g = Graphics.FromImage(bitmap))
				g.CopyFromScreen(bounds.Location, Point.Empty, bounds.Size);
			// Only the Graphics is disposed; the caller owns the returned bitmap.
			return bitmap;
		}
	}
}
