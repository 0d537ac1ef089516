/*
 * Describes a pressure tank: its pressure thresholds and leak-monitoring settings, the Pump and
 * purge valves that act on it, its PressureSensor and the PressureRegulators it feeds. Regulators
 * leads down into the regulator, isolator and valve tree. The live Pressure reading is XmlIgnore,
 * so only settings are saved.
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
	public class Tank : IFCObject
	{
		#region Fields
		/// <summary>
		/// Initialized here because XmlSerializer runs field initializers before reading, so a file
		/// without a PurgeTimeout element keeps 3.
		/// </summary>
		int purgeTimeout = 3;

		private decimal pressure;
		private decimal lowPressure;
		private decimal highPressure;
		private decimal essentialHighPressure;
		private int leakMonitorWindowWidth;
		private decimal leakThreshold;

		private Pump pump;
		private Valve purgeValve;
		private Valve systemPurgeValve;
		private PressureSensor sensor;
		private List<PressureRegulator> regulators = new List<PressureRegulator>();

		#endregion

		#region Properties

		[XmlIgnore()]
		public decimal Pressure { get { return pressure; } set { pressure = value; } }
		public decimal LowPressure { get { return lowPressure; } set { lowPressure = value; } }
		public decimal HighPressure { get { return highPressure; } set { highPressure = value; } }
		public decimal EssentialHighPressure { get { return essentialHighPressure; } set { essentialHighPressure = value; } }
		public int LeakMonitorWindowWidth { get { return leakMonitorWindowWidth; } set { leakMonitorWindowWidth = value; } }
		public decimal LeakThreshold { get { return leakThreshold; } set { leakThreshold = value; } }

		public Pump Pump { get { return pump; } set { pump = value; } }
		public Valve PurgeValve { get { return purgeValve; } set { purgeValve = value; } }
		public int PurgeTimeout { get { return purgeTimeout; } set { purgeTimeout = value; } }
		public Valve SystemPurgeValve { get { return systemPurgeValve; } set { systemPurgeValve = value; } }
		public PressureSensor Sensor { get { return sensor; } set { sensor = value; } }
		/// <summary>
		/// No setter: XmlSerializer adds loaded regulators to this list, and each regulator's
		/// Parent is XmlIgnore, so loading does not set it.
		/// </summary>
		public List<PressureRegulator> Regulators { get { return regulators; } }

		#endregion
	}

}
