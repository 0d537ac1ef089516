/*
 * Half-screen control that overrides ShowScreen and provides a DrawItem callback taking the
 * Graphics, the item index, its y position and the item.
 */
using System.Drawing;
using System.CodeDom;
using System.Windows.Forms;
using Logger;
namespace IFCApplication
{
	public class UsersScreen: HalfScreenControl
	{
		public UsersScreen()
		{}
		
		public override void  ShowScreen()
		{}
		public void DrawItem(Graphics graphics, int index, int y, object item)
		{}
		protected override void Dispose(bool disposing)
		{}
	}
}
