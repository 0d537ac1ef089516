using System;
using System.Xml.Serialization;

namespace IFCInterface
{
	/// <summary>
	/// Represents a single IFC instance
	/// </summary>
	[Serializable]
	public class ThermalSwitch : IFCObject
	{
		/// <summary>
		/// Digital input for the safety cut-out, identified only by port and channel.
		/// </summary>
		char port;			// Digital I/O Port
		int channel;		// Digital I/O control channel 
		

		#region Properties
		public char Port { get { return port; } set { port = value; } }
		public int Channel { get { return channel; } set { channel = value; } }
		#endregion
		
	}
}
