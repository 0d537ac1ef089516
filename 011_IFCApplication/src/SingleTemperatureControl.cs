using System;
using System.CodeDom;
using System.Windows.Forms;
using IFCInterface;
namespace IFCApplication
{
	public class SingleTemperatureControl: System.Windows.Forms.UserControl
	{
		string temperatureName;
		TemperatureSensor sensor;
		public string TemperatureName
		{get
			{ return temperatureName; }
		set
			{ temperatureName = value; }
		}
		public TemperatureSensor Sensor
		{get
			{ return sensor; }
		set
			{ sensor = value; }
		}
		public decimal Temprature
		{set
			{}
		}
		public bool ReadOnly
		{set
			{}
		}
		/// <summary>
		/// Custom add and remove accessors; subscribers go wherever these route them.
		/// </summary>
		public event EventHandler ReadTemperature
		{
			add
			{}
			remove
				{}
		}
		public event EventHandler SetTemperature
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
