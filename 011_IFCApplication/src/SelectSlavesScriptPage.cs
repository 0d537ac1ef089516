/*
 * MasterModePage subclass that overrides ShowScreen and provides a DrawItem callback receiving the
 * Graphics, the item index, its y position and the item.
 */
using System.Drawing;
using System.CodeDom;
using System.Windows.Forms;
using ScriptEngine;
using Analysis;
namespace IFCApplication
{
	public class SelectSlavesScriptPage: MasterModePage
	{
		public SelectSlavesScriptPage(): base()
		{}
		public void DrawItem(Graphics graphics, int index, int y, object item)
		{}
		
		public override void  ShowScreen()
		{}
		protected override void Dispose(bool disposing)
		{}
	}
}
