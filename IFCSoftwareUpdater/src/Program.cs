/*
 * Runs one file, directory, registry or reboot operation on Windows CE, chosen by the first
 * command-line argument, and reports the outcome through its exit code. Main lowercases that
 * argument, tests it against each operation name, checks the argument count, then performs the
 * action. Any failure (too few arguments, a bad value type or an exception) prints a message, sets
 * SoftwareUpdateError to 1 under a fixed HKLM software key and returns 2. Registry edits are
 * followed by SaveRegistry, which flushes HKEY_LOCAL_MACHINE, and Reboot sends a HAL control code
 * built by CTL_CODE through KernelIoControl.
 */
using System;
using System.Runtime.InteropServices;
using System.IO;
using Microsoft.Win32;

namespace IFCSoftwareUpdater
{
    class Program
    {

        /// <summary>
        /// Inputs to CTL_CODE when Reboot builds its control code.
        /// </summary>
        public const uint FILE_DEVICE_HAL = 0x00000101;
        public const uint METHOD_BUFFERED = 0;
        public const uint FILE_ANY_ACCESS = 0;

        /// <summary>
        /// Windows CE kernel I/O control entry in coredll; Reboot uses it with no input or output
        /// buffers.
        /// </summary>
        [DllImport("coredll.dll")]
        static extern bool KernelIoControl(
            int IoControlCode,
            IntPtr InputBuffer,
            int InputBufferSize,
            byte[] OutputBuffer,
            int OutputBufferSize,
            ref int BytesReturned);

        /// <summary>
        /// Returns 0 (ERROR_SUCCESS) on success, which is what SaveRegistry tests.
        /// </summary>
        [DllImport("coredll.dll", SetLastError = true)]
        static extern uint RegFlushKey(uint hKey);

        static int Main(string[] args)
        {
            if (args.Length == 0)
            {
                Console.WriteLine("Missing arguments");
                Registry.SetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\Pelmemex\\IFCBootLoader", "SoftwareUpdateError", 1);
                return 2;
            }

            try
            {
                // Lowercasing makes operation names case-insensitive. The names are distinct, so
                // at most one of the independent if blocks below runs; an unknown name matches
                // none and falls through to return 0.
                string operation = args[0].ToLower();

                if (operation == "copyfile")
                {
                    if (args.Length != 3)
                    {
                        Console.WriteLine("Missing arguments");
                        Registry.SetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\Pelmemex\\IFCBootLoader", "SoftwareUpdateError", 1);
                        return 2;
                    }

                    string srcPath = args[1];
                    string destPath = args[2];
                    // Overwrites an existing destination file.
                    File.Copy(srcPath, destPath, true);
                }
                if (operation == "copydir")
                {
                    if (args.Length != 3)
                    {
                        Console.WriteLine("Missing arguments");
                        Registry.SetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\Pelmemex\\IFCBootLoader", "SoftwareUpdateError", 1);
                        return 2;
                    }

                    string srcPath = args[1];
                    string destPath = args[2];

                    // Always copies recursively, merging into the destination if it already
                    // exists.
                    CopyDirectory(new DirectoryInfo(srcPath), new DirectoryInfo(destPath), true);
                }
                if (operation == "movefile")
                {
                    if (args.Length != 3)
                    {
                        Console.WriteLine("Missing arguments");
                        Registry.SetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\Pelmemex\\IFCBootLoader", "SoftwareUpdateError", 1);
                        return 2;
                    }

                    string srcPath = args[1];
                    string destPath = args[2];
                    // Fails if the destination exists, which lands in the catch and returns 2.
                    File.Move(srcPath, destPath);
                }
                if (operation == "deletefile")
                {
                    if (args.Length != 2)
                    {
                        Console.WriteLine("Missing arguments");
                        Registry.SetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\Pelmemex\\IFCBootLoader", "SoftwareUpdateError", 1);
                        return 2;
                    }

                    string path = args[1];
                    File.Delete(path);
                }
                if (operation == "createdir")
                {
                    if (args.Length != 2)
                    {
                        Console.WriteLine("Missing arguments");
                        Registry.SetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\Pelmemex\\IFCBootLoader", "SoftwareUpdateError", 1);
                        return 2;
                    }

                    string path = args[1];
                    Directory.CreateDirectory(path);
                }
                if (operation == "deletedir")
                {
                    if (args.Length != 2)
                    {
                        Console.WriteLine("Missing arguments");
                        Registry.SetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\Pelmemex\\IFCBootLoader", "SoftwareUpdateError", 1);
                        return 2;
                    }
                    string path = args[1];
                    // Removes the directory together with all of its contents.
                    Directory.Delete(path, true);
                }

                // Takes no further arguments and does not check the count, so extra arguments are
                // ignored.
                if (operation == "fixbat")
                {
                    // Sets the default value of the cmdfile open command so such files run through
                    // \Windows\cmd.exe /c with the file path as %1.
                    Registry.SetValue("HKEY_CLASSES_ROOT\\cmdfile\\Shell\\Open\\Command\\", "", "\\Windows\\cmd.exe /c \"%1\"", RegistryValueKind.String);
                    SaveRegistry();
                }

                if (operation == "setkey")
                {
                    if (args.Length != 5)
                    {
                        Console.WriteLine("Missing arguments");
                        Registry.SetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\Pelmemex\\IFCBootLoader", "SoftwareUpdateError", 1);
                        return 2;
                    }

                    string path = args[1];
                    string value = args[2];
                    string param = args[3];
                    // Only "string" and "integer" are accepted, and "integer" stores the text
                    // argument as a DWord.
                    string type = args[4].ToLower();

                    if (type == "string")
                    {
                        Registry.SetValue(path, value, param, RegistryValueKind.String);
                        SaveRegistry();
                    }
                    else if (type == "integer")
                    {
                        Registry.SetValue(path, value, param, RegistryValueKind.DWord);
                        SaveRegistry();
                    }
                    else
                    {
                        Console.WriteLine("Invalid arguments");
                        Registry.SetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\Pelmemex\\IFCBootLoader", "SoftwareUpdateError", 1);
                        return 2;
                    }
                }
                if (operation == "reboot")
                {
                    Reboot();
                }

                if (operation == "regflush")
                {
                    SaveRegistry();
                }

                // Also reached for an unrecognized operation and after a failed reboot request, so
                // 0 does not prove any action ran.
                return 0;
            }
            catch (Exception ex)
            {
                // Any exception from the operations above ends up here and gets the same error
                // flag and exit code as bad arguments.
                Console.WriteLine("Operation failed (" + ex.Message + ")");
                Registry.SetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\Pelmemex\\IFCBootLoader", "SoftwareUpdateError", 1);
                return 2;
            }
        }

        /// <summary>
        /// Packs the fields into one control code. With FILE_DEVICE_HAL, function 15 and both other
        /// fields 0: 0x101&lt;&lt;16 = 0x01010000 and 15&lt;&lt;2 = 0x3C, giving 0x0101003C.
        /// </summary>
        public static uint CTL_CODE(uint DeviceType, uint Function, uint Method, uint Access)
        {
            return (((DeviceType) << 16) | ((Access) << 14) | ((Function) << 2) | (Method));
        }

        public static void Reboot()
        {
            int bytesReturned = 0;
            uint IOCTL_HAL_REBOOT = CTL_CODE(FILE_DEVICE_HAL, 15, METHOD_BUFFERED, FILE_ANY_ACCESS);
            bool retVal = KernelIoControl((int)IOCTL_HAL_REBOOT, IntPtr.Zero, 0, null, 0, ref bytesReturned);
            // A failed reboot request is only printed; Main still returns 0.
            if (!retVal)
            {
                Console.WriteLine("Unable to reboot");
            }
        }


        public static bool SaveRegistry()
        {
            // Predefined registry handle value for HKEY_LOCAL_MACHINE, so only that hive is
            // flushed, even after fixbat writes under HKEY_CLASSES_ROOT.
            const uint HKEY_LOCAL_MACHINE = 0x80000002;

            uint result = RegFlushKey(HKEY_LOCAL_MACHINE);
            return (result == 0);
        }
       
        /// <summary>
        /// Creates the destination if needed, copies the files at this level, then recurses into
        /// each subdirectory when recursive is true. For example, src\a.txt and src\sub\b.txt
        /// become dest\a.txt and dest\sub\b.txt.
        /// </summary>
        public static void CopyDirectory(DirectoryInfo srcPath, DirectoryInfo destPath, bool recursive)
        {
            if (!destPath.Exists)
            {
                destPath.Create();
            }

            // Copy the files.
            foreach (FileInfo fileInfo in srcPath.GetFiles())
            {
                // Overwrites same-named files already in the destination.
                fileInfo.CopyTo(Path.Combine(destPath.FullName, fileInfo.Name), true);
            }

            if (recursive)
            {
                //Copy child Directories
                foreach (DirectoryInfo subdir in srcPath.GetDirectories())
                {
                    CopyDirectory(subdir, new DirectoryInfo(Path.Combine(destPath.FullName, subdir.Name)), recursive);
                }
            }
        }
    }
}
