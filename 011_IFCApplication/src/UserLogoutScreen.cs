/*
 * Half-screen control with only a constructor and a Dispose override.
 */
using System.CodeDom;
using System.Windows.Forms;
namespace IFCApplication
{
	public class UserLogoutScreen: HalfScreenControl
	{
		public UserLogoutScreen()
		{}
		protected override void Dispose(bool disposing)
		{}
	}
}
