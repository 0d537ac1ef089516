/*
 * Half-screen control that overrides ShowScreen and the parameterless UpdateScreen, not the
 * overload taking forceUpdate.
 */
using System.Windows.Forms;
namespace IFCApplication
{
	public class NeedBootEjectScreen: HalfScreenControl
	{
		public NeedBootEjectScreen()
		{}
		
		public override void  ShowScreen()
		{}
		
		public override void  UpdateScreen()
		{}
		protected override void Dispose(bool disposing)
		{}
	}
}
