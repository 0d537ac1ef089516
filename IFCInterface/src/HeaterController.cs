/*
 * Describes one heater channel: its port and channel, tolerance and limit settings, the
 * temperature sensors it reads, an optional safety ThermalSwitch and the last measured
 * Temperature. TemperatureToVoltage turns a setpoint into a drive voltage using the slope, offset
 * and voltage bounds inherited from CalibratedIFCObject.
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
	public class HeaterController : CalibratedIFCObject
	{

		#region Fields

		char port;		// Connected to this port
		int channel;		// on this channel
		bool inUse;
		decimal upperTolerance;
		decimal lowerTolerance;
		decimal warnningTemperature;
		decimal upperLimit;
		decimal lowerLimit;
		/// <summary>
		/// Starts as an empty list, so a heater with no sensor elements in the XML still has a
		/// non-null list unless the setter replaces it.
		/// </summary>
		protected List<TemperatureSensor> temperatureSensors = new List<TemperatureSensor>();
		protected ThermalSwitch safetySwitch;

		// Current status
		private decimal temperature;

		#endregion
	

		#region Method
		public decimal TemperatureToVoltage(decimal temperature)
		{
			// Linear map clamped to the inherited range; for example, slope 0.1, offset 0 and
			// bounds 0 to 5 turn 30 into 3 and 80 into 8, which is clamped to 5.
			return Math.Max(minimumVoltage, Math.Min(maximumVoltage, temperature * slope + offset));
		}

		#endregion

		//-----------------------------------------------
		#region Properties

		public char Port { get { return port; } set { port = value; } }
		public int Channel { get { return channel; } set { channel = value; } }
		public bool InUse { get { return inUse; } set { inUse = value; } }
		public decimal UpperTolerance { get { return upperTolerance; } set { upperTolerance = value; } }
		public decimal LowerTolerance { get { return lowerTolerance; } set { lowerTolerance = value; } }
		public decimal WarnningTemperature { get { return warnningTemperature; } set { warnningTemperature = value; } }
		public decimal UpperLimit { get { return upperLimit; } set { upperLimit = value; } }
		public decimal LowerLimit { get { return lowerLimit; } set { lowerLimit = value; } }
		public List<TemperatureSensor> TemperatureSensors { get { return temperatureSensors; } set { temperatureSensors = value; } }
		public ThermalSwitch SafetySwitch { get { return safetySwitch; } set { safetySwitch = value; } }

		/// <summary>
		/// Measured value only; XmlIgnore keeps it out of the saved configuration.
		/// </summary>
		[XmlIgnore()]
		public decimal Temperature { get { return temperature; } set { temperature = value; } }


		#endregion

	}
}
