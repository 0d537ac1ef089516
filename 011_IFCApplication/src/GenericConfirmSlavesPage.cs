/*
 * MasterModePage subclass that chains to the base constructor and overrides ShowScreen and
 * Dispose.
 */
using System.CodeDom;
using System.Windows.Forms;
namespace IFCApplication
{
	public class GenericConfirmSlavesPage: MasterModePage
	{
		public GenericConfirmSlavesPage(): base()
		{}
		
		public override void  ShowScreen()
		{}
		protected override void Dispose(bool disposing)
		{}
	}
}
