/*
 * Full-screen control with a parameterless constructor that overrides only ShowScreen and Dispose.
 */
using System.Windows.Forms;
using InterfaceManager;
namespace IFCApplication
{
	public class ManualControlScreen: FullScreenControl
	{
		public ManualControlScreen()
		{}
		
		public override void  ShowScreen()
		{}
		protected override void Dispose(bool disposing)
		{}
	}
}
