/*
 * Half-screen control with an owner-drawn list callback, DrawItem, which is given the Graphics,
 * the item index, its y position and the item, plus a forced-refresh override.
 */
using System.Drawing;
using System.CodeDom;
using System.Windows.Forms;
using ScriptEngine;
using InterfaceManager;
namespace IFCApplication
{
	public class ScriptsScreen: HalfScreenControl
	{
		public ScriptsScreen()
		{}
		
		public override void  UpdateScreen(bool forceUpdate)
		{}
		public void DrawItem(Graphics graphics, int index, int y, object item)
		{}
		protected override void Dispose(bool disposing)
		{}
	}
}
