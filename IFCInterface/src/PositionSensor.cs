using System;
using System.Xml.Serialization;

namespace IFCInterface
{
	/// <summary>
	/// Represents a single IFC instance
	/// </summary>
	[Serializable]
	public class PositionSensor : IFCObject
	{
		private char port;          // Digital I/O Port
		private int channel;        // Digital I/O control channel 
		private bool state;
		/// <summary>
		/// Invert flags a sensor whose raw level reads opposite to its logical state; nothing here
		/// applies it.
		/// </summary>
		private bool invert;
		private string type;


		#region Properties
		public char Port { get { return port; } set { port = value; } }
		public int Channel { get { return channel; } set { channel = value; } }
		public bool State { get { return state; } set { state = value; } }
		public bool Invert { get { return invert; } set { invert = value; } }
		public string Type { get { return type; } set { type = value; } }
		#endregion

	}
}
