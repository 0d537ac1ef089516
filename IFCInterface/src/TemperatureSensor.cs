/*
 * Converts between sensor voltage and temperature, either linearly with the inherited slope and
 * offset over a 0 to 5 voltage range, or through an NTC thermistor formula.
 */
using System;
using System.Xml.Serialization;

namespace IFCInterface
{
	/// <summary>
	/// Represents a single IFC instance
	/// </summary>
	[Serializable]
	public class TemperatureSensor : CalibratedIFCObject
	{

		#region Fields

		int channel;        // Connected to this channel on Aux input port
		decimal temperature;

		#endregion

		//-----------------------------------------------
		#region Properties

		public TemperatureSensor()
		{
			minimumVoltage = 0;
			maximumVoltage = 5.0m;
		}

		public int Channel { get { return channel; } set { channel = value; } }
		[XmlIgnore()]
		public decimal Temperature { get { return temperature; } set { temperature = value; } }

		public decimal VoltageToTemperature(decimal voltage)
		{
			return Math.Max(0.0m, voltage * slope + offset);
		}

		public decimal TemperatureToVoltage(decimal p)
		{
			return Math.Max(minimumVoltage, Math.Min(maximumVoltage, (p - offset) / slope));
		}

		public decimal VoltageToTemperatureViaThermistorNTC(decimal voltage)
		{
			// Voltage is floored at 1e-6 so that 0 V does not divide by zero; the logarithmic
			// result is then floored at 0, like the linear conversion.
			double Vout = 1e4 / (double)Math.Max(1e-6m, voltage) - 2e3;
			double temp = 1 / (1 / 298.15 - Math.Log(1e4 / Vout) / 3924.76944580) - 273.15;
			return Math.Max(0.0m, (decimal)temp);
		}

		#endregion
	}
}
