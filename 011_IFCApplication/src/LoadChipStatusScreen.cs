/*
 * ScreenControl subclass that overrides showing, the parameterless refresh and the re-enabling of
 * its action buttons.
 */
using System.Windows.Forms;
namespace IFCApplication
{
	public class LoadChipStatusScreen: ScreenControl
	{
		public LoadChipStatusScreen()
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
