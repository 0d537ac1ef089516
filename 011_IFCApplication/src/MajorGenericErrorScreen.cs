using System.CodeDom;
using System.Windows.Forms;
using ScriptEngine;
namespace IFCApplication
{
	public class MajorGenericErrorScreen: HalfScreenControl
	{
		public MajorGenericErrorScreen()
		{}
		
		public override void  ShowScreen()
		{}
		protected override void Dispose(bool disposing)
		{}
	}
}
