using System.Windows.Forms;
using ScriptEngine;
namespace IFCApplication
{
	public class RunCompleteScreen: HalfScreenControl
	{
		public RunCompleteScreen()
		{}
		
		public override void  ShowScreen()
		{}
		protected override void Dispose(bool disposing)
		{}
	}
}
