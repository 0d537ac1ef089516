/*
 * Converts between sensor voltage and pressure using the inherited slope and offset, limited to a
 * 0 to 5 voltage range set in the constructor.
 */
using System;
using System.Xml.Serialization;

namespace IFCInterface
{
	/// <summary>
	/// Represents a single IFC instance
	/// </summary>
	[Serializable]
	public class PressureSensor : CalibratedIFCObject
	{

		#region Fields

		int channel;        // Connected to this channel on Aux input port
		decimal pressure;

		#endregion

		//-----------------------------------------------
		#region Properties

		public PressureSensor()
		{
			minimumVoltage = 0;
			maximumVoltage = 5.0m;
		}

		public int Channel { get { return channel; } set { channel = value; } }
		[XmlIgnore()]
		public decimal Pressure { get { return pressure; } set { pressure = value; } }

		public decimal VoltageToPressure(decimal voltage)
		{
			return Math.Max(0.0m, voltage * slope + offset);
		}

		public decimal PressureToVoltage(decimal p)
		{
			// Inverts VoltageToPressure: with slope 2 and offset 1, pressure 5 gives (5-1)/2 = 2;
			// a zero slope throws DivideByZeroException.
			return Math.Max(minimumVoltage, Math.Min(maximumVoltage, (p - offset) / slope));
		}

		#endregion
	}
}
