using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using Microsoft.Win32;

namespace Tests.Boot
{
    /// <summary>
    /// The instrument's disks for one test, laid out as run.sh does: /Hard Disk and /Hard Disk2 (the USB
    /// key) link to folders of a temporary run folder. Registry values are read and written with the key
    /// closed again, so that what the programs (in this process or another) wrote is seen.
    /// </summary>
    sealed class Instrument : IDisposable
    {
        public const string BootLoaderKey = "SOFTWARE\\Pelmemex\\IFCBootLoader";
        public readonly string Disk, Key;
        readonly string run = Path.Combine(Path.GetTempPath(), "boot_" + Guid.NewGuid().ToString("N"));

        public Instrument()
        {
            Disk = Path.Combine(run, "Hard Disk");
            Key = Path.Combine(run, "Hard Disk2");
            Directory.CreateDirectory(Disk);
            Directory.CreateDirectory(Key);
            Link(Disk, "/Hard Disk");
            Link(Key, "/Hard Disk2");
            Set("SOFTWARE\\Pelmemex\\IFCApplication", "MachineType", "M48");
        }

        static void Link(string target, string link)
        {
            using (Process ln = Process.Start(new ProcessStartInfo("ln", "-sfn \"" + target + "\" \"" + link + "\"") { UseShellExecute = false }))
                ln.WaitForExit();
        }

        /// <summary>Runs the Main of a console program of the tree in this process and returns its exit code.</summary>
        public static int Main(string program, params string[] args)
        {
            TextWriter output = Console.Out;
            Console.SetOut(new StringWriter());
            try
            {
                MethodInfo main = Assembly.Load(program).GetType(program + ".Program").GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic);
                return (int)main.Invoke(null, new object[] { args });
            }
            finally
            {
                Console.SetOut(output);
            }
        }

        public static object Get(string key, string name)
        {
            using (RegistryKey k = Registry.LocalMachine.OpenSubKey(key))
                return k == null ? null : k.GetValue(name);
        }

        public static void Set(string key, string name, object value)
        {
            using (RegistryKey k = Registry.LocalMachine.CreateSubKey(key))
                k.SetValue(name, value);
        }

        [DllImport("libc")]
        static extern int dup(int fd);
        [DllImport("libc")]
        static extern int dup2(int fd, int to);
        [DllImport("libc")]
        static extern int open(string path, int flags, int mode);
        [DllImport("libc")]
        static extern int close(int fd);

        /// <summary>
        /// Runs the action with this process's stderr, where the coredll stand-in records a reboot
        /// request, going to a file; returns what was written.
        /// </summary>
        public static string Stderr(Action action)
        {
            string path = Path.GetTempFileName();
            int file = open(path, 1 | 64 | 512, 420), saved = dup(2);
            dup2(file, 2);
            try
            {
                action();
            }
            finally
            {
                dup2(saved, 2);
                close(saved);
                close(file);
            }
            string written = File.ReadAllText(path);
            File.Delete(path);
            return written;
        }

        public void Dispose()
        {
            Directory.Delete(run, true);
        }
    }
}
