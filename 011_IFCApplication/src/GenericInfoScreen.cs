/*
 * Half-screen control that overrides the refresh hook taking forceUpdate, plus Dispose.
 */
using System.CodeDom;
using System.Windows.Forms;
namespace IFCApplication
{
	public class GenericInfoScreen: HalfScreenControl
	{
		public GenericInfoScreen()
		{}
		
		public override void  UpdateScreen(bool forceUpdate)
		{}
		protected override void Dispose(bool disposing)
		{}
	}
}
