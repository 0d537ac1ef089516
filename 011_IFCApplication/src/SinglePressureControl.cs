/*
 * User control for one pressure. Write-only properties take a name, a PressureSensor, a decimal
 * value and a read-only flag, and ReadPressure and SetPressure are events with explicit add and
 * remove accessors.
 */
using System;
using System.CodeDom;
using System.Windows.Forms;
using IFCInterface;
namespace IFCApplication
{
	public class SinglePressureControl: System.Windows.Forms.UserControl
	{
		public string PressureName
		{set
			{}
		}
		public PressureSensor Sensor
		{set
			{}
		}
		public decimal Pressure
		{set
			{}
		}
		public bool ReadOnly
		{set
			{}
		}
		public event EventHandler ReadPressure
		{
			add
			{}
			remove
				{}
		}
		public event EventHandler SetPressure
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
