/*
 * MasterModePage subclass that chains to the base constructor and overrides showing and the
 * refresh taking forceUpdate.
 */
using System.CodeDom;
using StateMachine;
using System.Windows.Forms;
namespace IFCApplication
{
	public class SelectChipCountPage: MasterModePage
	{
		public SelectChipCountPage(): base()
		{}
		
		public override void  ShowScreen()
		{}
		
		public override void  UpdateScreen(bool forceUpdate)
		{}
		protected override void Dispose(bool disposing)
		{}
	}
}
