/*
 * Reads an Intel HEX file into an ordered list of data and extended-address records, lets callers
 * edit the record at word address zero and bytes in an EEPROM word-address window, and writes the
 * list back out as Intel HEX. Every other method walks the shared records list, so Load, or a
 * merge, must fill it first. Save emits records in list order, so each address record governs the
 * data records after it.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace IFCInterface
{
    public class HexFileProcessor
    {
        /// <summary>
        /// The Records property returns this same list, so outside changes to it show up in Save.
        /// </summary>
        private List<HexRecord> records = new List<HexRecord>();

        /// <summary>
        /// Word-address bounds of the EEPROM window; Load treats both ends as inclusive.
        /// </summary>
        private int startEEPROMAddress = 0x7ffc00;
        private int endEEPROMAddress = 0x7ffffe;
        public List<HexRecord> Records { get { return records; } }

        /// <summary>
        /// Each checksum is the two's complement of the line's byte sum, so all bytes of a line
        /// including it add to zero modulo 256. The fixed end-of-file line is always appended last.
        /// </summary>
        public void Save(string outPath)
        {
            using (StreamWriter fout = File.CreateText(outPath))
            {
                foreach (HexRecord r in records)
                {
                    if (r is AddressRecord)
                    {
                        AddressRecord ar = r as AddressRecord;
                        // The zero offset field adds nothing to the checksum, so only count 2,
                        // type 4 and the two address bytes are summed: for address 0x00FF the sum
                        // 0x105 truncates to 0x05, giving checksum 0xFB.
                        fout.Write(":02000004");
                        fout.Write(ar.Address.ToString("X4"));
                        byte checkSum = 2;
                        checkSum += 4;
                        checkSum += (byte)((ar.Address >> 8) & 0xff);
                        checkSum += (byte)((ar.Address) & 0xff);
                        checkSum = (byte)~checkSum;
                        checkSum = (byte)(checkSum + 1);
                        fout.Write(checkSum.ToString("X2"));
                        fout.WriteLine();

                    }
                    else
                    {
                        DataRecord dr = r as DataRecord;
                        fout.Write(':');
                        fout.Write(dr.Data.Length.ToString("X2"));
                        fout.Write(dr.Address.ToString("X4"));
                        fout.Write("00");
                        for (int i = 0; i < dr.Data.Length; i++) fout.Write(dr.Data[i].ToString("X2"));
                        byte checkSum = 0;
                        checkSum = (byte)dr.Data.Length;
                        checkSum += (byte)((dr.Address >> 8) & 0xff);
                        checkSum += (byte)((dr.Address) & 0xff);
                        for (int i = 0; i < dr.Data.Length; i++) checkSum += dr.Data[i];
                        checkSum = (byte)~checkSum;
                        checkSum = (byte)(checkSum + 1);
                        fout.Write(checkSum.ToString("X2"));
                        fout.WriteLine();
                    }
                }
                fout.WriteLine(":00000001FF");
            }
        }

        /// <summary>
        /// Replaces the current records and keeps only type 00 and type 04 lines, skipping all
        /// others. Fields are cut at fixed columns, so each line must begin with the colon.
        /// </summary>
        public void Load(string inPath)
        {
            int addressUpper = 0;
            records.Clear();
            using (StreamReader file = File.OpenText(inPath))
            {
                while (!file.EndOfStream)
                {
                    string s = file.ReadLine();

                    int count = Convert.ToInt32(s.Substring(1, 2), 16);
                    int offset = Convert.ToInt32(s.Substring(3, 4), 16);
                    int type = Convert.ToInt32(s.Substring(7, 2), 16);
                    if (type == 0)
                    {
                        DataRecord dr = new DataRecord();

                        dr.Address = offset;
                        dr.Data = new byte[count];
                        for (int i = 0; i < count; i++)
                        {
                            dr.Data[i] = Convert.ToByte(s.Substring(9 + i * 2, 2), 16);
                        }
                        dr.CheckSum = Convert.ToByte(s.Substring(9 + count * 2, 2), 16);
                        // The upper bits from the latest type 04 record are added and the byte
                        // address halved: upper 0x00FF with offset 0xF800 is byte 0xFFF800, word
                        // 0x7FFC00, which is the window start and gives EEPROMAddress 0.
                        dr.ActualAddress = (dr.Address + addressUpper) / 2;
                        if (dr.ActualAddress >= startEEPROMAddress && dr.ActualAddress <= endEEPROMAddress)
                        {
                            dr.IsEEPROM = true;
                            dr.EEPROMAddress = dr.ActualAddress - startEEPROMAddress;
                        }
                        records.Add(dr);
                    }
                    else if (type == 4)
                    {
                        AddressRecord ar = new AddressRecord();
                        ar.Address = Convert.ToInt32(s.Substring(9,4),16);
                        records.Add(ar);
                        // Set after the record is added so it applies only to the data lines that
                        // follow.
                        addressUpper = ar.Address << 16;
                    }
                }
            }
        }
        public void AddEEPROM(string inPath)
        {
            HexFileProcessor hfp = new HexFileProcessor();
            hfp.Load(inPath);
            MergeRecords(hfp.records, startEEPROMAddress, endEEPROMAddress);
        }

        /// <summary>
        /// Appends rather than inserts. Every address record is kept so that appended data stays
        /// under its upper address when saved, while data records pass only when startAddress &lt;=
        /// ActualAddress &lt; endAddress.
        /// </summary>
        public void MergeRecords(List<HexRecord> list, int startAddress, int endAddress)
        {
            foreach (HexRecord r in list)
            {
                if (r is AddressRecord)
                {
                    records.Add(r);
                }
                else
                {
                    DataRecord dr = r as DataRecord;
                    if (dr.ActualAddress >= startAddress && dr.ActualAddress < endAddress)
                    {
                        records.Add(r);
                    }
                }
            }
        }

        /// <summary>
        /// Reads the first two bytes of the first word-zero record as little-endian, so
        /// Data[0]=0x34 and Data[1]=0x12 give 0x1234; returns -1 when no such record exists.
        /// </summary>
        public int GetBootAddress()
        {
            foreach(HexRecord r in records)
            {
                if(r is DataRecord)
                {
                    DataRecord dr = r as DataRecord;
                    if(dr.ActualAddress == 0)
                    {
                        return dr.Data[1]*256 + dr.Data[0];
                    }
                }
            }
            return -1;
        }
        public bool SetBootAddress(int address)
        {
            foreach(HexRecord r in records)
            {
                if(r is DataRecord)
                {
                    DataRecord dr = r as DataRecord;
                    if(dr.ActualAddress == 0)
                    {
                        dr.Data[0] = (byte)(address & 0xff);
                        dr.Data[1] = (byte)((address >> 8) & 0xff);
                        return true;
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// Moves the start of the word-zero record past its first four bytes, so the byte offset
        /// grows by 4 and the word address by 2. Afterwards no record sits at word zero, so a
        /// second call, GetBootAddress or SetBootAddress finds nothing. A record shorter than four
        /// bytes makes the array allocation throw.
        /// </summary>
        public bool RemoveBootAddress()
        {
            foreach (HexRecord r in records)
            {
                if(r is DataRecord)
                {
                    DataRecord dr = r as DataRecord;
                    if(dr.ActualAddress == 0)
                    {
                        byte[] del = new byte[dr.Data.Length - 4];
                        Array.Copy(dr.Data, 4, del, 0, del.Length);                                                
                        dr.Address += 4;
                        dr.Data = del;
                        dr.ActualAddress += 2;
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Changes only the first EEPROM record whose range covers the address. A record of n bytes
        /// covers n/2 addresses, and each pair of addresses fills the low two bytes of a four-byte
        /// group: relative address 3 gives page 1 and index 5.
        /// </summary>
        public bool SetEEPROM(int eepromAddress, byte data)
        {
            foreach (HexRecord r in records)
            {
                if (r is DataRecord)
                {
                    DataRecord dr = r as DataRecord;
                    if (dr.IsEEPROM && eepromAddress >= dr.EEPROMAddress && eepromAddress < dr.EEPROMAddress + dr.Data.Length/2)
                    {
                        int relative = eepromAddress - dr.EEPROMAddress;
                        int page = relative / 2;
                        dr.Data[page * 4 + relative % 2] = data;
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Writes each character's low byte and then a zero terminator, so "AB" at 10 uses
        /// addresses 10, 11 and 12. It stops at the first uncovered address, and bytes already
        /// written stay changed.
        /// </summary>
        public bool SetEEPROM(int eepromAddress, string text)
        {
            for (int i = 0; i < text.Length; i++)
            {
                if (!SetEEPROM(eepromAddress + i, (byte)(text[i]))) return false;
            }
            if (!SetEEPROM(eepromAddress + text.Length, (byte)(0))) return false;
            return true;
        }

    }
}
