/*
 * Full-screen control that joins the shared screen lifecycle (Initialize with an AppContext, then
 * ShowScreen and HideScreen) and provides a per-row draw callback taking the row index and its y
 * offset.
 */
using System;
using System.CodeDom;
using System.Drawing;
using System.Windows.Forms;
using Logger;
namespace IFCApplication
{
	public class EditSlavesListScreen: FullScreenControl
	{
		public EditSlavesListScreen()
		{}
		
		public override void  Initialize(AppContext context)
		{}
		public override void  ShowScreen()
		{}
		public override void  HideScreen()
		{}
		public void DrawItem(Graphics graphics, int index, int y, object item)
		{}
		protected override void Dispose(bool disposing)
		{}
	}
}
