/*
 * Describes a pressure regulator fed from a Tank and feeding Isolators and Valves, with its own
 * power port and channel and an optional PressureSensor. XmlInclude lets XmlSerializer store a
 * CDKPressureRegulator wherever a PressureRegulator is declared, such as in Tank.Regulators.
 */
using System;
using System.Xml.Serialization;
using System.Collections.Generic;

namespace IFCInterface
{

	/// <summary>
	/// Represents a single IFC instance
	/// </summary>
	[Serializable]
	[XmlInclude(typeof(CDKPressureRegulator))]
	public class PressureRegulator : CalibratedIFCObject
	{

		#region Fields

		protected int channel;
		protected char powerPort;     // Power connected to DIO
		protected int powerChannel;
		protected decimal pressure;

		protected List<Isolator> isolators = new List<Isolator>();
		protected List<Valve> valves = new List<Valve>();
		private Tank parent;
		protected PressureSensor sensor;

		#endregion

		#region Constructors

		public PressureRegulator()
		{
			minimumVoltage = 0;
			maximumVoltage = 10.0m;
		}

		#endregion

		#region Method
		public decimal PressureToVoltage(decimal pressure)
		{
			// Forward linear map clamped to the 0 to 10 range set in the constructor; for example,
			// slope 2 and offset 0.5 turn 3 into 6.5 and turn 6 into 12.5, which is clipped to 10.
			return Math.Max(minimumVoltage, Math.Min(maximumVoltage, pressure * slope + offset));
		}

		#endregion

		//-----------------------------------------------
		#region Properties

		public int Channel { get { return channel; } set { channel = value; } }
		public char PowerPort { get { return powerPort; } set { powerPort = value; } }
		public int PowerChannel { get { return powerChannel; } set { powerChannel = value; } }
		[XmlIgnore()]
		public decimal Pressure { get { return pressure; } set { pressure = value; } }
		[XmlIgnore()]
		public Tank Parent { get { return parent; } set { parent = value; } }

		public List<Isolator> Isolators { get { return isolators; } }
		public List<Valve> Valves { get { return valves; } }
		public PressureSensor Sensor { get { return sensor; } set { sensor = value; } }

		#endregion

	}
}
