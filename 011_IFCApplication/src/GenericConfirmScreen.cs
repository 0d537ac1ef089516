/*
 * Reusable half-screen prompt: besides the parameterless ShowScreen, an overload takes the
 * message, four button captions and a title.
 */
using System.CodeDom;
using System.Windows.Forms;
namespace IFCApplication
{
	public class GenericConfirmScreen: HalfScreenControl
	{
		public GenericConfirmScreen()
		{}
		
		public override void  ShowScreen()
		{}
		public void ShowScreen(string message, string buttonOne, string buttonTwo, string buttonThree, string buttonFour, string title)
		{}
		protected override void Dispose(bool disposing)
		{}
	}
}
