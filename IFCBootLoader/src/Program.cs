/*
 * Decides at startup whether the instrument shows a maintenance shell, the update screen, an error
 * form or the main application. A start flag file launches explorer and exits, while a background
 * flag launches explorer and carries on. If the second drive holds a Software or Firmware folder
 * for the configured machine type, the update form runs instead of the application. Otherwise,
 * registry flags left by the last updates are checked: any value other than 1 blocks the launch
 * with an explanatory form. If the flags allow it, IFCApplication.exe is started, and a plain
 * error form appears if that fails.
 */
using System;
using System.IO;
using System.Diagnostics;
using System.Windows.Forms;
using Microsoft.Win32;

namespace IFCBootLoader
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [MTAThread]
        static void Main()
        {
            //check if we need to start the Windows shell in maintenance mode
            if (File.Exists(@"\Hard Disk2\start_windows_explorer.txt"))
            {
                // Returning right after starting the shell skips both the update check and the
                // application in maintenance mode.
                Process.Start("explorer.exe", "");
                return;

            }else if (File.Exists(@"\Hard Disk2\bg_windows_explorer.txt")
                    || File.Exists(@"\Hard Disk\bg_windows_explorer.txt"))
            {            
                // There is no return here, so the shell runs in the background while the normal
                // boot continues.
                Process.Start("explorer.exe", "");
            }

            //If the USB key is not present, or incorrectly inserted, open
            //the IFC Application            
            Boolean bOpenApplication = true;
            // The ?? also yields "M48" when the key itself is missing, not only the value.
            string machineType = (string)(Microsoft.Win32.Registry.GetValue
                ("HKEY_LOCAL_MACHINE\\SOFTWARE\\Pelmemex\\IFCApplication",
                        "MachineType",
                        "M48") ?? "M48");

            if (Directory.Exists(@"\Hard Disk2"))
            {
                if (Directory.Exists(@"\Hard Disk2\" + machineType))
                {
                    // Either folder marks the drive as an update key; a machine type folder with
                    // neither still opens the application.
                    if (Directory.Exists(@"\Hard Disk2\" + machineType + @"\Software")
                        || Directory.Exists(@"\Hard Disk2\" + machineType + @"\Firmware"))
                    {
                        bOpenApplication = false;
                    }
                }
            }

            if (bOpenApplication)
            {
                //we can't open the IFC Application if the last update for software OR firmware
                //has not been successfully completed
                int lastFirmwareUpdateOK = (int)(Microsoft.Win32.Registry.GetValue
                                    ("HKEY_LOCAL_MACHINE\\SOFTWARE\\Pelmemex\\IFCBootLoader",
                                            "LastFirmwareUpdateOK",
                                            1) ?? 1);
                // A missing value reads as 1, so only an explicit other value, such as the 0 the
                // firmware updater writes on failure, blocks the launch.
                int lastSoftwareUpdateOK = (int)(Microsoft.Win32.Registry.GetValue
                        ("HKEY_LOCAL_MACHINE\\SOFTWARE\\Pelmemex\\IFCBootLoader",
                            "LastSoftwareUpdateOK",
                            1) ?? 1);

                if (lastFirmwareUpdateOK != 1 || lastSoftwareUpdateOK != 1)
                {
                    string message = "IFC Application last update was not successfully completed:\n";
                    if (lastFirmwareUpdateOK != 1)
                        message += " - The firmware requires to be updated again.\n";
                    if (lastSoftwareUpdateOK != 1)
                        message += " - The software requires to be updated again.\n";
                    message += "Please put the latest update on a USB Key, insert it and reboot the instrument.";
                    message += " If you still cannot update the instrument, please contact Pelmemex technical support.";
                    Application.Run(new NoIFCApplicationForm(message));
                    return;
                }

                try
                {
                    // The working directory is set to the application folder so the launched
                    // program starts from there.
                    System.Diagnostics.Process.Start(
                        new ProcessStartInfo(@"\Hard Disk\IFC\IFCApplication\IFCApplication.exe")
                        {
                            WorkingDirectory = @"\Hard Disk\IFC\IFCApplication"
                        });
                }                
                catch
                {
                    // Any failure to start the executable shows the form without a message.
                    Application.Run(new NoIFCApplicationForm());
                }
            }
            else
                Application.Run(new BootMainForm());
        }
    }
}
