/*
 * Half-screen control that overrides showing, the forced-refresh update and the disabling of
 * action buttons, plus Dispose.
 */
using System.Windows.Forms;
using ScriptEngine;
using InterfaceManager;
using System.CodeDom;
namespace IFCApplication
{
	public class SystemPurgeInstructionScreen: HalfScreenControl
	{
		public SystemPurgeInstructionScreen()
		{}
		
		public override void  ShowScreen()
		{}
		
		public override void  UpdateScreen(bool forceUpdate)
		{}
		
		public override void  DisableActionButtons()
		{}
		protected override void Dispose(bool disposing)
		{}
	}
}
