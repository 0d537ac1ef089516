/*
 * MasterModePage subclass that chains to the base constructor and overrides the forced-refresh
 * hook and Dispose.
 */
using System.CodeDom;
using System.Windows.Forms;
namespace IFCApplication
{
	public class GenericErrorSlavesPage: MasterModePage
	{
		public GenericErrorSlavesPage() : base()
		{}
		
		public override void  UpdateScreen(bool forceUpdate)
		{}
		protected override void Dispose(bool disposing)
		{}
	}
}
