using System;
using System.Xml.Serialization;

namespace IFCInterface
{
	/// <summary>
	/// Represents a single IFC instance
	/// </summary>
	[Serializable]
	public class Valve : IFCObject
	{

		#region Fields

		private char port;           // port connected to IO
		private int channel;         // Control channel on board

		/// <summary>
		/// Only one of Parent or ParentRegulator is expected to be set, depending on what the valve
		/// hangs from.
		/// </summary>
		private Isolator parent;     // Valve may have a parent isolators
		private PressureRegulator parentRegulator; // Valve may have parent pressure regulators if no isolators
		private bool state;
		private decimal pressure;
		private PressureSensor sensor;
		private PinActuator actuator;

		#endregion

		//-----------------------------------------------
		#region Properties

		public char Port { get { return port; } set { port = value; } }
		public int Channel { get { return channel; } set { channel = value; } }
		/// <summary>
		/// Back-references are not serialized and must be rebuilt after loading.
		/// </summary>
		[XmlIgnore()]
		public Isolator Parent { get { return parent; } set { parent = value; } }
		[XmlIgnore()]
		public PressureRegulator ParentRegulator { get { return parentRegulator; } set { parentRegulator = value; } }

		[XmlIgnore()]
		public bool State { get { return state; } set { state = value; } }
		[XmlIgnore()]
		public decimal Pressure { get { return pressure; } set { pressure = value; } }
		public PressureSensor Sensor { get { return sensor; } set { sensor = value; } }
		/// <summary>
		/// Optional pin actuator driven by this valve; null when none.
		/// </summary>
		public PinActuator Actuator { get { return actuator; } set { actuator = value; } }

		#endregion
	}
}
