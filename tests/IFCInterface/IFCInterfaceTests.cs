/*
 * Exercises the interface library's file formats. A default hardware configuration is saved,
 * loaded and saved again. An Intel HEX image is loaded, patched through its boot address and
 * EEPROM setters, and saved. The CRC over a word is compared with the CRC over its bytes, and
 * calibration EEPROM bytes are read back and rewritten. Round trips are judged by comparing the
 * second save with the first rather than by comparing the objects.
 */
using System;
using System.IO;
using IFCInterface;
using Xunit;

namespace Tests.IFCInterface
{
    public class IFCInterfaceTests
    {
        [Fact]
        public void DefaultHardwareConfigurationSavesAndLoadsBackEqual()
        {
            string path = Path.GetTempFileName();
            string again = Path.GetTempFileName();
            try
            {
                HardwareConfiguration.CreateDefaultConfiguration().Save(path);
                HardwareConfiguration loaded = HardwareConfiguration.Load(path);
                loaded.Save(again);
                Assert.Equal(File.ReadAllText(path), File.ReadAllText(again));
                Assert.Contains("CDKPressureRegulator", File.ReadAllText(path));
            }
            finally
            {
                File.Delete(path);
                File.Delete(again);
            }
        }

        /// <summary>
        /// Turns a record line into its bytes by skipping the leading colon; for ":00000001FF" that
        /// is (11 - 1) / 2 = 5 bytes whose sum, 0x100, wraps to 0 in a byte, which is how every
        /// valid record must add up.
        /// </summary>
        static byte[] LineBytes(string line)
        {
            byte[] b = new byte[(line.Length - 1) / 2];
            for (int i = 0; i < b.Length; i++) b[i] = Convert.ToByte(line.Substring(1 + i * 2, 2), 16);
            return b;
        }

        [Fact]
        public void HexFileLoadsIsPatchedAndSavesWithCorrectChecksums()
        {
            string path = Path.GetTempFileName();
            File.WriteAllLines(path, new string[] {
                ":020000040000FA",
                ":0800000034120000AABBCCDDB4",
                ":0200000400FFFB",
                ":10F8000000000000000000000000000000000000F8",
                ":00000001FF" });
            try
            {
                HexFileProcessor hex = new HexFileProcessor();
                hex.Load(path);
                Assert.Equal(4, hex.Records.Count);
                // The expected 0x1234 matches the first two data bytes, 34 12, read low byte
                // first.
                Assert.Equal(0x1234, hex.GetBootAddress());
                Assert.True(hex.SetBootAddress(0xBEEF));
                Assert.True(hex.SetEEPROM(0, "AB"));
                Assert.False(hex.SetEEPROM(8, (byte)1));
                hex.Save(path);

                string[] lines = File.ReadAllLines(path);
                Assert.Equal(5, lines.Length);
                foreach (string line in lines)
                {
                    byte sum = 0;
                    foreach (byte b in LineBytes(line)) sum += b;
                    Assert.Equal(0, sum);
                }
                // "AB" lands as 0x41 0x42 at the start of the EEPROM record, and the checksum
                // follows: 0x10 + 0xF8 + 0x41 + 0x42 = 0x18B, low byte 0x8B, and 0x100 - 0x8B =
                // 0x75.
                Assert.Equal(":10F800004142000000000000000000000000000075", lines[3]);

                HexFileProcessor reloaded = new HexFileProcessor();
                reloaded.Load(path);
                Assert.Equal(0xBEEF, reloaded.GetBootAddress());
                DataRecord eeprom = (DataRecord)reloaded.Records[3];
                Assert.True(eeprom.IsEEPROM);
                Assert.Equal(0, eeprom.EEPROMAddress);
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void TheChecksumOfAWordIsTheChecksumOfItsTwoBytes()
        {
            Crc16 crc = new Crc16();
            // A word is expected to be checked low byte first, so 0x1234 is checked as 0x34 then
            // 0x12.
            Assert.Equal(crc.ComputeChecksum(new byte[] { 0x34, 0x12 }), crc.ComputeChecksum((ushort)0x1234));
        }

        [Fact]
        public void CalibrationEepromBytesRoundTrip()
        {
            HardwareCalibrationConfiguration calibration = HardwareCalibrationConfiguration.CreateDefaultConfiguration();
            byte[] data = calibration.SaveEEPROM();
            HardwareCalibrationConfiguration loaded = HardwareCalibrationConfiguration.LoadEEPROM(data);
            Assert.Equal(calibration.Regulators.Count, loaded.Regulators.Count);
            Assert.Equal(calibration.Sensors.Count, loaded.Sensors.Count);
            Assert.Equal(calibration.Sensors[0].Name, loaded.Sensors[0].Name);
            // The EEPROM keeps the slope truncated to four decimals, so 1.23456 would come back as
            // 1.2345.
            Assert.Equal(Math.Truncate(calibration.Regulators[0].Slope * 10000) / 10000, loaded.Regulators[0].Slope);
            Assert.Equal(data, loaded.SaveEEPROM());
        }
    }
}
