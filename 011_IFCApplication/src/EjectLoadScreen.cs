/*
 * ScreenControl subclass that hooks showing, the parameterless refresh and the re-enabling of its
 * action buttons.
 */
using System.CodeDom;
using System.Windows.Forms;
namespace IFCApplication
{
	public class EjectLoadScreen: ScreenControl
	{
		public EjectLoadScreen()
		{}
		
		public override void  ShowScreen()
		{}
		public override void  UpdateScreen()
		{}
		public override void  EnableActionButtons()
		{}
		protected override void Dispose(bool disposing)
		{}
	}
}
