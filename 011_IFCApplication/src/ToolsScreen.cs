/*
 * Half-screen control with a parameterless constructor that overrides ShowScreen and Dispose.
 */
using System.CodeDom;
using System.Windows.Forms;
namespace IFCApplication
{
	public class ToolsScreen: HalfScreenControl
	{
		public ToolsScreen()
		{}
		
		public override void  ShowScreen()
		{}
		protected override void Dispose(bool disposing)
		{}
	}
}
