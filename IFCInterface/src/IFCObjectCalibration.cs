namespace IFCInterface
{
	#region Using Directives
	using System;
	#endregion

	#region IFCObjectCalibration
	
	/// <summary>
	/// contains the calibration information for an IFCObject like a sensor or a regulator
	/// MinimumVoltage and Maximum Voltage specify the sensor or regulator's operating range that may
	/// differ from the physical 0 to 10 volt minimum to maximum.
	/// For a sensor, multiplying voltage by Slope and adding Offset gives the pressure;
	/// for a regulator, multiplying pressure by Slope and adding Offset gives the voltage.
	/// </summary>
	[Serializable]
	public class IFCObjectCalibration
	{
		string name;
		public string Name
		{
			get{return this.name;}
			set{this.name = value;}
		}
		decimal minimumVoltage;
		public decimal MinimumVoltage
		{
			get{return this.minimumVoltage;}
			set{this.minimumVoltage = value;}
		}
		decimal maximumVoltage;
		public decimal MaximumVoltage
		{
			get{return this.maximumVoltage;}
			set{this.maximumVoltage = value;}
		}
		decimal slope;
		public decimal Slope
		{
			get{return this.slope;}
			set{this.slope = value;}
		}
		decimal offset;
		public decimal Offset
		{
			get{return this.offset;}
			set{this.offset = value;}
		}
	}
	#endregion
	#region PressureRegulatorCalibration
	[Serializable]
	public class PressureRegulatorCalibration : IFCObjectCalibration
	{
		int channel;
		public int Channel
		{
			get{return this.channel;}
			set{this.channel = value;}
		}
		
		/// <summary>
		/// Gives voltage from pressure. Equal low and high pressures divide by zero and throw
		/// DivideByZeroException.
		/// </summary>
		public static void GetSlopeAndOffset( decimal lowPressure, decimal lowVoltage, decimal highPressure, decimal highVoltage, 
			out decimal offset, out decimal slope )
		{
			slope = (highVoltage-lowVoltage)/(highPressure-lowPressure);
			offset = lowVoltage-(lowPressure*slope);
		}
	}
	#endregion
	
	#region PressureSensorCalibration
	[Serializable]
	public class PressureSensorCalibration : IFCObjectCalibration
	{
		int channel;
		public int Channel
		{
			get{return this.channel;}
			set{this.channel = value;}
		}
		
		public static void GetSlopeAndOffset( decimal lowPressure, decimal lowVoltage, decimal highPressure, decimal highVoltage, 
			out decimal offset, out decimal slope )
		{
			// Inverse of the regulator form: gives pressure from voltage, so equal low and high
			// voltages throw DivideByZeroException.
			slope = (highPressure-lowPressure)/(highVoltage-lowVoltage);
			offset = lowPressure-(lowVoltage*slope);
		}
	}
	#endregion
}
