/*
 * Checks that a FileLogWriter loaded from an XML configuration writes Normal-level events to a
 * file named from its path's %%date%% and %%productname%% tags. It also checks that the writer
 * appends across a stop and a restart of the active log.
 */
using System;
using System.IO;
using Logger;
using Xunit;

namespace Tests.Logger
{
    public class LoggerTests
    {
        /// <summary>
        /// Builds a configuration with one file writer at Normal level whose "path" entry is the
        /// given text.
        /// </summary>
        static string Config(string path)
        {
            return "<LogConfiguration><Level>Normal</Level><Writers><LogWriterConfiguration>" +
                "<WriterType>Logger.FileLogWriter, Logger</WriterType><Level>Normal</Level>" +
                "<ConfigurationTrigger>Activation</ConfigurationTrigger>" +
                "<Configurations><Entry><Name><string>path</string></Name><Value><string>" + path +
                "</string></Value></Entry></Configurations>" +
                "<ActivationSections><LogActivationConfiguration><Name>None</Name></LogActivationConfiguration></ActivationSections>" +
                "<ThreadActivations><string>*</string></ThreadActivations>" +
                "</LogWriterConfiguration></Writers></LogConfiguration>";
        }

        [Fact]
        public void FileWriterFromXmlAppendsEventsToTheFileItsTagsName()
        {
            string dir = Path.Combine(Path.GetTempPath(), "logtest_" + Guid.NewGuid().ToString("N"));
            Log log = Log.ActiveLog;
            log.LoadConfigurationFromString(Config(Path.Combine(dir, "log_%%date:yyyyMMdd%%_%%productname%%.txt")));
            try
            {
                log.Start();
                Log.Append("first event");
                // The Normal level filters out a Verbose event, which is why the file ends with
                // only two lines.
                Log.Append(LogEventLevel.Verbose, "too verbose");
                log.Stop();
                // The second start reopens the same file and appends to it, so the first line is
                // kept.
                log.Start();
                Log.Append("second event", Log.FormatContent("key", 7));
                log.Stop();
            }
            finally
            {
                // Log.ActiveLog is shared, so its writers are cleared even if a step throws,
                // leaving no file writer behind for other tests.
                log.Writers.Clear();
            }

            // %%date:yyyyMMdd%% becomes today's date in that format, and %%productname%% becomes
            // "Product" here.
            string file = Path.Combine(dir, "log_" + DateTime.Today.ToString("yyyyMMdd") + "_Product.txt");
            string[] lines = File.ReadAllLines(file);
            Assert.Equal(2, lines.Length);
            Assert.Contains("first event", lines[0]);
            Assert.Contains("second event", lines[1]);
            Assert.Contains("key", lines[1]);
            Directory.Delete(dir, true);
        }
    }
}
