/*
 * User control for one valve. Write-only properties take a name, an IFCObject, a ValveStates value
 * and an error flag, and StateChanged has explicit add and remove accessors.
 */
using System;
using System.CodeDom;
using System.Windows.Forms;
using IFCInterface;
namespace IFCApplication
{
	public class SingleValveControl: System.Windows.Forms.UserControl
	{
		public string ValveName
		{set
			{}
		}
		public IFCObject Valve
		{set
			{}
		}
		public ValveStates State
		{set
			{}
		}
		
		public bool HasError
		{set
			{}
		}
		public event EventHandler StateChanged
		{
			add
			{}
			remove
				{}
		}
		protected override void Dispose(bool disposing)
		{}
	}
}
