/*
 * Half-screen control with a parameterless constructor that hooks both showing and the
 * forced-refresh update, plus Dispose.
 */
using System.Windows.Forms;
namespace IFCApplication
{
	public class InterfacePlateCleaningInstructionScreen: HalfScreenControl
	{
		public InterfacePlateCleaningInstructionScreen()
		{}
		
		public override void  ShowScreen()
		{}
		
		public override void  UpdateScreen(bool forceUpdate)
		{}
		protected override void Dispose(bool disposing)
		{}
	}
}
