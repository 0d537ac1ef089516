/*
 * ScreenControl subclass with an owner-drawn list: DrawItem receives the Graphics, the item index,
 * its vertical position and the item object, alongside show and forced-refresh hooks.
 */
using System.Drawing;
using System.CodeDom;
using System.Windows.Forms;
using Analysis;
using Logger;
namespace IFCApplication
{
	public class ExperimentSelectionScreen: ScreenControl
	{
		public ExperimentSelectionScreen()
		{}
		public void DrawItem(Graphics graphics, int index, int y, object item)
		{}
		
		public override void  ShowScreen()
		{}
		
		public override void  UpdateScreen(bool forceUpdate)
		{}
		protected override void Dispose(bool disposing)
		{}
	}
}
