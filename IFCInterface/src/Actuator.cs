/*
 * Defines two serializable actuator configurations wired to a board port and channel.
 * PistonActuator reports its end positions through ExtendedSensor and RetractedSensor, and
 * PinActuator through UpSensor and DownSensor. Valve holds a PinActuator through its Actuator
 * property. Both classes only store values, so all reading and writing of State and the sensors
 * happens in callers.
 */
using System;
using System.Xml.Serialization;

namespace IFCInterface
{
	/// <summary>
	/// Represents a single IFC instance
	/// </summary>
	[Serializable]
	public class PistonActuator : IFCObject
	{

		#region Fields

		private int moveTime;

		private char port;          // Connected port
		private int channel;        // Control channel on board
		/// <summary>
		/// State has no XmlIgnore here, unlike Valve.State, so the current value is written to and
		/// read back from the XML along with the wiring.
		/// </summary>
		private bool state;

		/// <summary>
		/// Starts null; when set, XmlSerializer stores the referenced PositionSensor as an element
		/// nested inside the actuator.
		/// </summary>
		private PositionSensor extendedSensor;
		private PositionSensor retractedSensor;

		#endregion

		//-----------------------------------------------
		#region Properties

		public int MoveTime { get { return moveTime; } set { moveTime = value; } }
		public char Port { get { return port; } set { port = value; } }
		public int Channel { get { return channel; } set { channel = value; } }
		public bool State { get { return state; } set { state = value; } }
		public PositionSensor ExtendedSensor { get { return extendedSensor; } set { extendedSensor = value; } }
		public PositionSensor RetractedSensor { get { return retractedSensor; } set { retractedSensor = value; } }
		#endregion

	}

	[Serializable]
	public class PinActuator : IFCObject
	{
		#region Fields

		private int moveTime;

		private char port;          // Connected port
		private int channel;        // Control channel on board
		private bool state;

		private PositionSensor upSensor;
		private PositionSensor downSensor;

		#endregion

		//-----------------------------------------------
		#region Properties

		public int MoveTime { get { return moveTime; } set { moveTime = value; } }
		public char Port { get { return port; } set { port = value; } }
		public int Channel { get { return channel; } set { channel = value; } }
		public bool State { get { return state; } set { state = value; } }
		public PositionSensor UpSensor { get { return upSensor; } set { upSensor = value; } }
		public PositionSensor DownSensor { get { return downSensor; } set { downSensor = value; } }
		#endregion

	}
}
