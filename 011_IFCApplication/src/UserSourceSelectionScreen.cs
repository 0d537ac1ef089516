/*
 * Half-screen control with only a constructor and a Dispose override; it imports the Logger and
 * Windows helper namespaces.
 */
using System.CodeDom;
using System.Windows.Forms;
using Logger;
using IFCApplication.Windows;
namespace IFCApplication
{
	public class UserSourceSelectionScreen: HalfScreenControl
	{
		public UserSourceSelectionScreen()
		{}
		protected override void Dispose(bool disposing)
		{}
	}
}
