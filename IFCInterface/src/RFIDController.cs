using System.Xml.Serialization;
using System.Collections.Generic;
using System;

namespace IFCInterface
{

	[Serializable]
	public class RFIDController
	{

		// Reader name
		private string name;

		// Name of the com port the reader is connected to
		private string portName;

		// Baud rate of the com port
		private uint baudRate;

		// RFID reader region code
		private string region;

		// Upper and lower RFID frequency limit on 3.0 RFID readers
		private double frequencyUpperLimit;
		/// <summary>
		/// Limits apply only to 3.0 readers and are left at 0 otherwise.
		/// </summary>
		private double frequencyLowerLimit;

		// list of RFID block definitions
		private List<RFIDRecordBlock> recordBlocks = new List<RFIDRecordBlock>();

		// CRC check definition
		private RFIDCRCBlock cRCBlock;

		#region Properties

		public string Name { get { return name; } set { name = value; } }
		public string PortName { get { return portName; } set { portName = value; } }
		public uint BaudRate { get { return baudRate; } set { baudRate = value; } }		// Data transfer speed on Port
		public string Region { get { return region; } set { region = value; } }
		public double FrequencyUpperLimit { get { return frequencyUpperLimit; } set { frequencyUpperLimit = value; } }
		public double FrequencyLowerLimit { get { return frequencyLowerLimit; } set { frequencyLowerLimit = value; } }
		public RFIDCRCBlock CRCBlock { get { return cRCBlock; } set { cRCBlock = value; } }
		public List<RFIDRecordBlock> RecordBlocks { get { return recordBlocks; } set { recordBlocks = value; } }
		/// <summary>
		/// Searches only CRCBlock.RecordSegments and throws NullReferenceException if CRCBlock was
		/// never configured.
		/// </summary>
		public RFIDRecordSegment FindSegment(string name)
		{
			//--------------------------------------
			// FindSegment
			//	this function Find and return an object which has the matching "name" parameter
			//--------------------------------------
			foreach (RFIDRecordSegment segment in cRCBlock.RecordSegments)
			{
				// Ordinal, case-sensitive match; the first match wins when names repeat.
				if (String.Compare(segment.Name, name) == 0)
				{
					return segment;
				}
			}

			return null;        // Not found
		}


		/// <summary>
		/// Returns the first block with an exact, case-sensitive name match, or null.
		/// </summary>
		public RFIDRecordBlock FindBlock(string name)
		{
			//--------------------------------------
			// FindBlock
			//	this function Find and return an object which has the matching "name" parameter
			//--------------------------------------
			foreach (RFIDRecordBlock block in recordBlocks)
			{
				if (String.Compare(block.Name, name) == 0)
				{
					return block;
				}
			}

			return null;        // Not found
		}

		#endregion

	}
}
