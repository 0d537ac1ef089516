/*
 * Adds a MinPressure setting to PressureRegulator; the empty constructor still runs the base
 * constructor, so the 0 to 10 voltage range is kept.
 */
using System;
using System.Xml.Serialization;

namespace IFCInterface
{
	/// <summary>
	/// Represents a single IFC instance
	/// </summary>
	[Serializable]
	public class CDKPressureRegulator : PressureRegulator
	{
		private decimal minPressure;
		public decimal MinPressure { get { return minPressure; } set { minPressure = value; } }

		////-----------------------------------------------
		#region Constructors

		public CDKPressureRegulator() { }
		#endregion
	}
}
