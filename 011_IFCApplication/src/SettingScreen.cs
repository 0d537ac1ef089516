/*
 * Full-screen control that overrides ShowScreen and Dispose; it imports XML serialization and the
 * Windows helper namespace.
 */
using System.Windows.Forms;
using System.CodeDom;
using System.Xml.Serialization;
using IFCApplication.Windows;
using Logger;
namespace IFCApplication
{
	public class SettingScreen: FullScreenControl
	{
		public SettingScreen()
		{}
		
		public override void  ShowScreen()
		{}
		protected override void Dispose(bool disposing)
		{}
	}
}
