namespace IFCInterface
{
	/// <summary>
	/// One line of an Intel HEX file as HexFileProcessor keeps it.
	/// </summary>
	public abstract class HexRecord
	{
	}

	/// <summary>
	/// Extended linear address record (type 04): the upper 16 bits of the addresses that follow.
	/// </summary>
	public class AddressRecord : HexRecord
	{
		int address;

		public int Address { get { return address; } set { address = value; } }
	}

	/// <summary>
	/// Data record (type 00).
	/// </summary>
	public class DataRecord : HexRecord
	{
		int address;
		byte[] data;
		byte checkSum;
		int actualAddress;
		bool isEEPROM;
		int eepromAddress;

		public int Address { get { return address; } set { address = value; } }
		public byte[] Data { get { return data; } set { data = value; } }
		public byte CheckSum { get { return checkSum; } set { checkSum = value; } }
		public int ActualAddress { get { return actualAddress; } set { actualAddress = value; } }
		public bool IsEEPROM { get { return isEEPROM; } set { isEEPROM = value; } }
		public int EEPROMAddress { get { return eepromAddress; } set { eepromAddress = value; } }
	}
}
