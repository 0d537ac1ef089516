/*
 * Half-screen control that overrides the refresh hook taking a forceUpdate flag and releases its
 * resources in Dispose.
 */
using System.CodeDom;
using System.Windows.Forms;
namespace IFCApplication
{
	public class EditUserScreen: HalfScreenControl
	{
		public EditUserScreen()
		{}
		
		public override void  UpdateScreen(bool forceUpdate)
		{}
		protected override void Dispose(bool disposing)
		{}
	}
}
