using System;
using System.IO;
using System.Windows.Forms;
using Logger;

namespace IFCApplication
{
    /// <summary>
    /// Entry point of the main program; the boot loader starts IFCApplication.exe from its folder.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Nothing else configures the log, so Main adds its writers before the form is created:
        /// one file a day in PathManager.LogPath, written from every thread, up to Warning (full
        /// logging in the settings raises it to VeryVerbose); the same events go to the automation
        /// server's clients (RemoteLogWriter).
        /// </summary>
        [STAThread]
        static void Main()
        {
            FileLogWriter writer = new FileLogWriter();
            writer.Level = LogEventLevel.Warning;
            writer.ConfigurationTrigger = LogWriterConfigurationTrigger.Activation;
            writer.Configurations.Add("path", Path.Combine(PathManager.LogPath, "log_%%date:yyyyMMdd%%.txt"));
            writer.AddThreadActivation("*");
            writer.AddActivationSection(KnownLogActivations.Day);
            Log.ActiveWriters.Add(writer);
            RemoteLogWriter remoteWriter = new RemoteLogWriter();
            remoteWriter.Level = LogEventLevel.Warning;
            remoteWriter.AddThreadActivation("*");
            remoteWriter.AddActivationSection(KnownLogActivations.Day);
            Log.ActiveWriters.Add(remoteWriter);
            Log.ActiveLog.Level = LogEventLevel.Warning;
            Log.ActiveLog.EnterActivationSection(KnownLogActivations.Day);

            Application.Run(new RootForm());
        }

        /// <summary>
        /// Appends an exception that nothing handled to \Hard Disk\critical.txt (copied by the log
        /// export) and to the log. A failure to write is ignored so the caller's handling goes on.
        /// </summary>
        public static void LogCriticalException(object exception)
        {
            try
            {
                Log.Append(LogEventLevel.Critical, "Unhandled exception: " + exception);
                File.AppendAllText("\\Hard Disk\\critical.txt", String.Format("{0} {1}{2}", DateTime.Now, exception, Environment.NewLine));
            }
            catch (Exception)
            {
            }
        }
    }
}
