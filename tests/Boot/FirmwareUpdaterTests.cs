/*
 * Runs the firmware updater program in-process against a temporary instrument whose USB key holds
 * an Intel HEX file, then checks its exit code and the LastFirmwareUpdateOK registry value it
 * leaves. A second test checks that releasing the loader singleton makes the next GetSingleton
 * build a new instance.
 */
using System.IO;
using BraroNex;
using Xunit;

namespace Tests.Boot
{
    public class FirmwareUpdaterTests
    {
        [Theory]
        [InlineData(":020000040000FA\r\n:10000000000102030405060708090A0B0C0D0E0F78\r\n:00000001FF\r\n", 0, 1)]
        [InlineData(":10000000000102030405060708090A0B0C0D0E0F77\r\n:00000001FF\r\n", 2, 0)] // bad checksum
        public void DownloadsTheKeysFirmwareAndRecordsTheResult(string hex, int exitCode, int lastFirmwareUpdateOK)
        {
            using (Instrument instrument = new Instrument())
            {
                Directory.CreateDirectory(Path.Combine(instrument.Key, "M48/Firmware"));
                File.WriteAllText(Path.Combine(instrument.Key, "M48/Firmware/firmware.hex"), hex);
                // Preset to 5 so that the asserted 1 or 0 can only come from the updater.
                Instrument.Set(Instrument.BootLoaderKey, "LastFirmwareUpdateOK", 5);

                Assert.Equal(exitCode, Instrument.Main("IFCFirmwareUpdater"));
                Assert.Equal(lastFirmwareUpdateOK, Instrument.Get(Instrument.BootLoaderKey, "LastFirmwareUpdateOK"));
            }
        }

        [Fact]
        public void AReleasedLoaderIsCreatedAgain()
        {
            CIFCControl first = CIFCControl.GetSingleton();
            CIFCControl.ReleaseSingleton();
            Assert.NotSame(first, CIFCControl.GetSingleton());
        }
    }
}
