/*
 * Half-screen control that overrides ShowScreen and Dispose and imports the ScriptEngine
 * namespace.
 */
using System.Windows.Forms;
using ScriptEngine;
namespace IFCApplication
{
	public class ScriptSynchronizationScreen: HalfScreenControl
	{
		public ScriptSynchronizationScreen()
		{}
		
		public override void  ShowScreen()
		{}
		protected override void Dispose(bool disposing)
		{}
	}
}
