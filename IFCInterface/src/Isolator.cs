/*
 * Models an isolator that sits under a PressureRegulator or another Isolator and controls a set of
 * Valves and child Isolators. Together these form a tree that XmlSerializer stores by nesting
 * elements. Parent links and live readings are XmlIgnore, so after loading, ParentRegulator and
 * ParentIsolator stay null until something assigns them.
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
	public class Isolator : IFCObject
	{

		#region Fields

		private char port;           // port connected to IO
		private int channel;          // Control channel
		private List<Valve> valves = new List<Valve>();

		// Isolators may also have child isolators
		private List<Isolator> isolators = new List<Isolator>();
		private PressureRegulator parentRegulator;
		private Isolator parentIsolator;


		// Current status
		private decimal pressure;
		private PressureSensor sensor;
		private bool state;

		#endregion

		//-----------------------------------------------

		#region Properties

		public char Port { get { return port; } set { port = value; } }
		public int Channel { get { return channel; } set { channel = value; } }
		[XmlIgnore()]
		public PressureRegulator ParentRegulator { get { return parentRegulator; } set { parentRegulator = value; } }
		[XmlIgnore()]
		public Isolator ParentIsolator { get { return parentIsolator; } set { parentIsolator = value; } }

		[XmlIgnore()]
		public decimal Pressure { get { return pressure; } set { pressure = value; } }
		public PressureSensor Sensor { get { return sensor; } set { sensor = value; } }
		[XmlIgnore()]
		public bool State { get { return state; } set { state = value; } }
		/// <summary>
		/// Get-only lists: XmlSerializer fills them with Add on the instances created by the field
		/// initializers, so they are never null.
		/// </summary>
		public List<Valve> Valves { get { return valves; } }
		public List<Isolator> Isolators { get { return isolators; } }
		#endregion
	}
}
