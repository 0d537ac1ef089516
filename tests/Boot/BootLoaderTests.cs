/*
 * Runs the boot loader's Main and its BootMainForm inside this process against a new Instrument
 * for each test, with the boot-loader registry values preset. RunBootLoader hooks Application.Idle
 * to catch the first form Main opens, read its text and close it again, so that Main returns. The
 * tests cover an update folder on the key, failed last updates, a normal start of the main
 * program, and a software update run by the key's script.
 */
using System;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using IFCBootLoader;
using Xunit;
using static Tests.App.RunningProgram;

namespace Tests.Boot
{
    public class BootLoaderTests
    {
        /// <summary>Runs the boot loader's Main; returns the form it opened (closed again at once), or null.</summary>
        static Form RunBootLoader(out string text)
        {
            // Both are written by the idle handler. If Main never opens a form, the handler never
            // fires and both stay null.
            Form shown = null;
            string shownText = null;
            EventHandler idle = delegate
            {
                if (shown == null && Application.OpenForms.Count > 0)
                {
                    shown = Application.OpenForms[0];
                    // The form's last control is taken to hold the message text that the tests
                    // check.
                    shownText = shown.Controls[shown.Controls.Count - 1].Text;
                    shown.Close();
                }
            };
            // Application.Idle is static, so the handler is removed in finally. Otherwise it would
            // keep catching forms opened by later tests, even after Main throws.
            Application.Idle += idle;
            try
            {
                // The Program type and its Main are non-public, so both are reached by reflection;
                // an exception from Main arrives wrapped in TargetInvocationException.
                typeof(BootMainForm).Assembly.GetType("IFCBootLoader.Program").GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, null);
            }
            finally
            {
                Application.Idle -= idle;
            }
            text = shownText;
            return shown;
        }

        [Fact]
        public void UpdateOnTheKeyOpensBootMainForm()
        {
            using (Instrument instrument = new Instrument())
            {
                // A Firmware folder on the key is all this test provides before expecting
                // BootMainForm.
                Directory.CreateDirectory(Path.Combine(instrument.Key, "M48/Firmware"));
                string text;
                Assert.IsType<BootMainForm>(RunBootLoader(out text));
            }
        }

        [Theory]
        [InlineData(0, 1, "The firmware requires to be updated again")]
        [InlineData(1, 0, "The software requires to be updated again")]
        public void FailedLastUpdateRefusesToStartTheMainProgram(int firmwareOK, int softwareOK, string message)
        {
            using (Instrument instrument = new Instrument())
            {
                // The key is removed so that no update is found and only the two registry flags
                // decide the outcome; 0 marks a failed update.
                Directory.Delete(instrument.Key);
                Instrument.Set(Instrument.BootLoaderKey, "LastFirmwareUpdateOK", firmwareOK);
                Instrument.Set(Instrument.BootLoaderKey, "LastSoftwareUpdateOK", softwareOK);
                string text;
                Assert.IsType<NoIFCApplicationForm>(RunBootLoader(out text));
                Assert.Contains(message, text);
                // Checks that the other part's message is absent. For the row (0, 1) "software
                // requires" must not appear, and for (1, 0) "firmware" must not.
                Assert.DoesNotContain(softwareOK == 0 ? "firmware" : "software requires", text);
            }
        }

        [Fact]
        public void WithoutUpdateItStartsTheMainProgramOrSaysItCannot()
        {
            using (Instrument instrument = new Instrument())
            {
                // Both updates are marked OK, but no main program exists yet, so
                // NoIFCApplicationForm is expected.
                Instrument.Set(Instrument.BootLoaderKey, "LastFirmwareUpdateOK", 1);
                Instrument.Set(Instrument.BootLoaderKey, "LastSoftwareUpdateOK", 1);
                string text;
                Assert.IsType<NoIFCApplicationForm>(RunBootLoader(out text));
                Assert.Contains("IFC Application cannot be started", text);

                // a placeholder main program notes where it was started
                string app = Path.Combine(instrument.Disk, "IFC/IFCApplication");
                Directory.CreateDirectory(app);
                // A shell script under the exe name writes its working directory to started.txt,
                // and chmod makes it runnable.
                File.WriteAllText(Path.Combine(app, "IFCApplication.exe"), "#!/bin/sh\npwd > started.txt\n");
                using (System.Diagnostics.Process chmod = System.Diagnostics.Process.Start("chmod", "+x \"" + Path.Combine(app, "IFCApplication.exe") + "\""))
                    chmod.WaitForExit();

                // No form is expected now. The script runs in its own process, so the file is
                // polled for up to 100 × 50 ms = 5 s.
                Assert.Null(RunBootLoader(out text));
                string started = Path.Combine(app, "started.txt");
                for (int i = 0; i < 100 && !File.Exists(started); i++)
                    Thread.Sleep(50);
                // Trim drops the newline that pwd writes, so the directory it printed can be
                // compared with the main program's folder.
                Assert.Equal(app, File.ReadAllText(started).Trim());
            }
        }

        [Theory]
        [InlineData("new.txt", "The software was successfully updated", 1)]
        [InlineData("missing.txt", "There was an error while updating the software", 0)]
        public void UpdateSoftwareRunsTheKeysScriptAndShowsItsResult(string source, string result, int softwareOK)
        {
            using (Instrument instrument = new Instrument())
            {
                string software = Path.Combine(instrument.Key, "M48/Software");
                Directory.CreateDirectory(software);
                File.WriteAllText(Path.Combine(software, "new.txt"), "new");
                // The key's script calls IFCSoftwareUpdater.exe copyfile from the Software folder
                // to the disk. With "missing.txt" the source does not exist, so the copy fails.
                File.WriteAllText(Path.Combine(software, "software_update_script.bat"),
                    "@echo off\r\n\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "IFCSoftwareUpdater.exe") +
                    "\" copyfile \"\\Hard Disk2\\M48\\Software\\" + source + "\" \"\\Hard Disk\\new.txt\"\r\nexit 0\r\n");
                Instrument.Set(Instrument.BootLoaderKey, "SoftwareUpdateError", 1);

                using (BootMainForm form = new BootMainForm())
                {
                    form.Show();
                    // The private click handler is invoked directly. The loop then pumps messages
                    // with DoEvents for up to 400 × 50 ms = 20 s until the form sets its
                    // resultControl field. Field is imported statically from RunningProgram.
                    typeof(BootMainForm).GetMethod("updateSoftwareButton_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { form, EventArgs.Empty });
                    for (int i = 0; i < 400 && Field(form, "resultControl") == null; i++)
                    {
                        Application.DoEvents();
                        Thread.Sleep(50);
                    }
                    object resultControl = Field(form, "resultControl");
                    Assert.NotNull(resultControl);
                    Assert.Equal(result, ((Control)Field(resultControl, "resultLabel")).Text);
                }
                // After the form closes, the registry flag and the copied file must both agree
                // with the result shown: 1 and present on success, 0 and absent on failure.
                Assert.Equal(softwareOK, Instrument.Get(Instrument.BootLoaderKey, "LastSoftwareUpdateOK"));
                Assert.Equal(softwareOK == 1, File.Exists(Path.Combine(instrument.Disk, "new.txt")));
            }
        }
    }
}
