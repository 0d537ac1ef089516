/*
 * Half-screen control that overrides showing, the forced-refresh update and the re-enabling of
 * action buttons, plus Dispose.
 */
using System.Windows.Forms;
using ScriptEngine;
namespace IFCApplication
{
	public class RunningScreen: HalfScreenControl
	{
		public RunningScreen()
		{}
		
		public override void  ShowScreen()
		{}
		
		public override void  UpdateScreen(bool forceUpdate)
		{}
		public override void  EnableActionButtons()
		{}
		protected override void Dispose(bool disposing)
		{}
	}
}
