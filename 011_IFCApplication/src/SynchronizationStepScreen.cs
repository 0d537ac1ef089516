/*
 * Half-screen control that overrides the refresh taking forceUpdate, plus Dispose.
 */
using System.Windows.Forms;
using ScriptEngine;
namespace IFCApplication
{
	public class SynchronizationStepScreen: HalfScreenControl
	{
		public SynchronizationStepScreen()
		{}
		
		public override void  UpdateScreen(bool forceUpdate)
		{}
		protected override void Dispose(bool disposing)
		{}
	}
}
