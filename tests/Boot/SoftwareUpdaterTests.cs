/*
 * Tests drive the software updater's command line through Instrument.Main, one verb and its
 * arguments per call. They check the file, folder and registry effects and the SoftwareUpdateError
 * value under Instrument.BootLoaderKey. Each test gets its own temporary folder, which the
 * constructor creates and Dispose deletes with its contents. The constructor also sets the error
 * value to 0, so no earlier failure is on record when a test starts. Success returns 0, while each
 * failure provoked here returns 2 and sets the error value to 1, which stays set until it is
 * written again.
 */
using System;
using System.IO;
using Microsoft.Win32;
using Xunit;

namespace Tests.Boot
{
    public class SoftwareUpdaterTests : IDisposable
    {
        /// <summary>
        /// A fresh GUID in "N" form (32 hex digits, no dashes) keeps the folders of concurrent or
        /// earlier test instances apart.
        /// </summary>
        readonly string dir = Path.Combine(Path.GetTempPath(), "swupdate_" + Guid.NewGuid().ToString("N"));

        public SoftwareUpdaterTests()
        {
            Directory.CreateDirectory(dir);
            // xUnit builds a new instance for each test, so this reset runs before every test;
            // without it a failure left by another test would break the checks for 0.
            Instrument.Set(Instrument.BootLoaderKey, "SoftwareUpdateError", 0);
        }

        public void Dispose()
        {
            // The recursive delete also removes whatever the updater created inside the folder.
            Directory.Delete(dir, true);
        }

        static int Run(params string[] args)
        {
            return Instrument.Main("IFCSoftwareUpdater", args);
        }

        /// <summary>
        /// Resolves a name inside the test folder, including names with forward-slash subfolders
        /// such as "src/sub/a.txt".
        /// </summary>
        string P(string name)
        {
            return Path.Combine(dir, name);
        }

        [Fact]
        public void FileOperationsCopyOverwritingMoveAndDelete()
        {
            File.WriteAllText(P("new.txt"), "new");
            File.WriteAllText(P("old.txt"), "old");

            // Verbs are matched without regard to case, as "CopyFile" and "movefile" show, and
            // copyfile replaces an existing target.
            Assert.Equal(0, Run("CopyFile", P("new.txt"), P("old.txt")));
            Assert.Equal("new", File.ReadAllText(P("old.txt")));
            Assert.Equal(0, Run("movefile", P("old.txt"), P("moved.txt")));
            Assert.False(File.Exists(P("old.txt")));
            Assert.Equal("new", File.ReadAllText(P("moved.txt")));
            Assert.Equal(0, Run("deletefile", P("moved.txt")));
            Assert.False(File.Exists(P("moved.txt")));
            // After three successful operations the error value is still the 0 written by the
            // constructor.
            Assert.Equal(0, Instrument.Get(Instrument.BootLoaderKey, "SoftwareUpdateError"));

            // movefile does not overwrite: the failure sets the error flag
            File.WriteAllText(P("other.txt"), "other");
            // new.txt still exists because copyfile left its source in place, so the move fails
            // only because other.txt is already there.
            Assert.Equal(2, Run("movefile", P("new.txt"), P("other.txt")));
            Assert.Equal(1, Instrument.Get(Instrument.BootLoaderKey, "SoftwareUpdateError"));
        }

        [Fact]
        public void FolderOperationsCreateCopyRecursivelyAndDelete()
        {
            // createdir makes every missing parent, so src and src/sub come into being along with
            // empty.
            Assert.Equal(0, Run("createdir", P("src/sub/empty")));
            File.WriteAllText(P("src/sub/a.txt"), "a");
            Directory.CreateDirectory(P("dest"));
            File.WriteAllText(P("dest/kept.txt"), "kept");

            // copydir merges into an existing destination: kept.txt survives, and the empty
            // subfolder is copied as well as the file.
            Assert.Equal(0, Run("copydir", P("src"), P("dest")));
            Assert.Equal("a", File.ReadAllText(P("dest/sub/a.txt")));
            Assert.True(Directory.Exists(P("dest/sub/empty")));
            Assert.True(File.Exists(P("dest/kept.txt")));
            Assert.Equal(0, Run("deletedir", P("dest")));
            Assert.False(Directory.Exists(P("dest")));
            Assert.Equal(0, Instrument.Get(Instrument.BootLoaderKey, "SoftwareUpdateError"));

            // Deleting a folder that is already gone counts as a failure.
            Assert.Equal(2, Run("deletedir", P("dest")));
            Assert.Equal(1, Instrument.Get(Instrument.BootLoaderKey, "SoftwareUpdateError"));
        }

        [Theory]
        [InlineData("")]
        [InlineData("copyfile a")]
        [InlineData("copydir a b c")]
        [InlineData("movefile a")]
        [InlineData("deletefile")]
        [InlineData("createdir a b")]
        [InlineData("deletedir")]
        [InlineData("setkey HKEY_LOCAL_MACHINE\\SOFTWARE\\Pelmemex\\Test v 1")]
        public void WrongArgumentCountFailsWithTheErrorFlag(string line)
        {
            // RemoveEmptyEntries turns the empty line into zero arguments, so the first case has
            // no verb at all. The other cases give one argument too few or too many for their
            // verb, and setkey gets three of its four values.
            string[] args = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            Assert.Equal(2, Run(args));
            Assert.Equal(1, Instrument.Get(Instrument.BootLoaderKey, "SoftwareUpdateError"));
        }

        [Fact]
        public void SetKeyWritesIntegersAndStringsAndRefusesABadIntegerOrType()
        {
            // The key is passed with its hive written out, and the type word is matched without
            // regard to case, as INTEGER and string show.
            const string key = "HKEY_LOCAL_MACHINE\\SOFTWARE\\Pelmemex\\Test";

            Assert.Equal(0, Run("setkey", key, "Count", "12", "INTEGER"));
            Assert.Equal(0, Run("setkey", key, "Name", "Mixed Case", "string"));
            Assert.Equal(12, Instrument.Get("SOFTWARE\\Pelmemex\\Test", "Count"));
            Assert.Equal("Mixed Case", Instrument.Get("SOFTWARE\\Pelmemex\\Test", "Name"));
            Assert.Equal(0, Instrument.Get(Instrument.BootLoaderKey, "SoftwareUpdateError"));

            // A value that does not parse as an integer is not written at all, and the call fails.
            Assert.Equal(2, Run("setkey", key, "Bad", "twelve", "integer"));
            Assert.Null(Instrument.Get("SOFTWARE\\Pelmemex\\Test", "Bad"));
            Assert.Equal(1, Instrument.Get(Instrument.BootLoaderKey, "SoftwareUpdateError"));

            // The error value is reset by hand so that the next check shows the unsupported type
            // alone sets it again.
            Instrument.Set(Instrument.BootLoaderKey, "SoftwareUpdateError", 0);
            Assert.Equal(2, Run("setkey", key, "Other", "1", "binary"));
            Assert.Equal(1, Instrument.Get(Instrument.BootLoaderKey, "SoftwareUpdateError"));
        }

        [Fact]
        public void FixbatSetsTheBatchFileCommandAndRebootAsksTheSystem()
        {
            // fixbat writes the default value of cmdfile\Shell\Open\Command under
            // HKEY_CLASSES_ROOT, which is read back below under the empty value name.
            Assert.Equal(0, Run("fixbat"));
            using (RegistryKey k = Registry.ClassesRoot.OpenSubKey("cmdfile\\Shell\\Open\\Command"))
                Assert.Equal("\\Windows\\cmd.exe /c \"%1\"", k.GetValue(""));
            // reboot is checked only through the message it writes, as captured by
            // Instrument.Stderr.
            Assert.Contains("reboot requested", Instrument.Stderr(() => Run("reboot")));
            Assert.Equal(0, Instrument.Get(Instrument.BootLoaderKey, "SoftwareUpdateError"));
        }
    }
}
