/*
 * Full-screen control that overrides the refresh hook taking a forceUpdate flag, plus Dispose.
 */
using System.CodeDom;
using System.Windows.Forms;
namespace IFCApplication
{
	public class GroupModeConfigurationScreen: FullScreenControl
	{
		public GroupModeConfigurationScreen()
		{}
		
		public override void  UpdateScreen(bool forceUpdate)
		{}
		protected override void Dispose(bool disposing)
		{}
	}
}
