/*
 * Defines the RFID data layout read from configuration. Record blocks are located by start word
 * and sized in words or in units of bits, and a CRC block holds named segments that each give a
 * start bit and a length. RFIDController holds these objects and looks them up with FindBlock and
 * FindSegment, which compare names case-sensitively and return the first match or null.
 */
using System;
using System.Xml.Serialization;
using System.Collections.Generic;

namespace IFCInterface
{
	/// <summary>
	/// Represents a single RFID reader segment definition (field)
	/// </summary>
	///
	[Serializable]
	public class RFIDRecordSegment
	{
		private string name;	// Descripter (name)
		private int startBit;
		private int length;
		/// <summary>
		/// A ushort, so at most 16 bits of decoded value fit in Content, whatever Length says.
		/// </summary>
		private ushort content;      // not a part of configuration file

		#region Properties
		public string Name { get { return name; } set { name = value; } }
		public int StartBit { get { return startBit; } set { startBit = value; } }
		public int Length { get { return length; } set { length = value; } }
		[XmlIgnore()]
		public ushort Content { get { return content; } set { content = value; } }

		#endregion

	}

	/// <summary>
	/// Represents a single RFID reader record block
	/// </summary>
	/// 
	[Serializable]
	public class RFIDRecordBlock
	{
		private string name;
		private int wordLength;
		private int bitsPerUnit;
		private int numOfUnits;
		private int startWord;

		#region Properties
		public string Name { get { return name; } set { name = value; } }
		public int WordLength { get { return wordLength; } set { wordLength = value; } }
		public int BitsPerUnit { get { return bitsPerUnit; } set { bitsPerUnit = value; } }
		public int NumOfUnits { get { return numOfUnits; } set { numOfUnits = value; } }
		public int StartWord { get { return startWord; } set { startWord = value; } }
		#endregion
	}

	/// <summary>
	/// Represents a single RFID reader CRC check
	/// </summary>
	/// 
	[Serializable]
	public class RFIDCRCBlock
	{
		private int checkSum;
		private int data;

		/// <summary>
		/// Starts empty rather than null, so FindSegment can iterate it even when the XML lists no
		/// segments.
		/// </summary>
		List<RFIDRecordSegment> recordSegments = new List<RFIDRecordSegment>();

		#region Properties
		public int CheckSum { get { return checkSum; } set { checkSum = value; } }
		public int Data { get { return data; } set { data = value; } }
		public List<RFIDRecordSegment> RecordSegments { get { return recordSegments; } set { recordSegments = value; } }
		#endregion
	}
}
