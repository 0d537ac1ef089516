/*
 * Declares MasterModePage, a UserControl base whose seven lifecycle members are all virtual with
 * empty bodies: initialize with an AppContext, show, hide, two refresh overloads, and disable or
 * enable action buttons. EjectLoadSlavesPage is one of its subclasses, so an override there that
 * skips the base call loses nothing.
 */
using System;
using System.CodeDom;
using System.Windows.Forms;
namespace IFCApplication
{
	using Microsoft.CompactFramework.Design;
	[DesktopCompatible(true)]
	public class MasterModePage: System.Windows.Forms.UserControl
	{
		public virtual void  Initialize(AppContext context)
		{}
		public virtual void  ShowScreen()
		{}
		public virtual void  HideScreen()
		{}
		public virtual void  UpdateScreen(bool forceUpdate)
		{}
		public virtual void  UpdateScreen()
		{}
		public virtual void  DisableActionButtons()
		{}
		public virtual void  EnableActionButtons()
		{}
	}
	public class EjectLoadSlavesPage: MasterModePage
	{
		public EjectLoadSlavesPage(): base()
		{}
		protected override void Dispose(bool disposing)
		{}
	}
}
