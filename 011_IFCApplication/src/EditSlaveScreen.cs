using System;
using System.CodeDom;
using System.Windows.Forms;
namespace IFCApplication
{
	public class EditSlaveScreen: FullScreenControl
	{
		public EditSlaveScreen()
		{}
		
		public override void  Initialize(AppContext context)
		{}
		public override void  ShowScreen()
		{}
		public override void  HideScreen()
		{}
		protected override void Dispose(bool disposing)
		{}
	}
}
