/*
 * Checks ScriptManager against real folders that an Instrument lays out for each test. It checks
 * how script files are listed and how their header comments are read, and how scripts are added
 * from the USB key, renamed, deleted and copied back to the key. Each test writes files with fixed
 * timestamps, calls Load to build manager.Scripts, then drives the manager and asserts on both its
 * list and the files left on disk. The constructor creates only the local Scripts folder, so the
 * key starts without one.
 */
using System;
using System.Collections.Generic;
using System.IO;
using IFCApplication;
using Tests.Boot;
using Xunit;

namespace Tests.App
{
    /// <summary>
    /// The script catalogue on the instrument's disk (\Hard Disk\IFC\Scripts) and the USB key
    /// (\Hard Disk2\Scripts), laid out by Instrument.
    /// </summary>
    public class ScriptManagerTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for every test, so each test gets its own instrument folders
        /// and its own empty manager.
        /// </summary>
        readonly Instrument instrument = new Instrument();
        readonly string local, key;
        readonly ScriptManager manager = new ScriptManager();

        public ScriptManagerTests()
        {
            // Only the local folder is created here; the key's Scripts folder is left missing so
            // that the copy test can show that copying creates it.
            local = Path.Combine(instrument.Disk, "IFC", "Scripts");
            key = Path.Combine(instrument.Key, "Scripts");
            Directory.CreateDirectory(local);
        }

        public void Dispose()
        {
            instrument.Dispose();
        }

        /// <summary>
        /// The timestamp is set after writing because writing the file would replace it; the
        /// ModifiedDateTime assertions compare against the value given here.
        /// </summary>
        static void Write(string folder, string file, string text, DateTime modified)
        {
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, file), text);
            File.SetLastWriteTime(Path.Combine(folder, file), modified);
        }

        static string[] Names(List<Script> scripts)
        {
            return scripts.ConvertAll(s => s.Name).ToArray();
        }

        [Fact]
        public void LoadListsEachScriptOnceWithItsHeadersInDisplayOrder()
        {
            // Traced from the asserts: the two Description lines are joined with a newline even
            // though one has no space after the slashes, and lowercase "author" still counts. The
            // Author line after the code is not read, so Author stays "Lab". Rinse (order 1) comes
            // before Prime (order 2), and Wash, with no headers, comes last with order 1000.
            // Prime.txt and Prime.txx make one entry, and notes.doc is not listed.
            DateTime modified = new DateTime(2020, 5, 1, 10, 0, 0);
            Write(local, "Prime.txt",
                "// Description: Primes the chip\n" +
                "//Description: in two steps\n" +
                "// author: Lab\n" +
                "// DisplayOrder: 2\n" +
                "// Hidden: true\n" +
                "// PauseDisabled: true\n" +
                "// ChipPrefixes: 12, 34\n" +
                "// Parameter: ChipRun\n" +
                "// a plain comment\n" +
                "\n" +
                "void main() {}\n" +
                "// Author: not a header\n", modified);
            Write(local, "Prime.txx", "\u0001\u0002", modified);
            Write(local, "Wash.txx", "\u0001\u0002", modified);
            // "Hidden: maybe" is not true, so Rinse stays visible (checked on the Scripts[0]
            // assert).
            Write(local, "Rinse.txt", "// DisplayOrder: 1\n// Hidden: maybe\nvoid main() {}\n", modified);
            Write(local, "notes.doc", "", modified);

            manager.Load();

            Assert.Equal(new[] { "Rinse", "Prime", "Wash" }, Names(manager.Scripts));
            Assert.True(manager.WasUpdated);
            Script prime = manager.Scripts[1];
            Assert.Equal("Primes the chip\nin two steps", prime.Description);
            Assert.Equal("Lab", prime.Author);
            Assert.True(prime.Hidden && prime.PauseDisabled);
            Assert.Equal(new[] { 12, 34 }, prime.ChipPrefixes.ToArray());
            Assert.Equal("ChipRun", prime.Parameters[0].Name);
            Assert.Equal(modified, prime.ModifiedDateTime);
            Assert.Equal(".txt", Path.GetExtension(prime.FileName));
            Assert.False(manager.Scripts[0].Hidden);
            Script wash = manager.Scripts[2];
            Assert.Equal(".txx", Path.GetExtension(wash.FileName));
            Assert.Equal(1000, wash.DisplayOrder);
            Assert.Null(wash.Description);
        }

        [Fact]
        public void ScriptIsAddedFromTheKeyRenamedAndDeletedWithItsFiles()
        {
            // The key holds a newer text file; the disk holds only an older encoded file under the
            // same name.
            Write(key, "Prime.txt", "// Description: from the key\n", new DateTime(2021, 1, 1));
            Write(local, "Prime.txx", "\u0001", new DateTime(2020, 1, 1));
            manager.Load();
            // Cleared so that the later assert proves AddScript set it again.
            manager.WasUpdated = false;

            Script external = manager.SearchForScriptsOnThumbdrive()[0];
            // Prime already exists locally, so adding the key's copy replaces it.
            Assert.True(manager.WillOverwrite(external));
            manager.AddScript(external);

            // The local encoded file would be run in place of the new one: it is gone.
            Assert.Equal(new[] { "Prime.txt" }, Array.ConvertAll(Directory.GetFiles(local), Path.GetFileName));
            Script added = manager.Scripts[0];
            Assert.Single(manager.Scripts);
            Assert.Equal("from the key", added.Description);
            Assert.Equal(new DateTime(2021, 1, 1), added.ModifiedDateTime);
            Assert.True(manager.WasUpdated);

            // The trailing space is dropped from the new name, and the file on disk is renamed
            // with it; after that no local Prime is left for the key's copy to overwrite.
            manager.RenameScript(added, "Rinse ");
            Assert.Equal("Rinse", added.Name);
            Assert.Equal(new[] { "Rinse.txt" }, Array.ConvertAll(Directory.GetFiles(local), Path.GetFileName));
            Assert.False(manager.WillOverwrite(external));

            // Deleting empties the list and removes the script's file from the disk.
            manager.DeleteScript(added);
            Assert.Empty(manager.Scripts);
            Assert.Empty(Directory.GetFiles(local));
        }

        [Fact]
        public void ScriptsAreCopiedOnTheKeyKeepingTheirDate()
        {
            Write(local, "Prime.txt", "// Description: local\n", new DateTime(2022, 3, 4, 5, 6, 8));
            Write(local, "Prime.txx", "\u0001", new DateTime(2022, 3, 4, 5, 6, 8));
            manager.Load();
            Script prime = manager.Scripts[0];

            // A key without a Scripts folder holds no scripts; the copy makes the folder.
            Assert.True(manager.SearchOnlyForThumbdrive());
            Assert.False(manager.SearchForThumbdrive());
            Assert.Empty(manager.SearchForScriptsOnThumbdrive());
            Assert.False(manager.WillOverwriteOnThumbdrive(prime));

            // The copy takes both the text and the encoded file and keeps the local modification
            // time.
            manager.CopyScriptOnThumbdrive(prime);

            Assert.True(manager.WillOverwriteOnThumbdrive(prime));
            Assert.True(File.Exists(Path.Combine(key, "Prime.txx")));
            Script onKey = manager.SearchForScriptsOnThumbdrive()[0];
            Assert.Equal("local", onKey.Description);
            Assert.Equal(prime.ModifiedDateTime, onKey.ModifiedDateTime);
        }

        [Fact]
        public void WithoutTheKeyNothingIsFoundNorCopied()
        {
            Write(local, "Prime.txt", "", DateTime.Now);
            manager.Load();
            // With the key folder gone, the script search returns null (not an empty list), and a
            // copy throws IOException without creating the key folder again.
            Directory.Delete(instrument.Key);

            Assert.False(manager.SearchOnlyForThumbdrive());
            Assert.False(manager.SearchForThumbdrive());
            Assert.Null(manager.SearchForScriptsOnThumbdrive());
            Assert.Throws<IOException>(() => manager.CopyScriptOnThumbdrive(manager.Scripts[0]));
            Assert.False(Directory.Exists(instrument.Key));
        }
    }
}
