/*
 * Loads a firmware file through the singleton controller, choosing the file path by a machine type
 * read from the registry, then stores the outcome as a registry flag and exit code. The flag
 * becomes 1 only after the download returns; any exception, including one from initialization or
 * Close, sets it to 0 and returns 2.
 */
using System;
using BraroNex;
using Microsoft.Win32;

namespace IFCFirmwareUpdater
{
    class Program
    {
        static int Main(string[] args)
        {
            try
            {
                CIFCControl loader = CIFCControl.GetSingleton();
                loader.InitSimple();

                // Falls back to "M48" when the value, or the key itself, is missing.
                string MachineType = (string)(Microsoft.Win32.Registry.GetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\Pelmemex\\IFCApplication", "MachineType", "M48") ?? "M48");

                Console.WriteLine(MachineType);
                // With the default "M48", the path is "\Hard Disk2\M48\Firmware\firmware.hex".
                loader.DownloadFirmware("\\Hard Disk2\\" + MachineType + "\\Firmware\\firmware.hex");
                Microsoft.Win32.Registry.SetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\Pelmemex\\IFCBootLoader", "LastFirmwareUpdateOK", 1);
                Console.WriteLine("Update success");
                loader.Close();
                return 0;
            }
            catch (Exception ex)
            {
                Microsoft.Win32.Registry.SetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\Pelmemex\\IFCBootLoader", "LastFirmwareUpdateOK", 0);
                Console.WriteLine("Update error: " + ex.Message);
                return 2;
            }
        }
    }
}
