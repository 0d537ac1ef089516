/*
 * Plain user control that derives directly from UserControl rather than a screen base, and
 * overrides only Dispose.
 */
using System.CodeDom;
using System.Windows.Forms;
namespace IFCApplication
{
	public class EjectLoadPausedScreen: System.Windows.Forms.UserControl
	{
		protected override void Dispose(bool disposing)
		{}
	}
}
