/*
 * Full-screen control with only a constructor and a Dispose override.
 */
using System.Windows.Forms;
using System.CodeDom;
namespace IFCApplication
{
	public class ShutdownScreen: FullScreenControl
	{
		public ShutdownScreen()
		{}
		protected override void Dispose(bool disposing)
		{}
	}
}
