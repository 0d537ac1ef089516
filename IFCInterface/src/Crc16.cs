/*
 * Computes a 16-bit CRC from a 256-entry lookup table that the constructor fills once per
 * instance; ComputeChecksum then processes input one byte at a time, low bit first, starting from
 * zero.
 */
using System;
using System.Text;

namespace IFCInterface
{
	public class Crc16
	{
		const ushort polynomial = 0xA001;
		ushort[] table = new ushort[256];

		public ushort ComputeChecksum(byte[] bytes)
		{
			ushort crc = 0;
			for (int i = 0; i < bytes.Length; ++i)
			{
				// The low byte of the running CRC xor the input byte picks the table entry; an
				// empty array returns 0.
				byte index = (byte)(crc ^ bytes[i]);
				crc = (ushort)((crc >> 8) ^ table[index]);
			}
			return crc;
		}

		public ushort ComputeChecksum(ushort data)
		{
			ushort crc = 0;

			byte[] bytes = new byte[2];
			bytes[0] = (byte)(data & 0xff);
			bytes[1] = (byte)((data>>8) & 0xff);

			crc = ComputeChecksum(bytes);
			return crc;
		}


		public byte[] ComputeChecksumBytes(byte[] bytes)
		{
			ushort crc = ComputeChecksum(bytes);
			return BitConverter.GetBytes(crc);
		}

		public Crc16()
		{
			ushort value;
			ushort temp;
			for (ushort i = 0; i < table.Length; ++i)
			{
				value = 0;
				temp = i;
				for (byte j = 0; j < 8; ++j)
				{
					if (((value ^ temp) & 0x0001) != 0)
					{
						value = (ushort)((value >> 1) ^ polynomial);
					}
					else
					{
						value >>= 1;
					}
					temp >>= 1;
				}
				table[i] = value;
			}
		}


	}
}
