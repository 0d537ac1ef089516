/*
 * Overlay half-screen control that overrides ShowScreen and the parameterless UpdateScreen, and
 * imports the group communication namespace.
 */
using System.Windows.Forms;
using GroupCommunication;
using InterfaceManager;
using ScriptEngine;
namespace IFCApplication
{
	public class SlaveModeScreen: OverlayHalfScreenControl
	{
		public SlaveModeScreen()
		{}
		
		public override void  ShowScreen()
		{}
		
		public override void  UpdateScreen()
		{}
		protected override void Dispose(bool disposing)
		{}
	}
}
